using System;
using Workplace.Outlook_2007.Util;
using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Controller;
using Exception = System.Exception;

namespace Workplace.Outlook_2007.UI
{
    /// <summary>
    /// Classic user interface factory.
    /// </summary>
    public class InspectorUIFactory
    {
        /// <summary>
        /// Check inspector.
        /// </summary>
        /// <param name="Inspector">Inspector</param>
        /// <returns>True if inspector accepted</returns>
        public static bool Accepts(Inspector Inspector)
        {
            // Only mail inspectors get an interface; appointments, contacts and other item types
            // are turned away here.
            return Inspector.CurrentItem is MailItem;
        }

        /// <summary>
        /// Create user interface.
        /// </summary>
        /// <param name="Inspector">Related inspector</param>
        /// <param name="OnlineState">The current state</param>
        /// <returns>The corresponding interface method or null if no active method</returns>
        /// <exception cref="Exception">if interface cannot be instanciated</exception>
        public static InspectorUI Create(InspectorWrapper Inspector, bool OnlineState)
        {
            // Method accepted?
            if (!Accepts(Inspector.Wrapped))
            {
                // No user interface
                return null;
            }

            // Safe cast because Accepts has just checked the type.
            MailItem item = (MailItem)Inspector.Wrapped.CurrentItem;

            // "New mail" message?
            // EntryID can be used to check new message, but work on all inspectors provide by SetupInspectors event
            // (whereas MailItem Open event do not). EntryID is null only for "new mail" message (for not existing reason)
            if ((item.EntryID != null) && item.Sent)
            {
                // Do not ignore message that are created with our outlook addin initialize
                return new DefaultInspectorUI(Inspector, OnlineState);
            }
            else
            {
                // Drafts, replies and new mails get the compose interface, which can add
                // attachments to the message.
                return new ComposeInspectorUI(Inspector, new AttachController<MailItem>(), OnlineState);
            }
        }
    }
}
