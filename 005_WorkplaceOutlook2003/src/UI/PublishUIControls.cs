/*
 * Adds three "Publish to Workplace" buttons to Office command bars and routes all of them to
 * publishButton_Click. Attach creates the menu and toolbar buttons at once, but only prepares the
 * tag for the context-menu button and subscribes to the command bars' OnUpdate event.
 * _cmdBars_OnUpdate then finds Outlook's context menu, adds the button when it is missing and
 * enables it from the online state and the current selection. Detach undoes Attach and needs
 * cmdBars set, so it must run after Attach.
 */
using System;
using Office = Microsoft.Office.Core;

namespace Workplace.Outlook_2003.UI
{
    /// <summary>
    /// The publish buttons: one in the Workplace menu, one on the Workplace toolbar and one in
    /// Outlook's context menu while it shows.
    /// </summary>
    partial class PublishUI
    {
        /// <summary>
        /// Suffixes passed to ControlUtil.CreateBtnTag, one per place a button lives, so each
        /// button carries its own tag.
        /// </summary>
        const string PUBLISH_TAG_TOP = "PublishTop";
        const string PUBLISH_TAG_CMD = "PublishCmd";
        const string PUBLISH_TAG_CM = "PublishCm";
        /// <summary>
        /// Compared exactly with each command bar's Name to pick out the context menu.
        /// </summary>
        const string CONTEXT_MENU_NAME = "Context Menu";

        /// <summary>
        /// Full tag of the context-menu button, built once in Attach so _cmdBars_OnUpdate can look
        /// the button up on every update.
        /// </summary>
        string publishCmTag;

        public void Attach()
        {
            // cmdBars must be set before the OnUpdate subscription below and before Detach uses
            // it.
            cmdBars = uiControls.getCommandBars();

            publishTopButton = (Office.CommandBarButton) uiControls.GetRegularMenuControls().Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            publishTopButton.Tag = ControlUtil.CreateBtnTag(PUBLISH_TAG_TOP);
            publishTopButton.Caption = "&Publish to Workplace";
            publishTopButton.Click += new Office._CommandBarButtonEvents_ClickEventHandler(publishButton_Click);

            publishCmdButton = (Office.CommandBarButton) uiControls.GetToolBarControls().Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            publishCmdButton.Tag = ControlUtil.CreateBtnTag(PUBLISH_TAG_CMD);
            publishCmdButton.Caption = "Publish";
            publishCmdButton.Click += new Office._CommandBarButtonEvents_ClickEventHandler(publishButton_Click);

            publishCmTag = ControlUtil.CreateBtnTag(PUBLISH_TAG_CM);
            // The context-menu button is not created here; the update handler adds it when Outlook
            // shows the menu.
            cmdBars.OnUpdate += new Office._CommandBarsEvents_OnUpdateEventHandler(cmdBars_OnUpdate);

            // Applies the current onlineState to the buttons that were just created.
            RefreshState(onlineState);
        }

        public void Detach()
        {
            cmdBars.OnUpdate -= new Office._CommandBarsEvents_OnUpdateEventHandler(cmdBars_OnUpdate);
            // publishCmButton stays null if the context menu never appeared, so the null check
            // skips it.
            foreach (Office.CommandBarButton button in new Office.CommandBarButton[] { publishTopButton, publishCmdButton, publishCmButton })
            {
                if (button != null)
                {
                    button.Click -= new Office._CommandBarButtonEvents_ClickEventHandler(publishButton_Click);
                    button.Delete(false);
                }
            }
            // Clearing the fields lets a later Attach build everything anew.
            publishTopButton = null;
            publishCmdButton = null;
            publishCmButton = null;
            cmCmdBar = null;
            cmdBars = null;
        }

        /// <summary>
        /// Outlook builds the "Context Menu" bar anew each time it shows it, so the button is
        /// looked up by its tag and added when missing.
        /// </summary>
        private void _cmdBars_OnUpdate()
        {
            // Reset first so a bar from an earlier showing is never reused; if several bars share
            // the name, the last one in the loop wins.
            cmCmdBar = null;
            foreach (Office.CommandBar currCmdBar in cmdBars)
            {
                if (CONTEXT_MENU_NAME.Equals(currCmdBar.Name))
                {
                    cmCmdBar = currCmdBar;
                }
            }
            // No context menu is showing, so there is nothing to update.
            if (cmCmdBar == null)
            {
                return;
            }
            // A null result means this showing of the bar does not yet contain the button.
            publishCmButton = (Office.CommandBarButton) ControlUtil.GetControlByTag(cmCmdBar.Controls, publishCmTag);
            if (publishCmButton == null)
            {
                publishCmButton = (Office.CommandBarButton) cmCmdBar.Controls.Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
                publishCmButton.Tag = publishCmTag;
                publishCmButton.Caption = "&Publish to Workplace";
                publishCmButton.Click += new Office._CommandBarButtonEvents_ClickEventHandler(publishButton_Click);
            }
            // The button is enabled only when the add-in is online and controller.HasOnlyMails()
            // returns true.
            publishCmButton.Enabled = onlineState && controller.HasOnlyMails();
            ControlUtil.Refresh(publishCmButton);
        }
    }
}
