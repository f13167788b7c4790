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
    /// The Outlook 2003 add-in as the example host loads it, against the assistant stand-in.
    /// </summary>
    [Collection("Outlook")]
    public class Outlook2003Tests
    {
        /// <summary>
        /// The key the fixture uses to find this host.
        /// </summary>
        private const string KIND = "outlook2003";
        private readonly OutlookHosts hosts;

        public Outlook2003Tests(OutlookHosts hosts)
        {
            this.hosts = hosts;
        }

        private string Run(params string[] commands)
        {
            return hosts.Run(KIND, commands);
        }

        private string State(string bar, string caption)
        {
            return hosts.State(KIND, bar, caption);
        }

        private Application Outlook
        {
            get { return ((OfficeHost.OutlookHost)hosts.Host(KIND)).Outlook; }
        }

        private MailItem Mail(string subject)
        {
            // Finds a mail that the "mail" command put in the inbox; First throws if no mail has
            // that subject.
            return Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Cast<MailItem>().First(m => m.Subject == subject);
        }

        private string StoreFile(string relative)
        {
            return Path.Combine(hosts.Assistant.Store, relative);
        }

        [Fact]
        public void PublishesTheSelectedMailsAndStampsOnlyThoseNotSkipped()
        {
            hosts.Assistant.Put("Sales/Taken.msg");
            hosts.Assistant.Choose("Sales");
            Run("mail Fresh", "mail Taken", "select Fresh; Taken");
            // The buttons are enabled in the background, so the test waits before clicking.
            hosts.WaitFor(KIND, "Workplace", "Publish", "enabled");
            Run("click Publish");

            Assert.StartsWith("Subject: Fresh", File.ReadAllText(StoreFile("Sales/Fresh.msg")));
            Assert.Equal("content of Sales/Taken.msg", File.ReadAllText(StoreFile("Sales/Taken.msg")));
            // A published mail is stamped with the workspace and the time and then saved; the
            // skipped mail gets no properties.
            Assert.Equal("Sales", Mail("Fresh").UserProperties["WPPublishWorkspace"].Value);
            Assert.IsType<DateTime>(Mail("Fresh").UserProperties["WPPublishDateTime"].Value);
            Assert.True(Mail("Fresh").Saved);
            Assert.Equal(0, Mail("Taken").UserProperties.Count);
        }

        [Fact]
        public void PublishButtonsNeedOnlyMailsSelectedInAMailFolder()
        {
            Run("mail Rule", "select Rule", "context");
            hosts.WaitFor(KIND, "Workplace", "Publish", "enabled");
            Assert.Equal("enabled", State("Menu Bar", "&Publish to Workplace"));
            Assert.Equal("enabled", State("Context Menu", "&Publish to Workplace"));

            Explorer explorer = Outlook.ActiveExplorer();
            // A selection that holds anything other than a mail disables publishing.
            explorer.Select(new object[] { Mail("Rule"), new object() });
            Run("context");
            Assert.Equal("disabled", State("Workplace", "Publish"));
            Assert.Equal("disabled", State("Context Menu", "&Publish to Workplace"));

            explorer.Select(new object[0]);
            Assert.Equal("disabled", State("Menu Bar", "&Publish to Workplace"));

            Run("select Rule");
            // Even with a mail selected, a folder that is not a mail folder disables publishing.
            explorer.CurrentFolder = Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            Assert.Equal("disabled", State("Workplace", "Publish"));
            // Puts the inbox back for the other tests.
            explorer.CurrentFolder = Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
        }

        [Fact]
        public void PublishesTheOpenMailAndNotesItInTheFlagWhileOpen()
        {
            hosts.Assistant.Put("Sales/");
            hosts.Assistant.Choose("Sales");
            Run("mail Opened", "open Opened");
            hosts.WaitFor(KIND, "Workplace", "Publish", "enabled");
            Run("click Publish", "close");
            MailItem mail = Mail("Opened");
            Assert.True(File.Exists(StoreFile("Sales/Opened.msg")));
            Assert.Equal("Sales", mail.UserProperties["WPPublishWorkspace"].Value);

            // A flag text of the user's own, saved before the mail is reopened.
            mail.FlagRequest = "Call back";
            mail.Save();
            Run("open Opened");
            DateTime published = (DateTime)mail.UserProperties["WPPublishDateTime"].Value;
            // While the mail is open, the note is appended to the user's flag, starting on a new
            // line, and the mail still reads as saved.
            Assert.Equal("Call back" + FlagUtil.CreateFlag(published, "Sales", "Call back"), mail.FlagRequest);
            Assert.True(mail.Saved);
            Run("close");
            // Closing the mail strips the note again.
            Assert.Equal("Call back", mail.FlagRequest);
            Assert.True(mail.Saved);
        }

        [Fact]
        public void InsertsTheChosenFilesUnderTheirWorkspaceNames()
        {
            hosts.Assistant.Put("Sales/a.doc");
            hosts.Assistant.Put("Sales/price.xls");
            hosts.Assistant.Choose("Sales/a.doc, Sales/price.xls");
            Run("compose Note");
            hosts.WaitFor(KIND, "Workplace", "Insert", "enabled");
            Run("click Insert");

            MailItem mail = (MailItem)Outlook.ActiveInspector().CurrentItem;
            Assert.Equal(new[] { "a.doc", "price.xls" }, mail.Attachments.Cast<Attachment>().Select(a => a.FileName));
            // The attachment's size matches the stored file, so the whole file was attached.
            Assert.Equal(new FileInfo(StoreFile("Sales/price.xls")).Length, mail.Attachments.Cast<Attachment>().Last().Size);
            Run("close");
        }

        [Fact]
        public void ButtonsFollowTheAssistantAndAnUnreachableOneIsReported()
        {
            Run("compose Unreachable");
            hosts.WaitFor(KIND, "Workplace", "Insert", "enabled");
            // Stopped right after a poll, so that the buttons are still enabled for the click.
            Func<int> polls = () => hosts.Assistant.Output.Split('\n').Count(l => l.StartsWith("isAssistantOnline"));
            // Waits up to 120 × 50 ms, that is 6 seconds, for the count of online polls to grow.
            for (int before = polls(), i = 0; polls() == before && i < 120; i++)
            {
                Thread.Sleep(50);
            }
            Thread.Sleep(300);
            // Stops the assistant, so the next click cannot reach it.
            hosts.Assistant.Dispose();
            using (DialogCloser dialogs = new DialogCloser())
            {
                Run("click Insert");
                Assert.Equal(new[] { "Error" }, dialogs.Titles);
            }
            // The failed insert leaves the mail without attachments.
            Assert.Equal(0, ((MailItem)Outlook.ActiveInspector().CurrentItem).Attachments.Count);

            // A later poll disables the buttons.
            hosts.WaitFor(KIND, "Workplace", "Insert", "disabled");
            Assert.Equal("disabled", State("Menu Bar", "&Insert"));
            Run("close");
            hosts.Assistant = new AssistantStandIn();
        }

        [Fact]
        public void LogsToItsOwnFileWithDebugLinesWhenAskedFor()
        {
            // A fresh home folder, so the add-in writes its first log file into an empty folder.
            string home = Path.Combine(Path.GetTempPath(), "home-" + Guid.NewGuid().ToString("N"));
            string assistantDir = Directory.CreateDirectory(Path.Combine(home, ".workplaceassistant")).FullName;
            File.WriteAllText(Path.Combine(assistantDir, "ms-outlook-debug"), "");
            // The host runs as a separate process under mono with HOME redirected, so the add-in
            // looks for its assistant folder in the new home.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OfficeHost.exe") + "\" " + KIND);
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.EnvironmentVariables["HOME"] = home;
            using (Process host = Process.Start(start))
            {
                host.StandardInput.WriteLine("quit");
                bool exited = host.WaitForExit(30000);
                if (!exited)
                {
                    // Kills a hung host, so the test does not leave the process running.
                    host.Kill();
                }
                Assert.True(exited);
            }

            // The folder started empty, so the log is the one numbered 0.
            string log = File.ReadAllText(Path.Combine(assistantDir, "ms-outlook-0.log"));
            Assert.Contains("INFO  - Log initialized", log);
            Assert.Contains("DEBUG - New Outlook", log);
            Assert.Contains("DEBUG - Stop AssistantPoller", log);
            Directory.Delete(home, true);
        }
    }
}
