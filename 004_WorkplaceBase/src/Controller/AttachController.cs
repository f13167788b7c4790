/*
 * Attaches files picked through AttachUtil to a mail item. Each downloaded file is renamed in its
 * own directory to its display name, added as an attachment, then deleted. A null download result
 * means the operation was cancelled or failed, and the item is left untouched.
 */
using System.IO;
using Workplace.Base.MailService;
using Workplace.Base.Util;
using Workplace.Base.Util.Wrapper;

namespace Workplace.Base.Controller
{
	public class AttachController<MailType>
	{
		public void Attach(MailItemWrapper<MailType> Item)
		{
			DownloadResult result = AttachUtil.DownloadFilesToAttach();
			
			if(result == null)
			{
				if(LogUtil.IsDebugEnabled())
				{
					LogUtil.Debug("Attach operation cancelled or failed");
				}
				return;
			}
			
			for(int i=0; i<result.fileNames.Length; i++)
			{
				string fileName = result.fileNames[i];
				string origPath = result.filePaths[i];
				// fileNames and filePaths are parallel arrays, and the rename gives the attachment
				// its display name.
				string newPath = Path.Combine(Path.GetDirectoryName(origPath), fileName);
				
				if(LogUtil.IsDebugEnabled())
				{
					LogUtil.Debug("Renaming " + origPath + " to " + newPath);
				}
				File.Move(origPath, newPath);
				
				Item.AddAttachment(fileName, newPath);
				
				if(LogUtil.IsDebugEnabled())
				{
					LogUtil.Debug("Attached [" + fileName + "] from " + newPath);
				}
				File.Delete(newPath);
			}
		}
	}
}
