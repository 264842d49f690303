/*
 * Acts as one visitor of the running site. Each Send issues a single HTTP request without
 * following redirects, shares one cookie container, and records status, Location and body for the
 * test to read. Submit, Create, Row and IdOf build on Send to post forms with their anti-forgery
 * token and to scrape the check list. The base URL comes from RENDAVEX_URL or defaults to port
 * 8080 on the loopback address.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace RendaVex.Tests
{
    // The running site, reached over HTTP as a browser would; the cookies of one visitor.
    public class Site
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("RENDAVEX_URL") ?? "http://127.0.0.1:8080";
        // The log-in form with the admin password that src/Web.config sets.
        public static readonly string LogInForm = "Username=Admin&Password=" + Uri.EscapeDataString(
            XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../src/Web.config")).Descendants("setting")
            .First(s => (string)s.Attribute("name") == "SuperUserPassword").Element("value").Value);

        public CookieContainer Cookies = new CookieContainer();
        public int Status;
        public string Location;
        public string Body;

        public Site Send(string path, string form = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(Url + path);
            // Redirects are not followed, so tests can assert the 302 itself and its Location
            // header.
            request.AllowAutoRedirect = false;
            request.CookieContainer = Cookies;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (var writer = new StreamWriter(request.GetRequestStream())) writer.Write(form);
            }
            HttpWebResponse response;
            // Error statuses throw WebException, and the response it carries is used instead so
            // 4xx and 5xx pages are recorded too. A failure with no response, such as a refused
            // connection, still throws.
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                Status = (int)response.StatusCode;
                Location = response.Headers["Location"];
                Body = reader.ReadToEnd();
            }
            // Returning this lets a test chain Send and read Status or Body in one expression.
            return this;
        }

        // Posts the form that the page at path shows, with the anti-forgery token that the page holds.
        public Site Submit(string path, string form)
        {
            // The page is fetched first with the same cookies, so the token read from its hidden
            // field pairs with the anti-forgery cookie set on that visit.
            var token = Regex.Match(Send(path).Body, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            return Send(path, form + "&__RequestVerificationToken=" + Uri.EscapeDataString(token));
        }

        public Site Create(string name, string url, string more = "&IsEnabled=true")
        {
            // Name is not escaped, so callers keep names URL-safe, like the GUID-based ones the
            // tests use.
            return Submit("/Settings/Create", "Name=" + name + "&URL=" + Uri.EscapeDataString(url) + "&CheckPing=true&CheckHttp=true&Frequency=5" + more);
        }

        // The row of the list that shows the check of that name, or null.
        public string Row(string name)
        {
            // The name goes into the pattern unescaped and must fill the first cell exactly, so
            // name does not match the row of name-2. The lazy match stops at the first closing tr,
            // returning just that row.
            var row = Regex.Match(Send("/Settings").Body, "<tr class=\"[^\"]*\">\\s*<td>" + name + "</td>.*?</tr>", RegexOptions.Singleline);
            return row.Success ? row.Value : null;
        }

        public string IdOf(string name)
        {
            // The id is the number in the row's details link, so the check must exist; a null row
            // makes Regex.Match throw.
            return Regex.Match(Row(name), "/Settings/Details/(\\d+)").Groups[1].Value;
        }

        public static Site LoggedIn()
        {
            return new Site().Send("/Home/Login", LogInForm);
        }
    }
}
