using DevExpress.XtraEditors;


namespace Quarovan.Stability.Forms
{
    partial class SoilSurfacePropertyControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.SoilSurfaceGroup = new DevExpress.XtraEditors.GroupControl();
            this.AquiferCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.SoilValue = new DevExpress.XtraEditors.ComboBoxEdit();
            this.SoilLabel = new DevExpress.XtraEditors.LabelControl();
            this.SoilEditor = new Quarovan.Geotechnics.Forms.MaterialEditorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.SoilSurfaceGroup)).BeginInit();
            this.SoilSurfaceGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AquiferCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SoilValue.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // SoilSurfaceGroup
            // 
            this.SoilSurfaceGroup.Controls.Add(this.AquiferCheckEdit);
            this.SoilSurfaceGroup.Controls.Add(this.SoilValue);
            this.SoilSurfaceGroup.Controls.Add(this.SoilLabel);
            this.SoilSurfaceGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.SoilSurfaceGroup.Location = new System.Drawing.Point(0, 0);
            this.SoilSurfaceGroup.Name = "SoilSurfaceGroup";
            this.SoilSurfaceGroup.Size = new System.Drawing.Size(358, 97);
            this.SoilSurfaceGroup.TabIndex = 60;
            this.SoilSurfaceGroup.Text = "Soil surface";
            // 
            // AquiferCheckEdit
            // 
            this.AquiferCheckEdit.AutoSizeInLayoutControl = true;
            this.AquiferCheckEdit.Location = new System.Drawing.Point(14, 57);
            this.AquiferCheckEdit.Name = "AquiferCheckEdit";
            this.AquiferCheckEdit.Properties.Caption = "Is aquifer";
            this.AquiferCheckEdit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.AquiferCheckEdit.Size = new System.Drawing.Size(293, 19);
            this.AquiferCheckEdit.TabIndex = 64;
            // 
            // SoilValue
            // 
            this.SoilValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.SoilValue.Location = new System.Drawing.Point(160, 31);
            this.SoilValue.Name = "SoilValue";
            this.SoilValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.SoilValue.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.SoilValue.Size = new System.Drawing.Size(193, 20);
            this.SoilValue.TabIndex = 56;
            // 
            // SoilLabel
            // 
            this.SoilLabel.Location = new System.Drawing.Point(16, 34);
            this.SoilLabel.Name = "SoilLabel";
            this.SoilLabel.Size = new System.Drawing.Size(16, 13);
            this.SoilLabel.TabIndex = 55;
            this.SoilLabel.Text = "Soil";
            // 
            // SoilEditor
            // 
            this.SoilEditor.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.SoilEditor.AutoScrollMinSize = new System.Drawing.Size(5, 5);
            this.SoilEditor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.SoilEditor.Dock = System.Windows.Forms.DockStyle.Top;
            this.SoilEditor.Location = new System.Drawing.Point(0, 97);
            this.SoilEditor.Name = "SoilEditor";
            this.SoilEditor.SelectedObject = null;
            this.SoilEditor.Size = new System.Drawing.Size(358, 360);
            this.SoilEditor.TabIndex = 61;
            // 
            // SoilSurfacePropertyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.SoilEditor);
            this.Controls.Add(this.SoilSurfaceGroup);
            this.Name = "SoilSurfacePropertyControl";
            this.Size = new System.Drawing.Size(358, 457);
            ((System.ComponentModel.ISupportInitialize)(this.SoilSurfaceGroup)).EndInit();
            this.SoilSurfaceGroup.ResumeLayout(false);
            this.SoilSurfaceGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AquiferCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SoilValue.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupControl SoilSurfaceGroup;

        private ComboBoxEdit SoilValue;
        private LabelControl SoilLabel;
        private Quarovan.Geotechnics.Forms.MaterialEditorDialog SoilEditor;
        private CheckEdit AquiferCheckEdit;

    }
}
