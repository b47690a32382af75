namespace UraniumVMware.My {
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static MySettings defaultInstance = ((MySettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings())));

        public static MySettings Default {
            get {
                return defaultInstance;
            }
        }
    }
}

[global::Microsoft.VisualBasic.HideModuleName]
[global::System.Diagnostics.DebuggerNonUserCode]
internal static class MySettingsAccess {
    internal static global::UraniumVMware.My.MySettings GetSettings() {
        return global::UraniumVMware.My.MySettings.Default;
    }
}
