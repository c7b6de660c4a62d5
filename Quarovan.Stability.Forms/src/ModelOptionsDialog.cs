/*
 * A settings panel for a StabilityModel: the constructor ties each check box, combo box and group
 * to a model property through BindSupport, then registers translations and fixes sizes and
 * anchors. Nothing shows model data until SelectedObject is set, which stores the model and hands
 * it to every binding at once.
 */
using System.Linq.Expressions;
using System.Windows.Forms;
using Quarovan.Geotechnics;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms {
public partial class ModelOptionsDialog : UserControl, IPropertyControl {
	/// <summary>
	/// InitializeComponent must run first, since every binding below uses the controls it creates.
	/// </summary>
	public ModelOptionsDialog() {
		InitializeComponent();
		Name = "Model";

		// The group is bound as a radio group on CalculationModel, and the three edits below each
		// carry one value of it.
		BindSupport.Bind(this, CalculationGroupBox, typeof(StabilityModel), "CalculationModel", BindingType.RadioGroup);

		// Each of these three edits is bound to the same CalculationModel property with its own
		// value, so a checked edit stands for one engine: D-Serie the classic one, RTO 2015 Bishop, WBI 2017 the
		// WTI console.
		BindSupport.Bind<StabilityModel>(this, DSerieCheckEdit, p => p.CalculationModel, CalculationModel.Classic);
		BindSupport.Bind<StabilityModel>(this, RTOCheckEdit, p => p.CalculationModel, CalculationModel.Bishop);
		BindSupport.Bind<StabilityModel>(this, WBICheckEdit, p => p.CalculationModel, CalculationModel.Wti2014);

		BindSupport.Bind(this, OnlyMinimumEdit, typeof(StabilityModel), "OnlyMinimumSafetyCurve", BindingType.CheckBox);

		// Unlike the calculation edits, each method edit has its own boolean property, so they are
		// not tied to one shared value.
		BindSupport.Bind(this, BishopEdit, typeof(StabilityModel), "IsBishop", BindingType.CheckBox);
		BindSupport.Bind(this, SpencerEdit, typeof(StabilityModel), "IsSpencer", BindingType.CheckBox);
		BindSupport.Bind(this, FelleniusEdit, typeof(StabilityModel), "IsFellenius", BindingType.CheckBox);
		BindSupport.Bind(this, UpliftVanEdit, typeof(StabilityModel), "IsUpliftVan", BindingType.CheckBox);
		BindSupport.Bind(this, UpliftSpencerEdit, typeof(StabilityModel), "IsUpliftSpencer", BindingType.CheckBox);
		BindSupport.Bind(this, BishopProbabilisticEdit, typeof(StabilityModel), "IsBishopProbabilityRandomField", BindingType.CheckBox);
		BindSupport.Bind(this, HorizontalEdit, typeof(StabilityModel), "IsHorizontalBalance", BindingType.CheckBox);

		// HasGeotextile is bound twice, once through the group as a radio group and once through
		// the check box.
		BindSupport.Bind(this, ReinforcementsGroupControl, typeof(StabilityModel), "HasGeotextile", BindingType.RadioGroup);
		BindSupport.Bind(this, GeoTextilesCheckEdit, typeof(StabilityModel), "HasGeotextile", BindingType.CheckBox);
		BindSupport.Bind(this, NailsCheckEdit, typeof(StabilityModel), "HasNails", BindingType.CheckBox);
		// Each call binds a label and a combo box to the same property.
		BindSupport.BindTextAndValue(this, NailShearStressLabel, NailShearStressEdit, typeof(StabilityModel), "NailShearStress");
		BindSupport.BindTextAndValue(this, NailLateralStressLabel, NailLateralStressEdit, typeof(StabilityModel), "NailLateralStress");

        BindSupport.Bind(this, shearStrengthComboBox, typeof(StabilityModel), "DefaultShearStrengthModel");

		BindSupport.Bind(this, MeasurementsGroupControl, typeof(StabilityModel), "Measurement", BindingType.RadioGroup);
		// Same pattern as the calculation edits: localRadio stands for Measurement.SI and
		// globalRadio for Measurement.Metric.
		BindSupport.Bind(this, localRadio, typeof(StabilityModel), "Measurement", Measurement.SI);
		BindSupport.Bind(this, globalRadio, typeof(StabilityModel), "Measurement", Measurement.Metric);

		// Because these two controls are bound after registering, the controls will
		// not be translated the first time. Therefore, need for an additional action
		LocalizationSupport.RegisterAndTranslate(typeof(StabilityModel), ReinforcementsGroupControl);
        
		LocalizationSupport.RegisterAndTranslate(typeof(StabilityModel), MeasurementsGroupControl);
        

		// Sizing runs after translation, so it measures the translated captions.
		FormsSupport.AdjustSizeToContents(ModelGroupControl);
		FormsSupport.AdjustSizeToContents(ReinforcementsGroupControl);
		FormsSupport.RepairRightAnchoredControls(this);
	}

	#region IPropertyControl Members

	public object SelectedObject {
		get {
			return stabilityModel;
		}
		set {
			// A non-null value of another type makes the cast throw before any binding is touched.
			stabilityModel = (StabilityModel)value;
			BindSupport.Assign(this, stabilityModel);
		}
	}

	public bool IsVisible {
		get {
			// Always true: the panel never asks to be hidden.
			return true;
		}
	}

	#endregion

	private StabilityModel stabilityModel;
}
}
