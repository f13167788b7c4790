/*
 * Runs the Workplace integration as an Excel add-in. Initialize gets the Excel Application from
 * the host, records the instance in Globals, creates the task pane collection and opens the
 * initialization bracket. FinishInitialization subscribes the Startup and Shutdown handlers and
 * then runs OnStartup. InitializeDataBindings closes the bracket that Initialize opened. When
 * Office requests ribbon extensibility, RequestService builds one WorkplaceRibbon together with a
 * single ExcelApplicationHelper shared with it. New, opened and closing workbooks then refresh
 * that ribbon, and shutdown disposes the helper and the log.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Office.Tools.Excel;
using Excel=Microsoft.Office.Interop.Excel;
using Office=Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Office.Tools;
using Microsoft.Office.Core;
using Microsoft.Win32;
using Workplace.Base;
using Workplace.Base.Util;

namespace Workplace.Excel_2007
{
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [global::Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    public sealed partial class ThisAddIn : global::Microsoft.Office.Tools.AddIn, global::Microsoft.VisualStudio.Tools.Applications.Runtime.IStartup {

        // Dynamic Stuff from workplace

        Workplace.Base.WorkplaceRibbon ribbon = null;

        /// <summary>
        /// Built lazily by CreateHelperIfNeeded and set back to null on shutdown; the ribbon holds
        /// the same instance.
        /// </summary>
        ExcelApplicationHelper helper = null;

        /// <summary>
        /// Each of the three workbook handlers only asks the ribbon to recompute its controls. They
        /// rely on RequestService having already built the ribbon.
        /// </summary>
        private void Application_NewWorkbook(Excel.Workbook Wb)
        {
            ribbon.Invalidate();
        }

        private void Application_WorkbookOpen(Excel.Workbook Wb)
        {
            ribbon.Invalidate();
        }

        private void Application_WorkbookBeforeClose(Excel.Workbook Wb, ref bool Cancel)
        {
            ribbon.Invalidate();
        }

        /// <summary>
        /// The first call builds the callback from the host application's name, constructs the
        /// helper and runs Init. Later calls return the same instance, so Init runs once unless
        /// shutdown has cleared the field.
        /// </summary>
        private ExcelApplicationHelper CreateHelperIfNeeded()
        {
            if (helper == null)
            {
                ApplicationCallback callback = new ApplicationCallback(Application.Name);
                helper = new ExcelApplicationHelper(callback, Application);
                helper.Init();
            }
            return helper;
        }

        /// <summary>
        /// Wires the three workbook handlers, which refresh the ribbon.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            Application.NewWorkbook += new Excel.AppEvents_NewWorkbookEventHandler(Application_NewWorkbook);
            Application.WorkbookOpen += new Excel.AppEvents_WorkbookOpenEventHandler(Application_WorkbookOpen);
            Application.WorkbookBeforeClose += new Excel.AppEvents_WorkbookBeforeCloseEventHandler(Application_WorkbookBeforeClose);
        }

        /// <summary>
        /// Disposes the helper before LogUtil. Clearing the field means a later
        /// CreateHelperIfNeeded would build a fresh helper.
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            if (helper != null)
            {
                helper.PerformDispose();
                helper = null;
            }
            LogUtil.Dispose();
        }

        /// <summary>
        /// For IRibbonExtensibility, the ribbon is created on the first request with this add-in's
        /// namespace and the shared helper. The same object is returned on every later request. Any
        /// other GUID goes to the base class.
        /// </summary>
        protected override object RequestService(Guid serviceGuid)
        {
            if (serviceGuid == typeof(Office.IRibbonExtensibility).GUID)
            {
                if (ribbon == null)
                {
                    ribbon = new WorkplaceRibbon(GetType().Namespace, CreateHelperIfNeeded());
                }
                return ribbon;
            }
            else
            {
                return base.RequestService(serviceGuid);
            }
        }

        /// <summary>
        /// Type.Missing stands for an omitted optional COM argument.
        /// </summary>
        private object missing = Type.Missing;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public void Initialize()
        {
            // The host services are fetched through the RuntimeCallback stored by the constructor.
            // The Excel Application is then obtained by its interop type name and cast.
            this.HostItemHost = ((global::Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider)(RuntimeCallback.GetService(typeof(global::Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider))));
            this.DataHost = ((global::Microsoft.VisualStudio.Tools.Applications.Runtime.ICachedDataProvider)(RuntimeCallback.GetService(typeof(global::Microsoft.VisualStudio.Tools.Applications.Runtime.ICachedDataProvider))));
            object hostObject = null;
            this.HostItemHost.GetHostObject("Microsoft.Office.Interop.Excel.Application", "Application", out hostObject);
            this.Application = ((global::Microsoft.Office.Interop.Excel.Application)(hostObject));
            // Globals.ThisAddIn accepts only one assignment, so a second run of Initialize throws
            // NotSupportedException here.
            Globals.ThisAddIn = this;
            global::System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            // InitializeControls must run before BeginInitialization, which calls BeginInit on the
            // CustomTaskPanes created here.
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
            this.BeginInitialization();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public void FinishInitialization()
        {
            // The Startup and Shutdown handlers are attached before OnStartup, so
            // ThisAddIn_Startup receives the startup event.
            this.InternalStartup();
            this.OnStartup();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeDataBindings()
        {
            // BindToData is empty, so in effect this call only closes the initialization bracket
            // opened in Initialize.
            this.BindToData();
            this.EndInitialization();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void OnShutdown()
        {
            // Task panes are disposed before the base shutdown runs.
            this.CustomTaskPanes.Dispose();
            base.OnShutdown();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeCachedData()
        {
            // Without a cached-data host there is nothing to fill. With one, data is filled only
            // once its cache is initialized.
            if ((this.DataHost == null))
            {
                return;
            }
            if (this.DataHost.IsCacheInitialized)
            {
                this.DataHost.FillCachedData(this);
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeData()
        {

        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void BindToData()
        {
        }
        
        /// <summary>
        /// Created by InitializeControls, so it stays null until Initialize runs.
        /// </summary>
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private global::Microsoft.VisualStudio.Tools.Applications.Runtime.IRuntimeServiceProvider RuntimeCallback;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private global::Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider HostItemHost;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private global::Microsoft.VisualStudio.Tools.Applications.Runtime.ICachedDataProvider DataHost;
        
        internal global::Microsoft.Office.Interop.Excel.Application Application;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        public ThisAddIn(global::Microsoft.VisualStudio.Tools.Applications.Runtime.IRuntimeServiceProvider RuntimeCallback) : 
                base(((global::Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider)(RuntimeCallback.GetService(typeof(global::Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider)))), RuntimeCallback, "AddIn", null, "ThisAddIn") {
            // Kept for the GetService lookups in Initialize and InitializeControls.
            this.RuntimeCallback = RuntimeCallback;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void StartCaching(System.String MemberName)
        {
            // These caching helpers call DataHost directly, so they apply only when the runtime
            // supplied an ICachedDataProvider.
            this.DataHost.StartCaching(this, MemberName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void StopCaching(System.String MemberName)
        {
            this.DataHost.StopCaching(this, MemberName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Boolean IsCached(System.String MemberName)
        {
            return this.DataHost.IsCached(this, MemberName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void BeginInitialization()
        {
            this.BeginInit();
            // Task panes enter initialization after the add-in itself, and EndInitialization
            // leaves in the reverse order.
            this.CustomTaskPanes.BeginInit();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void EndInitialization()
        {
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeControls()
        {
            this.CustomTaskPanes = new global::Microsoft.Office.Tools.CustomTaskPaneCollection(this.HostItemHost, RuntimeCallback, "CustomTaskPanes", this, "CustomTaskPanes");
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponents()
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Boolean NeedsFill(System.String MemberName)
        {
            return DataHost.NeedsFill(this, MemberName);
        }

        private void InternalStartup()
        {
            // Runs from FinishInitialization, before OnStartup.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    internal sealed class Globals {

        /// <summary>
        /// Static holder for the add-in instance; it stays null until Initialize assigns it.
        /// </summary>
        private static global::Workplace.Excel_2007.ThisAddIn _ThisAddIn;

        internal static global::Workplace.Excel_2007.ThisAddIn ThisAddIn
        {
            get
            {
                return Workplace.Excel_2007.Globals._ThisAddIn;
            }
            set
            {
                // Only an assignment made while the field is still null is kept. Any later
                // assignment throws NotSupportedException.
                if ((Workplace.Excel_2007.Globals._ThisAddIn == null))
                {
                    Workplace.Excel_2007.Globals._ThisAddIn = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }
    }
}
