using System;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Workplace.Base.Assistant;
using Workplace.Base.Properties;

namespace Workplace.Base
{
    namespace Util
    {

        /// <summary>
        /// Utility class for connecting to the Workplace Assistant from within the Workplace Add-Ins.
        /// </summary>
        public class AssistantUtil
        {
            private const String ASSISTANT_DIRECTORY_NAME = ".workplaceassistant";
            private const String PROPERTIES_FILE_NAME = ".lockproperties";
            private const String HOST_PROPERTY = "web.remote.host";
            private const String PORT_PROPERTY = "web.remote.port";
            private const int TEST_TIMEOUT = 10 * 1000; // 10 seconds

            /// <summary>
            /// Returns null without any dialog when the assistant cannot be reached.
            /// </summary>
            public static AssistantHelperService GetService()
            {
                return GetService(false);
            }

            public static AssistantHelperService GetService(bool alertIfUnavailable)
            {
                // Find the ".lockproperties" file based on the location of the desktop directory
                String propertiesPath = Path.Combine(GetAssistantDirectory(), PROPERTIES_FILE_NAME);

                // If the properties file exists,
                if (File.Exists(propertiesPath))
                {
                    // Extract the "web.remote.host" and "web.remote.port" properties from it.
                    PropertyHelper properties = new PropertyHelper(propertiesPath);
                    String websiteHost = properties.getProperty(HOST_PROPERTY);
                    String websitePort = properties.getProperty(PORT_PROPERTY);

                    // Create an in-memory proxy to the web service.
                    AssistantHelperService service = new AssistantUtil.AssistantHelperServiceProxy();
                    service.Url = "http://" + websiteHost + ":" + websitePort + "/services/WorkplaceAssistant?wsdl";

                    // The probe may take at most TEST_TIMEOUT, so an unresponsive service
                    // counts as unavailable.
                    service.Timeout = TEST_TIMEOUT;

                    // test() is the reachability probe, and any exception from it yields null.
                    try
                    {
                        // Try a test message, which will fail if the Workplace Assistant
                        // is not running.
                        service.test();

                        // Ignore timeout for the calls that follow, which may wait on the user.
                        service.Timeout = Timeout.Infinite;

                        // Return the proxy
                        return service;
                    }
                    catch (Exception)
                    {}
                }

                // If the properties file did not exist or if connecting to the service failed,
                // then inform the user and return null.
                if (alertIfUnavailable)
                {
                    ShowOfflineMessage();
                }
                return null;
            }

            /// <summary>
            /// Informs the user that the Workplace Assistant could not be reached.
            /// </summary>
            private static void ShowOfflineMessage()
            {
                ResourceSet resources = I18nUtil.GetResourceSet();
                MessageBox.Show(resources.GetString("assistant_offline_error_text"), resources.GetString("error_dialog_caption"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            /// <summary>
            /// Convenience method for finding the Workplace Assistant directory by checking which ever
            /// standard location is present on the machine.
            /// </summary>
            /// <returns>The path to the Workplace Assistant directory.</returns>
            public static String GetAssistantDirectory()
            {
                // Check the various standard locations for the .workplaceassistant directory
                // We must handle the different ways the path can look on different machines.
                String desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                // The parent of the desktop folder, so a desktop under a user's profile gives the
                // profile directory.
                String desktopParentPath = new DirectoryInfo(desktopPath).Parent.FullName;
                String assistantPath = Path.Combine(desktopParentPath, ASSISTANT_DIRECTORY_NAME);
                if (Directory.Exists(assistantPath))
                {
                    return assistantPath;
                }
                else
                {
                    // Second candidate, the directory named by the USERPROFILE environment
                    // variable.
                    String userProfilePath = Environment.GetEnvironmentVariable("USERPROFILE");
                    assistantPath = Path.Combine(userProfilePath, ASSISTANT_DIRECTORY_NAME);
                    if (Directory.Exists(assistantPath))
                    {
                        return assistantPath;
                    }
                    else
                    {
                        String appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        // Third candidate, the parent of the roaming application-data folder.
                        String userPath = new DirectoryInfo(appDataPath).Parent.FullName;
                        assistantPath = Path.Combine(userPath, ASSISTANT_DIRECTORY_NAME);
                        if (Directory.Exists(assistantPath))
                        {
                            return assistantPath;
                        }
                        else
                        {
                            // If no match was found correctly, just default to the Windows directory as a last
                            // ditch effort.  This should never occur unless the user is running a strangely-configured
                            // copy of Windows or the Workplace Assistant is not running.
                            return Path.Combine("\\Windows", ASSISTANT_DIRECTORY_NAME);
                        }
                    }
                }
            }

            /// <summary>
            /// Checks to see if a file path may be an assistant file, that is whether
            /// any of its parent directories is a .workplaceassistant directory.
            /// </summary>
            /// <param name="path">the file path to check</param>
            /// <returns>true if the file lies within a .workplaceassistant directory, false otherwise.</returns>
            public static bool IsPossibleAssistantFile(String path)
            {
                // Relative paths are rejected before FileInfo can resolve them against the working
                // directory.
                if (!Path.IsPathRooted(path))
                {
                    return false;
                }
                for (DirectoryInfo current = new FileInfo(path).Directory; current != null; current = current.Parent)
                {
                    // This is an exact, case-sensitive match on each ancestor directory's name.
                    // The file name itself is never compared.
                    if (current.Name.Equals(ASSISTANT_DIRECTORY_NAME))
                    {
                        return true;
                    }
                }

                // If none of the parent directories are .workplaceassistant directories, then return false.
                return false;
            }

            /// <summary>
            /// Internal service proxy that disables HTTP keep-alive on its requests.
            /// </summary>
            private class AssistantHelperServiceProxy : AssistantHelperService
            {
                protected override System.Net.WebRequest GetWebRequest(System.Uri uri)
                {
                    System.Net.WebRequest webRequest = base.GetWebRequest(uri);
                    // With keep-alive off, every service call opens a new connection.
                    if (webRequest is System.Net.HttpWebRequest)
                        (webRequest as System.Net.HttpWebRequest).KeepAlive = false;
                    return webRequest;
                }
            }
        }

        public class Workaround
        {
            /// <summary>
            /// Utility method for performing a) invoking code which might pertain to locale (e.g. parsing dates)
            /// with a fixed locale (currently US), and b) restoring whatever locale the current thread has.
            /// </summary>
            /// <typeparam name="T">Type of return.</typeparam>
            /// <param name="runnable">Code to invoke within the default locale.</param>
            /// <returns>Return value of invoking method.</returns>
            public static T InDefaultLocale<T>(Runnable<T> runnable)
            {
                Thread currentThread = Thread.CurrentThread;

                CultureInfo previousLocale = currentThread.CurrentCulture;

                try
                {
                    // en-US is fixed for the call, and the previous culture is restored in finally
                    // even if Run throws.
                    currentThread.CurrentCulture = new CultureInfo("en-US");

                    return runnable.Run();
                }
                finally
                {
                    currentThread.CurrentCulture = previousLocale;
                }
            }
        }
    }
}
