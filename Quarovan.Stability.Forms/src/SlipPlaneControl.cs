/*
 * Edits a slip plane's points together with the slip-plane settings of the stability model that
 * owns it. The constructor only declares bindings by property name: model settings are bound on
 * the control itself, and the points grid is bound on its group control against the SlipPlane
 * type. The objects arrive later, when a host assigns SelectedObject through IPropertyControl.
 * That setter stores the plane, reads its model, and passes each object to the container bound for
 * its type.
 */
using System.ComponentModel;

using Quarovan.Geotechnics;
using Quarovan.Standard.Forms;
using System.Windows.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    /// <summary>
    /// Control for editing slipplanes.
    /// </summary>
    public class SlipPlaneControl : UserControl, IPropertyControl
    {
        /// <summary>
        /// Plane from the last SelectedObject assignment. It is null until then, and the getter
        /// returns it unchanged.
        /// </summary>
        private SlipPlane slipPlane;
        /// <summary>
        /// Model read from the selected plane at assignment time, so the settings shown always come
        /// from the same selection as the points.
        /// </summary>
        private StabilityModel stabilityModel;

        #region components

        private IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.GroupControl PointsGroupControl;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.GroupControl WindGroupControl;
        private DevExpress.XtraEditors.SpinEdit GeneratedPlanesTextBox;
        private DevExpress.XtraEditors.LabelControl GeneratedPlanesLabel;
        private DevExpress.XtraEditors.SpinEdit TransversalTextEdit;
        private DevExpress.XtraEditors.LabelControl TransversalLabel;
        private DevExpress.XtraEditors.SpinEdit SlipIntervalTextEdit;
        private DevExpress.XtraEditors.LabelControl slipIntervalLabel;
        private GridViewControl PointsGridControl;
        private DevExpress.XtraEditors.CheckEdit AutomaticGenerationSlipPlanesCheckEdit;
        private DevExpress.XtraEditors.CheckEdit LowSlipPlanesCheckEdit;
        private DevExpress.XtraEditors.CheckEdit HighSlipPlanesCheckEdit;

        #endregion

        #region Constructors

        ///<summary>
        /// Create new control
        ///</summary>
        public SlipPlaneControl()
        {
            // Must run first, because the editors named in the binding calls below are only
            // created here.
            InitializeComponent();
            // This is set after InitializeComponent, which would otherwise leave the designer name
            // in place.
            Name = "Slip plane";

            // Model properties are named by string, so renaming one on StabilityModel means
            // updating these calls too.
            BindSupport.BindTextAndValue(this, TransversalLabel, TransversalTextEdit, typeof(StabilityModel), "TraversalGridPoints");
            // The number of generated planes is shown read-only.
            BindSupport.BindTextAndValue(this, GeneratedPlanesLabel, GeneratedPlanesTextBox, typeof(StabilityModel), "GeneratedPlanes");
            BindSupport.BindTextAndValue(this, slipIntervalLabel, SlipIntervalTextEdit, typeof(StabilityModel), "SlipInterval");

            BindSupport.Bind(this, AutomaticGenerationSlipPlanesCheckEdit, typeof(StabilityModel), "AutoGenerateGeneticSpencer", BindingType.CheckBox);
            // Both options are drawn as radio buttons but bind to two separate model flags.
            BindSupport.Bind(this, HighSlipPlanesCheckEdit, typeof (StabilityModel), "IsHighSlipPlanes", BindingType.CheckBox);
            BindSupport.Bind(this, LowSlipPlanesCheckEdit, typeof (StabilityModel), "IsLowSlipPlanes", BindingType.CheckBox);

            // Points are bound on the group control against SlipPlane, apart from the model
            // settings bound on this control.
            BindSupport.Bind(PointsGroupControl, PointsGridControl, typeof(SlipPlane), "Points");

            // Runs after the designer layout and all bindings are set, so the group is sized
            // around its final editors.
            WindGroupControl.AdjustSizeToContents();
            this.RepairRightAnchoredControls();
        }

        #endregion

        #region IPropertyControl members

        /// <summary>
        /// The slip plane being edited.
        /// </summary>
        public object SelectedObject
        {
            get { return slipPlane; }
            set
            {
                // Value must be a non-null SlipPlane. Another type fails the cast, and null fails
                // when its model is read.
                slipPlane = (SlipPlane)value;
                // Assigning a plane that belongs to another model switches the settings editors to
                // that model as well.
                stabilityModel = slipPlane.StabilityModel;

                // Each container gets the object type it was bound to in the constructor.
                BindSupport.Assign(PointsGroupControl, slipPlane);
                BindSupport.Assign(this, stabilityModel);
            }
        }

        /// <summary>
        /// Checks if this control is visible.
        /// </summary>
        public bool IsVisible
        {
            // Always reports visible, whatever the control's actual state.
            get { return true; }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent here never assigns components, so it stays null and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions, sizes and captions come from the resource file through ApplyResources. The
        /// BeginInit/SuspendLayout and EndInit/ResumeLayout pairs make each control apply these
        /// settings together at the end instead of one by one.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlipPlaneControl));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.PointsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.PointsGridControl = new Quarovan.Standard.Forms.DExpress.GridViewControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.WindGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.LowSlipPlanesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.HighSlipPlanesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.AutomaticGenerationSlipPlanesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.SlipIntervalTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.slipIntervalLabel = new DevExpress.XtraEditors.LabelControl();
            this.GeneratedPlanesTextBox = new DevExpress.XtraEditors.SpinEdit();
            this.GeneratedPlanesLabel = new DevExpress.XtraEditors.LabelControl();
            this.TransversalTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.TransversalLabel = new DevExpress.XtraEditors.LabelControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PointsGroupControl)).BeginInit();
            this.PointsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WindGroupControl)).BeginInit();
            this.WindGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LowSlipPlanesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HighSlipPlanesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutomaticGenerationSlipPlanesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SlipIntervalTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeneratedPlanesTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TransversalTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.PointsGroupControl);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // PointsGroupControl
            // 
            this.PointsGroupControl.Controls.Add(this.PointsGridControl);
            resources.ApplyResources(this.PointsGroupControl, "PointsGroupControl");
            this.PointsGroupControl.Name = "PointsGroupControl";
            // 
            // PointsGridControl
            // 
            this.PointsGridControl.AdjustHeightToFit = false;
            this.PointsGridControl.AllowAddDeleteOnly = false;
            this.PointsGridControl.AllowedUserColumnFilters = null;
            this.PointsGridControl.AllowInserts = true;
            resources.ApplyResources(this.PointsGridControl, "PointsGridControl");
            this.PointsGridControl.HideUnusedColumns = false;
            this.PointsGridControl.Name = "PointsGridControl";
            this.PointsGridControl.PropertyEditorReactionType = Quarovan.Standard.EventPublisher.Enum.PropertyEditorReactionType.Ignore;
            this.PointsGridControl.SendSelectionChanged = true;
            this.PointsGridControl.ShowToolbar = true;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.WindGroupControl);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // WindGroupControl
            // 
            this.WindGroupControl.Controls.Add(this.LowSlipPlanesCheckEdit);
            this.WindGroupControl.Controls.Add(this.HighSlipPlanesCheckEdit);
            this.WindGroupControl.Controls.Add(this.AutomaticGenerationSlipPlanesCheckEdit);
            this.WindGroupControl.Controls.Add(this.SlipIntervalTextEdit);
            this.WindGroupControl.Controls.Add(this.slipIntervalLabel);
            this.WindGroupControl.Controls.Add(this.GeneratedPlanesTextBox);
            this.WindGroupControl.Controls.Add(this.GeneratedPlanesLabel);
            this.WindGroupControl.Controls.Add(this.TransversalTextEdit);
            this.WindGroupControl.Controls.Add(this.TransversalLabel);
            resources.ApplyResources(this.WindGroupControl, "WindGroupControl");
            this.WindGroupControl.Name = "WindGroupControl";
            // 
            // LowSlipPlanesCheckEdit
            // 
            resources.ApplyResources(this.LowSlipPlanesCheckEdit, "LowSlipPlanesCheckEdit");
            this.LowSlipPlanesCheckEdit.Name = "LowSlipPlanesCheckEdit";
            this.LowSlipPlanesCheckEdit.Properties.Caption = resources.GetString("LowSlipPlanesCheckEdit.Properties.Caption");
            this.LowSlipPlanesCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.LowSlipPlanesCheckEdit.TabStop = false;
            // 
            // HighSlipPlanesCheckEdit
            // 
            resources.ApplyResources(this.HighSlipPlanesCheckEdit, "HighSlipPlanesCheckEdit");
            this.HighSlipPlanesCheckEdit.Name = "HighSlipPlanesCheckEdit";
            this.HighSlipPlanesCheckEdit.Properties.Caption = resources.GetString("HighSlipPlanesCheckEdit.Properties.Caption");
            this.HighSlipPlanesCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.HighSlipPlanesCheckEdit.TabStop = false;
            // 
            // AutomaticGenerationSlipPlanesCheckEdit
            // 
            resources.ApplyResources(this.AutomaticGenerationSlipPlanesCheckEdit, "AutomaticGenerationSlipPlanesCheckEdit");
            this.AutomaticGenerationSlipPlanesCheckEdit.Name = "AutomaticGenerationSlipPlanesCheckEdit";
            this.AutomaticGenerationSlipPlanesCheckEdit.Properties.Caption = resources.GetString("AutomaticGenerationSlipPlanesCheckEdit.Properties.Caption");
            // 
            // SlipIntervalTextEdit
            // 
            resources.ApplyResources(this.SlipIntervalTextEdit, "SlipIntervalTextEdit");
            this.SlipIntervalTextEdit.EnterMoveNextControl = true;
            this.SlipIntervalTextEdit.Name = "SlipIntervalTextEdit";
            this.SlipIntervalTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.SlipIntervalTextEdit.Properties.EditFormat.FormatString = "F3";
            this.SlipIntervalTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.SlipIntervalTextEdit.Properties.HideSelection = false;
            this.SlipIntervalTextEdit.Properties.ValidateOnEnterKey = true;
            // 
            // slipIntervalLabel
            // 
            resources.ApplyResources(this.slipIntervalLabel, "slipIntervalLabel");
            this.slipIntervalLabel.Name = "slipIntervalLabel";
            // 
            // GeneratedPlanesTextBox
            // 
            resources.ApplyResources(this.GeneratedPlanesTextBox, "GeneratedPlanesTextBox");
            this.GeneratedPlanesTextBox.EnterMoveNextControl = true;
            this.GeneratedPlanesTextBox.Name = "GeneratedPlanesTextBox";
            this.GeneratedPlanesTextBox.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GeneratedPlanesTextBox.Properties.EditFormat.FormatString = "F3";
            this.GeneratedPlanesTextBox.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.GeneratedPlanesTextBox.Properties.HideSelection = false;
            this.GeneratedPlanesTextBox.Properties.ReadOnly = true;
            this.GeneratedPlanesTextBox.Properties.ValidateOnEnterKey = true;
            // 
            // GeneratedPlanesLabel
            // 
            resources.ApplyResources(this.GeneratedPlanesLabel, "GeneratedPlanesLabel");
            this.GeneratedPlanesLabel.Name = "GeneratedPlanesLabel";
            // 
            // TransversalTextEdit
            // 
            resources.ApplyResources(this.TransversalTextEdit, "TransversalTextEdit");
            this.TransversalTextEdit.EnterMoveNextControl = true;
            this.TransversalTextEdit.Name = "TransversalTextEdit";
            this.TransversalTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TransversalTextEdit.Properties.EditFormat.FormatString = "F3";
            this.TransversalTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.TransversalTextEdit.Properties.HideSelection = false;
            this.TransversalTextEdit.Properties.ValidateOnEnterKey = true;
            // 
            // TransversalLabel
            // 
            resources.ApplyResources(this.TransversalLabel, "TransversalLabel");
            this.TransversalLabel.Name = "TransversalLabel";
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.groupControl2);
            resources.ApplyResources(this.panelControl3, "panelControl3");
            this.panelControl3.Name = "panelControl3";
            // 
            // groupControl2
            // 
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // SlipPlaneControl
            // 
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.panelControl3);
            this.Controls.Add(this.panelControl2);
            this.Name = "SlipPlaneControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PointsGroupControl)).EndInit();
            this.PointsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.WindGroupControl)).EndInit();
            this.WindGroupControl.ResumeLayout(false);
            this.WindGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LowSlipPlanesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HighSlipPlanesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutomaticGenerationSlipPlanesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SlipIntervalTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeneratedPlanesTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TransversalTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
