// Outlook's part of the example host: an Outlook on the stand-in with one explorer on the Inbox,
// the add-in loaded as VSTO loads it, and the commands mail, select, open, compose, close and
// context.
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OfficeHost
{
    /// <summary>
    /// Runs Outlook for the host loop: Start opens the Inbox explorer and loads the add-in for
    /// kind, ExecuteCommand adds the mail commands, and mails records every mail those commands
    /// create so that show, select and open can reach them by subject.
    /// </summary>
    public class OutlookHost : OfficeHost
    {
        /// <summary>
        /// Set once at construction; "outlook2003" and "outlook2007" choose the add-in in Start,
        /// and only "outlook2007" turns on the ribbon and ItemContextMenuDisplay.
        /// </summary>
        private string kind;
        /// <summary>
        /// Mails in the order they were received or composed; Find returns the first one with a
        /// given subject, so a later mail with the same subject cannot be selected or opened.
        /// </summary>
        private List<MailItem> mails = new List<MailItem>();

        public OutlookHost(string kind)
        {
            this.kind = kind;
        }

        /// <summary>The stand-in Outlook the add-in runs in.</summary>
        public Application Outlook
        {
            // Casts the base's Application field, so it is usable only after Start has assigned
            // it.
            get { return (Application)Application; }
        }

        public override void Start()
        {
            // The application must exist before the explorer opens, and the explorer must be
            // active before LoadVsto, because loading reads the active window's ribbon at once.
            Application = new Application();
            Outlook.Explorers.Add(Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox)).Activate();
            switch (kind)
            {
                case "outlook2003":
                    LoadVsto(typeof(Workplace.Outlook_2003.ThisAddIn));
                    break;
                case "outlook2007":
                    LoadVsto(typeof(Workplace.Outlook_2007.ThisAddIn));
                    break;
            }
        }

        /// <summary>Outlook closes its windows, then shuts the add-in down.</summary>
        public override void Quit()
        {
            // Every inspector and explorer is closed before ShutdownVsto, so the add-in shuts down
            // only after its windows are gone.
            foreach (Inspector inspector in Outlook.Inspectors)
            {
                inspector.Close();
            }
            foreach (Explorer explorer in Outlook.Explorers)
            {
                explorer.Close();
            }
            ShutdownVsto();
        }

        protected override CommandBars ActiveCommandBars
        {
            get
            {
                object window = Outlook.ActiveWindow();
                // An inspector is checked first; any window that is neither gives null, and the
                // base then shows and searches no command bars.
                return window is Inspector ? ((Inspector)window).CommandBars : window is Explorer ? ((Explorer)window).CommandBars : null;
            }
        }

        /// <summary>
        /// Outlook 2007 shows the read ribbon in the window of a received mail and the compose
        /// ribbon in that of a mail being written; its explorers have no ribbon.
        /// </summary>
        protected override string ActiveRibbonId
        {
            get
            {
                Inspector inspector = Outlook.ActiveWindow() as Inspector;
                // Outlook 2003 and explorer windows give null, so RibbonDocument returns null and
                // show and click work on command bars only.
                if (kind != "outlook2007" || inspector == null)
                {
                    return null;
                }
                // Example: an open mail whose Sent is true asks the add-in for
                // "Microsoft.Outlook.Mail.Read"; a draft asks for the compose descriptor.
                return ((MailItem)inspector.CurrentItem).Sent ? "Microsoft.Outlook.Mail.Read" : "Microsoft.Outlook.Mail.Compose";
            }
        }

        protected override void ShowItems()
        {
            object window = Outlook.ActiveWindow();
            // Any window that is not an inspector is cast to Explorer here, and the selection
            // count comes from the active explorer.
            Out.WriteLine(window is Inspector ? "window inspector \"" + ((MailItem)((Inspector)window).CurrentItem).Subject + "\""
                : "window explorer " + ((Explorer)window).CurrentFolder.Name + ", " + Outlook.ActiveExplorer().Selection.Count + " selected");
            foreach (MailItem mail in mails)
            {
                // A line reads like: mail "Hello" received saved flag="a\nb" attachment=x.txt(12).
                // Newlines in the flag are escaped so each mail stays on one output line.
                string text = "mail \"" + mail.Subject + "\"" + (mail.Sent ? " received" : " draft") + (mail.Saved ? " saved" : " unsaved");
                if (!String.IsNullOrEmpty(mail.FlagRequest))
                {
                    text += " flag=\"" + mail.FlagRequest.Replace("\n", "\\n") + "\"";
                }
                foreach (UserProperty property in mail.UserProperties)
                {
                    text += " " + property.Name + "=" + property.Value;
                }
                foreach (Attachment attachment in mail.Attachments)
                {
                    text += " attachment=" + attachment.FileName + "(" + attachment.Size + ")";
                }
                Out.WriteLine(text);
            }
        }

        protected override bool ExecuteCommand(string verb, string argument)
        {
            switch (verb)
            {
                case "mail":
                    // The new mail goes to the Inbox and is recorded, so later commands find it by
                    // the argument.
                    mails.Add(MailItem.Receive(Outlook, Outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox), argument, "Mail " + argument));
                    break;
                case "select":
                    List<object> selected = new List<object>();
                    // Example: "select A; B" selects mails A and B. An unknown subject is reported
                    // by Find and left out, so the selection can be empty.
                    foreach (string subject in argument.Split(';'))
                    {
                        MailItem mail = Find(subject.Trim());
                        if (mail != null)
                        {
                            selected.Add(mail);
                        }
                    }
                    // The explorer is activated before selecting, so a following context or show
                    // acts on it rather than on an open mail window.
                    Outlook.ActiveExplorer().Activate();
                    Outlook.ActiveExplorer().Select(selected);
                    break;
                case "open":
                    MailItem opened = Find(argument);
                    if (opened != null)
                    {
                        opened.Display();
                    }
                    break;
                case "compose":
                    // The draft is recorded before it is displayed, so show lists it and open or
                    // select find it by its subject.
                    MailItem composed = (MailItem)Outlook.CreateItem(OlItemType.olMailItem);
                    composed.Subject = argument;
                    mails.Add(composed);
                    composed.Display();
                    break;
                case "close":
                    // Only an active inspector can be closed; while the explorer is active, the
                    // command prints a message instead.
                    if (Outlook.ActiveWindow() is Inspector)
                    {
                        ((Inspector)Outlook.ActiveWindow()).Close();
                    }
                    else
                    {
                        Out.WriteLine("no open mail");
                    }
                    break;
                case "context":
                    ShowContextMenu();
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A right-click on the selection: Outlook 2003 builds a fresh "Context Menu" bar among the
        /// explorer's command bars and raises OnUpdate; Outlook 2007 raises ItemContextMenuDisplay
        /// with that bar.
        /// </summary>
        private void ShowContextMenu()
        {
            Explorer explorer = Outlook.ActiveExplorer();
            explorer.Activate();
            // Deleting any earlier bar of that name keeps one "Context Menu" per right-click; the
            // bars enumerate a copy, so Delete is allowed inside the loop.
            foreach (CommandBar bar in explorer.CommandBars)
            {
                if (bar.Name == "Context Menu")
                {
                    bar.Delete();
                }
            }
            CommandBar menu = explorer.CommandBars.Add("Context Menu", MsoBarPosition.msoBarPopup, false, true);
            menu.Visible = true;
            // OnUpdate is raised for both versions; ItemContextMenuDisplay follows only for 2007.
            explorer.CommandBars.RaiseOnUpdate();
            if (kind == "outlook2007")
            {
                Outlook.RaiseItemContextMenuDisplay(menu, explorer.Selection);
            }
        }

        private MailItem Find(string subject)
        {
            // Subjects must match exactly, including case; a miss is printed and null is returned,
            // and callers then skip the mail.
            MailItem mail = mails.Find(m => m.Subject == subject);
            if (mail == null)
            {
                Out.WriteLine("no mail " + subject);
            }
            return mail;
        }
    }
}
