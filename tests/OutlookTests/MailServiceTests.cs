using System.IO;
using Workplace.Base.MailService;
using Workplace.Base.Util;
using Xunit;

namespace OutlookTests
{
    // 004's assistant and mail proxies against the assistant stand-in, through AssistantWsUtil,
    // PublishUtil and AttachUtil.
    public class MailServiceTests
    {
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
                Assert.True(result.failure);
                Assert.Equal(new[] { false, true }, result.skipped);
                Assert.Equal("Sales", result.workspaceName);
                Assert.Equal("report mail", File.ReadAllText(Path.Combine(assistant.Store, "Sales", "Report.msg")));
                Assert.Equal("content of Sales/Offer.msg", File.ReadAllText(taken));
                Assert.False(PublishUtil.Publish(new[] { "Later.msg" }, new[] { offer }, id).failure);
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
                assistant.Choose("Sales/a.doc, Legal/b.xls");

                DownloadResult result = AttachUtil.DownloadFilesToAttach();
                Assert.Equal(new[] { "a.doc", "b.xls" }, result.fileNames);
                Assert.Equal("content of Sales/a.doc", File.ReadAllText(result.filePaths[0]));
                Assert.Equal("content of Legal/b.xls", File.ReadAllText(result.filePaths[1]));
                Assert.Null(AttachUtil.DownloadFilesToAttach());
                Directory.Delete(Path.GetDirectoryName(result.filePaths[0]), true);
            }
        }
    }
}
