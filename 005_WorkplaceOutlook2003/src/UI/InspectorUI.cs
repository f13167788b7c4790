/*
 * Base class for the menu and toolbar of one mail inspector window, plus a compose variant that
 * adds Insert buttons. The constructor casts the current item to a mail item, so only mail
 * inspectors may be passed, as InspectorUIFactory ensures. Inspectors marked as sharing controls
 * (in the compose case, Word-based editors) use one static counter: the first to attach clears
 * leftover controls, and only the last to detach removes them. ComposeInspectorUI's Insert buttons
 * run the attach controller on the item, only in the active window, and follow the online state.
 */
using System;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using Workplace.Outlook_2003.Util;
using Workplace.Outlook_2003.Controller;
using Workplace.Base.Controller;
using System.Windows.Forms;
using Workplace.Base.Util.Wrapper;

namespace Workplace.Outlook_2003.UI
{
    public abstract class InspectorUI
    {
        /// <summary>
        /// Shared by all instances and changed only for inspectors with sharedControls true.
        /// </summary>
        static int count = 0;
        protected MailItemWrapper item;
        protected bool onlineState;
        protected InspectorWrapper inspector;
        private bool sharedControls;
        protected UIControls uiControls;

        public InspectorUI(InspectorWrapper Inspector, bool SharedControls, bool OnlineState)
        {
            inspector = Inspector;
            sharedControls = SharedControls;
            item = new MailItemWrapper((Outlook.MailItem) Inspector.Wrapped.CurrentItem);
            onlineState = OnlineState;
            uiControls = new UIControls(SharedControls);
        }

        public virtual void Attach()
        {
            if (Workplace.Base.Util.LogUtil.IsDebugEnabled())
                Workplace.Base.Util.LogUtil.Debug("Attach InspectorUI");
            
            if (sharedControls == true)
            {
                // Example: the first shared inspector sees count 0 and clears any controls left in
                // the command bars before adding its own; a second sees 1 and skips the clearing.
                if (count == 0)
                    uiControls.RemoveControls(inspector.Wrapped.CommandBars);
                count++;
            }
            uiControls.Attach(inspector.Wrapped.CommandBars, true, true);
            // Each time this window is activated, its controls are reset in its own command bars.
            inspector.Activated += delegate() { uiControls.ResetControls(inspector.Wrapped.CommandBars); };
            
            if (Workplace.Base.Util.LogUtil.IsDebugEnabled())
                Workplace.Base.Util.LogUtil.Debug("Attached InspectorUI");
        }

        public virtual void Detach() 
        {
            if (Workplace.Base.Util.LogUtil.IsDebugEnabled())
                Workplace.Base.Util.LogUtil.Debug("Detach InspectorUI");
            
            // The count is decremented first. Example: with two shared inspectors open, the first
            // to close drops count to 1 and only detaches; the second drops it to 0 and removes
            // the controls. For non-shared UIs the && stops before the decrement, so they always
            // remove.
            if (sharedControls == true && --count != 0)
                uiControls.Detach();
            else
                uiControls.RemoveControls();
            
            // After this, RefreshState or a click would find null fields; ThisAddIn unsubscribes
            // RefreshState from the poller before it calls Detach.
            uiControls = null;
            inspector = null;
            item = null;

            if (Workplace.Base.Util.LogUtil.IsDebugEnabled())
                Workplace.Base.Util.LogUtil.Debug("Detached InspectorUI");
        }
        public abstract void RefreshState(bool newState);
    }

    class ComposeInspectorUI : InspectorUI
    {
        const string ATTACH_TAG_TOP = "AttachTop";
        const string ATTACH_TAG_CMD = "AttachCmd";

        AttachController<Outlook.MailItem> controller;
        Office.CommandBarButton attachTopBtn;
        Office.CommandBarButton attachCmdBtn;

        public ComposeInspectorUI(InspectorWrapper Inspector, AttachController<Outlook.MailItem> Controller, bool OnlineState)
            : base(Inspector, ((Outlook._Inspector) Inspector.Wrapped).IsWordMail(), OnlineState)
        {
            controller = Controller;
        }

        /// <summary>
        /// Puts the attach buttons into the Workplace menu and onto the Workplace toolbar.
        /// </summary>
        public override void Attach()
        {
            base.Attach();
            // The menu button comes from the regular menu controls and the toolbar button from the
            // toolbar controls. Both get their tags from ControlUtil and share one click handler.
            attachTopBtn = (Office.CommandBarButton) uiControls.GetRegularMenuControls().Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            attachTopBtn.Tag = ControlUtil.CreateBtnTag(ATTACH_TAG_TOP);
            attachTopBtn.Caption = "&Insert";
            attachTopBtn.Click += new Office._CommandBarButtonEvents_ClickEventHandler(attachButton_Click);
            attachCmdBtn = (Office.CommandBarButton) uiControls.GetToolBarControls().Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            attachCmdBtn.Tag = ControlUtil.CreateBtnTag(ATTACH_TAG_CMD);
            attachCmdBtn.Caption = "Insert";
            attachCmdBtn.Click += new Office._CommandBarButtonEvents_ClickEventHandler(attachButton_Click);
            // Applies the online state given at construction, so both buttons start enabled or
            // disabled to match the poller.
            RefreshState(onlineState);
        }

        public override void Detach()
        {
            // The click handlers are removed before base.Detach clears the fields.
            attachTopBtn.Click -= new Office._CommandBarButtonEvents_ClickEventHandler(attachButton_Click);
            attachCmdBtn.Click -= new Office._CommandBarButtonEvents_ClickEventHandler(attachButton_Click);
            base.Detach();
        }

        public override void RefreshState(bool newState)
        {
            onlineState = newState;
            attachTopBtn.Enabled = newState;
            ControlUtil.Refresh(attachTopBtn);
            attachCmdBtn.Enabled = newState;
            ControlUtil.Refresh(attachCmdBtn);
        }

        void attachButton_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Only handle event if this Inspector is active.
            if (!inspector.IsActive())
                return;

            // A failed attach is logged and shown in a message box instead of propagating into
            // Outlook's click handling.
            try
            {
                controller.Attach(item);                
            }
            catch (Exception e)
            {
                Workplace.Base.Util.LogUtil.Error(e);
                MessageBox.Show("Attach operation failed.\n\n" + e.ToString());
            }
        }
    }
}
