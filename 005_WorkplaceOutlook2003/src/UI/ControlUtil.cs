/*
 * Static helpers for Office command bar controls: forcing a control to be laid out again, finding
 * a control by tag, and generating unique button tags.
 */
using System;
using Microsoft.Office.Core;

namespace Workplace.Outlook_2003.UI
{
	public class ControlUtil
	{

		private static int btnCounter = 0;

		public static void Refresh(CommandBarControl Control)
		{
			Control.Width = Control.Width + 1;
			Control.Width = Control.Width - 1;
		}

		public static CommandBarControl GetControlByTag(CommandBarControls Controls, string Tag)
		{
			foreach (CommandBarControl currControl in Controls)
			{
				if (Tag.Equals(currControl.Tag))
				{
					return currControl;
				}
			}
			return null;
		}

		public static string CreateBtnTag(string baseId)
		{
			// The static counter makes tags unique within the process, for example "WP_Send__0"
			// and then "WP_Send__1" for baseId "Send".
			return "WP_" + baseId + "__" + (btnCounter++);
		}

	}
}
