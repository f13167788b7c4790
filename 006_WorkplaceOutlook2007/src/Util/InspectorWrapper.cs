using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Util.Wrapper;

namespace Workplace.Outlook_2007.Util
{
    /// <summary>
    /// Typed Inspector wrapper. Its Id keys wrappedInspectors in ThisAddIn.
    /// </summary>
    public class InspectorWrapper : Wrapper<Inspector>
    {
        public InspectorWrapper(Inspector inspector)
            : base(inspector)
        {
        }
    }
}
