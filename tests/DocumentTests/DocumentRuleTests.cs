/*
 * Exercises the document poller and the application helper directly through in-memory subclasses,
 * then runs publishing and the offline close through the Excel and Word hosts. Poller lets the
 * test decide when a path counts as finished and can hold one check in the middle of a sweep.
 * MemoryHelper stands in for an Office application with a map from path to saved flag, plus a gate
 * that stalls IsDocumentSaved. Assertions wait with sleeps and join timeouts rather than signals,
 * so they depend on how quickly the pollers sweep.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Workplace.Base;
using Xunit;

namespace DocumentTests
{
    // The rules the document jobs rest on: the pollers, BeforeDocumentSave, ButtonHandler's
    // temporary copy and the offline close.
    public class DocumentRuleTests
    {
        /// <summary>
        /// A poller whose finish check the test controls, and which records each path it handles.
        /// </summary>
        private class Poller : AbstractDocumentPoller
        {
            /// <summary>
            /// Volatile because the test thread sets it while the poller thread reads it.
            /// </summary>
            public volatile bool Finished;
            public readonly List<string> Handled = new List<string>();
            // The path "slow" is finished once Release is set; Checking tells that its check began.
            public readonly ManualResetEventSlim Checking = new ManualResetEventSlim(), Release = new ManualResetEventSlim();

            public Poller() : base("test")
            {
            }

            /// <summary>
            /// Every path other than "slow" follows Finished; "slow" blocks the sweep in its check
            /// until Release is set, and Wait(-1) then returns true.
            /// </summary>
            public override bool IsFinished(string path)
            {
                if (path != "slow") return Finished;
                Checking.Set();
                return Release.Wait(-1);
            }

            public override void Handle(string path)
            {
                // Handle runs on the poller thread while the test thread may read the list.
                lock (Handled) Handled.Add(path);
            }
        }

        [Fact]
        public void APollerHandlesEachObservedPathOnceItFinishesButNoRemovedOneAndStopWaitsForThem()
        {
            Poller poller = new Poller();
            poller.Start();
            // Waits until the poller thread runs, so Observe is not racing the start.
            SpinWait.SpinUntil(poller.IsRunning);
            poller.Observe("a");
            poller.Observe("b");
            // Observing a path twice still handles it only once.
            poller.Observe("b");
            poller.Remove("a");
            Thread stop = new Thread(poller.Stop);
            stop.Start();
            // Stop blocks while an observed path is unfinished, so the join times out.
            Assert.False(stop.Join(1200));
            poller.Finished = true;
            Assert.True(stop.Join(2000));
            Assert.Equal(new[] { "b" }, poller.Handled);
            // Once stopped, the poller refuses new paths.
            Assert.Throws<InvalidOperationException>(() => poller.Observe("c"));
        }

        [Fact]
        public void APollerTakesPathsRightAfterStartAndKeepsItsListRightWhileOneIsRemovedDuringASweep()
        {
            // Repeats Observe straight after Start several times, so a path taken before the
            // poller thread runs is still swept and Stop returns.
            for (int i = 0; i < 5; i++)
            {
                Poller started = new Poller { Finished = true };
                started.Start();
                started.Observe("a");
                Thread stop = new Thread(started.Stop);
                stop.Start();
                Assert.True(stop.Join(3000));
            }

            Poller poller = new Poller();
            poller.Start();
            poller.Observe("a");
            poller.Observe("slow");
            // Waits until the sweep is inside the check of "slow", so the removal below happens
            // during that sweep.
            Assert.True(poller.Checking.Wait(3000));
            poller.Remove("a");
            poller.Release.Set();
            Thread.Sleep(1200);
            // The removed path is not handled, even though it was in the list when the sweep
            // began.
            Assert.Equal(new[] { "slow" }, poller.Handled);
            // A handled path leaves the list.
            Assert.False(poller.Contains("slow"));
            poller.Stop();
        }

        // An application helper over documents in memory (path: saved); IsDocumentSaved waits while
        // Gate is reset.
        private class MemoryHelper : AbstractApplicationHelper
        {
            /// <summary>
            /// Maps each open document's path to whether it is saved; removing a key stands for
            /// closing the document.
            /// </summary>
            public readonly ConcurrentDictionary<string, bool> Documents = new ConcurrentDictionary<string, bool>();
            /// <summary>
            /// Starts set, so IsDocumentSaved does not block until a test resets it.
            /// </summary>
            public readonly ManualResetEventSlim Gate = new ManualResetEventSlim(true);

            public MemoryHelper() : base(new ApplicationCallback("Test"))
            {
                Init();
                // Init starts the close and save pollers; the constructor waits until both run, so
                // later Contains checks see them.
                SpinWait.SpinUntil(() => closePoller.IsRunning() && savePoller.IsRunning());
            }

            /// <summary>
            /// Passes the document's current saved flag to the base method as its saved argument.
            /// </summary>
            public void BeforeSave(string path, bool saveAsUI, bool readOnly) => BeforeDocumentSave(path, saveAsUI, Documents[path], readOnly);
            public bool Saving(string path) => savePoller.Contains(path);
            public bool Closing(string path) => closePoller.Contains(path);
            protected override bool HasDocumentOpen(string path) => Documents.ContainsKey(path);
            /// <summary>
            /// Wait(-1) returns true once the gate is set, so the result is then just the saved
            /// flag.
            /// </summary>
            protected override bool IsDocumentSaved(string path) => Gate.Wait(-1) && Documents[path];
            public override void AttachListeners() { }
            public override void Open(string path) => throw new NotSupportedException();
            public override void Close(string path) => throw new NotSupportedException();
            public override void Save(string path) => throw new NotSupportedException();
            public override string GetCurrentDocumentPath() => throw new NotSupportedException();
            public override bool IsCurrentNew() => throw new NotSupportedException();
            public override string SaveCurrentToTemp(string fileName) => throw new NotSupportedException();
            public override string[] GetImportExtensions() => throw new NotSupportedException();
            public override string[] GetExportExtensions() => throw new NotSupportedException();
        }

        [Fact]
        public void BeforeDocumentSaveWaitsForASaveOnlyWhenOneWillBeWrittenAndDisposeDrainsTheCloses()
        {
            // The path lies under the assistant folder, so the helper treats it as an assistant
            // file.
            string path = Path.Combine(AssistantStandIn.AssistantDir, "ws", "a.xls");
            using (new AssistantStandIn())
            {
                MemoryHelper helper = new MemoryHelper();
                helper.Documents[path] = true;
                // An already saved document that is not saved through Save As is tracked by
                // neither poller.
                helper.BeforeSave(path, false, false);
                helper.Documents[path] = false;
                // An unsaved read-only document is tracked by neither poller.
                helper.BeforeSave(path, false, true);
                Assert.False(helper.Saving(path) || helper.Closing(path));
                // Save As tracks only the close, not a save.
                helper.BeforeSave(path, true, false);
                Assert.False(helper.Saving(path));
                Assert.True(helper.Closing(path));
                // An ordinary save of an unsaved document tracks both the save and the close.
                helper.BeforeSave(path, false, false);
                Assert.True(helper.Saving(path) && helper.Closing(path));

                // A save that was cancelled leaves its document open and unsaved.
                string cancelled = Path.Combine(AssistantStandIn.AssistantDir, "ws", "c.xls");
                helper.Documents[cancelled] = false;
                helper.BeforeSave(cancelled, false, false);
                // Marking the first document saved lets its pending save finish, while the
                // cancelled one stays unsaved.
                helper.Documents[path] = true;
                // Disposal runs on its own thread with a timeout, so a hang fails the test instead
                // of blocking it.
                Thread dispose = new Thread(helper.PerformDispose);
                dispose.Start();
                Assert.True(dispose.Join(3000));
                // Disposal leaves nothing tracked, including the cancelled document.
                Assert.False(helper.Saving(path) || helper.Closing(path) || helper.Saving(cancelled) || helper.Closing(cancelled));
            }
        }

        [Fact]
        public void ADocumentClosedWhileItsSaveIsPendingIsReportedClosedOnlyAfterTheSave()
        {
            string path = Path.Combine(AssistantStandIn.AssistantDir, "ws", "b.xls");
            using (new AssistantStandIn())
            {
                MemoryHelper helper = new MemoryHelper();
                helper.Documents[path] = false;
                helper.BeforeSave(path, false, false);
                // Resetting the gate stalls the save check, so the save stays pending.
                helper.Gate.Reset();
                Thread.Sleep(700);
                bool saved;
                // Removing the entry closes the document while its save is still pending.
                helper.Documents.TryRemove(path, out saved);
                Thread.Sleep(1200);
                // The close is still tracked while the save has not finished.
                Assert.True(helper.Saving(path) && helper.Closing(path));
                helper.Gate.Set();
                Thread.Sleep(1200);
                // Once the gate opens, the save and then the close are both cleared.
                Assert.False(helper.Saving(path) || helper.Closing(path));
                helper.PerformDispose();
            }
        }

        [Fact]
        public void PublishingCopiesToATemporaryFileOnlyForAReadOnlyDocumentOrAnotherTypeAndStopsWhenCancelled()
        {
            // A unique folder, so the folder-listing check at the end sees only this test's files.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string own = Path.Combine(folder, "own.xlsx"), readOnly = Path.Combine(folder, "ro.xlsx");
            string other = Path.Combine(folder, "old.xls"), last = Path.Combine(folder, "last.xlsx");
            foreach (string file in new[] { own, readOnly, other, last }) File.WriteAllText(file, "");
            File.SetAttributes(readOnly, FileAttributes.ReadOnly);
            using (AssistantStandIn assistant = new AssistantStandIn())
            using (HostDomain excel = new HostDomain("excel2007"))
            {
                assistant.Put("Budget/");
                // Three answers for four publish clicks; the fourth finds no answer left and acts
                // as a cancel.
                assistant.Choose("Budget/own.xlsx", "Budget/ro.xlsx", "Budget/old.xlsx");
                string shown = excel.Run("open " + own, "edit mine", "click WorkplaceGroup_Publish", "open " + readOnly, "click WorkplaceGroup_Publish",
                    "open " + other, "click WorkplaceGroup_Publish", "open " + last, "click WorkplaceGroup_Publish", "show");

                Assert.Contains("publishWorkplaceFile(" + own + ", Budget/own.xlsx)", assistant.Output);
                // The edit is saved to the file before it is published from its own path.
                Assert.Equal("mine\n", File.ReadAllText(own));
                // A read-only file is published through a temporary copy.
                Assert.Matches(@"publishWorkplaceFile\(.*\.tmpro\.xlsx, Budget/ro\.xlsx\)", assistant.Output);
                // An .xls file published under an .xlsx name also goes through a temporary copy.
                Assert.Matches(@"publishWorkplaceFile\(.*\.tmpold\.xlsx, Budget/old\.xlsx\)", assistant.Output);
                // The cancelled fourth click publishes nothing.
                Assert.Equal(3, Regex.Matches(assistant.Output, "publishWorkplaceFile").Count);
                Assert.Contains("document " + last + " saved (active)", shown);
                // Only the four original files remain, so no temporary copy was left in the
                // folder.
                Assert.Equal(new[] { "last.xlsx", "old.xls", "own.xlsx", "ro.xlsx" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void OfflineAClosedWorkingCopyKeepsItsLockAndTheUserIsWarned()
        {
            using (AssistantStandIn assistant = new AssistantStandIn("--offline"))
            using (HostDomain word = new HostDomain("word"))
            {
                assistant.Put("Reports/q1.doc");
                assistant.Choose("Reports/q1.doc");
                // Closing the working copy while offline shows this dialog.
                Assert.Contains("dialog Workplace Connection Inactive\n", word.Run("click Open Document...", "close", "wait 1.5"));
                // The lock is kept, yet the close is still reported to the assistant.
                Assert.DoesNotContain("releaseWorkplaceFile", assistant.Output);
                Assert.Contains("markClosed(", assistant.Output);
            }
        }
    }
}
