/*
 * Wraps one ServerCheckModel with the CSS class names a status row needs. All of them are computed
 * once in the constructor from the model's flags.
 */
using NLog;

namespace RendaVex.Models
{
    public class ServerCheckFormViewModel
    {
        public ServerCheckModel scm { get; set; }
        public string rowcssclass { get; set; }
        public string CheckHttpCss { get; set; }
        public string CheckPingCss { get; set; }

        public ServerCheckFormViewModel(ServerCheckModel model)
        {
            scm = model;
            SetRowCssClass();
            SetCheckIsOkCssClass();
        }

        private void SetRowCssClass()
        {
            bool pingok = false, httpok = false;
            // A disabled check, or one with neither ping nor http selected, is shown as
            // "checkdisabled" whatever its results.
            if (scm.IsEnabled && (scm.CheckHttp || scm.CheckPing))
            {
                // A check that is not selected counts as passing. For example, with http selected
                // but IsHttpOk false and ping not selected, httpok is false and pingok is true,
                // giving "serverdown".
                if (scm.CheckHttp)
                    if (scm.IsHttpOk) 
                        httpok = true; 
                    else 
                        httpok = false;
                else
                    httpok = true;
                if (scm.CheckPing)
                    if (scm.IsPingOk)
                        pingok = true;
                    else
                        pingok = false;
                else
                    pingok = true;

                if (httpok && pingok)
                    rowcssclass = "serverup";
                else
                    rowcssclass = "serverdown";
            }
            else
            {
                rowcssclass = "checkdisabled";
            }
        }

        private void SetCheckIsOkCssClass()
        {

            // Cell classes ignore IsEnabled. A selected check that failed gets "checkisokenabled
            // checkfailed", and an unselected one gets "checkisokdisabled".
            if (scm.CheckHttp)
            {
                CheckHttpCss = "checkisokenabled";
                if (!scm.IsHttpOk)
                    CheckHttpCss += " checkfailed";
            }
            else
            {
                CheckHttpCss = "checkisokdisabled";
            }

            if (scm.CheckPing)
            {
                CheckPingCss = "checkisokenabled";
                if (!scm.IsPingOk)
                    CheckPingCss += " checkfailed";
            }
            else
            {
                CheckPingCss = "checkisokdisabled";
            }


        }
    }
}
