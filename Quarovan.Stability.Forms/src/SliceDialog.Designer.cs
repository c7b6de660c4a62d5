namespace Quarovan.Stability.Forms
{
    partial class SliceDialog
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
            this.StabilityGroup = new DevExpress.XtraEditors.GroupControl();
            this.FailureValue = new DevExpress.XtraEditors.LabelControl();
            this.FailureLabel = new DevExpress.XtraEditors.LabelControl();
            this.BetaValue = new DevExpress.XtraEditors.LabelControl();
            this.BetaLabel = new DevExpress.XtraEditors.LabelControl();
            this.StabilityProgressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.StabilityValue = new DevExpress.XtraEditors.LabelControl();
            this.StabilityLabel = new DevExpress.XtraEditors.LabelControl();
            this.SlidingCurveGroup = new DevExpress.XtraEditors.GroupControl();
            this.CircleRadiusValue = new DevExpress.XtraEditors.LabelControl();
            this.CircleRadiusLabel = new DevExpress.XtraEditors.LabelControl();
            this.CircleCenterYValue = new DevExpress.XtraEditors.LabelControl();
            this.CircleCenterYLabel = new DevExpress.XtraEditors.LabelControl();
            this.CircleCenterXValue = new DevExpress.XtraEditors.LabelControl();
            this.CircleCenterXLabel = new DevExpress.XtraEditors.LabelControl();
            this.ForcesGroup = new DevExpress.XtraEditors.GroupControl();
            this.EndSectionMomentValue = new DevExpress.XtraEditors.LabelControl();
            this.EndSectionMomentLabel = new DevExpress.XtraEditors.LabelControl();
            this.ReisitingMomentUniteratedValue = new DevExpress.XtraEditors.LabelControl();
            this.ResistingMomentUniteratedLabel = new DevExpress.XtraEditors.LabelControl();
            this.HorizontalQuakeValue = new DevExpress.XtraEditors.LabelControl();
            this.HorizontalQuakeLabel = new DevExpress.XtraEditors.LabelControl();
            this.TextileMomentValue = new DevExpress.XtraEditors.LabelControl();
            this.TextileMomentLabel = new DevExpress.XtraEditors.LabelControl();
            this.ResistingMomentValue = new DevExpress.XtraEditors.LabelControl();
            this.ResistingLabel = new DevExpress.XtraEditors.LabelControl();
            this.NailMomentValue = new DevExpress.XtraEditors.LabelControl();
            this.NailMomentLabel = new DevExpress.XtraEditors.LabelControl();
            this.LoadMomentValue = new DevExpress.XtraEditors.LabelControl();
            this.LoadMomentLabel = new DevExpress.XtraEditors.LabelControl();
            this.WaterMomentValue = new DevExpress.XtraEditors.LabelControl();
            this.WaterMomentLabel = new DevExpress.XtraEditors.LabelControl();
            this.SoilMomentValue = new DevExpress.XtraEditors.LabelControl();
            this.SoilMomentLabel = new DevExpress.XtraEditors.LabelControl();
            this.DrivingMomentValue = new DevExpress.XtraEditors.LabelControl();
            this.DrivingMomentLabel = new DevExpress.XtraEditors.LabelControl();
            this.ViewGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.tableLink = new System.Windows.Forms.LinkLabel();
            this.UpliftVanSlidingCurveGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.PassiveCircleRadiusValue = new DevExpress.XtraEditors.LabelControl();
            this.PassiveCircleRadiusLabel = new DevExpress.XtraEditors.LabelControl();
            this.ActiveCircleRadiusValue = new DevExpress.XtraEditors.LabelControl();
            this.ActiveCircleRadiusLabel = new DevExpress.XtraEditors.LabelControl();
            this.PassiveCircleCenterYValue = new DevExpress.XtraEditors.LabelControl();
            this.PassiveCircleCenterYLabel = new DevExpress.XtraEditors.LabelControl();
            this.PassiveCircleCenterXValue = new DevExpress.XtraEditors.LabelControl();
            this.PassiveCircleCenterXLabel = new DevExpress.XtraEditors.LabelControl();
            this.ActiveCircleCenterYValue = new DevExpress.XtraEditors.LabelControl();
            this.ActiveCircleCenterYLabel = new DevExpress.XtraEditors.LabelControl();
            this.ActiveCircleCenterXValue = new DevExpress.XtraEditors.LabelControl();
            this.ActiveCircleCenterXLabel = new DevExpress.XtraEditors.LabelControl();
            this.HorizontalBalanceGroup = new DevExpress.XtraEditors.GroupControl();
            this.TangentValue = new DevExpress.XtraEditors.LabelControl();
            this.TangentLabel = new DevExpress.XtraEditors.LabelControl();
            this.XRightValue = new DevExpress.XtraEditors.LabelControl();
            this.XRightLabel = new DevExpress.XtraEditors.LabelControl();
            this.XLeftValue = new DevExpress.XtraEditors.LabelControl();
            this.XLeftLabel = new DevExpress.XtraEditors.LabelControl();
            this.HorizontalBalanceForcesGroup = new DevExpress.XtraEditors.GroupControl();
            this.ResistingForceValue = new DevExpress.XtraEditors.LabelControl();
            this.ResistingForceLabel = new DevExpress.XtraEditors.LabelControl();
            this.RightForceValue = new DevExpress.XtraEditors.LabelControl();
            this.RightForceLabel = new DevExpress.XtraEditors.LabelControl();
            this.LeftForceValue = new DevExpress.XtraEditors.LabelControl();
            this.LeftForceLabel = new DevExpress.XtraEditors.LabelControl();
            this.UpliftVanGroupForces = new DevExpress.XtraEditors.GroupControl();
            this.ResistingMomentPassiveValue = new DevExpress.XtraEditors.LabelControl();
            this.ResistingMomentPassiveLabel = new DevExpress.XtraEditors.LabelControl();
            this.ResistingMomentActiveValue = new DevExpress.XtraEditors.LabelControl();
            this.ResistingMomentActiveLabel = new DevExpress.XtraEditors.LabelControl();
            this.PassiveForceValue = new DevExpress.XtraEditors.LabelControl();
            this.PassiveForceLabel = new DevExpress.XtraEditors.LabelControl();
            this.HorizontalForceValue = new DevExpress.XtraEditors.LabelControl();
            this.HorizontalForceLabel = new DevExpress.XtraEditors.LabelControl();
            this.DrivingMomentActiveValue = new DevExpress.XtraEditors.LabelControl();
            this.DrivingMomentActiveLabel = new DevExpress.XtraEditors.LabelControl();
            this.DrivingMomentPassiveValue = new DevExpress.XtraEditors.LabelControl();
            this.DrivingMomentPassiveLabel = new DevExpress.XtraEditors.LabelControl();
            this.ActiveForceValue = new DevExpress.XtraEditors.LabelControl();
            this.ActiveForceLabel = new DevExpress.XtraEditors.LabelControl();
            this.HorizontalForce0Value = new DevExpress.XtraEditors.LabelControl();
            this.HorizontalForce0Label = new DevExpress.XtraEditors.LabelControl();
            this.PassiveForce0Value = new DevExpress.XtraEditors.LabelControl();
            this.PassiveForce0Label = new DevExpress.XtraEditors.LabelControl();
            this.ActiveForce0Value = new DevExpress.XtraEditors.LabelControl();
            this.ActiveForce0Label = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.StabilityGroup)).BeginInit();
            this.StabilityGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StabilityProgressBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SlidingCurveGroup)).BeginInit();
            this.SlidingCurveGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ForcesGroup)).BeginInit();
            this.ForcesGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ViewGroupControl)).BeginInit();
            this.ViewGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpliftVanSlidingCurveGroupControl)).BeginInit();
            this.UpliftVanSlidingCurveGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalBalanceGroup)).BeginInit();
            this.HorizontalBalanceGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalBalanceForcesGroup)).BeginInit();
            this.HorizontalBalanceForcesGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpliftVanGroupForces)).BeginInit();
            this.UpliftVanGroupForces.SuspendLayout();
            this.SuspendLayout();
            // 
            // StabilityGroup
            // 
            this.StabilityGroup.Controls.Add(this.FailureValue);
            this.StabilityGroup.Controls.Add(this.FailureLabel);
            this.StabilityGroup.Controls.Add(this.BetaValue);
            this.StabilityGroup.Controls.Add(this.BetaLabel);
            this.StabilityGroup.Controls.Add(this.StabilityProgressBar);
            this.StabilityGroup.Controls.Add(this.StabilityValue);
            this.StabilityGroup.Controls.Add(this.StabilityLabel);
            this.StabilityGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.StabilityGroup.Location = new System.Drawing.Point(0, 0);
            this.StabilityGroup.Name = "StabilityGroup";
            this.StabilityGroup.Size = new System.Drawing.Size(367, 113);
            this.StabilityGroup.TabIndex = 6;
            this.StabilityGroup.Text = "Stability";
            // 
            // FailureValue
            // 
            this.FailureValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.FailureValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.FailureValue.Location = new System.Drawing.Point(248, 70);
            this.FailureValue.Name = "FailureValue";
            this.FailureValue.Size = new System.Drawing.Size(72, 13);
            this.FailureValue.TabIndex = 29;
            this.FailureValue.Text = "Failure value";
            // 
            // FailureLabel
            // 
            this.FailureLabel.Location = new System.Drawing.Point(15, 70);
            this.FailureLabel.Name = "FailureLabel";
            this.FailureLabel.Size = new System.Drawing.Size(32, 13);
            this.FailureLabel.TabIndex = 28;
            this.FailureLabel.Text = "Failure";
            // 
            // BetaValue
            // 
            this.BetaValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.BetaValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.BetaValue.Location = new System.Drawing.Point(248, 51);
            this.BetaValue.Name = "BetaValue";
            this.BetaValue.Size = new System.Drawing.Size(60, 13);
            this.BetaValue.TabIndex = 27;
            this.BetaValue.Text = "Beta value";
            // 
            // BetaLabel
            // 
            this.BetaLabel.Location = new System.Drawing.Point(15, 52);
            this.BetaLabel.Name = "BetaLabel";
            this.BetaLabel.Size = new System.Drawing.Size(22, 13);
            this.BetaLabel.TabIndex = 26;
            this.BetaLabel.Text = "Beta";
            // 
            // StabilityProgressBar
            // 
            this.StabilityProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StabilityProgressBar.Location = new System.Drawing.Point(2, 93);
            this.StabilityProgressBar.Name = "StabilityProgressBar";
            this.StabilityProgressBar.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.StabilityProgressBar.Size = new System.Drawing.Size(363, 18);
            this.StabilityProgressBar.TabIndex = 25;
            // 
            // StabilityValue
            // 
            this.StabilityValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.StabilityValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.StabilityValue.Location = new System.Drawing.Point(248, 32);
            this.StabilityValue.Name = "StabilityValue";
            this.StabilityValue.Size = new System.Drawing.Size(81, 13);
            this.StabilityValue.TabIndex = 24;
            this.StabilityValue.Text = "Stability value";
            // 
            // StabilityLabel
            // 
            this.StabilityLabel.Location = new System.Drawing.Point(15, 32);
            this.StabilityLabel.Name = "StabilityLabel";
            this.StabilityLabel.Size = new System.Drawing.Size(64, 13);
            this.StabilityLabel.TabIndex = 22;
            this.StabilityLabel.Text = "Safety factor";
            // 
            // SlidingCurveGroup
            // 
            this.SlidingCurveGroup.Controls.Add(this.CircleRadiusValue);
            this.SlidingCurveGroup.Controls.Add(this.CircleRadiusLabel);
            this.SlidingCurveGroup.Controls.Add(this.CircleCenterYValue);
            this.SlidingCurveGroup.Controls.Add(this.CircleCenterYLabel);
            this.SlidingCurveGroup.Controls.Add(this.CircleCenterXValue);
            this.SlidingCurveGroup.Controls.Add(this.CircleCenterXLabel);
            this.SlidingCurveGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.SlidingCurveGroup.Location = new System.Drawing.Point(0, 214);
            this.SlidingCurveGroup.Name = "SlidingCurveGroup";
            this.SlidingCurveGroup.Size = new System.Drawing.Size(367, 101);
            this.SlidingCurveGroup.TabIndex = 7;
            this.SlidingCurveGroup.Text = "Sliding curve";
            // 
            // CircleRadiusValue
            // 
            this.CircleRadiusValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.CircleRadiusValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.CircleRadiusValue.Location = new System.Drawing.Point(248, 70);
            this.CircleRadiusValue.Name = "CircleRadiusValue";
            this.CircleRadiusValue.Size = new System.Drawing.Size(38, 13);
            this.CircleRadiusValue.TabIndex = 30;
            this.CircleRadiusValue.Text = "Radius";
            // 
            // CircleRadiusLabel
            // 
            this.CircleRadiusLabel.Location = new System.Drawing.Point(15, 70);
            this.CircleRadiusLabel.Name = "CircleRadiusLabel";
            this.CircleRadiusLabel.Size = new System.Drawing.Size(32, 13);
            this.CircleRadiusLabel.TabIndex = 29;
            this.CircleRadiusLabel.Text = "Radius";
            // 
            // CircleCenterYValue
            // 
            this.CircleCenterYValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.CircleCenterYValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.CircleCenterYValue.Location = new System.Drawing.Point(248, 51);
            this.CircleCenterYValue.Name = "CircleCenterYValue";
            this.CircleCenterYValue.Size = new System.Drawing.Size(77, 13);
            this.CircleCenterYValue.TabIndex = 28;
            this.CircleCenterYValue.Text = "CircleCenterY";
            // 
            // CircleCenterYLabel
            // 
            this.CircleCenterYLabel.Location = new System.Drawing.Point(15, 51);
            this.CircleCenterYLabel.Name = "CircleCenterYLabel";
            this.CircleCenterYLabel.Size = new System.Drawing.Size(124, 13);
            this.CircleCenterYLabel.TabIndex = 27;
            this.CircleCenterYLabel.Text = "Circle center y-coordinate";
            // 
            // CircleCenterXValue
            // 
            this.CircleCenterXValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.CircleCenterXValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.CircleCenterXValue.Location = new System.Drawing.Point(248, 32);
            this.CircleCenterXValue.Name = "CircleCenterXValue";
            this.CircleCenterXValue.Size = new System.Drawing.Size(77, 13);
            this.CircleCenterXValue.TabIndex = 26;
            this.CircleCenterXValue.Text = "CircleCenterX";
            // 
            // CircleCenterXLabel
            // 
            this.CircleCenterXLabel.Location = new System.Drawing.Point(15, 32);
            this.CircleCenterXLabel.Name = "CircleCenterXLabel";
            this.CircleCenterXLabel.Size = new System.Drawing.Size(124, 13);
            this.CircleCenterXLabel.TabIndex = 25;
            this.CircleCenterXLabel.Text = "Circle center x-coordinate";
            // 
            // ForcesGroup
            // 
            this.ForcesGroup.Controls.Add(this.EndSectionMomentValue);
            this.ForcesGroup.Controls.Add(this.EndSectionMomentLabel);
            this.ForcesGroup.Controls.Add(this.ReisitingMomentUniteratedValue);
            this.ForcesGroup.Controls.Add(this.ResistingMomentUniteratedLabel);
            this.ForcesGroup.Controls.Add(this.HorizontalQuakeValue);
            this.ForcesGroup.Controls.Add(this.HorizontalQuakeLabel);
            this.ForcesGroup.Controls.Add(this.TextileMomentValue);
            this.ForcesGroup.Controls.Add(this.TextileMomentLabel);
            this.ForcesGroup.Controls.Add(this.ResistingMomentValue);
            this.ForcesGroup.Controls.Add(this.ResistingLabel);
            this.ForcesGroup.Controls.Add(this.NailMomentValue);
            this.ForcesGroup.Controls.Add(this.NailMomentLabel);
            this.ForcesGroup.Controls.Add(this.LoadMomentValue);
            this.ForcesGroup.Controls.Add(this.LoadMomentLabel);
            this.ForcesGroup.Controls.Add(this.WaterMomentValue);
            this.ForcesGroup.Controls.Add(this.WaterMomentLabel);
            this.ForcesGroup.Controls.Add(this.SoilMomentValue);
            this.ForcesGroup.Controls.Add(this.SoilMomentLabel);
            this.ForcesGroup.Controls.Add(this.DrivingMomentValue);
            this.ForcesGroup.Controls.Add(this.DrivingMomentLabel);
            this.ForcesGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.ForcesGroup.Location = new System.Drawing.Point(0, 315);
            this.ForcesGroup.Name = "ForcesGroup";
            this.ForcesGroup.Size = new System.Drawing.Size(367, 229);
            this.ForcesGroup.TabIndex = 8;
            this.ForcesGroup.Text = "Forces";
            // 
            // EndSectionMomentValue
            // 
            this.EndSectionMomentValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.EndSectionMomentValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.EndSectionMomentValue.Location = new System.Drawing.Point(248, 203);
            this.EndSectionMomentValue.Name = "EndSectionMomentValue";
            this.EndSectionMomentValue.Size = new System.Drawing.Size(105, 13);
            this.EndSectionMomentValue.TabIndex = 57;
            this.EndSectionMomentValue.Text = "TotalPorePressure";
            // 
            // EndSectionMomentLabel
            // 
            this.EndSectionMomentLabel.Location = new System.Drawing.Point(15, 203);
            this.EndSectionMomentLabel.Name = "EndSectionMomentLabel";
            this.EndSectionMomentLabel.Size = new System.Drawing.Size(96, 13);
            this.EndSectionMomentLabel.TabIndex = 49;
            this.EndSectionMomentLabel.Text = "End section moment";
            // 
            // ReisitingMomentUniteratedValue
            // 
            this.ReisitingMomentUniteratedValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ReisitingMomentUniteratedValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ReisitingMomentUniteratedValue.Location = new System.Drawing.Point(248, 165);
            this.ReisitingMomentUniteratedValue.Name = "ReisitingMomentUniteratedValue";
            this.ReisitingMomentUniteratedValue.Size = new System.Drawing.Size(85, 13);
            this.ReisitingMomentUniteratedValue.TabIndex = 64;
            this.ReisitingMomentUniteratedValue.Text = "EffectiveStress";
            // 
            // ResistingMomentUniteratedLabel
            // 
            this.ResistingMomentUniteratedLabel.Location = new System.Drawing.Point(15, 165);
            this.ResistingMomentUniteratedLabel.Name = "ResistingMomentUniteratedLabel";
            this.ResistingMomentUniteratedLabel.Size = new System.Drawing.Size(137, 13);
            this.ResistingMomentUniteratedLabel.TabIndex = 50;
            this.ResistingMomentUniteratedLabel.Text = "Resisting moment uniterated";
            // 
            // HorizontalQuakeValue
            // 
            this.HorizontalQuakeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.HorizontalQuakeValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.HorizontalQuakeValue.Location = new System.Drawing.Point(248, 108);
            this.HorizontalQuakeValue.Name = "HorizontalQuakeValue";
            this.HorizontalQuakeValue.Size = new System.Drawing.Size(142, 13);
            this.HorizontalQuakeValue.TabIndex = 58;
            this.HorizontalQuakeValue.Text = "HydrostaticPorePressure";
            // 
            // HorizontalQuakeLabel
            // 
            this.HorizontalQuakeLabel.Location = new System.Drawing.Point(15, 108);
            this.HorizontalQuakeLabel.Name = "HorizontalQuakeLabel";
            this.HorizontalQuakeLabel.Size = new System.Drawing.Size(80, 13);
            this.HorizontalQuakeLabel.TabIndex = 52;
            this.HorizontalQuakeLabel.Text = "Horizontal quake";
            // 
            // TextileMomentValue
            // 
            this.TextileMomentValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TextileMomentValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.TextileMomentValue.Location = new System.Drawing.Point(248, 127);
            this.TextileMomentValue.Name = "TextileMomentValue";
            this.TextileMomentValue.Size = new System.Drawing.Size(143, 13);
            this.TextileMomentValue.TabIndex = 60;
            this.TextileMomentValue.Text = "PiezometricPorePressure";
            // 
            // TextileMomentLabel
            // 
            this.TextileMomentLabel.Location = new System.Drawing.Point(15, 127);
            this.TextileMomentLabel.Name = "TextileMomentLabel";
            this.TextileMomentLabel.Size = new System.Drawing.Size(73, 13);
            this.TextileMomentLabel.TabIndex = 45;
            this.TextileMomentLabel.Text = "Textile moment";
            // 
            // ResistingMomentValue
            // 
            this.ResistingMomentValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ResistingMomentValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ResistingMomentValue.Location = new System.Drawing.Point(248, 146);
            this.ResistingMomentValue.Name = "ResistingMomentValue";
            this.ResistingMomentValue.Size = new System.Drawing.Size(205, 13);
            this.ResistingMomentValue.TabIndex = 61;
            this.ResistingMomentValue.Text = "DegreeOfConsolidationPorePressure";
            // 
            // ResistingLabel
            // 
            this.ResistingLabel.Location = new System.Drawing.Point(15, 146);
            this.ResistingLabel.Name = "ResistingLabel";
            this.ResistingLabel.Size = new System.Drawing.Size(84, 13);
            this.ResistingLabel.TabIndex = 44;
            this.ResistingLabel.Text = "Resisting moment";
            // 
            // NailMomentValue
            // 
            this.NailMomentValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.NailMomentValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.NailMomentValue.Location = new System.Drawing.Point(248, 184);
            this.NailMomentValue.Name = "NailMomentValue";
            this.NailMomentValue.Size = new System.Drawing.Size(65, 13);
            this.NailMomentValue.TabIndex = 59;
            this.NailMomentValue.Text = "TotalStress";
            // 
            // NailMomentLabel
            // 
            this.NailMomentLabel.Location = new System.Drawing.Point(15, 184);
            this.NailMomentLabel.Name = "NailMomentLabel";
            this.NailMomentLabel.Size = new System.Drawing.Size(58, 13);
            this.NailMomentLabel.TabIndex = 43;
            this.NailMomentLabel.Text = "Nail moment";
            // 
            // LoadMomentValue
            // 
            this.LoadMomentValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LoadMomentValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.LoadMomentValue.Location = new System.Drawing.Point(248, 89);
            this.LoadMomentValue.Name = "LoadMomentValue";
            this.LoadMomentValue.Size = new System.Drawing.Size(51, 13);
            this.LoadMomentValue.TabIndex = 66;
            this.LoadMomentValue.Text = "Cohesion";
            // 
            // LoadMomentLabel
            // 
            this.LoadMomentLabel.Location = new System.Drawing.Point(15, 89);
            this.LoadMomentLabel.Name = "LoadMomentLabel";
            this.LoadMomentLabel.Size = new System.Drawing.Size(64, 13);
            this.LoadMomentLabel.TabIndex = 65;
            this.LoadMomentLabel.Text = "Load moment";
            // 
            // WaterMomentValue
            // 
            this.WaterMomentValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.WaterMomentValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.WaterMomentValue.Location = new System.Drawing.Point(248, 70);
            this.WaterMomentValue.Name = "WaterMomentValue";
            this.WaterMomentValue.Size = new System.Drawing.Size(17, 13);
            this.WaterMomentValue.TabIndex = 54;
            this.WaterMomentValue.Text = "Phi";
            // 
            // WaterMomentLabel
            // 
            this.WaterMomentLabel.Location = new System.Drawing.Point(15, 70);
            this.WaterMomentLabel.Name = "WaterMomentLabel";
            this.WaterMomentLabel.Size = new System.Drawing.Size(71, 13);
            this.WaterMomentLabel.TabIndex = 46;
            this.WaterMomentLabel.Text = "Water moment";
            // 
            // SoilMomentValue
            // 
            this.SoilMomentValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.SoilMomentValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.SoilMomentValue.Location = new System.Drawing.Point(248, 51);
            this.SoilMomentValue.Name = "SoilMomentValue";
            this.SoilMomentValue.Size = new System.Drawing.Size(8, 13);
            this.SoilMomentValue.TabIndex = 42;
            this.SoilMomentValue.Text = "Y";
            // 
            // SoilMomentLabel
            // 
            this.SoilMomentLabel.Location = new System.Drawing.Point(15, 51);
            this.SoilMomentLabel.Name = "SoilMomentLabel";
            this.SoilMomentLabel.Size = new System.Drawing.Size(57, 13);
            this.SoilMomentLabel.TabIndex = 41;
            this.SoilMomentLabel.Text = "Soil moment";
            // 
            // DrivingMomentValue
            // 
            this.DrivingMomentValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.DrivingMomentValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.DrivingMomentValue.Location = new System.Drawing.Point(248, 32);
            this.DrivingMomentValue.Name = "DrivingMomentValue";
            this.DrivingMomentValue.Size = new System.Drawing.Size(8, 13);
            this.DrivingMomentValue.TabIndex = 40;
            this.DrivingMomentValue.Text = "X";
            // 
            // DrivingMomentLabel
            // 
            this.DrivingMomentLabel.Location = new System.Drawing.Point(15, 32);
            this.DrivingMomentLabel.Name = "DrivingMomentLabel";
            this.DrivingMomentLabel.Size = new System.Drawing.Size(74, 13);
            this.DrivingMomentLabel.TabIndex = 39;
            this.DrivingMomentLabel.Text = "Driving moment";
            // 
            // ViewGroupControl
            // 
            this.ViewGroupControl.Controls.Add(this.tableLink);
            this.ViewGroupControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ViewGroupControl.Location = new System.Drawing.Point(0, 1041);
            this.ViewGroupControl.Name = "ViewGroupControl";
            this.ViewGroupControl.Size = new System.Drawing.Size(367, 57);
            this.ViewGroupControl.TabIndex = 9;
            this.ViewGroupControl.Text = "View";
            // 
            // tableLink
            // 
            this.tableLink.AutoSize = true;
            this.tableLink.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tableLink.Location = new System.Drawing.Point(15, 32);
            this.tableLink.Name = "tableLink";
            this.tableLink.Size = new System.Drawing.Size(127, 13);
            this.tableLink.TabIndex = 0;
            this.tableLink.TabStop = true;
            this.tableLink.Text = "Open slice data in a table";
            this.tableLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.tableLink_LinkClicked);
            // 
            // UpliftVanSlidingCurveGroupControl
            // 
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.PassiveCircleRadiusValue);
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.PassiveCircleRadiusLabel);
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.ActiveCircleRadiusValue);
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.ActiveCircleRadiusLabel);
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.PassiveCircleCenterYValue);
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.PassiveCircleCenterYLabel);
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.PassiveCircleCenterXValue);
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.PassiveCircleCenterXLabel);
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.ActiveCircleCenterYValue);
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.ActiveCircleCenterYLabel);
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.ActiveCircleCenterXValue);
            this.UpliftVanSlidingCurveGroupControl.Controls.Add(this.ActiveCircleCenterXLabel);
            this.UpliftVanSlidingCurveGroupControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.UpliftVanSlidingCurveGroupControl.Location = new System.Drawing.Point(0, 638);
            this.UpliftVanSlidingCurveGroupControl.Name = "UpliftVanSlidingCurveGroupControl";
            this.UpliftVanSlidingCurveGroupControl.Size = new System.Drawing.Size(367, 165);
            this.UpliftVanSlidingCurveGroupControl.TabIndex = 67;
            this.UpliftVanSlidingCurveGroupControl.Text = "Sliding Plane";
            // 
            // PassiveCircleRadiusValue
            // 
            this.PassiveCircleRadiusValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PassiveCircleRadiusValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.PassiveCircleRadiusValue.Location = new System.Drawing.Point(248, 130);
            this.PassiveCircleRadiusValue.Name = "PassiveCircleRadiusValue";
            this.PassiveCircleRadiusValue.Size = new System.Drawing.Size(118, 13);
            this.PassiveCircleRadiusValue.TabIndex = 42;
            this.PassiveCircleRadiusValue.Text = "Passive Circle Radius";
            // 
            // PassiveCircleRadiusLabel
            // 
            this.PassiveCircleRadiusLabel.Location = new System.Drawing.Point(15, 130);
            this.PassiveCircleRadiusLabel.Name = "PassiveCircleRadiusLabel";
            this.PassiveCircleRadiusLabel.Size = new System.Drawing.Size(100, 13);
            this.PassiveCircleRadiusLabel.TabIndex = 41;
            this.PassiveCircleRadiusLabel.Text = "Passive Circle Radius";
            // 
            // ActiveCircleRadiusValue
            // 
            this.ActiveCircleRadiusValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ActiveCircleRadiusValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ActiveCircleRadiusValue.Location = new System.Drawing.Point(248, 70);
            this.ActiveCircleRadiusValue.Name = "ActiveCircleRadiusValue";
            this.ActiveCircleRadiusValue.Size = new System.Drawing.Size(111, 13);
            this.ActiveCircleRadiusValue.TabIndex = 40;
            this.ActiveCircleRadiusValue.Text = "Active Circle Radius";
            // 
            // ActiveCircleRadiusLabel
            // 
            this.ActiveCircleRadiusLabel.Location = new System.Drawing.Point(15, 70);
            this.ActiveCircleRadiusLabel.Name = "ActiveCircleRadiusLabel";
            this.ActiveCircleRadiusLabel.Size = new System.Drawing.Size(94, 13);
            this.ActiveCircleRadiusLabel.TabIndex = 39;
            this.ActiveCircleRadiusLabel.Text = "Active Circle Radius";
            // 
            // PassiveCircleCenterYValue
            // 
            this.PassiveCircleCenterYValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PassiveCircleCenterYValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.PassiveCircleCenterYValue.Location = new System.Drawing.Point(248, 111);
            this.PassiveCircleCenterYValue.Name = "PassiveCircleCenterYValue";
            this.PassiveCircleCenterYValue.Size = new System.Drawing.Size(129, 13);
            this.PassiveCircleCenterYValue.TabIndex = 38;
            this.PassiveCircleCenterYValue.Text = "Passive Circle Center Y";
            // 
            // PassiveCircleCenterYLabel
            // 
            this.PassiveCircleCenterYLabel.Location = new System.Drawing.Point(15, 111);
            this.PassiveCircleCenterYLabel.Name = "PassiveCircleCenterYLabel";
            this.PassiveCircleCenterYLabel.Size = new System.Drawing.Size(164, 13);
            this.PassiveCircleCenterYLabel.TabIndex = 37;
            this.PassiveCircleCenterYLabel.Text = "Passive Circle Center Y coordinate";
            // 
            // PassiveCircleCenterXValue
            // 
            this.PassiveCircleCenterXValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PassiveCircleCenterXValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.PassiveCircleCenterXValue.Location = new System.Drawing.Point(248, 92);
            this.PassiveCircleCenterXValue.Name = "PassiveCircleCenterXValue";
            this.PassiveCircleCenterXValue.Size = new System.Drawing.Size(129, 13);
            this.PassiveCircleCenterXValue.TabIndex = 36;
            this.PassiveCircleCenterXValue.Text = "Passive Circle Center X";
            // 
            // PassiveCircleCenterXLabel
            // 
            this.PassiveCircleCenterXLabel.Location = new System.Drawing.Point(15, 92);
            this.PassiveCircleCenterXLabel.Name = "PassiveCircleCenterXLabel";
            this.PassiveCircleCenterXLabel.Size = new System.Drawing.Size(164, 13);
            this.PassiveCircleCenterXLabel.TabIndex = 35;
            this.PassiveCircleCenterXLabel.Text = "Passive Circle Center X coordinate";
            // 
            // ActiveCircleCenterYValue
            // 
            this.ActiveCircleCenterYValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ActiveCircleCenterYValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ActiveCircleCenterYValue.Location = new System.Drawing.Point(248, 51);
            this.ActiveCircleCenterYValue.Name = "ActiveCircleCenterYValue";
            this.ActiveCircleCenterYValue.Size = new System.Drawing.Size(122, 13);
            this.ActiveCircleCenterYValue.TabIndex = 34;
            this.ActiveCircleCenterYValue.Text = "Active Circle Center Y";
            // 
            // ActiveCircleCenterYLabel
            // 
            this.ActiveCircleCenterYLabel.Location = new System.Drawing.Point(15, 51);
            this.ActiveCircleCenterYLabel.Name = "ActiveCircleCenterYLabel";
            this.ActiveCircleCenterYLabel.Size = new System.Drawing.Size(158, 13);
            this.ActiveCircleCenterYLabel.TabIndex = 33;
            this.ActiveCircleCenterYLabel.Text = "Active Circle Center Y coordinate";
            // 
            // ActiveCircleCenterXValue
            // 
            this.ActiveCircleCenterXValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ActiveCircleCenterXValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ActiveCircleCenterXValue.Location = new System.Drawing.Point(248, 32);
            this.ActiveCircleCenterXValue.Name = "ActiveCircleCenterXValue";
            this.ActiveCircleCenterXValue.Size = new System.Drawing.Size(122, 13);
            this.ActiveCircleCenterXValue.TabIndex = 32;
            this.ActiveCircleCenterXValue.Text = "Active Circle Center X";
            // 
            // ActiveCircleCenterXLabel
            // 
            this.ActiveCircleCenterXLabel.Location = new System.Drawing.Point(15, 32);
            this.ActiveCircleCenterXLabel.Name = "ActiveCircleCenterXLabel";
            this.ActiveCircleCenterXLabel.Size = new System.Drawing.Size(158, 13);
            this.ActiveCircleCenterXLabel.TabIndex = 31;
            this.ActiveCircleCenterXLabel.Text = "Active Circle Center X coordinate";
            // 
            // HorizontalBalanceGroup
            // 
            this.HorizontalBalanceGroup.Controls.Add(this.TangentValue);
            this.HorizontalBalanceGroup.Controls.Add(this.TangentLabel);
            this.HorizontalBalanceGroup.Controls.Add(this.XRightValue);
            this.HorizontalBalanceGroup.Controls.Add(this.XRightLabel);
            this.HorizontalBalanceGroup.Controls.Add(this.XLeftValue);
            this.HorizontalBalanceGroup.Controls.Add(this.XLeftLabel);
            this.HorizontalBalanceGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.HorizontalBalanceGroup.Location = new System.Drawing.Point(0, 113);
            this.HorizontalBalanceGroup.Name = "HorizontalBalanceGroup";
            this.HorizontalBalanceGroup.Size = new System.Drawing.Size(367, 101);
            this.HorizontalBalanceGroup.TabIndex = 68;
            this.HorizontalBalanceGroup.Text = "Sliding plane";
            // 
            // TangentValue
            // 
            this.TangentValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TangentValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.TangentValue.Location = new System.Drawing.Point(248, 70);
            this.TangentValue.Name = "TangentValue";
            this.TangentValue.Size = new System.Drawing.Size(38, 13);
            this.TangentValue.TabIndex = 30;
            this.TangentValue.Text = "Radius";
            // 
            // TangentLabel
            // 
            this.TangentLabel.Location = new System.Drawing.Point(15, 70);
            this.TangentLabel.Name = "TangentLabel";
            this.TangentLabel.Size = new System.Drawing.Size(40, 13);
            this.TangentLabel.TabIndex = 29;
            this.TangentLabel.Text = "Tangent";
            // 
            // XRightValue
            // 
            this.XRightValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.XRightValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.XRightValue.Location = new System.Drawing.Point(248, 51);
            this.XRightValue.Name = "XRightValue";
            this.XRightValue.Size = new System.Drawing.Size(77, 13);
            this.XRightValue.TabIndex = 28;
            this.XRightValue.Text = "CircleCenterY";
            // 
            // XRightLabel
            // 
            this.XRightLabel.Location = new System.Drawing.Point(15, 51);
            this.XRightLabel.Name = "XRightLabel";
            this.XRightLabel.Size = new System.Drawing.Size(34, 13);
            this.XRightLabel.TabIndex = 27;
            this.XRightLabel.Text = "X Right";
            // 
            // XLeftValue
            // 
            this.XLeftValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.XLeftValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.XLeftValue.Location = new System.Drawing.Point(248, 32);
            this.XLeftValue.Name = "XLeftValue";
            this.XLeftValue.Size = new System.Drawing.Size(77, 13);
            this.XLeftValue.TabIndex = 26;
            this.XLeftValue.Text = "CircleCenterX";
            // 
            // XLeftLabel
            // 
            this.XLeftLabel.Location = new System.Drawing.Point(15, 32);
            this.XLeftLabel.Name = "XLeftLabel";
            this.XLeftLabel.Size = new System.Drawing.Size(28, 13);
            this.XLeftLabel.TabIndex = 25;
            this.XLeftLabel.Text = "X Left";
            // 
            // HorizontalBalanceForcesGroup
            // 
            this.HorizontalBalanceForcesGroup.Controls.Add(this.ResistingForceValue);
            this.HorizontalBalanceForcesGroup.Controls.Add(this.ResistingForceLabel);
            this.HorizontalBalanceForcesGroup.Controls.Add(this.RightForceValue);
            this.HorizontalBalanceForcesGroup.Controls.Add(this.RightForceLabel);
            this.HorizontalBalanceForcesGroup.Controls.Add(this.LeftForceValue);
            this.HorizontalBalanceForcesGroup.Controls.Add(this.LeftForceLabel);
            this.HorizontalBalanceForcesGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.HorizontalBalanceForcesGroup.Location = new System.Drawing.Point(0, 544);
            this.HorizontalBalanceForcesGroup.Name = "HorizontalBalanceForcesGroup";
            this.HorizontalBalanceForcesGroup.Size = new System.Drawing.Size(367, 94);
            this.HorizontalBalanceForcesGroup.TabIndex = 69;
            this.HorizontalBalanceForcesGroup.Text = "Forces";
            // 
            // ResistingForceValue
            // 
            this.ResistingForceValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ResistingForceValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ResistingForceValue.Location = new System.Drawing.Point(248, 70);
            this.ResistingForceValue.Name = "ResistingForceValue";
            this.ResistingForceValue.Size = new System.Drawing.Size(49, 13);
            this.ResistingForceValue.TabIndex = 30;
            this.ResistingForceValue.Text = "resisting";
            // 
            // ResistingForceLabel
            // 
            this.ResistingForceLabel.Location = new System.Drawing.Point(15, 70);
            this.ResistingForceLabel.Name = "ResistingForceLabel";
            this.ResistingForceLabel.Size = new System.Drawing.Size(40, 13);
            this.ResistingForceLabel.TabIndex = 29;
            this.ResistingForceLabel.Text = "Tangent";
            // 
            // RightForceValue
            // 
            this.RightForceValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.RightForceValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.RightForceValue.Location = new System.Drawing.Point(248, 51);
            this.RightForceValue.Name = "RightForceValue";
            this.RightForceValue.Size = new System.Drawing.Size(62, 13);
            this.RightForceValue.TabIndex = 28;
            this.RightForceValue.Text = "Right force";
            // 
            // RightForceLabel
            // 
            this.RightForceLabel.Location = new System.Drawing.Point(15, 51);
            this.RightForceLabel.Name = "RightForceLabel";
            this.RightForceLabel.Size = new System.Drawing.Size(34, 13);
            this.RightForceLabel.TabIndex = 27;
            this.RightForceLabel.Text = "X Right";
            // 
            // LeftForceValue
            // 
            this.LeftForceValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LeftForceValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.LeftForceValue.Location = new System.Drawing.Point(248, 32);
            this.LeftForceValue.Name = "LeftForceValue";
            this.LeftForceValue.Size = new System.Drawing.Size(54, 13);
            this.LeftForceValue.TabIndex = 26;
            this.LeftForceValue.Text = "Left force";
            // 
            // LeftForceLabel
            // 
            this.LeftForceLabel.Location = new System.Drawing.Point(15, 32);
            this.LeftForceLabel.Name = "LeftForceLabel";
            this.LeftForceLabel.Size = new System.Drawing.Size(28, 13);
            this.LeftForceLabel.TabIndex = 25;
            this.LeftForceLabel.Text = "X Left";
            // 
            // UpliftVanGroupForces
            // 
            this.UpliftVanGroupForces.Controls.Add(this.ResistingMomentPassiveValue);
            this.UpliftVanGroupForces.Controls.Add(this.ResistingMomentPassiveLabel);
            this.UpliftVanGroupForces.Controls.Add(this.ResistingMomentActiveValue);
            this.UpliftVanGroupForces.Controls.Add(this.ResistingMomentActiveLabel);
            this.UpliftVanGroupForces.Controls.Add(this.PassiveForceValue);
            this.UpliftVanGroupForces.Controls.Add(this.PassiveForceLabel);
            this.UpliftVanGroupForces.Controls.Add(this.HorizontalForceValue);
            this.UpliftVanGroupForces.Controls.Add(this.HorizontalForceLabel);
            this.UpliftVanGroupForces.Controls.Add(this.DrivingMomentActiveValue);
            this.UpliftVanGroupForces.Controls.Add(this.DrivingMomentActiveLabel);
            this.UpliftVanGroupForces.Controls.Add(this.DrivingMomentPassiveValue);
            this.UpliftVanGroupForces.Controls.Add(this.DrivingMomentPassiveLabel);
            this.UpliftVanGroupForces.Controls.Add(this.ActiveForceValue);
            this.UpliftVanGroupForces.Controls.Add(this.ActiveForceLabel);
            this.UpliftVanGroupForces.Controls.Add(this.HorizontalForce0Value);
            this.UpliftVanGroupForces.Controls.Add(this.HorizontalForce0Label);
            this.UpliftVanGroupForces.Controls.Add(this.PassiveForce0Value);
            this.UpliftVanGroupForces.Controls.Add(this.PassiveForce0Label);
            this.UpliftVanGroupForces.Controls.Add(this.ActiveForce0Value);
            this.UpliftVanGroupForces.Controls.Add(this.ActiveForce0Label);
            this.UpliftVanGroupForces.Dock = System.Windows.Forms.DockStyle.Top;
            this.UpliftVanGroupForces.Location = new System.Drawing.Point(0, 803);
            this.UpliftVanGroupForces.Name = "UpliftVanGroupForces";
            this.UpliftVanGroupForces.Size = new System.Drawing.Size(367, 238);
            this.UpliftVanGroupForces.TabIndex = 70;
            this.UpliftVanGroupForces.Text = "UpliftVan Forces and Moments";
            // 
            // ResistingMomentPassiveValue
            // 
            this.ResistingMomentPassiveValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ResistingMomentPassiveValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ResistingMomentPassiveValue.Location = new System.Drawing.Point(248, 209);
            this.ResistingMomentPassiveValue.Name = "ResistingMomentPassiveValue";
            this.ResistingMomentPassiveValue.Size = new System.Drawing.Size(148, 13);
            this.ResistingMomentPassiveValue.TabIndex = 79;
            this.ResistingMomentPassiveValue.Text = "Resisting Moment Passive";
            // 
            // ResistingMomentPassiveLabel
            // 
            this.ResistingMomentPassiveLabel.Location = new System.Drawing.Point(15, 209);
            this.ResistingMomentPassiveLabel.Name = "ResistingMomentPassiveLabel";
            this.ResistingMomentPassiveLabel.Size = new System.Drawing.Size(123, 13);
            this.ResistingMomentPassiveLabel.TabIndex = 75;
            this.ResistingMomentPassiveLabel.Text = "Resisting Moment Passive";
            // 
            // ResistingMomentActiveValue
            // 
            this.ResistingMomentActiveValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ResistingMomentActiveValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ResistingMomentActiveValue.Location = new System.Drawing.Point(248, 171);
            this.ResistingMomentActiveValue.Name = "ResistingMomentActiveValue";
            this.ResistingMomentActiveValue.Size = new System.Drawing.Size(141, 13);
            this.ResistingMomentActiveValue.TabIndex = 84;
            this.ResistingMomentActiveValue.Text = "Resisting Moment Active";
            // 
            // ResistingMomentActiveLabel
            // 
            this.ResistingMomentActiveLabel.Location = new System.Drawing.Point(15, 171);
            this.ResistingMomentActiveLabel.Name = "ResistingMomentActiveLabel";
            this.ResistingMomentActiveLabel.Size = new System.Drawing.Size(117, 13);
            this.ResistingMomentActiveLabel.TabIndex = 76;
            this.ResistingMomentActiveLabel.Text = "Resisting Moment Active";
            // 
            // PassiveForceValue
            // 
            this.PassiveForceValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PassiveForceValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.PassiveForceValue.Location = new System.Drawing.Point(248, 111);
            this.PassiveForceValue.Name = "PassiveForceValue";
            this.PassiveForceValue.Size = new System.Drawing.Size(77, 13);
            this.PassiveForceValue.TabIndex = 80;
            this.PassiveForceValue.Text = "Passive Force";
            // 
            // PassiveForceLabel
            // 
            this.PassiveForceLabel.Location = new System.Drawing.Point(15, 111);
            this.PassiveForceLabel.Name = "PassiveForceLabel";
            this.PassiveForceLabel.Size = new System.Drawing.Size(66, 13);
            this.PassiveForceLabel.TabIndex = 77;
            this.PassiveForceLabel.Text = "Passive Force";
            // 
            // HorizontalForceValue
            // 
            this.HorizontalForceValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.HorizontalForceValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.HorizontalForceValue.Location = new System.Drawing.Point(248, 130);
            this.HorizontalForceValue.Name = "HorizontalForceValue";
            this.HorizontalForceValue.Size = new System.Drawing.Size(92, 13);
            this.HorizontalForceValue.TabIndex = 82;
            this.HorizontalForceValue.Text = "Horizontal Force";
            // 
            // HorizontalForceLabel
            // 
            this.HorizontalForceLabel.Location = new System.Drawing.Point(15, 130);
            this.HorizontalForceLabel.Name = "HorizontalForceLabel";
            this.HorizontalForceLabel.Size = new System.Drawing.Size(78, 13);
            this.HorizontalForceLabel.TabIndex = 73;
            this.HorizontalForceLabel.Text = "Horizontal Force";
            // 
            // DrivingMomentActiveValue
            // 
            this.DrivingMomentActiveValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.DrivingMomentActiveValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.DrivingMomentActiveValue.Location = new System.Drawing.Point(248, 152);
            this.DrivingMomentActiveValue.Name = "DrivingMomentActiveValue";
            this.DrivingMomentActiveValue.Size = new System.Drawing.Size(129, 13);
            this.DrivingMomentActiveValue.TabIndex = 83;
            this.DrivingMomentActiveValue.Text = "Driving Moment Active";
            // 
            // DrivingMomentActiveLabel
            // 
            this.DrivingMomentActiveLabel.Location = new System.Drawing.Point(15, 152);
            this.DrivingMomentActiveLabel.Name = "DrivingMomentActiveLabel";
            this.DrivingMomentActiveLabel.Size = new System.Drawing.Size(107, 13);
            this.DrivingMomentActiveLabel.TabIndex = 72;
            this.DrivingMomentActiveLabel.Text = "Driving Moment Active";
            // 
            // DrivingMomentPassiveValue
            // 
            this.DrivingMomentPassiveValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.DrivingMomentPassiveValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.DrivingMomentPassiveValue.Location = new System.Drawing.Point(248, 190);
            this.DrivingMomentPassiveValue.Name = "DrivingMomentPassiveValue";
            this.DrivingMomentPassiveValue.Size = new System.Drawing.Size(136, 13);
            this.DrivingMomentPassiveValue.TabIndex = 81;
            this.DrivingMomentPassiveValue.Text = "Driving Moment Passive";
            // 
            // DrivingMomentPassiveLabel
            // 
            this.DrivingMomentPassiveLabel.Location = new System.Drawing.Point(15, 190);
            this.DrivingMomentPassiveLabel.Name = "DrivingMomentPassiveLabel";
            this.DrivingMomentPassiveLabel.Size = new System.Drawing.Size(113, 13);
            this.DrivingMomentPassiveLabel.TabIndex = 71;
            this.DrivingMomentPassiveLabel.Text = "Driving Moment Passive";
            // 
            // ActiveForceValue
            // 
            this.ActiveForceValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ActiveForceValue.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ActiveForceValue.Location = new System.Drawing.Point(248, 92);
            this.ActiveForceValue.Name = "ActiveForceValue";
            this.ActiveForceValue.Size = new System.Drawing.Size(70, 13);
            this.ActiveForceValue.TabIndex = 86;
            this.ActiveForceValue.Text = "Active Force";
            // 
            // ActiveForceLabel
            // 
            this.ActiveForceLabel.Location = new System.Drawing.Point(15, 92);
            this.ActiveForceLabel.Name = "ActiveForceLabel";
            this.ActiveForceLabel.Size = new System.Drawing.Size(60, 13);
            this.ActiveForceLabel.TabIndex = 85;
            this.ActiveForceLabel.Text = "Active Force";
            // 
            // HorizontalForce0Value
            // 
            this.HorizontalForce0Value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.HorizontalForce0Value.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.HorizontalForce0Value.Location = new System.Drawing.Point(248, 70);
            this.HorizontalForce0Value.Name = "HorizontalForce0Value";
            this.HorizontalForce0Value.Size = new System.Drawing.Size(99, 13);
            this.HorizontalForce0Value.TabIndex = 78;
            this.HorizontalForce0Value.Text = "Horizontal Force0";
            // 
            // HorizontalForce0Label
            // 
            this.HorizontalForce0Label.Location = new System.Drawing.Point(15, 70);
            this.HorizontalForce0Label.Name = "HorizontalForce0Label";
            this.HorizontalForce0Label.Size = new System.Drawing.Size(84, 13);
            this.HorizontalForce0Label.TabIndex = 74;
            this.HorizontalForce0Label.Text = "Horizontal Force0";
            // 
            // PassiveForce0Value
            // 
            this.PassiveForce0Value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PassiveForce0Value.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.PassiveForce0Value.Location = new System.Drawing.Point(248, 51);
            this.PassiveForce0Value.Name = "PassiveForce0Value";
            this.PassiveForce0Value.Size = new System.Drawing.Size(84, 13);
            this.PassiveForce0Value.TabIndex = 70;
            this.PassiveForce0Value.Text = "Passive Force0";
            // 
            // PassiveForce0Label
            // 
            this.PassiveForce0Label.Location = new System.Drawing.Point(15, 51);
            this.PassiveForce0Label.Name = "PassiveForce0Label";
            this.PassiveForce0Label.Size = new System.Drawing.Size(72, 13);
            this.PassiveForce0Label.TabIndex = 69;
            this.PassiveForce0Label.Text = "Passive Force0";
            // 
            // ActiveForce0Value
            // 
            this.ActiveForce0Value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ActiveForce0Value.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ActiveForce0Value.Location = new System.Drawing.Point(248, 32);
            this.ActiveForce0Value.Name = "ActiveForce0Value";
            this.ActiveForce0Value.Size = new System.Drawing.Size(80, 13);
            this.ActiveForce0Value.TabIndex = 68;
            this.ActiveForce0Value.Text = "Active Force 0";
            // 
            // ActiveForce0Label
            // 
            this.ActiveForce0Label.Location = new System.Drawing.Point(15, 32);
            this.ActiveForce0Label.Name = "ActiveForce0Label";
            this.ActiveForce0Label.Size = new System.Drawing.Size(69, 13);
            this.ActiveForce0Label.TabIndex = 67;
            this.ActiveForce0Label.Text = "Active Force 0";
            // 
            // SliceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UpliftVanGroupForces);
            this.Controls.Add(this.UpliftVanSlidingCurveGroupControl);
            this.Controls.Add(this.HorizontalBalanceForcesGroup);
            this.Controls.Add(this.ViewGroupControl);
            this.Controls.Add(this.ForcesGroup);
            this.Controls.Add(this.SlidingCurveGroup);
            this.Controls.Add(this.HorizontalBalanceGroup);
            this.Controls.Add(this.StabilityGroup);
            this.Name = "SliceDialog";
            this.Size = new System.Drawing.Size(367, 1098);
            ((System.ComponentModel.ISupportInitialize)(this.StabilityGroup)).EndInit();
            this.StabilityGroup.ResumeLayout(false);
            this.StabilityGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StabilityProgressBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SlidingCurveGroup)).EndInit();
            this.SlidingCurveGroup.ResumeLayout(false);
            this.SlidingCurveGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ForcesGroup)).EndInit();
            this.ForcesGroup.ResumeLayout(false);
            this.ForcesGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ViewGroupControl)).EndInit();
            this.ViewGroupControl.ResumeLayout(false);
            this.ViewGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpliftVanSlidingCurveGroupControl)).EndInit();
            this.UpliftVanSlidingCurveGroupControl.ResumeLayout(false);
            this.UpliftVanSlidingCurveGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalBalanceGroup)).EndInit();
            this.HorizontalBalanceGroup.ResumeLayout(false);
            this.HorizontalBalanceGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalBalanceForcesGroup)).EndInit();
            this.HorizontalBalanceForcesGroup.ResumeLayout(false);
            this.HorizontalBalanceForcesGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpliftVanGroupForces)).EndInit();
            this.UpliftVanGroupForces.ResumeLayout(false);
            this.UpliftVanGroupForces.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl StabilityGroup;
        private DevExpress.XtraEditors.ProgressBarControl StabilityProgressBar;
        private DevExpress.XtraEditors.GroupControl ForcesGroup;
        private DevExpress.XtraEditors.GroupControl SlidingCurveGroup;
        private DevExpress.XtraEditors.LabelControl CircleCenterXValue;
        private DevExpress.XtraEditors.LabelControl CircleCenterXLabel;
        private DevExpress.XtraEditors.LabelControl StabilityValue;
        private DevExpress.XtraEditors.LabelControl StabilityLabel;
        private DevExpress.XtraEditors.LabelControl CircleRadiusValue;
        private DevExpress.XtraEditors.LabelControl CircleRadiusLabel;
        private DevExpress.XtraEditors.LabelControl CircleCenterYValue;
        private DevExpress.XtraEditors.LabelControl CircleCenterYLabel;
        private DevExpress.XtraEditors.GroupControl ViewGroupControl;
        private System.Windows.Forms.LinkLabel tableLink;
        private DevExpress.XtraEditors.LabelControl FailureValue;
        private DevExpress.XtraEditors.LabelControl FailureLabel;
        private DevExpress.XtraEditors.LabelControl BetaValue;
        private DevExpress.XtraEditors.LabelControl BetaLabel;
        private DevExpress.XtraEditors.LabelControl EndSectionMomentValue;
        private DevExpress.XtraEditors.LabelControl EndSectionMomentLabel;
        private DevExpress.XtraEditors.LabelControl ReisitingMomentUniteratedValue;
        private DevExpress.XtraEditors.LabelControl ResistingMomentUniteratedLabel;
        private DevExpress.XtraEditors.LabelControl HorizontalQuakeValue;
        private DevExpress.XtraEditors.LabelControl HorizontalQuakeLabel;
        private DevExpress.XtraEditors.LabelControl TextileMomentValue;
        private DevExpress.XtraEditors.LabelControl TextileMomentLabel;
        private DevExpress.XtraEditors.LabelControl ResistingMomentValue;
        private DevExpress.XtraEditors.LabelControl ResistingLabel;
        private DevExpress.XtraEditors.LabelControl NailMomentValue;
        private DevExpress.XtraEditors.LabelControl NailMomentLabel;
        private DevExpress.XtraEditors.LabelControl LoadMomentValue;
        private DevExpress.XtraEditors.LabelControl LoadMomentLabel;
        private DevExpress.XtraEditors.LabelControl WaterMomentValue;
        private DevExpress.XtraEditors.LabelControl WaterMomentLabel;
        private DevExpress.XtraEditors.LabelControl SoilMomentValue;
        private DevExpress.XtraEditors.LabelControl SoilMomentLabel;
        private DevExpress.XtraEditors.LabelControl DrivingMomentValue;
        private DevExpress.XtraEditors.LabelControl DrivingMomentLabel;
        private DevExpress.XtraEditors.GroupControl UpliftVanSlidingCurveGroupControl;
        private DevExpress.XtraEditors.LabelControl ActiveCircleCenterYValue;
        private DevExpress.XtraEditors.LabelControl ActiveCircleCenterYLabel;
        private DevExpress.XtraEditors.LabelControl ActiveCircleCenterXValue;
        private DevExpress.XtraEditors.LabelControl ActiveCircleCenterXLabel;
        private DevExpress.XtraEditors.LabelControl PassiveCircleCenterYValue;
        private DevExpress.XtraEditors.LabelControl PassiveCircleCenterYLabel;
        private DevExpress.XtraEditors.LabelControl PassiveCircleCenterXValue;
        private DevExpress.XtraEditors.LabelControl PassiveCircleCenterXLabel;
        private DevExpress.XtraEditors.LabelControl PassiveCircleRadiusValue;
        private DevExpress.XtraEditors.LabelControl PassiveCircleRadiusLabel;
        private DevExpress.XtraEditors.LabelControl ActiveCircleRadiusValue;
        private DevExpress.XtraEditors.LabelControl ActiveCircleRadiusLabel;
        private DevExpress.XtraEditors.GroupControl HorizontalBalanceGroup;
        private DevExpress.XtraEditors.LabelControl TangentValue;
        private DevExpress.XtraEditors.LabelControl TangentLabel;
        private DevExpress.XtraEditors.LabelControl XRightValue;
        private DevExpress.XtraEditors.LabelControl XRightLabel;
        private DevExpress.XtraEditors.LabelControl XLeftValue;
        private DevExpress.XtraEditors.LabelControl XLeftLabel;
        private DevExpress.XtraEditors.GroupControl HorizontalBalanceForcesGroup;
        private DevExpress.XtraEditors.LabelControl ResistingForceValue;
        private DevExpress.XtraEditors.LabelControl ResistingForceLabel;
        private DevExpress.XtraEditors.LabelControl RightForceValue;
        private DevExpress.XtraEditors.LabelControl RightForceLabel;
        private DevExpress.XtraEditors.LabelControl LeftForceValue;
        private DevExpress.XtraEditors.LabelControl LeftForceLabel;
        private DevExpress.XtraEditors.GroupControl UpliftVanGroupForces;
        private DevExpress.XtraEditors.LabelControl ResistingMomentPassiveValue;
        private DevExpress.XtraEditors.LabelControl ResistingMomentPassiveLabel;
        private DevExpress.XtraEditors.LabelControl ResistingMomentActiveValue;
        private DevExpress.XtraEditors.LabelControl ResistingMomentActiveLabel;
        private DevExpress.XtraEditors.LabelControl PassiveForceValue;
        private DevExpress.XtraEditors.LabelControl PassiveForceLabel;
        private DevExpress.XtraEditors.LabelControl HorizontalForceValue;
        private DevExpress.XtraEditors.LabelControl HorizontalForceLabel;
        private DevExpress.XtraEditors.LabelControl DrivingMomentActiveValue;
        private DevExpress.XtraEditors.LabelControl DrivingMomentActiveLabel;
        private DevExpress.XtraEditors.LabelControl DrivingMomentPassiveValue;
        private DevExpress.XtraEditors.LabelControl DrivingMomentPassiveLabel;
        private DevExpress.XtraEditors.LabelControl ActiveForceValue;
        private DevExpress.XtraEditors.LabelControl ActiveForceLabel;
        private DevExpress.XtraEditors.LabelControl HorizontalForce0Value;
        private DevExpress.XtraEditors.LabelControl HorizontalForce0Label;
        private DevExpress.XtraEditors.LabelControl PassiveForce0Value;
        private DevExpress.XtraEditors.LabelControl PassiveForce0Label;
        private DevExpress.XtraEditors.LabelControl ActiveForce0Value;
        private DevExpress.XtraEditors.LabelControl ActiveForce0Label;
    }
}
