/*
 * A user control for editing a StabilityModel's reliability settings and the stochast defaults
 * held in a ProbabilisticDefaults object. The constructor binds each editor to a property, either
 * by name on StabilityModel or by lambda on ProbabilisticDefaults, then applies captions,
 * translation and sizing, and subscribes to DataEventPublisher.OnLoaded. Data arrives in two ways:
 * the SelectedObject setter assigns a defaults object to the defaults group, and the loaded event
 * assigns a whole model to the control and that model's defaults to the group. IsVisible always
 * returns true.
 */
using System;
using System.Windows.Forms;
using Quarovan.Geometry.Forms;
using Quarovan.Geotechnics.Forms;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.Logging;
using Quarovan.WTIStability;
using Quarovan.Geometry;
using DevExpress.XtraEditors;

namespace Quarovan.Stability.Forms
{
    public partial class ProbabilisticDefaultsDialog : UserControl, IPropertyControl
    {
        /// <summary>
        /// Set only through the SelectedObject setter and returned by its getter.
        /// </summary>
        private ProbabilisticDefaults probabilisticDefaults;
        /// <summary>
        /// Set when a StabilityModel is published as loaded.
        /// </summary>
        private StabilityModel stabilityModel;

        public ProbabilisticDefaultsDialog()
        {
            InitializeComponent();

            // The control's Name is fixed here and overrides the name the designer assigns.
            Name = "Reliability";

            this.Bind(ReliabilityAnalysisCheckbox, typeof(StabilityModel), "IsReliability");
            this.BindTextAndValue(DefaultInputValuesLabel, DefaultValuesComboEdit, typeof(StabilityModel), "DefaultInputModeAnalysisOption");
            this.BindTextAndValue(CalculationTypeLabel, CalculationTypeComboEdit, typeof(StabilityModel), "ProbabilisticCalculationType");

            // Both groups bind their Enabled state to ProbabilisticCalculationType, so their
            // availability follows the calculation type the model reports.
            this.Bind(DefaultsGroupControl, typeof(StabilityModel), "ProbabilisticCalculationType", BindingType.Enabled);
            this.Bind(ProbabilisticGroupControl, typeof(StabilityModel), "ProbabilisticCalculationType", BindingType.Enabled);

            //### bindings for defaults
            DefaultsGroupControl.BindTextAndValue<ProbabilisticDefaults>(CohesionLabel, CohesionEdit, p => p.CohesionStochast);
            // These bindings are registered on DefaultsGroupControl, so they are filled by the
            // Assign calls made on that group.
            DefaultsGroupControl.BindTextAndValue<ProbabilisticDefaults>(FrictionLabel, FrictionEdit, p => p.FrictionAngleStochast);
            DefaultsGroupControl.BindTextAndValue<ProbabilisticDefaults>(POPLabel, POPEdit, p => p.POPStochast);
            DefaultsGroupControl.BindTextAndValue<ProbabilisticDefaults>(CompressionLabel, CompressionEdit, p => p.CompressionStochast);
            DefaultsGroupControl.BindTextAndValue<ProbabilisticDefaults>(ConsolidationLabel, ConsolidationEdit, p => p.ConsolidationStochast);
            DefaultsGroupControl.BindTextAndValue<ProbabilisticDefaults>(CuLabel, CuEdit, p => p.CuStochast);
            DefaultsGroupControl.BindTextAndValue<ProbabilisticDefaults>(RatioCuPcLabel, RatioCuPcEdit, p => p.RatioCuPcStochast);
            DefaultsGroupControl.BindTextAndValue<ProbabilisticDefaults>(StressTableLabel, StressTableEdit, p => p.StressTableStochast);
            DefaultsGroupControl.BindTextAndValue<ProbabilisticDefaults>(HydraulicPressureLabel, HydraulicPressureEdit, p => p.HydraulicPressureStochast);
            DefaultsGroupControl.BindTextAndValue<ProbabilisticDefaults>(LimitValueBishopLabel, LimitValueBishopEdit, p => p.LimitValueBishopStochast);
            DefaultsGroupControl.BindTextAndValue<ProbabilisticDefaults>(LimitValueVanLabel, LimitValueVanEdit, p => p.LimitValueVanStochast);


            ReliabilityGroupControl.Text = "Reliability";
            DefaultsGroupControl.Text = "ProbabilisticDefaultValues";

            LocalizationSupport.RegisterAndTranslate(typeof(Quarovan.WTIStability.ProbabilisticDefaults), ReliabilityGroupControl, DefaultsGroupControl);
            // Sizing comes after the captions are set and translated.
            ReliabilityGroupControl.AdjustSizeToContents();
            DefaultsGroupControl.AdjustSizeToContents();
            ProbabilisticGroupControl.AdjustSizeToContents();

            this.RepairRightAnchoredControls();

            // Without this subscription the control is filled only through SelectedObject.
            DataEventPublisher.OnLoaded += new EventHandler<PublishEventArgs>(this.DataEventPublisher_OnLoaded);
        }

        #region IPropertyControl Members

        public object SelectedObject
        {
            get { return probabilisticDefaults; }
            set
            {
                // The cast throws InvalidCastException for any object that is not
                // ProbabilisticDefaults.
                probabilisticDefaults = (ProbabilisticDefaults)value;
                DefaultsGroupControl.Assign(probabilisticDefaults);
            }
        }

        public bool IsVisible
        {
            get { return true; }
        }

        #endregion

        void DataEventPublisher_OnLoaded(object sender, PublishEventArgs e)
        {
            // Loaded events from senders other than a StabilityModel are ignored.
            if (sender is StabilityModel)
            {
                stabilityModel = (StabilityModel)sender;
                this.Assign(stabilityModel);
                // This path does not update the probabilisticDefaults field, so SelectedObject
                // still returns the last value set through its setter.
                DefaultsGroupControl.Assign(stabilityModel.ProbabilisticDefaults);
            }
        }


    }
}
