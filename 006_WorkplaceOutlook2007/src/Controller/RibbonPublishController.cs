/*
 * Publishes the mail open in Outlook's active inspector from the ribbon. The constructor keeps the
 * Outlook application, and Publish wraps the inspector's current item in a MailItemWrapper and
 * hands it to the base class publish path.
 */
using Microsoft.Office.Interop.Outlook;
using Workplace.Outlook_2007.Util;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Workplace.Base.Controller;

namespace Workplace.Outlook_2007.Controller
{
    /// <summary>
    /// Controller for publish message.
    /// </summary>
    public class RibbonPublishController : BasePublishController<MailItem>
    {
        private Application application;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Application">Outlook application</param>
        public RibbonPublishController(Application Application)
        {
            application = Application;
        }

        #region BasePublishController members

        /// <summary>
        /// Always true, because a ribbon publish acts only on the single item open in the
        /// inspector, which Publish casts to MailItem.
        /// </summary>
        public override bool HasOnlyMails()
        {
            return true;
        }

        public override void Publish()
        {
            // Create a controller for current item
            base.Publish(new MailItemWrapper((MailItem)application.ActiveInspector().CurrentItem));
        }

        #endregion
    }
}
