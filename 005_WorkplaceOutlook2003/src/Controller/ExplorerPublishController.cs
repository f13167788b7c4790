/*
 * Lets an Outlook explorer window publish its selected mails. HasOnlyMails decides whether
 * publishing is allowed, and PublishUI uses that answer to enable its buttons. Publish wraps each
 * selected item and hands the list to the base controller.
 */
using System;
using System.Collections.Generic;
using Outlook = Microsoft.Office.Interop.Outlook;
using Workplace.Base.Controller;
using Workplace.Outlook_2003.Controller;
using Workplace.Outlook_2003.Util;
using Workplace.Base.Util.Wrapper;

namespace Workplace.Outlook_2003.Controller
{
    class ExplorerPublishController : BasePublishController<Outlook.MailItem>
    {
        ExplorerWrapper explorer;

        public ExplorerPublishController(ExplorerWrapper Explorer)
        {
            explorer = Explorer;
        }

        public override bool HasOnlyMails()
        {
            Outlook.MAPIFolder currentFolder = explorer.Wrapped.CurrentFolder;
            // Checks the folder's default item type first, so a folder that doesn't hold mail
            // turns publishing off without reading the selection.
            if(currentFolder.DefaultItemType != Outlook.OlItemType.olMailItem)
                return false;
            try
            {
                // Any exception while reading the selection counts as "not only mails", so the
                // buttons stay off instead of the refresh failing.
                return SelectionUtil.HasOnlyMails(explorer.Wrapped.Selection);
            }
            catch
            {
                return false;    
            }
        }

        public override void Publish()
        {
            List<MailItemWrapper<Outlook.MailItem>> itemList = new List<MailItemWrapper<Outlook.MailItem>>(explorer.Wrapped.Selection.Count);
            // Each selected item is cast to MailItem, so this loop assumes the selection check
            // passed; PublishUI only enables the button when HasOnlyMails is true.
            foreach(Outlook.MailItem item in explorer.Wrapped.Selection)
                itemList.Add(new MailItemWrapper(item));
            base.Publish(itemList);
        }
    }
}
