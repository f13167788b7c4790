/*
 * Finds the Assistant's working directory by checking, in order, the Desktop folder's parent,
 * USERPROFILE and the Application Data folder's parent for a .workplaceassistant subfolder. It
 * returns the first one that exists.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Workplace.Base.Util
{
	
	public class AssistantUtil
	{
		private const string ASSISTANT_DIRECTORY_NAME = ".workplaceassistant";
		
		public static string GetAssistantDirectory()
		{
			string desktopDir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			string desktopParentDir = new DirectoryInfo(desktopDir).Parent.FullName;
			
			string ret = Path.Combine(desktopParentDir, ASSISTANT_DIRECTORY_NAME);
			
			if(Directory.Exists(ret))
			{
				return ret;
			}
			
			string homeDir = Environment.GetEnvironmentVariable("USERPROFILE");
			ret = Path.Combine(homeDir, ASSISTANT_DIRECTORY_NAME);
			
			if(Directory.Exists(ret))
			{
				return ret;
			}
			
			string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			string appDataParentDir = new DirectoryInfo(appDataDir).Parent.FullName;
			
			ret = Path.Combine(appDataParentDir, ASSISTANT_DIRECTORY_NAME);
			
			if(Directory.Exists(ret))
			{
				return ret;
			}
			
			// If none of them exists, this fallback path is returned without being checked or
			// created.
			return Path.Combine("\\Windows", ASSISTANT_DIRECTORY_NAME);
		}
	}
}
