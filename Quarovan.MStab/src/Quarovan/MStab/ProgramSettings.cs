/*
 * Holds on/off choices for the program modules and view panels, and copies them to and from
 * Properties.Settings.Default. The module setters keep dependencies. Turning on Spencer, Uplift,
 * Reliability or Probabilistic also turns on MStab, and turning MStab off turns all four off.
 * Reliability also needs Uplift: turning it on turns Uplift on, and turning Uplift off clears it.
 * GetSettingsOnLoad and CopySettings write the fields directly, so they bypass these rules.
 * UpdateSettingsFileOnClose writes all eleven stored values and saves them.
 */
namespace Quarovan.MStab {
    public class ProgramSettings {
        private bool isMaterialAssingCheckBoxChecked;
        private bool isModuleOkButtonOn;
        private bool isMstabCheckBoxChecked;
        private bool isProbablisticCheckBoxChecked;
        private bool isPropertiesCheckBoxChecked;
        private bool isReliabilityCheckBoxChecked;
        private bool isShowAtStartCheckBoxChecked;
        private bool isSpencerCheckBoxChecked;
        private bool isTitlePanelCheckBoxChecked;
        private bool isUpliftCheckBoxChecked;

        /// <summary>
        /// Setting true affects only this flag; setting false clears the four dependent flags.
        /// Example: with Spencer and Uplift on, setting false turns all of them off, and setting
        /// true again leaves them off.
        /// </summary>
        public bool IsMstabCheckBoxChecked {
            get { return isMstabCheckBoxChecked; }
            set {
                isMstabCheckBoxChecked = value;
                if (value == false) {
                    isSpencerCheckBoxChecked = value;
                    isUpliftCheckBoxChecked = value;
                    isReliabilityCheckBoxChecked = value;
                    isProbablisticCheckBoxChecked = value;
                }
            }
        }


        /// <summary>
        /// Turning Spencer on also turns MStab on; turning it off leaves MStab as it is.
        /// </summary>
        public bool IsSpencerCheckBoxChecked {
            get { return isSpencerCheckBoxChecked; }
            set {
                isSpencerCheckBoxChecked = value;
                if (value) isMstabCheckBoxChecked = value;
            }
        }


        /// <summary>
        /// Turning Uplift on also turns MStab on; turning it off clears Reliability but leaves
        /// MStab as it is.
        /// </summary>
        public bool IsUpliftCheckBoxChecked {
            get { return isUpliftCheckBoxChecked; }
            set {
                isUpliftCheckBoxChecked = value;
                if (value) {
                    isMstabCheckBoxChecked = true;
                }
                else {
                    isReliabilityCheckBoxChecked = false;
                }
            }
        }


        /// <summary>
        /// Turning Reliability on also turns Uplift and MStab on; turning it off changes nothing
        /// else.
        /// </summary>
        public bool IsReliabilityCheckBoxChecked {
            get { return isReliabilityCheckBoxChecked; }
            set {
                isReliabilityCheckBoxChecked = value;
                if (value) {
                    isUpliftCheckBoxChecked = true;
                    isMstabCheckBoxChecked = true;
                }
            }
        }


        /// <summary>
        /// Same rule as Spencer: turning it on turns MStab on, and turning it off leaves MStab
        /// alone.
        /// </summary>
        public bool IsProbablisticCheckBoxChecked {
            get { return isProbablisticCheckBoxChecked; }
            set {
                isProbablisticCheckBoxChecked = value;
                if (value) isMstabCheckBoxChecked = true;
            }
        }


        public bool IsShowAtStartCheckBoxChecked {
            get { return isShowAtStartCheckBoxChecked; }
            set { isShowAtStartCheckBoxChecked = value; }
        }


        public bool IsPropertiesCheckBoxChecked {
            get { return isPropertiesCheckBoxChecked; }
            set { isPropertiesCheckBoxChecked = value; }
        }


        public bool IsMaterialAssingCheckBoxChecked {
            get { return isMaterialAssingCheckBoxChecked; }
            set { isMaterialAssingCheckBoxChecked = value; }
        }


        public bool IsTitlePanelCheckBoxChecked {
            get { return isTitlePanelCheckBoxChecked; }
            set { isTitlePanelCheckBoxChecked = value; }
        }


        public bool IsModuleOkButtonOn {
            get { return isModuleOkButtonOn; }
            set { isModuleOkButtonOn = value; }
        }

        /// <summary>
        /// These two fields have no property; they are only read from and written back to the
        /// stored settings.
        /// </summary>
        private bool viewIstatusBarCheckBox;
        private bool viewIsToolBarCheckBox;

        public void UpdateSettingsFileOnClose() {
            Properties.Settings.Default.IsModuleMStab = isMstabCheckBoxChecked;
            Properties.Settings.Default.IsModuleSpencerModel = isSpencerCheckBoxChecked;
            Properties.Settings.Default.IsModuleUpliftVanmodel = isUpliftCheckBoxChecked;
            Properties.Settings.Default.IsModuleReliability = isReliabilityCheckBoxChecked;
            Properties.Settings.Default.IsModuleProbabilistic = isProbablisticCheckBoxChecked;
            Properties.Settings.Default.IsShowAtStart = isShowAtStartCheckBoxChecked;
            Properties.Settings.Default.AppViewIsProperties = isPropertiesCheckBoxChecked;
            Properties.Settings.Default.AppViewIsMaterialAssing = isMaterialAssingCheckBoxChecked;
            Properties.Settings.Default.AppViewIsTitlePanel = isTitlePanelCheckBoxChecked;
            Properties.Settings.Default.ViewIstatusBar = viewIstatusBarCheckBox;
            Properties.Settings.Default.ViewIsToolBar = viewIsToolBarCheckBox;

            // Persists the values set above; nothing is stored until this call.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The stored values are taken as they are, so a combination that breaks the module rules
        /// is not corrected.
        /// </summary>
        public void GetSettingsOnLoad() {
            isMstabCheckBoxChecked = Properties.Settings.Default.IsModuleMStab;
            isSpencerCheckBoxChecked = Properties.Settings.Default.IsModuleSpencerModel;
            isUpliftCheckBoxChecked = Properties.Settings.Default.IsModuleUpliftVanmodel;
            isReliabilityCheckBoxChecked = Properties.Settings.Default.IsModuleReliability;
            isProbablisticCheckBoxChecked = Properties.Settings.Default.IsModuleProbabilistic;
            isShowAtStartCheckBoxChecked = Properties.Settings.Default.IsShowAtStart;
            isPropertiesCheckBoxChecked = Properties.Settings.Default.AppViewIsProperties;
            isMaterialAssingCheckBoxChecked = Properties.Settings.Default.AppViewIsMaterialAssing;
            isTitlePanelCheckBoxChecked = Properties.Settings.Default.AppViewIsTitlePanel;
            viewIstatusBarCheckBox = Properties.Settings.Default.ViewIstatusBar;
            viewIsToolBarCheckBox = Properties.Settings.Default.ViewIsToolBar;
        }

        /// <summary>
        /// Only the five module flags and show-at-start are copied; the panel and view flags keep
        /// their current values. The getters are read but the fields are written directly, so no
        /// cascade runs.
        /// </summary>
        public void CopySettings(ProgramSettings aTempProgramSettings) {
            isMstabCheckBoxChecked = aTempProgramSettings.IsMstabCheckBoxChecked;
            isSpencerCheckBoxChecked = aTempProgramSettings.IsSpencerCheckBoxChecked;
            isUpliftCheckBoxChecked = aTempProgramSettings.IsUpliftCheckBoxChecked;
            isReliabilityCheckBoxChecked = aTempProgramSettings.IsReliabilityCheckBoxChecked;
            isProbablisticCheckBoxChecked = aTempProgramSettings.IsProbablisticCheckBoxChecked;
            isShowAtStartCheckBoxChecked = aTempProgramSettings.IsShowAtStartCheckBoxChecked;
        }
    }
}
