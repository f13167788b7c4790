/*
 * Helpers for Office command bar controls: nudging a control after a change, finding a control by
 * tag, and making unique button tags.
 */
using System;
using Microsoft.Office.Core;

namespace Workplace.Outlook_2007.UI
{
    public class ControlUtil
    {
        private static int btnCounter = 0;

        public static void Refresh(CommandBarControl Control)
        {
            // Widening by one and narrowing back leaves the size as before; PublishUI calls this
            // right after changing Enabled.
            Control.Width = Control.Width + 1;
            Control.Width = Control.Width - 1;
        }

        public static CommandBarControl GetControlByTag(CommandBarControls Controls, String Tag)
        {
            foreach (CommandBarControl control in Controls)
            {
                if (Tag.Equals(control.Tag))
                    return control;
            }

            return null;
        }

        public static string CreateBtnTag(string baseId)
        {
            // The counter is shared across all base ids: "PublishTop" then "PublishCmd" give
            // "WP_PublishTop__0" and "WP_PublishCmd__1".
            return "WP_" + baseId + "__" + (btnCounter++);
        }
    }
}
