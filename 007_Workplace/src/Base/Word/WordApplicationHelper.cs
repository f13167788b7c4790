/*
 * Adapts a Word application object to the shared helper base in the same way as the Excel helper,
 * but it calls Word's object model directly rather than through locale wrappers. It builds the
 * import and export extension lists, forwards document open, save and close events by full name to
 * the base class hooks, and on window activation asks its WordApplicationCallback to reset the
 * menus. Documents are found by an exact full-name match in app.Documents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Workplace.Base;
using Workplace.Plugin.Word;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Application = Microsoft.Office.Interop.Word.Application;

namespace Workplace.Base.Word {

	internal class WordApplicationHelper : AbstractApplicationHelper, ComApplicationHelper {

		private List<string> importList;
		private List<string> exportList;

		private Application app;

		public WordApplicationHelper(Application app, WordApplicationCallback callback) : base(callback) {
			this.app = app;
			// Setting CustomizationContext to the Normal template makes Word store menu and
			// command bar changes there.
			this.app.CustomizationContext = app.NormalTemplate;
			
			InitExtensions();
		}
		
		/// <summary>
		/// Uses the same rule as Excel: the docx and docm entries depend on the version string
		/// differing from "10.0" and on Wordconv.exe existing in the sibling Office12 folder.
		/// </summary>
		private void InitExtensions() {
			importList = new List<string>();
			exportList = new List<string>();
			
			// Word extensions
			importList.Add("doc");
			importList.Add("dot");
			importList.Add("*");
			
			exportList.Add("doc");
			exportList.Add("dot");
						
			// Office 2003 or 2007 ?
			if (!app.Version.Equals("10.0") && File.Exists(Path.Combine(app.Path, "..\\Office12\\Wordconv.exe"))) {
				// Office 2007 extensions
				importList.Add("docx");
				importList.Add("docm");
				
				exportList.Add("docx");
				exportList.Add("docm");
			}
		}
		
		/// <summary>
		/// Window activation resets the menus through the WordApplicationCallback.
		/// </summary>
		public override void AttachListeners() {
			app.DocumentOpen += new ApplicationEvents4_DocumentOpenEventHandler(WordApplication_DocumentOpen);
			app.DocumentBeforeSave += new ApplicationEvents4_DocumentBeforeSaveEventHandler(WordApplication_DocumentBeforeSave);
			app.DocumentBeforeClose += new ApplicationEvents4_DocumentBeforeCloseEventHandler(WordApplication_DocumentBeforeClose);
			app.WindowActivate += new ApplicationEvents4_WindowActivateEventHandler(WordApplication_WindowActivate);
		}

		/// <summary>
		/// These handlers never set Cancel, so Word always completes the close or save.
		/// </summary>
		private void WordApplication_DocumentBeforeClose(Document doc, ref bool Cancel) {
			BeforeDocumentClose(doc.FullName);
		}

		private void WordApplication_DocumentBeforeSave(Document doc, ref bool SaveAsUI, ref bool Cancel) {
			BeforeDocumentSave(doc.FullName, SaveAsUI, doc.Saved, doc.ReadOnly);
		}

		private void WordApplication_DocumentOpen(Document doc) {
			DocumentOpen(doc.FullName);
		}
		
		/// <summary>
		/// Skipped while the active window shows an e-mail envelope; otherwise it triggers the menu
		/// reset.
		/// </summary>
		private void WordApplication_WindowActivate(Document Doc, Microsoft.Office.Interop.Word.Window Wn) {
			if (!app.ActiveWindow.EnvelopeVisible) {
				// The cast relies on callback being the WordApplicationCallback passed to the
				// constructor.
				WordApplicationCallback wordCallback = (WordApplicationCallback)callback;
				wordCallback.ApplicationActivated();	
			}
		}
		
		public override void Open(string filePath) {
			object optional = System.Reflection.Missing.Value;
			object wordPath = filePath;
			object readOnly = false;
			object isVisible = true;
			// readOnly false goes to the ReadOnly argument and isVisible to the twelfth argument,
			// Visible; the rest stay at Word's defaults.
			Document doc = app.Documents.Open(ref wordPath, ref optional, ref readOnly, ref optional, ref optional, ref optional, ref optional, ref optional, ref optional, ref optional, ref optional, ref isVisible, ref optional, ref optional, ref optional);
			doc.Activate();
		}
		
		public CommandBar GetMenuBar() {
			return app.CommandBars.ActiveMenuBar;
		}
		
		public CommandBars GetCommandBars() {
			return app.CommandBars;
		}
		
		public override String GetCurrentDocumentPath() {
			if (app.Documents.Count == 0)
				return null;

			if (app.ActiveDocument == null)
				return null;
			
			return app.ActiveDocument.FullName;
		}
		
		public override void Close(String path) {
			Document doc = GetDocument(path);
			if (doc != null) {
				object optional = System.Reflection.Missing.Value;
				doc.Close(ref optional, ref optional, ref optional);
			}
		}
		
		public override void Save(String Path) {
			Document doc = GetDocument(Path);
			if (doc != null) {
				doc.Save();
			}
		}
		
		/// <summary>
		/// Needs an active document; a document that has never been saved has an empty Path.
		/// </summary>
		public override bool IsCurrentNew() {
			return "".Equals(app.ActiveDocument.Path);
		}
		
		/// <summary>
		/// Same naming as Excel: tempPath "C:\Temp\tmp5.tmp" plus "a.docx" gives
		/// "C:\Temp\tmp5.tmpa.docx". FileName must carry an extension, or Substring(1) throws.
		/// </summary>
		public override string SaveCurrentToTemp(string FileName) {
			string tempPath = Path.GetTempFileName();
			
			string ext = Path.GetExtension(FileName).Substring(1);

			string newPath = tempPath + FileName;

			object wordFormat = null;
			if ("docx".Equals(ext))
				wordFormat = (int) WdSaveFormat.wdFormatXMLDocument;
			else if ("docm".Equals(ext))
				wordFormat = (int) WdSaveFormat.wdFormatXMLDocumentMacroEnabled;
			
			SaveActiveDocument(newPath, wordFormat);
			
			File.Delete(tempPath);
			
			return newPath;
		}

		/// <summary>
		/// The false value sits in the fifth position, AddToRecentFiles, so the temp copy stays off
		/// Word's recent-file list.
		/// </summary>
		private void SaveActiveDocument(string Path, object Format) {
			object filename = Path;
			object missing = System.Reflection.Missing.Value;
			object lockComments = false;
			object format = Format != null ? Format : missing;
			
			app.ActiveDocument.SaveAs(
				ref filename,
				ref format,
				ref missing, ref missing, ref lockComments, ref missing, ref missing, ref missing,
				ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
		}
		
		public override string[] GetImportExtensions() {
			return importList.ToArray();
		}

		public override string[] GetExportExtensions() {
			return exportList.ToArray();
		}

		protected override bool HasDocumentOpen(string DocPath) {
			return GetDocument(DocPath) != null;
		}

		private Document GetDocument(string Path) {
			foreach (Document doc in app.Documents) {
				if (doc.FullName.Equals(Path))
					return doc;
			}
			return null;
		}
		
		/// <summary>
		/// DocPath must name an open document; otherwise GetDocument returns null before Saved is
		/// read.
		/// </summary>
		protected override bool IsDocumentSaved(String DocPath) {
			return GetDocument(DocPath).Saved;
		}	
	}
}
