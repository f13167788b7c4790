/*
 * Adds publish controls to a mail inspector. For a mail that was already published, it temporarily
 * appends a flag text with the publish date and workspace to the item's FlagRequest. That flag
 * text is removed on Detach or when the item closes, whichever comes first. Around both edits, an
 * item that was saved beforehand is saved again, so showing the flag does not leave it marked as
 * modified.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;
using Workplace.Base;
using Workplace.Base.Controller;
using Workplace.Outlook_2003.Util;
using Workplace.Base.Util;
using Workplace.Outlook_2003.Controller;
using Workplace.Base.UI;
using Workplace.Base.Util.Wrapper;

namespace Workplace.Outlook_2003.UI
{
	public class DefaultInspectorUI : InspectorUI
	{
		/// <summary>
		/// Holds the exact text appended to FlagRequest; null means nothing is waiting to be
		/// removed.
		/// </summary>
		private string flagRequest = null;
		private PublishUI publishUI;

		public DefaultInspectorUI(InspectorWrapper Inspector, PublishController Controller, bool OnlineState) : base(Inspector, false, OnlineState)
		{
			publishUI = new PublishUI(Controller, uiControls, OnlineState);
		}

		public override void Attach()
		{
			base.Attach();
			publishUI.Attach();

			// set flag if mail was already published
			DateTime published = BasePublishController<MailItem>.getPublishedDateTime(item);
			string workspace = BasePublishController<MailItem>.getPublishedWorkspace(item);
			// A null workspace means the mail has no publish record, so no flag is added and no
			// Closed handler is registered.
			if (workspace != null)
			{                
                // The saved state is read before FlagRequest is edited, so that only an item that
                // was already saved is saved again.
                bool isSaved = item.Wrapped.Saved;
                flagRequest = FlagUtil.CreateFlag(published, workspace, item.Wrapped.FlagRequest);
				item.Wrapped.FlagRequest += flagRequest;
                if (isSaved)
                {
                    item.Save();
                }

				// clean up on close
                item.Closed += new MailItemWrapper.ClosedDelegate(detachFlag);
			}
		}

        public override void Detach()
		{
            // Runs before base.Detach, while the item can still be edited and saved.
            detachFlag();
			base.Detach();
			publishUI.Detach();
			publishUI = null;
        }

        public override void RefreshState(bool NewState)
        {
            publishUI.RefreshState(NewState);
        }

        private void detachFlag()
        {
            if (flagRequest == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(flagRequest)
                && !string.IsNullOrEmpty(item.Wrapped.FlagRequest))
            {
                bool isSaved = item.Wrapped.Saved;
                // Replace removes the appended text wherever it occurs and keeps any flag text the
                // item had before.
                item.Wrapped.FlagRequest = item.Wrapped.FlagRequest.Replace(flagRequest, "");
                if (isSaved)
                {
                    item.Save();
                }
            }
            // Cleared even when the item's flag text is already empty, so a later Closed, after
            // Detach released the item, finds nothing pending.
            flagRequest = null;
        }
	}
}
