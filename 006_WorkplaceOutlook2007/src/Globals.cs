/*
 * Holds the add-in instance in a static property that accepts a single non-null assignment, after
 * which reads return that instance.
 */
using System;
using System.Diagnostics;

namespace Workplace.Outlook_2007
{
    /// <summary>
    /// Global instances.
    /// </summary>
    [DebuggerNonUserCode()]
    sealed class Globals
    {
        static ThisAddIn _ThisAddIn;
        internal static ThisAddIn ThisAddIn
        {
            get { return _ThisAddIn; }
            // Once a non-null value is stored, any further set throws NotSupportedException, even
            // if it passes the same instance.
            set
            {
                if (_ThisAddIn == null)
                {
                    _ThisAddIn = value;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }
    }
}
