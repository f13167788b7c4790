using Workplace.Base.MailService;

namespace Workplace.Base.Util
{
	/// <summary>
	/// Thin entry point for attaching; shows a warning box and returns null if the mail service
	/// cannot be reached.
	/// </summary>
	public class AttachUtil
	{
		public static DownloadResult DownloadFilesToAttach()
		{
			if(LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Download files to attach");
			}
			MailHelperService service = getService();
			
			if(service == null)
			{
				return null;
			}
			// Null means the user cancelled the file choice; callers stop on null.
			return service.downloadWorkplaceFilesToAttach();
		}
		
		private static Workplace.Base.MailService.MailHelperService getService()
		{
			return AssistantWsUtil.GetMailService(true);
		}
	}
}
