/*
 * A WinForms user control that edits slip-circle search settings in four docked group boxes:
 * automatic generation with orientation, the grid, the tangent lines and the fixed point. The
 * constructor binds each editor by type and property name. The objects those editors show are
 * attached later through BindSupport.Assign, either when the event publisher reports a loaded
 * StabilityModel or when a host sets SelectedObject. The load handler and the SelectedObject
 * setter share the slipCircle, slipCircleGrid and slipCircleTangentLine fields. A value set
 * through SelectedObject therefore lasts until the next load, and the next load overwrites it.
 * Dispose detaches the load handler from the publisher.
 */
namespace Quarovan.Stability.Forms
{
    using DevExpress.XtraNavBar;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Quarovan.Geotechnics;
    using DevExpress.Utils;
    using System.Drawing;
    using DevExpress.XtraGrid;
    using DevExpress.XtraEditors.Repository;
    using Quarovan.Standard.EventPublisher;
    using Quarovan.Standard.Forms.DExpress;
    using Quarovan.Standard.Forms;
    using DevExpress.XtraEditors;
    using Quarovan.WTIStability;

    /// <summary>
    /// Dialog to input the properties of the Slipcircle.
    /// </summary>
    public class SlipCircleDialog : UserControl, IPropertyControl
    {
        #region Private fields

        /// <summary>
        /// Slipcircle.
        /// </summary>
        private SlipCircle slipCircle;

        /// <summary>
        /// Grid edited in the Grid group. For the Van model this is the left grid of the uplift
        /// plane, otherwise the slip circle's own grid.
        /// </summary>
        private SlipCircleGrid slipCircleGrid;

        /// <summary>
        /// Tangent line edited in the tangent group. It is picked the same way as slipCircleGrid on
        /// load, and it can be replaced by SelectedObject without the grid changing.
        /// </summary>
        private SlipCircleTangentLine slipCircleTangentLine;

        /// <summary>
        /// Stays null until a StabilityModel has been published as loaded.
        /// </summary>
        private StabilityModel stabilityModel;

        /// <summary>
        /// Required component designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Construction and Intialization

        /// <summary>
        /// Constructs the Slipcircle dialog.
        /// </summary>
        public SlipCircleDialog()
        {
            // InitializeComponent creates every control the bindings below use, and it sets Name
            // to "SlipCircleDialog", so the Name assignment after it must stay after it.
            InitializeComponent();

            // The required name for the layout mechanism for reading and writing
            this.Name = "SlipCircle";

            // Bind
            BindSupport.Bind(this, AutoGroupControl, typeof(SlipCircle), "Auto", BindingType.RadioGroup);
            // The group control and the check box are both bound to the same "Auto" property.
            BindSupport.Bind(this, AutoCheckEdit, typeof(SlipCircle), "Auto", BindingType.CheckBox);

            // Bound on the control itself, like Auto, so it shows the Orientation of whatever
            // SlipCircle is assigned to this control rather than to any group.
            BindSupport.BindTextAndValue(this, OrientationLabel, OrientationEdit, typeof(SlipCircle), "Orientation");

            // Bindings are made by type here. The instance each group edits is supplied later by
            // BindSupport.Assign, on load or through SelectedObject.
            BindSupport.BindTextValueAndUnit(GridGroupBox, GridXLeftLabel, GridXLeftTextEdit, typeof(SlipCircleGrid), "GridXLeft");
            // Each group binding passes its group box as the scope, so BindSupport.Assign on that
            // group box fills only these editors.
            BindSupport.BindTextValueAndUnit(GridGroupBox, GridXRightLabel, GridXRightTextEdit, typeof(SlipCircleGrid), "GridXRight");
            BindSupport.BindTextValueAndUnit(GridGroupBox, GridZTopLabel, GridZTopTextEdit, typeof(SlipCircleGrid), "GridZTop");
            BindSupport.BindTextValueAndUnit(GridGroupBox, GridZBottomLabel, GridZBottomTextEdit, typeof(SlipCircleGrid), "GridZBottom");
            // The two count fields use BindTextAndValue, with no unit, unlike the four coordinate
            // fields above them.
            BindSupport.BindTextAndValue(GridGroupBox, GridNumberXLabel, GridNumberXTextEdit, typeof(SlipCircleGrid), "GridXNumber");
            BindSupport.BindTextAndValue(GridGroupBox, GridNumberZLabel, GridNumberZTextEdit, typeof(SlipCircleGrid), "GridZNumber");

            // Tangent editors are scoped to TangentGroupBox, so they read the
            // SlipCircleTangentLine assigned to that group and not the grid's object.
            BindSupport.BindTextValueAndUnit(TangentGroupBox, MaxSpacingLabel, MaxSpacingEdit, typeof(SlipCircleTangentLine), "MaxSpacingBetweenBoundaries");
            BindSupport.BindTextValueAndUnit(TangentGroupBox, TangentZTopLabel, TangentZTopTextEdit, typeof(SlipCircleTangentLine), "TangentLineZTop");
            BindSupport.BindTextValueAndUnit(TangentGroupBox, TangentZBottomLabel, TangentZBottomTextEdit, typeof(SlipCircleTangentLine), "TangentLineZBottom");
            BindSupport.BindTextAndValue(TangentGroupBox, TangentNumberLabel, TangentNumberTextEdit, typeof(SlipCircleTangentLine), "TangentLineNumber");
            // This check box has no separate label control in the group; its caption is set in
            // InitializeComponent.
            BindSupport.Bind(TangentGroupBox, AutomaticAtBoundariesCheckEdit, typeof(SlipCircleTangentLine), "AutomaticAtBoundaries", BindingType.CheckBox);

            // Fixed-point editors bind to SlipCircleFixedPoint, a type that only the load handler
            // assigns to this group.
            BindSupport.BindTextValueAndUnit(FixedPointGroupBox, XFixedLabel, XFixedTextEdit, typeof(SlipCircleFixedPoint), "XFixed");
            // The edit named YFixed holds the ZFixed value.
            BindSupport.BindTextValueAndUnit(FixedPointGroupBox, YFixedLabel, YFixedTextEdit, typeof(SlipCircleFixedPoint), "ZFixed");
            // Unlike the two calls above, this call passes the check box alone, with no separate
            // label or value editor.
            BindSupport.BindTextValueAndUnit(FixedPointGroupBox, UseFixedPointCheckBox, typeof(SlipCircleFixedPoint), "UseFixedPoint");

            // Translate texts; unfortunately both the group name and the sub control texts must be translated explictly,
            // because there doesn't seem to be a subcontrol support for it, so no translation for controls bound in the group ...
            GridGroupBox.Text = "Grid";
            // These texts replace the designer texts "Tangent line" and "Fixed point" before the
            // translation call below.
            TangentGroupBox.Text = "TangentLines";
            FixedPointGroupBox.Text = "FixedPoint";
            // Registration is keyed on the SlipCircle type and lists this control plus the three
            // groups whose texts were just set; AutoGroupControl is not passed separately.
            LocalizationSupport.RegisterAndTranslate(typeof(SlipCircle), new object[]{this, GridGroupBox, TangentGroupBox, FixedPointGroupBox});

            // FormsSupport
            FormsSupport.AdjustSizeToContents(GridGroupBox);
            // Sizing runs after translation, so the group boxes are sized for the translated
            // texts. The fixed point group keeps its designer size.
            FormsSupport.AdjustSizeToContents(TangentGroupBox);
            // Runs on the whole control after the group boxes have been resized, so it sees their
            // final widths.
            FormsSupport.RepairRightAnchoredControls(this);

            // Events
            DataEventPublisher.OnLoaded += new EventHandler<PublishEventArgs>(DataEventPublisher_OnLoaded);
        }

        /// <summary>
        /// Reacts only to a loaded StabilityModel and ignores every other sender. Each load
        /// replaces the edited objects and rebinds all four groups.
        /// </summary>
        void DataEventPublisher_OnLoaded(object sender, PublishEventArgs e)
        {
            // Senders of any other type leave every field and binding unchanged; the event
            // arguments are not read.
            if(sender is StabilityModel)
            {
               // The model is kept in a field, but only this handler reads it.
               stabilityModel = (StabilityModel)sender;

               // Taken for every model option, so the Auto and Orientation editors always edit the
               // model's SlipCircle.
               this.slipCircle = stabilityModel.SlipCircle;

                // The Van model takes its grid and tangent line from SlipPlaneUpliftVan, so the
                // same controls edit different objects depending on the model option.
                if (stabilityModel.ModelOption == ModelOptions.UpliftVan)
                {
                    // Only the left grid of the uplift plane is reachable here; the panel has a
                    // single set of grid editors.
                    slipCircleGrid = stabilityModel.SlipPlaneUpliftVan.SlipPlaneLeftGrid;
                    slipCircleTangentLine = stabilityModel.SlipPlaneUpliftVan.SlipPlaneTangentLine;
                }
                else
                {
                    // Every model option other than UpliftVan lands here, so grid and tangent line
                    // both come from the same SlipCircle.
                    slipCircleGrid = stabilityModel.SlipCircle.SlipCircleGrid;
                    slipCircleTangentLine = stabilityModel.SlipCircle.SlipCircleTangentLine;
                }

               // The control is assigned first, then each group its own object, so the type-scoped
               // bindings made in the constructor each find a matching instance.
               BindSupport.Assign(this, this.slipCircle);
               BindSupport.Assign(this.GridGroupBox, this.slipCircleGrid);               
               BindSupport.Assign(this.TangentGroupBox, this.slipCircleTangentLine);
               // The fixed point always comes from SlipCircle, even for the Van model. In that
               // case its editors are hidden below, but the binding is still made.
               BindSupport.Assign(this.FixedPointGroupBox, stabilityModel.SlipCircle.SlipCircleFixedPoint);

               // Only the check box and the two edits are hidden. The labels and the group box
               // stay visible.
               var isVisible = stabilityModel.ModelOption != ModelOptions.UpliftVan;

               // Example: ModelOption UpliftVan gives isVisible false and hides these three
               // controls. A later load with any other option sets them visible again, so hiding
               // lasts only until the next load.
               this.UseFixedPointCheckBox.Visible = isVisible;
               this.XFixedTextEdit.Visible = isVisible;
               this.YFixedTextEdit.Visible = isVisible;
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The getter always returns the grid, whatever object was last assigned.
        /// </summary>
        public object SelectedObject
        {
            // Returns null until a load or an assignment has filled slipCircleGrid.
            get
            {
                return slipCircleGrid;
            }
            // Setting a value changes only the grid and tangent groups; the Auto, Orientation and
            // fixed-point editors keep their objects apart from the top-level reassignment.
            set
            {
                // The top-level binding uses the SlipCircle from the last load, not the value
                // passed in. A SlipCircle passed here only supplies its grid and tangent line.
                BindSupport.Assign(this, this.slipCircle);

                // The type tests run in order and stop at the first match. Example: a
                // SlipPlaneUpliftVan passes the first test, then matches the second, and yields
                // its SlipPlaneLeftGrid and SlipPlaneTangentLine, the same pair the load handler
                // picks for the Van model.
                if(value is SlipCircle)
                {
                    // Both fields come from the same SlipCircle, matching the non-Van branch of
                    // the load handler.
                    slipCircleGrid = ((SlipCircle)value).SlipCircleGrid;
                    slipCircleTangentLine = ((SlipCircle)value).SlipCircleTangentLine;
                }
                else if (value is SlipPlaneUpliftVan)
                {
                    // The right grid, if any, is not read; only the left grid is edited.
                    slipCircleGrid = ((SlipPlaneUpliftVan)value).SlipPlaneLeftGrid;
                    slipCircleTangentLine = ((SlipPlaneUpliftVan)value).SlipPlaneTangentLine;
                }
                else if (value is SlipCircleGrid)
                {
                    // The grid edited afterwards is the object passed in, not a copy taken from
                    // its owner.
                    slipCircleGrid = (SlipCircleGrid)value;
                    // The tangent line is taken from the grid's owner, so the grid and tangent
                    // line edited together belong to the same slip circle.
                    slipCircleTangentLine = ((SlipCircleGrid)value).Owner.SlipCircleTangentLine;
                }
                else if (value is SlipCircleTangentLine)
                {
                    // The grid keeps its previous object, so the two groups can then edit objects
                    // from different owners.
                    slipCircleTangentLine = (SlipCircleTangentLine)value;
                }

                // Both groups are rebound even when value matches none of the types above. They
                // then keep the objects they already had. The fixed point group is never rebound
                // here.
                BindSupport.Assign(this.GridGroupBox, this.slipCircleGrid);                
                // The tangent group is rebound last; the fixed-point group keeps the object given
                // to it at load time.
                BindSupport.Assign(this.TangentGroupBox, this.slipCircleTangentLine);
            }
        }

        /// <summary>
        /// The panel reports itself visible in every state.
        /// </summary>
        public bool IsVisible
        {
            // There is no setter, and the value does not depend on the model option or on whether
            // anything was loaded.
            get
            {
                // Hiding fixed-point editors for the Van model does not change this value.
                return true;
            }
        }

        #endregion

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components stays null when the designer added no components.
            if( disposing && components != null )
            {
                // Disposes only what the designer registered in components; the bound model
                // objects are not disposed.
                components.Dispose();
            }

            if( disposing )
            {
                // A new delegate with the same target and method removes the handler added in the
                // constructor. Without this, the publisher keeps a reference to this control and
                // the handler keeps running on later loads.
                DataEventPublisher.OnLoaded -= new EventHandler<PublishEventArgs>(DataEventPublisher_OnLoaded);
            }
            
#pragma warning disable 612
            // Base disposal runs after the handler is removed, and it runs for both values of
            // disposing.
            base.Dispose( disposing );
#pragma warning restore 612
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.FixedPointGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.UseFixedPointCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.YFixedLabel = new DevExpress.XtraEditors.LabelControl();
            this.XFixedLabel = new DevExpress.XtraEditors.LabelControl();
            this.YFixedTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.XFixedTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.TangentGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.MaxSpacingLabel = new DevExpress.XtraEditors.LabelControl();
            this.MaxSpacingEdit = new DevExpress.XtraEditors.SpinEdit();
            this.AutomaticAtBoundariesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.TangentNumberLabel = new DevExpress.XtraEditors.LabelControl();
            this.TangentZBottomLabel = new DevExpress.XtraEditors.LabelControl();
            this.TangentZTopLabel = new DevExpress.XtraEditors.LabelControl();
            this.TangentNumberTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.TangentZBottomTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.TangentZTopTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.GridGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.GridNumberZLabel = new DevExpress.XtraEditors.LabelControl();
            this.GridZBottomLabel = new DevExpress.XtraEditors.LabelControl();
            this.GridZTopLabel = new DevExpress.XtraEditors.LabelControl();
            this.GridNumberXLabel = new DevExpress.XtraEditors.LabelControl();
            this.GridXRightLabel = new DevExpress.XtraEditors.LabelControl();
            this.GridXLeftLabel = new DevExpress.XtraEditors.LabelControl();
            this.GridNumberZTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.GridZBottomTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.GridZTopTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.GridNumberXTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.GridXRightTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.GridXLeftTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.AutoGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.OrientationLabel = new DevExpress.XtraEditors.LabelControl();
            this.OrientationEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.AutoCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.FixedPointGroupBox)).BeginInit();
            this.FixedPointGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UseFixedPointCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.YFixedTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XFixedTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TangentGroupBox)).BeginInit();
            this.TangentGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxSpacingEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutomaticAtBoundariesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TangentNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TangentZBottomTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TangentZTopTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridGroupBox)).BeginInit();
            this.GridGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridNumberZTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridZBottomTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridZTopTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridNumberXTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridXRightTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridXLeftTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutoGroupControl)).BeginInit();
            this.AutoGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OrientationEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutoCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // FixedPointGroupBox
            // 
            this.FixedPointGroupBox.Controls.Add(this.UseFixedPointCheckBox);
            this.FixedPointGroupBox.Controls.Add(this.YFixedLabel);
            this.FixedPointGroupBox.Controls.Add(this.XFixedLabel);
            this.FixedPointGroupBox.Controls.Add(this.YFixedTextEdit);
            this.FixedPointGroupBox.Controls.Add(this.XFixedTextEdit);
            this.FixedPointGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.FixedPointGroupBox.Location = new System.Drawing.Point(0, 554);
            this.FixedPointGroupBox.Margin = new System.Windows.Forms.Padding(4);
            this.FixedPointGroupBox.Name = "FixedPointGroupBox";
            this.FixedPointGroupBox.Size = new System.Drawing.Size(400, 135);
            this.FixedPointGroupBox.TabIndex = 36;
            this.FixedPointGroupBox.Text = "Fixed point";
            // 
            // UseFixedPointCheckBox
            // 
            this.UseFixedPointCheckBox.Location = new System.Drawing.Point(23, 33);
            this.UseFixedPointCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.UseFixedPointCheckBox.Name = "UseFixedPointCheckBox";
            this.UseFixedPointCheckBox.Properties.Caption = "Use fixed point";
            this.UseFixedPointCheckBox.Size = new System.Drawing.Size(136, 20);
            this.UseFixedPointCheckBox.TabIndex = 18;
            // 
            // YFixedLabel
            // 
            this.YFixedLabel.Enabled = false;
            this.YFixedLabel.Location = new System.Drawing.Point(25, 96);
            this.YFixedLabel.Margin = new System.Windows.Forms.Padding(4);
            this.YFixedLabel.Name = "YFixedLabel";
            this.YFixedLabel.Size = new System.Drawing.Size(14, 16);
            this.YFixedLabel.TabIndex = 21;
            this.YFixedLabel.Text = "LC";
            // 
            // XFixedLabel
            // 
            this.XFixedLabel.Enabled = false;
            this.XFixedLabel.Location = new System.Drawing.Point(25, 64);
            this.XFixedLabel.Margin = new System.Windows.Forms.Padding(4);
            this.XFixedLabel.Name = "XFixedLabel";
            this.XFixedLabel.Size = new System.Drawing.Size(14, 16);
            this.XFixedLabel.TabIndex = 19;
            this.XFixedLabel.Text = "LC";
            // 
            // YFixedTextEdit
            // 
            this.YFixedTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.YFixedTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.YFixedTextEdit.Enabled = false;
            this.YFixedTextEdit.EnterMoveNextControl = true;
            this.YFixedTextEdit.Location = new System.Drawing.Point(228, 92);
            this.YFixedTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.YFixedTextEdit.Name = "YFixedTextEdit";
            this.YFixedTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.YFixedTextEdit.Properties.EditFormat.FormatString = "F3";
            this.YFixedTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.YFixedTextEdit.Properties.HideSelection = false;
            this.YFixedTextEdit.Size = new System.Drawing.Size(149, 22);
            this.YFixedTextEdit.TabIndex = 22;
            // 
            // XFixedTextEdit
            // 
            this.XFixedTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.XFixedTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.XFixedTextEdit.Enabled = false;
            this.XFixedTextEdit.EnterMoveNextControl = true;
            this.XFixedTextEdit.Location = new System.Drawing.Point(228, 60);
            this.XFixedTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.XFixedTextEdit.Name = "XFixedTextEdit";
            this.XFixedTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XFixedTextEdit.Properties.EditFormat.FormatString = "F3";
            this.XFixedTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XFixedTextEdit.Properties.HideSelection = false;
            this.XFixedTextEdit.Size = new System.Drawing.Size(149, 22);
            this.XFixedTextEdit.TabIndex = 20;
            // 
            // TangentGroupBox
            // 
            this.TangentGroupBox.Controls.Add(this.MaxSpacingLabel);
            this.TangentGroupBox.Controls.Add(this.MaxSpacingEdit);
            this.TangentGroupBox.Controls.Add(this.AutomaticAtBoundariesCheckEdit);
            this.TangentGroupBox.Controls.Add(this.TangentNumberLabel);
            this.TangentGroupBox.Controls.Add(this.TangentZBottomLabel);
            this.TangentGroupBox.Controls.Add(this.TangentZTopLabel);
            this.TangentGroupBox.Controls.Add(this.TangentNumberTextEdit);
            this.TangentGroupBox.Controls.Add(this.TangentZBottomTextEdit);
            this.TangentGroupBox.Controls.Add(this.TangentZTopTextEdit);
            this.TangentGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.TangentGroupBox.Location = new System.Drawing.Point(0, 357);
            this.TangentGroupBox.Margin = new System.Windows.Forms.Padding(4);
            this.TangentGroupBox.Name = "TangentGroupBox";
            this.TangentGroupBox.Size = new System.Drawing.Size(400, 197);
            this.TangentGroupBox.TabIndex = 35;
            this.TangentGroupBox.Text = "Tangent line";
            // 
            // MaxSpacingLabel
            // 
            this.MaxSpacingLabel.Location = new System.Drawing.Point(33, 166);
            this.MaxSpacingLabel.Margin = new System.Windows.Forms.Padding(4);
            this.MaxSpacingLabel.Name = "MaxSpacingLabel";
            this.MaxSpacingLabel.Size = new System.Drawing.Size(70, 16);
            this.MaxSpacingLabel.TabIndex = 19;
            this.MaxSpacingLabel.Text = "Max spacing";
            // 
            // MaxSpacingEdit
            // 
            this.MaxSpacingEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.MaxSpacingEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.MaxSpacingEdit.EnterMoveNextControl = true;
            this.MaxSpacingEdit.Location = new System.Drawing.Point(228, 163);
            this.MaxSpacingEdit.Margin = new System.Windows.Forms.Padding(4);
            this.MaxSpacingEdit.Name = "MaxSpacingEdit";
            this.MaxSpacingEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.MaxSpacingEdit.Properties.EditFormat.FormatString = "F3";
            this.MaxSpacingEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.MaxSpacingEdit.Properties.HideSelection = false;
            this.MaxSpacingEdit.Size = new System.Drawing.Size(149, 22);
            this.MaxSpacingEdit.TabIndex = 20;
            // 
            // AutomaticAtBoundariesCheckEdit
            // 
            this.AutomaticAtBoundariesCheckEdit.Location = new System.Drawing.Point(31, 41);
            this.AutomaticAtBoundariesCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.AutomaticAtBoundariesCheckEdit.Name = "AutomaticAtBoundariesCheckEdit";
            this.AutomaticAtBoundariesCheckEdit.Properties.Caption = "Automatic At Boundaries";
            this.AutomaticAtBoundariesCheckEdit.Size = new System.Drawing.Size(343, 20);
            this.AutomaticAtBoundariesCheckEdit.TabIndex = 18;
            // 
            // TangentNumberLabel
            // 
            this.TangentNumberLabel.Location = new System.Drawing.Point(33, 136);
            this.TangentNumberLabel.Margin = new System.Windows.Forms.Padding(4);
            this.TangentNumberLabel.Name = "TangentNumberLabel";
            this.TangentNumberLabel.Size = new System.Drawing.Size(14, 16);
            this.TangentNumberLabel.TabIndex = 16;
            this.TangentNumberLabel.Text = "LC";
            // 
            // TangentZBottomLabel
            // 
            this.TangentZBottomLabel.Location = new System.Drawing.Point(33, 104);
            this.TangentZBottomLabel.Margin = new System.Windows.Forms.Padding(4);
            this.TangentZBottomLabel.Name = "TangentZBottomLabel";
            this.TangentZBottomLabel.Size = new System.Drawing.Size(14, 16);
            this.TangentZBottomLabel.TabIndex = 14;
            this.TangentZBottomLabel.Text = "LC";
            // 
            // TangentZTopLabel
            // 
            this.TangentZTopLabel.Location = new System.Drawing.Point(33, 72);
            this.TangentZTopLabel.Margin = new System.Windows.Forms.Padding(4);
            this.TangentZTopLabel.Name = "TangentZTopLabel";
            this.TangentZTopLabel.Size = new System.Drawing.Size(14, 16);
            this.TangentZTopLabel.TabIndex = 12;
            this.TangentZTopLabel.Text = "LC";
            // 
            // TangentNumberTextEdit
            // 
            this.TangentNumberTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.TangentNumberTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.TangentNumberTextEdit.EnterMoveNextControl = true;
            this.TangentNumberTextEdit.Location = new System.Drawing.Point(228, 133);
            this.TangentNumberTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.TangentNumberTextEdit.Name = "TangentNumberTextEdit";
            this.TangentNumberTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TangentNumberTextEdit.Properties.EditFormat.FormatString = "F3";
            this.TangentNumberTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TangentNumberTextEdit.Properties.HideSelection = false;
            this.TangentNumberTextEdit.Size = new System.Drawing.Size(149, 22);
            this.TangentNumberTextEdit.TabIndex = 17;
            // 
            // TangentZBottomTextEdit
            // 
            this.TangentZBottomTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.TangentZBottomTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.TangentZBottomTextEdit.EnterMoveNextControl = true;
            this.TangentZBottomTextEdit.Location = new System.Drawing.Point(228, 101);
            this.TangentZBottomTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.TangentZBottomTextEdit.Name = "TangentZBottomTextEdit";
            this.TangentZBottomTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TangentZBottomTextEdit.Properties.EditFormat.FormatString = "F3";
            this.TangentZBottomTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TangentZBottomTextEdit.Properties.HideSelection = false;
            this.TangentZBottomTextEdit.Size = new System.Drawing.Size(149, 22);
            this.TangentZBottomTextEdit.TabIndex = 15;
            // 
            // TangentZTopTextEdit
            // 
            this.TangentZTopTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.TangentZTopTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.TangentZTopTextEdit.EnterMoveNextControl = true;
            this.TangentZTopTextEdit.Location = new System.Drawing.Point(228, 69);
            this.TangentZTopTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.TangentZTopTextEdit.Name = "TangentZTopTextEdit";
            this.TangentZTopTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TangentZTopTextEdit.Properties.EditFormat.FormatString = "F3";
            this.TangentZTopTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TangentZTopTextEdit.Properties.HideSelection = false;
            this.TangentZTopTextEdit.Size = new System.Drawing.Size(149, 22);
            this.TangentZTopTextEdit.TabIndex = 13;
            // 
            // GridGroupBox
            // 
            this.GridGroupBox.Controls.Add(this.GridNumberZLabel);
            this.GridGroupBox.Controls.Add(this.GridZBottomLabel);
            this.GridGroupBox.Controls.Add(this.GridZTopLabel);
            this.GridGroupBox.Controls.Add(this.GridNumberXLabel);
            this.GridGroupBox.Controls.Add(this.GridXRightLabel);
            this.GridGroupBox.Controls.Add(this.GridXLeftLabel);
            this.GridGroupBox.Controls.Add(this.GridNumberZTextEdit);
            this.GridGroupBox.Controls.Add(this.GridZBottomTextEdit);
            this.GridGroupBox.Controls.Add(this.GridZTopTextEdit);
            this.GridGroupBox.Controls.Add(this.GridNumberXTextEdit);
            this.GridGroupBox.Controls.Add(this.GridXRightTextEdit);
            this.GridGroupBox.Controls.Add(this.GridXLeftTextEdit);
            this.GridGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.GridGroupBox.Location = new System.Drawing.Point(0, 121);
            this.GridGroupBox.Margin = new System.Windows.Forms.Padding(4);
            this.GridGroupBox.Name = "GridGroupBox";
            this.GridGroupBox.Size = new System.Drawing.Size(400, 236);
            this.GridGroupBox.TabIndex = 34;
            this.GridGroupBox.Text = "Grid";
            // 
            // GridNumberZLabel
            // 
            this.GridNumberZLabel.Location = new System.Drawing.Point(33, 196);
            this.GridNumberZLabel.Margin = new System.Windows.Forms.Padding(4);
            this.GridNumberZLabel.Name = "GridNumberZLabel";
            this.GridNumberZLabel.Size = new System.Drawing.Size(14, 16);
            this.GridNumberZLabel.TabIndex = 10;
            this.GridNumberZLabel.Text = "LC";
            // 
            // GridZBottomLabel
            // 
            this.GridZBottomLabel.Location = new System.Drawing.Point(33, 164);
            this.GridZBottomLabel.Margin = new System.Windows.Forms.Padding(4);
            this.GridZBottomLabel.Name = "GridZBottomLabel";
            this.GridZBottomLabel.Size = new System.Drawing.Size(14, 16);
            this.GridZBottomLabel.TabIndex = 8;
            this.GridZBottomLabel.Text = "LC";
            // 
            // GridZTopLabel
            // 
            this.GridZTopLabel.Location = new System.Drawing.Point(33, 132);
            this.GridZTopLabel.Margin = new System.Windows.Forms.Padding(4);
            this.GridZTopLabel.Name = "GridZTopLabel";
            this.GridZTopLabel.Size = new System.Drawing.Size(14, 16);
            this.GridZTopLabel.TabIndex = 6;
            this.GridZTopLabel.Text = "LC";
            // 
            // GridNumberXLabel
            // 
            this.GridNumberXLabel.Location = new System.Drawing.Point(33, 100);
            this.GridNumberXLabel.Margin = new System.Windows.Forms.Padding(4);
            this.GridNumberXLabel.Name = "GridNumberXLabel";
            this.GridNumberXLabel.Size = new System.Drawing.Size(14, 16);
            this.GridNumberXLabel.TabIndex = 4;
            this.GridNumberXLabel.Text = "LC";
            // 
            // GridXRightLabel
            // 
            this.GridXRightLabel.Location = new System.Drawing.Point(33, 68);
            this.GridXRightLabel.Margin = new System.Windows.Forms.Padding(4);
            this.GridXRightLabel.Name = "GridXRightLabel";
            this.GridXRightLabel.Size = new System.Drawing.Size(14, 16);
            this.GridXRightLabel.TabIndex = 2;
            this.GridXRightLabel.Text = "LC";
            // 
            // GridXLeftLabel
            // 
            this.GridXLeftLabel.AutoEllipsis = true;
            this.GridXLeftLabel.Location = new System.Drawing.Point(33, 36);
            this.GridXLeftLabel.Margin = new System.Windows.Forms.Padding(4);
            this.GridXLeftLabel.Name = "GridXLeftLabel";
            this.GridXLeftLabel.Size = new System.Drawing.Size(14, 16);
            this.GridXLeftLabel.TabIndex = 0;
            this.GridXLeftLabel.Text = "LC";
            // 
            // GridNumberZTextEdit
            // 
            this.GridNumberZTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.GridNumberZTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.GridNumberZTextEdit.EnterMoveNextControl = true;
            this.GridNumberZTextEdit.Location = new System.Drawing.Point(228, 192);
            this.GridNumberZTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.GridNumberZTextEdit.Name = "GridNumberZTextEdit";
            this.GridNumberZTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridNumberZTextEdit.Properties.EditFormat.FormatString = "F3";
            this.GridNumberZTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridNumberZTextEdit.Properties.HideSelection = false;
            this.GridNumberZTextEdit.Size = new System.Drawing.Size(149, 22);
            this.GridNumberZTextEdit.TabIndex = 11;
            // 
            // GridZBottomTextEdit
            // 
            this.GridZBottomTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.GridZBottomTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.GridZBottomTextEdit.EnterMoveNextControl = true;
            this.GridZBottomTextEdit.Location = new System.Drawing.Point(228, 160);
            this.GridZBottomTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.GridZBottomTextEdit.Name = "GridZBottomTextEdit";
            this.GridZBottomTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridZBottomTextEdit.Properties.EditFormat.FormatString = "F3";
            this.GridZBottomTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridZBottomTextEdit.Properties.HideSelection = false;
            this.GridZBottomTextEdit.Size = new System.Drawing.Size(149, 22);
            this.GridZBottomTextEdit.TabIndex = 9;
            // 
            // GridZTopTextEdit
            // 
            this.GridZTopTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.GridZTopTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.GridZTopTextEdit.EnterMoveNextControl = true;
            this.GridZTopTextEdit.Location = new System.Drawing.Point(228, 128);
            this.GridZTopTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.GridZTopTextEdit.Name = "GridZTopTextEdit";
            this.GridZTopTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridZTopTextEdit.Properties.EditFormat.FormatString = "F3";
            this.GridZTopTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridZTopTextEdit.Properties.HideSelection = false;
            this.GridZTopTextEdit.Size = new System.Drawing.Size(149, 22);
            this.GridZTopTextEdit.TabIndex = 7;
            // 
            // GridNumberXTextEdit
            // 
            this.GridNumberXTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.GridNumberXTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.GridNumberXTextEdit.EnterMoveNextControl = true;
            this.GridNumberXTextEdit.Location = new System.Drawing.Point(228, 96);
            this.GridNumberXTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.GridNumberXTextEdit.Name = "GridNumberXTextEdit";
            this.GridNumberXTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridNumberXTextEdit.Properties.EditFormat.FormatString = "F3";
            this.GridNumberXTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridNumberXTextEdit.Properties.HideSelection = false;
            this.GridNumberXTextEdit.Size = new System.Drawing.Size(149, 22);
            this.GridNumberXTextEdit.TabIndex = 5;
            // 
            // GridXRightTextEdit
            // 
            this.GridXRightTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.GridXRightTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.GridXRightTextEdit.EnterMoveNextControl = true;
            this.GridXRightTextEdit.Location = new System.Drawing.Point(228, 64);
            this.GridXRightTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.GridXRightTextEdit.Name = "GridXRightTextEdit";
            this.GridXRightTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridXRightTextEdit.Properties.EditFormat.FormatString = "F3";
            this.GridXRightTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridXRightTextEdit.Properties.HideSelection = false;
            this.GridXRightTextEdit.Size = new System.Drawing.Size(149, 22);
            this.GridXRightTextEdit.TabIndex = 3;
            // 
            // GridXLeftTextEdit
            // 
            this.GridXLeftTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.GridXLeftTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.GridXLeftTextEdit.EnterMoveNextControl = true;
            this.GridXLeftTextEdit.Location = new System.Drawing.Point(228, 32);
            this.GridXLeftTextEdit.Margin = new System.Windows.Forms.Padding(4);
            this.GridXLeftTextEdit.Name = "GridXLeftTextEdit";
            this.GridXLeftTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridXLeftTextEdit.Properties.EditFormat.FormatString = "F3";
            this.GridXLeftTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GridXLeftTextEdit.Properties.HideSelection = false;
            this.GridXLeftTextEdit.Size = new System.Drawing.Size(149, 22);
            this.GridXLeftTextEdit.TabIndex = 1;
            // 
            // AutoGroupControl
            // 
            this.AutoGroupControl.Controls.Add(this.OrientationLabel);
            this.AutoGroupControl.Controls.Add(this.OrientationEdit);
            this.AutoGroupControl.Controls.Add(this.AutoCheckEdit);
            this.AutoGroupControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.AutoGroupControl.Location = new System.Drawing.Point(0, 0);
            this.AutoGroupControl.Margin = new System.Windows.Forms.Padding(4);
            this.AutoGroupControl.Name = "AutoGroupControl";
            this.AutoGroupControl.Size = new System.Drawing.Size(400, 121);
            this.AutoGroupControl.TabIndex = 37;
            this.AutoGroupControl.Text = "Grid generation";
            // 
            // OrientationLabel
            // 
            this.OrientationLabel.Location = new System.Drawing.Point(25, 80);
            this.OrientationLabel.Margin = new System.Windows.Forms.Padding(4);
            this.OrientationLabel.Name = "OrientationLabel";
            this.OrientationLabel.Size = new System.Drawing.Size(63, 16);
            this.OrientationLabel.TabIndex = 22;
            this.OrientationLabel.Text = "Orientation";
            // 
            // OrientationEdit
            // 
            this.OrientationEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.OrientationEdit.Location = new System.Drawing.Point(228, 76);
            this.OrientationEdit.Margin = new System.Windows.Forms.Padding(4);
            this.OrientationEdit.Name = "OrientationEdit";
            this.OrientationEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.OrientationEdit.Size = new System.Drawing.Size(149, 22);
            this.OrientationEdit.TabIndex = 19;
            // 
            // AutoCheckEdit
            // 
            this.AutoCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.AutoCheckEdit.Location = new System.Drawing.Point(225, 46);
            this.AutoCheckEdit.Margin = new System.Windows.Forms.Padding(4);
            this.AutoCheckEdit.Name = "AutoCheckEdit";
            this.AutoCheckEdit.Properties.Caption = "Automatic";
            this.AutoCheckEdit.Size = new System.Drawing.Size(149, 20);
            this.AutoCheckEdit.TabIndex = 18;
            // 
            // SlipCircleDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FixedPointGroupBox);
            this.Controls.Add(this.TangentGroupBox);
            this.Controls.Add(this.GridGroupBox);
            this.Controls.Add(this.AutoGroupControl);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "SlipCircleDialog";
            this.Size = new System.Drawing.Size(400, 745);
            ((System.ComponentModel.ISupportInitialize)(this.FixedPointGroupBox)).EndInit();
            this.FixedPointGroupBox.ResumeLayout(false);
            this.FixedPointGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UseFixedPointCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.YFixedTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XFixedTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TangentGroupBox)).EndInit();
            this.TangentGroupBox.ResumeLayout(false);
            this.TangentGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MaxSpacingEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutomaticAtBoundariesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TangentNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TangentZBottomTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TangentZTopTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridGroupBox)).EndInit();
            this.GridGroupBox.ResumeLayout(false);
            this.GridGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridNumberZTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridZBottomTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridZTopTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridNumberXTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridXRightTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridXLeftTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutoGroupControl)).EndInit();
            this.AutoGroupControl.ResumeLayout(false);
            this.AutoGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OrientationEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutoCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Fixed point group box.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl FixedPointGroupBox;

        /// <summary>
        /// Use fixed point check box.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit UseFixedPointCheckBox;

        /// <summary>
        /// Y fixed label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl YFixedLabel;

        /// <summary>
        /// X fixed label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl XFixedLabel;

        /// <summary>
        /// Y fixed text box.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit YFixedTextEdit;

        /// <summary>
        /// X fixed text box.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit XFixedTextEdit;

        /// <summary>
        /// Tangent group box.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl TangentGroupBox;

        /// <summary>
        /// Tangent number label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl TangentNumberLabel;
        
        /// <summary>
        /// Tangent zbottom label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl TangentZBottomLabel;

        /// <summary>
        /// Tangent ztop label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl TangentZTopLabel;
        /// <summary>
        /// Spin edit bound to TangentLineNumber. Like the other spin edits, the designer gives it
        /// the F3 edit format.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit TangentNumberTextEdit;

        /// <summary>
        /// Tangent zbottom text box.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit TangentZBottomTextEdit;

        /// <summary>
        /// Tangent ztop text box.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit TangentZTopTextEdit;

        /// <summary>
        /// Grid group box.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl GridGroupBox;

        /// <summary>
        /// Grid number z label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl GridNumberZLabel;

        /// <summary>
        /// Grid zbottom label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl GridZBottomLabel;

        /// <summary>
        /// Grid ztop label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl GridZTopLabel;

        /// <summary>
        /// Grid number x label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl GridNumberXLabel;

        /// <summary>
        /// Grid xright label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl GridXRightLabel;

        /// <summary>
        /// Grid xleft label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl GridXLeftLabel;

        /// <summary>
        /// Grid number z text box.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit GridNumberZTextEdit;

        /// <summary>
        /// Grid zbottom text box.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit GridZBottomTextEdit;

        /// <summary>
        /// Grid ztop text box.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit GridZTopTextEdit;

        /// <summary>
        /// Grid number x text box.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit GridNumberXTextEdit;

        /// <summary>
        /// Grid xright text box.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit GridXRightTextEdit;

        /// <summary>
        /// Grid xleft text box.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit GridXLeftTextEdit;

        /// <summary>
        /// Auto group control.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl AutoGroupControl;

        /// <summary>
        /// Auto check box.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit AutoCheckEdit;

        /// <summary>
        /// Orientation label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl OrientationLabel;

        /// <summary>
        /// Orientation combo box.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit OrientationEdit;


        /// <summary>
        /// Bound to AutomaticAtBoundaries of the tangent line currently assigned to
        /// TangentGroupBox.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit AutomaticAtBoundariesCheckEdit;
        /// <summary>
        /// Max spacing label.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl MaxSpacingLabel;

        /// <summary>
        /// Max spacing text box.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit MaxSpacingEdit;
        #endregion

        /// <summary>
        /// Explicit implementation that goes straight to Control.Name. The layout mechanism reads
        /// and writes through this name, so it holds "SlipCircle" after construction.
        /// </summary>
        string IPropertyControl.Name
        {
            // Both accessors go straight to Control.Name, so a value set here replaces the
            // "SlipCircle" name given in the constructor.
            get { return this.Name; }
            set { this.Name = value; }
        }
    }
}
