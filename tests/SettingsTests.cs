/*
 * Exercises creating, listing, showing, editing and deleting checks on the running site, plus its
 * error view. xUnit builds a new instance per test, so each test gets its own logged-in Site and
 * its own GUID-based name, by which rows are found in the list. Posts that change data go through
 * Submit so they carry the anti-forgery token, and one post without the token must fail.
 */
using System;
using System.IO;
using Xunit;

namespace RendaVex.Tests
{
    public class SettingsTests
    {
        readonly Site site = Site.LoggedIn();
        readonly string name = "check-" + Guid.NewGuid().ToString("N");

        [Fact]
        public void CreatedChecksAreListedWithTheirValues()
        {
            // The create form offers 5 as the default Frequency.
            Assert.Contains("<input id=\"Frequency\" name=\"Frequency\" type=\"text\" value=\"5\" />", site.Send("/Settings/Create").Body);
            site.Create(name, "http://127.0.0.1:1/one");
            Assert.Equal(302, site.Status);
            Assert.Equal("/Settings", site.Location);
            site.Create(name + "-2", "http://127.0.0.1:1/two", "&IsEnabled=false");
            site.Send("/Settings/Create", "Name=" + name + "-3&URL=http://127.0.0.1:1/three&Frequency=5"); // as another site's page would post it
            // Posted without the anti-forgery token, the create fails with 500 and leaves no row
            // behind.
            Assert.Equal(500, site.Status);
            Assert.Null(site.Row(name + "-3"));

            var row = site.Row(name);
            Assert.Contains("<td>http://127.0.0.1:1/one</td>", row);
            Assert.Contains("<td>True</td>", row);
            row = site.Row(name + "-2");
            Assert.Contains("<td>http://127.0.0.1:1/two</td>", row);
            Assert.Contains("<td>False</td>", row);
        }

        [Fact]
        public void ACreateWithoutUrlGoesBackToCreateAndStoresNothing()
        {
            // An empty URL fails, and the site redirects back to the create page rather than
            // re-rendering it, storing no row.
            site.Submit("/Settings/Create", "Name=" + name + "&URL=&Frequency=5");
            Assert.Equal(302, site.Status);
            Assert.Equal("/Settings/Create", site.Location);
            Assert.Null(site.Row(name));
        }

        [Fact]
        public void DetailsShowTheCheckOrAnEmptyOneForAnUnknownId()
        {
            site.Create(name, "http://127.0.0.1:1/");
            var details = site.Send("/Settings/Details/" + site.IdOf(name)).Body;
            Assert.Contains(name, details);
            Assert.Contains("http://127.0.0.1:1/", details);

            // Id 0 matches no check, yet the page still answers 200 with an empty model showing 0
            // and the default Frequency of 5. The miss shows only in the site's log file, which is
            // read from src/logs two folders above the test binaries.
            details = site.Send("/Settings/Details/0").Body;
            Assert.Equal(200, site.Status);
            Assert.Contains("<div class=\"display-field\">0</div>", details);
            Assert.Contains("<div class=\"display-field\">5</div>", details);
            Assert.Contains("GetServerCheckModel didn't match", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../src/logs/RendaVex.log")));
        }

        [Fact]
        public void AnEditChangesTheNameAndKeepsTheLastResults()
        {
            site.Create(name, "http://127.0.0.1:1/");
            var id = site.IdOf(name);
            // Loading the list has already run the check once, so a failure message exists before
            // the edit.
            Assert.Contains("Http check failed", site.Row(name));
            Assert.Contains("value=\"http://127.0.0.1:1/\"", site.Send("/Settings/Edit/" + id).Body);

            // The far-future NextCheckDate keeps the check from rerunning. The row must then show
            // the new name, that date, and the earlier run's results and check date rather than
            // defaults.
            site.Submit("/Settings/Edit/" + id, "Name=" + name + "-renamed&URL=http://127.0.0.1:1/&CheckPing=true&CheckHttp=true&Frequency=5&NextCheckDate=2100-01-01&IsEnabled=true");
            Assert.Equal("/Settings", site.Location);
            Assert.Null(site.Row(name));
            var row = site.Row(name + "-renamed");
            Assert.Contains("2100", row);
            Assert.Contains("<td class=\"checkisokenabled\">True</td>", row);
            Assert.Contains("Http check failed", row);
            Assert.DoesNotContain("0001", row);
        }

        [Fact]
        public void ADeleteRemovesTheCheck()
        {
            site.Create(name, "http://127.0.0.1:1/");
            var id = site.IdOf(name);
            // The confirmation page must post back to the same Delete URL.
            Assert.Contains("<form action=\"/Settings/Delete/" + id + "\" method=\"post\">", site.Send("/Settings/Delete/" + id).Body);
            site.Submit("/Settings/Delete/" + id, "");
            Assert.Equal("/Settings", site.Location);
            Assert.Null(site.Row(name));
        }

        [Fact]
        public void AnActionThatThrowsShowsTheErrorView()
        {
            // A non-numeric id makes the action throw, and the site answers 500 with its error
            // view.
            site.Send("/Settings/Details/not-a-number");
            Assert.Equal(500, site.Status);
            Assert.Contains("Sorry, an error occurred", site.Body);
        }
    }
}
