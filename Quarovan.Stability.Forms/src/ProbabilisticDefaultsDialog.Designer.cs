namespace Quarovan.Stability.Forms
{
    partial class ProbabilisticDefaultsDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProbabilisticDefaultsDialog));
            this.ReliabilityGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.CalculationTypeLabel = new System.Windows.Forms.Label();
            this.CalculationTypeComboEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.DefaultInputValuesLabel = new System.Windows.Forms.Label();
            this.DefaultValuesComboEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ReliabilityAnalysisCheckbox = new DevExpress.XtraEditors.CheckEdit();
            this.DefaultsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.HydraulicPressureEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.HydraulicPressureLabel = new DevExpress.XtraEditors.LabelControl();
            this.StressTableEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.StressTableLabel = new DevExpress.XtraEditors.LabelControl();
            this.RatioCuPcEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.RatioCuPcLabel = new DevExpress.XtraEditors.LabelControl();
            this.CuEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.CuLabel = new DevExpress.XtraEditors.LabelControl();
            this.ConsolidationEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.ConsolidationLabel = new DevExpress.XtraEditors.LabelControl();
            this.CompressionEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.CompressionLabel = new DevExpress.XtraEditors.LabelControl();
            this.POPEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.POPLabel = new DevExpress.XtraEditors.LabelControl();
            this.FrictionEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.FrictionLabel = new DevExpress.XtraEditors.LabelControl();
            this.CohesionEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.CohesionLabel = new DevExpress.XtraEditors.LabelControl();
            this.ProbabilisticGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.LimitValueVanEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.LimitValueVanLabel = new DevExpress.XtraEditors.LabelControl();
            this.LimitValueBishopEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.LimitValueBishopLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ReliabilityGroupControl)).BeginInit();
            this.ReliabilityGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CalculationTypeComboEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DefaultValuesComboEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReliabilityAnalysisCheckbox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DefaultsGroupControl)).BeginInit();
            this.DefaultsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HydraulicPressureEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StressTableEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RatioCuPcEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CuEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConsolidationEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompressionEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.POPEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FrictionEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CohesionEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProbabilisticGroupControl)).BeginInit();
            this.ProbabilisticGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LimitValueVanEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LimitValueBishopEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ReliabilityGroupControl
            // 
            this.ReliabilityGroupControl.Controls.Add(this.CalculationTypeLabel);
            this.ReliabilityGroupControl.Controls.Add(this.CalculationTypeComboEdit);
            this.ReliabilityGroupControl.Controls.Add(this.DefaultInputValuesLabel);
            this.ReliabilityGroupControl.Controls.Add(this.DefaultValuesComboEdit);
            this.ReliabilityGroupControl.Controls.Add(this.ReliabilityAnalysisCheckbox);
            resources.ApplyResources(this.ReliabilityGroupControl, "ReliabilityGroupControl");
            this.ReliabilityGroupControl.Name = "ReliabilityGroupControl";
            // 
            // CalculationTypeLabel
            // 
            resources.ApplyResources(this.CalculationTypeLabel, "CalculationTypeLabel");
            this.CalculationTypeLabel.Name = "CalculationTypeLabel";
            // 
            // CalculationTypeComboEdit
            // 
            resources.ApplyResources(this.CalculationTypeComboEdit, "CalculationTypeComboEdit");
            this.CalculationTypeComboEdit.Name = "CalculationTypeComboEdit";
            this.CalculationTypeComboEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("CalculationTypeComboEdit.Properties.Buttons"))))});
            this.CalculationTypeComboEdit.Properties.Items.AddRange(new object[] {
            resources.GetString("CalculationTypeComboEdit.Properties.Items"),
            resources.GetString("CalculationTypeComboEdit.Properties.Items1"),
            resources.GetString("CalculationTypeComboEdit.Properties.Items2")});
            this.CalculationTypeComboEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // DefaultInputValuesLabel
            // 
            resources.ApplyResources(this.DefaultInputValuesLabel, "DefaultInputValuesLabel");
            this.DefaultInputValuesLabel.Name = "DefaultInputValuesLabel";
            // 
            // DefaultValuesComboEdit
            // 
            resources.ApplyResources(this.DefaultValuesComboEdit, "DefaultValuesComboEdit");
            this.DefaultValuesComboEdit.Name = "DefaultValuesComboEdit";
            this.DefaultValuesComboEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("DefaultValuesComboEdit.Properties.Buttons"))))});
            this.DefaultValuesComboEdit.Properties.Items.AddRange(new object[] {
            resources.GetString("DefaultValuesComboEdit.Properties.Items"),
            resources.GetString("DefaultValuesComboEdit.Properties.Items1")});
            this.DefaultValuesComboEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // ReliabilityAnalysisCheckbox
            // 
            resources.ApplyResources(this.ReliabilityAnalysisCheckbox, "ReliabilityAnalysisCheckbox");
            this.ReliabilityAnalysisCheckbox.Name = "ReliabilityAnalysisCheckbox";
            this.ReliabilityAnalysisCheckbox.Properties.Caption = resources.GetString("ReliabilityAnalysisCheckbox.Properties.Caption");
            // 
            // DefaultsGroupControl
            // 
            this.DefaultsGroupControl.Controls.Add(this.HydraulicPressureEdit);
            this.DefaultsGroupControl.Controls.Add(this.HydraulicPressureLabel);
            this.DefaultsGroupControl.Controls.Add(this.StressTableEdit);
            this.DefaultsGroupControl.Controls.Add(this.StressTableLabel);
            this.DefaultsGroupControl.Controls.Add(this.RatioCuPcEdit);
            this.DefaultsGroupControl.Controls.Add(this.RatioCuPcLabel);
            this.DefaultsGroupControl.Controls.Add(this.CuEdit);
            this.DefaultsGroupControl.Controls.Add(this.CuLabel);
            this.DefaultsGroupControl.Controls.Add(this.ConsolidationEdit);
            this.DefaultsGroupControl.Controls.Add(this.ConsolidationLabel);
            this.DefaultsGroupControl.Controls.Add(this.CompressionEdit);
            this.DefaultsGroupControl.Controls.Add(this.CompressionLabel);
            this.DefaultsGroupControl.Controls.Add(this.POPEdit);
            this.DefaultsGroupControl.Controls.Add(this.POPLabel);
            this.DefaultsGroupControl.Controls.Add(this.FrictionEdit);
            this.DefaultsGroupControl.Controls.Add(this.FrictionLabel);
            this.DefaultsGroupControl.Controls.Add(this.CohesionEdit);
            this.DefaultsGroupControl.Controls.Add(this.CohesionLabel);
            resources.ApplyResources(this.DefaultsGroupControl, "DefaultsGroupControl");
            this.DefaultsGroupControl.Name = "DefaultsGroupControl";
            // 
            // HydraulicPressureEdit
            // 
            resources.ApplyResources(this.HydraulicPressureEdit, "HydraulicPressureEdit");
            this.HydraulicPressureEdit.Name = "HydraulicPressureEdit";
            this.HydraulicPressureEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("HydraulicPressureEdit.Properties.Buttons"))))});
            // 
            // HydraulicPressureLabel
            // 
            resources.ApplyResources(this.HydraulicPressureLabel, "HydraulicPressureLabel");
            this.HydraulicPressureLabel.Name = "HydraulicPressureLabel";
            // 
            // StressTableEdit
            // 
            resources.ApplyResources(this.StressTableEdit, "StressTableEdit");
            this.StressTableEdit.Name = "StressTableEdit";
            this.StressTableEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("StressTableEdit.Properties.Buttons"))))});
            // 
            // StressTableLabel
            // 
            resources.ApplyResources(this.StressTableLabel, "StressTableLabel");
            this.StressTableLabel.Name = "StressTableLabel";
            // 
            // RatioCuPcEdit
            // 
            resources.ApplyResources(this.RatioCuPcEdit, "RatioCuPcEdit");
            this.RatioCuPcEdit.Name = "RatioCuPcEdit";
            this.RatioCuPcEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RatioCuPcEdit.Properties.Buttons"))))});
            // 
            // RatioCuPcLabel
            // 
            resources.ApplyResources(this.RatioCuPcLabel, "RatioCuPcLabel");
            this.RatioCuPcLabel.Name = "RatioCuPcLabel";
            // 
            // CuEdit
            // 
            resources.ApplyResources(this.CuEdit, "CuEdit");
            this.CuEdit.Name = "CuEdit";
            this.CuEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("CuEdit.Properties.Buttons"))))});
            // 
            // CuLabel
            // 
            resources.ApplyResources(this.CuLabel, "CuLabel");
            this.CuLabel.Name = "CuLabel";
            // 
            // ConsolidationEdit
            // 
            resources.ApplyResources(this.ConsolidationEdit, "ConsolidationEdit");
            this.ConsolidationEdit.Name = "ConsolidationEdit";
            this.ConsolidationEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ConsolidationEdit.Properties.Buttons"))))});
            // 
            // ConsolidationLabel
            // 
            resources.ApplyResources(this.ConsolidationLabel, "ConsolidationLabel");
            this.ConsolidationLabel.Name = "ConsolidationLabel";
            // 
            // CompressionEdit
            // 
            resources.ApplyResources(this.CompressionEdit, "CompressionEdit");
            this.CompressionEdit.Name = "CompressionEdit";
            this.CompressionEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("CompressionEdit.Properties.Buttons"))))});
            // 
            // CompressionLabel
            // 
            resources.ApplyResources(this.CompressionLabel, "CompressionLabel");
            this.CompressionLabel.Name = "CompressionLabel";
            // 
            // POPEdit
            // 
            resources.ApplyResources(this.POPEdit, "POPEdit");
            this.POPEdit.Name = "POPEdit";
            this.POPEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("POPEdit.Properties.Buttons"))))});
            // 
            // POPLabel
            // 
            resources.ApplyResources(this.POPLabel, "POPLabel");
            this.POPLabel.Name = "POPLabel";
            // 
            // FrictionEdit
            // 
            resources.ApplyResources(this.FrictionEdit, "FrictionEdit");
            this.FrictionEdit.Name = "FrictionEdit";
            this.FrictionEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("FrictionEdit.Properties.Buttons"))))});
            // 
            // FrictionLabel
            // 
            resources.ApplyResources(this.FrictionLabel, "FrictionLabel");
            this.FrictionLabel.Name = "FrictionLabel";
            // 
            // CohesionEdit
            // 
            resources.ApplyResources(this.CohesionEdit, "CohesionEdit");
            this.CohesionEdit.Name = "CohesionEdit";
            this.CohesionEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("CohesionEdit.Properties.Buttons"))))});
            // 
            // CohesionLabel
            // 
            resources.ApplyResources(this.CohesionLabel, "CohesionLabel");
            this.CohesionLabel.Name = "CohesionLabel";
            // 
            // ProbabilisticGroupControl
            // 
            this.ProbabilisticGroupControl.Controls.Add(this.LimitValueVanEdit);
            this.ProbabilisticGroupControl.Controls.Add(this.LimitValueVanLabel);
            this.ProbabilisticGroupControl.Controls.Add(this.LimitValueBishopEdit);
            this.ProbabilisticGroupControl.Controls.Add(this.LimitValueBishopLabel);
            resources.ApplyResources(this.ProbabilisticGroupControl, "ProbabilisticGroupControl");
            this.ProbabilisticGroupControl.Name = "ProbabilisticGroupControl";
            // 
            // LimitValueVanEdit
            // 
            resources.ApplyResources(this.LimitValueVanEdit, "LimitValueVanEdit");
            this.LimitValueVanEdit.Name = "LimitValueVanEdit";
            this.LimitValueVanEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("LimitValueVanEdit.Properties.Buttons"))))});
            // 
            // LimitValueVanLabel
            // 
            resources.ApplyResources(this.LimitValueVanLabel, "LimitValueVanLabel");
            this.LimitValueVanLabel.Name = "LimitValueVanLabel";
            // 
            // LimitValueBishopEdit
            // 
            resources.ApplyResources(this.LimitValueBishopEdit, "LimitValueBishopEdit");
            this.LimitValueBishopEdit.Name = "LimitValueBishopEdit";
            this.LimitValueBishopEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("LimitValueBishopEdit.Properties.Buttons"))))});
            // 
            // LimitValueBishopLabel
            // 
            resources.ApplyResources(this.LimitValueBishopLabel, "LimitValueBishopLabel");
            this.LimitValueBishopLabel.Name = "LimitValueBishopLabel";
            // 
            // ProbabilisticDefaultsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ProbabilisticGroupControl);
            this.Controls.Add(this.DefaultsGroupControl);
            this.Controls.Add(this.ReliabilityGroupControl);
            this.Name = "ProbabilisticDefaultsDialog";
            ((System.ComponentModel.ISupportInitialize)(this.ReliabilityGroupControl)).EndInit();
            this.ReliabilityGroupControl.ResumeLayout(false);
            this.ReliabilityGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CalculationTypeComboEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DefaultValuesComboEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReliabilityAnalysisCheckbox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DefaultsGroupControl)).EndInit();
            this.DefaultsGroupControl.ResumeLayout(false);
            this.DefaultsGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HydraulicPressureEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StressTableEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RatioCuPcEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CuEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConsolidationEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompressionEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.POPEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FrictionEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CohesionEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProbabilisticGroupControl)).EndInit();
            this.ProbabilisticGroupControl.ResumeLayout(false);
            this.ProbabilisticGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LimitValueVanEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LimitValueBishopEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.GroupControl ReliabilityGroupControl;
        private DevExpress.XtraEditors.GroupControl DefaultsGroupControl;
        private DevExpress.XtraEditors.PopupContainerEdit CohesionEdit;
        private DevExpress.XtraEditors.LabelControl CohesionLabel;
        private DevExpress.XtraEditors.PopupContainerEdit HydraulicPressureEdit;
        private DevExpress.XtraEditors.LabelControl HydraulicPressureLabel;
        private DevExpress.XtraEditors.PopupContainerEdit StressTableEdit;
        private DevExpress.XtraEditors.LabelControl StressTableLabel;
        private DevExpress.XtraEditors.PopupContainerEdit RatioCuPcEdit;
        private DevExpress.XtraEditors.LabelControl RatioCuPcLabel;
        private DevExpress.XtraEditors.PopupContainerEdit CuEdit;
        private DevExpress.XtraEditors.LabelControl CuLabel;
        private DevExpress.XtraEditors.PopupContainerEdit ConsolidationEdit;
        private DevExpress.XtraEditors.LabelControl ConsolidationLabel;
        private DevExpress.XtraEditors.PopupContainerEdit CompressionEdit;
        private DevExpress.XtraEditors.LabelControl CompressionLabel;
        private DevExpress.XtraEditors.PopupContainerEdit POPEdit;
        private DevExpress.XtraEditors.LabelControl POPLabel;
        private DevExpress.XtraEditors.PopupContainerEdit FrictionEdit;
        private DevExpress.XtraEditors.LabelControl FrictionLabel;
        private System.Windows.Forms.Label CalculationTypeLabel;
        private DevExpress.XtraEditors.ComboBoxEdit CalculationTypeComboEdit;
        private System.Windows.Forms.Label DefaultInputValuesLabel;
        private DevExpress.XtraEditors.ComboBoxEdit DefaultValuesComboEdit;
        private DevExpress.XtraEditors.CheckEdit ReliabilityAnalysisCheckbox;
        private DevExpress.XtraEditors.GroupControl ProbabilisticGroupControl;
        private DevExpress.XtraEditors.PopupContainerEdit LimitValueVanEdit;
        private DevExpress.XtraEditors.LabelControl LimitValueVanLabel;
        private DevExpress.XtraEditors.PopupContainerEdit LimitValueBishopEdit;
        private DevExpress.XtraEditors.LabelControl LimitValueBishopLabel;
    }
}
