using System;
using Workplace.Base.Util;
using Workplace.Base.Assistant;
using System.IO;

namespace Workplace.Base {

    /// <summary>
    /// This button handler executes specific code depending on the calling parameter.
    /// </summary>
    public class ButtonHandler {

        private ApplicationHelper helper;

        public ButtonHandler(ApplicationHelper helper) {
            this.helper = helper;
        }

        /// <summary>
        /// Opens workplace file from Workplace and imports them into MS Office.
        /// </summary>
        public void PerformOpenAction() {
            // A null service means the assistant is not reachable; the action quietly stops.
            AssistantHelperService remoteService = AssistantUtil.GetService (true);
            if (remoteService == null) {
                return;
            }

            // A null path means the user cancelled the selection.
            String filePath = remoteService.loadWorkplaceFile (helper.GetImportExtensions ());
            if (filePath != null) {
                try {
                    helper.Open (filePath);
                } catch (Exception e) {
                    ExceptionUtil.ShowLocalizedError("document_open_error_text", e);
                }
            }
        }

        /// <summary>
        /// Exports current document from MS Office and opens it as a workplace file.
        /// </summary>
        public void PerformPublishAction() {
            AssistantHelperService remoteService = AssistantUtil.GetService (true);
            if (remoteService == null) {
                return;
            }

            // 1. case: current document is readonly or has different file extenstion
            // 2. case: current document is not readonly and has same file extension -> then simply save
            String currentDoc = helper.GetCurrentDocumentPath();
            // No document is open, so there is nothing to publish.
            if (currentDoc == null) {
                return;
            }

            String[] exportExtensions = helper.GetExportExtensions ();
            if (LogUtil.IsDebugEnabled()) {
                LogUtil.Debug("Selecting Workplace file for publication");
            }
            // The first export extension is sent as the default, so the helper must return at
            // least one.
            RemotePublishOp remotePublish = remoteService.selectWorkplaceFileForPublication(exportExtensions, exportExtensions[0]);

            if (remotePublish == null) {
                if (LogUtil.IsDebugEnabled()) {
                    LogUtil.Debug("Publication cancelled");
                }
                // Publishing cancelled!
                return;
            }

            if (LogUtil.IsDebugEnabled()) {
                LogUtil.Debug("Selected " + remotePublish.fileName);
            }

            // Specific method for workplace server
            bool copyToTemp = false;
            // New, read-only, or differently typed documents go through a temporary copy, which
            // leaves the original file unchanged.
            if (helper.IsCurrentNew() || FileUtil.IsReadOnly(currentDoc) || HasDifferentExtension(currentDoc, remotePublish.fileName)) {
                if (LogUtil.IsDebugEnabled()) {
                    LogUtil.Debug("Creating temporary document for publication");
                }
                // 1. case: create tempfile and don't overwrite current file
                currentDoc = helper.SaveCurrentToTemp(remotePublish.fileName);
                copyToTemp = true;
            } else {
                // 2. case: save
                helper.Save(currentDoc);
            }

            if (LogUtil.IsDebugEnabled()) {
                LogUtil.Debug("Saved to " + currentDoc);
                LogUtil.Debug("Publishing...");
            }
            String publishedPath;
            try {
                publishedPath = remoteService.publishWorkplaceFile(currentDoc, remotePublish.identifier);
            } catch (Exception) {
                // A temporary copy that was not published is closed and deleted before the error
                // goes on.
                if (copyToTemp) {
                    helper.Close(currentDoc);
                    File.Delete(currentDoc);
                }
                throw;
            }
            if (LogUtil.IsDebugEnabled()) {
                LogUtil.Debug("Published to " + publishedPath);
            }

            // For case 1 and 2
            helper.Close(currentDoc);

            try {
                helper.Open(publishedPath);
            } catch(Exception e) {
                // An open failure is only shown; the temporary file below is still deleted.
                ExceptionUtil.ShowLocalizedError (e);
            }

            if (copyToTemp) {
                // Runs only when a temporary copy was made, never on the user's own file.
                File.Delete (currentDoc);
            }
        }

        private bool HasDifferentExtension(String path1, String path2) {
            // The comparison is case-sensitive, so ".DOCX" and ".docx" count as different and
            // force a temporary copy.
            return !System.IO.Path.GetExtension(path1).Equals(System.IO.Path.GetExtension(path2));
        }
                
    }
}
