// The part's settings: the RemoteDesktop web service URL, read from the program's .config
// (applicationSettings/ELLEDEX.Monitor.CommandTasks.Properties.Settings); the default is the local
// stand-in (stubs/RemoteDesktop).
namespace ELLEDEX.Monitor.CommandTasks.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:9140/RemoteDesktop.asmx")]
        public string pcmontask_WSRemoteDesktop_RemoteDesktop {
            get {
                return ((string)(this["pcmontask_WSRemoteDesktop_RemoteDesktop"]));
            }
        }
    }
}
