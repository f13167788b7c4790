/*
 * Adapts an Outlook inspector window to the generic Wrapper base by routing the window's Activate,
 * Deactivate and Close events to the handlers inherited from Wrapper. The cast to
 * InspectorEvents_10_Event picks the events, because Inspector also has methods named Activate and
 * Close.
 */
using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Util.Wrapper;

namespace Workplace.Outlook_2007.Util
{
    public class InspectorWrapper : Wrapper<Inspector>
    {
        public InspectorWrapper(Inspector inspector)
            : base(inspector)
        {
        }

        protected override void AddEventListeners()
        {
            ((InspectorEvents_10_Event)Wrapped).Activate += new InspectorEvents_10_ActivateEventHandler(Wrapper_Activate);
            ((InspectorEvents_10_Event)Wrapped).Deactivate += new InspectorEvents_10_DeactivateEventHandler(Wrapper_Deactivate);
            ((InspectorEvents_10_Event)Wrapped).Close += new InspectorEvents_10_CloseEventHandler(Wrapper_Close);
        }

        /// <summary>
        /// Removes the same three handlers; the new delegates equal the ones added above.
        /// </summary>
        protected override void RemoveEventListeners()
        {
            ((InspectorEvents_10_Event)Wrapped).Activate -= new InspectorEvents_10_ActivateEventHandler(Wrapper_Activate);
            ((InspectorEvents_10_Event)Wrapped).Deactivate -= new InspectorEvents_10_DeactivateEventHandler(Wrapper_Deactivate);
            ((InspectorEvents_10_Event)Wrapped).Close -= new InspectorEvents_10_CloseEventHandler(Wrapper_Close);
        }
    }
}
