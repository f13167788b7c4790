using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Workplace.Base.MailService;
using Workplace.Base.Util;
using Xunit;

namespace OutlookTests
{
    // 004's assistant and mail proxies against the assistant stand-in, through AssistantWsUtil,
    // PublishUtil and AttachUtil.
    public class MailServiceTests
    {
        /// <summary>
        /// Offline keeps the assistant service but is not online; without mail, the mail service is
        /// missing and the add-in is offline.
        /// </summary>
        [Theory]
        [InlineData("", true, true)]
        [InlineData("--offline", false, true)]
        [InlineData("--no-mail", false, false)]
        public void OnlineNeedsTheAssistantOnlineAndItsMailService(string option, bool online, bool mail)
        {
            using (new AssistantStandIn(option))
            {
                Assert.NotNull(AssistantWsUtil.GetAssistantService());
                Assert.Equal(mail, AssistantWsUtil.GetMailService() != null);
                Assert.Equal(online, AssistantWsUtil.IsOnline());
            }
            Assert.Null(AssistantWsUtil.GetAssistantService());
            Assert.False(AssistantWsUtil.IsOnline());
        }

        [Fact]
        public void ThePollerStopsRightAfterStartAndWhileTheAssistantDoesNotAnswer()
        {
            string lockProperties = Path.Combine(AssistantStandIn.AssistantDir, ".lockproperties");
            File.Delete(lockProperties);
            // With no lock file, ten start-and-stop cycles must each finish within eight seconds.
            for (int i = 0; i < 10; i++)
            {
                AssistantPoller poller = new AssistantPoller();
                Thread startAndStop = new Thread(() => { poller.Start(); poller.Stop(); }) { IsBackground = true };
                startAndStop.Start();
                Assert.True(startAndStop.Join(8000));
            }

            // An assistant that takes the connection and never answers counts as offline.
            TcpListener hung = new TcpListener(IPAddress.Loopback, 0);
            hung.Start();
            // Points the lock file at a listener that never accepts connections.
            File.WriteAllText(lockProperties, "web.remote.host=127.0.0.1\nweb.remote.port=" + ((IPEndPoint)hung.LocalEndpoint).Port + "\n");
            bool online = true;
            Thread poll = new Thread(() => online = AssistantWsUtil.IsOnline()) { IsBackground = true };
            poll.Start();
            // IsOnline must return within 20 seconds, so a silent assistant ends in a timeout, not
            // a hang.
            Assert.True(poll.Join(20000));
            Assert.False(online);
            // A queued connection shows that the check really connected.
            Assert.True(hung.Pending());
            hung.Stop();
            File.Delete(lockProperties);
        }

        [Fact]
        public void PublishCopiesTheMailsIntoTheChosenWorkspaceAndSkipsTakenNames()
        {
            using (AssistantStandIn assistant = new AssistantStandIn())
            {
                string taken = assistant.Put("Sales/Offer.msg");
                assistant.Choose("Sales");
                string report = Path.GetTempFileName(), offer = Path.GetTempFileName();
                File.WriteAllText(report, "report mail");
                File.WriteAllText(offer, "offer mail");

                string id = PublishUtil.SelectLocation(new[] { "Report", "Offer" });
                PublishResult result = PublishUtil.Publish(new[] { "Report.msg", "Offer.msg" }, new[] { report, offer }, id);
                // Failure is set because one mail was skipped; skipped marks each mail by
                // position.
                Assert.True(result.failure);
                Assert.Equal(new[] { false, true }, result.skipped);
                Assert.Equal("Sales", result.workspaceName);
                Assert.Equal("report mail", File.ReadAllText(Path.Combine(assistant.Store, "Sales", "Report.msg")));
                // The existing file with the taken name is left as it was.
                Assert.Equal("content of Sales/Offer.msg", File.ReadAllText(taken));
                // The same id can be reused for a later publish.
                Assert.False(PublishUtil.Publish(new[] { "Later.msg" }, new[] { offer }, id).failure);
                // With no chosen answer left, SelectLocation returns null.
                Assert.Null(PublishUtil.SelectLocation(new[] { "Report" }));
                File.Delete(report);
                File.Delete(offer);
            }
        }

        [Fact]
        public void DownloadFilesToAttachCopiesTheChosenFilesOut()
        {
            using (AssistantStandIn assistant = new AssistantStandIn())
            {
                assistant.Put("Sales/a.doc");
                assistant.Put("Legal/b.xls");
                // One choice can hold several store paths, separated by commas.
                assistant.Choose("Sales/a.doc, Legal/b.xls");

                DownloadResult result = AttachUtil.DownloadFilesToAttach();
                Assert.Equal(new[] { "a.doc", "b.xls" }, result.fileNames);
                Assert.Equal("content of Sales/a.doc", File.ReadAllText(result.filePaths[0]));
                Assert.Equal("content of Legal/b.xls", File.ReadAllText(result.filePaths[1]));
                // A second call has no choice left and returns null.
                Assert.Null(AttachUtil.DownloadFilesToAttach());
                // Both downloads share one folder, which is removed here.
                Directory.Delete(Path.GetDirectoryName(result.filePaths[0]), true);
            }
        }
    }
}
