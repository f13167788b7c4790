// Example host for the document add-ins: the stand-in Excel 2007 with its VSTO add-in (003), or the
// stand-in Word, Excel or PowerPoint 2003 with the COM add-in (007), and the document commands
// new, open PATH, edit TEXT, save and close, the last three on the active document.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeHost
{
    /// <summary>
    /// Drives one Office application, chosen by kind, through a set of delegates, so ShowItems and
    /// ExecuteCommand work the same way for Word, PowerPoint and Excel. Start fills the delegates,
    /// Application and AddIn, so it must run before the other members.
    /// </summary>
    public class DocumentHost : OfficeHost
    {
        /// <summary>
        /// Matched against the ProgIdAttribute values of the types in the assembly that holds
        /// ComApplicationHelper.
        /// </summary>
        private const string COM_ADD_IN_PROG_ID = "WorkplacePlugin.Connect";

        /// <summary>
        /// "word" and "powerpoint" select their own applications; any other value takes the Excel
        /// branch, with "excel" and "excel2007" treated specially there.
        /// </summary>
        private string kind;

        /// <summary>
        /// Stays null for every Excel kind except "excel".
        /// </summary>
        private CommandBars commandBars;

        // What the user does in the application, set by Start for its kind.
        private Func<IEnumerable> documents;
        private Func<OfficeDocument> activeDocument;
        private Action newDocument;
        private Action<string> openDocument;
        private Action<OfficeDocument> closeDocument;

        public DocumentHost(string kind)
        {
            this.kind = kind;
        }

        public override void Start()
        {
            object missing = Type.Missing;
            if (kind == "word")
            {
                Word.Application word = new Word.Application();
                Application = word;
                commandBars = word.CommandBars;
                documents = () => word.Documents;
                activeDocument = () => word.ActiveDocument;
                newDocument = () => word.Documents.Add();
                openDocument = path =>
                {
                    // Word's Open takes ref parameters, so the path is first copied into an object
                    // local.
                    object fileName = path;
                    word.Documents.Open(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                };
                closeDocument = document => ((Word.Document)document).Close(ref missing, ref missing, ref missing);
            }
            else if (kind == "powerpoint")
            {
                PowerPoint.Application powerPoint = new PowerPoint.Application();
                Application = powerPoint;
                commandBars = powerPoint.CommandBars;
                documents = () => powerPoint.Presentations;
                activeDocument = () => powerPoint.ActivePresentation;
                newDocument = () => powerPoint.Presentations.Add();
                openDocument = path => powerPoint.Presentations.Open(path, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                closeDocument = document => ((PowerPoint.Presentation)document).Close();
            }
            else
            {
                // "excel" gives version "11.0" and every other Excel kind gives "12.0".
                Excel.Application excel = new Excel.Application(kind == "excel" ? "11.0" : "12.0");
                Application = excel;
                // Excel 2007 shows the ribbon instead of command bars.
                commandBars = kind == "excel" ? excel.CommandBars : null;
                documents = () => excel.Workbooks;
                activeDocument = () => excel.ActiveWorkbook;
                newDocument = () => excel.Workbooks.Add();
                openDocument = path => excel.Workbooks.Open(path, missing, missing, missing, missing, missing, missing,
                    missing, missing, missing, missing, missing, missing, missing, missing);
                closeDocument = document => ((Excel.Workbook)document).Close(missing, missing, missing);
            }

            // The Excel 2007 kind loads the VSTO add-in and skips the COM add-in path.
            if (kind == "excel2007")
            {
                LoadVsto(typeof(Workplace.Excel_2007.ThisAddIn));
                return;
            }
            // Office creates the COM add-in registered under the ProgId, then connects it.
            Type connect = typeof(Workplace.Base.ComApplicationHelper).Assembly.GetTypes().First(type =>
                type.GetCustomAttributes(typeof(ProgIdAttribute), false).Any(id => ((ProgIdAttribute)id).Value == COM_ADD_IN_PROG_ID));
            // OnConnection is called with ext_cm_Startup and an empty custom array passed by ref.
            AddIn = Activator.CreateInstance(connect);
            Array custom = new object[0];
            ((IDTExtensibility2)AddIn).OnConnection(Application, ext_ConnectMode.ext_cm_Startup, AddIn, ref custom);
        }

        public override void Quit()
        {
            // Mirrors Start: the VSTO add-in is shut down, while the COM add-in is disconnected as
            // if the host were shutting down.
            if (kind == "excel2007")
            {
                ShutdownVsto();
                return;
            }
            Array custom = new object[0];
            ((IDTExtensibility2)AddIn).OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        protected override CommandBars ActiveCommandBars
        {
            get { return commandBars; }
        }

        protected override string ActiveRibbonId
        {
            // Only the Excel 2007 kind reports a ribbon id; the others return null.
            get { return kind == "excel2007" ? "Microsoft.Excel.Workbook" : null; }
        }

        protected override void ShowItems()
        {
            foreach (OfficeDocument document in documents())
            {
                // Saved is read through dynamic because it may be a bool or an MsoTriState, and
                // both true and msoTrue count as saved.
                object saved = ((dynamic)document).Saved;
                Out.WriteLine("document " + document.FullName + (true.Equals(saved) || MsoTriState.msoTrue.Equals(saved) ? " saved" : " unsaved")
                    + (document == activeDocument() ? " (active)" : ""));
            }
        }

        protected override bool ExecuteCommand(string verb, string argument)
        {
            // The active document is read before the verb is checked, so "new" and "open" ignore
            // it.
            OfficeDocument document = activeDocument();
            if (verb == "new")
            {
                newDocument();
            }
            else if (verb == "open")
            {
                // A relative argument is resolved against the current directory.
                openDocument(Path.GetFullPath(argument));
            }
            else if (verb != "edit" && verb != "save" && verb != "close")
            {
                // Only unknown verbs return false; edit, save and close still return true when no
                // document is active.
                return false;
            }
            else if (document == null)
            {
                Out.WriteLine("no document");
            }
            else if (verb == "edit")
            {
                document.Edit(argument);
            }
            else if (verb == "save")
            {
                ((dynamic)document).Save();
            }
            else
            {
                closeDocument(document);
            }
            return true;
        }
    }
}
