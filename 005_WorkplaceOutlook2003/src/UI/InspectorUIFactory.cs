/*
 * Chooses the inspector UI for a window: only inspectors showing a MailItem are accepted, and
 * Create returns null for any other.
 */
using Workplace.Base.Controller;
using Workplace.Outlook_2003.Controller;
using Workplace.Outlook_2003.Util;
using Outlook=Microsoft.Office.Interop.Outlook;

namespace Workplace.Outlook_2003.UI
{
    public class InspectorUIFactory
    {
        public static bool Accepts(Outlook.Inspector Inspector)
        {
            return Inspector.CurrentItem is Outlook.MailItem;
        }

        public static InspectorUI Create(InspectorWrapper Inspector, bool OnlineState)
        {
            if (!Accepts(Inspector.Wrapped))
                return null;
            
            Outlook.MailItem item = (Outlook.MailItem) Inspector.Wrapped.CurrentItem;
            // A mail that has no EntryID or isn't sent gets the compose UI with Insert buttons; a
            // sent mail with an EntryID gets the default UI with a publish controller.
            if (item.EntryID == null || !item.Sent)
                return new ComposeInspectorUI(Inspector, new AttachController<Outlook.MailItem>(), OnlineState);
            else
                return new DefaultInspectorUI(Inspector, new InspectorPublishController(Inspector), OnlineState);
        }
    }
}
