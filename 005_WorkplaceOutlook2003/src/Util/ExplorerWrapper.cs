/*
 * Connects an Outlook explorer's Activate, Deactivate and Close events to the shared Wrapper base
 * handlers. ThisAddIn relies on the resulting Activated and Closed events to wire the explorer UI
 * and to drop the wrapper from its table.
 */
using Workplace.Base.Util.Wrapper;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Workplace.Outlook_2003.Util
{
    class ExplorerWrapper : Wrapper<Outlook.Explorer>
    {
        public ExplorerWrapper(Outlook.Explorer explorer)
            :base(explorer)
        {
        }

        protected override void AddEventListeners()
        {
            // The cast exposes the events interface; removal repeats the same cast so that the
            // handlers added here are the ones removed.
            Outlook.ExplorerEvents_10_Event events = (Outlook.ExplorerEvents_10_Event)Wrapped;
            events.Activate += new Outlook.ExplorerEvents_10_ActivateEventHandler(Wrapper_Activate);
            events.Deactivate += new Outlook.ExplorerEvents_10_DeactivateEventHandler(Wrapper_Deactivate);
            events.Close += new Outlook.ExplorerEvents_10_CloseEventHandler(Wrapper_Close);
        }

        protected override void RemoveEventListeners()
        {
            Outlook.ExplorerEvents_10_Event events = (Outlook.ExplorerEvents_10_Event)Wrapped;
            events.Activate -= new Outlook.ExplorerEvents_10_ActivateEventHandler(Wrapper_Activate);
            events.Deactivate -= new Outlook.ExplorerEvents_10_DeactivateEventHandler(Wrapper_Deactivate);
            events.Close -= new Outlook.ExplorerEvents_10_CloseEventHandler(Wrapper_Close);
        }
   }
}
