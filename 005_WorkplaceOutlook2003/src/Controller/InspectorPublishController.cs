/*
 * Publishes the mail item open in an Outlook inspector by wrapping the inspector's current item
 * and passing it to the shared base publish logic.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Controller;
using Workplace.Outlook_2003.Util;
using Workplace.Base.Util.Wrapper;

namespace Workplace.Outlook_2003.Controller
{
	/// <summary>
	/// Publishes the open inspector
	/// </summary>
	internal class InspectorPublishController : BasePublishController<MailItem>
	{

		InspectorWrapper inspector;

		public InspectorPublishController(InspectorWrapper Inspector)
		{
			inspector = Inspector;
		}

		/// <summary>
		/// Always true, because the inspector supplies exactly one item and that item is handled as
		/// a mail.
		/// </summary>
		public override bool HasOnlyMails()
		{
			return true;
		}

		public override void Publish()
		{
			// The cast requires the inspector's current item to be a MailItem.
			base.Publish(new MailItemWrapper((MailItem) inspector.Wrapped.CurrentItem));
		}

	}
}
