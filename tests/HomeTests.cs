/*
 * Drives the home and log-in pages of the running site over HTTP through Site. It covers the home
 * page links, rejected passwords, the redirect of an anonymous visitor to the log-in page and
 * back, reuse of the RendaVex cookie in a fresh session, and return URLs that point off the site.
 */
using System;
using System.Net;
using Xunit;

namespace RendaVex.Tests
{
    public class HomeTests
    {
        [Fact]
        public void HomePageLinksToTheChecksAndTheLogIn()
        {
            var site = new Site().Send("/");
            Assert.Equal(200, site.Status);
            Assert.Contains("href=\"/Settings\"", site.Body);
            Assert.Contains("href=\"/Home/Login\"", site.Body);
        }

        [Fact]
        public void AWrongOrMissingPasswordDoesNotLogIn()
        {
            var site = new Site().Send("/Home/Login", "Username=Admin&Password=wrong");
            Assert.Equal(200, site.Status);
            Assert.Contains("Invalid credentials supplied", site.Body);
            // A rejected log-in re-renders the form with status 200 and sets no RendaVex cookie.
            Assert.Null(site.Cookies.GetCookies(new Uri(Site.Url))["RendaVex"]);

            // An empty password is answered with a redirect to the root rather than the
            // invalid-credentials text.
            site.Send("/Home/Login", "Username=Admin&Password=");
            Assert.Equal(302, site.Status);
            Assert.Equal("/", site.Location);
        }

        [Fact]
        public void SettingsSendsAVisitorToTheLogInAndTheCookieLetsHimBackIn()
        {
            var site = new Site().Send("/Settings");
            Assert.Equal(302, site.Status);
            Assert.Equal("/Home/LogIn/?ReturnURL=/Settings", site.Location);

            var login = site.Location;
            Assert.Contains("action=\"/Home/LogIn/?ReturnURL=/Settings\"", site.Send(login).Body);
            site.Send(login, Site.LogInForm);
            Assert.Equal(302, site.Status);
            Assert.Equal("/Settings", site.Location);

            var cookie = site.Cookies.GetCookies(new Uri(Site.Url))["RendaVex"];
            var newSession = new Site();
            // Only the cookie's name and value are copied into a new container, so that cookie
            // alone must let the second visitor reach /Settings with 200.
            newSession.Cookies.Add(new Cookie(cookie.Name, cookie.Value, "/", "127.0.0.1"));
            Assert.Equal(200, newSession.Send("/Settings").Status);
        }

        [Theory]
        [InlineData("http://example.com/")]
        [InlineData("//example.com/")]
        public void AReturnUrlThatLeavesTheSiteGoesHome(string returnUrl)
        {
            // Both an absolute and a scheme-relative URL are escaped into ReturnUrl, and after a
            // good log-in the site must redirect to / instead.
            var site = new Site().Send("/Home/Login?ReturnUrl=" + Uri.EscapeDataString(returnUrl), Site.LogInForm);
            Assert.Equal(302, site.Status);
            Assert.Equal("/", site.Location);
        }
    }
}
