/*
 * Carries the posted log-in form; only Password is marked required, and it renders as a password
 * field.
 */
using System.ComponentModel.DataAnnotations;

namespace RendaVex.Models
{
    public class LoginModel
    {
        public string Username { get; set; }

        [Required]
        [DataType(DataType.Password)]
        public string Password { get; set; }
    }
}
