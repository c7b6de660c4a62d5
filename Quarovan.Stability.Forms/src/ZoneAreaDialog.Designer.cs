namespace Quarovan.Stability.Forms
{
    partial class ZoneAreaDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZoneAreaDialog));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject17 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject18 = new DevExpress.Utils.SerializableAppearanceObject();
            this.ZoneGroup = new DevExpress.XtraEditors.GroupControl();
            this.DikesOnPeatEdit = new DevExpress.XtraEditors.CheckEdit();
            this.zonePlotCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.Zone1And2Group = new DevExpress.XtraEditors.GroupControl();
            this.requiredSafety2bEdit = new DevExpress.XtraEditors.SpinEdit();
            this.requiredSafety2aEdit = new DevExpress.XtraEditors.SpinEdit();
            this.requiredSafety1bEdit = new DevExpress.XtraEditors.SpinEdit();
            this.requiredSafety1aEdit = new DevExpress.XtraEditors.SpinEdit();
            this.designLevelInfluenceAtYEdit = new DevExpress.XtraEditors.SpinEdit();
            this.designLevelInfluenceAtXEdit = new DevExpress.XtraEditors.SpinEdit();
            this.startXCoordinateEdit = new DevExpress.XtraEditors.SpinEdit();
            this.dikeTableHeightEdit = new DevExpress.XtraEditors.SpinEdit();
            this.requiredSafety2bLabel = new DevExpress.XtraEditors.LabelControl();
            this.requiredSafety2aLabel = new DevExpress.XtraEditors.LabelControl();
            this.requiredSafety1bLabel = new DevExpress.XtraEditors.LabelControl();
            this.requiredSafety1aLabel = new DevExpress.XtraEditors.LabelControl();
            this.designLevelInfluenceAtYLabel = new DevExpress.XtraEditors.LabelControl();
            this.designLevelInfluenceAtXLabel = new DevExpress.XtraEditors.LabelControl();
            this.startXCoordinateLabel = new DevExpress.XtraEditors.LabelControl();
            this.dikeTableHeightLabel = new DevExpress.XtraEditors.LabelControl();
            this.Zone3Group = new DevExpress.XtraEditors.GroupControl();
            this.requiredSafety3bEdit = new DevExpress.XtraEditors.SpinEdit();
            this.rightMinimalRoadEdit = new DevExpress.XtraEditors.SpinEdit();
            this.requiredSafety3aEdit = new DevExpress.XtraEditors.SpinEdit();
            this.leftMinimalRoadLabel = new DevExpress.XtraEditors.LabelControl();
            this.rightMinimalRoadLabel = new DevExpress.XtraEditors.LabelControl();
            this.requiredSafety3aLabel = new DevExpress.XtraEditors.LabelControl();
            this.leftMinimalRoadEdit = new DevExpress.XtraEditors.SpinEdit();
            this.requiredSafety3bLabel = new DevExpress.XtraEditors.LabelControl();
            this.StabilityCalculationGroup = new DevExpress.XtraEditors.GroupControl();
            this.rightSideRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.leftSideRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.SafetyOvertoppingGroup = new DevExpress.XtraEditors.GroupControl();
            this.unitRadioButton2 = new DevExpress.XtraEditors.CheckEdit();
            this.unitRadioButton1 = new DevExpress.XtraEditors.CheckEdit();
            this.CalculationGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.SchematizationValue = new DevExpress.XtraEditors.SpinEdit();
            this.SchematizationLabel = new DevExpress.XtraEditors.LabelControl();
            this.RemoldingValue = new DevExpress.XtraEditors.SpinEdit();
            this.RemoldingLabel = new DevExpress.XtraEditors.LabelControl();
            this.DikesOnPeatGroup = new DevExpress.XtraEditors.GroupControl();
            this.XStartSafeProfileEdit = new DevExpress.XtraEditors.SpinEdit();
            this.XStartSafeProfileLabel = new DevExpress.XtraEditors.LabelControl();
            this.YStartEdit = new DevExpress.XtraEditors.SpinEdit();
            this.YStartLabel = new DevExpress.XtraEditors.LabelControl();
            this.XStartEdit = new DevExpress.XtraEditors.SpinEdit();
            this.XStartLabel = new DevExpress.XtraEditors.LabelControl();
            this.SafetyZone1DOVEdit = new DevExpress.XtraEditors.SpinEdit();
            this.SafetyZone1DOVLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ZoneGroup)).BeginInit();
            this.ZoneGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DikesOnPeatEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zonePlotCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Zone1And2Group)).BeginInit();
            this.Zone1And2Group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety2bEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety2aEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety1bEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety1aEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.designLevelInfluenceAtYEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.designLevelInfluenceAtXEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startXCoordinateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dikeTableHeightEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Zone3Group)).BeginInit();
            this.Zone3Group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety3bEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightMinimalRoadEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety3aEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftMinimalRoadEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StabilityCalculationGroup)).BeginInit();
            this.StabilityCalculationGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightSideRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftSideRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SafetyOvertoppingGroup)).BeginInit();
            this.SafetyOvertoppingGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unitRadioButton2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitRadioButton1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CalculationGroupControl)).BeginInit();
            this.CalculationGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SchematizationValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoldingValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DikesOnPeatGroup)).BeginInit();
            this.DikesOnPeatGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.XStartSafeProfileEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.YStartEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XStartEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SafetyZone1DOVEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ZoneGroup
            // 
            this.ZoneGroup.Controls.Add(this.DikesOnPeatEdit);
            this.ZoneGroup.Controls.Add(this.zonePlotCheckEdit);
            resources.ApplyResources(this.ZoneGroup, "ZoneGroup");
            this.ZoneGroup.Name = "ZoneGroup";
            // 
            // DikesOnPeatEdit
            // 
            resources.ApplyResources(this.DikesOnPeatEdit, "DikesOnPeatEdit");
            this.DikesOnPeatEdit.Name = "DikesOnPeatEdit";
            this.DikesOnPeatEdit.Properties.Caption = resources.GetString("DikesOnPeatEdit.Properties.Caption");
            // 
            // zonePlotCheckEdit
            // 
            resources.ApplyResources(this.zonePlotCheckEdit, "zonePlotCheckEdit");
            this.zonePlotCheckEdit.Name = "zonePlotCheckEdit";
            this.zonePlotCheckEdit.Properties.Caption = resources.GetString("zonePlotCheckEdit.Properties.Caption");
            // 
            // Zone1And2Group
            // 
            this.Zone1And2Group.Controls.Add(this.requiredSafety2bEdit);
            this.Zone1And2Group.Controls.Add(this.requiredSafety2aEdit);
            this.Zone1And2Group.Controls.Add(this.requiredSafety1bEdit);
            this.Zone1And2Group.Controls.Add(this.requiredSafety1aEdit);
            this.Zone1And2Group.Controls.Add(this.designLevelInfluenceAtYEdit);
            this.Zone1And2Group.Controls.Add(this.designLevelInfluenceAtXEdit);
            this.Zone1And2Group.Controls.Add(this.startXCoordinateEdit);
            this.Zone1And2Group.Controls.Add(this.dikeTableHeightEdit);
            this.Zone1And2Group.Controls.Add(this.requiredSafety2bLabel);
            this.Zone1And2Group.Controls.Add(this.requiredSafety2aLabel);
            this.Zone1And2Group.Controls.Add(this.requiredSafety1bLabel);
            this.Zone1And2Group.Controls.Add(this.requiredSafety1aLabel);
            this.Zone1And2Group.Controls.Add(this.designLevelInfluenceAtYLabel);
            this.Zone1And2Group.Controls.Add(this.designLevelInfluenceAtXLabel);
            this.Zone1And2Group.Controls.Add(this.startXCoordinateLabel);
            this.Zone1And2Group.Controls.Add(this.dikeTableHeightLabel);
            resources.ApplyResources(this.Zone1And2Group, "Zone1And2Group");
            this.Zone1And2Group.Name = "Zone1And2Group";
            // 
            // requiredSafety2bEdit
            // 
            resources.ApplyResources(this.requiredSafety2bEdit, "requiredSafety2bEdit");
            this.requiredSafety2bEdit.Name = "requiredSafety2bEdit";
            this.requiredSafety2bEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("requiredSafety2bEdit.Properties.Buttons"))), resources.GetString("requiredSafety2bEdit.Properties.Buttons1"), ((int)(resources.GetObject("requiredSafety2bEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("requiredSafety2bEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("requiredSafety2bEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("requiredSafety2bEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("requiredSafety2bEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("requiredSafety2bEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("requiredSafety2bEdit.Properties.Buttons8"), resources.GetObject("requiredSafety2bEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("requiredSafety2bEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("requiredSafety2bEdit.Properties.Buttons11"))))});
            // 
            // requiredSafety2aEdit
            // 
            resources.ApplyResources(this.requiredSafety2aEdit, "requiredSafety2aEdit");
            this.requiredSafety2aEdit.Name = "requiredSafety2aEdit";
            this.requiredSafety2aEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("requiredSafety2aEdit.Properties.Buttons"))), resources.GetString("requiredSafety2aEdit.Properties.Buttons1"), ((int)(resources.GetObject("requiredSafety2aEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("requiredSafety2aEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("requiredSafety2aEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("requiredSafety2aEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("requiredSafety2aEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("requiredSafety2aEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("requiredSafety2aEdit.Properties.Buttons8"), resources.GetObject("requiredSafety2aEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("requiredSafety2aEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("requiredSafety2aEdit.Properties.Buttons11"))))});
            // 
            // requiredSafety1bEdit
            // 
            resources.ApplyResources(this.requiredSafety1bEdit, "requiredSafety1bEdit");
            this.requiredSafety1bEdit.Name = "requiredSafety1bEdit";
            this.requiredSafety1bEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("requiredSafety1bEdit.Properties.Buttons"))), resources.GetString("requiredSafety1bEdit.Properties.Buttons1"), ((int)(resources.GetObject("requiredSafety1bEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("requiredSafety1bEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("requiredSafety1bEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("requiredSafety1bEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("requiredSafety1bEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("requiredSafety1bEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, resources.GetString("requiredSafety1bEdit.Properties.Buttons8"), resources.GetObject("requiredSafety1bEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("requiredSafety1bEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("requiredSafety1bEdit.Properties.Buttons11"))))});
            // 
            // requiredSafety1aEdit
            // 
            resources.ApplyResources(this.requiredSafety1aEdit, "requiredSafety1aEdit");
            this.requiredSafety1aEdit.Name = "requiredSafety1aEdit";
            this.requiredSafety1aEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("requiredSafety1aEdit.Properties.Buttons"))), resources.GetString("requiredSafety1aEdit.Properties.Buttons1"), ((int)(resources.GetObject("requiredSafety1aEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("requiredSafety1aEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("requiredSafety1aEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("requiredSafety1aEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("requiredSafety1aEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("requiredSafety1aEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, resources.GetString("requiredSafety1aEdit.Properties.Buttons8"), resources.GetObject("requiredSafety1aEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("requiredSafety1aEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("requiredSafety1aEdit.Properties.Buttons11"))))});
            // 
            // designLevelInfluenceAtYEdit
            // 
            resources.ApplyResources(this.designLevelInfluenceAtYEdit, "designLevelInfluenceAtYEdit");
            this.designLevelInfluenceAtYEdit.Name = "designLevelInfluenceAtYEdit";
            this.designLevelInfluenceAtYEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("designLevelInfluenceAtYEdit.Properties.Buttons"))), resources.GetString("designLevelInfluenceAtYEdit.Properties.Buttons1"), ((int)(resources.GetObject("designLevelInfluenceAtYEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("designLevelInfluenceAtYEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("designLevelInfluenceAtYEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("designLevelInfluenceAtYEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("designLevelInfluenceAtYEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("designLevelInfluenceAtYEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, resources.GetString("designLevelInfluenceAtYEdit.Properties.Buttons8"), resources.GetObject("designLevelInfluenceAtYEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("designLevelInfluenceAtYEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("designLevelInfluenceAtYEdit.Properties.Buttons11"))))});
            // 
            // designLevelInfluenceAtXEdit
            // 
            resources.ApplyResources(this.designLevelInfluenceAtXEdit, "designLevelInfluenceAtXEdit");
            this.designLevelInfluenceAtXEdit.Name = "designLevelInfluenceAtXEdit";
            this.designLevelInfluenceAtXEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("designLevelInfluenceAtXEdit.Properties.Buttons"))), resources.GetString("designLevelInfluenceAtXEdit.Properties.Buttons1"), ((int)(resources.GetObject("designLevelInfluenceAtXEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("designLevelInfluenceAtXEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("designLevelInfluenceAtXEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("designLevelInfluenceAtXEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("designLevelInfluenceAtXEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("designLevelInfluenceAtXEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject6, resources.GetString("designLevelInfluenceAtXEdit.Properties.Buttons8"), resources.GetObject("designLevelInfluenceAtXEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("designLevelInfluenceAtXEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("designLevelInfluenceAtXEdit.Properties.Buttons11"))))});
            // 
            // startXCoordinateEdit
            // 
            resources.ApplyResources(this.startXCoordinateEdit, "startXCoordinateEdit");
            this.startXCoordinateEdit.Name = "startXCoordinateEdit";
            this.startXCoordinateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("startXCoordinateEdit.Properties.Buttons"))), resources.GetString("startXCoordinateEdit.Properties.Buttons1"), ((int)(resources.GetObject("startXCoordinateEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("startXCoordinateEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("startXCoordinateEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("startXCoordinateEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("startXCoordinateEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("startXCoordinateEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject7, resources.GetString("startXCoordinateEdit.Properties.Buttons8"), resources.GetObject("startXCoordinateEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("startXCoordinateEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("startXCoordinateEdit.Properties.Buttons11"))))});
            // 
            // dikeTableHeightEdit
            // 
            resources.ApplyResources(this.dikeTableHeightEdit, "dikeTableHeightEdit");
            this.dikeTableHeightEdit.Name = "dikeTableHeightEdit";
            this.dikeTableHeightEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dikeTableHeightEdit.Properties.Buttons"))), resources.GetString("dikeTableHeightEdit.Properties.Buttons1"), ((int)(resources.GetObject("dikeTableHeightEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("dikeTableHeightEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("dikeTableHeightEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("dikeTableHeightEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("dikeTableHeightEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("dikeTableHeightEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject8, resources.GetString("dikeTableHeightEdit.Properties.Buttons8"), resources.GetObject("dikeTableHeightEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("dikeTableHeightEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("dikeTableHeightEdit.Properties.Buttons11"))))});
            // 
            // requiredSafety2bLabel
            // 
            resources.ApplyResources(this.requiredSafety2bLabel, "requiredSafety2bLabel");
            this.requiredSafety2bLabel.Name = "requiredSafety2bLabel";
            // 
            // requiredSafety2aLabel
            // 
            resources.ApplyResources(this.requiredSafety2aLabel, "requiredSafety2aLabel");
            this.requiredSafety2aLabel.Name = "requiredSafety2aLabel";
            // 
            // requiredSafety1bLabel
            // 
            resources.ApplyResources(this.requiredSafety1bLabel, "requiredSafety1bLabel");
            this.requiredSafety1bLabel.Name = "requiredSafety1bLabel";
            // 
            // requiredSafety1aLabel
            // 
            resources.ApplyResources(this.requiredSafety1aLabel, "requiredSafety1aLabel");
            this.requiredSafety1aLabel.Name = "requiredSafety1aLabel";
            // 
            // designLevelInfluenceAtYLabel
            // 
            resources.ApplyResources(this.designLevelInfluenceAtYLabel, "designLevelInfluenceAtYLabel");
            this.designLevelInfluenceAtYLabel.Name = "designLevelInfluenceAtYLabel";
            // 
            // designLevelInfluenceAtXLabel
            // 
            resources.ApplyResources(this.designLevelInfluenceAtXLabel, "designLevelInfluenceAtXLabel");
            this.designLevelInfluenceAtXLabel.Name = "designLevelInfluenceAtXLabel";
            // 
            // startXCoordinateLabel
            // 
            resources.ApplyResources(this.startXCoordinateLabel, "startXCoordinateLabel");
            this.startXCoordinateLabel.Name = "startXCoordinateLabel";
            // 
            // dikeTableHeightLabel
            // 
            resources.ApplyResources(this.dikeTableHeightLabel, "dikeTableHeightLabel");
            this.dikeTableHeightLabel.Name = "dikeTableHeightLabel";
            // 
            // Zone3Group
            // 
            this.Zone3Group.Controls.Add(this.requiredSafety3bEdit);
            this.Zone3Group.Controls.Add(this.rightMinimalRoadEdit);
            this.Zone3Group.Controls.Add(this.requiredSafety3aEdit);
            this.Zone3Group.Controls.Add(this.leftMinimalRoadLabel);
            this.Zone3Group.Controls.Add(this.rightMinimalRoadLabel);
            this.Zone3Group.Controls.Add(this.requiredSafety3aLabel);
            this.Zone3Group.Controls.Add(this.leftMinimalRoadEdit);
            this.Zone3Group.Controls.Add(this.requiredSafety3bLabel);
            resources.ApplyResources(this.Zone3Group, "Zone3Group");
            this.Zone3Group.Name = "Zone3Group";
            // 
            // requiredSafety3bEdit
            // 
            resources.ApplyResources(this.requiredSafety3bEdit, "requiredSafety3bEdit");
            this.requiredSafety3bEdit.Name = "requiredSafety3bEdit";
            this.requiredSafety3bEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("requiredSafety3bEdit.Properties.Buttons"))), resources.GetString("requiredSafety3bEdit.Properties.Buttons1"), ((int)(resources.GetObject("requiredSafety3bEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("requiredSafety3bEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("requiredSafety3bEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("requiredSafety3bEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("requiredSafety3bEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("requiredSafety3bEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, resources.GetString("requiredSafety3bEdit.Properties.Buttons8"), resources.GetObject("requiredSafety3bEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("requiredSafety3bEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("requiredSafety3bEdit.Properties.Buttons11"))))});
            // 
            // rightMinimalRoadEdit
            // 
            resources.ApplyResources(this.rightMinimalRoadEdit, "rightMinimalRoadEdit");
            this.rightMinimalRoadEdit.Name = "rightMinimalRoadEdit";
            this.rightMinimalRoadEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rightMinimalRoadEdit.Properties.Buttons"))), resources.GetString("rightMinimalRoadEdit.Properties.Buttons1"), ((int)(resources.GetObject("rightMinimalRoadEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("rightMinimalRoadEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("rightMinimalRoadEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("rightMinimalRoadEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rightMinimalRoadEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("rightMinimalRoadEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject10, resources.GetString("rightMinimalRoadEdit.Properties.Buttons8"), resources.GetObject("rightMinimalRoadEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rightMinimalRoadEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("rightMinimalRoadEdit.Properties.Buttons11"))))});
            // 
            // requiredSafety3aEdit
            // 
            resources.ApplyResources(this.requiredSafety3aEdit, "requiredSafety3aEdit");
            this.requiredSafety3aEdit.Name = "requiredSafety3aEdit";
            this.requiredSafety3aEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("requiredSafety3aEdit.Properties.Buttons"))), resources.GetString("requiredSafety3aEdit.Properties.Buttons1"), ((int)(resources.GetObject("requiredSafety3aEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("requiredSafety3aEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("requiredSafety3aEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("requiredSafety3aEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("requiredSafety3aEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("requiredSafety3aEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject11, resources.GetString("requiredSafety3aEdit.Properties.Buttons8"), resources.GetObject("requiredSafety3aEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("requiredSafety3aEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("requiredSafety3aEdit.Properties.Buttons11"))))});
            // 
            // leftMinimalRoadLabel
            // 
            resources.ApplyResources(this.leftMinimalRoadLabel, "leftMinimalRoadLabel");
            this.leftMinimalRoadLabel.Name = "leftMinimalRoadLabel";
            // 
            // rightMinimalRoadLabel
            // 
            resources.ApplyResources(this.rightMinimalRoadLabel, "rightMinimalRoadLabel");
            this.rightMinimalRoadLabel.Name = "rightMinimalRoadLabel";
            // 
            // requiredSafety3aLabel
            // 
            resources.ApplyResources(this.requiredSafety3aLabel, "requiredSafety3aLabel");
            this.requiredSafety3aLabel.Name = "requiredSafety3aLabel";
            // 
            // leftMinimalRoadEdit
            // 
            resources.ApplyResources(this.leftMinimalRoadEdit, "leftMinimalRoadEdit");
            this.leftMinimalRoadEdit.Name = "leftMinimalRoadEdit";
            this.leftMinimalRoadEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("leftMinimalRoadEdit.Properties.Buttons"))), resources.GetString("leftMinimalRoadEdit.Properties.Buttons1"), ((int)(resources.GetObject("leftMinimalRoadEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("leftMinimalRoadEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("leftMinimalRoadEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("leftMinimalRoadEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("leftMinimalRoadEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("leftMinimalRoadEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject12, resources.GetString("leftMinimalRoadEdit.Properties.Buttons8"), resources.GetObject("leftMinimalRoadEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("leftMinimalRoadEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("leftMinimalRoadEdit.Properties.Buttons11"))))});
            // 
            // requiredSafety3bLabel
            // 
            resources.ApplyResources(this.requiredSafety3bLabel, "requiredSafety3bLabel");
            this.requiredSafety3bLabel.Name = "requiredSafety3bLabel";
            // 
            // StabilityCalculationGroup
            // 
            this.StabilityCalculationGroup.Controls.Add(this.rightSideRadioButton);
            this.StabilityCalculationGroup.Controls.Add(this.leftSideRadioButton);
            resources.ApplyResources(this.StabilityCalculationGroup, "StabilityCalculationGroup");
            this.StabilityCalculationGroup.Name = "StabilityCalculationGroup";
            // 
            // rightSideRadioButton
            // 
            resources.ApplyResources(this.rightSideRadioButton, "rightSideRadioButton");
            this.rightSideRadioButton.Name = "rightSideRadioButton";
            this.rightSideRadioButton.Properties.Caption = resources.GetString("rightSideRadioButton.Properties.Caption");
            this.rightSideRadioButton.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            // 
            // leftSideRadioButton
            // 
            resources.ApplyResources(this.leftSideRadioButton, "leftSideRadioButton");
            this.leftSideRadioButton.Name = "leftSideRadioButton";
            this.leftSideRadioButton.Properties.Caption = resources.GetString("leftSideRadioButton.Properties.Caption");
            this.leftSideRadioButton.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            // 
            // SafetyOvertoppingGroup
            // 
            this.SafetyOvertoppingGroup.Controls.Add(this.unitRadioButton2);
            this.SafetyOvertoppingGroup.Controls.Add(this.unitRadioButton1);
            resources.ApplyResources(this.SafetyOvertoppingGroup, "SafetyOvertoppingGroup");
            this.SafetyOvertoppingGroup.Name = "SafetyOvertoppingGroup";
            // 
            // unitRadioButton2
            // 
            resources.ApplyResources(this.unitRadioButton2, "unitRadioButton2");
            this.unitRadioButton2.Name = "unitRadioButton2";
            this.unitRadioButton2.Properties.Caption = resources.GetString("unitRadioButton2.Properties.Caption");
            this.unitRadioButton2.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            // 
            // unitRadioButton1
            // 
            resources.ApplyResources(this.unitRadioButton1, "unitRadioButton1");
            this.unitRadioButton1.Name = "unitRadioButton1";
            this.unitRadioButton1.Properties.Caption = resources.GetString("unitRadioButton1.Properties.Caption");
            this.unitRadioButton1.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            // 
            // CalculationGroupControl
            // 
            this.CalculationGroupControl.Controls.Add(this.SchematizationValue);
            this.CalculationGroupControl.Controls.Add(this.SchematizationLabel);
            this.CalculationGroupControl.Controls.Add(this.RemoldingValue);
            this.CalculationGroupControl.Controls.Add(this.RemoldingLabel);
            resources.ApplyResources(this.CalculationGroupControl, "CalculationGroupControl");
            this.CalculationGroupControl.Name = "CalculationGroupControl";
            // 
            // SchematizationValue
            // 
            resources.ApplyResources(this.SchematizationValue, "SchematizationValue");
            this.SchematizationValue.Name = "SchematizationValue";
            this.SchematizationValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("SchematizationValue.Properties.Buttons"))), resources.GetString("SchematizationValue.Properties.Buttons1"), ((int)(resources.GetObject("SchematizationValue.Properties.Buttons2"))), ((bool)(resources.GetObject("SchematizationValue.Properties.Buttons3"))), ((bool)(resources.GetObject("SchematizationValue.Properties.Buttons4"))), ((bool)(resources.GetObject("SchematizationValue.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("SchematizationValue.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("SchematizationValue.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, resources.GetString("SchematizationValue.Properties.Buttons8"), resources.GetObject("SchematizationValue.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("SchematizationValue.Properties.Buttons10"))), ((bool)(resources.GetObject("SchematizationValue.Properties.Buttons11"))))});
            // 
            // SchematizationLabel
            // 
            resources.ApplyResources(this.SchematizationLabel, "SchematizationLabel");
            this.SchematizationLabel.Name = "SchematizationLabel";
            // 
            // RemoldingValue
            // 
            resources.ApplyResources(this.RemoldingValue, "RemoldingValue");
            this.RemoldingValue.Name = "RemoldingValue";
            this.RemoldingValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RemoldingValue.Properties.Buttons"))), resources.GetString("RemoldingValue.Properties.Buttons1"), ((int)(resources.GetObject("RemoldingValue.Properties.Buttons2"))), ((bool)(resources.GetObject("RemoldingValue.Properties.Buttons3"))), ((bool)(resources.GetObject("RemoldingValue.Properties.Buttons4"))), ((bool)(resources.GetObject("RemoldingValue.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("RemoldingValue.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("RemoldingValue.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject14, resources.GetString("RemoldingValue.Properties.Buttons8"), resources.GetObject("RemoldingValue.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("RemoldingValue.Properties.Buttons10"))), ((bool)(resources.GetObject("RemoldingValue.Properties.Buttons11"))))});
            // 
            // RemoldingLabel
            // 
            resources.ApplyResources(this.RemoldingLabel, "RemoldingLabel");
            this.RemoldingLabel.Name = "RemoldingLabel";
            // 
            // DikesOnPeatGroup
            // 
            this.DikesOnPeatGroup.Controls.Add(this.SafetyZone1DOVEdit);
            this.DikesOnPeatGroup.Controls.Add(this.SafetyZone1DOVLabel);
            this.DikesOnPeatGroup.Controls.Add(this.XStartSafeProfileEdit);
            this.DikesOnPeatGroup.Controls.Add(this.XStartSafeProfileLabel);
            this.DikesOnPeatGroup.Controls.Add(this.YStartEdit);
            this.DikesOnPeatGroup.Controls.Add(this.YStartLabel);
            this.DikesOnPeatGroup.Controls.Add(this.XStartEdit);
            this.DikesOnPeatGroup.Controls.Add(this.XStartLabel);
            resources.ApplyResources(this.DikesOnPeatGroup, "DikesOnPeatGroup");
            this.DikesOnPeatGroup.Name = "DikesOnPeatGroup";
            // 
            // XStartSafeProfileEdit
            // 
            resources.ApplyResources(this.XStartSafeProfileEdit, "XStartSafeProfileEdit");
            this.XStartSafeProfileEdit.Name = "XStartSafeProfileEdit";
            this.XStartSafeProfileEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("XStartSafeProfileEdit.Properties.Buttons"))), resources.GetString("XStartSafeProfileEdit.Properties.Buttons1"), ((int)(resources.GetObject("XStartSafeProfileEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("XStartSafeProfileEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("XStartSafeProfileEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("XStartSafeProfileEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("XStartSafeProfileEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("XStartSafeProfileEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject15, resources.GetString("XStartSafeProfileEdit.Properties.Buttons8"), resources.GetObject("XStartSafeProfileEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("XStartSafeProfileEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("XStartSafeProfileEdit.Properties.Buttons11"))))});
            // 
            // XStartSafeProfileLabel
            // 
            resources.ApplyResources(this.XStartSafeProfileLabel, "XStartSafeProfileLabel");
            this.XStartSafeProfileLabel.Name = "XStartSafeProfileLabel";
            // 
            // YStartEdit
            // 
            resources.ApplyResources(this.YStartEdit, "YStartEdit");
            this.YStartEdit.Name = "YStartEdit";
            this.YStartEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("YStartEdit.Properties.Buttons"))), resources.GetString("YStartEdit.Properties.Buttons1"), ((int)(resources.GetObject("YStartEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("YStartEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("YStartEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("YStartEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("YStartEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("YStartEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject16, resources.GetString("YStartEdit.Properties.Buttons8"), resources.GetObject("YStartEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("YStartEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("YStartEdit.Properties.Buttons11"))))});
            // 
            // YStartLabel
            // 
            resources.ApplyResources(this.YStartLabel, "YStartLabel");
            this.YStartLabel.Name = "YStartLabel";
            // 
            // XStartEdit
            // 
            resources.ApplyResources(this.XStartEdit, "XStartEdit");
            this.XStartEdit.Name = "XStartEdit";
            this.XStartEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("XStartEdit.Properties.Buttons"))), resources.GetString("XStartEdit.Properties.Buttons1"), ((int)(resources.GetObject("XStartEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("XStartEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("XStartEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("XStartEdit.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("XStartEdit.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("XStartEdit.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject17, resources.GetString("XStartEdit.Properties.Buttons8"), resources.GetObject("XStartEdit.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("XStartEdit.Properties.Buttons10"))), ((bool)(resources.GetObject("XStartEdit.Properties.Buttons11"))))});
            // 
            // XStartLabel
            // 
            resources.ApplyResources(this.XStartLabel, "XStartLabel");
            this.XStartLabel.Name = "XStartLabel";
            // 
            // SafetyZone1DOVEdit
            // 
            resources.ApplyResources(this.SafetyZone1DOVEdit, "SafetyZone1DOVEdit");
            this.SafetyZone1DOVEdit.Name = "SafetyZone1DOVEdit";
            this.SafetyZone1DOVEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinEdit1.Properties.Buttons"))), resources.GetString("spinEdit1.Properties.Buttons1"), ((int)(resources.GetObject("spinEdit1.Properties.Buttons2"))), ((bool)(resources.GetObject("spinEdit1.Properties.Buttons3"))), ((bool)(resources.GetObject("spinEdit1.Properties.Buttons4"))), ((bool)(resources.GetObject("spinEdit1.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("spinEdit1.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("spinEdit1.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject18, resources.GetString("spinEdit1.Properties.Buttons8"), resources.GetObject("spinEdit1.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("spinEdit1.Properties.Buttons10"))), ((bool)(resources.GetObject("spinEdit1.Properties.Buttons11"))))});
            // 
            // SafetyZone1DOVLabel
            // 
            resources.ApplyResources(this.SafetyZone1DOVLabel, "SafetyZone1DOVLabel");
            this.SafetyZone1DOVLabel.Name = "SafetyZone1DOVLabel";
            // 
            // ZoneAreaDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DikesOnPeatGroup);
            this.Controls.Add(this.SafetyOvertoppingGroup);
            this.Controls.Add(this.StabilityCalculationGroup);
            this.Controls.Add(this.CalculationGroupControl);
            this.Controls.Add(this.Zone3Group);
            this.Controls.Add(this.Zone1And2Group);
            this.Controls.Add(this.ZoneGroup);
            this.Name = "ZoneAreaDialog";
            ((System.ComponentModel.ISupportInitialize)(this.ZoneGroup)).EndInit();
            this.ZoneGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DikesOnPeatEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zonePlotCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Zone1And2Group)).EndInit();
            this.Zone1And2Group.ResumeLayout(false);
            this.Zone1And2Group.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety2bEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety2aEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety1bEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety1aEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.designLevelInfluenceAtYEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.designLevelInfluenceAtXEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startXCoordinateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dikeTableHeightEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Zone3Group)).EndInit();
            this.Zone3Group.ResumeLayout(false);
            this.Zone3Group.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety3bEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rightMinimalRoadEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredSafety3aEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftMinimalRoadEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StabilityCalculationGroup)).EndInit();
            this.StabilityCalculationGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rightSideRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftSideRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SafetyOvertoppingGroup)).EndInit();
            this.SafetyOvertoppingGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.unitRadioButton2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitRadioButton1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CalculationGroupControl)).EndInit();
            this.CalculationGroupControl.ResumeLayout(false);
            this.CalculationGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SchematizationValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RemoldingValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DikesOnPeatGroup)).EndInit();
            this.DikesOnPeatGroup.ResumeLayout(false);
            this.DikesOnPeatGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.XStartSafeProfileEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.YStartEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XStartEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SafetyZone1DOVEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl Zone1And2Group;
        private DevExpress.XtraEditors.GroupControl ZoneGroup;
        private DevExpress.XtraEditors.CheckEdit zonePlotCheckEdit;
        private DevExpress.XtraEditors.GroupControl Zone3Group;
        private DevExpress.XtraEditors.SpinEdit requiredSafety3bEdit;
        private DevExpress.XtraEditors.SpinEdit rightMinimalRoadEdit;
        private DevExpress.XtraEditors.SpinEdit requiredSafety3aEdit;
        private DevExpress.XtraEditors.LabelControl leftMinimalRoadLabel;
        private DevExpress.XtraEditors.LabelControl rightMinimalRoadLabel;
        private DevExpress.XtraEditors.LabelControl requiredSafety3aLabel;
        private DevExpress.XtraEditors.SpinEdit leftMinimalRoadEdit;
        private DevExpress.XtraEditors.LabelControl requiredSafety3bLabel;
        private DevExpress.XtraEditors.SpinEdit requiredSafety2bEdit;
        private DevExpress.XtraEditors.SpinEdit requiredSafety2aEdit;
        private DevExpress.XtraEditors.SpinEdit requiredSafety1bEdit;
        private DevExpress.XtraEditors.SpinEdit requiredSafety1aEdit;
        private DevExpress.XtraEditors.SpinEdit designLevelInfluenceAtYEdit;
        private DevExpress.XtraEditors.SpinEdit designLevelInfluenceAtXEdit;
        private DevExpress.XtraEditors.SpinEdit startXCoordinateEdit;
        private DevExpress.XtraEditors.SpinEdit dikeTableHeightEdit;
        private DevExpress.XtraEditors.LabelControl requiredSafety2bLabel;
        private DevExpress.XtraEditors.LabelControl requiredSafety2aLabel;
        private DevExpress.XtraEditors.LabelControl requiredSafety1bLabel;
        private DevExpress.XtraEditors.LabelControl requiredSafety1aLabel;
        private DevExpress.XtraEditors.LabelControl designLevelInfluenceAtYLabel;
        private DevExpress.XtraEditors.LabelControl designLevelInfluenceAtXLabel;
        private DevExpress.XtraEditors.LabelControl startXCoordinateLabel;
        private DevExpress.XtraEditors.LabelControl dikeTableHeightLabel;
        private DevExpress.XtraEditors.GroupControl SafetyOvertoppingGroup;
        private DevExpress.XtraEditors.CheckEdit unitRadioButton2;
        private DevExpress.XtraEditors.CheckEdit unitRadioButton1;
        private DevExpress.XtraEditors.GroupControl StabilityCalculationGroup;
        private DevExpress.XtraEditors.CheckEdit rightSideRadioButton;
        private DevExpress.XtraEditors.CheckEdit leftSideRadioButton;
        private DevExpress.XtraEditors.GroupControl CalculationGroupControl;
        private DevExpress.XtraEditors.SpinEdit SchematizationValue;
        private DevExpress.XtraEditors.LabelControl SchematizationLabel;
        private DevExpress.XtraEditors.SpinEdit RemoldingValue;
        private DevExpress.XtraEditors.LabelControl RemoldingLabel;
        private DevExpress.XtraEditors.CheckEdit DikesOnPeatEdit;
        private DevExpress.XtraEditors.GroupControl DikesOnPeatGroup;
        private DevExpress.XtraEditors.SpinEdit YStartEdit;
        private DevExpress.XtraEditors.LabelControl YStartLabel;
        private DevExpress.XtraEditors.SpinEdit XStartEdit;
        private DevExpress.XtraEditors.LabelControl XStartLabel;
        private DevExpress.XtraEditors.SpinEdit XStartSafeProfileEdit;
        private DevExpress.XtraEditors.LabelControl XStartSafeProfileLabel;
        private DevExpress.XtraEditors.SpinEdit SafetyZone1DOVEdit;
        private DevExpress.XtraEditors.LabelControl SafetyZone1DOVLabel;
    }
}
