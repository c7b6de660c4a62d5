/*
 * A property-panel control that displays a LineLoad's X and Z position and its magnitude,
 * direction and distribution in five spin editors, split into Location and Load groups. The
 * constructor builds the layout and then binds each label and editor pair to a LineLoad property
 * by name. Setting SelectedObject stores the load and passes it to Assign, which fills the
 * editors.
 */
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Quarovan.WTIStability;
using Quarovan.Standard.Forms.DExpress;

namespace Quarovan.Stability.Forms
{
	public class LineLoadControl : UserControl, Quarovan.Standard.Forms.IPropertyControl
	{
		private System.ComponentModel.IContainer components;
		private GroupControl groupControl1;
		private LabelControl XLabel;
		private SpinEdit ZEdit;
		private SpinEdit XEdit;
		private LabelControl ZLabel;
		private GroupControl groupControl2;
		private LabelControl MagnitudeLabel;
		private SpinEdit DirectionEdit;
		private LabelControl DirectionLabel;
		private SpinEdit MagnitudeEdit;
		private SpinEdit DistributionEdit;
		private LabelControl DistributionLabel;

		public LineLoadControl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			((Quarovan.Standard.Forms.IPropertyControl)this).Name = "Line Load";
			// Property names are passed as strings, so renaming a LineLoad property is not caught
			// at compile time.
			this.BindTextValueAndUnit(this.XLabel, this.XEdit, typeof(LineLoad), "X");
			this.BindTextValueAndUnit(this.ZLabel, this.ZEdit, typeof(LineLoad), "Z");
			this.BindTextValueAndUnit(this.MagnitudeLabel, this.MagnitudeEdit, typeof(LineLoad), "Magnitude");
			this.BindTextValueAndUnit(this.DirectionLabel, this.DirectionEdit, typeof(LineLoad), "Direction");
			this.BindTextValueAndUnit(this.DistributionLabel, this.DistributionEdit, typeof(LineLoad), "Distribution");
			this.RepairRightAnchoredControls();
		}

		#region IPropertyControl Members

		/// <summary>
		/// Holds the object last given to SelectedObject. It stays null until that setter runs.
		/// </summary>
		private LineLoad lineLoad;
		/// <summary>
		/// The selected object
		/// </summary>
		public object SelectedObject
		{
			get { return lineLoad; }
			// Any object other than a LineLoad throws InvalidCastException here. The field is
			// stored before Assign fills the editors from it.
			set { this.lineLoad = (LineLoad)value; this.Assign(this.lineLoad); }
		}

		/// <summary>
		/// Return true if this control is visible
		/// </summary>
		public bool IsVisible
		{
			// Always true, so the panel never hides itself.
			get { return true; }
		}

		/// <summary>
		/// Forwards to Control.Name, so the "Line Load" set in the constructor replaces the
		/// designer's name. That assignment must stay after InitializeComponent or it is
		/// overwritten.
		/// </summary>
		string Quarovan.Standard.Forms.IPropertyControl.Name
		{
			get
			{
				return this.Name;
			}
			set
			{
				this.Name = value;
			}
		}

		#endregion

		/// <summary>
		/// Disposes the designer container only when called through Dispose(), not from a
		/// finalizer. The base call then releases the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Both groups dock to Top, and the control added last docks first. So groupControl1
		/// (Location) takes the top and groupControl2 (Load) sits below it, at y 94. Swapping the
		/// two Add calls would swap the groups. The F3 edit format shows three decimals while
		/// typing, so 1.5 edits as 1.500.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupControl1 = new GroupControl();
			this.XLabel = new LabelControl();
			this.ZEdit = new SpinEdit();
			this.XEdit = new SpinEdit();
			this.ZLabel = new LabelControl();
			this.groupControl2 = new GroupControl();
			this.DistributionEdit = new SpinEdit();
			this.DistributionLabel = new LabelControl();
			this.MagnitudeEdit = new SpinEdit();
			this.MagnitudeLabel = new LabelControl();
			this.DirectionEdit = new SpinEdit();
			this.DirectionLabel = new LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ZEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.XEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DistributionEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MagnitudeEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DirectionEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.XLabel);
			this.groupControl1.Controls.Add(this.ZEdit);
			this.groupControl1.Controls.Add(this.XEdit);
			this.groupControl1.Controls.Add(this.ZLabel);
			this.groupControl1.Dock = DockStyle.Top;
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
			this.ZEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ZEdit.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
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
			this.XEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.XEdit.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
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
			this.groupControl2.Controls.Add(this.DistributionEdit);
			this.groupControl2.Controls.Add(this.DistributionLabel);
			this.groupControl2.Controls.Add(this.MagnitudeEdit);
			this.groupControl2.Controls.Add(this.MagnitudeLabel);
			this.groupControl2.Controls.Add(this.DirectionEdit);
			this.groupControl2.Controls.Add(this.DirectionLabel);
			this.groupControl2.Dock = DockStyle.Top;
			this.groupControl2.Location = new System.Drawing.Point(0, 94);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(368, 121);
			this.groupControl2.TabIndex = 8;
			this.groupControl2.Text = "Load";
			// 
			// DistributionEdit
			// 
			this.DistributionEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.DistributionEdit.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.DistributionEdit.EnterMoveNextControl = true;
			this.DistributionEdit.Location = new System.Drawing.Point(203, 82);
			this.DistributionEdit.Name = "DistributionEdit";
			this.DistributionEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.DistributionEdit.Properties.EditFormat.FormatString = "F3";
			this.DistributionEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.DistributionEdit.Properties.HideSelection = false;
			this.DistributionEdit.Size = new System.Drawing.Size(150, 20);
			this.DistributionEdit.TabIndex = 12;
			// 
			// DistributionLabel
			// 
			this.DistributionLabel.Location = new System.Drawing.Point(16, 85);
			this.DistributionLabel.Name = "DistributionLabel";
			this.DistributionLabel.Size = new System.Drawing.Size(63, 13);
			this.DistributionLabel.TabIndex = 11;
			this.DistributionLabel.Text = "labelControl2";
			// 
			// MagnitudeEdit
			// 
			this.MagnitudeEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.MagnitudeEdit.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.MagnitudeEdit.EnterMoveNextControl = true;
			this.MagnitudeEdit.Location = new System.Drawing.Point(203, 30);
			this.MagnitudeEdit.Name = "MagnitudeEdit";
			this.MagnitudeEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.MagnitudeEdit.Properties.EditFormat.FormatString = "F3";
			this.MagnitudeEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.MagnitudeEdit.Properties.HideSelection = false;
			this.MagnitudeEdit.Size = new System.Drawing.Size(150, 20);
			this.MagnitudeEdit.TabIndex = 10;
			// 
			// MagnitudeLabel
			// 
			this.MagnitudeLabel.Location = new System.Drawing.Point(16, 33);
			this.MagnitudeLabel.Name = "MagnitudeLabel";
			this.MagnitudeLabel.Size = new System.Drawing.Size(63, 13);
			this.MagnitudeLabel.TabIndex = 6;
			this.MagnitudeLabel.Text = "labelControl1";
			// 
			// DirectionEdit
			// 
			this.DirectionEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.DirectionEdit.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
			this.DirectionEdit.EnterMoveNextControl = true;
			this.DirectionEdit.Location = new System.Drawing.Point(203, 56);
			this.DirectionEdit.Name = "DirectionEdit";
			this.DirectionEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.DirectionEdit.Properties.EditFormat.FormatString = "F3";
			this.DirectionEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.DirectionEdit.Properties.HideSelection = false;
			this.DirectionEdit.Size = new System.Drawing.Size(150, 20);
			this.DirectionEdit.TabIndex = 9;
			// 
			// DirectionLabel
			// 
			this.DirectionLabel.Location = new System.Drawing.Point(16, 59);
			this.DirectionLabel.Name = "DirectionLabel";
			this.DirectionLabel.Size = new System.Drawing.Size(63, 13);
			this.DirectionLabel.TabIndex = 8;
			this.DirectionLabel.Text = "labelControl2";
			// 
			// LineLoadControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.groupControl2);
			this.Controls.Add(this.groupControl1);
			this.Name = "LineLoadControl";
			this.Size = new System.Drawing.Size(368, 599);
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.groupControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ZEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.XEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			this.groupControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DistributionEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MagnitudeEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DirectionEdit.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
