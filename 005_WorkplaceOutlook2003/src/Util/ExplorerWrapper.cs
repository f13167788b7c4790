using Workplace.Base.Util.Wrapper;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Workplace.Outlook_2003.Util
{
    /// <summary>
    /// Gives an explorer window the Id and lifecycle events from the base Wrapper.
    /// </summary>
    class ExplorerWrapper : Wrapper<Outlook.Explorer>
    {
        public ExplorerWrapper(Outlook.Explorer explorer)
            :base(explorer)
        {
        }
   }
}
