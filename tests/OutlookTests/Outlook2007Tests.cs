using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Office.Interop.Outlook;
using Workplace.Base.UI;
using Xunit;

namespace OutlookTests
{
    /// <summary>
    /// The Outlook 2007 add-in as the example host loads it, against the assistant stand-in.
    /// </summary>
    [Collection("Outlook")]
    public class Outlook2007Tests
    {
        private const string KIND = "outlook2007";
        private readonly OutlookHosts hosts;

        public Outlook2007Tests(OutlookHosts hosts)
        {
            this.hosts = hosts;
        }

        private string Run(params string[] commands)
        {
            return hosts.Run(KIND, commands);
        }

        private Application Outlook
        {
            // The shared fixture hands back the general host type; only the Outlook host exposes
            // the Outlook Application, so the cast fails for any other kind.
            get { return ((OfficeHost.OutlookHost)hosts.Host(KIND)).Outlook; }
        }

        private MailItem Mail(string subject)
        {
            // First throws when no inbox item has that subject, and Cast throws if the inbox holds
            // an item that is not a MailItem.
            return Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Cast<MailItem>().First(m => m.Subject == subject);
        }

        private string StoreFile(string relative)
        {
            return Path.Combine(hosts.Assistant.Store, relative);
        }

        // The line `show` gives the item context menu's button after a right-click on the selection.
        private string ContextMenuButton()
        {
            // Single throws unless exactly one printed line carries that prefix.
            return Run("context", "show").Split('\n').Single(l => l.StartsWith("bar Context Menu > "));
        }

        // Waits until `show` gives the ribbon button that state; the poller looks every five seconds.
        private void WaitForRibbon(string id, string state)
        {
            // The eight-second deadline exceeds the five-second poll. The trailing space after the
            // id keeps a longer id with the same start from matching, and the state must follow
            // the caption's closing quote.
            for (DateTime end = DateTime.Now.AddSeconds(8); !Run("show").Split('\n').Any(l => l.StartsWith("ribbon button " + id + " ") && l.Contains("\" " + state)); Thread.Sleep(100))
            {
                Assert.True(DateTime.Now < end, id + " is not " + state);
            }
        }

        [Fact]
        public void PublishesTheSelectionFromTheItemContextMenuOnlyWhenAllAreMails()
        {
            hosts.Assistant.Put("Board/");
            hosts.Assistant.Choose("Board");
            Run("mail Offer", "select Offer");
            hosts.WaitFor(KIND, "Workplace", "Publish", "enabled");

            // A plain object beside the mail makes the selection not all mails, so the button must
            // be disabled.
            Outlook.ActiveExplorer().Select(new object[] { Mail("Offer"), new object() });
            Assert.Contains(" disabled", ContextMenuButton());

            Run("select Offer");
            string button = ContextMenuButton();
            Assert.Contains(" enabled", button);
            // The tag is the first word after " tag="; for a line ending `tag=P1 enabled` this
            // clicks `P1`.
            Run("click " + button.Split(new[] { " tag=" }, StringSplitOptions.None)[1].Split(' ')[0]);

            Assert.StartsWith("Subject: Offer", File.ReadAllText(StoreFile("Board/Offer.msg")));
            Assert.Equal("Board", Mail("Offer").UserProperties["WPPublishWorkspace"].Value);
            Assert.IsType<DateTime>(Mail("Offer").UserProperties["WPPublishDateTime"].Value);
        }

        [Fact]
        public void PublishesTheOpenMailFromTheReadRibbonAndNotesItWhileOpen()
        {
            hosts.Assistant.Put("Board/");
            hosts.Assistant.Choose("Board");
            Run("mail Minutes", "open Minutes");
            WaitForRibbon("WorkplaceGroup_Publish", "enabled");
            Assert.DoesNotContain("_Attach", Run("show"));
            Run("click Publish to Workplace", "close");
            MailItem mail = Mail("Minutes");
            Assert.True(File.Exists(StoreFile("Board/Minutes.msg")));
            Assert.Equal("Board", mail.UserProperties["WPPublishWorkspace"].Value);

            // Reopening the published mail sets its flag request from the publish time and
            // workspace, and closing clears it again without leaving unsaved changes.
            Run("open Minutes");
            DateTime published = (DateTime)mail.UserProperties["WPPublishDateTime"].Value;
            Assert.Equal(FlagUtil.CreateFlag(published, "Board", null), mail.FlagRequest);
            Run("close");
            Assert.Equal("", mail.FlagRequest);
            Assert.True(mail.Saved);
        }

        [Fact]
        public void InsertsTheChosenFilesFromTheComposeRibbon()
        {
            hosts.Assistant.Put("Board/plan.doc");
            hosts.Assistant.Choose("Board/plan.doc");
            Run("compose Agenda");
            WaitForRibbon("WorkplaceGroup3_Attach", "enabled");
            Assert.DoesNotContain("Publish", Run("show"));
            Run("click Insert");

            MailItem mail = (MailItem)Outlook.ActiveInspector().CurrentItem;
            Assert.Equal(new[] { "plan.doc" }, mail.Attachments.Cast<Attachment>().Select(a => a.FileName));
            // After the compose window is closed, no ribbon lines are printed at all.
            Assert.DoesNotContain("ribbon ", Run("close", "show"));
        }

        [Fact]
        public void RibbonFollowsTheAssistantAndAnUnreachableOneIsReported()
        {
            Run("compose Unreached");
            hosts.Assistant.Dispose();
            WaitForRibbon("WorkplaceGroup_Attach", "disabled");
            Assert.Contains("disabled: Insert", Run("click Insert"));

            // The ribbon turns enabled right after a poll, so the next one is five seconds away.
            hosts.Assistant = new AssistantStandIn();
            WaitForRibbon("WorkplaceGroup_Attach", "enabled");
            // Stopping the assistant just after a poll keeps the button enabled, so the click
            // reaches the missing assistant and raises an error dialog, which the closer dismisses
            // and records.
            hosts.Assistant.Dispose();
            using (DialogCloser dialogs = new DialogCloser())
            {
                Run("click Insert");
                Assert.Equal(new[] { "Error" }, dialogs.Titles);
            }
            Assert.Equal(0, ((MailItem)Outlook.ActiveInspector().CurrentItem).Attachments.Count);
            hosts.Assistant = new AssistantStandIn();
            Run("close");
        }

        [Fact]
        public void LogsToItsOwnFileWithDebugLinesWhenAskedFor()
        {
            string home = Path.Combine(Path.GetTempPath(), "home-" + Guid.NewGuid().ToString("N"));
            string assistantDir = Directory.CreateDirectory(Path.Combine(home, ".workplaceassistant")).FullName;
            // An empty ms-outlook-debug file in the assistant folder asks for DEBUG lines.
            File.WriteAllText(Path.Combine(assistantDir, "ms-outlook-debug"), "");
            // A process of its own gets its own log under this HOME, apart from the shared
            // in-process one.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OfficeHost.exe") + "\" " + KIND);
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.EnvironmentVariables["HOME"] = home;
            using (Process host = Process.Start(start))
            {
                host.StandardInput.WriteLine("quit");
                bool exited = host.WaitForExit(30000);
                // A host still running after thirty seconds is killed first so the assertion does
                // not leave it behind.
                if (!exited)
                {
                    host.Kill();
                }
                Assert.True(exited);
            }

            string log = File.ReadAllText(Path.Combine(assistantDir, "ms-outlook-0.log"));
            Assert.Contains("DEBUG - New Outlook", log);
            Assert.Contains("DEBUG - Attached ExplorerUI", log);
            Assert.Contains("DEBUG - Stop AssistantPoller", log);
            Directory.Delete(home, true);
        }
    }
}
