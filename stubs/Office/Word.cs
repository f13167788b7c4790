// Stand-in for Word's interop assembly Microsoft.Office.Interop.Word (Word 2003): the application,
// its documents (real files, see OfficeDocument), their windows and the application events the
// add-in handles, raised where Word raises them. Only the members the add-in and the example host
// call.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatXMLDocument = 12, wdFormatXMLDocumentMacroEnabled = 13 }

    public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);

    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);

    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);

    public delegate void ApplicationEvents4_WindowActivateEventHandler(Document Doc, Window Wn);

    public class Application
    {
        public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;
        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        public event ApplicationEvents4_WindowActivateEventHandler WindowActivate;

        public Application()
        {
            Documents = new Documents(this);
            CommandBars = new CommandBars();
            NormalTemplate = new Template();
        }

        public string Version
        {
            get { return "11.0"; }
        }

        /// <summary>The folder Word runs from: the stand-in's.</summary>
        public string Path
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public Template NormalTemplate { get; private set; }

        /// <summary>The template or document that keeps changes to the command bars.</summary>
        public object CustomizationContext { get; set; }

        public Documents Documents { get; private set; }

        public Document ActiveDocument
        {
            get { return Documents.Active; }
        }

        public Window ActiveWindow
        {
            get { return ActiveDocument == null ? null : ActiveDocument.window; }
        }

        public CommandBars CommandBars { get; private set; }

        internal void RaiseDocumentOpen(Document Doc)
        {
            DocumentOpen?.Invoke(Doc);
        }

        internal bool RaiseDocumentBeforeSave(Document Doc, bool SaveAsUI)
        {
            bool cancel = false;
            DocumentBeforeSave?.Invoke(Doc, ref SaveAsUI, ref cancel);
            return cancel;
        }

        internal bool RaiseDocumentBeforeClose(Document Doc)
        {
            bool cancel = false;
            DocumentBeforeClose?.Invoke(Doc, ref cancel);
            return cancel;
        }

        internal void RaiseWindowActivate(Document Doc)
        {
            WindowActivate?.Invoke(Doc, Doc.window);
        }
    }

    public class Template
    {
    }

    public class Window
    {
        /// <summary>True while the window shows the e-mail header of a document sent as mail.</summary>
        public bool EnvelopeVisible { get; set; }
    }

    public class Documents : OfficeDocuments<Document>
    {
        private Application application;

        internal Documents(Application application)
        {
            this.application = application;
        }

        /// <summary>A new, empty document ("Document1", ...) in a window of its own.</summary>
        public Document Add()
        {
            Document document = new Document(application, NextName("Document"));
            Insert(document);
            application.RaiseWindowActivate(document);
            return document;
        }

        /// <summary>Reads the file into a new document in a window of its own; read-only when the file is or ReadOnly is true.</summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog)
        {
            Document document = new Document(application, null);
            document.Read((string)FileName, true.Equals(ReadOnly));
            Insert(document);
            application.RaiseDocumentOpen(document);
            application.RaiseWindowActivate(document);
            return document;
        }
    }

    public class Document : OfficeDocument
    {
        private Application application;

        internal Window window = new Window();

        internal Document(Application application, string name) : base(name)
        {
            this.application = application;
        }

        public bool Saved
        {
            get { return saved; }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
        }

        /// <summary>Activating another document's window raises WindowActivate.</summary>
        public void Activate()
        {
            if (application.Documents.Active != this)
            {
                application.Documents.Active = this;
                application.RaiseWindowActivate(this);
            }
        }

        /// <summary>
        /// A new or read-only document needs the Save As dialog (SaveAsUI), which nobody answers
        /// here: it is left unsaved.
        /// </summary>
        public void Save()
        {
            bool saveAsUI = Path == "" || readOnly;
            if (!application.RaiseDocumentBeforeSave(this, saveAsUI) && !saveAsUI)
            {
                Write(FullName);
            }
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            if (!application.RaiseDocumentBeforeSave(this, false))
            {
                Write((string)FileName);
            }
        }

        /// <summary>Closes the document and its window; unsaved changes are dropped.</summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            if (!application.RaiseDocumentBeforeClose(this))
            {
                application.Documents.Remove(this);
            }
        }
    }
}
