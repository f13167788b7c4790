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

        /// <summary>
        /// The answer comes from the delegate given by the creator, not from the inspector.
        /// </summary>
        public bool IsActive()
        { 
            return isActiveDelegate();
        }
    }
}
