/*
 * Edits the calculation options of a StabilityModel through four DevExpress groups: sliding curve,
 * search algorithm, slip plane constraints and model factor. The constructor first builds the
 * editors from the form's resources. It then binds each editor to a model property with the Bind
 * and BindTextValueAndUnit helpers. Constraint editors go through an off-screen panel whose data
 * source is the model's SlipPlaneConstraints. Last, it sets the group captions, translates them,
 * resizes the groups and repairs right-anchored controls. The host passes the model in through
 * SelectedObject, whose setter stores it and hands it to Assign.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quarovan.WTIStability;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.Forms;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;

using DevExpress.XtraEditors.Repository;

namespace Quarovan.Stability.Forms
{
    /// <summary>
    /// Represents a control for editing the calculation options of a <see cref="StabilityModel"/>
    /// </summary>
    public class CalculationOptionsDialog : UserControl, IPropertyControl
    {
        /// <summary>
        /// Holds the last value given to SelectedObject and is returned unchanged by its getter; it
        /// stays null until the setter runs.
        /// </summary>
        private StabilityModel stabilityModel;
        /// <summary>
        /// This panel is not placed on the form; it only carries the SlipPlaneConstraints binding
        /// scope that the constraint editors below bind through.
        /// </summary>
        private Panel constraintsPanel=new Panel();

        private IContainer components;
        /// <summary>
        /// InitializeComponent creates and places these editors, and the constructor binds them, so
        /// renaming or removing one touches both places.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl SearchAlgorithmGroupControl;
        /// <summary>
        /// InitializeComponent draws GeneticEdit, GridEdit, LevenbergMarquardtCheckEdit and
        /// GaLevenbergMarquardtCheckEdit as radio buttons with TabStop off. MoveGridCheckEdit and
        /// PreciseCheckEdit stay ordinary check boxes.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit GeneticEdit;
        private DevExpress.XtraEditors.CheckEdit GridEdit;
        private DevExpress.XtraEditors.CheckEdit MoveGridCheckEdit;
        private DevExpress.XtraEditors.CheckEdit PreciseCheckEdit;
        private DevExpress.XtraEditors.GroupControl SlidingCurveGroupControl;
        private DevExpress.XtraEditors.CheckEdit LevenbergMarquardtCheckEdit;
        private DevExpress.XtraEditors.LabelControl RequestedNumberOfSlicesLabel;
        private DevExpress.XtraEditors.CheckEdit UseFrictionCheckEdit;
        private DevExpress.XtraEditors.LabelControl StartValueSafteyFactorLabel;
        private DevExpress.XtraEditors.SpinEdit RequestedNumberOfSlicesTextEdit;
        private DevExpress.XtraEditors.SpinEdit StartValueSafteyFactorTextEdit;
        private DevExpress.XtraEditors.LabelControl MaximumSliceWidthLabel;
        private DevExpress.XtraEditors.SpinEdit MaximumSliceWidthEdit;
        private DevExpress.XtraEditors.LabelControl GridOrientationLabel;
        private DevExpress.XtraEditors.ComboBoxEdit GridOrientationComboBox;
        private DevExpress.XtraEditors.CheckEdit GaLevenbergMarquardtCheckEdit;
        private DevExpress.XtraEditors.GroupControl ConstraintsGroupControl;
        private DevExpress.XtraEditors.LabelControl XEntryMinLabel;
        private DevExpress.XtraEditors.LabelControl XEntryMaxLabel;
        private DevExpress.XtraEditors.CheckEdit CreateZonesEdit;
        private DevExpress.XtraEditors.SpinEdit XEntryMaxEdit;
        private DevExpress.XtraEditors.SpinEdit XEntryMinEdit;
        private DevExpress.XtraEditors.LabelControl ExpectedLengthLabel;
        private DevExpress.XtraEditors.SpinEdit ExpectedLengthTextEdit;
        private DevExpress.XtraEditors.LabelControl MinimumCircleDepthLabel;
        private DevExpress.XtraEditors.SpinEdit MinimumCircleDepthTextEdit;
        private DevExpress.XtraEditors.SpinEdit MaxAngleBetweenSlicesTextEdit;
        private DevExpress.XtraEditors.LabelControl MaxAngleBetweenSlicesLabel;
        private DevExpress.XtraEditors.LabelControl MinReqPercForcePointsInSlicesLabel;
        private DevExpress.XtraEditors.SpinEdit MinReqPercForcePointsInSlicesTextEdit;
        private DevExpress.XtraEditors.GroupControl ModelFactorGroupControl;
        private DevExpress.XtraEditors.LabelControl ModelFactorLabel;
        private DevExpress.XtraEditors.SpinEdit ModelFactorEdit;
        /// <summary>
        /// The stochast editor is a PopupContainerEdit rather than a SpinEdit, and its text is
        /// right-aligned.
        /// </summary>
        private DevExpress.XtraEditors.PopupContainerEdit ModelFactorStochastEdit;
        private DevExpress.XtraEditors.LabelControl ModelFactorStochastLabel;

        /// <summary>
        /// Creates a new instance of <see cref="CalculationOptionsDialog"/>
        /// </summary>
        public CalculationOptionsDialog()
        {
            // Must come first: every editor field is null until this call creates it, and the bind
            // calls below would otherwise receive null controls.
            InitializeComponent();

            Tag = "Options";
            // Set after InitializeComponent, which assigns "CalculationOptionsDialog"; moving this
            // line above it would lose the value.
            Name = "Sliding curve";

            // Gives constraintsPanel the model's SlipPlaneConstraints as its data source, so the
            // constraintsPanel bindings read from that object rather than from the model itself.
            this.Bind<StabilityModel>(constraintsPanel, d => d.SlipPlaneConstraints, BindingType.DataSource);
            
            //sliding curve settings
            this.BindTextValueAndUnit<StabilityModel>(MaximumSliceWidthLabel, MaximumSliceWidthEdit, d => d.MaximumSliceWidth);
            // The orientation combo box and the slice count use BindTextAndValue, which takes no
            // unit part, unlike the spin editors bound with BindTextValueAndUnit.
            this.BindTextAndValue<StabilityModel>(GridOrientationLabel, GridOrientationComboBox, d => d.GridOrientation);
            this.BindTextAndValue<StabilityModel>(RequestedNumberOfSlicesLabel, RequestedNumberOfSlicesTextEdit, d => d.RequestedNumberOfSlices);
            this.BindTextValueAndUnit<StabilityModel>(StartValueSafteyFactorLabel, StartValueSafteyFactorTextEdit, d => d.StartValueSafetyFactor);
            // CreateZonesEdit sits in the constraints group and binds to SlipPlaneConstraints, not
            // to the model.
            constraintsPanel.Bind<SlipPlaneConstraints>(CreateZonesEdit, c => c.CreateZones, BindingType.CheckBox);
            // The friction check box sits in the sliding curve group and binds straight to the
            // model flag, not through constraintsPanel.
            this.Bind<StabilityModel>(UseFrictionCheckEdit, x => x.IsEndSectionFrictionUsed, BindingType.CheckBox);

            // constraints
            constraintsPanel.BindTextValueAndUnit<SlipPlaneConstraints>(MinimumCircleDepthLabel, MinimumCircleDepthTextEdit, p => p.SlipPlaneMinDepth);
            // The ExpectedLength label and editor hold the SlipPlaneMinLength value, despite the
            // name.
            constraintsPanel.BindTextValueAndUnit<SlipPlaneConstraints>(ExpectedLengthLabel, ExpectedLengthTextEdit, p => p.SlipPlaneMinLength);
            // XEntryMinEdit and XEntryMaxEdit get no extra spin buttons in InitializeComponent;
            // only their resources are applied.
            constraintsPanel.BindTextValueAndUnit<SlipPlaneConstraints>(XEntryMinLabel, XEntryMinEdit, p => p.XEntryMin);
            constraintsPanel.BindTextValueAndUnit<SlipPlaneConstraints>(XEntryMaxLabel, XEntryMaxEdit, p => p.XEntryMax);
            

            // slope stability search algorithm
            this.Bind<StabilityModel>(MoveGridCheckEdit, x => x.MoveGrid, BindingType.CheckBox);
            // PreciseGA is bound as a plain check box, separate from the radio-styled algorithm
            // choices below.
            this.Bind<StabilityModel>(PreciseCheckEdit, x => x.PreciseGA, BindingType.CheckBox);
            // Each radio-styled editor in this group is bound to its own model flag.
            this.Bind<StabilityModel>(GridEdit, x => x.UseGrid, BindingType.CheckBox);
            this.Bind<StabilityModel>(GeneticEdit, x => x.UseGenetic, BindingType.CheckBox);
            this.Bind<StabilityModel>(LevenbergMarquardtCheckEdit, x => x.UseLevenbergMarquardt, BindingType.CheckBox);
            this.Bind<StabilityModel>(GaLevenbergMarquardtCheckEdit, x => x.UseGaAndLevenbergMarquardt, BindingType.CheckBox);

            // These two editors sit in the constraints group but bind to the model through this
            // control, not through constraintsPanel.
            this.BindTextValueAndUnit<StabilityModel>(MinReqPercForcePointsInSlicesLabel, MinReqPercForcePointsInSlicesTextEdit, p => p.RequiredForcePointsInSlices);
            // The angle limit uses the same helper as the force-point percentage, so its label
            // text, value and unit all come from the model property.
            this.BindTextValueAndUnit<StabilityModel>(MaxAngleBetweenSlicesLabel, MaxAngleBetweenSlicesTextEdit, p => p.MaxAllowedAngleBetweenSlices);

            // model factor
            this.BindTextValueAndUnit<StabilityModel>(ModelFactorLabel, ModelFactorEdit, p => p.ModelUncertaintyParameter);
            // The popup editor goes through the same text, value and unit helper as the spin
            // editors.
            this.BindTextValueAndUnit<StabilityModel>(ModelFactorStochastLabel, ModelFactorStochastEdit,p => p.ModelUncertaintyParameterStochast);

            // Captions are set here so the translation call below starts from these keys rather
            // than the resource texts.
            SlidingCurveGroupControl.Text = "SlidingCurve";
            SearchAlgorithmGroupControl.Text = "SearchAlgorithm";
            ConstraintsGroupControl.Text = "Constraints";
            ModelFactorGroupControl.Text = "ModelFactor";

            // Only the four group controls are passed, so the labels and check captions keep the
            // texts from the resources or the bind calls.
            LocalizationSupport.RegisterAndTranslate(typeof(StabilityModel), SlidingCurveGroupControl, SearchAlgorithmGroupControl, ConstraintsGroupControl, ModelFactorGroupControl);
            // Sizing runs after translation so each group fits the caption it will actually show.
            SlidingCurveGroupControl.AdjustSizeToContents();
            SearchAlgorithmGroupControl.AdjustSizeToContents();
            ConstraintsGroupControl.AdjustSizeToContents();
            ModelFactorGroupControl.AdjustSizeToContents();
            // Runs last, after all group sizes are final.
            this.RepairRightAnchoredControls();
        }

        /// <summary>
        /// Gets or sets the <see cref="StabilityModel"/> this control edits
        /// </summary>
        public object SelectedObject
        {
            get
            {
                // Returns the stored field as it is, so a caller gets null before any model was
                // set.
                return stabilityModel;
            }
            set
            {
                // Any non-StabilityModel value throws InvalidCastException here; null passes the
                // cast and is handed on to Assign.
                stabilityModel = (StabilityModel)value;
                // Runs after the field is stored, so SelectedObject already returns the new model
                // while Assign works on it.
                this.Assign(stabilityModel);
            }
        }

        public bool IsVisible
        {
            // The panel is always shown, whatever the selected object.
            get { return true; }
        }

        /// <summary>
        /// Maps the interface name onto Control.Name, so it returns "Sliding curve" unless it is
        /// changed.
        /// </summary>
        string IPropertyControl.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so it stays null here and the check
            // keeps Dispose from throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base dispose runs in every case, whether disposing is true or false and whether
            // components exists.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions, sizes and texts come from the form's resources; the captions set in the
        /// constructor replace the group texts.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculationOptionsDialog));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            this.SearchAlgorithmGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.GaLevenbergMarquardtCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.LevenbergMarquardtCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.PreciseCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.GeneticEdit = new DevExpress.XtraEditors.CheckEdit();
            this.GridEdit = new DevExpress.XtraEditors.CheckEdit();
            this.MoveGridCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.SlidingCurveGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.GridOrientationComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.GridOrientationLabel = new DevExpress.XtraEditors.LabelControl();
            this.MaximumSliceWidthLabel = new DevExpress.XtraEditors.LabelControl();
            this.MaximumSliceWidthEdit = new DevExpress.XtraEditors.SpinEdit();
            this.RequestedNumberOfSlicesLabel = new DevExpress.XtraEditors.LabelControl();
            this.UseFrictionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.StartValueSafteyFactorLabel = new DevExpress.XtraEditors.LabelControl();
            this.RequestedNumberOfSlicesTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.StartValueSafteyFactorTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.ConstraintsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.XEntryMinLabel = new DevExpress.XtraEditors.LabelControl();
            this.XEntryMaxLabel = new DevExpress.XtraEditors.LabelControl();
            this.CreateZonesEdit = new DevExpress.XtraEditors.CheckEdit();
            this.XEntryMaxEdit = new DevExpress.XtraEditors.SpinEdit();
            this.XEntryMinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.ExpectedLengthLabel = new DevExpress.XtraEditors.LabelControl();
            this.ExpectedLengthTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.MinimumCircleDepthLabel = new DevExpress.XtraEditors.LabelControl();
            this.MinimumCircleDepthTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.MaxAngleBetweenSlicesTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.MaxAngleBetweenSlicesLabel = new DevExpress.XtraEditors.LabelControl();
            this.MinReqPercForcePointsInSlicesLabel = new DevExpress.XtraEditors.LabelControl();
            this.MinReqPercForcePointsInSlicesTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.ModelFactorGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.ModelFactorStochastEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.ModelFactorStochastLabel = new DevExpress.XtraEditors.LabelControl();
            this.ModelFactorLabel = new DevExpress.XtraEditors.LabelControl();
            this.ModelFactorEdit = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.SearchAlgorithmGroupControl)).BeginInit();
            this.SearchAlgorithmGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GaLevenbergMarquardtCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LevenbergMarquardtCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PreciseCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeneticEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MoveGridCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SlidingCurveGroupControl)).BeginInit();
            this.SlidingCurveGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridOrientationComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximumSliceWidthEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UseFrictionCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RequestedNumberOfSlicesTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartValueSafteyFactorTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConstraintsGroupControl)).BeginInit();
            this.ConstraintsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CreateZonesEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XEntryMaxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XEntryMinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExpectedLengthTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinimumCircleDepthTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxAngleBetweenSlicesTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinReqPercForcePointsInSlicesTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ModelFactorGroupControl)).BeginInit();
            this.ModelFactorGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModelFactorStochastEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ModelFactorEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // SearchAlgorithmGroupControl
            // 
            this.SearchAlgorithmGroupControl.Controls.Add(this.GaLevenbergMarquardtCheckEdit);
            this.SearchAlgorithmGroupControl.Controls.Add(this.LevenbergMarquardtCheckEdit);
            this.SearchAlgorithmGroupControl.Controls.Add(this.PreciseCheckEdit);
            this.SearchAlgorithmGroupControl.Controls.Add(this.GeneticEdit);
            this.SearchAlgorithmGroupControl.Controls.Add(this.GridEdit);
            this.SearchAlgorithmGroupControl.Controls.Add(this.MoveGridCheckEdit);
            resources.ApplyResources(this.SearchAlgorithmGroupControl, "SearchAlgorithmGroupControl");
            this.SearchAlgorithmGroupControl.Name = "SearchAlgorithmGroupControl";
            // 
            // GaLevenbergMarquardtCheckEdit
            // 
            resources.ApplyResources(this.GaLevenbergMarquardtCheckEdit, "GaLevenbergMarquardtCheckEdit");
            this.GaLevenbergMarquardtCheckEdit.Name = "GaLevenbergMarquardtCheckEdit";
            this.GaLevenbergMarquardtCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.GaLevenbergMarquardtCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.GaLevenbergMarquardtCheckEdit.Properties.Caption = resources.GetString("GaLevenbergMarquardtCheckEdit.Properties.Caption");
            this.GaLevenbergMarquardtCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.GaLevenbergMarquardtCheckEdit.TabStop = false;
            // 
            // LevenbergMarquardtCheckEdit
            // 
            resources.ApplyResources(this.LevenbergMarquardtCheckEdit, "LevenbergMarquardtCheckEdit");
            this.LevenbergMarquardtCheckEdit.Name = "LevenbergMarquardtCheckEdit";
            this.LevenbergMarquardtCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.LevenbergMarquardtCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.LevenbergMarquardtCheckEdit.Properties.Caption = resources.GetString("LevenbergMarquardtCheckEdit.Properties.Caption");
            this.LevenbergMarquardtCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.LevenbergMarquardtCheckEdit.TabStop = false;
            // 
            // PreciseCheckEdit
            // 
            resources.ApplyResources(this.PreciseCheckEdit, "PreciseCheckEdit");
            this.PreciseCheckEdit.Name = "PreciseCheckEdit";
            this.PreciseCheckEdit.Properties.Caption = resources.GetString("PreciseCheckEdit.Properties.Caption");
            // 
            // GeneticEdit
            // 
            resources.ApplyResources(this.GeneticEdit, "GeneticEdit");
            this.GeneticEdit.Name = "GeneticEdit";
            this.GeneticEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.GeneticEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.GeneticEdit.Properties.Caption = resources.GetString("GeneticEdit.Properties.Caption");
            this.GeneticEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.GeneticEdit.TabStop = false;
            // 
            // GridEdit
            // 
            resources.ApplyResources(this.GridEdit, "GridEdit");
            this.GridEdit.Name = "GridEdit";
            this.GridEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.GridEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.GridEdit.Properties.Caption = resources.GetString("GridEdit.Properties.Caption");
            this.GridEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.GridEdit.TabStop = false;
            // 
            // MoveGridCheckEdit
            // 
            resources.ApplyResources(this.MoveGridCheckEdit, "MoveGridCheckEdit");
            this.MoveGridCheckEdit.Name = "MoveGridCheckEdit";
            this.MoveGridCheckEdit.Properties.Caption = resources.GetString("MoveGridCheckEdit.Properties.Caption");
            // 
            // SlidingCurveGroupControl
            // 
            this.SlidingCurveGroupControl.Controls.Add(this.GridOrientationComboBox);
            this.SlidingCurveGroupControl.Controls.Add(this.GridOrientationLabel);
            this.SlidingCurveGroupControl.Controls.Add(this.MaximumSliceWidthLabel);
            this.SlidingCurveGroupControl.Controls.Add(this.MaximumSliceWidthEdit);
            this.SlidingCurveGroupControl.Controls.Add(this.RequestedNumberOfSlicesLabel);
            this.SlidingCurveGroupControl.Controls.Add(this.UseFrictionCheckEdit);
            this.SlidingCurveGroupControl.Controls.Add(this.StartValueSafteyFactorLabel);
            this.SlidingCurveGroupControl.Controls.Add(this.RequestedNumberOfSlicesTextEdit);
            this.SlidingCurveGroupControl.Controls.Add(this.StartValueSafteyFactorTextEdit);
            resources.ApplyResources(this.SlidingCurveGroupControl, "SlidingCurveGroupControl");
            this.SlidingCurveGroupControl.Name = "SlidingCurveGroupControl";
            // 
            // GridOrientationComboBox
            // 
            resources.ApplyResources(this.GridOrientationComboBox, "GridOrientationComboBox");
            this.GridOrientationComboBox.Name = "GridOrientationComboBox";
            this.GridOrientationComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("GridOrientationComboBox.Properties.Buttons"))))});
            // 
            // GridOrientationLabel
            // 
            resources.ApplyResources(this.GridOrientationLabel, "GridOrientationLabel");
            this.GridOrientationLabel.Name = "GridOrientationLabel";
            // 
            // MaximumSliceWidthLabel
            // 
            resources.ApplyResources(this.MaximumSliceWidthLabel, "MaximumSliceWidthLabel");
            this.MaximumSliceWidthLabel.Name = "MaximumSliceWidthLabel";
            // 
            // MaximumSliceWidthEdit
            // 
            resources.ApplyResources(this.MaximumSliceWidthEdit, "MaximumSliceWidthEdit");
            this.MaximumSliceWidthEdit.Name = "MaximumSliceWidthEdit";
            this.MaximumSliceWidthEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("MaximumSliceWidthEdit.Properties.Buttons"))), resources.GetString("MaximumSliceWidthEdit.Properties.Buttons1"), ((int)(resources.GetObject("MaximumSliceWidthEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("MaximumSliceWidthEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("MaximumSliceWidthEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("MaximumSliceWidthEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("MaximumSliceWidthEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("MaximumSliceWidthEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("MaximumSliceWidthEdit.Properties.Buttons8"), resources.GetObject("MaximumSliceWidthEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("MaximumSliceWidthEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("MaximumSliceWidthEdit.Properties.Buttons11"))))});
            // 
            // RequestedNumberOfSlicesLabel
            // 
            resources.ApplyResources(this.RequestedNumberOfSlicesLabel, "RequestedNumberOfSlicesLabel");
            this.RequestedNumberOfSlicesLabel.Name = "RequestedNumberOfSlicesLabel";
            // 
            // UseFrictionCheckEdit
            // 
            resources.ApplyResources(this.UseFrictionCheckEdit, "UseFrictionCheckEdit");
            this.UseFrictionCheckEdit.Name = "UseFrictionCheckEdit";
            this.UseFrictionCheckEdit.Properties.Caption = resources.GetString("UseFrictionCheckEdit.Properties.Caption");
            // 
            // StartValueSafteyFactorLabel
            // 
            resources.ApplyResources(this.StartValueSafteyFactorLabel, "StartValueSafteyFactorLabel");
            this.StartValueSafteyFactorLabel.Name = "StartValueSafteyFactorLabel";
            // 
            // RequestedNumberOfSlicesTextEdit
            // 
            resources.ApplyResources(this.RequestedNumberOfSlicesTextEdit, "RequestedNumberOfSlicesTextEdit");
            this.RequestedNumberOfSlicesTextEdit.Name = "RequestedNumberOfSlicesTextEdit";
            this.RequestedNumberOfSlicesTextEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RequestedNumberOfSlicesTextEdit.Properties.Buttons"))), resources.GetString("RequestedNumberOfSlicesTextEdit.Properties.Buttons1"), ((int)(resources.GetObject("RequestedNumberOfSlicesTextEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("RequestedNumberOfSlicesTextEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("RequestedNumberOfSlicesTextEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("RequestedNumberOfSlicesTextEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("RequestedNumberOfSlicesTextEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("RequestedNumberOfSlicesTextEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("RequestedNumberOfSlicesTextEdit.Properties.Buttons8"), resources.GetObject("RequestedNumberOfSlicesTextEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("RequestedNumberOfSlicesTextEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("RequestedNumberOfSlicesTextEdit.Properties.Buttons11"))))});
            // 
            // StartValueSafteyFactorTextEdit
            // 
            resources.ApplyResources(this.StartValueSafteyFactorTextEdit, "StartValueSafteyFactorTextEdit");
            this.StartValueSafteyFactorTextEdit.Name = "StartValueSafteyFactorTextEdit";
            this.StartValueSafteyFactorTextEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("StartValueSafteyFactorTextEdit.Properties.Buttons"))), resources.GetString("StartValueSafteyFactorTextEdit.Properties.Buttons1"), ((int)(resources.GetObject("StartValueSafteyFactorTextEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("StartValueSafteyFactorTextEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("StartValueSafteyFactorTextEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("StartValueSafteyFactorTextEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("StartValueSafteyFactorTextEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("StartValueSafteyFactorTextEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, resources.GetString("StartValueSafteyFactorTextEdit.Properties.Buttons8"), resources.GetObject("StartValueSafteyFactorTextEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("StartValueSafteyFactorTextEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("StartValueSafteyFactorTextEdit.Properties.Buttons11"))))});
            // 
            // ConstraintsGroupControl
            // 
            this.ConstraintsGroupControl.Controls.Add(this.XEntryMinLabel);
            this.ConstraintsGroupControl.Controls.Add(this.XEntryMaxLabel);
            this.ConstraintsGroupControl.Controls.Add(this.CreateZonesEdit);
            this.ConstraintsGroupControl.Controls.Add(this.XEntryMaxEdit);
            this.ConstraintsGroupControl.Controls.Add(this.XEntryMinEdit);
            this.ConstraintsGroupControl.Controls.Add(this.ExpectedLengthLabel);
            this.ConstraintsGroupControl.Controls.Add(this.ExpectedLengthTextEdit);
            this.ConstraintsGroupControl.Controls.Add(this.MinimumCircleDepthLabel);
            this.ConstraintsGroupControl.Controls.Add(this.MinimumCircleDepthTextEdit);
            this.ConstraintsGroupControl.Controls.Add(this.MaxAngleBetweenSlicesTextEdit);
            this.ConstraintsGroupControl.Controls.Add(this.MaxAngleBetweenSlicesLabel);
            this.ConstraintsGroupControl.Controls.Add(this.MinReqPercForcePointsInSlicesLabel);
            this.ConstraintsGroupControl.Controls.Add(this.MinReqPercForcePointsInSlicesTextEdit);
            resources.ApplyResources(this.ConstraintsGroupControl, "ConstraintsGroupControl");
            this.ConstraintsGroupControl.Name = "ConstraintsGroupControl";
            // 
            // XEntryMinLabel
            // 
            resources.ApplyResources(this.XEntryMinLabel, "XEntryMinLabel");
            this.XEntryMinLabel.Name = "XEntryMinLabel";
            // 
            // XEntryMaxLabel
            // 
            resources.ApplyResources(this.XEntryMaxLabel, "XEntryMaxLabel");
            this.XEntryMaxLabel.Name = "XEntryMaxLabel";
            // 
            // CreateZonesEdit
            // 
            resources.ApplyResources(this.CreateZonesEdit, "CreateZonesEdit");
            this.CreateZonesEdit.Name = "CreateZonesEdit";
            this.CreateZonesEdit.Properties.Caption = resources.GetString("CreateZonesEdit.Properties.Caption");
            // 
            // XEntryMaxEdit
            // 
            resources.ApplyResources(this.XEntryMaxEdit, "XEntryMaxEdit");
            this.XEntryMaxEdit.Name = "XEntryMaxEdit";
            // 
            // XEntryMinEdit
            // 
            resources.ApplyResources(this.XEntryMinEdit, "XEntryMinEdit");
            this.XEntryMinEdit.Name = "XEntryMinEdit";
            // 
            // ExpectedLengthLabel
            // 
            resources.ApplyResources(this.ExpectedLengthLabel, "ExpectedLengthLabel");
            this.ExpectedLengthLabel.Name = "ExpectedLengthLabel";
            // 
            // ExpectedLengthTextEdit
            // 
            resources.ApplyResources(this.ExpectedLengthTextEdit, "ExpectedLengthTextEdit");
            this.ExpectedLengthTextEdit.Name = "ExpectedLengthTextEdit";
            this.ExpectedLengthTextEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ExpectedLengthTextEdit.Properties.Buttons"))), resources.GetString("ExpectedLengthTextEdit.Properties.Buttons1"), ((int)(resources.GetObject("ExpectedLengthTextEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("ExpectedLengthTextEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("ExpectedLengthTextEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("ExpectedLengthTextEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("ExpectedLengthTextEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("ExpectedLengthTextEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, resources.GetString("ExpectedLengthTextEdit.Properties.Buttons8"), resources.GetObject("ExpectedLengthTextEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("ExpectedLengthTextEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("ExpectedLengthTextEdit.Properties.Buttons11"))))});
            // 
            // MinimumCircleDepthLabel
            // 
            resources.ApplyResources(this.MinimumCircleDepthLabel, "MinimumCircleDepthLabel");
            this.MinimumCircleDepthLabel.Name = "MinimumCircleDepthLabel";
            // 
            // MinimumCircleDepthTextEdit
            // 
            resources.ApplyResources(this.MinimumCircleDepthTextEdit, "MinimumCircleDepthTextEdit");
            this.MinimumCircleDepthTextEdit.Name = "MinimumCircleDepthTextEdit";
            this.MinimumCircleDepthTextEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("MinimumCircleDepthTextEdit.Properties.Buttons"))), resources.GetString("MinimumCircleDepthTextEdit.Properties.Buttons1"), ((int)(resources.GetObject("MinimumCircleDepthTextEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("MinimumCircleDepthTextEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("MinimumCircleDepthTextEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("MinimumCircleDepthTextEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("MinimumCircleDepthTextEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("MinimumCircleDepthTextEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, resources.GetString("MinimumCircleDepthTextEdit.Properties.Buttons8"), resources.GetObject("MinimumCircleDepthTextEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("MinimumCircleDepthTextEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("MinimumCircleDepthTextEdit.Properties.Buttons11"))))});
            // 
            // MaxAngleBetweenSlicesTextEdit
            // 
            resources.ApplyResources(this.MaxAngleBetweenSlicesTextEdit, "MaxAngleBetweenSlicesTextEdit");
            this.MaxAngleBetweenSlicesTextEdit.Name = "MaxAngleBetweenSlicesTextEdit";
            this.MaxAngleBetweenSlicesTextEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("MaxAngleBetweenSlicesTextEdit.Properties.Buttons"))), resources.GetString("MaxAngleBetweenSlicesTextEdit.Properties.Buttons1"), ((int)(resources.GetObject("MaxAngleBetweenSlicesTextEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("MaxAngleBetweenSlicesTextEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("MaxAngleBetweenSlicesTextEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("MaxAngleBetweenSlicesTextEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("MaxAngleBetweenSlicesTextEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("MaxAngleBetweenSlicesTextEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject6, resources.GetString("MaxAngleBetweenSlicesTextEdit.Properties.Buttons8"), resources.GetObject("MaxAngleBetweenSlicesTextEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("MaxAngleBetweenSlicesTextEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("MaxAngleBetweenSlicesTextEdit.Properties.Buttons11"))))});
            // 
            // MaxAngleBetweenSlicesLabel
            // 
            resources.ApplyResources(this.MaxAngleBetweenSlicesLabel, "MaxAngleBetweenSlicesLabel");
            this.MaxAngleBetweenSlicesLabel.Name = "MaxAngleBetweenSlicesLabel";
            // 
            // MinReqPercForcePointsInSlicesLabel
            // 
            resources.ApplyResources(this.MinReqPercForcePointsInSlicesLabel, "MinReqPercForcePointsInSlicesLabel");
            this.MinReqPercForcePointsInSlicesLabel.Name = "MinReqPercForcePointsInSlicesLabel";
            // 
            // MinReqPercForcePointsInSlicesTextEdit
            // 
            resources.ApplyResources(this.MinReqPercForcePointsInSlicesTextEdit, "MinReqPercForcePointsInSlicesTextEdit");
            this.MinReqPercForcePointsInSlicesTextEdit.Name = "MinReqPercForcePointsInSlicesTextEdit";
            this.MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons"))), resources.GetString("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons1"), ((int)(resources.GetObject("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject7, resources.GetString("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons8"), resources.GetObject("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("MinReqPercForcePointsInSlicesTextEdit.Properties.Buttons11"))))});
            // 
            // ModelFactorGroupControl
            // 
            this.ModelFactorGroupControl.Controls.Add(this.ModelFactorLabel);
            this.ModelFactorGroupControl.Controls.Add(this.ModelFactorEdit);
            this.ModelFactorGroupControl.Controls.Add(this.ModelFactorStochastEdit);
            this.ModelFactorGroupControl.Controls.Add(this.ModelFactorStochastLabel);
            resources.ApplyResources(this.ModelFactorGroupControl, "ModelFactorGroupControl");
            this.ModelFactorGroupControl.Name = "ModelFactorGroupControl";
            // 
            // ModelFactorStochastEdit
            // 
            resources.ApplyResources(this.ModelFactorStochastEdit, "ModelFactorStochastEdit");
            this.ModelFactorStochastEdit.Name = "ModelFactorStochastEdit";
            this.ModelFactorStochastEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.ModelFactorStochastEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ModelFactorStochastEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("CohesionStochastEdit.Properties.Buttons"))))});
            // 
            // ModelFactorStochastLabel
            // 
            resources.ApplyResources(this.ModelFactorStochastLabel, "ModelFactorStochastLabel");
            this.ModelFactorStochastLabel.Name = "ModelFactorStochastLabel";
            // 
            // ModelFactorLabel
            // 
            resources.ApplyResources(this.ModelFactorLabel, "ModelFactorLabel");
            this.ModelFactorLabel.Name = "ModelFactorLabel";
            // 
            // ModelFactorEdit
            // 
            resources.ApplyResources(this.ModelFactorEdit, "ModelFactorEdit");
            this.ModelFactorEdit.Name = "ModelFactorEdit";
            // 
            // CalculationOptionsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ModelFactorGroupControl);
            this.Controls.Add(this.ConstraintsGroupControl);
            this.Controls.Add(this.SearchAlgorithmGroupControl);
            this.Controls.Add(this.SlidingCurveGroupControl);
            this.Name = "CalculationOptionsDialog";
            ((System.ComponentModel.ISupportInitialize)(this.SearchAlgorithmGroupControl)).EndInit();
            this.SearchAlgorithmGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GaLevenbergMarquardtCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LevenbergMarquardtCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PreciseCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeneticEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MoveGridCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SlidingCurveGroupControl)).EndInit();
            this.SlidingCurveGroupControl.ResumeLayout(false);
            this.SlidingCurveGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridOrientationComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximumSliceWidthEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UseFrictionCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RequestedNumberOfSlicesTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartValueSafteyFactorTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConstraintsGroupControl)).EndInit();
            this.ConstraintsGroupControl.ResumeLayout(false);
            this.ConstraintsGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CreateZonesEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XEntryMaxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XEntryMinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExpectedLengthTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinimumCircleDepthTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxAngleBetweenSlicesTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinReqPercForcePointsInSlicesTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ModelFactorGroupControl)).EndInit();
            this.ModelFactorGroupControl.ResumeLayout(false);
            this.ModelFactorGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ModelFactorStochastEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ModelFactorEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
