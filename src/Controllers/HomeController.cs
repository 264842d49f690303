/*
 * Serves the landing page and a password-only sign-in. The posted password goes to Authentication,
 * which on a match sets the sign-in cookie and session value. The user is then sent back to the
 * page RequiresAuthenticationAttribute redirected them from, or home.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using NLog;
using RendaVex.Models;
using System.Web.SessionState;


namespace RendaVex.Controllers
{
    public class HomeController : Controller
    {
        //
        // GET: /Home/   

        public ActionResult Index()
        {
            return View();
        }

      
        public ActionResult Login()
        {
            LoginModel lm = new LoginModel();
            // Only the password is checked by Authenticate, so this name is just a prefilled
            // display value.
            lm.Username = "Admin";
            return View(lm);
        }

        [HttpPost]
        public ActionResult Login(LoginModel model)
        {
            if (ModelState.IsValid)
            {
                string returnURL = Request.QueryString["ReturnUrl"];

                Authentication authentication = new Authentication();
                
                if (authentication.Authenticate(model.Password))
                {
                    if (string.IsNullOrEmpty(returnURL) || returnURL.Contains("http") || !returnURL.StartsWith("/") || returnURL.StartsWith("//") || returnURL.StartsWith("/\\"))
                    {
                        return RedirectToAction("Index", "Home");
                    }

                    return Redirect(returnURL);
                }
                else
                {
                    ModelState.AddModelError("", "Invalid credentials supplied");
                    return View(model);
                }
            }
            else
            {
                // Invalid input goes to Index rather than back to the form, so no validation
                // message is shown.
                return RedirectToAction("Index");
            }
        }
    }
}
