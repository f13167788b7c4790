/*
 * Subclasses AxHost only to reach its protected GetIPictureDispFromPicture, which turns an image
 * stream into an OLE picture. The private constructor keeps instances from being created.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Workplace.Base.UI
{
	
	public class ImageConverter: AxHost
	{
		private ImageConverter(): base("59EE46BA-677D-4d20-BF10-8D8067CB8B33")
		{
		}
		
		public static stdole.IPictureDisp Convert(Stream imageStream)
        {
        	return (stdole.IPictureDisp) GetIPictureDispFromPicture(System.Drawing.Image.FromStream(imageStream));
		}
	}
}
