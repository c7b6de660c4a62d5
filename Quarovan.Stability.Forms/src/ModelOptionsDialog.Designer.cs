namespace Quarovan.Stability.Forms
{
    partial class ModelOptionsDialog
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
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::Quarovan.Stability.Forms.ModelOptionsDialog));
            this.ModelGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.HorizontalEdit = new DevExpress.XtraEditors.CheckEdit();
            this.BishopProbabilisticEdit = new DevExpress.XtraEditors.CheckEdit();
            this.UpliftSpencerEdit = new DevExpress.XtraEditors.CheckEdit();
            this.UpliftVanEdit = new DevExpress.XtraEditors.CheckEdit();
            this.FelleniusEdit = new DevExpress.XtraEditors.CheckEdit();
            this.SpencerEdit = new DevExpress.XtraEditors.CheckEdit();
            this.BishopEdit = new DevExpress.XtraEditors.CheckEdit();
            this.ReinforcementsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.NailLateralStressLabel = new DevExpress.XtraEditors.LabelControl();
            this.NailLateralStressEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.NailShearStressLabel = new DevExpress.XtraEditors.LabelControl();
            this.NailShearStressEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.NailsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.GeoTextilesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.DefaultShearStrengthModelGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.shearStrengthComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.MeasurementsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.localRadio = new DevExpress.XtraEditors.CheckEdit();
            this.globalRadio = new DevExpress.XtraEditors.CheckEdit();
            this.CalculationGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.OnlyMinimumEdit = new DevExpress.XtraEditors.CheckEdit();
            this.DSerieCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.RTOCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.WBICheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ModelGroupControl)).BeginInit();
            this.ModelGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BishopProbabilisticEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpliftSpencerEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpliftVanEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FelleniusEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SpencerEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BishopEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReinforcementsGroupControl)).BeginInit();
            this.ReinforcementsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NailLateralStressEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NailShearStressEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NailsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeoTextilesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DefaultShearStrengthModelGroupBox)).BeginInit();
            this.DefaultShearStrengthModelGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.shearStrengthComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MeasurementsGroupControl)).BeginInit();
            this.MeasurementsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.localRadio.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.globalRadio.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CalculationGroupBox)).BeginInit();
            this.CalculationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OnlyMinimumEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DSerieCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RTOCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WBICheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ModelGroupControl
            // 
            this.ModelGroupControl.Controls.Add(this.HorizontalEdit);
            this.ModelGroupControl.Controls.Add(this.BishopProbabilisticEdit);
            this.ModelGroupControl.Controls.Add(this.UpliftSpencerEdit);
            this.ModelGroupControl.Controls.Add(this.UpliftVanEdit);
            this.ModelGroupControl.Controls.Add(this.FelleniusEdit);
            this.ModelGroupControl.Controls.Add(this.SpencerEdit);
            this.ModelGroupControl.Controls.Add(this.BishopEdit);
            resources.ApplyResources(this.ModelGroupControl, "ModelGroupControl");
            this.ModelGroupControl.Name = "ModelGroupControl";
            // 
            // HorizontalEdit
            // 
            resources.ApplyResources(this.HorizontalEdit, "HorizontalEdit");
            this.HorizontalEdit.Name = "HorizontalEdit";
            this.HorizontalEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.HorizontalEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.HorizontalEdit.Properties.Caption = resources.GetString("HorizontalEdit.Properties.Caption");
            this.HorizontalEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            // 
            // BishopProbabilisticEdit
            // 
            resources.ApplyResources(this.BishopProbabilisticEdit, "BishopProbabilisticEdit");
            this.BishopProbabilisticEdit.Name = "BishopProbabilisticEdit";
            this.BishopProbabilisticEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.BishopProbabilisticEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.BishopProbabilisticEdit.Properties.Caption = resources.GetString("BishopProbabilisticEdit.Properties.Caption");
            this.BishopProbabilisticEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            // 
            // UpliftSpencerEdit
            // 
            resources.ApplyResources(this.UpliftSpencerEdit, "UpliftSpencerEdit");
            this.UpliftSpencerEdit.Name = "UpliftSpencerEdit";
            this.UpliftSpencerEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.UpliftSpencerEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.UpliftSpencerEdit.Properties.Caption = resources.GetString("UpliftSpencerEdit.Properties.Caption");
            this.UpliftSpencerEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            // 
            // UpliftVanEdit
            // 
            resources.ApplyResources(this.UpliftVanEdit, "UpliftVanEdit");
            this.UpliftVanEdit.Name = "UpliftVanEdit";
            this.UpliftVanEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.UpliftVanEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.UpliftVanEdit.Properties.Caption = resources.GetString("UpliftVanEdit.Properties.Caption");
            this.UpliftVanEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            // 
            // FelleniusEdit
            // 
            resources.ApplyResources(this.FelleniusEdit, "FelleniusEdit");
            this.FelleniusEdit.Name = "FelleniusEdit";
            this.FelleniusEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.FelleniusEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.FelleniusEdit.Properties.Caption = resources.GetString("FelleniusEdit.Properties.Caption");
            this.FelleniusEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            // 
            // SpencerEdit
            // 
            resources.ApplyResources(this.SpencerEdit, "SpencerEdit");
            this.SpencerEdit.Name = "SpencerEdit";
            this.SpencerEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.SpencerEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.SpencerEdit.Properties.Caption = resources.GetString("SpencerEdit.Properties.Caption");
            this.SpencerEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            // 
            // BishopEdit
            // 
            resources.ApplyResources(this.BishopEdit, "BishopEdit");
            this.BishopEdit.Name = "BishopEdit";
            this.BishopEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.BishopEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.BishopEdit.Properties.Caption = resources.GetString("BishopEdit.Properties.Caption");
            this.BishopEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            // 
            // ReinforcementsGroupControl
            // 
            this.ReinforcementsGroupControl.Controls.Add(this.NailLateralStressLabel);
            this.ReinforcementsGroupControl.Controls.Add(this.NailLateralStressEdit);
            this.ReinforcementsGroupControl.Controls.Add(this.NailShearStressLabel);
            this.ReinforcementsGroupControl.Controls.Add(this.NailShearStressEdit);
            this.ReinforcementsGroupControl.Controls.Add(this.NailsCheckEdit);
            this.ReinforcementsGroupControl.Controls.Add(this.GeoTextilesCheckEdit);
            resources.ApplyResources(this.ReinforcementsGroupControl, "ReinforcementsGroupControl");
            this.ReinforcementsGroupControl.Name = "ReinforcementsGroupControl";
            // 
            // NailLateralStressLabel
            // 
            resources.ApplyResources(this.NailLateralStressLabel, "NailLateralStressLabel");
            this.NailLateralStressLabel.Name = "NailLateralStressLabel";
            // 
            // NailLateralStressEdit
            // 
            resources.ApplyResources(this.NailLateralStressEdit, "NailLateralStressEdit");
            this.NailLateralStressEdit.Name = "NailLateralStressEdit";
            this.NailLateralStressEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("NailLateralStressEdit.Properties.Buttons"))))});
            // 
            // NailShearStressLabel
            // 
            resources.ApplyResources(this.NailShearStressLabel, "NailShearStressLabel");
            this.NailShearStressLabel.Name = "NailShearStressLabel";
            // 
            // NailShearStressEdit
            // 
            resources.ApplyResources(this.NailShearStressEdit, "NailShearStressEdit");
            this.NailShearStressEdit.Name = "NailShearStressEdit";
            this.NailShearStressEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("NailShearStressEdit.Properties.Buttons"))))});
            // 
            // NailsCheckEdit
            // 
            resources.ApplyResources(this.NailsCheckEdit, "NailsCheckEdit");
            this.NailsCheckEdit.Name = "NailsCheckEdit";
            this.NailsCheckEdit.Properties.Caption = resources.GetString("NailsCheckEdit.Properties.Caption");
            // 
            // GeoTextilesCheckEdit
            // 
            resources.ApplyResources(this.GeoTextilesCheckEdit, "GeoTextilesCheckEdit");
            this.GeoTextilesCheckEdit.Name = "GeoTextilesCheckEdit";
            this.GeoTextilesCheckEdit.Properties.Caption = resources.GetString("GeoTextilesCheckEdit.Properties.Caption");
            // 
            // DefaultShearStrengthModelGroupBox
            // 
            this.DefaultShearStrengthModelGroupBox.Controls.Add(this.shearStrengthComboBox);
            resources.ApplyResources(this.DefaultShearStrengthModelGroupBox, "DefaultShearStrengthModelGroupBox");
            this.DefaultShearStrengthModelGroupBox.Name = "DefaultShearStrengthModelGroupBox";
            // 
            // shearStrengthComboBox
            // 
            resources.ApplyResources(this.shearStrengthComboBox, "shearStrengthComboBox");
            this.shearStrengthComboBox.Name = "shearStrengthComboBox";
            this.shearStrengthComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("shearStrengthComboBox.Properties.Buttons"))))});
            // 
            // MeasurementsGroupControl
            // 
            this.MeasurementsGroupControl.Controls.Add(this.localRadio);
            this.MeasurementsGroupControl.Controls.Add(this.globalRadio);
            resources.ApplyResources(this.MeasurementsGroupControl, "MeasurementsGroupControl");
            this.MeasurementsGroupControl.Name = "MeasurementsGroupControl";
            // 
            // localRadio
            // 
            resources.ApplyResources(this.localRadio, "localRadio");
            this.localRadio.Name = "localRadio";
            this.localRadio.Properties.Caption = resources.GetString("localRadio.Properties.Caption");
            this.localRadio.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.localRadio.TabStop = false;
            // 
            // globalRadio
            // 
            resources.ApplyResources(this.globalRadio, "globalRadio");
            this.globalRadio.Name = "globalRadio";
            this.globalRadio.Properties.Caption = resources.GetString("globalRadio.Properties.Caption");
            this.globalRadio.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this.globalRadio.TabStop = false;
            // 
            // CalculationGroupBox
            // 
            this.CalculationGroupBox.Controls.Add(this.WBICheckEdit);
            this.CalculationGroupBox.Controls.Add(this.OnlyMinimumEdit);
            this.CalculationGroupBox.Controls.Add(this.DSerieCheckEdit);
            this.CalculationGroupBox.Controls.Add(this.RTOCheckEdit);
            resources.ApplyResources(this.CalculationGroupBox, "CalculationGroupBox");
            this.CalculationGroupBox.Name = "CalculationGroupBox";
            // 
            // OnlyMinimumEdit
            // 
            resources.ApplyResources(this.OnlyMinimumEdit, "OnlyMinimumEdit");
            this.OnlyMinimumEdit.Name = "OnlyMinimumEdit";
            this.OnlyMinimumEdit.Properties.Caption = resources.GetString("OnlyMinimumEdit.Properties.Caption");
            // 
            // DSerieCheckEdit
            // 
            resources.ApplyResources(this.DSerieCheckEdit, "DSerieCheckEdit");
            this.DSerieCheckEdit.Name = "DSerieCheckEdit";
            this.DSerieCheckEdit.Properties.Caption = resources.GetString("DSerieCheckEdit.Properties.Caption");
            this.DSerieCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            // 
            // RTOCheckEdit
            // 
            resources.ApplyResources(this.RTOCheckEdit, "RTOCheckEdit");
            this.RTOCheckEdit.Name = "RTOCheckEdit";
            this.RTOCheckEdit.Properties.Caption = resources.GetString("RTOCheckEdit.Properties.Caption");
            this.RTOCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            // 
            // WBICheckEdit
            // 
            resources.ApplyResources(this.WBICheckEdit, "WBICheckEdit");
            this.WBICheckEdit.Name = "WBICheckEdit";
            this.WBICheckEdit.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            this.WBICheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            // 
            // ModelOptionsDialog
            // 
            this.Controls.Add(this.MeasurementsGroupControl);
            this.Controls.Add(this.DefaultShearStrengthModelGroupBox);
            this.Controls.Add(this.ReinforcementsGroupControl);
            this.Controls.Add(this.ModelGroupControl);
            this.Controls.Add(this.CalculationGroupBox);
            this.Name = "ModelOptionsDialog";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.ModelGroupControl)).EndInit();
            this.ModelGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BishopProbabilisticEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpliftSpencerEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpliftVanEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FelleniusEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SpencerEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BishopEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReinforcementsGroupControl)).EndInit();
            this.ReinforcementsGroupControl.ResumeLayout(false);
            this.ReinforcementsGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NailLateralStressEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NailShearStressEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NailsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GeoTextilesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DefaultShearStrengthModelGroupBox)).EndInit();
            this.DefaultShearStrengthModelGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.shearStrengthComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MeasurementsGroupControl)).EndInit();
            this.MeasurementsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.localRadio.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.globalRadio.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CalculationGroupBox)).EndInit();
            this.CalculationGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OnlyMinimumEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DSerieCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RTOCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WBICheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private global::DevExpress.XtraEditors.GroupControl ModelGroupControl;
        private global::DevExpress.XtraEditors.CheckEdit HorizontalEdit;
        private global::DevExpress.XtraEditors.CheckEdit BishopProbabilisticEdit;
        private global::DevExpress.XtraEditors.CheckEdit UpliftSpencerEdit;
        private global::DevExpress.XtraEditors.CheckEdit UpliftVanEdit;
        private global::DevExpress.XtraEditors.CheckEdit FelleniusEdit;
        private global::DevExpress.XtraEditors.CheckEdit SpencerEdit;
        private global::DevExpress.XtraEditors.CheckEdit BishopEdit;
        private global::DevExpress.XtraEditors.GroupControl ReinforcementsGroupControl;
        private global::DevExpress.XtraEditors.CheckEdit NailsCheckEdit;
        private global::DevExpress.XtraEditors.CheckEdit GeoTextilesCheckEdit;
        private global::DevExpress.XtraEditors.GroupControl DefaultShearStrengthModelGroupBox;
        private global::DevExpress.XtraEditors.ComboBoxEdit shearStrengthComboBox;
        private global::DevExpress.XtraEditors.GroupControl MeasurementsGroupControl;
        private global::DevExpress.XtraEditors.CheckEdit localRadio;
        private global::DevExpress.XtraEditors.CheckEdit globalRadio;
        private global::DevExpress.XtraEditors.GroupControl CalculationGroupBox;
        private global::DevExpress.XtraEditors.CheckEdit DSerieCheckEdit;
        private global::DevExpress.XtraEditors.CheckEdit RTOCheckEdit;
        private global::DevExpress.XtraEditors.ComboBoxEdit NailShearStressEdit;
        private global::DevExpress.XtraEditors.LabelControl NailShearStressLabel;
        private global::DevExpress.XtraEditors.LabelControl NailLateralStressLabel;
        private global::DevExpress.XtraEditors.ComboBoxEdit NailLateralStressEdit;
        private global::DevExpress.XtraEditors.CheckEdit OnlyMinimumEdit;
        private global::DevExpress.XtraEditors.CheckEdit WBICheckEdit;
    }
}
