namespace Quarovan.MStab.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quarovan.MStab.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AddGeometryCurves {
            get {
                return ResourceManager.GetString("AddGeometryCurves", resourceCulture);
            }
        }
        
        internal static string AddGeometryPoints {
            get {
                return ResourceManager.GetString("AddGeometryPoints", resourceCulture);
            }
        }
        
        internal static string AddGeometryPolylines {
            get {
                return ResourceManager.GetString("AddGeometryPolylines", resourceCulture);
            }
        }
        
        internal static string AddLineLoads {
            get {
                return ResourceManager.GetString("AddLineLoads", resourceCulture);
            }
        }
        
        internal static string AddTreeOnSlope {
            get {
                return ResourceManager.GetString("AddTreeOnSlope", resourceCulture);
            }
        }
        
        internal static string BarStringAddOrRemove {
            get {
                return ResourceManager.GetString("BarStringAddOrRemove", resourceCulture);
            }
        }
        
        internal static string BarStringCustomizeButton {
            get {
                return ResourceManager.GetString("BarStringCustomizeButton", resourceCulture);
            }
        }
        
        internal static string BarStringMenuAnimationFade {
            get {
                return ResourceManager.GetString("BarStringMenuAnimationFade", resourceCulture);
            }
        }
        
        internal static string BarStringMenuAnimationNone {
            get {
                return ResourceManager.GetString("BarStringMenuAnimationNone", resourceCulture);
            }
        }
        
        internal static string BarStringMenuAnimationRandom {
            get {
                return ResourceManager.GetString("BarStringMenuAnimationRandom", resourceCulture);
            }
        }
        
        internal static string BarStringMenuAnimationSlide {
            get {
                return ResourceManager.GetString("BarStringMenuAnimationSlide", resourceCulture);
            }
        }
        
        internal static string BarStringMenuAnimationSystem {
            get {
                return ResourceManager.GetString("BarStringMenuAnimationSystem", resourceCulture);
            }
        }
        
        internal static string BarStringMenuAnimationUnfold {
            get {
                return ResourceManager.GetString("BarStringMenuAnimationUnfold", resourceCulture);
            }
        }
        
        internal static string BarStringNewToolbarCaption {
            get {
                return ResourceManager.GetString("BarStringNewToolbarCaption", resourceCulture);
            }
        }
        
        internal static string BarStringRenameToolbarCaption {
            get {
                return ResourceManager.GetString("BarStringRenameToolbarCaption", resourceCulture);
            }
        }
        
        internal static string BarStringResetBar {
            get {
                return ResourceManager.GetString("BarStringResetBar", resourceCulture);
            }
        }
        
        internal static string BarStringResetBarCaption {
            get {
                return ResourceManager.GetString("BarStringResetBarCaption", resourceCulture);
            }
        }
        
        internal static string BarStringResetButton {
            get {
                return ResourceManager.GetString("BarStringResetButton", resourceCulture);
            }
        }
        
        internal static string BarStringToolBarMenu {
            get {
                return ResourceManager.GetString("BarStringToolBarMenu", resourceCulture);
            }
        }
        
        internal static string btClose {
            get {
                return ResourceManager.GetString("btClose", resourceCulture);
            }
        }
        
        internal static string btDeleteBar {
            get {
                return ResourceManager.GetString("btDeleteBar", resourceCulture);
            }
        }
        
        internal static string btNBDlgCancel {
            get {
                return ResourceManager.GetString("btNBDlgCancel", resourceCulture);
            }
        }
        
        internal static string btNBDlgOk {
            get {
                return ResourceManager.GetString("btNBDlgOk", resourceCulture);
            }
        }
        
        internal static string btNewBar {
            get {
                return ResourceManager.GetString("btNewBar", resourceCulture);
            }
        }
        
        internal static string btRenameBar {
            get {
                return ResourceManager.GetString("btRenameBar", resourceCulture);
            }
        }
        
        internal static string btResetBar {
            get {
                return ResourceManager.GetString("btResetBar", resourceCulture);
            }
        }
        
        internal static string cbOptionslargeIcons {
            get {
                return ResourceManager.GetString("cbOptionslargeIcons", resourceCulture);
            }
        }
        
        internal static string cbOptionsShowFullMenus {
            get {
                return ResourceManager.GetString("cbOptionsShowFullMenus", resourceCulture);
            }
        }
        
        internal static string cbOptionsshowTips {
            get {
                return ResourceManager.GetString("cbOptionsshowTips", resourceCulture);
            }
        }
        
        internal static string CloseOtherPanel {
            get {
                return ResourceManager.GetString("CloseOtherPanel", resourceCulture);
            }
        }
        
        internal static string CustomizeCaption {
            get {
                return ResourceManager.GetString("CustomizeCaption", resourceCulture);
            }
        }
        
        internal static string FailedToAppend {
            get {
                return ResourceManager.GetString("FailedToAppend", resourceCulture);
            }
        }
        
        internal static string FailedToCreate {
            get {
                return ResourceManager.GetString("FailedToCreate", resourceCulture);
            }
        }
        
        internal static string FileDoseNotExist {
            get {
                return ResourceManager.GetString("FileDoseNotExist", resourceCulture);
            }
        }
        
        internal static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        internal static string lbCategoriesCaption {
            get {
                return ResourceManager.GetString("lbCategoriesCaption", resourceCulture);
            }
        }
        
        internal static string lbCommandsCaption {
            get {
                return ResourceManager.GetString("lbCommandsCaption", resourceCulture);
            }
        }
        
        internal static string lbDescriptionCaption {
            get {
                return ResourceManager.GetString("lbDescriptionCaption", resourceCulture);
            }
        }
        
        internal static string lbOptionsOther {
            get {
                return ResourceManager.GetString("lbOptionsOther", resourceCulture);
            }
        }
        
        internal static string lbOptionsPCaption {
            get {
                return ResourceManager.GetString("lbOptionsPCaption", resourceCulture);
            }
        }
        
        internal static string LoadXml {
            get {
                return ResourceManager.GetString("LoadXml", resourceCulture);
            }
        }
        
        internal static string LossOfPrecision {
            get {
                return ResourceManager.GetString("LossOfPrecision", resourceCulture);
            }
        }
        
        internal static string LossOfPrecisionTitle {
            get {
                return ResourceManager.GetString("LossOfPrecisionTitle", resourceCulture);
            }
        }
        
        internal static string MeasurmentGlobal {
            get {
                return ResourceManager.GetString("MeasurmentGlobal", resourceCulture);
            }
        }
        
        internal static string MeasurmentLocal {
            get {
                return ResourceManager.GetString("MeasurmentLocal", resourceCulture);
            }
        }
        
        internal static string MenuAnimation {
            get {
                return ResourceManager.GetString("MenuAnimation", resourceCulture);
            }
        }
        
        internal static string NoResourceFiles {
            get {
                return ResourceManager.GetString("NoResourceFiles", resourceCulture);
            }
        }
        
        internal static string NotWellFormed {
            get {
                return ResourceManager.GetString("NotWellFormed", resourceCulture);
            }
        }
        
        internal static string RadioButtonTextBishop {
            get {
                return ResourceManager.GetString("RadioButtonTextBishop", resourceCulture);
            }
        }
        
        internal static string RadioButtonTextBishopProbablity {
            get {
                return ResourceManager.GetString("RadioButtonTextBishopProbablity", resourceCulture);
            }
        }
        
        internal static string RadioButtonTextFellenius {
            get {
                return ResourceManager.GetString("RadioButtonTextFellenius", resourceCulture);
            }
        }
        
        internal static string RadioButtonTextHorizontalBalance {
            get {
                return ResourceManager.GetString("RadioButtonTextHorizontalBalance", resourceCulture);
            }
        }
        
        internal static string RadioButtonTextSpencer {
            get {
                return ResourceManager.GetString("RadioButtonTextSpencer", resourceCulture);
            }
        }
        
        internal static string RadioButtonTextUpliftSpencer {
            get {
                return ResourceManager.GetString("RadioButtonTextUpliftSpencer", resourceCulture);
            }
        }
        
        internal static string RadioButtonTextUpliftVan {
            get {
                return ResourceManager.GetString("RadioButtonTextUpliftVan", resourceCulture);
            }
        }
        
        internal static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        internal static string showFullMenusAfterDelay {
            get {
                return ResourceManager.GetString("showFullMenusAfterDelay", resourceCulture);
            }
        }
        
        internal static string ShowShortcutInTips {
            get {
                return ResourceManager.GetString("ShowShortcutInTips", resourceCulture);
            }
        }
        
        internal static string StartUpModuleFormCancel {
            get {
                return ResourceManager.GetString("StartUpModuleFormCancel", resourceCulture);
            }
        }
        
        internal static string StartUpModuleFormName {
            get {
                return ResourceManager.GetString("StartUpModuleFormName", resourceCulture);
            }
        }
        
        internal static string StartUpModuleFormOkButton {
            get {
                return ResourceManager.GetString("StartUpModuleFormOkButton", resourceCulture);
            }
        }
        
        internal static string tpCommands {
            get {
                return ResourceManager.GetString("tpCommands", resourceCulture);
            }
        }
        
        internal static string tpOptions {
            get {
                return ResourceManager.GetString("tpOptions", resourceCulture);
            }
        }
        
        internal static string tpToolbars {
            get {
                return ResourceManager.GetString("tpToolbars", resourceCulture);
            }
        }
        
        internal static string WantToAppend {
            get {
                return ResourceManager.GetString("WantToAppend", resourceCulture);
            }
        }
        
        internal static string WishToChange {
            get {
                return ResourceManager.GetString("WishToChange", resourceCulture);
            }
        }
        
        internal static string XmlSavedPath {
            get {
                return ResourceManager.GetString("XmlSavedPath", resourceCulture);
            }
        }
    }
}
