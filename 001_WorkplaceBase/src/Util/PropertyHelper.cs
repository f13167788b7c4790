using System;
using System.Collections.Generic;
using System.IO;

namespace Workplace.Base.Util
{
	/// <summary>
	/// Reads a key=value file once at construction. A key that repeats keeps its last value; a
	/// missing file throws from the constructor.
	/// </summary>
	class PropertyHelper {

		String path;
		IDictionary<String, String> properties;

		public PropertyHelper(String path) {
			this.path = path;
			this.properties = new Dictionary<String, String> ();

			StreamReader reader = new StreamReader (path);
			try {
				String line;
				while ((line = reader.ReadLine ()) != null) {
                    // Ignore comments, which start with #
                    if (!line.StartsWith ("#") && line.IndexOf ('=') != -1) {
                        // Parse properties in key=value format
                        String[] parts = line.Split(new Char[] { '=' }, 2);
                        // Only the first '=' splits, so "a=b=c" keeps "b=c" as the value. A line
                        // of just "=" adds an empty key.
                        properties[parts[0]] = parts[1];
					}
				}
			} finally {
				reader.Close ();
			}

		}

		/// <summary>
		/// An unknown name throws KeyNotFoundException rather than returning null.
		/// </summary>
		public String getProperty(String name) {
			return properties [name];
		}
	}
}
