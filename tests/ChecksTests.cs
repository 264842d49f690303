/*
 * Tests the check list in two ways. An end-to-end test creates reachable, unreachable and disabled
 * checks on the running site, then reads their rows after loading the list. A unit test feeds flag
 * combinations to ServerCheckFormViewModel and reads the CSS classes it picks. A row is serverup
 * when the check is enabled and each checked part is ok, and serverdown when an enabled check has
 * a checked part that is not ok. It is checkdisabled when the check is disabled or neither part is
 * checked.
 */
using System;
using RendaVex.Models;
using Xunit;

namespace RendaVex.Tests
{
    public class ChecksTests
    {
        [Fact]
        public void TheDueChecksRunWhenTheListLoads()
        {
            var site = Site.LoggedIn();
            // A fresh GUID keeps names unique across runs, since rows are later found by name.
            var name = "check-" + Guid.NewGuid().ToString("N");
            site.Create(name + "-up", Site.Url + "/");
            // Port 1 on the loopback address is expected to refuse connections, so this check's
            // HTTP part fails.
            site.Create(name + "-down", "http://127.0.0.1:1/");
            site.Create(name + "-disabled", Site.Url + "/", "&IsEnabled=false");

            var up = site.Row(name + "-up");
            Assert.StartsWith("<tr class=\"serverup\">", up);
            Assert.Contains("<td class=\"checkisokenabled\">True</td>", up);
            // 01/01/0001 is the default date of a check that never ran, which the disabled row
            // below still shows.
            Assert.DoesNotContain("01/01/0001", up);

            var down = site.Row(name + "-down");
            Assert.StartsWith("<tr class=\"serverdown\">", down);
            Assert.Contains("<td class=\"checkisokenabled checkfailed\">False</td>", down);
            Assert.Contains("Http check failed: ", down);

            var disabled = site.Row(name + "-disabled");
            Assert.StartsWith("<tr class=\"checkdisabled\">", disabled);
            Assert.Contains("<td>01/01/0001 00:00:00</td>", disabled);
        }

        [Fact]
        public void TheRowIsUpWhenEveryCheckedPartIsGood()
        {
            var row = Row(true, true, true, true, true);
            Assert.Equal("serverup", row.rowcssclass);
            Assert.Equal("checkisokenabled", row.CheckPingCss);
            Assert.Equal("checkisokenabled", row.CheckHttpCss);

            row = Row(true, true, true, true, false);
            Assert.Equal("serverdown", row.rowcssclass);
            Assert.Equal("checkisokenabled checkfailed", row.CheckHttpCss);

            // Ping is unchecked yet not ok, and the row stays up: an unchecked part is ignored,
            // and its cell shows checkisokdisabled.
            row = Row(true, false, false, true, true);
            Assert.Equal("serverup", row.rowcssclass);
            Assert.Equal("checkisokdisabled", row.CheckPingCss);

            Assert.Equal("checkdisabled", Row(false, true, true, true, true).rowcssclass);
            // Enabled but with neither part checked, the row still counts as disabled.
            Assert.Equal("checkdisabled", Row(true, false, true, false, true).rowcssclass);
        }

        static ServerCheckFormViewModel Row(bool enabled, bool checkPing, bool pingOk, bool checkHttp, bool httpOk)
        {
            return new ServerCheckFormViewModel(new ServerCheckModel
            {
                IsEnabled = enabled, CheckPing = checkPing, IsPingOk = pingOk, CheckHttp = checkHttp, IsHttpOk = httpOk
            });
        }
    }
}
