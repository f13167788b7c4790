// Stand-in for PowerPoint's interop assembly Microsoft.Office.Interop.PowerPoint: the application,
// its presentations (real files, see OfficeDocument) and the application events the add-in handles,
// raised where PowerPoint raises them. Only the members the add-in and the example host call.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSaveAsFileType { ppSaveAsTemplate = 5, ppSaveAsDefault = 11 }

    public delegate void EApplication_PresentationOpenEventHandler(Presentation Pres);

    public delegate void EApplication_PresentationBeforeSaveEventHandler(Presentation Pres, ref bool Cancel);

    public delegate void EApplication_PresentationCloseEventHandler(Presentation Pres);

    public class Application
    {
        public event EApplication_PresentationOpenEventHandler PresentationOpen;
        public event EApplication_PresentationBeforeSaveEventHandler PresentationBeforeSave;
        public event EApplication_PresentationCloseEventHandler PresentationClose;

        public Application()
        {
            Presentations = new Presentations(this);
            CommandBars = new CommandBars();
        }

        public Presentations Presentations { get; private set; }

        public Presentation ActivePresentation
        {
            get { return Presentations.Active; }
        }

        public CommandBars CommandBars { get; private set; }

        internal void RaisePresentationOpen(Presentation Pres)
        {
            PresentationOpen?.Invoke(Pres);
        }

        internal bool RaisePresentationBeforeSave(Presentation Pres)
        {
            bool cancel = false;
            PresentationBeforeSave?.Invoke(Pres, ref cancel);
            return cancel;
        }

        internal void RaisePresentationClose(Presentation Pres)
        {
            PresentationClose?.Invoke(Pres);
        }
    }

    public class Presentations : OfficeDocuments<Presentation>
    {
        private Application application;

        internal Presentations(Application application)
        {
            this.application = application;
        }

        /// <summary>A new, empty presentation ("Presentation1", ...), which becomes the active one.</summary>
        public Presentation Add()
        {
            Presentation presentation = new Presentation(application, NextName("Presentation"));
            Insert(presentation);
            return presentation;
        }

        /// <summary>Reads the file into a new active presentation; read-only when the file is or ReadOnly is msoTrue.</summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            Presentation presentation = new Presentation(application, null);
            presentation.Read(FileName, ReadOnly == MsoTriState.msoTrue);
            Insert(presentation);
            application.RaisePresentationOpen(presentation);
            return presentation;
        }
    }

    public class Presentation : OfficeDocument
    {
        private Application application;

        internal Presentation(Application application, string name) : base(name)
        {
            this.application = application;
        }

        public MsoTriState Saved
        {
            get { return saved ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
        }

        public MsoTriState ReadOnly
        {
            get { return readOnly ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
        }

        /// <summary>
        /// A new or read-only presentation needs the Save As dialog, which nobody answers here: it
        /// is left unsaved.
        /// </summary>
        public void Save()
        {
            if (!application.RaisePresentationBeforeSave(this) && Path != "" && !readOnly)
            {
                Write(FullName);
            }
        }

        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            if (!application.RaisePresentationBeforeSave(this))
            {
                Write(FileName);
            }
        }

        /// <summary>Closes the presentation; unsaved changes are dropped.</summary>
        public void Close()
        {
            application.RaisePresentationClose(this);
            application.Presentations.Remove(this);
        }
    }
}
