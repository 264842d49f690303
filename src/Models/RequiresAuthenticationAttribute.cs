/*
 * Action filter that runs Authentication.isAuthenticated before each action. On failure it
 * redirects to the login page with the current path as ReturnURL and ends the request there.
 */
using System.Web;
using System.Web.Mvc;

namespace RendaVex.Models
{
    public class RequiresAuthenticationAttribute : ActionFilterAttribute
    {

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            string loginPath = "~/Home/LogIn/?ReturnURL=" + HttpContext.Current.Request.ServerVariables["URL"];

            Authentication authentication = new Authentication();

            if (!authentication.isAuthenticated())
            {
                filterContext.HttpContext.Response.Redirect(loginPath, true);
            }
        }

    }
}
