using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace DocumentTests
{
    // What the document add-ins do, each run from the add-in's start in the example host against
    // the assistant stand-in.
    public class DocumentJobTests
    {
        /// <summary>
        /// Runs the same flow for each host kind; the ribbon host uses a group button id, and the
        /// menu hosts use a menu caption.
        /// </summary>
        [Theory]
        [InlineData("excel2007", "WorkplaceGroup_Open", "Budget/plan.xlsx")]
        [InlineData("word", "Open Document...", "Reports/q1.doc")]
        [InlineData("excel", "Open Document...", "Budget/plan.xls")]
        [InlineData("powerpoint", "Open Document...", "Decks/a.ppt")]
        public void OpensAWorkingCopyAndTracksItUntilItCloses(string kind, string button, string file)
        {
            using (AssistantStandIn assistant = new AssistantStandIn())
            using (HostDomain host = new HostDomain(kind))
            {
                string stored = assistant.Put(file);
                assistant.Choose(file);
                // The working copy lies under the assistant folder at the same relative path the
                // file has in the store.
                string copy = Path.Combine(AssistantStandIn.AssistantDir, file);

                // The working copy must be open and active right after the click.
                Assert.Contains("document " + copy + " saved (active)", host.Run("click " + button, "show"));
                Assert.Contains("markOpen(" + copy, assistant.Output);
                // The 1.5 second waits let the add-in see the save and then the close before the
                // assertions run.
                host.Run("edit row 2", "save", "wait 1.5", "close", "wait 1.5");
                // The stored file holds its original text followed by the edit, which shows that
                // the save reached the store.
                Assert.Equal("content of " + file + "row 2\n", File.ReadAllText(stored));
                // Fixes the order of the assistant calls: lock, mark open, any saves, release, and
                // finally mark closed.
                Assert.Matches("synchronizeLock.*\n.*markOpen(.*\n)*.*saveWorkplaceFile(.*\n)*.*releaseWorkplaceFile.*\n.*markClosed", assistant.Output);
            }
        }

        [Fact]
        public void ANewWorkbookGoesToTheStoreThroughATemporaryCopyAndItsWorkingCopyOpens()
        {
            using (AssistantStandIn assistant = new AssistantStandIn())
            using (HostDomain excel = new HostDomain("excel2007"))
            {
                // A trailing slash creates only the folder, so the workbook is new to the store.
                assistant.Put("Budget/");
                // The chosen name has no extension; the copy path below shows that .xlsx is added.
                assistant.Choose("Budget/forecast");

                string shown = excel.Run("new", "edit 42", "click WorkplaceGroup_Publish", "show");
                string copy = Path.Combine(AssistantStandIn.AssistantDir, "Budget", "forecast.xlsx");
                // Exactly one such line, so the working copy is opened once and no other document
                // is saved as active.
                Assert.Single(Regex.Matches(shown, "^document " + copy + " saved \\(active\\)$", RegexOptions.Multiline));
                Assert.Equal("42\n", File.ReadAllText(Path.Combine(assistant.Store, "Budget", "forecast.xlsx")));
                // The temporary file's name is ".tmp" followed by the chosen file name, and the
                // capture group holds its path.
                Match temp = Regex.Match(assistant.Output, @"publishWorkplaceFile\((.*\.tmpforecast\.xlsx), Budget/forecast\.xlsx\)");
                Assert.True(temp.Success);
                // The temporary copy is gone once publishing is done.
                Assert.False(File.Exists(temp.Groups[1].Value));
                Assert.Contains("markOpen(" + copy, assistant.Output);
            }
        }

        [Fact]
        public void TheRibbonShowsItsTextsAndImagesAndEnablesPublishingOnlyWithAWorkbook()
        {
            using (HostDomain excel = new HostDomain("excel2007"))
            {
                // Captured before any workbook exists, so this output shows the disabled states.
                string empty = excel.Run("show");
                string withWorkbook = excel.Run("new", "show");
                Assert.Contains("ribbon tab Workplace \"Workplace\" keytip=\"W\"\n", empty);
                Assert.Contains("ribbon button WorkplaceGroup_Open \"Telnenix Workplace\" keytip=\"O\" screentip=\"Open Telnenix Workplace Document\""
                    + " supertip=\"View and edit Workplace documents.\" image=16x16\n", empty);
                Assert.Contains("ribbon button WorkplacePublish \"Save As Workplace Document\" disabled keytip=\"P\""
                    + " description=\"Save current file as Workplace document.\" image=16x16\n", empty);
                // Each of the three publish buttons follows whether a workbook is open.
                foreach (string id in new[] { "WorkplacePublish", "WorkplacePublish2", "WorkplaceGroup_Publish" })
                {
                    Assert.Matches("ribbon button " + id + " \"[^\"]+\" disabled", empty);
                    Assert.Matches("ribbon button " + id + " \"[^\"]+\" enabled", withWorkbook);
                }
            }
        }

        [Fact]
        public void WordShowsItsMenuAndHidesOutlooksOnWindowActivation()
        {
            using (HostDomain word = new HostDomain("word"))
            {
                // The lambda runs inside the host's domain and uses only its argument, because
                // HostDomain.Call marshals the action across domains.
                word.Call(host =>
                {
                    // Outlook's Workplace menu and toolbar, as Outlook leaves them after editing a mail in Word.
                    CommandBars bars = ((Word.Application)typeof(OfficeHost.OfficeHost)
                        .GetField("Application", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host)).CommandBars;
                    // Adds a popup to Word's menu bar with the tag that Outlook's menu uses.
                    CommandBarControl outlookMenu = bars["Menu Bar"].Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, false);
                    outlookMenu.Tag = "WP_Menu";
                    outlookMenu.Caption = "Outlook";
                    CommandBar toolbar = bars.Add("Workplace", MsoBarPosition.msoBarTop, false, false);
                    toolbar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, false).Tag = "WP_send";
                    toolbar.Visible = true;
                    bars["Menu Bar"].Controls[1].Visible = false;
                });
                // With no document window activated yet, the add-in's own menu is still hidden.
                Assert.Contains("\"&Workplace\" tag=Workplace_WORD enabled hidden\n", word.Run("show"));

                // Creating a document activates a window, which shows the add-in's menu and hides
                // Outlook's menu and toolbar.
                string shown = word.Run("new", "show");
                Assert.Contains("bar Menu Bar > \"&Workplace\" tag=Workplace_WORD enabled\n", shown);
                Assert.Contains("bar Menu Bar > \"Outlook\" tag=WP_Menu enabled hidden\n", shown);
                Assert.Contains("bar Workplace (hidden) > \"\" tag=WP_send enabled\n", shown);
            }
        }

        [Fact]
        public void EachAddInLogsToItsOwnFileWithDebugLinesOnlyWhenAskedFor()
        {
            // The debug flag exists only while the Excel host starts, so Word's log must contain
            // no DEBUG lines.
            string flag = Path.Combine(AssistantStandIn.AssistantDir, "ms-office-debug");
            File.WriteAllText(flag, "");
            // Creating and disposing a host is enough to write its startup lines.
            string excelLog = NewLog(() => new HostDomain("excel2007").Dispose());
            File.Delete(flag);
            string wordLog = NewLog(() => new HostDomain("word").Dispose());

            Assert.Contains("DEBUG - Created Workplace Ribbon", excelLog);
            Assert.Contains("INFO  - Loading Workplace Add-in complete", wordLog);
            Assert.DoesNotContain("DEBUG", wordLog);
        }

        // The text of the one log file the action wrote.
        private static string NewLog(Action action)
        {
            string[] before = Directory.GetFiles(AssistantStandIn.AssistantDir, "ms-office-*.log");
            action();
            // Compares the list of log files before and after; Single fails if the action wrote no
            // new log file or more than one.
            return File.ReadAllText(Directory.GetFiles(AssistantStandIn.AssistantDir, "ms-office-*.log").Except(before).Single());
        }

        [Fact]
        public void WithoutTheAssistantTheUserIsToldAndNothingElseHappens()
        {
            // Without this file, the add-in cannot find the assistant.
            File.Delete(Path.Combine(AssistantStandIn.AssistantDir, ".lockproperties"));
            using (HostDomain excel = new HostDomain("excel2007"))
            {
                string shown = excel.Run("new", "click WorkplaceGroup_Open", "click WorkplaceGroup_Publish", "show");
                // One message dialog for each of the two clicks.
                Assert.Equal(2, Regex.Matches(shown, "^dialog Workplace$", RegexOptions.Multiline).Count);
                Assert.Single(Regex.Matches(shown, "^document Book1 saved \\(active\\)$", RegexOptions.Multiline));
                // Only the new workbook exists, so neither click opened or created a document.
                Assert.Single(Regex.Matches(shown, "^document ", RegexOptions.Multiline));
            }
        }
    }
}
