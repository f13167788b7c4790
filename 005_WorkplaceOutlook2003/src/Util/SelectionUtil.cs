/*
 * Reports whether an Outlook selection holds at least one item and every item is a MailItem; a
 * null or empty selection, or any non-mail item, yields false.
 */
using Microsoft.Office.Interop.Outlook;

namespace Workplace.Outlook_2003.Util
{

	internal class SelectionUtil
	{

		public static bool HasOnlyMails(Selection selection)
		{
			if (selection == null || selection.Count == 0)
			{
				return false;
			}
			foreach (object currObj in selection)
			{
                if (!(currObj is MailItem))
                {
                    return false;
                }
			}
			return true;
		}

	}
}
