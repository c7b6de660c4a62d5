namespace Quarovan.Stability.Forms
{
    partial class ForbiddenLineControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl XStartLabel;
        private DevExpress.XtraEditors.SpinEdit XEndEdit;
        private DevExpress.XtraEditors.SpinEdit XStartEdit;
        private DevExpress.XtraEditors.LabelControl XEndLabel;
        private DevExpress.XtraEditors.SpinEdit ZStartEdit;
        private DevExpress.XtraEditors.LabelControl ZStartLabel;
        private DevExpress.XtraEditors.SpinEdit ZEndEdit;
        private DevExpress.XtraEditors.LabelControl ZEndLabel;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.ZStartEdit = new DevExpress.XtraEditors.SpinEdit();
            this.ZStartLabel = new DevExpress.XtraEditors.LabelControl();
            this.ZEndEdit = new DevExpress.XtraEditors.SpinEdit();
            this.ZEndLabel = new DevExpress.XtraEditors.LabelControl();
            this.XStartLabel = new DevExpress.XtraEditors.LabelControl();
            this.XEndEdit = new DevExpress.XtraEditors.SpinEdit();
            this.XStartEdit = new DevExpress.XtraEditors.SpinEdit();
            this.XEndLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ZStartEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZEndEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XEndEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XStartEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.ZStartEdit);
            this.groupControl1.Controls.Add(this.ZStartLabel);
            this.groupControl1.Controls.Add(this.ZEndEdit);
            this.groupControl1.Controls.Add(this.ZEndLabel);
            this.groupControl1.Controls.Add(this.XStartLabel);
            this.groupControl1.Controls.Add(this.XEndEdit);
            this.groupControl1.Controls.Add(this.XStartEdit);
            this.groupControl1.Controls.Add(this.XEndLabel);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point( 0,  0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size( 368,  140);
            this.groupControl1.TabIndex = 7;
            this.groupControl1.Text = "Location";
            // 
            // ZStartEdit
            // 
            this.ZStartEdit.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Top |  System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) );
            this.ZStartEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ZStartEdit.EnterMoveNextControl = true;
            this.ZStartEdit.Location = new System.Drawing.Point( 203,  82);
            this.ZStartEdit.Name = "ZStartEdit";
            this.ZStartEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ZStartEdit.Properties.EditFormat.FormatString = "F3";
            this.ZStartEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ZStartEdit.Properties.HideSelection = false;
            this.ZStartEdit.Size = new System.Drawing.Size( 150,  20);
            this.ZStartEdit.TabIndex = 14;
            // 
            // ZStartLabel
            // 
            this.ZStartLabel.Location = new System.Drawing.Point( 16,  85);
            this.ZStartLabel.Name = "ZStartLabel";
            this.ZStartLabel.Size = new System.Drawing.Size( 63,  13);
            this.ZStartLabel.TabIndex = 11;
            this.ZStartLabel.Text = "labelControl1";
            // 
            // ZEndEdit
            // 
            this.ZEndEdit.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Top |  System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) );
            this.ZEndEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ZEndEdit.EnterMoveNextControl = true;
            this.ZEndEdit.Location = new System.Drawing.Point( 203,  108);
            this.ZEndEdit.Name = "ZEndEdit";
            this.ZEndEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ZEndEdit.Properties.EditFormat.FormatString = "F3";
            this.ZEndEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.ZEndEdit.Properties.HideSelection = false;
            this.ZEndEdit.Size = new System.Drawing.Size( 150,  20);
            this.ZEndEdit.TabIndex = 13;
            // 
            // ZEndLabel
            // 
            this.ZEndLabel.Location = new System.Drawing.Point( 16,  111);
            this.ZEndLabel.Name = "ZEndLabel";
            this.ZEndLabel.Size = new System.Drawing.Size( 63,  13);
            this.ZEndLabel.TabIndex = 12;
            this.ZEndLabel.Text = "labelControl2";
            // 
            // XStartLabel
            // 
            this.XStartLabel.Location = new System.Drawing.Point( 16,  33);
            this.XStartLabel.Name = "XStartLabel";
            this.XStartLabel.Size = new System.Drawing.Size( 63,  13);
            this.XStartLabel.TabIndex = 6;
            this.XStartLabel.Text = "labelControl1";
            // 
            // XEndEdit
            // 
            this.XEndEdit.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Top |  System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) );
            this.XEndEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.XEndEdit.EnterMoveNextControl = true;
            this.XEndEdit.Location = new System.Drawing.Point( 203,  56);
            this.XEndEdit.Name = "XEndEdit";
            this.XEndEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XEndEdit.Properties.EditFormat.FormatString = "F3";
            this.XEndEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XEndEdit.Properties.HideSelection = false;
            this.XEndEdit.Size = new System.Drawing.Size( 150,  20);
            this.XEndEdit.TabIndex = 9;
            // 
            // XStartEdit
            // 
            this.XStartEdit.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Top |  System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) );
            this.XStartEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.XStartEdit.EnterMoveNextControl = true;
            this.XStartEdit.Location = new System.Drawing.Point( 203,  30);
            this.XStartEdit.Name = "XStartEdit";
            this.XStartEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XStartEdit.Properties.EditFormat.FormatString = "F3";
            this.XStartEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XStartEdit.Properties.HideSelection = false;
            this.XStartEdit.Size = new System.Drawing.Size( 150,  20);
            this.XStartEdit.TabIndex = 7;
            // 
            // XEndLabel
            // 
            this.XEndLabel.Location = new System.Drawing.Point( 16,  59);
            this.XEndLabel.Name = "XEndLabel";
            this.XEndLabel.Size = new System.Drawing.Size( 63,  13);
            this.XEndLabel.TabIndex = 8;
            this.XEndLabel.Text = "labelControl2";
            // 
            // ForbiddenLineControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F,  13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "ForbiddenLineControl";
            this.Size = new System.Drawing.Size( 368,  599);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ZStartEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZEndEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XEndEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XStartEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
