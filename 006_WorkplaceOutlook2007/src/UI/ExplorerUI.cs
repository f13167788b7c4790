/*
 * Gives one explorer window the Workplace menu, toolbar and publish buttons and keeps the buttons'
 * enabled state current. Attach adds the controls and subscribes to selection and folder changes,
 * and each of those changes makes PublishUI check the buttons again. Detach unsubscribes and
 * removes the buttons before the controls that hold them. Online state pushed by the poller goes
 * straight to PublishUI.
 */
using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Controller;
using Workplace.Base.UI;
using Workplace.Base.Util;
using Workplace.Outlook_2007.Util;

namespace Workplace.Outlook_2007.UI
{
    class ExplorerUI
    {
        private ExplorerWrapper explorer;
        private UIControls uiControls;
        private PublishUI publishUI;

        public ExplorerUI(ExplorerWrapper Explorer, PublishController Controller, bool OnlineState) {
            this.explorer = Explorer;

            // Shared with PublishUI, which adds its buttons to the menu and toolbar of this
            // object.
            this.uiControls = new UIControls(false);

            this.publishUI = new PublishUI(Controller, uiControls, OnlineState);

            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("Created ExplorerUI");
        }

        public static bool Accepts(Explorer Explorer)
        {
            // Every explorer is accepted.
            return true;
        }

        /// <summary>
        /// The Workplace menu and toolbar go into the explorer's command bars and the publish
        /// buttons into them.
        /// </summary>
        public void Attach()
        {
            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("Attach ExplorerUI");

            // Must run before publishUI.Attach, which adds its buttons to the menu and toolbar
            // created here.
            uiControls.Attach(explorer.Wrapped.CommandBars, true, true);
            publishUI.Attach();

            ((ExplorerEvents_10_Event)explorer.Wrapped).SelectionChange += new ExplorerEvents_10_SelectionChangeEventHandler(explorer_SelectionChange);
            ((ExplorerEvents_10_Event)explorer.Wrapped).FolderSwitch += new ExplorerEvents_10_FolderSwitchEventHandler(explorer_FolderSwitch);

            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("Attached ExplorerUI");
        }

        public void Detach()
        {
            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("Detach ExplorerUI");

            ((ExplorerEvents_10_Event)explorer.Wrapped).SelectionChange -= new ExplorerEvents_10_SelectionChangeEventHandler(explorer_SelectionChange);
            ((ExplorerEvents_10_Event)explorer.Wrapped).FolderSwitch -= new ExplorerEvents_10_FolderSwitchEventHandler(explorer_FolderSwitch);

            publishUI.Detach();
            // The buttons were deleted just before, so only the Workplace menu and toolbar remain
            // to remove.
            uiControls.RemoveControls();

            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("Detached ExplorerUI");
        }

        public void RefreshState(bool newState)
        {
            publishUI.RefreshState(newState);
        }

        private void explorer_SelectionChange()
        {
            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("ExplorerUI.SelectionChange");

            // A new selection or folder can change whether publishing is allowed.
            publishUI.Refresh();
        }

        private void explorer_FolderSwitch()
        {
            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("ExplorerUI.FolderSwitch");

            publishUI.Refresh();
        }
    }
}
