// Stand-in for Office's shared library Microsoft.Office.Core: the command bars of the Office 2003
// menus and toolbars, the ribbon interfaces of Office 2007 and the Mso enums, kept in memory.
// Only the members the add-ins call; the example host raises the events Office would raise.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }

    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }

    public enum MsoBarPosition { msoBarTop = 1, msoBarPopup = 5 }

    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
        void Invalidate();
    }

    public interface IRibbonControl
    {
        string Id { get; }
    }

    public delegate void _CommandBarsEvents_OnUpdateEventHandler();

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    /// <summary>
    /// The command bars of one window: a "Menu Bar" with the Help popup (Id 30010) and a
    /// "Standard" toolbar; bars are found by name, ignoring case, or by their 1-based index.
    /// </summary>
    public class CommandBars : IEnumerable
    {
        public const int HELP_MENU_ID = 30010;

        internal List<CommandBar> bars = new List<CommandBar>();

        public event _CommandBarsEvents_OnUpdateEventHandler OnUpdate;

        public CommandBars()
        {
            CommandBar menuBar = Add("Menu Bar", MsoBarPosition.msoBarTop, true, false);
            menuBar.Visible = true;
            CommandBarControl help = menuBar.Controls.Add(MsoControlType.msoControlPopup, HELP_MENU_ID, Type.Missing, Type.Missing, false);
            help.Caption = "&Help";
            Add("Standard", MsoBarPosition.msoBarTop, false, false).Visible = true;
        }

        public CommandBar this[object Index]
        {
            get
            {
                if (Index is int)
                {
                    return bars[(int)Index - 1];
                }
                foreach (CommandBar bar in bars)
                {
                    if (String.Equals(bar.Name, (string)Index, StringComparison.OrdinalIgnoreCase))
                    {
                        return bar;
                    }
                }
                throw new ArgumentException("No command bar named " + Index);
            }
        }

        public int Count
        {
            get { return bars.Count; }
        }

        public CommandBar ActiveMenuBar
        {
            get { return this["Menu Bar"]; }
        }

        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            CommandBar bar = new CommandBar(this, (string)Name);
            bars.Add(bar);
            return bar;
        }

        /// <summary>
        /// Office raises OnUpdate whenever the state of the command bars may have changed, for
        /// example before a context menu shows.
        /// </summary>
        public void RaiseOnUpdate()
        {
            if (OnUpdate != null)
            {
                OnUpdate();
            }
        }

        public IEnumerator GetEnumerator()
        {
            // A copy, so that callers may delete bars while they walk them.
            return new List<CommandBar>(bars).GetEnumerator();
        }
    }

    public class CommandBar
    {
        private CommandBars parent;

        public CommandBar(CommandBars parent, string name)
        {
            this.parent = parent;
            Name = name;
            Controls = new CommandBarControls();
        }

        public string Name { get; private set; }

        public bool Visible { get; set; }

        public CommandBarControls Controls { get; private set; }

        public void Delete()
        {
            parent.bars.Remove(this);
        }
    }

    public class CommandBarControls : IEnumerable
    {
        internal List<CommandBarControl> controls = new List<CommandBarControl>();

        public int Count
        {
            get { return controls.Count; }
        }

        public CommandBarControl this[object Index]
        {
            get { return controls[(int)Index - 1]; }
        }

        /// <summary>
        /// Adds a button or a popup; Before is the 1-based position to insert at, the end when
        /// missing.
        /// </summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            MsoControlType type = Type is MsoControlType ? (MsoControlType)Type : MsoControlType.msoControlButton;
            CommandBarControl control = type == MsoControlType.msoControlPopup ? (CommandBarControl)new CommandBarPopup() : new CommandBarButton();
            control.parent = this;
            control.Type = type;
            control.Id = Id is int ? (int)Id : 1;
            if (Before is int && (int)Before >= 1 && (int)Before <= controls.Count)
            {
                controls.Insert((int)Before - 1, control);
            }
            else
            {
                controls.Add(control);
            }
            return control;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<CommandBarControl>(controls).GetEnumerator();
        }
    }

    public class CommandBarControl
    {
        internal CommandBarControls parent;

        public CommandBarControl()
        {
            Enabled = true;
            Visible = true;
            Width = 24;
        }

        public string Tag { get; set; }

        public string Caption { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public int Width { get; set; }

        public int Id { get; internal set; }

        public MsoControlType Type { get; internal set; }

        public int Index
        {
            get { return parent.controls.IndexOf(this) + 1; }
        }

        public void Delete(object Temporary)
        {
            parent.controls.Remove(this);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        public CommandBarPopup()
        {
            Controls = new CommandBarControls();
        }

        public CommandBarControls Controls { get; private set; }
    }

    public class CommandBarButton : CommandBarControl
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        /// <summary>
        /// A click on the button: raises Click as Office does.
        /// </summary>
        public void Execute()
        {
            bool cancelDefault = false;
            if (Click != null)
            {
                Click(this, ref cancelDefault);
            }
        }
    }
}
