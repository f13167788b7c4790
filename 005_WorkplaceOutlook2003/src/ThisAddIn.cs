using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Workplace.Base.Controller;
using Workplace.Base.Util;
using Workplace.Outlook_2003.Controller;
using Outlook=Microsoft.Office.Interop.Outlook;
using Workplace.Base.Util.Wrapper;
using Workplace.Outlook_2003.UI;
using Workplace.Outlook_2003.Util;

namespace Workplace.Outlook_2003
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// used to store initialized and added explorers
        /// </summary>
        Dictionary<Guid, ExplorerWrapper> wrappedExplorers;
        /// <summary>
        /// used to store initialized and added inspectors
        /// </summary>
        Dictionary<Guid, InspectorWrapper> wrappedInspectors;
        /// <summary>
        /// reference to explorer collection
        /// </summary>
        Outlook.Explorers explorers;
        /// <summary>
        /// reference to inspector collection
        /// </summary>
        Outlook.Inspectors inspectors;
        /// <summary>
        /// reference to currently active inspector, null if no inspector is currently (or last) active
        /// </summary>
        Outlook.Inspector activeInspector;
        AssistantPoller poller;

        #region ... VSTO Generated Code ...
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(this.ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(this.ThisAddIn_Shutdown);
        }
        #endregion

        private object missing = Type.Missing;
        
        /// <summary>
        /// this is the start of our magic upstream. everything beginns here!
        /// we prepare some things and listen to the OutlookApplication to become notified about opened or created Explorers or Inspectors.
        /// </summary>
        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            LogUtil.Debug("New Outlook");
            
            // used to track opened explorer- and inspector-windows
            wrappedExplorers = new Dictionary<Guid,ExplorerWrapper>();
            wrappedInspectors = new Dictionary<Guid,InspectorWrapper>();

            // prepare usage of the new UI concept from Vista
            System.Windows.Forms.Application.EnableVisualStyles();

            // get object references
            explorers = this.Application.Explorers;
            inspectors = this.Application.Inspectors;            
            // The poller must exist before windows are wired, since wiring reads its current
            // state.
            poller = new AssistantPoller();

            // extend already opened windows (explorer/inspector) with our controls
            foreach (Outlook.Explorer explorer in explorers)
                explorers_ExistingExplorer(explorer);
            // Existing windows are handled before subscribing to new-window events.
            foreach (Outlook.Inspector inspector in inspectors)
                inspectors_ExistingInspector(inspector);

            // register our listeners to receive events when new windows (explorer/inspector) are opened
            inspectors.NewInspector += new Outlook.InspectorsEvents_NewInspectorEventHandler(inspectors_NewInspector);
            explorers.NewExplorer += new Outlook.ExplorersEvents_NewExplorerEventHandler(explorers_NewExplorer);

            // Started once every window listens to it; its first poll enables the buttons.
            poller.Start();
        }

        /// <summary>
        /// fust a bit shutdown logic. nothing special.
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            // The poller's thread would keep Outlook from ending.
            poller.Stop();
            LogUtil.Dispose();
        }

        /// <summary>
        /// start our UI for every new explorer-window and register some UI-update listeners to get notified about state changes
        /// </summary>
        /// <param name="Explorer"></param>
        private void explorers_NewExplorer(Outlook.Explorer Explorer)
        {
            if (!ExplorerUI.Accepts(Explorer))
            {
                return;
            }

            ExplorerWrapper wrapper = WrapExplorer(Explorer);

            // The UI is built on first activation only; the null check stops later activations
            // from building a second one.
            ExplorerUI explorerUI = null;
            wrapper.Activated += delegate()
                {
                    if (explorerUI == null) 
                    {
                        explorerUI = wireExplorerUI(wrapper);
                    }                 
                };
        }

        /// <summary>
        /// start our UI for every explorer-window that was opened before we were started.
        /// </summary>
        /// <param name="Explorer"></param>
        private void explorers_ExistingExplorer(Outlook.Explorer Explorer)
        {
            if (!ExplorerUI.Accepts(Explorer))
                return;

            // Windows already open at startup are wired at once, since they will not raise a
            // new-window event.
            wireExplorerUI(WrapExplorer(Explorer));
        }

        private ExplorerUI wireExplorerUI(ExplorerWrapper wrapper) 
        {
            ExplorerUI explorerUI = new ExplorerUI(wrapper, new ExplorerPublishController(wrapper), poller.GetCurrentState());
            // An attach failure is shown but does not stop wiring; the close handler and state
            // subscription are still registered.
            try
            {
                explorerUI.Attach();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }

            // Unsubscribing before Detach keeps the poller from refreshing controls that are being
            // removed.
            wrapper.Closed += delegate()
                {
                    poller.StateChanged -= explorerUI.RefreshState;
                    explorerUI.Detach();
                };

            // Subscribed after Attach so the first state change finds the buttons already created.
            poller.StateChanged += explorerUI.RefreshState;

            return explorerUI;
        }

        /// <summary>
        /// start our UI for every new inspector-window and register some UI-update listeners to get notified about state changes
        /// </summary>
        /// <param name="Inspector"></param>
        private void inspectors_NewInspector(Outlook.Inspector Inspector)
        {
            inspectors_ExistingInspector(Inspector);
        }

        /// <summary>
        /// start our UI for every inspector-window that was opened before we were started.
        /// </summary>
        /// <param name="Inspector"></param>
        private void inspectors_ExistingInspector(Outlook.Inspector Inspector)
        {
            if (!InspectorUIFactory.Accepts(Inspector))
                return;

            wireInspectorUI(WrapInspector(Inspector));
        }

        private InspectorUI wireInspectorUI(InspectorWrapper wrapper) 
        {
            // Callers have checked Accepts, so Create does not return null here.
            InspectorUI inspectorUI = InspectorUIFactory.Create(wrapper, poller.GetCurrentState());
            try
            {
                inspectorUI.Attach();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }

            // Same teardown order as for explorers: unsubscribe from the poller, then detach.
            wrapper.Closed += delegate()
                {
                    poller.StateChanged -= inspectorUI.RefreshState;
                    inspectorUI.Detach();
                };

            poller.StateChanged += inspectorUI.RefreshState;

            return inspectorUI;
        }

        /// <summary>
        /// wrap explorer with <em>Wrapped</em> class and keep track of it
        /// </summary>
        /// <param name="explorer"></param>
        /// <returns><em>Wrapped</em> <see cref="Explorer"/></returns>
        private ExplorerWrapper WrapExplorer(Outlook.Explorer explorer)
        {
            ExplorerWrapper wrappedExplorer = new ExplorerWrapper(explorer);
            Guid id = wrappedExplorer.Id;

            wrappedExplorer.Closed += delegate() { wrappedExplorers.Remove(id); };
            // Keeping the wrapper in the map holds a reference to it until the window closes and
            // removes its entry.
            wrappedExplorers[id] = wrappedExplorer;

            return wrappedExplorer;
        }

        /// <summary>
        /// wrap inspector with <em>Wrapped</em> class and keep track of it
        /// </summary>
        /// <param name="inspector"></param>
        /// <returns><em>Wrapped</em> <see cref="Inspector"/></returns>
        private InspectorWrapper WrapInspector(Outlook.Inspector inspector)
        {
          // Activity is decided by comparing with the last activated inspector, which the
          // Activated and Deactivated handlers below keep current.
          InspectorWrapper wrappedInspector = new InspectorWrapper(inspector, delegate() { return inspector == activeInspector; });
          Guid id = wrappedInspector.Id;

          wrappedInspector.Activated += delegate() { activeInspector = inspector; };
          // Deactivation clears the active inspector, so no inspector counts as active until
          // another is activated.
          wrappedInspector.Deactivated += delegate() { activeInspector = null; };
          wrappedInspector.Closed += delegate() { wrappedInspectors.Remove(id); };      
          wrappedInspectors[id] = wrappedInspector;

          return wrappedInspector;
        }
    }
}
