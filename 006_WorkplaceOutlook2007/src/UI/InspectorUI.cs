/*
 * Base for UIs bound to one inspector window. The constructor wraps the inspector's current item
 * as a mail, which throws if that item is not a MailItem. It also keeps the online state it was
 * given.
 */
using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Util;
using Workplace.Outlook_2007.Util;
using Workplace.Outlook_2007.Controller;

namespace Workplace.Outlook_2007.UI
{
    public abstract class InspectorUI
    {
        protected InspectorWrapper inspector;
        protected MailItemWrapper item;

        protected bool onlineState;

        public InspectorUI(InspectorWrapper Inspector, bool OnlineState)
        {
            this.inspector = Inspector;

            this.item = new MailItemWrapper((MailItem)Inspector.Wrapped.CurrentItem);

            this.onlineState = OnlineState;
        }

        public virtual void Detach()
        {
            this.inspector = null;
            this.item = null;
        }

        public abstract void Attach();

        public abstract void RefreshState(bool newState);
    }
}
