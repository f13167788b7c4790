/*
 * Builds the Workplace menu and toolbar for one explorer window and keeps its publish buttons up
 * to date. Attach installs the controls through UIControls and PublishUI, then subscribes to
 * selection and folder changes; each change makes PublishUI re-check the buttons. RefreshState
 * passes the poller's online state through. Detach removes the subscriptions before removing the
 * controls. ThisAddIn creates one per explorer, attaching it right away for windows open at
 * startup, or on the first activation for new ones.
 */
using Workplace.Base.Controller;
using Workplace.Outlook_2003.Controller;
using Workplace.Outlook_2003.Util;
using Outlook=Microsoft.Office.Interop.Outlook;
using Office=Microsoft.Office.Core;

namespace Workplace.Outlook_2003.UI
{
    class ExplorerUI
    {
        ExplorerWrapper explorer;
        PublishUI publishUI;
        UIControls uiControls;

        public ExplorerUI(ExplorerWrapper Explorer, PublishController Controller, bool OnlineState)
        {
            explorer = Explorer;
            // Passes false for the shared-controls flag, which InspectorUI sets from IsWordMail
            // instead.
            uiControls = new UIControls(false);
            this.publishUI = new PublishUI(Controller, uiControls, OnlineState);
            if (Workplace.Base.Util.LogUtil.IsDebugEnabled())
                Workplace.Base.Util.LogUtil.Debug("Created ExplorerUI");
        }

        public static bool Accepts(Outlook.Explorer Explorer)
        {
            // Accepts every explorer, so ThisAddIn wraps and wires each one.
            return true;
        }


        /// <summary>
        /// The Workplace menu and toolbar go into the explorer's command bars, the publish buttons
        /// into them, and selection and folder changes refresh the buttons.
        /// </summary>
        public void Attach()
        {
            if (Workplace.Base.Util.LogUtil.IsDebugEnabled())
                Workplace.Base.Util.LogUtil.Debug("Attach ExplorerUI");
            uiControls.Attach(explorer.Wrapped.CommandBars, true, true);
            publishUI.Attach();
            // SelectionChange and FolderSwitch are reached through this events interface, hence
            // the cast.
            Outlook.ExplorerEvents_10_Event events = (Outlook.ExplorerEvents_10_Event) explorer.Wrapped;
            events.SelectionChange += new Outlook.ExplorerEvents_10_SelectionChangeEventHandler(explorer_SelectionChange);
            events.FolderSwitch += new Outlook.ExplorerEvents_10_FolderSwitchEventHandler(explorer_FolderSwitch);
        }

        public void Detach()
        {
            if (Workplace.Base.Util.LogUtil.IsDebugEnabled())
                Workplace.Base.Util.LogUtil.Debug("Detach ExplorerUI");
            Outlook.ExplorerEvents_10_Event events = (Outlook.ExplorerEvents_10_Event) explorer.Wrapped;
            // Removing with a fresh delegate works because delegates to the same method on the
            // same object compare equal.
            events.SelectionChange -= new Outlook.ExplorerEvents_10_SelectionChangeEventHandler(explorer_SelectionChange);
            events.FolderSwitch -= new Outlook.ExplorerEvents_10_FolderSwitchEventHandler(explorer_FolderSwitch);
            publishUI.Detach();
            uiControls.RemoveControls();
        }

        public void RefreshState(bool newState)
        {
            publishUI.RefreshState(newState);
        }

        /// <summary>
        /// A selection change re-checks the buttons using the last online state stored in
        /// PublishUI.
        /// </summary>
        private void explorer_SelectionChange()
        {
            if (Workplace.Base.Util.LogUtil.IsDebugEnabled())
                Workplace.Base.Util.LogUtil.Debug("ExplorerUI.SelectionChange");
            publishUI.Refresh();
        }

        private void explorer_FolderSwitch()
        {
            if (Workplace.Base.Util.LogUtil.IsDebugEnabled())
                Workplace.Base.Util.LogUtil.Debug("ExplorerUI.FolderSwitch");
            publishUI.Refresh();
        }
    }
}
