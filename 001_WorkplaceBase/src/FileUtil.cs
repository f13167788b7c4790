using System;
using System.IO;

namespace Workplace.Base
{
    namespace Util			
    {
        public class FileUtil
        {
            // Utility method for easily determining if a specified file is read-only or not.
            public static bool IsReadOnly(String documentPath)
            {
                // Only the ReadOnly bit is tested. File.GetAttributes throws if the path does not
                // exist.
                return (FileAttributes.ReadOnly
                        == (File.GetAttributes(documentPath) & FileAttributes.ReadOnly));
            }
        }
    }
}
