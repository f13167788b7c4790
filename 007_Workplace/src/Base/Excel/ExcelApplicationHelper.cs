/*
 * Adapts an Excel application object to the shared helper base. It builds the lists of extensions
 * Excel can import and export, forwards workbook open, save and close events to the base class
 * hooks by full path, and opens, saves, closes or saves a temp copy of workbooks on request.
 * Workbook property reads and the open, save and close calls are wrapped in small Runnable classes
 * and run through Workaround.InDefaultLocale. Workbooks are found by an exact full-name match in
 * the Workbooks collection captured by the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Workplace.Base;
using Workplace.Base.Util;

using Application = Microsoft.Office.Interop.Excel.Application;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace Workplace.Base.Excel {
	internal class ExcelApplicationHelper : AbstractApplicationHelper, ComApplicationHelper {

		private List<string> importList;
		private List<string> exportList;
	
		private Application app;

		private Workbooks workbooks;

		/// <summary>
		/// The Workbooks collection is fetched once here and reused by GetDocument, Open and
		/// GetCurrentDocumentPath. InitExtensions must run after app is set, because it reads the
		/// application's Version and Path.
		/// </summary>
		public ExcelApplicationHelper(Application app, ApplicationCallback callback) : base(callback) {
			this.app = app;
			this.workbooks = app.Workbooks;
			
			InitExtensions();
		}
	
		/// <summary>
		/// Only the import list gets the "*" entry, so any file type can be imported, while export
		/// stays limited to the listed extensions.
		/// </summary>
		private void InitExtensions() {
			importList = new List<string>();
			exportList = new List<string>();
			
			// Excel extensions
			importList.Add("xls");
			importList.Add("xlt");		
			importList.Add("*");

			exportList.Add("xls");
			exportList.Add("xlt");
			
			// The extra extensions are added only when the version string differs from "10.0" and
			// a converter executable exists in a sibling folder. For example, with app.Path
			// "C:\Office\OFFICE11" the check looks for
			// "C:\Office\OFFICE11\..\Office12\excelcnv.exe", which File.Exists resolves through
			// the "..".
			string version = Workaround.InDefaultLocale<string>(new GetVersionAction(app));
			string appPath = Workaround.InDefaultLocale<string>(new GetPathAction(app));
			
			// Office 2003 or 2007 ?
			if (!version.Equals("10.0") && File.Exists(Path.Combine(appPath, "..\\Office12\\excelcnv.exe"))) {
				// Office 2007 extensions
				importList.Add("xlsx");
				importList.Add("xlsm");
				exportList.Add("xlsx");
				exportList.Add("xlsm");
			}
		}
		
		protected override bool HasDocumentOpen(string DocPath) {
			return GetDocument(DocPath) != null;
		}
		
		/// <summary>
		/// DocPath must be the full name of an open workbook; otherwise GetDocument returns null
		/// and SavedGetter.Run has no workbook to read.
		/// </summary>
		protected override bool IsDocumentSaved(string DocPath) {
			return Workaround.InDefaultLocale<bool>(new SavedGetter(GetDocument(DocPath)));
		}
		
		/// <summary>
		/// Returns the Saved flag of the first workbook whose FullName equals docPath, and true
		/// when none matches, so a workbook that is no longer open counts as finished.
		/// </summary>
		private class IsFinishedRunner : Runnable<bool> {
			
			private ExcelApplicationHelper helper;
			private string docPath;
			
			public IsFinishedRunner(ExcelApplicationHelper helper, string docPath) {
				this.helper = helper;
				this.docPath = docPath;
			}
			
			public bool Run() {
			    foreach (Workbook aDoc in helper.workbooks) {
			        string path = aDoc.FullName;
			        if (path.Equals(docPath))
			            return aDoc.Saved;
			    }
			    return true;				
			}
		}

		
		/// <summary>
		/// None of these handlers sets Cancel, so Excel always goes ahead with the save or close
		/// after the base hook returns.
		/// </summary>
		public override void AttachListeners() {
			app.WorkbookOpen += new AppEvents_WorkbookOpenEventHandler(DocumentOpened);
			app.WorkbookBeforeSave += new AppEvents_WorkbookBeforeSaveEventHandler(DocumentBeforeSave);
			app.WorkbookBeforeClose += new AppEvents_WorkbookBeforeCloseEventHandler(DocumentBeforeClose);
		}

		private void DocumentBeforeClose(Workbook doc, ref bool Cancel) {
			string path = Workaround.InDefaultLocale<string>(new FullNameGetter(doc));
			
			BeforeDocumentClose(path);
		}

		/// <summary>
		/// The path, read-only flag and saved flag are read before Excel performs the save, so the
		/// saved flag reflects the state just before saving.
		/// </summary>
		private void DocumentBeforeSave(Workbook doc, bool SaveAsUI, ref bool Cancel) {
			string path = Workaround.InDefaultLocale<string>(new FullNameGetter(doc));
			bool readOnly = Workaround.InDefaultLocale<bool>(new ReadOnlyGetter(doc));
			bool saved = Workaround.InDefaultLocale<bool>(new SavedGetter(doc));
			
			BeforeDocumentSave(path, SaveAsUI, saved, readOnly);
		}

		private void DocumentOpened(Workbook doc) {
			string path = Workaround.InDefaultLocale<string>(new FullNameGetter(doc));
			DocumentOpen(path);
		}
		
		public override void Open(string filePath) {
			Workaround.InDefaultLocale<object>(new OpenFileAction(workbooks, filePath));
		}

		public CommandBar GetMenuBar() {
			return app.CommandBars.ActiveMenuBar;
		}
		
		public CommandBars GetCommandBars() {
			return app.CommandBars;
		}
		
		/// <summary>
		/// Returns null, not an empty string, both when no workbook is open and when none is
		/// active.
		/// </summary>
		public override String GetCurrentDocumentPath() {
			if (workbooks.Count == 0)
				return null;
			
			if (app.ActiveWorkbook == null)
				return null;
			
			return Workaround.InDefaultLocale<string>(new FullNameGetter(app.ActiveWorkbook));
		}
		
		/// <summary>
		/// A path that matches no open workbook is silently ignored; Save below follows the same
		/// rule.
		/// </summary>
		public override void Close(String path) {
			Workbook doc = GetDocument(path);
			if (doc != null) {
				Workaround.InDefaultLocale<object>(new DocumentCloseAction(doc));
			}
		}
		
		public override void Save(String path) {
			Workbook doc = GetDocument(path);
			if (doc != null) {
				Workaround.InDefaultLocale<object>(new SaveFileAction(doc));
			}
		}
		
		/// <summary>
		/// A workbook that has never been saved has an empty Path. This needs an active workbook.
		/// </summary>
		public override bool IsCurrentNew() {
			string path = Workaround.InDefaultLocale<string>(new PathGetter(app.ActiveWorkbook));
			return "".Equals(path);
		}
		
		
		/// <summary>
		/// The result is the temp file name with FileName appended. For example, tempPath
		/// "C:\Temp\tmp5.tmp" and FileName "a.xlsx" give "C:\Temp\tmp5.tmpa.xlsx", saved as an Open
		/// XML workbook.
		/// </summary>
		public override string SaveCurrentToTemp(string FileName) {
			string tempPath = Path.GetTempFileName();
			
			// FileName must have an extension: with none, GetExtension returns an empty string and
			// Substring(1) throws.
			string ext = Path.GetExtension(FileName).Substring(1);

			string newPath = tempPath + FileName;
			
			object excelFormat = null;
			// Only xlsx and xlsm choose an explicit format. Any other extension leaves the format
			// null, and SaveFileAsAction then passes Missing.
			if ("xlsx".Equals(ext))
				excelFormat = (int) XlFileFormat.xlOpenXMLWorkbook;
			else if ("xlsm".Equals(ext))
				excelFormat = (int) XlFileFormat.xlOpenXMLWorkbookMacroEnabled;

			Workaround.InDefaultLocale<object>(new SaveFileAsAction(app.ActiveWorkbook, newPath, excelFormat));
			
			// Removes the empty placeholder that GetTempFileName created; the copy lives at
			// newPath, which the caller then owns.
			File.Delete(tempPath);
			
			return newPath;
		}
		
		public override string[] GetImportExtensions() {
			return importList.ToArray();
		}

		public override string[] GetExportExtensions() {
			return exportList.ToArray();
		}

		/// <summary>
		/// Linear scan using a case-sensitive String.Equals; returns the first match or null.
		/// </summary>
		private Workbook GetDocument(string path) {
			foreach (Workbook doc in workbooks) {
				if (Workaround.InDefaultLocale<string>(new FullNameGetter(doc)).Equals(path))
					return doc;
			}
			return null;
		}
		
		
		/// <summary>
		/// This and the getters below each wrap one COM property read so it can be handed to
		/// Workaround.InDefaultLocale.
		/// </summary>
		private class FullNameGetter : Runnable<string> {
			
			private Microsoft.Office.Interop.Excel.Workbook workbook;
			
            public FullNameGetter(Microsoft.Office.Interop.Excel.Workbook workbook) {
            	this.workbook = workbook;
            }
            
			public string Run() {
				return workbook.FullName;
			}
		}
		
		private class ReadOnlyGetter : Runnable<bool> {
			
			private Microsoft.Office.Interop.Excel.Workbook workbook;
			
            public ReadOnlyGetter(Microsoft.Office.Interop.Excel.Workbook workbook) {
            	this.workbook = workbook;
            }
            
			public bool Run() {
				return workbook.ReadOnly;
			}
		}
		
		private class SavedGetter : Runnable<bool> {
			
			private Microsoft.Office.Interop.Excel.Workbook workbook;
			
            public SavedGetter(Microsoft.Office.Interop.Excel.Workbook workbook) {
            	this.workbook = workbook;
            }
            
			public bool Run() {
				return workbook.Saved;
			}
		}
		
		private class PathGetter : Runnable<string> {
			
			private Microsoft.Office.Interop.Excel.Workbook workbook;
			
            public PathGetter(Microsoft.Office.Interop.Excel.Workbook workbook) {
            	this.workbook = workbook;
            }
            
			public string Run() {
				return workbook.Path;
			}
		}
		
		private class OpenFileAction : Runnable<Object> {
			
            private readonly String path;
            private readonly Workbooks workbooks;

            public OpenFileAction(Workbooks workbooks, String path) {
                this.workbooks = workbooks;
                this.path = path;
            }

            public Object Run() {
				object Missing = System.Reflection.Missing.Value;
				// The single true is the AddToMru argument, so opened files appear in Excel's
				// recent-file list.
				Workbook doc = workbooks.Open(
					path,
					Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, Missing, true, Missing, Missing);
				// Activating makes the new workbook the ActiveWorkbook that GetCurrentDocumentPath
				// and SaveCurrentToTemp read.
				doc.Activate();
                return null;
            }
		}
		
		private class SaveFileAction : Runnable<Object> {
			
			private Microsoft.Office.Interop.Excel.Workbook workbook;
			
            public SaveFileAction(Microsoft.Office.Interop.Excel.Workbook workbook) {
            	this.workbook = workbook;
            }
            
			public Object Run() {
				workbook.Save();
				// Setting Saved marks the workbook clean after saving, so it is not reported as
				// modified.
				workbook.Saved = true;
				return null;
			}
		}
		
				
		private class SaveFileAsAction : Runnable<Object> {

		    private Microsoft.Office.Interop.Excel.Workbook workbook;
		    private String path;
		    private Object format;
		    
            public SaveFileAsAction(Microsoft.Office.Interop.Excel.Workbook workbook, String path, Object Format) {
		    	this.workbook = workbook;
		    	this.path = path;
		    	this.format = Format;
            }

            public Object Run() {
                object missing = System.Reflection.Missing.Value;       
            	object excelFormat = format != null ? format : missing;
            	// xlNoChange keeps the access mode, and AddToMru false keeps the temp copy off the
            	// recent-file list.
            	workbook.SaveAs(
				   path,
				   excelFormat, missing, missing, missing, missing, XlSaveAsAccessMode.xlNoChange, missing, false, missing, missing, missing);
                return null;
            }
		}
		
		private class DocumentCloseAction : Runnable<Object> {
		    
            private readonly Workbook workbook;

            public DocumentCloseAction(Microsoft.Office.Interop.Excel.Workbook workbook) {
            	this.workbook = workbook;
            }

            public Object Run() {
                object missing = System.Reflection.Missing.Value;               
				// With SaveChanges omitted, Excel asks the user about unsaved changes itself.
				workbook.Close(missing, missing, missing);
               	return null;
            }
		}
		
		/// <summary>
		/// Only InitExtensions uses this, together with GetPathAction, to decide whether the newer
		/// file formats are offered.
		/// </summary>
		private class GetVersionAction : Runnable<String> {
            private Application app;
            
            public GetVersionAction(Application app) {
            	this.app = app;
            }
            
			public string Run() {
				return app.Version;
			}
		}
		
		private class GetPathAction : Runnable<String> {
		
			Application app;
		
			public GetPathAction(Application app) {
				this.app = app;
			}
		
			public string Run() {
				return app.Path;
			}
		}
		
	}
}
