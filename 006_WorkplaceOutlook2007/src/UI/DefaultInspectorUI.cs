/*
 * Marks a published mail while its inspector is open by appending flag text built from the publish
 * date and workspace to the item's FlagRequest. The text is removed again on Detach or when the
 * item closes. Before each change the item's Saved state is read, and the item is saved only if it
 * was saved before, so an unmodified mail stays unmodified.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Workplace.Base.UI;
using Workplace.Base.Util;
using Workplace.Outlook_2007.Util;

namespace Workplace.Outlook_2007.UI
{
    public class DefaultInspectorUI : InspectorUI
    {
        /// <summary>
        /// The exact text appended to FlagRequest; null when nothing was appended or it has already
        /// been removed.
        /// </summary>
        private String flagRequest = null;

        public DefaultInspectorUI(InspectorWrapper Inspector, bool OnlineState) : base(Inspector, OnlineState)
        {
        }

        public override void Attach()
        {
            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("Attach DefaultInspectorUI");

            DateTime published = Workplace.Base.Controller.BasePublishController<MailItem>.getPublishedDateTime(item);
            String workspace = Workplace.Base.Controller.BasePublishController<MailItem>.getPublishedWorkspace(item);

            // A null workspace is treated as an unpublished mail, which gets no flag.
            if (workspace != null)
            {
                bool isSaved = item.Wrapped.Saved;

                flagRequest = FlagUtil.CreateFlag(published, workspace, item.Wrapped.FlagRequest);

                item.Wrapped.FlagRequest = item.Wrapped.FlagRequest + flagRequest;

                if (isSaved)
                    item.Save();

                // Closing the item also removes the flag. Because detachFlag resets flagRequest to
                // null, a later Detach finds nothing left to remove.
                item.Closed += detachFlag;
            }

            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("Attached DefaultInspectorUI");
        }

        public override void Detach()
        {
            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("Detach DefaultInspectorUI");

            detachFlag();

            base.Detach();

            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("Detached DefaultInspectorUI");
        }

        /// <summary>
        /// The flag does not depend on the online state, so state changes are ignored.
        /// </summary>
        public override void RefreshState(bool NewState)
        {
        }

        private void detachFlag()
        {
            if (flagRequest == null)
                return;

            if (!String.IsNullOrEmpty(flagRequest) && !string.IsNullOrEmpty(item.Wrapped.FlagRequest))
            {
                bool isSaved = item.Wrapped.Saved;

                // Replace removes every occurrence of the appended text from the current
                // FlagRequest.
                item.Wrapped.FlagRequest = item.Wrapped.FlagRequest.Replace(flagRequest, "");

                if (isSaved)
                    item.Save();
            }

            flagRequest = null;
        }
    }
}
