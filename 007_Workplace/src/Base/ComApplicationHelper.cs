/*
 * Extends the application helper contract with access to Office command bars.
 */
using Microsoft.Office.Core;

namespace Workplace.Base
{
    public interface ComApplicationHelper : ApplicationHelper
    {
        CommandBar GetMenuBar();
        CommandBars GetCommandBars();

    }
}
