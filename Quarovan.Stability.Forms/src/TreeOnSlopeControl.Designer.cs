using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quarovan.Stability.Forms
{
    partial class TreeOnSlopeControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.XLabel = new DevExpress.XtraEditors.LabelControl();
            this.ZEdit = new DevExpress.XtraEditors.SpinEdit();
            this.XEdit = new DevExpress.XtraEditors.SpinEdit();
            this.ZLabel = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.AngleOfDistributionEdit = new DevExpress.XtraEditors.SpinEdit();
            this.AngleOfDistributionLabel = new DevExpress.XtraEditors.LabelControl();
            this.WindForceEdit = new DevExpress.XtraEditors.SpinEdit();
            this.WindForceLabel = new DevExpress.XtraEditors.LabelControl();
            this.WidthOfRootZoneEdit = new DevExpress.XtraEditors.SpinEdit();
            this.WidthOfRootZoneLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ZEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AngleOfDistributionEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WindForceEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthOfRootZoneEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.XLabel);
            this.groupControl1.Controls.Add(this.ZEdit);
            this.groupControl1.Controls.Add(this.XEdit);
            this.groupControl1.Controls.Add(this.ZLabel);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(368, 94);
            this.groupControl1.TabIndex = 7;
            this.groupControl1.Text = "Location";
            // 
            // XLabel
            // 
            this.XLabel.Location = new System.Drawing.Point(16, 33);
            this.XLabel.Name = "XLabel";
            this.XLabel.Size = new System.Drawing.Size(63, 13);
            this.XLabel.TabIndex = 6;
            this.XLabel.Text = "labelControl1";
            // 
            // ZEdit
            // 
            this.ZEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ZEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ZEdit.EnterMoveNextControl = true;
            this.ZEdit.Location = new System.Drawing.Point(203, 56);
            this.ZEdit.Name = "ZEdit";
            this.ZEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ZEdit.Properties.EditFormat.FormatString = "F3";
            this.ZEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ZEdit.Properties.HideSelection = false;
            this.ZEdit.Size = new System.Drawing.Size(150, 20);
            this.ZEdit.TabIndex = 9;
            // 
            // XEdit
            // 
            this.XEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.XEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.XEdit.EnterMoveNextControl = true;
            this.XEdit.Location = new System.Drawing.Point(203, 30);
            this.XEdit.Name = "XEdit";
            this.XEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XEdit.Properties.EditFormat.FormatString = "F3";
            this.XEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XEdit.Properties.HideSelection = false;
            this.XEdit.Size = new System.Drawing.Size(150, 20);
            this.XEdit.TabIndex = 7;
            // 
            // ZLabel
            // 
            this.ZLabel.Location = new System.Drawing.Point(16, 59);
            this.ZLabel.Name = "ZLabel";
            this.ZLabel.Size = new System.Drawing.Size(63, 13);
            this.ZLabel.TabIndex = 8;
            this.ZLabel.Text = "labelControl2";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.AngleOfDistributionEdit);
            this.groupControl2.Controls.Add(this.AngleOfDistributionLabel);
            this.groupControl2.Controls.Add(this.WindForceEdit);
            this.groupControl2.Controls.Add(this.WindForceLabel);
            this.groupControl2.Controls.Add(this.WidthOfRootZoneEdit);
            this.groupControl2.Controls.Add(this.WidthOfRootZoneLabel);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl2.Location = new System.Drawing.Point(0, 94);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(368, 121);
            this.groupControl2.TabIndex = 8;
            this.groupControl2.Text = "Tree";
            // 
            // AngleOfDistributionEdit
            // 
            this.AngleOfDistributionEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AngleOfDistributionEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.AngleOfDistributionEdit.EnterMoveNextControl = true;
            this.AngleOfDistributionEdit.Location = new System.Drawing.Point(203, 82);
            this.AngleOfDistributionEdit.Name = "AngleOfDistributionEdit";
            this.AngleOfDistributionEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.AngleOfDistributionEdit.Properties.EditFormat.FormatString = "F3";
            this.AngleOfDistributionEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.AngleOfDistributionEdit.Properties.HideSelection = false;
            this.AngleOfDistributionEdit.Size = new System.Drawing.Size(150, 20);
            this.AngleOfDistributionEdit.TabIndex = 12;
            // 
            // AngleOfDistributionLabel
            // 
            this.AngleOfDistributionLabel.Location = new System.Drawing.Point(16, 85);
            this.AngleOfDistributionLabel.Name = "AngleOfDistributionLabel";
            this.AngleOfDistributionLabel.Size = new System.Drawing.Size(63, 13);
            this.AngleOfDistributionLabel.TabIndex = 11;
            this.AngleOfDistributionLabel.Text = "labelControl2";
            // 
            // WindForceEdit
            // 
            this.WindForceEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WindForceEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.WindForceEdit.EnterMoveNextControl = true;
            this.WindForceEdit.Location = new System.Drawing.Point(203, 30);
            this.WindForceEdit.Name = "WindForceEdit";
            this.WindForceEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.WindForceEdit.Properties.EditFormat.FormatString = "F3";
            this.WindForceEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.WindForceEdit.Properties.HideSelection = false;
            this.WindForceEdit.Size = new System.Drawing.Size(150, 20);
            this.WindForceEdit.TabIndex = 10;
            // 
            // WindForceLabel
            // 
            this.WindForceLabel.Location = new System.Drawing.Point(16, 33);
            this.WindForceLabel.Name = "WindForceLabel";
            this.WindForceLabel.Size = new System.Drawing.Size(63, 13);
            this.WindForceLabel.TabIndex = 6;
            this.WindForceLabel.Text = "labelControl1";
            // 
            // WidthOfRootZoneEdit
            // 
            this.WidthOfRootZoneEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WidthOfRootZoneEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.WidthOfRootZoneEdit.EnterMoveNextControl = true;
            this.WidthOfRootZoneEdit.Location = new System.Drawing.Point(203, 56);
            this.WidthOfRootZoneEdit.Name = "WidthOfRootZoneEdit";
            this.WidthOfRootZoneEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.WidthOfRootZoneEdit.Properties.EditFormat.FormatString = "F3";
            this.WidthOfRootZoneEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.WidthOfRootZoneEdit.Properties.HideSelection = false;
            this.WidthOfRootZoneEdit.Size = new System.Drawing.Size(150, 20);
            this.WidthOfRootZoneEdit.TabIndex = 9;
            // 
            // WidthOfRootZoneLabel
            // 
            this.WidthOfRootZoneLabel.Location = new System.Drawing.Point(16, 59);
            this.WidthOfRootZoneLabel.Name = "WidthOfRootZoneLabel";
            this.WidthOfRootZoneLabel.Size = new System.Drawing.Size(63, 13);
            this.WidthOfRootZoneLabel.TabIndex = 8;
            this.WidthOfRootZoneLabel.Text = "labelControl2";
            // 
            // TreeOnSlopeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Name = "TreeOnSlopeControl";
            this.Size = new System.Drawing.Size(368, 599);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ZEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AngleOfDistributionEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WindForceEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WidthOfRootZoneEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl XLabel;
        private DevExpress.XtraEditors.SpinEdit ZEdit;
        private DevExpress.XtraEditors.SpinEdit XEdit;
        private DevExpress.XtraEditors.LabelControl ZLabel;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl WindForceLabel;
        private DevExpress.XtraEditors.SpinEdit WidthOfRootZoneEdit;
        private DevExpress.XtraEditors.LabelControl WidthOfRootZoneLabel;
        private DevExpress.XtraEditors.SpinEdit WindForceEdit;
        private DevExpress.XtraEditors.SpinEdit AngleOfDistributionEdit;
        private DevExpress.XtraEditors.LabelControl AngleOfDistributionLabel;
    }
}
