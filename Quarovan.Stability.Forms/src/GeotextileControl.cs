/*
 * Shows a Geotextile's start and end X and Z coordinates, effective tensile strength and reduction
 * area in DevExpress spin edits, laid out in two groups. The constructor first builds the controls
 * and then binds each label and spin edit pair to a Geotextile property named by a string. Setting
 * SelectedObject stores the object and passes it to BindSupport.Assign, which works with those
 * bindings. IsVisible is always true.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Quarovan.Standard;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.Standard.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quarovan.Geotechnics;
using Quarovan.WTIStability;


namespace Quarovan.Stability.Forms
{
    public class GeotextileControl : UserControl, IPropertyControl
    {
        /// <summary>
        /// Holds the object being shown. It stays null until SelectedObject is set and changes only
        /// through that setter.
        /// </summary>
        private Geotextile geotextile;

        private IContainer components;
        private GroupControl groupControl1;
        private LabelControl XStartLabel;
        private SpinEdit XEndEdit;
        private SpinEdit XStartEdit;
        private LabelControl XEndLabel;
        private GroupControl groupControl2;
        private LabelControl MagnitudeLabel;
        private SpinEdit DirectionEdit;
        private LabelControl DirectionLabel;
        private SpinEdit MagnitudeEdit;
        private SpinEdit ZStartEdit;
        private LabelControl ZStartLabel;
        private SpinEdit ZEndEdit;
        private LabelControl ZEndLabel;

        public GeotextileControl()
        {
            InitializeComponent();
            // This runs after InitializeComponent has set Name to "GeotextileControl", so this
            // value is the one that stays.
            Name = "Geo Textile";
            // These calls must come after InitializeComponent, because the label and edit fields
            // are only created there.
            BindSupport.BindTextValueAndUnit(this, XStartLabel, XStartEdit, typeof(Geotextile), "StartX");
            BindSupport.BindTextValueAndUnit(this, XEndLabel, XEndEdit, typeof(Geotextile), "EndX");
            BindSupport.BindTextValueAndUnit(this, ZStartLabel, ZStartEdit, typeof(Geotextile), "StartZ");
            BindSupport.BindTextValueAndUnit(this, ZEndLabel, ZEndEdit, typeof(Geotextile), "EndZ");
            // The Magnitude and Direction controls hold EffectiveTensileStrength and
            // ReductionArea, whatever their names say.
            BindSupport.BindTextValueAndUnit(this, MagnitudeLabel, MagnitudeEdit, typeof(Geotextile), "EffectiveTensileStrength");
            BindSupport.BindTextValueAndUnit(this, DirectionLabel, DirectionEdit, typeof(Geotextile), "ReductionArea");
            // This runs last, after every control exists and every binding is made.
            FormsSupport.RepairRightAnchoredControls(this);
        }

        public object SelectedObject
        {
            get
            {
                return geotextile;
            }
            set
            {
                // A value that is not a Geotextile throws InvalidCastException here; null is
                // accepted and stored.
                geotextile = (Geotextile)value;
                // Assign receives the stored field, so a null value is passed on as well.
                BindSupport.Assign(this, geotextile);
            }
        }

        public bool IsVisible
        {
            get
            {
                // The control never reports itself as hidden.
                return true;
            }
        }

        /// <summary>
        /// This forwards to Control.Name, so a name set through the interface also renames the
        /// control.
        /// </summary>
        string IPropertyControl.Name
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose (disposing true). The base
            // class is disposed in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All six spin edits are configured here, so the anchoring, size and formats stay the same
        /// for each. Only the name, position and tab index differ.
        /// </summary>
        private static void SetupSpinEdit(SpinEdit edit, string name, Point location, int tabIndex)
        {
            // Anchoring left and right makes the edit stretch when its docked group widens with
            // the control.
            edit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // Every edit starts at decimal zero with scale zero.
            edit.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            // Pressing Enter moves focus to the next control in TabIndex order.
            edit.EnterMoveNextControl = true;
            edit.Location = location;
            edit.Name = name;
            // No display format string is set here, so only edit mode is forced to three decimals.
            edit.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            // While editing, the value shows three decimals, e.g. 1.5 becomes "1.500".
            edit.Properties.EditFormat.FormatString = "F3";
            edit.Properties.EditFormat.FormatType = FormatType.Numeric;
            // The selected text stays highlighted after focus leaves the edit.
            edit.Properties.HideSelection = false;
            edit.Size = new Size(150, 20);
            edit.TabIndex = tabIndex;
        }

        /// <summary>
        /// Labels sit at x=16 and edits at x=203. Each label is 3 pixels lower than its edit (for
        /// example 33 against 30) so their text lines up.
        /// </summary>
        private static void SetupLabel(LabelControl label, string name, Point location, int tabIndex, string text)
        {
            label.Location = location;
            label.Name = name;
            label.Size = new Size(63, 13);
            label.TabIndex = tabIndex;
            label.Text = text;
        }

        /// <summary>
        /// With Dock.Top, groupControl1 is added last and so docks first, above groupControl2.
        /// Layout stays suspended until every child is set, so it runs once.
        /// </summary>
        private void InitializeComponent()
        {
            groupControl1 = new GroupControl();
            ZStartEdit = new SpinEdit();
            ZStartLabel = new LabelControl();
            ZEndEdit = new SpinEdit();
            ZEndLabel = new LabelControl();
            XStartLabel = new LabelControl();
            XEndEdit = new SpinEdit();
            XStartEdit = new SpinEdit();
            XEndLabel = new LabelControl();
            groupControl2 = new GroupControl();
            MagnitudeEdit = new SpinEdit();
            MagnitudeLabel = new LabelControl();
            DirectionEdit = new SpinEdit();
            DirectionLabel = new LabelControl();
            ((ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((ISupportInitialize)ZStartEdit.Properties).BeginInit();
            ((ISupportInitialize)ZEndEdit.Properties).BeginInit();
            ((ISupportInitialize)XEndEdit.Properties).BeginInit();
            ((ISupportInitialize)XStartEdit.Properties).BeginInit();
            ((ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((ISupportInitialize)MagnitudeEdit.Properties).BeginInit();
            ((ISupportInitialize)DirectionEdit.Properties).BeginInit();
            SuspendLayout();

            // groupControl1
            groupControl1.Controls.Add(ZStartEdit);
            groupControl1.Controls.Add(ZStartLabel);
            groupControl1.Controls.Add(ZEndEdit);
            groupControl1.Controls.Add(ZEndLabel);
            groupControl1.Controls.Add(XStartLabel);
            groupControl1.Controls.Add(XEndEdit);
            groupControl1.Controls.Add(XStartEdit);
            groupControl1.Controls.Add(XEndLabel);
            groupControl1.Dock = DockStyle.Top;
            groupControl1.Location = new Point(0, 0);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new Size(368, 140);
            groupControl1.TabIndex = 7;
            groupControl1.Text = "Location";

            SetupSpinEdit(ZStartEdit, "ZStartEdit", new Point(203, 82), 14);
            SetupLabel(ZStartLabel, "ZStartLabel", new Point(16, 85), 11, "labelControl1");
            SetupSpinEdit(ZEndEdit, "ZEndEdit", new Point(203, 108), 13);
            SetupLabel(ZEndLabel, "ZEndLabel", new Point(16, 111), 12, "labelControl2");
            SetupLabel(XStartLabel, "XStartLabel", new Point(16, 33), 6, "labelControl1");
            SetupSpinEdit(XEndEdit, "XEndEdit", new Point(203, 56), 9);
            SetupSpinEdit(XStartEdit, "XStartEdit", new Point(203, 30), 7);
            SetupLabel(XEndLabel, "XEndLabel", new Point(16, 59), 8, "labelControl2");

            // groupControl2
            groupControl2.Controls.Add(MagnitudeEdit);
            groupControl2.Controls.Add(MagnitudeLabel);
            groupControl2.Controls.Add(DirectionEdit);
            groupControl2.Controls.Add(DirectionLabel);
            groupControl2.Dock = DockStyle.Top;
            groupControl2.Location = new Point(0, 140);
            groupControl2.Name = "groupControl2";
            groupControl2.Size = new Size(368, 94);
            groupControl2.TabIndex = 8;
            groupControl2.Text = "Geo Textile";

            SetupSpinEdit(MagnitudeEdit, "MagnitudeEdit", new Point(203, 30), 10);
            SetupLabel(MagnitudeLabel, "MagnitudeLabel", new Point(16, 33), 6, "labelControl1");
            SetupSpinEdit(DirectionEdit, "DirectionEdit", new Point(203, 56), 9);
            SetupLabel(DirectionLabel, "DirectionLabel", new Point(16, 59), 8, "labelControl2");

            // GeotextileControl
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupControl2);
            Controls.Add(groupControl1);
            Name = "GeotextileControl";
            Size = new Size(368, 599);
            ((ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            ((ISupportInitialize)ZStartEdit.Properties).EndInit();
            ((ISupportInitialize)ZEndEdit.Properties).EndInit();
            ((ISupportInitialize)XEndEdit.Properties).EndInit();
            ((ISupportInitialize)XStartEdit.Properties).EndInit();
            ((ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            groupControl2.PerformLayout();
            ((ISupportInitialize)MagnitudeEdit.Properties).EndInit();
            ((ISupportInitialize)DirectionEdit.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
