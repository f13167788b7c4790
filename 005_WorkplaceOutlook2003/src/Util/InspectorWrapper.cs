/*
 * Connects an inspector's Activate, Deactivate and Close events to the Wrapper base. It also adds
 * IsActive, which answers by calling the delegate given at construction. ThisAddIn passes a
 * delegate that compares this inspector with the last activated one, a field that its Activated
 * and Deactivated handlers keep current.
 */
using Workplace.Base.Util.Wrapper;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Workplace.Outlook_2003.Util
{
    public class InspectorWrapper : Wrapper<Outlook.Inspector>
    {
        private IsActiveDelegate isActiveDelegate;

        public InspectorWrapper(Outlook.Inspector inspector, IsActiveDelegate IsActiveDelegate)
            : base(inspector)
        {
            isActiveDelegate = IsActiveDelegate;
        }

        protected override void AddEventListeners()
        {
            Outlook.InspectorEvents_10_Event events = (Outlook.InspectorEvents_10_Event)Wrapped;
            events.Activate += new Outlook.InspectorEvents_10_ActivateEventHandler(Wrapper_Activate);
            events.Deactivate += new Outlook.InspectorEvents_10_DeactivateEventHandler(Wrapper_Deactivate);
            events.Close += new Outlook.InspectorEvents_10_CloseEventHandler(Wrapper_Close);
        }

        protected override void RemoveEventListeners()
        {
            Outlook.InspectorEvents_10_Event events = (Outlook.InspectorEvents_10_Event)Wrapped;
            events.Activate -= new Outlook.InspectorEvents_10_ActivateEventHandler(Wrapper_Activate);
            events.Deactivate -= new Outlook.InspectorEvents_10_DeactivateEventHandler(Wrapper_Deactivate);
            events.Close -= new Outlook.InspectorEvents_10_CloseEventHandler(Wrapper_Close);
        }

        /// <summary>
        /// Example: with two compose windows open, each Insert click handler asks IsActive, and
        /// only the window activated most recently, and not deactivated since, returns true.
        /// </summary>
        public bool IsActive()
        { 
            return isActiveDelegate();
        }
    }
}
