/*
 * Wires the Workplace user interface into Outlook's explorer and inspector windows for the life of
 * the add-in. Startup wraps the windows already open, subscribes to new ones, and connects the
 * application UI and each window UI to the poller's StateChanged event before starting the poller.
 * Each wrapper stays in a Guid-keyed dictionary until its Closed event removes it. The same Closed
 * event unsubscribes the window's UI from the poller and detaches it. RequestService hands out
 * services from the lazily created ApplicationUI and falls back to the base add-in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Workplace.Base.Util;
using Workplace.Outlook_2007.UI;
using Workplace.Outlook_2007.Util;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Workplace.Outlook_2007
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Source of the online state: each UI reads the current state when it is created and then
        /// follows StateChanged.
        /// </summary>
        private AssistantPoller poller = new AssistantPoller();
        private object missing = System.Type.Missing;

        /// <summary>
        /// Open window wrappers keyed by wrapper Id; each entry is removed by its own wrapper's
        /// Closed event.
        /// </summary>
        private Dictionary<Guid, ExplorerWrapper> wrappedExplorers;
        private Dictionary<Guid, InspectorWrapper> wrappedInspectors;

        private Outlook.Explorers explorers;
        private Outlook.Inspectors inspectors;

        private ApplicationUI appUI;

        /// <summary>
        /// Windows already open are wired before the new-window events are subscribed. The poller
        /// starts last, once every UI listens to it.
        /// </summary>
        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            if (LogUtil.IsDebugEnabled())
                LogUtil.Debug("New Outlook");

            wrappedExplorers = new Dictionary<Guid, ExplorerWrapper>();
            wrappedInspectors = new Dictionary<Guid, InspectorWrapper>();

            // Held in fields so the objects raising NewExplorer and NewInspector stay referenced
            // for as long as the handlers are attached.
            explorers = this.Application.Explorers;
            inspectors = this.Application.Inspectors;

            foreach (Outlook.Explorer explorer in explorers)
                explorers_ExistingExplorer(explorer);

            foreach (Outlook.Inspector inspector in inspectors)
                inspectors_ExistingInspector(inspector);

            explorers.NewExplorer += new Outlook.ExplorersEvents_NewExplorerEventHandler(explorers_NewExplorer);
            inspectors.NewInspector += new Outlook.InspectorsEvents_NewInspectorEventHandler(inspectors_NewInspector);

            // getAppUI creates the ApplicationUI here unless RequestService already did.
            poller.StateChanged += getAppUI().RefreshState;

            poller.Start();
        }

        /// <summary>
        /// Stopping the poller ends its thread, so Outlook can end.
        /// </summary>
        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            poller.Stop();

            LogUtil.Dispose();
        }

        #region Events for root objects

        /// <summary>
        /// Wiring waits for the first activation. The captured explorerUI ensures a window that is
        /// activated repeatedly is wired only once.
        /// </summary>
        private void explorers_NewExplorer(Outlook.Explorer Explorer)
        {
            if (ExplorerUI.Accepts(Explorer))
            {
                ExplorerWrapper wrapper = WrapExplorer(Explorer);
                ExplorerUI explorerUI = null;
                wrapper.Activated += delegate
                {
                    if (explorerUI == null)
                        explorerUI = wireExplorerUI(wrapper);
                };
            }
        }

        private void explorers_ExistingExplorer(Outlook.Explorer Explorer)
        {
            if (ExplorerUI.Accepts(Explorer))
                wireExplorerUI(WrapExplorer(Explorer));
        }

        private ExplorerUI wireExplorerUI(ExplorerWrapper wrapper)
        {
            // The UI starts from the poller's current state; later changes reach it through
            // RefreshState.
            ExplorerUI ui = new ExplorerUI(wrapper, new Workplace.Outlook_2007.Controller.ExplorerPublishController(wrapper), poller.GetCurrentState());
            try
            {
                ui.Attach();
            }
            catch (Exception e)
            {
                // A failed Attach is shown to the user instead of propagating. The UI is still
                // given its Closed handler and its poller subscription below.
                MessageBox.Show(e.ToString());
            }
            
            // On close the UI stops listening to the poller before its controls are taken down.
            wrapper.Closed += delegate
            {
                poller.StateChanged -= ui.RefreshState;

                ui.Detach();
            };

            poller.StateChanged += ui.RefreshState;

            return ui;
        }

        private void inspectors_NewInspector(Outlook.Inspector Inspector)
        {
            // New inspectors are wired at once, unlike new explorers, which wait for their first
            // activation.
            inspectors_ExistingInspector(Inspector);
        }

        private void inspectors_ExistingInspector(Outlook.Inspector Inspector)
        {
            if (InspectorUIFactory.Accepts(Inspector))
                wireInspectorUI(WrapInspector(Inspector));
        }

        private InspectorUI wireInspectorUI(InspectorWrapper wrapper)
        {
            // The factory returns the InspectorUI for this window, started from the current online
            // state.
            InspectorUI ui = InspectorUIFactory.Create(wrapper, poller.GetCurrentState());
            try
            {
                ui.Attach();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }

            wrapper.Closed += delegate
            {
                poller.StateChanged -= ui.RefreshState;

                ui.Detach();
            };

            poller.StateChanged += ui.RefreshState;

            return ui;
        }

        #endregion

        private ExplorerWrapper WrapExplorer(Outlook.Explorer explorer)
        {
            ExplorerWrapper wrappedExplorer = new ExplorerWrapper(explorer);

            // The Id is copied to a local so the Closed handler removes exactly this entry.
            Guid key = wrappedExplorer.Id;

            wrappedExplorer.Closed += delegate
            {
                wrappedExplorers.Remove(key);
            };

            // The indexer replaces an entry with the same Id, where Add would throw.
            wrappedExplorers[key] = wrappedExplorer;

            return wrappedExplorer;
        }

        private InspectorWrapper WrapInspector(Outlook.Inspector inspector)
        {
            InspectorWrapper wrappedInspector = new InspectorWrapper(inspector);

            Guid key = wrappedInspector.Id;

            wrappedInspector.Closed += delegate
            {
                wrappedInspectors.Remove(key);
            };

            wrappedInspectors[key] = wrappedInspector;

            return wrappedInspector;
        }

        /// <summary>
        /// Created on the first call, whether that comes from Startup or from RequestService.
        /// </summary>
        private ApplicationUI getAppUI()
        {
            if (this.appUI == null)
                this.appUI = new ApplicationUI(this.Application, poller.GetCurrentState());

            return this.appUI;
        }

        /// <summary>
        /// A service the ApplicationUI provides wins; a null answer falls through to the base
        /// add-in.
        /// </summary>
        protected override object RequestService(Guid serviceGuid)
        {
            object res = getAppUI().RequestService(serviceGuid);
            if (res != null)
                return res;

            return base.RequestService(serviceGuid);
        }

        /// <summary>
        /// Run by FinishInitialization in the designer part before OnStartup, so both handlers are
        /// in place when Startup is raised.
        /// </summary>
        private void InternalStartup()
        {
            Startup += new System.EventHandler(ThisAddIn_Startup);
            Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
    }
}
