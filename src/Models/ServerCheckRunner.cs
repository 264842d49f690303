/*
 * Runs server checks for the entries that DorrizaRepository.GetServersToCheck returns, keeping
 * only enabled ones. For each entry it runs a ping and/or an HTTP GET through Check, which turns
 * any exception into false plus a reason appended to Message. It then stamps the check time and
 * schedules the next check Frequency minutes later. Finally it writes the whole list back in one
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using NLog;

namespace RendaVex.Models
{
    public class ServerCheckRunner
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        private const int TIMEOUT_MS = 10000;

        public void RunDueChecks() //pings and gets each enabled check that is due, then stores the results
        {
            DorrizaRepository repo = new DorrizaRepository();
            List<ServerCheckModel> scmlist = repo.GetServersToCheck().Where(scm => scm.IsEnabled).ToList();
            foreach (var scm in scmlist)
            {
                // Cleared first so the reasons that Check appends describe only this run.
                scm.Message = string.Empty;
                // A part that is not checked keeps its previous ok flag unchanged.
                if (scm.CheckPing)
                    scm.IsPingOk = Check(scm, "Ping", Ping);
                if (scm.CheckHttp)
                    scm.IsHttpOk = Check(scm, "Http", HttpGet);
                scm.LastCheckDate = DateTime.Now;
                // Frequency is in minutes: a check made at 10:00 with Frequency 5 is next due at
                // 10:05.
                scm.NextCheckDate = scm.LastCheckDate.Value.AddMinutes(scm.Frequency);
            }
            repo.UpdateServerCheckList(scmlist);
        }

        private static void Ping(string url)
        {
            // Only the URL's host is pinged, so any path or port in the URL plays no part. Any
            // status other than Success becomes a PingException carrying the status name.
            IPStatus status = new Ping().Send(new Uri(url).Host, TIMEOUT_MS).Status;
            if (status != IPStatus.Success)
                throw new PingException(status.ToString());
        }

        private static void HttpGet(string url) //an error status throws a WebException
        {
            WebRequest request = WebRequest.Create(url);
            request.Timeout = TIMEOUT_MS;
            // The body is never read; the response is closed at once so its connection is
            // released.
            request.GetResponse().Close();
        }

        private static bool Check(ServerCheckModel scm, string kind, Action<string> check) //false, with the reason in Message, when the check throws
        {
            try
            {
                check(scm.URL);
                return true;
            }
            catch (Exception ex)
            {
                // Reasons accumulate, each ending with a space, so a failed ping and a failed HTTP
                // check both show in Message.
                scm.Message += string.Format("{0} check failed: {1} ", kind, ex.Message);
                logger.Warn("{0} check of {1} failed: {2}", kind, scm.URL, ex.Message);
                return false;
            }
        }
    }
}
