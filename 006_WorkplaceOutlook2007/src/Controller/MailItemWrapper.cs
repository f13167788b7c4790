using System;
using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Util.Wrapper;

namespace Workplace.Outlook_2007.Controller
{
    /// <summary>
    /// Outlook mail item wrapper.
    /// </summary>
    public class MailItemWrapper : Workplace.Base.Util.Wrapper.MailItemWrapper<MailItem>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Item">Wrapped mail item</param>
        public MailItemWrapper(MailItem Item)
            : base(Item)
        {
        }

        #region Events

        protected override void AddEventListeners()
        {
            ((ItemEvents_10_Event)Wrapped).Close += new ItemEvents_10_CloseEventHandler(Wrapper_Close);
        }

        protected override void RemoveEventListeners()
        {
            ((ItemEvents_10_Event)Wrapped).Close -= new ItemEvents_10_CloseEventHandler(Wrapper_Close);
        }

        /// <summary>
        /// Event when milt item is closed.
        /// </summary>
        /// <param name="Cancel">True to cancel close event</param>
        private void Wrapper_Close(ref bool Cancel)
        {
            // No cancel
            base.Wrapper_Close();
        }

        #endregion

        #region MailItemWrapper implementation

        public override string GetSubject()
        {
            return Wrapped.Subject;
        }

        /// <summary>
        /// Returns null when the property does not exist, so callers can tell a missing field from
        /// an empty string.
        /// </summary>
        public override string GetStringProperty(string Name)
        {
            // Retrieve property
            UserProperty property = Wrapped.UserProperties[Name];

            // Any value
            if (property == null)
            {
                return null;
            }

            // OK - returns its value
            return (string)property.Value;
        }

        public override void SetStringProperty(string Name, string Value)
        {
            // Retrieve property (create it if needed) - always string type
            UserProperty property = Wrapped.UserProperties.Add(Name, OlUserPropertyType.olText, false, Type.Missing);

            // Set value according to type
            property.Value = Value;
        }

        /// <summary>
        /// A missing property yields DateTime.MinValue (default DateTime), not an exception;
        /// callers must treat that value as "unset".
        /// </summary>
        public override DateTime GetDateTimeProperty(String Name)
        {
            // Retrieve property
            UserProperty property = Wrapped.UserProperties[Name];

            // Any value
            if (property == null)
            {
                return new DateTime();
            }

            // OK - returns its value
            return (DateTime)property.Value;
        }

        public override void SetDateTimeProperty(String Name, DateTime Value)
        {
            // Retrieve property (create it if needed) - always date type
            UserProperty property = Wrapped.UserProperties.Add(Name, OlUserPropertyType.olDateTime, false, Type.Missing);

            // Set value according to type
            property.Value = Value;
        }

        public override void Save()
        {
            // Save mail item
            Wrapped.Save();
        }

        public override void SaveAs(string Path)
        {
            // Save mail item
            Wrapped.SaveAs(Path, OlSaveAsType.olMSG);
        }

        public override void AddAttachment(string Name, string Path)
        {
            // Add attachment at end of document
            Wrapped.Attachments.Add(Path, OlAttachmentType.olByValue, Wrapped.Body.Length + 1, Type.Missing);
        }
        #endregion
    }
}
