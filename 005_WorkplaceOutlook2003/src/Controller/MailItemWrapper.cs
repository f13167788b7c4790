/*
 * Adapts an Outlook mail item to the shared wrapper base. It forwards the item's Close event to
 * the base close handling, and it stores named text and date values as user properties on the
 * item. Save, save-as and attachment calls go straight to the item.
 */
using System;
using Workplace.Base.Util.Wrapper;
using Workplace.Outlook_2003.Util;
using Outlook=Microsoft.Office.Interop.Outlook;

namespace Workplace.Outlook_2003.Controller
{
    public class MailItemWrapper : Workplace.Base.Util.Wrapper.MailItemWrapper<Outlook.MailItem>
    {
        public MailItemWrapper(Outlook.MailItem Item)
            : base(Item)
        {
        }

        #region ... BaseWrapper ...
        protected override void AddEventListeners()
        {
            ((Outlook.ItemEvents_10_Event)Wrapped).Close += new Outlook.ItemEvents_10_CloseEventHandler(Wrapper_Close);
        }

        protected override void RemoveEventListeners()
        {
            ((Outlook.ItemEvents_10_Event)Wrapped).Close -= new Outlook.ItemEvents_10_CloseEventHandler(Wrapper_Close);
        }

        /// <summary>
        /// The Cancel flag is left untouched, so closing goes ahead; the call only forwards to the
        /// base's parameterless close handling.
        /// </summary>
        private void Wrapper_Close(ref bool Cancel)
        {
            Wrapper_Close();
        }

        public override string GetSubject()
        {
            return Wrapped.Subject;
        }

        public override string GetStringProperty(string Name)
        {
            Outlook.UserProperty prop = Wrapped.UserProperties[Name];
            // A property that doesn't exist gives null, not an exception.
            if (prop == null)
                return null;
            // The cast expects the property to hold text, as SetStringProperty stores it.
            return (string)prop.Value;
        }

        public override void SetStringProperty(string Name, string Value)
        {
            // The property is added as a text property, with false for adding it to the folder's
            // fields, and then given its value.
            Outlook.UserProperty prop = Wrapped.UserProperties.Add(Name, Outlook.OlUserPropertyType.olText, false, Type.Missing);
            prop.Value = Value;
        }

        public override DateTime GetDateTimeProperty(string Name)
        {
            Outlook.UserProperty prop = Wrapped.UserProperties[Name];
            // A missing property gives DateTime's default value, year 1 at midnight, so callers
            // can't tell it apart from a stored value equal to that default.
            if (prop == null)
                return new DateTime();
            return (DateTime)prop.Value;
        }

        public override void SetDateTimeProperty(string Name, DateTime Value)
        {
            Outlook.UserProperty prop = Wrapped.UserProperties.Add(Name, Outlook.OlUserPropertyType.olDateTime, false, Type.Missing);
            prop.Value = Value;
        }

        public override void Save()
        {
            Wrapped.Save();
        }

        public override void SaveAs(string Path)
        {
            // Always writes Outlook's MSG format, whatever extension Path has.
            Wrapped.SaveAs(Path, Outlook.OlSaveAsType.olMSG);
        }

        public override void AddAttachment(string Name, string Path)
        {
            // Attaches the file at Path by value, placed one character past the end of the body
            // text.
            Wrapped.Attachments.Add(Path, Outlook.OlAttachmentType.olByValue, Wrapped.Body.Length + 1, Type.Missing);
        }
        #endregion
    }
}
