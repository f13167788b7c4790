using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.Configuration;

// This file is added to the project so that the Application Settings (Settings.settings) compile.
// If you open Settings.settings after this file is added into your project, Visual Studio will
// automatically remove this file from your project and recreate it in the Settings.Designer.cs 
// file. You may get a security warning message when you open the Settings.settings file after
// this file is removed. Always click the No or Cancel button on this message so that your
// custom code, if any, in this file will not be lost.

namespace Workplace.Outlook_2007.Properties
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(SettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
