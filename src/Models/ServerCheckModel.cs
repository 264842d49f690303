/*
 * Form and view model for one server check, carrying the validation and display attributes MVC
 * uses when binding and rendering it. DorrizaRepository copies it field by field to and from the
 * stored ServerCheck entity. The Create and Edit posts check its validation state before saving.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using NLog;

namespace RendaVex.Models
{
    public class ServerCheckModel
    {
        private int id;
        private string name;
        private string url;
        private bool checkPing;
        private bool checkHttp;
        private int frequency;
        private DateTime nextcheckdate;
        private DateTime? lastcheckdate;
        private string description;
        private bool isPingOk;
        private bool isHttpOk;
        private bool isEnabled;
        private string message;
        
        /// <summary>
        /// NextCheckDate is set to now, so GetServersToCheck's "NextCheckDate &lt;= now" test picks
        /// up a newly added check. IsEnabled is not set here and stays false, and Id stays 0.
        /// </summary>
        public ServerCheckModel()
        {
            this.CheckHttp = true;
            this.CheckPing = true;
            this.Frequency = 5;
            this.Description = string.Empty;
            this.NextCheckDate = DateTime.Now;
            this.Message = string.Empty;
        }
        #region Primitive Properties
    
        /// <summary>
        /// Id stays bindable, so in Edit a posted or routed id value can replace the loaded one
        /// before UpdateServerCheck looks up the row by it.
        /// </summary>
        [ReadOnly(false)]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
    
        [Required(ErrorMessage="You need to provide a Name for this check")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    
        /// <summary>
        /// With empty strings disallowed, both "" and a value of only spaces fail validation.
        /// </summary>
        [Required(ErrorMessage="The check is pretty useless witout an address to hit", AllowEmptyStrings=false)]
        public string URL
        {
            get { return url; }
            set { url = value; }
        }
    
        [DisplayName("Check using ping")]
        [Required]
        public bool CheckPing
        {
            get { return checkPing; }
            set { checkPing = value; }
        }
    
        [Required]
        [DisplayName("Check using http")]
        public bool CheckHttp
        {
            get { return checkHttp; }
            set { checkHttp = value; }
        }
    
        /// <summary>
        /// There is no range attribute, so any whole number, including 0 or a negative value,
        /// passes validation.
        /// </summary>
        [Required]
        [DisplayName("Minutes between checks")]
        public int Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }
        [ReadOnly(false)]
        [DisplayName("Next Check at")]
        public DateTime NextCheckDate
        {
            get { return nextcheckdate; }
            set { nextcheckdate = value; }
        }
        /// <summary>
        /// DorrizaRepository stores null as DateTime.MinValue, so a never-checked model read back
        /// from the database shows MinValue here, not null.
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("Last Time Checked")]
        public DateTime? LastCheckDate
        {
            get { return lastcheckdate; }
            set { lastcheckdate = value; }
        }
    
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    
        [DisplayName("Ping check is good")]
        [ReadOnly(true)]
        public bool IsPingOk
        {
            get { return isPingOk; }
            set { isPingOk = value; }
        }
    
        [DisplayName("Http check is good")]
        [ReadOnly(true)]
        public bool IsHttpOk
        {
            get { return isHttpOk; }
            set { isHttpOk = value; }
        }
    
        [DisplayName("Enabled?")]
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
        /// <summary>
        /// The constructor sets this to empty, so a new model never carries a null Message.
        /// </summary>
        [ReadOnly(true)]
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        #endregion
    }
}
