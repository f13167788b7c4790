/*
 * Creates and checks web service clients for the local Workplace Assistant and its mail service.
 * Each request builds a new proxy and reads host and port from the .lockproperties file in the
 * Assistant directory. It points the proxy at the core or dynamic service path and calls the
 * service's test operation under a ten-second timeout. Only a proxy that passes is returned;
 * otherwise the result is null, optionally after a warning dialog. The mail service is tried only
 * after the Assistant reports the mail bundle active, which costs a second Assistant probe.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Web.Services;
using System.Web.Services.Protocols;
using Workplace.Base.AssistantService;
using Workplace.Base.MailService;

namespace Workplace.Base.Util
{	
	public class AssistantWsUtil
	{
		private const string PROPERTIES_FILE_NAME = ".lockproperties";
		
		private const string HOST_PROPERTY = "web.remote.host";
		private const string PORT_PROPERTY = "web.remote.port";
		
		private const string CORE_WS_PATH = "services";
		private const string DYNAMIC_WS_PATH = "osgi/axis/services";
		
		private const int TEST_TIMEOUT = 10 * 1000; // 10 seconds

		private const string MAIL_BUNDLE_NAME = "com.ralrerio.workplace.mail.plugin-assistant";

		/// <summary>
		/// Online means three checks pass in turn: the Assistant answers its test, it reports
		/// itself online, and the mail service is reachable.
		/// </summary>
		public static bool IsOnline()
		{
			AssistantHelperService assistant = GetAssistantService();
			
			if(assistant == null || !assistant.isAssistantOnline())
			{
				return false;
			}

			return GetMailService() != null;
		}

		public static AssistantHelperService GetAssistantService()
		{
			return GetAssistantService(false);
		}
		
		public static AssistantHelperService GetAssistantService(bool alertIfUnavailable)
		{
			AssistantHelperService ret = new AssistantServiceProxy();
			
			if(setupAndTest(ret, false, "WorkplaceAssistant", new TestDelegate(ret.test)))
			{
				return ret;
			}

			if(alertIfUnavailable)
			{
				ShowOfflineMessage();
			}

			return null;
		}
		
		public static MailHelperService GetMailService()
		{
			return GetMailService(false);
		}
		
		public static MailHelperService GetMailService(bool alertIfUnavailable)
		{		
			// Without the mail bundle no proxy is built. Both that case and a failed test show the
			// same dialog when one is requested.
			if(isMailBundlePresent())
			{
				MailHelperService ret = new MailServiceProxy();
				
				if(setupAndTest(ret, true, "Mail", new TestDelegate(ret.test)))
				{
					return ret;
				}
			}			
			else if(LogUtil.IsDebugEnabled())
			{
				LogUtil.Debug("Mail bundle not found");
			}
	
			if(alertIfUnavailable)
			{
				ShowMailUnavailMessage();
			}
				
			return null;
		}
		
		private static bool isMailBundlePresent()
		{
			try
			{				
				AssistantHelperService assistant = GetAssistantService(false);
				
				if(assistant == null)
				{
					return false;
				}
				
				// Any failure here, including a web call that throws, counts as the bundle being
				// absent.
				return assistant.isBundleActive(MAIL_BUNDLE_NAME);
			}
			catch(Exception e)
			{
				if(LogUtil.IsDebugEnabled())
				{
					LogUtil.Debug("Exception during mail bundle check: " + e.ToString());
				}
			}
			return false;
		}
		
		private static bool setupAndTest(HttpWebClientProtocol service, bool dynamic, string servicePath, TestDelegate testDelegate)
		{
			// A null URL, caused by a missing file or a missing host or port, fails the test
			// without any network call.
			string url = createUrl(dynamic, servicePath);
			
			if(url != null)
			{
				service.Url = url;
				// The test may take at most TEST_TIMEOUT, so a hung helper counts as unavailable.
				service.Timeout = TEST_TIMEOUT;
				
				try
				{
					// If the test throws, the timeout stays at ten seconds, but the caller then
					// gets null and drops the proxy.
					bool ok = testDelegate();
					// No timeout: later calls may wait for the user's answer in a dialog.
					service.Timeout = Timeout.Infinite;
					return ok;
				}
				catch(Exception e)
				{
					if(LogUtil.IsDebugEnabled())
					{
						LogUtil.Debug("Exception during service [" + servicePath + "] test: " + e.ToString());
					}
				}
			}

			return false;			
		}
		
		private static string createUrl(bool dynamic, string servicePath)
		{
			string propsPath = Path.Combine(AssistantUtil.GetAssistantDirectory(), PROPERTIES_FILE_NAME);
			
			if(File.Exists(propsPath))
			{
				PropertyHelper helper = new PropertyHelper(propsPath);
				
				string host = helper.getProperty(HOST_PROPERTY);
				string port = helper.getProperty(PORT_PROPERTY);
				
				if(host != null && port != null)
				{
					string wsPath = dynamic ? DYNAMIC_WS_PATH : CORE_WS_PATH;
					
					// For the dynamic Mail service the URL ends in
					// ":<port>/osgi/axis/services/Mail?wsdl"; the Assistant's ends in
					// "/services/WorkplaceAssistant?wsdl".
					return "http://" + host + ":" + port + "/" + wsPath + "/" + servicePath + "?wsdl";
				}
			}
			return null;
		}

		private static void ShowOfflineMessage()
		{
			MessageBox.Show(
				"There was an error connecting to the Workplace Assistant. " +
				"Please check if the Assistant is active and online.",
				"Error",
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning
			);
		}
		
		private static void ShowMailUnavailMessage()
		{
			MessageBox.Show(
				"There was an error connecting to the Workplace Assistant Mail Service.",
				"Error",
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning
			);
		}

		/// <summary>
		/// The proxies override request creation so that every call goes through FixRequest.
		/// </summary>
		private class AssistantServiceProxy : AssistantHelperService
		{
			protected override WebRequest GetWebRequest(Uri uri)
			{
				return FixRequest(base.GetWebRequest(uri));
			}
		}
		
		private class MailServiceProxy : MailHelperService
		{
			protected override WebRequest GetWebRequest(Uri uri)
			{
				return FixRequest(base.GetWebRequest(uri));
			}
		}
		
		private delegate bool TestDelegate();
		
		/// <summary>
		/// Turning off KeepAlive makes each HTTP request open its own connection instead of reusing
		/// a pooled one.
		/// </summary>
		private static WebRequest FixRequest(WebRequest request)
		{
			if(request is HttpWebRequest)
			{
				(request as HttpWebRequest).KeepAlive = false;
			}
			
			return request;
		}
	}
}
