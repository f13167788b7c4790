/*
 * Enables and performs publishing of the mails selected in one Outlook explorer window.
 * HasOnlyMails decides whether the publish buttons may be enabled, and Publish wraps each selected
 * item and hands the list to the base publish controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Controller;
using Workplace.Base.Util.Wrapper;
using Workplace.Outlook_2007.Util;

namespace Workplace.Outlook_2007.Controller
{
    internal class ExplorerPublishController : BasePublishController<MailItem>
    {
        private ExplorerWrapper explorer;

        public ExplorerPublishController(ExplorerWrapper Explorer)
        {
            this.explorer = Explorer;
        }

        public override bool HasOnlyMails()
        {
            // A folder whose default item type is not mail refuses publishing before the selection
            // is read at all.
            if (explorer.Wrapped.CurrentFolder.DefaultItemType != OlItemType.olMailItem)
                return false;

            try
            {
                // Any exception while reading the selection counts as not publishable instead of
                // reaching the caller.
                return SelectionUtil.HasOnlyMails(explorer.Wrapped.Selection);
            }
            catch
            {
                return false;
            }

        }

        public override void Publish()
        {
            List<MailItemWrapper<MailItem>> selectedMails = new List<MailItemWrapper<MailItem>>(explorer.Wrapped.Selection.Count);
            // The foreach casts every selected item to MailItem, so a selection holding other item
            // types throws here.
            foreach(MailItem item in explorer.Wrapped.Selection)
                selectedMails.Add(new MailItemWrapper(item));

            base.Publish(selectedMails);
        }
    }
}
