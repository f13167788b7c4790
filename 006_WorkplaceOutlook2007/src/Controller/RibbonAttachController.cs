/*
 * Attaches content to the mail open in the active inspector by wrapping that inspector's current
 * item and passing it to the base attach controller. The cast requires the current item to be a
 * MailItem.
 */
using Workplace.Base.Controller;
using Microsoft.Office.Interop.Outlook;

namespace Workplace.Outlook_2007.Controller
{
    public class RibbonAttachController : AttachController<MailItem>
    {
        private Application application;

        public RibbonAttachController(Application Application)
        {
            this.application = Application;
        }

        public void Attach()
        {
            base.Attach(new Workplace.Outlook_2007.Controller.MailItemWrapper((MailItem)application.ActiveInspector().CurrentItem));
        }
    }
}
