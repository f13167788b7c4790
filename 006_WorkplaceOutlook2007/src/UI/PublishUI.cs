/*
 * Owns one window's two publish buttons, one in the Workplace menu and one on the Workplace
 * toolbar, both routed to the same controller. A button is enabled only while the stored online
 * state is true and the controller reports a selection of mails only. Refresh checks again with
 * the stored state, and RefreshState checks with a new one. Attach must come before any refresh,
 * since refreshing sets both buttons.
 */
using System;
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

        public PublishUI(PublishController Controller, UIControls UIControls, bool OnlineState)
        {
            this.controller = Controller;
            this.onlineState = OnlineState;

            this.uiControls = UIControls;
        }       

        /// <summary>
        /// Puts one publish button into the Workplace menu and one onto the Workplace toolbar, each
        /// with a tag of its own, and sets their state.
        /// </summary>
        public void Attach()
        {
            // The final true adds the button as temporary, so Office does not keep it past the
            // session.
            publishTopButton = (CommandBarButton)uiControls.GetRegularMenuControls().Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            publishTopButton.Tag = ControlUtil.CreateBtnTag("PublishTop");
            publishTopButton.Caption = "&Publish to Workplace";
            publishTopButton.Click += new _CommandBarButtonEvents_ClickEventHandler(publishButton_Click);

            publishCmdButton = (CommandBarButton)uiControls.GetToolBarControls().Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            publishCmdButton.Tag = ControlUtil.CreateBtnTag("PublishCmd");
            publishCmdButton.Caption = "Publish";
            publishCmdButton.Click += new _CommandBarButtonEvents_ClickEventHandler(publishButton_Click);

            Refresh();
        }

        public void Detach()
        {
            publishTopButton.Click -= new _CommandBarButtonEvents_ClickEventHandler(publishButton_Click);
            // Delete(false) removes the button for good, not only for this session.
            publishTopButton.Delete(false);

            publishCmdButton.Click -= new _CommandBarButtonEvents_ClickEventHandler(publishButton_Click);
            publishCmdButton.Delete(false);
        }

        private void publishButton_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Both buttons share this handler, so either one publishes whatever the controller
            // currently selects.
            controller.Publish();
        }

        public void Refresh()
        {
            RefreshState(onlineState);
        }

        public void RefreshState(bool newState)
        {
            // Stored before the check so a later Refresh reuses it.
            this.onlineState = newState;

            // When offline the && short-circuits and HasOnlyMails is not called.
            bool RelevantState = newState && controller.HasOnlyMails();

            publishTopButton.Enabled = RelevantState;
            ControlUtil.Refresh(publishTopButton);

            publishCmdButton.Enabled = RelevantState;
            ControlUtil.Refresh(publishCmdButton);
        }
    }
}
