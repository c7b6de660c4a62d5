namespace Quarovan.MStab.Properties {
    /// <summary>
    /// The user settings that ProgramSettings reads at start and saves on close.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsModuleMStab {
            get {
                return ((bool)(this["IsModuleMStab"]));
            }
            set {
                this["IsModuleMStab"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsModuleSpencerModel {
            get {
                return ((bool)(this["IsModuleSpencerModel"]));
            }
            set {
                this["IsModuleSpencerModel"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsModuleUpliftVanmodel {
            get {
                return ((bool)(this["IsModuleUpliftVanmodel"]));
            }
            set {
                this["IsModuleUpliftVanmodel"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsModuleReliability {
            get {
                return ((bool)(this["IsModuleReliability"]));
            }
            set {
                this["IsModuleReliability"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsModuleProbabilistic {
            get {
                return ((bool)(this["IsModuleProbabilistic"]));
            }
            set {
                this["IsModuleProbabilistic"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsShowAtStart {
            get {
                return ((bool)(this["IsShowAtStart"]));
            }
            set {
                this["IsShowAtStart"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AppViewIsProperties {
            get {
                return ((bool)(this["AppViewIsProperties"]));
            }
            set {
                this["AppViewIsProperties"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AppViewIsMaterialAssing {
            get {
                return ((bool)(this["AppViewIsMaterialAssing"]));
            }
            set {
                this["AppViewIsMaterialAssing"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AppViewIsTitlePanel {
            get {
                return ((bool)(this["AppViewIsTitlePanel"]));
            }
            set {
                this["AppViewIsTitlePanel"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ViewIstatusBar {
            get {
                return ((bool)(this["ViewIstatusBar"]));
            }
            set {
                this["ViewIstatusBar"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ViewIsToolBar {
            get {
                return ((bool)(this["ViewIsToolBar"]));
            }
            set {
                this["ViewIsToolBar"] = value;
            }
        }
    }
}
