/*
 * Builds a publication note sized to fit beside an existing flag within 100 characters.
 */
using System;

namespace Workplace.Base.UI
{
	
	public class FlagUtil
	{
		private const int MAX_FLAG_LENGTH = 100;
		
		public static string CreateFlag(DateTime published, string workspaceName, string currentFlag)
		{
			string time = published.ToShortDateString() + " " + published.ToShortTimeString();
			string ret = "Published to workspace " + workspaceName + " at " + time;
			
			int currLength = 0;
			
			if(currentFlag != null)
			{
				ret = "\n" + ret;
				currLength = currentFlag.Length;
			}
			
			// Example: a 90-character flag leaves 10, so the note is cut to 7 characters plus
			// "...". From 97 on, the result is empty.
			if(ret.Length > MAX_FLAG_LENGTH - currLength)
			{
				int newLength = MAX_FLAG_LENGTH - currLength - 3;
				
				if(newLength <= 0)
				{
					return "";
				}
				
				ret = ret.Substring(0, newLength) + "...";
			}
			
			return ret;
		}
	}
}
