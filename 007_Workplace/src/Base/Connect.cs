using System;
using Extensibility;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Web.Services.Protocols;

using Workplace.Base.Util;
using Workplace.Base.Excel;
using Workplace.Base.PowerPoint;
using Workplace.Base.Word;
using Workplace.Plugin.Word;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;

using Application = System.Object;

namespace Workplace.Base {
	/// <summary>
	///   The object for implementing an Add-in.
	/// </summary>
	[GuidAttribute("9CBDDB9A-577B-43CA-A2CA-6E680BB70540"), ProgId("WorkplacePlugin.Connect")]
	public partial class Connect : IDTExtensibility2 {

		private const string WORD_MENU_TAG = "Workplace_WORD";
		
		private const string OUTLOOK_MENU_TAG = "WP_Menu";
		private const string OUTLOOK_COMMAND_BAR_NAME = "Workplace";

		/// <summary>
		///		Implements the constructor for the Add-in object.
		///		Place your initialization code within this method.
		/// </summary>
		public Connect() {
			LogUtil.Debug("Created Workplace Add-in");
		}

		/// <summary>
		///      Implements the OnConnection method of the IDTExtensibility2 interface.
		///      Receives notification that the Add-in is being loaded.
		/// </summary>
		/// <param term='application'>
		///      Root object of the host application.
		/// </param>
		/// <param term='connectMode'>
		///      Describes how the Add-in is being loaded.
		/// </param>
		/// <param term='addInInst'>
		///      Object representing this Add-in.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom) {
			LogUtil.Info("Loading Workplace Add-in");
			// Any failure during load is logged and swallowed, so the host application keeps
			// running without the add-in.
			try {
				_OnConnection(application, addInInst, custom);
				LogUtil.Info("Loading Workplace Add-in complete");
			} catch (System.Exception e) {
				LogUtil.Error(e);
			}
		}
		
		/// <summary>
		/// Order matters: the helper must exist and be initialized before the button handler and
		/// menu that use it are created.
		/// </summary>
		private void _OnConnection(object application, object addInInst, Array custom) {
			this.applicationObject = application;
			this.addInInstance = addInInst;
			
			if (LogUtil.IsDebugEnabled()) {
				LogUtil.Debug("Starting application helper");
			}
			
			helper = CreateApplicationHelper(applicationObject);
			
			if (LogUtil.IsDebugEnabled()) {
				LogUtil.Debug("Initializing application helper " + helper.GetType().ToString());
			}
			helper.Init();
			
			if (LogUtil.IsDebugEnabled()) {
				LogUtil.Debug("Initialized application helper");
				LogUtil.Debug("Initializing button handler");
			}

			buttonHandler = new ButtonHandler(helper);
			
			if (LogUtil.IsDebugEnabled()) {
				LogUtil.Debug("Initialized button handler");
			}
			InitializeMenu();
		}

		/// <summary>
		///     Implements the OnDisconnection method of the IDTExtensibility2 interface.
		///     Receives notification that the Add-in is being unloaded.
		/// </summary>
		/// <param term='disconnectMode'>
		///      Describes how the Add-in is being unloaded.
		/// </param>
		/// <param term='custom'>
		///      Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom) {
			LogUtil.Info("Unloading Workplace Add-in");
			try {
				_OnDisconnection(disconnectMode, custom);
				LogUtil.Info("Unloading Workplace Add-in complete");
			} catch (System.Exception e) {
				LogUtil.Error(e);
			}
			// The log is disposed even when unloading fails.
			LogUtil.Dispose();
		}
		
		private void _OnDisconnection(ext_DisconnectMode disconnectMode, Array custom) {
			// Delete the menu		
			CommandBarPopup menu = getMenu(helper.GetMenuBar(), WORD_MENU_TAG);
			if (menu != null) {
				menu.Delete(false);
			}
			
			if (LogUtil.IsDebugEnabled()) {
				LogUtil.Debug("Disposing helper...");
			}
			helper.PerformDispose();			
			if (LogUtil.IsDebugEnabled()) {
				LogUtil.Debug("Helper disposed");
			}
			
			// Drops COM references and forces a collection and finalizer pass so their runtime
			// callable wrappers are released at unload.
			helper = null;
			cbbOpen = null;
			cbbPublish = null;
			applicationObject = null;
			addInInstance = null;
			
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
		}

		/// <summary>
		///      Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
		///      Receives notification that the collection of Add-ins has changed.
		/// </summary>
		/// <param term='custom'>
		///      Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnAddInsUpdate(ref Array custom) {
		}

		/// <summary>
		///      Implements the OnStartupComplete method of the IDTExtensibility2 interface.
		///      Receives notification that the host application has completed loading.
		/// </summary>
		/// <param term='custom'>
		///      Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnStartupComplete(ref Array custom) {
		}

		/// <summary>
		///      Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
		///      Receives notification that the host application is being unloaded.
		/// </summary>
		/// <param term='custom'>
		///      Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnBeginShutdown(ref Array custom) {
		}
		
		
		/// <summary>
		/// Returns the first popup control on the bar whose Tag matches exactly, or null when there
		/// is none.
		/// </summary>
		private CommandBarPopup getMenu(CommandBar cmdBar, string tag) {
            foreach (CommandBarControl cmdControl in cmdBar.Controls) {
                if (cmdControl.Type == MsoControlType.msoControlPopup && tag.Equals(cmdControl.Tag))
                    return (CommandBarPopup)cmdControl;
            }
            return null;
		}
		
		/// <summary>
		/// Called on Word window activation: it shows this add-in's menu and hides the other tagged
		/// menu and command bar if they exist.
		/// </summary>
		private void ResetControls() {
			CommandBarPopup wordMenu = getMenu(helper.GetMenuBar(), WORD_MENU_TAG);
			if (wordMenu != null)
				wordMenu.Visible = true;
		
			CommandBarPopup outlookMenu = getMenu(helper.GetMenuBar(), OUTLOOK_MENU_TAG);
			if (outlookMenu != null)
				outlookMenu.Visible = false;
					
			foreach (CommandBar commandBar in helper.GetCommandBars()) {
				if (OUTLOOK_COMMAND_BAR_NAME.Equals(commandBar.Name)) {
					commandBar.Visible = false;
					// Only the first command bar with that name is hidden.
					break;
				}
			}
		}
		
		private ApplicationCallback createDefaultCallback() {
			return new ApplicationCallback("Microsoft Office");
		}
		
		/// <summary>
		/// The host is identified by its interop type; any other host throws, which makes
		/// OnConnection log the failure and load nothing.
		/// </summary>
		private ComApplicationHelper CreateApplicationHelper(Object applicationObject) {

			if (applicationObject is Microsoft.Office.Interop.Word.Application) {
				Microsoft.Office.Interop.Word.Application word = (Microsoft.Office.Interop.Word.Application) applicationObject;
				// Only Word gets a callback that resets the menus; Excel and PowerPoint use the
				// default callback.
				return new WordApplicationHelper(
					word,
					new WordApplicationCallback("Microsoft Office", new WordApplicationCallback.ResetControls(ResetControls)));
				
			} else if (applicationObject is Microsoft.Office.Interop.Excel.Application) {
				Microsoft.Office.Interop.Excel.Application excel = (Microsoft.Office.Interop.Excel.Application) applicationObject;
				return new ExcelApplicationHelper(excel, createDefaultCallback());
				
			} else if (applicationObject is Microsoft.Office.Interop.PowerPoint.Application) {
				Microsoft.Office.Interop.PowerPoint.Application powerpoint = (Microsoft.Office.Interop.PowerPoint.Application) applicationObject;
				return new PowerPointApplicationHelper(powerpoint, createDefaultCallback());
			
			} else {
				throw new System.Exception("Unsupported application " + applicationObject.GetType());
			}
		}

		private void Open_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
			buttonHandler.PerformOpenAction();
		}

		private void Publish_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault) {
			// Publish errors are shown to the user, not passed back to the host; SOAP faults and
			// other exceptions are handled the same way.
			try {
				buttonHandler.PerformPublishAction();
			} catch (SoapException e) {
				ExceptionUtil.ShowLocalizedError(e);
			} catch (Exception e) {
				ExceptionUtil.ShowLocalizedError(e);
			}
		}


		
		private CommandBarButton cbbOpen;
		private CommandBarButton cbbPublish;
		private ComApplicationHelper helper;
		private Application applicationObject;
		private Object addInInstance;		
		private ButtonHandler buttonHandler;
	}
}
