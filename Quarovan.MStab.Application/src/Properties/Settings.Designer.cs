namespace Quarovan.MStab.Application.Properties {
    
    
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
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MRUFile1 {
            get {
                return ((string)(this["MRUFile1"]));
            }
            set {
                this["MRUFile1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MRUFile2 {
            get {
                return ((string)(this["MRUFile2"]));
            }
            set {
                this["MRUFile2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MRUFile3 {
            get {
                return ((string)(this["MRUFile3"]));
            }
            set {
                this["MRUFile3"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MRUFile4 {
            get {
                return ((string)(this["MRUFile4"]));
            }
            set {
                this["MRUFile4"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastWorkedDirectory {
            get {
                return ((string)(this["LastWorkedDirectory"]));
            }
            set {
                this["LastWorkedDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en-US")]
        public string InterfaceLanguage {
            get {
                return ((string)(this["InterfaceLanguage"]));
            }
            set {
                this["InterfaceLanguage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en-US")]
        public string OutPutLanguage {
            get {
                return ((string)(this["OutPutLanguage"]));
            }
            set {
                this["OutPutLanguage"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool StartUpIsLastProject {
            get {
                return ((bool)(this["StartUpIsLastProject"]));
            }
            set {
                this["StartUpIsLastProject"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool StartUpIsNewProject {
            get {
                return ((bool)(this["StartUpIsNewProject"]));
            }
            set {
                this["StartUpIsNewProject"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AppViewIsWindowsColor {
            get {
                return ((bool)(this["AppViewIsWindowsColor"]));
            }
            set {
                this["AppViewIsWindowsColor"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AppViewIsUserDefinedColor {
            get {
                return ((bool)(this["AppViewIsUserDefinedColor"]));
            }
            set {
                this["AppViewIsUserDefinedColor"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AppViewIsExplorerBar {
            get {
                return ((bool)(this["AppViewIsExplorerBar"]));
            }
            set {
                this["AppViewIsExplorerBar"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AppViewIsNavigationPane {
            get {
                return ((bool)(this["AppViewIsNavigationPane"]));
            }
            set {
                this["AppViewIsNavigationPane"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool StartUpIsNoProject {
            get {
                return ((bool)(this["StartUpIsNoProject"]));
            }
            set {
                this["StartUpIsNoProject"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsLastSavedWorkingDirectory {
            get {
                return ((bool)(this["IsLastSavedWorkingDirectory"]));
            }
            set {
                this["IsLastSavedWorkingDirectory"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastSavedProject {
            get {
                return ((string)(this["LastSavedProject"]));
            }
            set {
                this["LastSavedProject"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AreLoadsVisible {
            get {
                return ((bool)(this["AreLoadsVisible"]));
            }
            set {
                this["AreLoadsVisible"] = value;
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
        public bool IsInfoBarVisible {
            get {
                return ((bool)(this["IsInfoBarVisible"]));
            }
            set {
                this["IsInfoBarVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsLoadsLabelsOn {
            get {
                return ((bool)(this["IsLoadsLabelsOn"]));
            }
            set {
                this["IsLoadsLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool GridVisibility {
            get {
                return ((bool)(this["GridVisibility"]));
            }
            set {
                this["GridVisibility"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SnaptoGrid {
            get {
                return ((bool)(this["SnaptoGrid"]));
            }
            set {
                this["SnaptoGrid"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowLegend {
            get {
                return ((bool)(this["ShowLegend"]));
            }
            set {
                this["ShowLegend"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsExtrudedGeometry {
            get {
                return ((bool)(this["IsExtrudedGeometry"]));
            }
            set {
                this["IsExtrudedGeometry"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public double ExtrudedLength {
            get {
                return ((double)(this["ExtrudedLength"]));
            }
            set {
                this["ExtrudedLength"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.25")]
        public double GridDistance {
            get {
                return ((double)(this["GridDistance"]));
            }
            set {
                this["GridDistance"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AreCalculationAreaVisible {
            get {
                return ((bool)(this["AreCalculationAreaVisible"]));
            }
            set {
                this["AreCalculationAreaVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AreForbiddenLine {
            get {
                return ((bool)(this["AreForbiddenLine"]));
            }
            set {
                this["AreForbiddenLine"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AreGeotextileVisible {
            get {
                return ((bool)(this["AreGeotextileVisible"]));
            }
            set {
                this["AreGeotextileVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ArePhreaticlinesVisible {
            get {
                return ((bool)(this["ArePhreaticlinesVisible"]));
            }
            set {
                this["ArePhreaticlinesVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AreHeadlinesVisible {
            get {
                return ((bool)(this["AreHeadlinesVisible"]));
            }
            set {
                this["AreHeadlinesVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AreWaternetlinesVisible {
            get {
                return ((bool)(this["AreWaternetlinesVisible"]));
            }
            set {
                this["AreWaternetlinesVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsForbiddenLineLabelsOn {
            get {
                return ((bool)(this["IsForbiddenLineLabelsOn"]));
            }
            set {
                this["IsForbiddenLineLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsGeotextileLabelsOn {
            get {
                return ((bool)(this["IsGeotextileLabelsOn"]));
            }
            set {
                this["IsGeotextileLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ArePhreaticlinesLablesVisible {
            get {
                return ((bool)(this["ArePhreaticlinesLablesVisible"]));
            }
            set {
                this["ArePhreaticlinesLablesVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AreHeadlinesLablesVisible {
            get {
                return ((bool)(this["AreHeadlinesLablesVisible"]));
            }
            set {
                this["AreHeadlinesLablesVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AreWaternetlinesLablesVisible {
            get {
                return ((bool)(this["AreWaternetlinesLablesVisible"]));
            }
            set {
                this["AreWaternetlinesLablesVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsGeometrySurfaceMaterialLabelsOn {
            get {
                return ((bool)(this["IsGeometrySurfaceMaterialLabelsOn"]));
            }
            set {
                this["IsGeometrySurfaceMaterialLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsGeometrySurfaceNameLabelsOn {
            get {
                return ((bool)(this["IsGeometrySurfaceNameLabelsOn"]));
            }
            set {
                this["IsGeometrySurfaceNameLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsSaveAsDefault {
            get {
                return ((bool)(this["IsSaveAsDefault"]));
            }
            set {
                this["IsSaveAsDefault"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsGlobalAxes {
            get {
                return ((bool)(this["IsGlobalAxes"]));
            }
            set {
                this["IsGlobalAxes"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsGraphicIndicator {
            get {
                return ((bool)(this["IsGraphicIndicator"]));
            }
            set {
                this["IsGraphicIndicator"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsMoveGrid {
            get {
                return ((bool)(this["IsMoveGrid"]));
            }
            set {
                this["IsMoveGrid"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsLoadDefaultSize {
            get {
                return ((bool)(this["IsLoadDefaultSize"]));
            }
            set {
                this["IsLoadDefaultSize"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsSlipPlaneLabelVisible {
            get {
                return ((bool)(this["IsSlipPlaneLabelVisible"]));
            }
            set {
                this["IsSlipPlaneLabelVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AreSlipPlaneVisible {
            get {
                return ((bool)(this["AreSlipPlaneVisible"]));
            }
            set {
                this["AreSlipPlaneVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsGeoTextile {
            get {
                return ((bool)(this["IsGeoTextile"]));
            }
            set {
                this["IsGeoTextile"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsHeadLinesLabelsOn {
            get {
                return ((bool)(this["IsHeadLinesLabelsOn"]));
            }
            set {
                this["IsHeadLinesLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsWaternetLabelsOn {
            get {
                return ((bool)(this["IsWaternetLabelsOn"]));
            }
            set {
                this["IsWaternetLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsForbiddenLinesLabelsOn {
            get {
                return ((bool)(this["IsForbiddenLinesLabelsOn"]));
            }
            set {
                this["IsForbiddenLinesLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsGeotextilesLabelsOn {
            get {
                return ((bool)(this["IsGeotextilesLabelsOn"]));
            }
            set {
                this["IsGeotextilesLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public double LoadSize {
            get {
                return ((double)(this["LoadSize"]));
            }
            set {
                this["LoadSize"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ShortReport")]
        public ReportType ReportType {
            get {
                return ((ReportType)(this["ReportType"]));
            }
            set {
                this["ReportType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsSameScaleXZ {
            get {
                return ((bool)(this["IsSameScaleXZ"]));
            }
            set {
                this["IsSameScaleXZ"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsWaternetVisible {
            get {
                return ((bool)(this["IsWaternetVisible"]));
            }
            set {
                this["IsWaternetVisible"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsWaternetLinesLabelsOn {
            get {
                return ((bool)(this["IsWaternetLinesLabelsOn"]));
            }
            set {
                this["IsWaternetLinesLabelsOn"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Arial, 14.25pt, style=Bold")]
        public global::System.Drawing.Font HeadingFont {
            get {
                return ((global::System.Drawing.Font)(this["HeadingFont"]));
            }
            set {
                this["HeadingFont"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Arial, 12pt, style=Bold")]
        public global::System.Drawing.Font SubHeadingFont {
            get {
                return ((global::System.Drawing.Font)(this["SubHeadingFont"]));
            }
            set {
                this["SubHeadingFont"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Arial, 9.75pt, style=Bold")]
        public global::System.Drawing.Font SubLevelHeadingFont {
            get {
                return ((global::System.Drawing.Font)(this["SubLevelHeadingFont"]));
            }
            set {
                this["SubLevelHeadingFont"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Arial, 9.75pt")]
        public global::System.Drawing.Font NormalTextFont {
            get {
                return ((global::System.Drawing.Font)(this["NormalTextFont"]));
            }
            set {
                this["NormalTextFont"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Arial, 9.75pt, style=Bold")]
        public global::System.Drawing.Font TableHeadingFont {
            get {
                return ((global::System.Drawing.Font)(this["TableHeadingFont"]));
            }
            set {
                this["TableHeadingFont"] = value;
            }
        }
    }
}
