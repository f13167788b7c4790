/*
 * Adapts a running Excel instance to the workbook operations that AbstractApplicationHelper
 * expects. Every lookup finds a workbook by comparing each open workbook's full path with the
 * requested one. Excel's open, before-save and before-close events are passed on to DocumentOpen,
 * BeforeDocumentSave and BeforeDocumentClose. None of them is vetoed, because Cancel is never set.
 * SaveCurrentToTemp picks a file format from the extension and saves the active workbook under a
 * temporary name, which moves that workbook to the new path.
 */
using System;

using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using Workplace;
using Workplace.Base;

namespace Workplace.Excel_2007
{
    class ExcelApplicationHelper : AbstractApplicationHelper
    {
        /// <summary>
        /// The Excel instance that every lookup and command goes through; the add-in supplies it
        /// when the helper is built.
        /// </summary>
        Excel.Application application;

        public ExcelApplicationHelper(ApplicationCallback callback, Excel.Application application) : base(callback)
        {
            this.application = application;
        }

        /// <summary>
        /// Scans the open workbooks in order and returns the first whose FullName equals Path
        /// exactly, case included. It returns null when none matches, and callers treat null as not
        /// open.
        /// </summary>
        private Excel.Workbook GetDocument(String Path)
        {
            foreach (Excel.Workbook workbook in application.Workbooks)
            {
                if (workbook.FullName.Equals(Path)) return workbook;
            }
            return null;
        }

        protected override bool HasDocumentOpen(String DocPath)
        {
            return GetDocument(DocPath) != null;
        }

        protected override bool IsDocumentSaved(String DocPath)
        {
            Excel.Workbook workbook = GetDocument(DocPath);
            // A path with no open workbook counts as saved, so nothing is reported as pending for
            // it.
            if (workbook == null) return true;
            return workbook.Saved;
        }

        /// <summary>
        /// Each call adds another subscription to each event, so calling it twice delivers every
        /// event twice.
        /// </summary>
        public override void AttachListeners()
        {
            application.WorkbookOpen += new Excel.AppEvents_WorkbookOpenEventHandler(Application_WorkbookOpen);
            application.WorkbookBeforeSave += new Excel.AppEvents_WorkbookBeforeSaveEventHandler(Application_WorkbookBeforeSave);
            application.WorkbookBeforeClose += new Excel.AppEvents_WorkbookBeforeCloseEventHandler(Application_WorkbookBeforeClose);
        }

        private void Application_WorkbookOpen(Excel.Workbook Wb)
        {
            DocumentOpen(Wb.FullName);
        }

        /// <summary>
        /// Passes on the save-as flag, the workbook's Saved state before the save, and its
        /// read-only flag. Cancel stays false, so Excel carries on with the save.
        /// </summary>
        private void Application_WorkbookBeforeSave(Excel.Workbook Wb, bool SaveAsUI, ref bool Cancel)
        {
            BeforeDocumentSave(Wb.FullName, SaveAsUI, Wb.Saved, Wb.ReadOnly);
        }

        private void Application_WorkbookBeforeClose(Excel.Workbook Wb, ref bool Cancel)
        {
            BeforeDocumentClose(Wb.FullName);
        }

        public override void Open(String localFilePath)
        {
            Object missing = System.Reflection.Missing.Value;
            Boolean asTemplate = false;
            Boolean visible = true;
            
            // These are positional Workbooks.Open arguments. The third, ReadOnly, is false, so the
            // file opens writable. The thirteenth, AddToMru, is true, so the file joins the
            // recent-file list. All others keep Excel's defaults.
            Excel.Workbook workbook = application.Workbooks.Open(localFilePath, missing, asTemplate, missing, missing, missing, missing,
                                        missing, missing, missing, missing, missing, visible, missing, missing);
            // Makes the just-opened workbook active, which is what GetCurrentDocumentPath and the
            // other Current methods read.
            workbook.Activate();
        }

        public override void Close(String path)
        {
            Excel.Workbook workbook = GetDocument(path);
            if (workbook != null)
            {
                Object missing = System.Reflection.Missing.Value;
                // SaveChanges, Filename and RouteWorkbook are all omitted, so Excel's own handling
                // of unsaved changes applies.
                workbook.Close(missing, missing, missing);
            }
        }

        public override void Save(String path)
        {
            Excel.Workbook workbook = GetDocument(path);
            if (workbook != null)
                workbook.Save();
        }

        public override String GetCurrentDocumentPath()
        {
            // Returns null when nothing is open or when no workbook is active.
            if (application.Workbooks.Count == 0) return null;
            if (application.ActiveWorkbook == null) return null;

            return application.ActiveWorkbook.FullName;
        }

        public override bool IsCurrentNew()
        {
            // A workbook that was never saved to disk has an empty Path, so this marks new
            // workbooks. It reads ActiveWorkbook directly, so a workbook must be active.
            return "".Equals(application.ActiveWorkbook.Path);
        }

        public override string SaveCurrentToTemp(string FileName)
        {
            // GetTempFileName creates an empty placeholder file. The real name appends FileName to
            // it, so tmp1A.tmp plus Book.xlsx gives tmp1A.tmpBook.xlsx. The placeholder is deleted
            // once the save is done.
            string tmpFile = Path.GetTempFileName();
            // For Book.xlsx, GetExtension yields .xlsx and Substring(1) drops the dot, giving
            // xlsx. FileName must therefore carry an extension.
            string extension = Path.GetExtension(FileName).Substring(1);
            String tmpFileName = tmpFile + FileName;

            object missing = System.Reflection.Missing.Value;
            Object format = null;
            // Matching is case-sensitive, so XLSX matches nothing. Any unlisted extension leaves
            // format null.
            if ("xlsx".Equals(extension))
                format = Excel.XlFileFormat.xlOpenXMLWorkbook;
            else if ("xlsm".Equals(extension))
                format = Excel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
            else if ("xltx".Equals(extension))
                format = Excel.XlFileFormat.xlOpenXMLTemplate;
            else if ("xltm".Equals(extension))
                format = Excel.XlFileFormat.xlOpenXMLTemplateMacroEnabled;
            else if ("xls".Equals(extension))
                format = Excel.XlFileFormat.xlWorkbookNormal;
            else if ("xlt".Equals(extension))
                format = Excel.XlFileFormat.xlTemplate;
            // Saves with AccessMode xlNoChange and AddToMru false. Afterwards the active workbook
            // refers to the temporary file.
            application.ActiveWorkbook.SaveAs(tmpFileName, format,
                missing, missing, missing, missing, Excel.XlSaveAsAccessMode.xlNoChange,
                missing, false, missing, missing, missing);
            File.Delete(tmpFile);
            return tmpFileName;
        }

        public override string[] GetImportExtensions()
        {
            // Holds the same six Excel types as GetExportExtensions, plus * for any file.
            return new string[] { "xlsx", "xlsm", "xltx", "xltm", "xls", "xlt", "*"};
        }

        public override string[] GetExportExtensions()
        {
            return new string[] { "xlsx", "xlsm", "xltx", "xltm", "xls", "xlt" };
        }
    }
}
