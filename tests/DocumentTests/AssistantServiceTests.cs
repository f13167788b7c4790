using System.IO;
using System.Web.Services.Protocols;
using Workplace.Base.Assistant;
using Workplace.Base.Util;
using Xunit;

namespace DocumentTests
{
    // 001's assistant proxy against the assistant stand-in, with the calls ButtonHandler and
    // ApplicationCallback make.
    public class AssistantServiceTests
    {
        [Fact]
        public void GetServiceFindsTheAssistantThroughLockPropertiesAndIsNullWhenNobodyAnswers()
        {
            using (new AssistantStandIn())
            {
                Assert.NotNull(AssistantUtil.GetService(false));
            }
            string lockProperties = Path.Combine(AssistantStandIn.AssistantDir, ".lockproperties");
            Assert.True(File.Exists(lockProperties));
            Assert.Null(AssistantUtil.GetService(false));
            File.Delete(lockProperties);
            Assert.Null(AssistantUtil.GetService(false));
        }

        [Fact]
        public void OpenHandsOutAWorkingCopyThatIsLockedMarkedSavedAndReleased()
        {
            using (AssistantStandIn assistant = new AssistantStandIn())
            {
                string stored = assistant.Put("Sales/plan.xls");
                assistant.Put("Sales/notes.txt");
                assistant.Choose("Sales/plan.xls", "Sales/notes.txt");
                AssistantHelperService service = AssistantUtil.GetService(false);
                string[] extensions = { "xls", "xlt" };

                // The first queued choice, plan.xls, matches the extensions, so it comes back as a
                // working copy under the assistant folder, in a folder named after its workspace.
                string copy = service.loadWorkplaceFile(extensions);
                Assert.Equal(Path.Combine(AssistantStandIn.AssistantDir, "Sales", "plan.xls"), copy);
                Assert.Equal("content of Sales/plan.xls", File.ReadAllText(copy));
                Assert.True(service.isAssistantFile(copy));
                // The store path is not a working copy, even though it holds the same file.
                Assert.False(service.isAssistantFile(stored));
                // The second queued choice, notes.txt, has an extension outside xls and xlt, so
                // this call faults. The queue is then empty, and the next call returns null like a
                // cancelled dialog.
                Assert.Throws<SoapException>(() => service.loadWorkplaceFile(extensions));
                Assert.Null(service.loadWorkplaceFile(extensions));

                service.synchronizeLock(copy);
                service.markOpen(copy, "Excel");
                File.WriteAllText(copy, "edited");
                // Saving copies the edited working copy back over its store file, so the stored
                // file now reads "edited".
                service.saveWorkplaceFile(copy);
                Assert.Equal("edited", File.ReadAllText(stored));
                Assert.True(service.isAssistantOnline());
                service.releaseWorkplaceFile(copy);
                service.markClosed(copy);
                // Saving the store path rather than a working copy faults.
                Assert.Throws<SoapException>(() => service.saveWorkplaceFile(stored));
            }
        }

        [Fact]
        public void PublishStoresTheDocumentUnderTheChosenNameAndHandsOutItsWorkingCopy()
        {
            using (AssistantStandIn assistant = new AssistantStandIn())
            {
                assistant.Put("Sales/");
                assistant.Choose("Sales/Forecast");
                AssistantHelperService service = AssistantUtil.GetService(false);
                string[] extensions = { "xlsx", "xls" };

                // The choice "Sales/Forecast" has no extension. The expected name Forecast.xlsx
                // shows that the second argument supplies it.
                RemotePublishOp op = service.selectWorkplaceFileForPublication(extensions, "xlsx");
                Assert.Equal("Forecast.xlsx", op.fileName);
                string draft = Path.GetTempFileName();
                File.WriteAllText(draft, "draft");
                // Publishing writes the draft both into the store and to a working copy, and
                // returns the working copy's path.
                string published = service.publishWorkplaceFile(draft, op.identifier);
                Assert.Equal(Path.Combine(AssistantStandIn.AssistantDir, "Sales", "Forecast.xlsx"), published);
                Assert.Equal("draft", File.ReadAllText(published));
                Assert.Equal("draft", File.ReadAllText(Path.Combine(assistant.Store, "Sales", "Forecast.xlsx")));
                Assert.True(service.isAssistantFile(published));
                // No choice is left, so selection returns null.
                Assert.Null(service.selectWorkplaceFileForPublication(extensions, "xlsx"));
                File.Delete(draft);
            }
        }
    }
}
