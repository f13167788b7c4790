using Microsoft.Office.Interop.Outlook;
using Workplace.Base.Util.Wrapper;

namespace Workplace.Outlook_2007.Util
{
    /// <summary>
    /// Typed Explorer wrapper. Its Id keys wrappedExplorers in ThisAddIn.
    /// </summary>
    class ExplorerWrapper : Wrapper<Explorer>
    {
        public ExplorerWrapper(Explorer explorer) : base(explorer)
        {
        }
    }
}
