// Stand-in for Outlook's interop library Microsoft.Office.Interop.Outlook: the application with its
// explorer and inspector windows (each with its own command bars), folders, selection and mail
// items, kept in memory. Mail items keep their typed user properties and attachments (copied in
// from the files); SaveAs writes the mail to a file. Only the members the add-ins call, and the few
// the example host drives the windows with; the windows raise the events Outlook raises.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olContactItem = 2 }

    public enum OlDefaultFolders { olFolderInbox = 6, olFolderContacts = 10 }

    public enum OlSaveAsType { olMSG = 3 }

    public enum OlUserPropertyType { olText = 1, olDateTime = 5 }

    public enum OlAttachmentType { olByValue = 1 }

    public delegate void ExplorersEvents_NewExplorerEventHandler(Explorer Explorer);

    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

    public delegate void ExplorerEvents_10_ActivateEventHandler();

    public delegate void ExplorerEvents_10_DeactivateEventHandler();

    public delegate void ExplorerEvents_10_CloseEventHandler();

    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();

    public delegate void ExplorerEvents_10_FolderSwitchEventHandler();

    public delegate void InspectorEvents_10_ActivateEventHandler();

    public delegate void InspectorEvents_10_DeactivateEventHandler();

    public delegate void InspectorEvents_10_CloseEventHandler();

    public delegate void ItemEvents_10_CloseEventHandler(ref bool Cancel);

    public delegate void ApplicationEvents_11_ItemContextMenuDisplayEventHandler(CommandBar CommandBar, Selection Selection);

    /// <summary>The events of Outlook 2007's application.</summary>
    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ItemContextMenuDisplayEventHandler ItemContextMenuDisplay;
    }

    /// <summary>The events of an explorer (its Close event shares its name with the method).</summary>
    public interface ExplorerEvents_10_Event
    {
        event ExplorerEvents_10_ActivateEventHandler Activate;
        event ExplorerEvents_10_DeactivateEventHandler Deactivate;
        event ExplorerEvents_10_CloseEventHandler Close;
        event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
    }

    public interface InspectorEvents_10_Event
    {
        event InspectorEvents_10_ActivateEventHandler Activate;
        event InspectorEvents_10_DeactivateEventHandler Deactivate;
        event InspectorEvents_10_CloseEventHandler Close;
    }

    public interface ItemEvents_10_Event
    {
        event ItemEvents_10_CloseEventHandler Close;
    }

    public interface _Inspector
    {
        bool IsWordMail();
    }

    internal interface Window
    {
        void RaiseActivation(bool active);
    }

    /// <summary>
    /// Outlook: one active window at a time; activating a window deactivates the one before.
    /// </summary>
    public class Application : ApplicationEvents_11_Event
    {
        private object activeWindow;
        private Explorer activeExplorer;
        private Inspector activeInspector;
        private ApplicationEvents_11_ItemContextMenuDisplayEventHandler itemContextMenuDisplay;

        public Application()
        {
            Session = new NameSpace();
            Explorers = new Explorers(this);
            Inspectors = new Inspectors(this);
        }

        public NameSpace Session { get; private set; }

        public Explorers Explorers { get; private set; }

        public Inspectors Inspectors { get; private set; }

        event ApplicationEvents_11_ItemContextMenuDisplayEventHandler ApplicationEvents_11_Event.ItemContextMenuDisplay { add { itemContextMenuDisplay += value; } remove { itemContextMenuDisplay -= value; } }

        /// <summary>Outlook 2007 is about to show the context menu of the selected items.</summary>
        public void RaiseItemContextMenuDisplay(CommandBar CommandBar, Selection Selection)
        {
            if (itemContextMenuDisplay != null)
            {
                itemContextMenuDisplay(CommandBar, Selection);
            }
        }

        /// <summary>The explorer activated last that is still open, else the newest one.</summary>
        public Explorer ActiveExplorer()
        {
            if (activeExplorer != null && Explorers.list.Contains(activeExplorer))
            {
                return activeExplorer;
            }
            return Explorers.list.Count == 0 ? null : Explorers.list[Explorers.list.Count - 1];
        }

        public Inspector ActiveInspector()
        {
            if (activeInspector != null && Inspectors.list.Contains(activeInspector))
            {
                return activeInspector;
            }
            return Inspectors.list.Count == 0 ? null : Inspectors.list[Inspectors.list.Count - 1];
        }

        /// <summary>The active explorer or inspector, null when no window is open.</summary>
        public object ActiveWindow()
        {
            return activeWindow;
        }

        public object CreateItem(OlItemType ItemType)
        {
            // Every item type but olMailItem gives null in this stub. Outlook differs: it creates
            // a ContactItem for olContactItem.
            return ItemType == OlItemType.olMailItem ? new MailItem(this) : null;
        }

        internal void Activate(object window)
        {
            if (window == activeWindow)
            {
                return;
            }
            object previous = activeWindow;
            activeWindow = window;
            if (window is Explorer)
            {
                activeExplorer = (Explorer)window;
            }
            else if (window is Inspector)
            {
                activeInspector = (Inspector)window;
            }
            if (previous != null)
            {
                ((Window)previous).RaiseActivation(false);
            }
            if (window != null)
            {
                ((Window)window).RaiseActivation(true);
            }
        }

        /// <summary>A closed window passes the focus to the last inspector, else the explorer.</summary>
        internal void Closed(object window)
        {
            if (window == activeWindow)
            {
                activeWindow = null;
                Activate(ActiveInspector() != null ? (object)ActiveInspector() : ActiveExplorer());
            }
        }
    }

    public class NameSpace
    {
        private MAPIFolder inbox = new MAPIFolder("Inbox", OlItemType.olMailItem);
        private MAPIFolder contacts = new MAPIFolder("Contacts", OlItemType.olContactItem);

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            // Any folder type but olFolderInbox gives the Contacts folder in this stub. Outlook
            // returns the default folder that matches the type.
            return FolderType == OlDefaultFolders.olFolderInbox ? inbox : contacts;
        }
    }

    public class MAPIFolder
    {
        public MAPIFolder(string name, OlItemType defaultItemType)
        {
            Name = name;
            DefaultItemType = defaultItemType;
            Items = new List<object>();
        }

        public string Name { get; private set; }

        public OlItemType DefaultItemType { get; private set; }

        public List<object> Items { get; private set; }
    }

    public class Selection : IEnumerable
    {
        internal List<object> items = new List<object>();

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return new List<object>(items).GetEnumerator();
        }
    }

    public class Explorers : IEnumerable
    {
        private Application application;
        internal List<Explorer> list = new List<Explorer>();

        public event ExplorersEvents_NewExplorerEventHandler NewExplorer;

        internal Explorers(Application application)
        {
            this.application = application;
        }

        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>Opens a new explorer on the folder: raises NewExplorer; Activate shows it.</summary>
        public Explorer Add(object Folder)
        {
            Explorer explorer = new Explorer(application, (MAPIFolder)Folder);
            list.Add(explorer);
            if (NewExplorer != null)
            {
                NewExplorer(explorer);
            }
            return explorer;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Explorer>(list).GetEnumerator();
        }
    }

    public class Inspectors : IEnumerable
    {
        private Application application;
        internal List<Inspector> list = new List<Inspector>();

        public event InspectorsEvents_NewInspectorEventHandler NewInspector;

        internal Inspectors(Application application)
        {
            this.application = application;
        }

        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>Opens a new inspector on the item: raises NewInspector; Activate shows it.</summary>
        public Inspector Add(object Item)
        {
            Inspector inspector = new Inspector(application, Item);
            list.Add(inspector);
            if (NewInspector != null)
            {
                NewInspector(inspector);
            }
            return inspector;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Inspector>(list).GetEnumerator();
        }
    }

    public class Explorer : ExplorerEvents_10_Event, Window
    {
        private Application application;
        private MAPIFolder currentFolder;
        private ExplorerEvents_10_ActivateEventHandler activate;
        private ExplorerEvents_10_DeactivateEventHandler deactivate;
        private ExplorerEvents_10_CloseEventHandler close;
        private ExplorerEvents_10_SelectionChangeEventHandler selectionChange;
        private ExplorerEvents_10_FolderSwitchEventHandler folderSwitch;

        internal Explorer(Application application, MAPIFolder folder)
        {
            this.application = application;
            currentFolder = folder;
            CommandBars = new CommandBars();
            Selection = new Selection();
        }

        event ExplorerEvents_10_ActivateEventHandler ExplorerEvents_10_Event.Activate { add { activate += value; } remove { activate -= value; } }
        event ExplorerEvents_10_DeactivateEventHandler ExplorerEvents_10_Event.Deactivate { add { deactivate += value; } remove { deactivate -= value; } }
        event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event.Close { add { close += value; } remove { close -= value; } }
        event ExplorerEvents_10_SelectionChangeEventHandler ExplorerEvents_10_Event.SelectionChange { add { selectionChange += value; } remove { selectionChange -= value; } }
        event ExplorerEvents_10_FolderSwitchEventHandler ExplorerEvents_10_Event.FolderSwitch { add { folderSwitch += value; } remove { folderSwitch -= value; } }

        public CommandBars CommandBars { get; private set; }

        /// <summary>Switching the folder empties the selection and raises FolderSwitch.</summary>
        public MAPIFolder CurrentFolder
        {
            get { return currentFolder; }
            set
            {
                currentFolder = value;
                Selection.items.Clear();
                if (folderSwitch != null)
                {
                    folderSwitch();
                }
            }
        }

        public Selection Selection { get; private set; }

        /// <summary>The user selects these items in the explorer's list: raises SelectionChange.</summary>
        public void Select(IEnumerable<object> items)
        {
            Selection.items = new List<object>(items);
            if (selectionChange != null)
            {
                selectionChange();
            }
        }

        public void Activate()
        {
            application.Activate(this);
        }

        public void Close()
        {
            application.Explorers.list.Remove(this);
            if (close != null)
            {
                close();
            }
            application.Closed(this);
        }

        void Window.RaiseActivation(bool active)
        {
            if (active && activate != null)
            {
                activate();
            }
            else if (!active && deactivate != null)
            {
                deactivate();
            }
        }
    }

    public class Inspector : _Inspector, InspectorEvents_10_Event, Window
    {
        private Application application;
        private InspectorEvents_10_ActivateEventHandler activate;
        private InspectorEvents_10_DeactivateEventHandler deactivate;
        private InspectorEvents_10_CloseEventHandler close;

        internal Inspector(Application application, object item)
        {
            this.application = application;
            CurrentItem = item;
            CommandBars = new CommandBars();
        }

        event InspectorEvents_10_ActivateEventHandler InspectorEvents_10_Event.Activate { add { activate += value; } remove { activate -= value; } }
        event InspectorEvents_10_DeactivateEventHandler InspectorEvents_10_Event.Deactivate { add { deactivate += value; } remove { deactivate -= value; } }
        event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event.Close { add { close += value; } remove { close -= value; } }

        public object CurrentItem { get; private set; }

        public CommandBars CommandBars { get; private set; }

        /// <summary>The stand-in edits mails in Outlook's own editor, never in Word.</summary>
        public bool IsWordMail()
        {
            return false;
        }

        public void Activate()
        {
            application.Activate(this);
        }

        /// <summary>
        /// Closes the window: the item's Close first (which may cancel), then the inspector's
        /// Deactivate, when it is the active window, and Close.
        /// </summary>
        public void Close()
        {
            // This stub's Close takes no SaveMode and never saves the item. Outlook's
            // Inspector.Close differs: its SaveMode argument chooses between saving the item,
            // discarding the changes or prompting the user.
            MailItem mail = CurrentItem as MailItem;
            if (mail != null && !mail.RaiseClose())
            {
                return;
            }
            application.Inspectors.list.Remove(this);
            if (application.ActiveWindow() == this && deactivate != null)
            {
                deactivate();
            }
            if (close != null)
            {
                close();
            }
            application.Closed(this);
        }

        void Window.RaiseActivation(bool active)
        {
            if (active && activate != null)
            {
                activate();
            }
            else if (!active && deactivate != null)
            {
                deactivate();
            }
        }
    }

    /// <summary>
    /// A mail: any change clears Saved; the first Save gives it its EntryID.
    /// </summary>
    public class MailItem : ItemEvents_10_Event
    {
        private Application application;
        private string subject;
        private string body = "";
        private string flagRequest;
        private ItemEvents_10_CloseEventHandler close;

        internal MailItem(Application application)
        {
            this.application = application;
            UserProperties = new UserProperties(this);
            Attachments = new Attachments(this);
        }

        event ItemEvents_10_CloseEventHandler ItemEvents_10_Event.Close { add { close += value; } remove { close -= value; } }

        public string Subject
        {
            get { return subject; }
            set { subject = value; Saved = false; }
        }

        public string Body
        {
            get { return body; }
            set { body = value; Saved = false; }
        }

        public string FlagRequest
        {
            get { return flagRequest; }
            set { flagRequest = value; Saved = false; }
        }

        public string EntryID { get; private set; }

        public bool Sent { get; private set; }

        public bool Saved { get; internal set; }

        public UserProperties UserProperties { get; private set; }

        public Attachments Attachments { get; private set; }

        public void Save()
        {
            if (EntryID == null)
            {
                // The EntryID here is a random 32-character hex string made from a new GUID.
                // Outlook's EntryID is assigned by the message store.
                EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
            }
            Saved = true;
        }

        /// <summary>Writes the mail to the file: headers, user properties, attachments, body.</summary>
        public void SaveAs(string Path, object Type)
        {
            // Type is ignored, and this stub writes plain text lines. Outlook differs: for olMSG
            // it writes a file in the binary .msg format.
            using (StreamWriter writer = new StreamWriter(Path))
            {
                writer.WriteLine("Subject: " + Subject);
                foreach (UserProperty property in UserProperties)
                {
                    writer.WriteLine(property.Name + ": " + property.Value);
                }
                foreach (Attachment attachment in Attachments)
                {
                    writer.WriteLine("Attachment: " + attachment.FileName + " (" + attachment.Size + " bytes)");
                }
                writer.WriteLine();
                writer.Write(Body);
            }
        }

        /// <summary>Opens the mail in an inspector, or brings its open inspector to the front.</summary>
        public void Display()
        {
            foreach (Inspector inspector in application.Inspectors)
            {
                if (inspector.CurrentItem == this)
                {
                    inspector.Activate();
                    return;
                }
            }
            application.Inspectors.Add(this).Activate();
        }

        /// <summary>A mail arrives in the folder (what Outlook's transport does): sent and saved.</summary>
        public static MailItem Receive(Application application, MAPIFolder folder, string subject, string body)
        {
            MailItem mail = new MailItem(application);
            mail.subject = subject;
            mail.body = body;
            mail.Sent = true;
            mail.Save();
            folder.Items.Add(mail);
            return mail;
        }

        /// <summary>Raises Close; false when a handler cancelled it.</summary>
        internal bool RaiseClose()
        {
            bool cancel = false;
            if (close != null)
            {
                close(ref cancel);
            }
            return !cancel;
        }
    }

    public class UserProperties : IEnumerable
    {
        private MailItem item;
        private List<UserProperty> properties = new List<UserProperty>();

        internal UserProperties(MailItem item)
        {
            this.item = item;
        }

        public int Count
        {
            get { return properties.Count; }
        }

        /// <summary>The property of that name, null when the item has none.</summary>
        public UserProperty this[object Name]
        {
            get { return properties.Find(p => p.Name == (string)Name); }
        }

        /// <summary>Adds the property, or gives the one of that name back with the new type.</summary>
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields, object DisplayFormat)
        {
            UserProperty property = this[Name];
            if (property == null)
            {
                property = new UserProperty(item, Name);
                properties.Add(property);
                item.Saved = false;
            }
            property.Type = Type;
            return property;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<UserProperty>(properties).GetEnumerator();
        }
    }

    /// <summary>A typed property: the value is kept as text or as a date.</summary>
    public class UserProperty
    {
        private MailItem item;
        private object value;

        internal UserProperty(MailItem item, string name)
        {
            this.item = item;
            Name = name;
        }

        public string Name { get; private set; }

        public OlUserPropertyType Type { get; internal set; }

        public object Value
        {
            get { return value; }
            set
            {
                this.value = Convert.ChangeType(value, Type == OlUserPropertyType.olDateTime ? typeof(DateTime) : typeof(string));
                item.Saved = false;
            }
        }
    }

    public class Attachments : IEnumerable
    {
        private MailItem item;
        private List<Attachment> attachments = new List<Attachment>();

        internal Attachments(MailItem item)
        {
            this.item = item;
        }

        public int Count
        {
            get { return attachments.Count; }
        }

        /// <summary>Attaches the file: its bytes are copied in, so the file may go right after.</summary>
        public Attachment Add(object Source, object Type, object Position, object DisplayName)
        {
            string path = (string)Source;
            // Source must be a file path here, and Type, Position and DisplayName are ignored.
            // Outlook also accepts an Outlook item as Source, and it shows DisplayName as the
            // attachment's name.
            Attachment attachment = new Attachment(Path.GetFileName(path), File.ReadAllBytes(path));
            attachments.Add(attachment);
            item.Saved = false;
            return attachment;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Attachment>(attachments).GetEnumerator();
        }
    }

    public class Attachment
    {
        private byte[] content;

        internal Attachment(string fileName, byte[] content)
        {
            FileName = fileName;
            this.content = content;
        }

        public string FileName { get; private set; }

        public int Size
        {
            get { return content.Length; }
        }
    }
}
