/*
 * Exposes one application-scoped setting, the assistant web service URL, through a single shared
 * settings instance.
 */
namespace Workplace.Base.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// One instance is created when the type loads and is wrapped by
        /// ApplicationSettingsBase.Synchronized, so every caller of Default shares the same
        /// synchronized object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application scope leaves the property without a setter; when the configuration file
        /// gives no value, the default URL in the attribute is returned.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:3403/services/WorkplaceAssistant")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Base_Assistant_AssistantHelperService {
            get {
                return ((string)(this["Base_Assistant_AssistantHelperService"]));
            }
        }
    }
}
