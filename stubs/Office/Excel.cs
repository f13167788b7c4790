// Stand-in for Excel's interop assembly Microsoft.Office.Interop.Excel: the application, its
// workbooks (real files, see OfficeDocument) and the application events the add-ins handle, raised
// where Excel raises them. Only the members the add-ins and the example host call.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlWorkbookNormal = -4143, xlTemplate = 17, xlOpenXMLWorkbook = 51, xlOpenXMLWorkbookMacroEnabled = 52,
        xlOpenXMLTemplateMacroEnabled = 53, xlOpenXMLTemplate = 54
    }

    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);

    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);

    public delegate void AppEvents_WorkbookBeforeSaveEventHandler(Workbook Wb, bool SaveAsUI, ref bool Cancel);

    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);

    public class Application
    {
        public event AppEvents_NewWorkbookEventHandler NewWorkbook;
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WorkbookBeforeSaveEventHandler WorkbookBeforeSave;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;

        /// <param name="version">"11.0" for Excel 2003, "12.0" for Excel 2007</param>
        public Application(string version)
        {
            Version = version;
            Workbooks = new Workbooks(this);
            CommandBars = new CommandBars();
        }

        public string Name
        {
            get { return "Microsoft Excel"; }
        }

        public string Version { get; private set; }

        /// <summary>The folder Excel runs from: the stand-in's.</summary>
        public string Path
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public Workbooks Workbooks { get; private set; }

        public Workbook ActiveWorkbook
        {
            get { return Workbooks.Active; }
        }

        public CommandBars CommandBars { get; private set; }

        internal void RaiseNewWorkbook(Workbook Wb)
        {
            NewWorkbook?.Invoke(Wb);
        }

        internal void RaiseWorkbookOpen(Workbook Wb)
        {
            WorkbookOpen?.Invoke(Wb);
        }

        internal bool RaiseWorkbookBeforeSave(Workbook Wb, bool SaveAsUI)
        {
            bool cancel = false;
            WorkbookBeforeSave?.Invoke(Wb, SaveAsUI, ref cancel);
            return cancel;
        }

        internal bool RaiseWorkbookBeforeClose(Workbook Wb)
        {
            bool cancel = false;
            WorkbookBeforeClose?.Invoke(Wb, ref cancel);
            return cancel;
        }
    }

    public class Workbooks : OfficeDocuments<Workbook>
    {
        private Application application;

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        /// <summary>A new, empty workbook ("Book1", ...), which becomes the active one.</summary>
        public Workbook Add()
        {
            Workbook workbook = new Workbook(application, NextName("Book"));
            Insert(workbook);
            application.RaiseNewWorkbook(workbook);
            return workbook;
        }

        /// <summary>Reads the file into a new active workbook; read-only when the file is or ReadOnly is true.</summary>
        public Workbook Open(object Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            // Only Filename and ReadOnly are used in this stub, and ReadOnly counts only when it
            // is the boxed value true. Excel also honours the other arguments, such as Password
            // for a protected workbook.
            Workbook workbook = new Workbook(application, null);
            workbook.Read((string)Filename, true.Equals(ReadOnly));
            Insert(workbook);
            application.RaiseWorkbookOpen(workbook);
            return workbook;
        }
    }

    public class Workbook : OfficeDocument
    {
        private Application application;

        internal Workbook(Application application, string name) : base(name)
        {
            this.application = application;
        }

        public bool Saved
        {
            get { return saved; }
            set { saved = value; }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
        }

        public void Activate()
        {
            application.Workbooks.Active = this;
        }

        /// <summary>
        /// A new or read-only workbook needs the Save As dialog (SaveAsUI), which nobody answers
        /// here: it is left unsaved.
        /// </summary>
        public void Save()
        {
            bool saveAsUI = Path == "" || readOnly;
            if (!application.RaiseWorkbookBeforeSave(this, saveAsUI) && !saveAsUI)
            {
                Write(FullName);
            }
        }

        /// <summary>
        /// FileFormat and the other arguments after Filename are ignored in this stub, so the file
        /// is written the way Write writes it. Excel saves in the format that FileFormat names.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            if (!application.RaiseWorkbookBeforeSave(this, false))
            {
                Write((string)Filename);
            }
        }

        /// <summary>Closes the workbook; unsaved changes are dropped.</summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // SaveChanges and Filename are ignored in this stub. Excel differs: when SaveChanges
            // is true it saves the workbook before closing it.
            if (!application.RaiseWorkbookBeforeClose(this))
            {
                application.Workbooks.Remove(this);
            }
        }
    }
}
