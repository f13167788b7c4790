/*
 * Writes timestamped log lines to a new file in the Assistant directory, opened by the static
 * constructor on first use of the class. Startup deletes logs not accessed for 24 hours, then
 * picks the first unused ms-outlook-N.log name. Debug output is on only when a ms-outlook-debug
 * file exists there. A tail.exe placed there is started to follow the log. Dispose closes the tail
 * window and the writer.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Workplace.Base.Util
{
	
	public class LogUtil
	{
		private static StreamWriter writer = null;
		private static bool debugEnabled = false;
		private static bool tailEnabled = false;
		
		private static Process p = null;
		
		private const string BASE_LOG_NAME = "ms-outlook-";
		private const string TAIL_EXECUTABLE = "tail.exe";

		static LogUtil()
		{
			Init();
		}
		
		private static void Init()
		{
			string assistantDir = AssistantUtil.GetAssistantDirectory();
			
			RemoveOldLogs(assistantDir);
			
			string fullPath;
			// With -0 and -1 present, the loop stops at idx 2. Because old logs are removed first,
			// freed numbers are reused.
			int idx = -1;
			
			// seek a name that doesn't exist yet
			do
			{
				idx++;
				fullPath = Path.Combine(assistantDir, BASE_LOG_NAME + idx + ".log");
			}
			while(File.Exists(fullPath));
			
			writer = new StreamWriter(new FileStream(fullPath, FileMode.Create, FileAccess.Write));
			// AutoFlush writes each line to disk at once, so a tail reader sees it immediately.
			writer.AutoFlush = true;
			
			debugEnabled = File.Exists(Path.Combine(assistantDir, "ms-outlook-debug"));
			tailEnabled = File.Exists(Path.Combine(assistantDir, TAIL_EXECUTABLE));
			
			Info("Log initialized");
			
			if(tailEnabled)
			{
				p = new Process();
				p.StartInfo.FileName = Path.Combine(assistantDir, TAIL_EXECUTABLE);
				p.StartInfo.Arguments = "-f \"" + fullPath + "\"";
				p.Start();
			}
		}
		
		private static void RemoveOldLogs(string logDir)
		{
			/* maintenance, delete old log files */
			string[] oldfiles = Directory.GetFiles(logDir, BASE_LOG_NAME + "*.log");
			
			TimeSpan ts;
			
			foreach(string oldFile in oldfiles)
			{
				// Age is measured from the last access time, not the creation time.
				ts = DateTime.Now - File.GetLastAccessTime(oldFile);
				
				if(ts.TotalHours > 24)
				{
					try
					{
						File.Delete(oldFile);
					}
					catch(Exception) {}
				}
			}
		}
		
		public static void Error(Exception e)
		{
			Error(e.ToString());
		}
		
		public static void Error(string msg)
		{
			WriteLine(msg, "ERROR");
		}
		
		public static void Warn(string msg)
		{
			WriteLine(msg, "WARN ");
		}
		
		public static void Info(string msg)
		{
			WriteLine(msg, "INFO ");
		}
		
		public static void Debug(string msg)
		{
			if(! debugEnabled)
			{
				return;
			}
			
			WriteLine(msg, "DEBUG");
		}
		
		/// <summary>
		/// The priority labels are all five characters wide, which keeps messages aligned.
		/// </summary>
		private static void WriteLine(string msg, string prio)
		{
			writer.WriteLine("[" + GetDateTimeStamp() + "] " + prio + " - " + msg);
		}
		
		private static string GetDateTimeStamp()
		{
			DateTime now = DateTime.Now;
			return now.ToShortDateString() + " " + now.ToLongTimeString();
		}
		
		private static StreamWriter GetWriter()
		{
			return writer;
		}
		
		public static bool IsDebugEnabled()
		{
			return debugEnabled;
		}

		public static void Dispose()
		{
			if(tailEnabled && p != null)
			{
				p.CloseMainWindow();
				p = null;
			}
			
			if(writer != null)
			{
				writer.Close();
				writer = null;
			}
		}
	}
}
