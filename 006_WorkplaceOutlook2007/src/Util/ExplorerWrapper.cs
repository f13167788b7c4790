/*
 * Adapts an Outlook explorer window to the generic Wrapper base by routing the window's Activate,
 * Deactivate and Close events to the handlers inherited from Wrapper. The cast to
 * ExplorerEvents_10_Event picks the events, because Explorer also has methods named Activate and
 * Close.
 */
using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Util.Wrapper;

namespace Workplace.Outlook_2007.Util
{
    class ExplorerWrapper : Wrapper<Explorer>
    {
        public ExplorerWrapper(Explorer explorer) : base(explorer)
        {
        }

        protected override void AddEventListeners()
        {
            ((ExplorerEvents_10_Event)Wrapped).Activate += new ExplorerEvents_10_ActivateEventHandler(Wrapper_Activate);
            ((ExplorerEvents_10_Event)Wrapped).Deactivate += new ExplorerEvents_10_DeactivateEventHandler(Wrapper_Deactivate);
            ((ExplorerEvents_10_Event)Wrapped).Close += new ExplorerEvents_10_CloseEventHandler(Wrapper_Close);
        }

        /// <summary>
        /// Removes the same three handlers; the new delegates equal the ones added above.
        /// </summary>
        protected override void RemoveEventListeners()
        {
            ((ExplorerEvents_10_Event)Wrapped).Activate -= new ExplorerEvents_10_ActivateEventHandler(Wrapper_Activate);
            ((ExplorerEvents_10_Event)Wrapped).Deactivate -= new ExplorerEvents_10_DeactivateEventHandler(Wrapper_Deactivate);
            ((ExplorerEvents_10_Event)Wrapped).Close -= new ExplorerEvents_10_CloseEventHandler(Wrapper_Close);
        }
    }
}
