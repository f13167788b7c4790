/*
 * Returns true only for a non-empty selection in which every item is a MailItem; a null or empty
 * selection gives false.
 */
using System;
using Microsoft.Office.Interop.Outlook;

namespace Workplace.Outlook_2007.Util
{
    class SelectionUtil
    {
        public static bool HasOnlyMails(Selection selection)
        {
            if (selection == null || selection.Count == 0)
                return false;

            foreach (Object o in selection)
            {
                if (!(o is MailItem))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
