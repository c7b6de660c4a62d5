namespace Quarovan.Stability.Forms.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
		
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AreGeometryPointsVisible {
            get {
                return ((bool)(this["AreGeometryPointsVisible"]));
            }
            set {
                this["AreGeometryPointsVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AreGeometryCurvesVisible {
            get {
                return ((bool)(this["AreGeometryCurvesVisible"]));
            }
            set {
                this["AreGeometryCurvesVisible"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AreSurfaceVisible {
            get {
                return ((bool)(this["AreSurfaceVisible"]));
            }
            set {
                this["AreSurfaceVisible"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool RulerVisibility {
            get {
                return ((bool)(this["RulerVisibility"]));
            }
            set {
                this["RulerVisibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayGlobalAxes {
            get {
                return ((bool)(this["DisplayGlobalAxes"]));
            }
            set {
                this["DisplayGlobalAxes"] = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SameScaleXZ {
            get {
                return ((bool)(this["SameScaleXZ"]));
            }
            set {
                this["SameScaleXZ"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ArestressCurvesVisible {
            get {
                return ((bool)(this["ArestressCurvesVisible"]));
            }
            set {
                this["ArestressCurvesVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ArePreaticlineVisible {
            get {
                return ((bool)(this["ArePreaticlineVisible"]));
            }
            set {
                this["ArePreaticlineVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsStressPointLabelsOn {
            get {
                return ((bool)(this["IsStressPointLabelsOn"]));
            }
            set {
                this["IsStressPointLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsStressCurveLabelsOn {
            get {
                return ((bool)(this["IsStressCurveLabelsOn"]));
            }
            set {
                this["IsStressCurveLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsStressSurfaceLabelsOn {
            get {
                return ((bool)(this["IsStressSurfaceLabelsOn"]));
            }
            set {
                this["IsStressSurfaceLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsStressSurfaceMaterialLabelsOn {
            get {
                return ((bool)(this["IsStressSurfaceMaterialLabelsOn"]));
            }
            set {
                this["IsStressSurfaceMaterialLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsStressSurfaceNameLabelsOn {
            get {
                return ((bool)(this["IsStressSurfaceNameLabelsOn"]));
            }
            set {
                this["IsStressSurfaceNameLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsStressPhreaticLabelsOn {
            get {
                return ((bool)(this["IsStressPhreaticLabelsOn"]));
            }
            set {
                this["IsStressPhreaticLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AreHeadlineVisible {
            get {
                return ((bool)(this["AreHeadlineVisible"]));
            }
            set {
                this["AreHeadlineVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsStressWaterLabelsOn {
            get {
                return ((bool)(this["IsStressWaterLabelsOn"]));
            }
            set {
                this["IsStressWaterLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsStressHeadLabelsOn {
            get {
                return ((bool)(this["IsStressHeadLabelsOn"]));
            }
            set {
                this["IsStressHeadLabelsOn"] = value;
            }
        }
	}
}
