/*
 * Finds or creates a Workplace popup on the Outlook "Menu Bar" and a "Workplace" toolbar, and
 * later hides, forgets or deletes them. With shared controls, Attach reuses any existing tagged
 * popup and named toolbar. Otherwise, Attach deletes the existing ones and creates new ones.
 * Attach must run before GetRegularMenuControls or GetToolBarControls, because both dereference
 * the stored bars. Detach only drops references, while RemoveControls deletes the bars from
 * Office.
 */
using System;
using System.Reflection;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Workplace.Base;
using Workplace.Base.Controller;
using Workplace.Outlook_2003.Util;
using Workplace.Base.Util;
using Workplace.Outlook_2003.Controller;

namespace Workplace.Outlook_2003.UI
{
	public class UIControls
	{

		/// <summary>
		/// Id compared with each menu-bar control; the index of the matching control becomes the
		/// position where the Workplace popup is inserted.
		/// </summary>
		private const int HELP_CONTROL_ID = 30010;
		private const string MENU_BAR_NAME = "Menu Bar";
		private const string WP_MENU_BAR_TAG = "WP_Menu";
		private const string WP_COMMAND_BAR_NAME = "Workplace";
		/// <summary>
		/// Tag of a menu that ResetControls hides when shared controls are active.
		/// </summary>
		private const string WORD_MENU_TAG = "Workplace_WORD";

		/// <summary>
		/// Internal states
		/// </summary>
		private CommandBars cmdBars;
		private CommandBarPopup wpMenuBar;
		private CommandBar wpCmdBar;
		/// <summary>
		/// When true, bars already present are reused instead of being deleted and recreated.
		/// </summary>
		private bool sharedControls;

		public UIControls(bool SharedControls)
		{
			sharedControls = SharedControls;
		}

		public void Attach(CommandBars CmdBars, bool RegularMenu, bool ToolBar)
		{
			if (LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Attach UIControls [RegularMenu=" + RegularMenu + ", ToolBar=" + ToolBar + ", sharedControls=" + sharedControls + "]");
			}
			cmdBars = CmdBars;
			foreach (CommandBar currCmdBar in cmdBars)
			{
				if (ToolBar && WP_COMMAND_BAR_NAME.Equals(currCmdBar.Name))
				{
					if (sharedControls)
					{
						wpCmdBar = currCmdBar;
					}
					else
					{
						currCmdBar.Delete();
					}
				}
				else if (RegularMenu && MENU_BAR_NAME.Equals(currCmdBar.Name))
				{
					// Defaults to appending after the last control. For example, with 7 controls
					// and the matching Id found at index 5, the popup is inserted at 5, which
					// moves that control to 6.
					int workplaceIndex = currCmdBar.Controls.Count + 1;

					foreach (CommandBarControl currControl in currCmdBar.Controls)
					{
						if (WP_MENU_BAR_TAG.Equals(currControl.Tag))
						{
							if (sharedControls)
							{
								wpMenuBar = (CommandBarPopup) currControl;
							}
							else
							{
								currControl.Delete(false);
							}
						}
						else if (HELP_CONTROL_ID.Equals(currControl.Id))
						{
							workplaceIndex = currControl.Index;
						}
					}
					// Still null when controls are not shared, or when no tagged popup was found,
					// so a new popup is created.
					if (wpMenuBar == null)
					{
						if (LogUtil.IsDebugEnabled())
						{
							LogUtil.Debug("Create menu bar");
						}

						// The tag lets later Attach, RemoveControls and ResetControls calls find
						// this popup again.
						wpMenuBar = (CommandBarPopup)currCmdBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, workplaceIndex, false);
						wpMenuBar.Tag = WP_MENU_BAR_TAG;
						wpMenuBar.Caption = "&Workplace";
					}
				}
			}
			// Also reached when no toolbar named Workplace existed or when the loop just deleted
			// it.
			if (ToolBar && wpCmdBar == null)
			{
				if (LogUtil.IsDebugEnabled())
				{
					LogUtil.Debug("Create toolbar");
				}

				wpCmdBar = cmdBars.Add(WP_COMMAND_BAR_NAME, MsoBarPosition.msoBarTop, Type.Missing, false);
				wpCmdBar.Visible = true;
			}
			if (LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Attached UIControls");
			}
		}

		public void Detach()
		{
			if (LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Detach UIControls");
			}
			// Only references are dropped; the Office bars stay in place so a later shared Attach
			// can reuse them.
			wpCmdBar = null;
			wpMenuBar = null;
			cmdBars = null;
			if (LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Detached UIControls");
			}
		}

		public void RemoveControls(CommandBars CmdBars)
		{
			// Stores CmdBars so that removal works without a prior Attach.
			cmdBars = CmdBars;
			RemoveControls();
		}

		public void RemoveControls()
		{
			if (LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Remove UIControls");
			}
			// Requires cmdBars to be set by Attach or by the overload above.
			foreach (CommandBar currCmdBar in cmdBars)
			{
				if (MENU_BAR_NAME.Equals(currCmdBar.Name))
				{
					foreach (CommandBarControl currControl in currCmdBar.Controls)
					{
						if (WP_MENU_BAR_TAG.Equals(currControl.Tag))
						{
							currControl.Delete(false);
						}
					}
				}
				else if (WP_COMMAND_BAR_NAME.Equals(currCmdBar.Name))
				{
					currCmdBar.Delete();
				}
			}
			wpCmdBar = null;
			wpMenuBar = null;
			cmdBars = null;
			if (LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Removed UIControls");
			}
		}

		/// <summary>
		/// Valid only after Attach was called with RegularMenu true.
		/// </summary>
		public CommandBarControls GetRegularMenuControls()
		{
			return wpMenuBar.Controls;
		}

		/// <summary>
		/// Valid only after Attach was called with ToolBar true.
		/// </summary>
		public CommandBarControls GetToolBarControls()
		{
			return wpCmdBar.Controls;
		}

		public CommandBars getCommandBars()
		{
			return cmdBars;
		}

		/// <summary>
		/// Works on the passed bars rather than the stored ones. It shows the Workplace popup and
		/// toolbar and hides the menu tagged with WORD_MENU_TAG.
		/// </summary>
		public void ResetControls(CommandBars CmdBars)
		{
			// nothing to do unless shared controls are activated
			if (!sharedControls)
			{
				return;
			}
			foreach (CommandBar currCmdBar in CmdBars)
			{
				if (MENU_BAR_NAME.Equals(currCmdBar.Name))
				{
					foreach (CommandBarControl currControl in currCmdBar.Controls)
					{
						if (WORD_MENU_TAG.Equals(currControl.Tag))
						{
							currControl.Visible = false;
						}
						else if (WP_MENU_BAR_TAG.Equals(currControl.Tag))
						{
							currControl.Visible = true;
						}
					}
				}
				else if (WP_COMMAND_BAR_NAME.Equals(currCmdBar.Name))
				{
					currCmdBar.Visible = true;
				}
			}
		}
	}
}
