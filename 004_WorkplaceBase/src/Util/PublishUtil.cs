/*
 * Forwards location selection and file publishing to the mail service, fetching a freshly tested
 * proxy for each call.
 */
using Workplace.Base.MailService;

namespace Workplace.Base.Util
{
	public class PublishUtil
	{
		public static string SelectLocation(string[] subjects)
		{
			if(LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Select publish location");
			}
			return getService().selectWorkplaceLocationForPublication(subjects);
		}
		
		public static PublishResult Publish(string[] fileNames, string[] filePaths, string id)
		{
			if(LogUtil.IsDebugEnabled())
			{
				foreach(string filePath in filePaths)
				{
					LogUtil.Debug("Publishing [" + filePath + "]");
				}
			}
			return getService().publishWorkplaceFiles(fileNames, filePaths, id);
		}
		
		private static Workplace.Base.MailService.MailHelperService getService()
		{
			// Passing true makes an unavailable service show a warning dialog before null is
			// returned.
			return AssistantWsUtil.GetMailService(true);
		}
	}
}
