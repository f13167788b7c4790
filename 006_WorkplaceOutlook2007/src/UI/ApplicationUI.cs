/*
 * Adds the Publish commands to Outlook. The constructor subscribes to the item context menu event,
 * and each menu display adds a Publish button whose click publishes the explorer's selection.
 * RequestService gives Outlook a ribbon that is built on the first request. RefreshState pushes
 * online/offline changes to both the ribbon and the last context-menu button.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Workplace.Outlook_2007.Controller;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;
using Microsoft.Office.Core;
using Workplace.Outlook_2007.Util;

namespace Workplace.Outlook_2007.UI
{
    class ApplicationUI
    {
        private Application application;
        /// <summary>
        /// Read when a context-menu button is enabled and when the ribbon is first created, and
        /// updated by RefreshState.
        /// </summary>
        private bool onlineState;
        private RibbonUI ribbon;

        // Classic UI controls
        private CommandBarButton publishCmButton;

        public ApplicationUI(Application Application, bool OnlineState)
        {
            application = Application;
            onlineState = OnlineState;

            ((ApplicationEvents_11_Event)application).ItemContextMenuDisplay += new ApplicationEvents_11_ItemContextMenuDisplayEventHandler(application_ItemContextMenuDisplay);
        }

        /// <summary>
        /// Outlook builds the item context menu anew each time it shows it, so the button is added
        /// each time, enabled while online with only mails selected.
        /// </summary>
        private void application_ItemContextMenuDisplay(CommandBar CommandBar, Selection Selection)
        {
            // The last argument marks the button as temporary. The field keeps only the most
            // recently added button.
            publishCmButton = (CommandBarButton)CommandBar.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            publishCmButton.Tag = ControlUtil.CreateBtnTag("PublishCm");
            publishCmButton.Caption = "&Publish to Workplace";
            publishCmButton.Enabled = onlineState && SelectionUtil.HasOnlyMails(Selection);
            publishCmButton.Click += new _CommandBarButtonEvents_ClickEventHandler(publishCmButton_Click);
        }

        /// <summary>
        /// Publishes the current selection of the active explorer, not the Selection passed when
        /// the menu was shown.
        /// </summary>
        private void publishCmButton_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            // Create controller
            ExplorerPublishController controller = new ExplorerPublishController(new ExplorerWrapper(application.ActiveExplorer()));

            // Publish selection
            controller.Publish();
        }

        #region IRibbonExtensibility Members

        public object RequestService(Guid serviceGuid)
        {
            // Ribbon user interface
            if (serviceGuid == typeof(IRibbonExtensibility).GUID)
            {
                if (ribbon == null)
                {
                    // Created only on the first ribbon request, and later requests return the same
                    // instance, so later state changes reach it only through RefreshState.
                    ribbon = new RibbonUI(new RibbonPublishController(application), new RibbonAttachController(application), onlineState);
                }

                return ribbon;
            }

            return null;
        }

        #endregion

        public void RefreshState(bool newState)
        {
            onlineState = newState;

            // Update buttonUI?
            if (ribbon != null)
            {
                ribbon.RefreshState(newState);
            }

            // Update classic UI?
            // publishCmButton could be null when application moved to offline on startup
            if (publishCmButton != null)
            {
                // Only the most recently displayed button is updated, and it is enabled directly
                // from newState.
                publishCmButton.Enabled = newState;
                ControlUtil.Refresh(publishCmButton);
            }
        }
    }
}
