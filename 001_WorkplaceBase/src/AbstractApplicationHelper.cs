using System;
using System.Collections.Generic;
using Workplace.Base.Assistant;
using Workplace.Base.Util;

namespace Workplace.Base
{
    /// <summary>
    /// This AbstractApplicationHelper implementation provides common behavior for all
    /// application helper implementations.  This includes
    /// 
    /// (1) Helper functions to interact with the Workplace Assistant
    /// (2) Behaviour for polling for save- and close- events (since not all
    ///     applications support application-level callbacks for these events).
    /// </summary>
    public abstract class AbstractApplicationHelper : ApplicationHelper
    {
        /// <summary>
        /// Receives DocumentOpened, DocumentSaved and DocumentClosed for each path that the pollers
        /// or DocumentOpen hand off.
        /// </summary>
        protected ApplicationCallback callback;

        /// <summary>
        /// Both pollers are built in the constructor. Observe and Remove throw until each poller has
        /// been started.
        /// </summary>
        protected AbstractDocumentPoller closePoller;
        protected AbstractDocumentPoller savePoller;

        /// <summary>
        /// Internal poller implementation to poll for document-close events.
        /// 
        /// Document-close events happen on a document-by-document basis after the
        /// document is saved, since not all applications have application-level
        /// callbacks for document-close.
        /// </summary>
        private class DocumentClosePoller : AbstractDocumentPoller
        {
            private AbstractApplicationHelper helper;

            public DocumentClosePoller(AbstractApplicationHelper helper)
                :base("DocumentClosePoller")
            {
                this.helper = helper;
            }

            override public void Handle(string DocPath)
            {
                helper.callback.DocumentClosed(DocPath);
            }

            override public bool IsFinished(string docPath)
            {
                // A document queued for saving must report DocumentSaved before DocumentClosed.
                // The close entry stays pending while the save poller still holds the path.
                if (helper.savePoller.Contains(docPath))
                {
                    // If the document is still being saved, do not declare victory!
                    return false;
                }

                // After Stop, IsRunning is false, so every pending close counts as finished and
                // the drain loop in Run can end.
                return !helper.HasDocumentOpen(docPath) || !IsRunning();
            }
        }

        /// <summary>
        /// Internal poller implementation to poll for document-save events.
        /// 
        /// Document-save events happen on a document-by-document basis which is
        /// more complicated than what the application itself supports.  In the
        /// case where 'Save As...' is called, the document save does not go through
        /// until the dialog completes, so we are observing when the save has finished.
        /// </summary>
        private class DocumentSavePoller : AbstractDocumentPoller
        {
            private AbstractApplicationHelper helper;

            public DocumentSavePoller(AbstractApplicationHelper helper)
                : base("DocumentSavePoller")
            {
                this.helper = helper;
            }

            override public void Handle(string docPath)
            {
                helper.callback.DocumentSaved(docPath);
            }

            override public bool IsFinished(string DocPath)
            {
                // A document closed without being saved also counts as finished, so Handle still
                // sends DocumentSaved for it. After Stop, a pending save counts as finished too, so
                // the drain loop in Run can end.
                return !helper.HasDocumentOpen(DocPath) || helper.IsDocumentSaved(DocPath) || !IsRunning();
            }
        }

        abstract protected bool HasDocumentOpen(string DocPath);
        abstract protected bool IsDocumentSaved(string DocPath);

        // Implementation is responsible for calling BeforeDocumentClose,
        // BeforeDocumentSave, and DocumentOpen.
        abstract public void AttachListeners();

        /// <summary>
        /// The callback is assigned before the pollers exist because their Handle methods read
        /// helper.callback.
        /// </summary>
        public AbstractApplicationHelper(ApplicationCallback callback)
        {
            this.callback = callback;

            closePoller = createClosePoller();
            savePoller = createSavePoller();
        }

        /// <see cref="Workplace.Base.ApplicationHelper#Init"/>
        public void Init()
        {
            // Pollers start before AttachListeners, since listeners may fire at once and call
            // Observe, which throws while a poller is not running.
            closePoller.Start();
            savePoller.Start();

            // Allow the delegate of this helper to do any custom work.
            AttachListeners();
        }

        protected AbstractDocumentPoller createSavePoller()
        {
            return new DocumentSavePoller(this);
        }

        protected AbstractDocumentPoller createClosePoller()
        {
            return new DocumentClosePoller(this);
        }

        /// <see cref="Workplace.Base.ApplicationHelper#Open"/>
        abstract public void Open(String localFilePath);

        /// <see cref="Workplace.Base.ApplicationHelper#Close"/>
        abstract public void Close(String path);

        /// <see cref="Workplace.Base.ApplicationHelper#Save"/>
        abstract public void Save(String path);

        /// <see cref="Workplace.Base.ApplicationHelper#GetCurrentDocumentPath"/>
        abstract public String GetCurrentDocumentPath();

        /// <see cref="Workplace.Base.ApplicationHelper#HasDocumentOpen"/>
        public bool HasDocumentOpen()
        {
            // A null current path is taken to mean that no document is open.
            return this.GetCurrentDocumentPath() != null;
        }

        /// <see cref="Workplace.Base.ApplicationHelper#IsCurrentNew"/>
        abstract public bool IsCurrentNew();

        /// <see cref="Workplace.Base.ApplicationHelper#SaveCurrentToTemp"/>
        abstract public String SaveCurrentToTemp(String FileName);

        /// <see cref="Workplace.Base.ApplicationHelper#GetImportExtensions"/>
        abstract public String[] GetImportExtensions();

        /// <see cref="Workplace.Base.ApplicationHelper#GetExportExtensions"/>
        abstract public String[] GetExportExtensions();

        /// <summary>
        /// Called by this implementation and implementors to handle an
        /// asynchronous close event before the underlying Word APIs perform
        /// the closing action.  This will invoke the callback's "DocumentClosed"
        /// method.
        /// </summary>
        /// <param name="DocPath">The path of the document being closed.</param>
        protected void BeforeDocumentClose(String DocPath)
        {
            // Perform logging
            if (LogUtil.IsDebugEnabled())
            {
                LogUtil.Debug("Closing " + DocPath);
            }

            // See if the document being closed is an Assistant document
            if (!AssistantUtil.IsPossibleAssistantFile(DocPath))
            {
                // This returns before contacting the service, so paths outside the assistant
                // directory never trigger the offline dialog.
                return;
            }

            // When the assistant is unreachable, GetService(true) has already shown the offline
            // message, and the document is not observed.
            AssistantHelperService service = AssistantUtil.GetService(true);
            if (service == null)
            {
                return;
            }

            closePoller.Observe(DocPath);
        }

        /// <summary>
        /// Called by this implementation and implementors to handle an
        /// asynchronous save event before the underlying Word APIs perform
        /// the save action.  This will invoke the callback's "DocumentSaved" 
        /// method.
        /// </summary>
        /// <param name="DocPath">The path of the document being saved.</param>
        /// <param name="SaveAsUI">True to indicate that the Save As Dialog box
        /// should be displayed, false otherwise.</param>
        /// <param name="Saved">True to indicate that the document has been 
        /// saved since the last modification.  False indicates that either
        /// the document has unsaved changes, or that it has never been saved at
        /// all.</param>
        /// <param name="ReadOnly">True to indicate that the document being saved
        /// is a read-only file.</param>
        protected void BeforeDocumentSave(String DocPath, bool SaveAsUI, bool Saved, bool ReadOnly)
        {
            // Perform logging
            if (LogUtil.IsDebugEnabled())
            {
                LogUtil.Debug("Saving " + DocPath);
            }

            // Make sure the document actually gets saved first.
            // If this is not a 'SaveAs' save with dialog box, check whether the
            // document would actually be saved if Word went ahead and tried to save it.
            if (!SaveAsUI)
            {
                // Without a Save As dialog, a document that is already saved or read-only will not
                // be written, so no save event is expected.
                if (Saved || ReadOnly)
                {
                    return;
                }
            }

            // See if the document being saved is an Assistant document
            if (!AssistantUtil.IsPossibleAssistantFile(DocPath))
            {
                return;
            }

            AssistantHelperService service = AssistantUtil.GetService(true);
            if (service == null)
            {
                return;
            }

            // Check if this is a 'Save As..'
            if (SaveAsUI)
            {
                // The target of a 'Save As...' is not known until the dialog completes,
                // so the document is only observed for closing.
                closePoller.Observe(DocPath);
            }
            else
            {
                // The close entry is dropped and re-added only after the save entry exists. Its
                // next check then sees the pending save and waits for DocumentSaved to be handled
                // first.
                closePoller.Remove(DocPath);
                savePoller.Observe(DocPath);
                closePoller.Observe(DocPath);
            }
        }

        /// <summary>
        /// Called by this implementation and implementors to handle an
        /// asynchronous open event after the underlying Word APIs have opened
        /// the document, but before they return control to the calling method.
        /// This will invoke the callback's "DocumentOpened" method.
        /// </summary>
        /// <param name="DocPath">The path of the document being opened.</param>
        protected void DocumentOpen(String DocPath)
        {
            // Perform logging
            if (LogUtil.IsDebugEnabled())
            {
                LogUtil.Debug("Opening " + DocPath);
            }

            // Notify the assistant of the open event.  This method will check internally
            // to see if this is an assistant-based file (i.e., is the file path inside
            // a '.workplaceassistant' directory.
            callback.DocumentOpened(DocPath);

            // Observe the document being closed so that the assistant can be
            // notified when it is closed.
            closePoller.Observe(DocPath);
        }

        /// <summary>
        /// Utility method for performing disposal of this helper.  This includes
        /// tasks such as killing threads.  Implementations should call this if they
        /// need any common helper disposal done.
        /// </summary>
        public virtual void PerformDispose()
        {
            // The save poller is stopped first, so that it drains every pending save, including one
            // that was cancelled, before the close poller, whose IsFinished waits on the save poller.
            savePoller.Stop();
            closePoller.Stop();
        }
    }
}
