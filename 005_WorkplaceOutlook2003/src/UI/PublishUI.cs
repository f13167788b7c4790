using System;
using Workplace.Base.Util.Wrapper;
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;
using Workplace.Base.Controller;

namespace Workplace.Outlook_2003.UI
{
    partial class PublishUI
    {
        /// <summary>
        /// reference to controller that actually does the work
        /// </summary>
        PublishController controller;

        /// <summary>
        /// keeping track of application state
        /// </summary>
        bool onlineState;

        /// <summary>
        /// the utility that generates our controlls
        /// </summary>
        UIControls uiControls;

        Office.CommandBars cmdBars;
        Office.CommandBar cmCmdBar;

        Office.CommandBarButton publishCmdButton;
        Office.CommandBarButton publishTopButton;
        Office.CommandBarButton publishCmButton;

        /// <summary>
        /// creates a new <em>PublishUI</em>. Does not attach it to <see cref="cmdBars"/>.
        /// </summary>
        /// <param name="Controller"><see cref="Controller"/> for this <em>InspectorUi</em>. Expected to be always not <code>null</code></param>
        /// <param name="UIControls"> <em>UiControls</em> for this <em>InspectorUi</em>. Expected to be always not <code>null</code></param>
        /// <param name="OnlineState"> current online state. Pass <code>false</code> if unknown. state will be evaluted on first refresh</param>
        public PublishUI(PublishController Controller, UIControls UIControls, bool OnlineState)
        {
            controller = Controller;
            onlineState = OnlineState;
            uiControls = UIControls;
        }

        /// <summary>
        /// wraps <see cref="_cmdBars_OnUpdate"/> in a try block. probably not a really good idea... ;-)
        /// </summary>
        private void cmdBars_OnUpdate()
        {
            // Exceptions are only logged so an update callback never throws back into the host.
            try
            {
                _cmdBars_OnUpdate();
            }
            catch (Exception e)
            {
                if (Workplace.Base.Util.LogUtil.IsDebugEnabled())
                    Workplace.Base.Util.LogUtil.Debug("Exception during cmdBars_OnUpdate: " + e.ToString());
            }
        }

        /// <summary>
        /// use our controller to publish the currently selected mails.
        /// </summary>
        void publishButton_Click(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            controller.Publish();
        }

        public void Refresh()
        {
            // Re-evaluates the selection with the stored online state when no new state has
            // arrived.
            RefreshState(onlineState);
        }

        public void RefreshState(bool newState)
        {
            onlineState = newState;
            // Buttons are enabled only when the service is reachable and the selection holds only
            // mails.
            bool setActive = newState && controller.HasOnlyMails();
            
            publishTopButton.Enabled = setActive;
            ControlUtil.Refresh(publishTopButton);

            publishCmdButton.Enabled = setActive;
            ControlUtil.Refresh(publishCmdButton);

            // The context-menu button may not exist, so it is checked for null; the other two are
            // expected to exist.
            if (publishCmButton != null)
            {
                publishCmButton.Enabled = setActive;
                ControlUtil.Refresh(publishCmButton);
            }
        }
    }
}
