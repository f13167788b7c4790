using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Controller;
using Workplace.Base.UI;
using Workplace.Base.Util;
using Workplace.Outlook_2007.Util;

namespace Workplace.Outlook_2007.UI
{
    /// <summary>
    /// Explorer-window UI: keeps the publish buttons in step with the selection, the current folder
    /// and the assistant's online state.
    /// </summary>
    class ExplorerUI
    {
        private ExplorerWrapper explorer;
        private UIControls uiControls;
        private PublishUI publishUI;

        public ExplorerUI(ExplorerWrapper Explorer, PublishController Controller, bool OnlineState) {
            this.explorer = Explorer;

            this.uiControls = new UIControls(false);

            this.publishUI = new PublishUI(Controller, uiControls, OnlineState);

            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("Created ExplorerUI");
        }

        /// <summary>
        /// Every explorer is accepted; the parameter is not inspected.
        /// </summary>
        public static bool Accepts(Explorer Explorer)
        {
            return true;
        }

        public void RefreshState(bool newState)
        {
            publishUI.RefreshState(newState);
        }

        /// <summary>
        /// HasOnlyMails depends on both the selection and the folder, so a change to either
        /// re-evaluates the buttons.
        /// </summary>
        private void explorer_SelectionChange()
        {
            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("ExplorerUI.SelectionChange");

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
