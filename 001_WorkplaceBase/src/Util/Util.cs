using System;
using System.Windows.Forms;
using Workplace.Base.Resources;
using System.Web.Services.Protocols;
using Workplace.Base.Util;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Xml.Serialization;

namespace Workplace.Base.Util {
    /// <summary>
    /// Utility for Logging internal operations. Logs are written to the assistant directory.
    /// </summary>
    /// <remarks>
    /// When a file named 'ms-office-debug' exists in the assistant directory, debug messages will be logged as well.
    /// When 'tail.exe' exists in the assistant directory, it is started to follow the log file.
    /// </remarks>
    public class LogUtil {
        private const string BASE_LOG_NAME = "ms-office-";
        private const string TAIL_EXECUTABLE = "tail.exe";

        private static StreamWriter writer;
        private static bool debugEnabled = false;
        private static bool tailEnabled = false;
        private static Process p;

        /// <summary>
        /// Runs once on the first use of any LogUtil member, so that first call opens the log file
        /// and may start tail.
        /// </summary>
        static LogUtil() {
            Init();
        }

        private static void Init() {
            String assistantDir = AssistantUtil.GetAssistantDirectory();
            // Old logs are pruned before picking a name, so freed low numbers are reused.
            RemoveOldLogs(assistantDir);

            // Takes the first unused number: with ms-office-0.log and ms-office-1.log present,
            // this instance writes ms-office-2.log.
            int i = -1;
            String path;
            do {
                i ++;
                path = Path.Combine(assistantDir, BASE_LOG_NAME + i + ".log");
            } while(File.Exists(path));

            writer = new StreamWriter (new FileStream (path, FileMode.Create, FileAccess.Write));
			// Flushes every line so a crash loses nothing and tail shows each entry at once.
			writer.AutoFlush = true;

            // Checked only once here; creating the flag file later has no effect until the add-in
            // restarts.
            debugEnabled = File.Exists (Path.Combine(assistantDir, "ms-office-debug"));
            tailEnabled = File.Exists (Path.Combine(assistantDir, TAIL_EXECUTABLE));

            Info ("Log initialized");

            if (tailEnabled) {
                p = new Process();
                p.StartInfo.FileName = Path.Combine(assistantDir, TAIL_EXECUTABLE);
                // The path is quoted so a log directory containing spaces stays one argument.
                p.StartInfo.Arguments = "-f \"" + path + "\"";
                p.Start();
            }
        }

        private static void RemoveOldLogs(String logDir) {
            TimeSpan diff;
            string[] oldLogs = Directory.GetFiles(logDir, BASE_LOG_NAME + "*.log");
            foreach (string log in oldLogs) {
                // Age is taken from the last access time, not the write time. A log in use by
                // another instance cannot be deleted, and that failure is ignored.
                diff = DateTime.Now - File.GetLastAccessTime(log);
                if (diff.TotalHours > 24) {
                    try {
                        File.Delete(log);
                    } catch (Exception) {
                        // lock file of another instance, ignore!
                    }
                }
            }
        }

        public static void Error(Exception e) {
            Error (e.ToString ());
        }

        public static void Error(String msg) {
            WriteLine (msg, "ERROR");
        }

        public static void Warn(String msg) {
            WriteLine (msg, "WARN ");
        }

        public static void Info(String msg) {
            WriteLine (msg, "INFO ");
        }

        /// <summary>
        /// Callers check IsDebugEnabled before building costly messages; this check alone still
        /// drops the line.
        /// </summary>
        public static void Debug(String msg) {
            if (!debugEnabled)
                return;

           WriteLine (msg, "DEBUG");
        }

        /// <summary>
        /// Throws if called after Dispose, because writer is null by then.
        /// </summary>
        private static void WriteLine(String msg, String prio) {
            writer.WriteLine ("[" + GetDateTimeStamp() + "] " + prio + " - " + msg);
        }

        private static String GetDateTimeStamp() {
            DateTime now = DateTime.Now;
            // Date and time follow the current culture, so the format differs between machines.
            String timeStamp = now.ToShortDateString() + " " + now.ToLongTimeString();
            return timeStamp;
        }

        private static StreamWriter GetWriter() {
            return writer;
        }

        public static bool IsDebugEnabled() {
            return debugEnabled;
        }

        /// <summary>
        /// Only asks tail to close its window; it does not wait or kill the process.
        /// </summary>
        public static void Dispose() {
            if (tailEnabled && p != null) {
                p.CloseMainWindow();
                p = null;
            }

            if (writer != null) {
                writer.Close();
                writer = null;
            }
        }
    }

    public class I18nUtil {
        private static ResourceSet locRS;

        /// <summary>
        /// The resource set is cached on first use, so later changes to CurrentCulture are ignored.
        /// It uses CurrentCulture, not CurrentUICulture like PluginResources.
        /// </summary>
        public static ResourceSet GetResourceSet() {
            if (locRS == null) {
                ResourceManager resman = new ResourceManager("Workplace.Base.Resources.PluginResources", typeof(I18nUtil).Assembly);
                locRS = resman.GetResourceSet (CultureInfo.CurrentCulture, true, true);
            }

            return locRS;
        }
    }

    public class ExceptionUtil {

        /// <summary>
        /// Displays an MessageBox with a localized message (from PluginResources.resx) and the default
        /// caption from 'error_dialog_caption'.
        /// </summary>
        /// <param name="messageKey">messageKey from PluginResources.resx</param>
        public static void ShowLocalizedError(String messageKey) {
            ShowLocalizedError (messageKey, "error_dialog_caption");
        }

        /// <summary>
        /// Displays an MessageBox with a localized message and caption (from PluginResources.resx).
        /// </summary>
        /// <param name="messageKey">text key from PluginResources.resx</param>
        /// <param name="captionKey">title key from PluginResources.resx</param>
        public static void ShowLocalizedError(String messageKey, String captionKey) {
            ResourceSet resources = I18nUtil.GetResourceSet();
            ShowError (resources.GetString (messageKey), resources.GetString (captionKey));
        }

        /// <summary>
        /// Displays an MessageBox with a localized message and the default caption from 'error_dialog_caption'.
        /// </summary>
        /// <param name="messageKey">text key from PluginResources.resx</param>
        /// <param name="args">args that get formatted into the complete string</param>
        public static void ShowLocalizedError(String messageKey, params Object[] args) {
            // With no args, this overload and the two-string one are chosen by type; passing two
            // strings calls the caption overload, not this one.
            ResourceSet resources = I18nUtil.GetResourceSet ();
            String text = resources.GetString (messageKey);
            ShowError (String.Format(text, args), resources.GetString ("error_dialog_caption"));
        }

        /// <summary>
        /// Displays an MessageBox for a general Exception.
        /// </summary>
        /// <param name="e">the general exception</param>
        /// <remarks>You can customize the message with the key 'error_dialog_general_text' in PluginResources.resx. '{0}' will be replaced with the exception's message.</remarks>
        public static void ShowLocalizedError(Exception e) {
            // Used as the {0} argument, the exception is formatted with ToString, which includes
            // the type and stack.
            ShowLocalizedError("error_dialog_general_text", e);
        }

        /// <summary>
        /// Displays an MessageBox for a SoapException.
        /// </summary>
        /// <param name="e">the SoapException</param>
        /// <remarks>You can customize the message with the key 'soap_error_detail_text' or 'soap_error_general_text' in PluginResources.resx. '{0}' will be replaced with the exception's detail, '{1}' will be replaced with the exception's message.</remarks>
        public static void ShowLocalizedError(SoapException e) {
            // The detail's text fills {0} and the exception fills {1} in the detail text.
            if (e.Detail == null) {
                ShowLocalizedError ("soap_error_general_text", e);
            } else {
                ShowLocalizedError ("soap_error_detail_text", e.Detail.InnerText, e);
            }
        }

        /// <summary>
        /// Shows a MessageBox with a red stop sign.
        /// </summary>
        /// <param name="text">text of message box</param>
        /// <param name="caption">caption of message box</param>
        private static void ShowError(String text, String caption) {
            MessageBox.Show (text, caption, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
    }
}
