/*
 * Checks the single configured password and remembers a successful sign-in in two places. The
 * session holds a salted SHA-256 of the configured password, and a cookie holds an expiry in ticks
 * plus a salted hash of the password combined with that expiry. Authenticate sets both.
 * isAuthenticated checks the session first and falls back to the cookie only when the session
 * value is missing, so the cookie keeps a user signed in after the session ends. Both hashes
 * include SuperUserPassword, so changing that setting rejects both.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Security.Cryptography;
using NLog;
using RendaVex.Properties;

namespace RendaVex.Models
{
    public class Authentication
    {

        private static Logger logger = LogManager.GetCurrentClassLogger();
        private const string COOKIE_NAME = "RendaVex";
        private const string SALT_PRE = "SALT_PRE_PLACEHOLDER";
        private const string SALT_POST = "SALT_POST_PLACEHOLDER";

        public bool isAuthenticated() //checks the session or cookie, called by requiresauthentication attribute
        {
            string serverCookieHash = Authentication.Sha256AString(SALT_PRE + Settings.Default.SuperUserPassword + SALT_POST);

            string sessionHashValue = (string)HttpContext.Current.Session[COOKIE_NAME];
            // When a session value exists, its comparison alone decides the result and the cookie
            // is not looked at.
            if (!string.IsNullOrEmpty(sessionHashValue))
                return serverCookieHash == sessionHashValue;

            HttpCookie requestCookie = HttpContext.Current.Request.Cookies[COOKIE_NAME];
            if (requestCookie != null) //value is the expiry's ticks and a hash of the password with them
            {
                // A value with a second ':' splits into three parts and is rejected by the length
                // test. The hash test fails if the ticks were altered, because CookieHash of the
                // new ticks differs.
                string[] parts = requestCookie.Value.Split(':');
                return parts.Length == 2 && parts[1] == CookieHash(parts[0])
                    && long.Parse(parts[0]) > DateTime.Now.Ticks;
            }


            return false;

        }

        public bool Authenticate(string password) //checks password against the configured one, sets cookie for authenticated session
        {

            string serverCookieHash = Authentication.Sha256AString(SALT_PRE + Settings.Default.SuperUserPassword + SALT_POST);
            // Both sides are hashed with the same salts, so equal passwords give equal
            // 64-character hashes.
            string reqCookieValue = Authentication.Sha256AString(SALT_PRE + password + SALT_POST);
            if (serverCookieHash == reqCookieValue)
            {
                HttpCookie cookie = new HttpCookie(COOKIE_NAME);
                cookie.Expires = DateTime.Now.AddDays(14); //non expiring authentication leaves system vulnerable
                // The ticks are local time, matching the DateTime.Now.Ticks comparison in
                // isAuthenticated.
                cookie.Value = cookie.Expires.Ticks + ":" + CookieHash(cookie.Expires.Ticks.ToString());
                cookie.HttpOnly = true;
                // The cookie is marked Secure only when the sign-in itself arrived over HTTPS.
                cookie.Secure = HttpContext.Current.Request.IsSecureConnection;
                HttpContext.Current.Response.Cookies.Add(cookie);
                HttpContext.Current.Session[COOKIE_NAME] = serverCookieHash;
                return true;
            }
            else return false;

        }

        private static string CookieHash(string expiryTicks) //the cookie's proof that the password was given before that expiry
        {
            return Authentication.Sha256AString(SALT_PRE + Settings.Default.SuperUserPassword + expiryTicks + SALT_POST);
        }

        public static string Sha256AString(string s)
        {
            byte[] tempCookieBytes = Encoding.UTF8.GetBytes(s);
            SHA256Managed hashAlgorithm = new SHA256Managed();
            byte[] responseCookieBytes = hashAlgorithm.ComputeHash(tempCookieBytes);
            StringBuilder sb = new StringBuilder(responseCookieBytes.Length);
            for (int i = 0; i < responseCookieBytes.Length; i++)
            {
                // "x2" writes two lowercase hex digits per byte, so the 32-byte digest becomes 64
                // characters.
                sb.Append(responseCookieBytes[i].ToString("x2"));
                
            }
            logger.Debug("Sha256AString hash created");
            return sb.ToString();
        }
    }
}
