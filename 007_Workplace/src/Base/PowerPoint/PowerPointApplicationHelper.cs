/*
 * Adapts a running PowerPoint instance to the shared application helper contract, opening, saving
 * and closing presentations by full path and reporting their state. Close, save, the open-check
 * and the saved-check all find their presentation through one linear scan of the open
 * presentations. PowerPoint open, before-save and close events are forwarded to base-class
 * handlers with the presentation's full name, but only once AttachListeners has been called after
 * construction. Extension lists are built once in the constructor and handed out as fresh arrays.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Workplace.Base;

using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

namespace Workplace.Base.PowerPoint
{
    class PowerPointApplicationHelper : AbstractApplicationHelper, ComApplicationHelper
    {
        /// <summary>
        /// The import list holds the same entries as the export list plus an extra "*" entry; both
        /// are filled by InitExtensions.
        /// </summary>
        List<string> importList;
        List<string> exportList;

        Microsoft.Office.Interop.PowerPoint.Application app;

        public PowerPointApplicationHelper(Microsoft.Office.Interop.PowerPoint.Application app, ApplicationCallback callback)
            : base(callback)
        {
			this.app = app;
            // Listeners are not attached here, so no events reach the base class until
            // AttachListeners is called separately.
            InitExtensions();
        }

        private void InitExtensions()
        {
            importList = new List<string>();
            importList.Add("ppt");
            importList.Add("pot");
            importList.Add("*");

            exportList = new List<string>();
            exportList.Add("ppt");
            exportList.Add("pot");
        }

        #region Interop EVENTS
        public override void AttachListeners()
        {
            app.PresentationOpen += new EApplication_PresentationOpenEventHandler(PowerPointApplication_DocumentOpen);
            app.PresentationBeforeSave += new EApplication_PresentationBeforeSaveEventHandler(PowerPointApplication_DocumentBeforeSave);
            app.PresentationClose += new EApplication_PresentationCloseEventHandler(PowerPointApplication_DocumentBeforeClose);
        }

        void PowerPointApplication_DocumentOpen(Microsoft.Office.Interop.PowerPoint.Presentation doc)
        {
            DocumentOpen(doc.FullName);
        }

        void PowerPointApplication_DocumentBeforeSave(Microsoft.Office.Interop.PowerPoint.Presentation doc, ref bool Cancel)
        {
            // Cancel is never set, so the save always proceeds; the saved and read-only tri-states
            // become booleans, with any value other than msoTrue counting as false.
            BeforeDocumentSave(doc.FullName, false, doc.Saved == Microsoft.Office.Core.MsoTriState.msoTrue, doc.ReadOnly == Microsoft.Office.Core.MsoTriState.msoTrue);
        }

        void PowerPointApplication_DocumentBeforeClose(Microsoft.Office.Interop.PowerPoint.Presentation doc)
        {
            BeforeDocumentClose(doc.FullName);
        }

        #endregion

        #region ApplicationHelper Members
        public override void Open(string localFilePath)
        {
            // The flags open the file editable, not as untitled, and in a visible window.
            app.Presentations.Open(localFilePath, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
        }

        public Microsoft.Office.Core.CommandBar GetMenuBar()
        {
            return app.CommandBars["Menu bar"];
        }

        public Microsoft.Office.Core.CommandBars GetCommandBars()
        {
            return app.CommandBars;
        }

        public override void Close(string path)
        {
            Microsoft.Office.Interop.PowerPoint.Presentation doc = GetDocument(path);
            if (doc != null)
            {
                doc.Close();
            }
        }

        public override void Save(string path)
        {
            Microsoft.Office.Interop.PowerPoint.Presentation doc = GetDocument(path);
            if (doc != null)
            {
                doc.Save();
            }
        }

        public override string GetCurrentDocumentPath()
        {
            // Count is checked first so ActivePresentation is not read while no presentation is
            // open.
            if (app.Presentations.Count == 0)
            {
                return null;
            }

            if (app.ActivePresentation == null)
            {
                return null;
            }
            else
            {
                return app.ActivePresentation.FullName;
            }
        }

        public override bool IsCurrentNew()
        {
            return "".Equals(app.ActivePresentation.Path);
        }

        public override string SaveCurrentToTemp(string FileName)
        {
            // GetTempFileName creates an empty file and returns its unique path; only that name is
            // reused here.
            string tempName = Path.GetTempFileName();
            string fileType = Path.GetExtension(FileName).Substring(1);
            // The requested name is appended to the temp path, so tmp1A.tmp plus deck.pot gives
            // tmp1A.tmpdeck.pot, keeping the extension that picks the save format.
            string resultName = tempName + FileName;
            // A template name is saved as a template, anything else in the default format.
            PpSaveAsFileType newFileType = "pot".Equals(fileType) ? PpSaveAsFileType.ppSaveAsTemplate : PpSaveAsFileType.ppSaveAsDefault;
            // The third argument embeds TrueType fonts in the saved copy.
            app.ActivePresentation.SaveAs(resultName, newFileType, Microsoft.Office.Core.MsoTriState.msoTrue);
            // Removes only the placeholder file; the saved copy has a longer name and is left for
            // the caller.
            File.Delete(tempName);
            return resultName;
        }

        public override string[] GetImportExtensions()
        {
            return importList.ToArray();
        }

        public override string[] GetExportExtensions()
        {
            return exportList.ToArray();
        }

        private Microsoft.Office.Interop.PowerPoint.Presentation GetDocument(string Path)
        {
            // Compares full paths with ordinal, case-sensitive Equals and returns the first match,
            // or null when none matches.
            foreach (Microsoft.Office.Interop.PowerPoint.Presentation doc in app.Presentations)
            {
                if (doc.FullName.Equals(Path))
                {
                    return doc;
                }
            }
            return null;
        }

        protected override bool HasDocumentOpen(string DocPath)
        {
            return GetDocument(DocPath) != null;
        }

        protected override bool IsDocumentSaved(string DocPath)
        {
            // The document must already be open, because the lookup result is dereferenced without
            // a null check.
            return GetDocument(DocPath).Saved == Microsoft.Office.Core.MsoTriState.msoTrue;
        }

        #endregion
    }
}
