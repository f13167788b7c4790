/*
 * Loads a key=value file into a dictionary once and answers lookups from it.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace Workplace.Base.Util
{
	
	internal class PropertyHelper
	{
		private string path;
		private IDictionary<string, string> properties;
		
		public PropertyHelper(String path)
		{
			this.path = path;
			properties = new Dictionary<string, string>();
			
			StreamReader file = new StreamReader(path);
			
			try
			{
				string line;
				
				while ( ((line = file.ReadLine()) != null))
				{
					// Lines starting with # or lacking = are ignored. Keys and values keep any
					// surrounding spaces, so "host = a" stores the key "host ".
					if (!line.StartsWith("#") && line.IndexOf('=') != -1)
					{
						// Only the first '=' splits, so "a=b=c" stores "b=c". A repeated key keeps
						// its last value.
						string[] parts = line.Split( new Char[] { '=' }, 2 );
						properties[parts[0]] = parts[1];	
					}
				}
			}
			finally
			{
				file.Close();
			}	
		}
		public string getProperty(String name)
		{
            // A missing key leaves ret null.
            string ret = null;
			
			properties.TryGetValue(name, out ret);
			return ret;
		}
	}
}
