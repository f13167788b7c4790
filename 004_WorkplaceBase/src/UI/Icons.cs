/*
 * Loads an icon embedded as a manifest resource under Workplace.Base.UI.Resources and converts it
 * to an OLE picture through ImageConverter.
 */
using System;
using System.IO;
using System.Reflection;

namespace Workplace.Base.UI
{
	
	public class Icons
	{
		
        private const string RESOURCES = "Workplace.Base.UI.Resources";
	    
		public static stdole.IPictureDisp GetIcon(string name)
		{
			Stream iconStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(RESOURCES + "." + name);
			
			return ImageConverter.Convert(iconStream);
		}
	}
}
