/*
 * Shows a property panel with five numeric editors for a horizontal balance grid: the left and
 * right X limits, the top and bottom Z limits, and the interval count. The constructor builds the
 * designer layout, binds each label and editor pair to a HorizontalBalance property by name
 * through BindSupport, and subscribes to DataEventPublisher.OnLoaded. The edited object arrives
 * either through SelectedObject or from a loaded StabilityModel. Both paths keep it in one field
 * and pass it to BindSupport.Assign for the group box.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Quarovan.Geotechnics;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    /// <summary>
    /// HorizontalBalanceControl.
    /// </summary>
    public class HorizontalBalanceControl : UserControl, IPropertyControl
    {
        /// <summary>
        /// Object being edited. It stays null until a HorizontalBalance is passed to SelectedObject
        /// or a loaded model uses the horizontal balance option.
        /// </summary>
        private HorizontalBalance horizontalBalance;
        /// <summary>
        /// Holds the most recently loaded model, stored on every load whatever its option.
        /// </summary>
        private StabilityModel stabilityModel;
        private IContainer components;
        private GroupControl HorBalGridGroup;
        private LabelControl HorBalXLeftLabel;
        private SpinEdit HorBalXLeftTextEdit;
        private LabelControl HorBalZBottomLabel;
        private SpinEdit HorBalZBottomTextEdit;
        private LabelControl HorBalZTopLabel;
        private SpinEdit HorBalZTopTextEdit;
        private LabelControl IntervalLabel;
        private SpinEdit IntervalTextEdit;
        private LabelControl HorBalXRightLabel;
        private SpinEdit HorBalXRightTextEdit;

        /// <summary>
        /// HorizontalBalanceControl
        /// </summary>
        public HorizontalBalanceControl()
            : base()
        {
            InitializeComponent();

            Tag = "HorizontalBalance";
            // Set after InitializeComponent, which would otherwise leave the designer name
            // "HorizontalBalanceControl".
            Name = "Horizontal Balance";

            // The property names are plain strings, so a rename in HorizontalBalance must be
            // matched here.
            BindSupport.BindTextValueAndUnit(HorBalGridGroup, HorBalXLeftLabel, HorBalXLeftTextEdit, typeof(HorizontalBalance), "XLeft");
            BindSupport.BindTextValueAndUnit(HorBalGridGroup, HorBalXRightLabel, HorBalXRightTextEdit, typeof(HorizontalBalance), "XRight");
            BindSupport.BindTextValueAndUnit(HorBalGridGroup, HorBalZTopLabel, HorBalZTopTextEdit, typeof(HorizontalBalance), "ZTop");
            BindSupport.BindTextValueAndUnit(HorBalGridGroup, HorBalZBottomLabel, HorBalZBottomTextEdit, typeof(HorizontalBalance), "ZBottom");
            // The interval count is bound without a unit, unlike the four limits.
            BindSupport.BindTextAndValue(HorBalGridGroup, IntervalLabel, IntervalTextEdit, typeof(HorizontalBalance), "NZInterval");
            
            FormsSupport.RepairRightAnchoredControls(this);
            // From here on, every StabilityModel load published through DataEventPublisher reaches
            // this control and rebinds it.
            DataEventPublisher.OnLoaded += DataEventPublisher_OnLoaded;
        }

        #region IPropertyControl Members

        public object SelectedObject
        {
            get { return horizontalBalance; }
            // A value that is not a HorizontalBalance, null included, leaves the current object in
            // place. Both Assign calls then use that object.
            set
            {
                // The control itself is assigned the object held before this call, while the group
                // box below receives the new one.
                BindSupport.Assign(this, horizontalBalance);
                if (value is HorizontalBalance)
                {
                    horizontalBalance = (HorizontalBalance) value;
                }
                BindSupport.Assign(HorBalGridGroup, horizontalBalance);
            }
        }

        /// <value>
        /// <c>true</c> if this control should be visible in the gui.
        /// </value>
        public bool IsVisible
        {
            // This panel is always shown.
            get { return true; }
        }

        /// <summary>
        /// Explicit implementation that forwards to Control.Name, so both names always stay the
        /// same.
        /// </summary>
        string IPropertyControl.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        #endregion

        /// <summary>
        /// Runs for every loaded StabilityModel. The grid object is replaced only when the model
        /// uses the horizontal balance option. Otherwise the previous object stays and is assigned
        /// again.
        /// </summary>
        private void DataEventPublisher_OnLoaded(object sender, PublishEventArgs e)
        {
            // Loads of any other type are ignored.
            if (sender is StabilityModel)
            {
                stabilityModel = (StabilityModel)sender;
                // If the first loaded model uses another option and SelectedObject was never set,
                // the field is still null and both Assign calls below get null.
                if (stabilityModel.ModelOption == ModelOptions.HorizontalBalance)
                {
                    horizontalBalance = stabilityModel.HorizontalBalance;
                }
                BindSupport.Assign(this, horizontalBalance);
                BindSupport.Assign(HorBalGridGroup, horizontalBalance);
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the group is docked at the top, labels sit at x 33 and editors at x 228
        /// in rows 28 pixels apart, from y 32 to y 144. Every editor, the interval one included,
        /// edits with format F3, so 12.5 shows as 12.500 while typing.
        /// </summary>
        private void InitializeComponent()
        {
            this.HorBalGridGroup = new DevExpress.XtraEditors.GroupControl();
            this.HorBalXLeftTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.HorBalXLeftLabel = new DevExpress.XtraEditors.LabelControl();
            this.HorBalXRightLabel = new DevExpress.XtraEditors.LabelControl();
            this.HorBalXRightTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.IntervalLabel = new DevExpress.XtraEditors.LabelControl();
            this.IntervalTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.HorBalZTopLabel = new DevExpress.XtraEditors.LabelControl();
            this.HorBalZTopTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.HorBalZBottomLabel = new DevExpress.XtraEditors.LabelControl();
            this.HorBalZBottomTextEdit = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.HorBalGridGroup)).BeginInit();
            this.HorBalGridGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HorBalXLeftTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorBalXRightTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IntervalTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorBalZTopTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorBalZBottomTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // HorBalGridGroup
            // 
            this.HorBalGridGroup.Controls.Add(this.HorBalZBottomLabel);
            this.HorBalGridGroup.Controls.Add(this.HorBalZBottomTextEdit);
            this.HorBalGridGroup.Controls.Add(this.HorBalZTopLabel);
            this.HorBalGridGroup.Controls.Add(this.HorBalZTopTextEdit);
            this.HorBalGridGroup.Controls.Add(this.IntervalLabel);
            this.HorBalGridGroup.Controls.Add(this.IntervalTextEdit);
            this.HorBalGridGroup.Controls.Add(this.HorBalXRightLabel);
            this.HorBalGridGroup.Controls.Add(this.HorBalXRightTextEdit);
            this.HorBalGridGroup.Controls.Add(this.HorBalXLeftLabel);
            this.HorBalGridGroup.Controls.Add(this.HorBalXLeftTextEdit);
            this.HorBalGridGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.HorBalGridGroup.Location = new System.Drawing.Point(0, 0);
            this.HorBalGridGroup.Name = "HorBalGridGroup";
            this.HorBalGridGroup.Size = new System.Drawing.Size(400, 236);
            this.HorBalGridGroup.TabIndex = 0;
            this.HorBalGridGroup.Text = "Grid";
            // 
            // HorBalXLeftTextEdit
            // 
            this.HorBalXLeftTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HorBalXLeftTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.HorBalXLeftTextEdit.EnterMoveNextControl = true;
            this.HorBalXLeftTextEdit.Location = new System.Drawing.Point(228, 32);
            this.HorBalXLeftTextEdit.Name = "HorBalXLeftTextEdit";
            this.HorBalXLeftTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.HorBalXLeftTextEdit.Properties.EditFormat.FormatString = "F3";
            this.HorBalXLeftTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.HorBalXLeftTextEdit.Properties.HideSelection = false;
            this.HorBalXLeftTextEdit.Size = new System.Drawing.Size(149, 22);
            this.HorBalXLeftTextEdit.TabIndex = 0;
            // 
            // HorBalXLeftLabel
            // 
            this.HorBalXLeftLabel.Location = new System.Drawing.Point(33, 36);
            this.HorBalXLeftLabel.Margin = new System.Windows.Forms.Padding(4);
            this.HorBalXLeftLabel.Name = "HorBalXLeftLabel";
            this.HorBalXLeftLabel.Size = new System.Drawing.Size(14, 16);
            this.HorBalXLeftLabel.TabIndex = 1;
            this.HorBalXLeftLabel.Text = "LC";
            // 
            // HorBalXRightLabel
            // 
            this.HorBalXRightLabel.Location = new System.Drawing.Point(33, 64);
            this.HorBalXRightLabel.Margin = new System.Windows.Forms.Padding(4);
            this.HorBalXRightLabel.Name = "HorBalXRightLabel";
            this.HorBalXRightLabel.Size = new System.Drawing.Size(14, 16);
            this.HorBalXRightLabel.TabIndex = 3;
            this.HorBalXRightLabel.Text = "LC";
            // 
            // HorBalXRightTextEdit
            // 
            this.HorBalXRightTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HorBalXRightTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.HorBalXRightTextEdit.EnterMoveNextControl = true;
            this.HorBalXRightTextEdit.Location = new System.Drawing.Point(228, 60);
            this.HorBalXRightTextEdit.Name = "HorBalXRightTextEdit";
            this.HorBalXRightTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.HorBalXRightTextEdit.Properties.EditFormat.FormatString = "F3";
            this.HorBalXRightTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.HorBalXRightTextEdit.Properties.HideSelection = false;
            this.HorBalXRightTextEdit.Size = new System.Drawing.Size(149, 22);
            this.HorBalXRightTextEdit.TabIndex = 2;
            // 
            // IntervalLabel
            // 
            this.IntervalLabel.Location = new System.Drawing.Point(33, 92);
            this.IntervalLabel.Margin = new System.Windows.Forms.Padding(4);
            this.IntervalLabel.Name = "IntervalLabel";
            this.IntervalLabel.Size = new System.Drawing.Size(14, 16);
            this.IntervalLabel.TabIndex = 5;
            this.IntervalLabel.Text = "LC";
            // 
            // IntervalTextEdit
            // 
            this.IntervalTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.IntervalTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.IntervalTextEdit.EnterMoveNextControl = true;
            this.IntervalTextEdit.Location = new System.Drawing.Point(228, 88);
            this.IntervalTextEdit.Name = "IntervalTextEdit";
            this.IntervalTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.IntervalTextEdit.Properties.EditFormat.FormatString = "F3";
            this.IntervalTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.IntervalTextEdit.Properties.HideSelection = false;
            this.IntervalTextEdit.Size = new System.Drawing.Size(149, 22);
            this.IntervalTextEdit.TabIndex = 4;
            // 
            // HorBalZTopLabel
            // 
            this.HorBalZTopLabel.Location = new System.Drawing.Point(33, 120);
            this.HorBalZTopLabel.Margin = new System.Windows.Forms.Padding(4);
            this.HorBalZTopLabel.Name = "HorBalZTopLabel";
            this.HorBalZTopLabel.Size = new System.Drawing.Size(14, 16);
            this.HorBalZTopLabel.TabIndex = 7;
            this.HorBalZTopLabel.Text = "LC";
            // 
            // HorBalZTopTextEdit
            // 
            this.HorBalZTopTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HorBalZTopTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.HorBalZTopTextEdit.EnterMoveNextControl = true;
            this.HorBalZTopTextEdit.Location = new System.Drawing.Point(228, 116);
            this.HorBalZTopTextEdit.Name = "HorBalZTopTextEdit";
            this.HorBalZTopTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.HorBalZTopTextEdit.Properties.EditFormat.FormatString = "F3";
            this.HorBalZTopTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.HorBalZTopTextEdit.Properties.HideSelection = false;
            this.HorBalZTopTextEdit.Size = new System.Drawing.Size(149, 22);
            this.HorBalZTopTextEdit.TabIndex = 6;
            // 
            // HorBalZBottomLabel
            // 
            this.HorBalZBottomLabel.Location = new System.Drawing.Point(33, 148);
            this.HorBalZBottomLabel.Margin = new System.Windows.Forms.Padding(4);
            this.HorBalZBottomLabel.Name = "HorBalZBottomLabel";
            this.HorBalZBottomLabel.Size = new System.Drawing.Size(14, 16);
            this.HorBalZBottomLabel.TabIndex = 9;
            this.HorBalZBottomLabel.Text = "LC";
            // 
            // HorBalZBottomTextEdit
            // 
            this.HorBalZBottomTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HorBalZBottomTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.HorBalZBottomTextEdit.EnterMoveNextControl = true;
            this.HorBalZBottomTextEdit.Location = new System.Drawing.Point(228, 144);
            this.HorBalZBottomTextEdit.Name = "HorBalZBottomTextEdit";
            this.HorBalZBottomTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.HorBalZBottomTextEdit.Properties.EditFormat.FormatString = "F3";
            this.HorBalZBottomTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.HorBalZBottomTextEdit.Properties.HideSelection = false;
            this.HorBalZBottomTextEdit.Size = new System.Drawing.Size(149, 22);
            this.HorBalZBottomTextEdit.TabIndex = 8;
            // 
            // HorizontalBalanceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.HorBalGridGroup);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "HorizontalBalanceControl";
            this.Size = new System.Drawing.Size(400, 400);
            ((System.ComponentModel.ISupportInitialize)(this.HorBalGridGroup)).EndInit();
            this.HorBalGridGroup.ResumeLayout(false);
            this.HorBalGridGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HorBalXLeftTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorBalXRightTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IntervalTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorBalZTopTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorBalZBottomTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
