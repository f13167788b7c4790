using System;
using System.Text;
using Workplace.Base.Assistant;
using Workplace.Base.Util;
using System.Windows.Forms;

namespace Workplace.Base
{
    /// <summary>
    /// An ApplicationCallback is responsible for coordinating the overall document
    /// processing for the AbstractApplicationHelpers.  It is responsible for communicating
    /// with the Workplace Assistant to perform locking, saving, and publishing operations.
    /// 
    /// Classes implementing ApplicationHelper will pass an instance of
    /// ApplicationCallback to their AbstractApplicationHelper when they are
    /// constructed and that method will be called anytime the underlying
    /// application performs an operation that the Workplace Assistant
    /// needs to know about. 
    /// </summary>
    public class ApplicationCallback
    {
        /// <summary>
        /// Sent to the assistant as the application name in markOpen.
        /// </summary>
        private String displayName;

        /// <summary>
        /// Initializes an ApplicationCallback object
        /// </summary>
        /// <param name="DisplayName">The name of the application that
        /// will be integrating with the Workplace Assistant.</param>
        public ApplicationCallback(String DisplayName)
        {
            displayName = DisplayName;
        }

        #region Callback methods

        /// <summary>
        /// Callback method for the event of opening a document.
        /// </summary>
        /// <param name="documentPath">The path of the document being opened.</param>
        public void DocumentOpened(String documentPath)
        {

            // Optimization: Check if the document is in a '.workplaceassistant' directory,
            // as this is a precondition for the Workplace Assistant to handle a document.
            if (!AssistantUtil.IsPossibleAssistantFile(documentPath))
            {
                return;
            }

            // Initialize the assistant service
            AssistantHelperService service = AssistantUtil.GetService(true);
            // Null means the assistant is unreachable, and the user has already been told.
            if (service == null)
            {
                return;
            }

            try
            {
                // Check if the file is an assistant file.
                if (service.isAssistantFile(documentPath))
                {
                    // Synchronize the lock if the document is not read-only.
                    if (!FileUtil.IsReadOnly(documentPath))
                    {
                        // Only writable files get their lock synchronized, but every assistant
                        // file is marked open.
                        service.synchronizeLock(documentPath);
                    }

                    // In any case, mark the file as open.
                    service.markOpen(documentPath, displayName);
                }
            }
            catch (Exception e)
            {
                // Service and file errors are shown to the user instead of being thrown to the
                // caller, which may be a poller thread.
                ExceptionUtil.ShowLocalizedError(e);
            }
        }

        /// <summary>
        /// Callback method for the event of saving a document.
        /// </summary>
        /// <param name="documentPath">The path of the document being saved.</param>
        public void DocumentSaved(String documentPath)
        {

            // Optimization: Check if the document is in a '.workplaceassistant' directory,
            // as this is a precondition for the Workplace Assistant to handle a document.
            if (!AssistantUtil.IsPossibleAssistantFile(documentPath))
            {
                return;
            }

            // Initialize the assistant service
            AssistantHelperService service = AssistantUtil.GetService(true);
            if (service == null)
            {
                return;
            }

            // A read-only file is never sent to saveWorkplaceFile.
            try
            {
                // Check if the file is an assistant file.
                if (service.isAssistantFile(documentPath))
                {
                    // Do not call save on read-only files.
                    if (!FileUtil.IsReadOnly(documentPath))
                    {
                        // Save the file
                        service.saveWorkplaceFile(documentPath);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionUtil.ShowLocalizedError(e);
            }
        }

        /// <summary>
        /// Callback method for the event of closing a document.
        /// </summary>
        /// <param name="documentPath">The path of the document being closed.</param>
        public void DocumentClosed(String documentPath)
        {

            // Optimization: Check if the document is in a '.workplaceassistant' directory,
            // as this is a precondition for the Workplace Assistant to handle a document.
            if (!AssistantUtil.IsPossibleAssistantFile(documentPath))
            {
                return;
            }

            // Initialize the assistant service
            AssistantHelperService service = AssistantUtil.GetService(true);
            if (service == null)
            {
                return;
            }

            // If the file no longer exists, IsReadOnly throws, markClosed is skipped, and the
            // error is shown instead.
            try
            {
                // Check if the file is an assistant file.
                if (service.isAssistantFile(documentPath))
                {
                    // Check if the file is not a read-only file.
                    if (!FileUtil.IsReadOnly(documentPath))
                    {
                        // Check whether the assistant is online.
                        if (service.isAssistantOnline())
                        {
                            // Release the lock
                            service.releaseWorkplaceFile(documentPath);
                        }
                        else
                        {
                            // While offline the lock is not released. The user is warned, and the
                            // file is still marked closed.
                            System.Resources.ResourceSet resources = I18nUtil.GetResourceSet();
                            MessageBox.Show(resources.GetString("assistant_offline_working_copy_warning"), resources.GetString("assistant_offline_title"));
                        }
                    }

                    // In any case, mark the file as closed.
                    service.markClosed(documentPath);
                }
            }
            catch (Exception e)
            {
                ExceptionUtil.ShowLocalizedError(e);
            }
        }

        #endregion
    }
}
