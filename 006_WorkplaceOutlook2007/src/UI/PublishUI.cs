using Microsoft.Office.Core;
using Workplace.Base.Controller;

namespace Workplace.Outlook_2007.UI
{
    class PublishUI
    {
        private PublishController controller;

        private bool onlineState;

        private UIControls uiControls;

        private CommandBarButton publishCmdButton;
        private CommandBarButton publishTopButton;

        /// <summary>
        /// The given online state is only stored; buttons are not updated until Refresh or
        /// RefreshState runs.
        /// </summary>
        public PublishUI(PublishController Controller, UIControls UIControls, bool OnlineState)
        {
            this.controller = Controller;
            this.onlineState = OnlineState;

            this.uiControls = UIControls;
        }       

        private void publishButton_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            controller.Publish();
        }

        public void Refresh()
        {
            RefreshState(onlineState);
        }

        /// <summary>
        /// The state is remembered so that Refresh can reuse it when the selection changes. Buttons
        /// are enabled only while online and every selected item is a mail.
        /// </summary>
        public void RefreshState(bool newState)
        {
            this.onlineState = newState;

            bool RelevantState = newState && controller.HasOnlyMails();

            publishTopButton.Enabled = RelevantState;
            ControlUtil.Refresh(publishTopButton);

            publishCmdButton.Enabled = RelevantState;
            ControlUtil.Refresh(publishCmdButton);
        }
    }
}
