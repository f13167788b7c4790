/*
 * Holds the single add-in instance for static access. The setter accepts only the first value and
 * throws NotSupportedException on any later assignment. ThisAddIn's Initialize sets it during
 * startup.
 */
using System;

namespace Workplace.Outlook_2003
{

    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class Globals {

        private static ThisAddIn _ThisAddIn;

        internal static ThisAddIn ThisAddIn { 
            get {
                    return _ThisAddIn; 
                } 
            set {
                    if(_ThisAddIn == null) {
                        _ThisAddIn = value;
                    }
                    else {
                        throw new NotSupportedException();
                    } 
                } 
        } 
    }
}
