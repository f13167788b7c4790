using System;
using Microsoft.Office.Core;
using Workplace.Base.Util;

namespace Workplace.Outlook_2007.UI
{
    /// <summary>
    /// Manage all Workplace specific controls on Outlook inspector.
    /// </summary>
    public class UIControls
    {
        #region Constantes

        // Help menu control
        private const int HELP_CONTROL_ID = 30010;

        // Default Outlook menu bar
        private const String MENU_BAR_NAME = "Menu Bar";

        // Workplace menu tag
        private const String WP_MENU_BAR_TAG = "WP_Menu";

        // Workplace command bar
        private const String WP_COMMAND_BAR_NAME = "Workplace";

        #endregion

        // True to use shared controls
        private bool sharedControls;

        // Command bars
        private CommandBars cmdBars;

        // Menu, created if needed
        private CommandBarPopup wpMenuBar;

        // Toolbar, created if needed
        private CommandBar wpCmdBar;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="SharedControls">True to use shared usercontrols</param>
        public UIControls(bool SharedControls)
        {
            // When true, an existing Workplace menu or toolbar is reused; when false it is deleted
            // and built again.
            sharedControls = SharedControls;
        }

        #region Public methods

        /// <summary>
        /// Attach usercontrols.
        /// Do not add Workplace specific usercontrols if not menu or toolbar.
        /// </summary>
        /// <param name="CmdBars">Command bars</param>
        /// <param name="RegularMenu">True to attach standard menu bar</param>
        /// <param name="ToolBar">True to attach Workplace toolbar</param>
        public void Attach(CommandBars CmdBars, bool RegularMenu, bool ToolBar)
        {
            // Debug
            if (LogUtil.IsDebugEnabled())
            {
                // The log output shows which combination of menu and toolbar was asked for.
                LogUtil.Debug("Attach UIControls [RegularMenu=" + RegularMenu + ", ToolBar=" + ToolBar + ", sharedControls=" + sharedControls + "]");
            }

            // Keep command bars
            cmdBars = CmdBars;

            // Parse controls
            foreach (CommandBar cmdBar in cmdBars)
            {
                // Toolbar exists and has same name?
                if (ToolBar && WP_COMMAND_BAR_NAME.Equals(cmdBar.Name))
                {
                    // Keep command bar if shared controls
                    if (sharedControls)
                    {
                        // Reused, so the toolbar creation step further down is skipped.
                        wpCmdBar = cmdBar;
                    }
                    else
                    {
                        // A leftover toolbar is removed so that a new one can be created cleanly
                        // below.
                        cmdBar.Delete();
                    }
                }
                else if (RegularMenu && MENU_BAR_NAME.Equals(cmdBar.Name))
                {
                    // Locate insert position
                    int index = cmdBar.Controls.Count;

                    // For each control
                    foreach (CommandBarControl control in cmdBar.Controls)
                    {
                        // Menu exists with same tag?
                        if (WP_MENU_BAR_TAG.Equals(control.Tag))
                        {
                            // Keep menubar if shared controls
                            if (sharedControls)
                            {
                                // Reusing this menu prevents the null check below from adding a
                                // second one.
                                wpMenuBar = (CommandBarPopup)control;
                            }
                            else
                            {
                                // Removed without shared controls; wpMenuBar is still null
                                // afterwards, so a fresh menu is added below.
                                control.Delete(false);
                            }
                        }

                        // Help control seen before
                        else if (HELP_CONTROL_ID.Equals(control.Id))
                        {
                            // New insert position is just before it
                            index = control.Index;
                        }
                    }

                    // Add specific menu?
                    if (wpMenuBar == null)
                    {
                        // Debug
                        if (LogUtil.IsDebugEnabled())
                        {
                            LogUtil.Debug("Create menu bar");
                        }

                        // Temporary is false, so the menu stays in the bar after the session ends
                        // and is found by its tag next time.
                        wpMenuBar = cmdBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, index, false) as CommandBarPopup;

                        // Mark to identify
                        wpMenuBar.Tag = WP_MENU_BAR_TAG;

                        // Set menu text
                        wpMenuBar.Caption = "&Workplace";
                    }
                }
            }

            // Add specific toolbar?
            if (ToolBar && wpCmdBar == null)
            {
                // Debug
                if (LogUtil.IsDebugEnabled())
                {
                    LogUtil.Debug("Create toolbar");
                }

                // Also not temporary, matching the menu, and made visible at once since new bars
                // start hidden.
                wpCmdBar = cmdBars.Add(WP_COMMAND_BAR_NAME, MsoBarPosition.msoBarTop, Type.Missing, false);
                wpCmdBar.Visible = true;
            }

            // Debug
            if (LogUtil.IsDebugEnabled())
            {
                LogUtil.Debug("Attached UIControls");
            }
        }

        /// <summary>
        /// Detach user interfaces from Outlook.
        /// </summary>
        public void Detach()
        {
            // Debug
            if (LogUtil.IsDebugEnabled())
            {
                LogUtil.Debug("Detach UIControls");
            }

            // Only drops the references; the controls stay in Outlook, unlike RemoveControls.
            wpCmdBar = null;
            wpMenuBar = null;
            cmdBars = null;

            // Debug
            if (LogUtil.IsDebugEnabled())
            {
                LogUtil.Debug("Detached UIControls");
            }
        }

        /// <summary>
        /// Remove user interfaces from Outlook.
        /// </summary>
        /// <param name="CmdBars">Command bars</param>
        public void RemoveControls(CommandBars CmdBars)
        {
            // Lets callers remove controls from bars this instance never attached to, for example
            // during cleanup.
            cmdBars = CmdBars;
            RemoveControls();
        }

        /// <summary>
        /// Remove user interfaces from Outlook.
        /// </summary>
        public void RemoveControls()
        {
            // Debug
            if (LogUtil.IsDebugEnabled())
            {
                LogUtil.Debug("Remove UIControls");
            }

            // For each command bar
            foreach (CommandBar cmdBar in cmdBars)
            {
                // Specific menu bar?
                if (MENU_BAR_NAME.Equals(cmdBar.Name))
                {
                    // For each control
                    foreach (CommandBarControl ctrl in cmdBar.Controls)
                    {
                        // Is it Workplace menu?
                        if (WP_MENU_BAR_TAG.Equals(ctrl.Tag))
                        {
                            // Remove it
                            ctrl.Delete(false);
                        }
                    }
                }

                // Specific toolbar?
                else if (WP_COMMAND_BAR_NAME.Equals(cmdBar.Name))
                {
                    // Remove it
                    cmdBar.Delete();
                }
            }

            // Cleared so the getters below cannot hand back controls that were deleted.
            wpCmdBar = null;
            wpMenuBar = null;
            cmdBars = null;

            // Debug
            if (LogUtil.IsDebugEnabled())
            {
                LogUtil.Debug("Removed UIControls");
            }
        }

        /// <summary>
        /// Return regular menu controls.
        /// </summary>
        /// <returns>Controls</returns>
        public CommandBarControls GetRegularMenuControls()
        {
            // Throws if no menu was attached; callers must have called Attach with RegularMenu set
            // first.
            return wpMenuBar.Controls;
        }

        /// <summary>
        /// Return toolbar controls.
        /// </summary>
        /// <returns>Controls</returns>
        public CommandBarControls GetToolBarControls()
        {
            // Throws if Attach was not called with ToolBar set.
            return wpCmdBar.Controls;
        }

        public CommandBars getCommandBars()
        {
            return cmdBars;
        }

        #endregion
    }
}
