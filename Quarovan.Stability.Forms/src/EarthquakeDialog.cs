/*
 * Edits an earthquake's horizontal, vertical and free-water factors in spin editors and shows its
 * degree-of-consolidation list in a grid. The constructor binds the editors and grid, then
 * subscribes to a shared data-loaded event. When a StabilityModel is loaded, the handler keeps
 * that model and selects its earthquake. Assigning SelectedObject rebuilds the consolidation list
 * from the model's consolidation matrix, pushes the earthquake into the bound editors, and then
 * refreshes the grid.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.Forms;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using DevExpress.XtraEditors;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    public class EarthquakeDialog : UserControl, IPropertyControl
    {
        public EarthquakeDialog()
        {
            InitializeComponent();
            
            // Runs after InitializeComponent, so the interface Name, which forwards to
            // Control.Name, replaces the designer's "EarthquakeDialog" with "Earthquake".
            Tag = "Earthquake";
            ((IPropertyControl) this).Name = "Earthquake";

            // These strings name Earthquake properties; a rename there is not caught when
            // compiling.
            this.BindTextAndValue(HorizontalEarthquakeFactorLabel, HorizontalEarthquakeFactorTextEdit, typeof (Earthquake),
                                  "HorQuakeFact");

            this.BindTextAndValue(VerticalEarthquakeFactorLabel, VerticalEarthquakeFactorTextEdit, typeof (Earthquake),
                                  "VerQuakeFact");
            this.BindTextAndValue(FreeWaterFactorLabel, FreeWaterFactorTextEdit, typeof (Earthquake), "FreeWaterFact");
            
            // The grid reads the list through the ConsolidationValues property, so it stays empty
            // until SelectedObject is first set.
            degreeOfConsolidationGroupBox.Bind<EarthquakeDialog>(earthquakeDegreeofConsolidation, 
                p => p.ConsolidationValues, 
                new[]{"Consolidated", "Value"});

            groupControl1.AdjustSizeToContents();
            this.RepairRightAnchoredControls();

            // Each instance subscribes once here, and this handler is the only place in this class
            // that sets stabilityModel.
            DataEventPublisher.OnLoaded += DataEventPublisher_OnLoaded;
        }

        void DataEventPublisher_OnLoaded(object sender, PublishEventArgs e)
        {
            // Loads from other senders are ignored, keeping the last stability model and
            // earthquake.
            if (sender is StabilityModel)
            {
                // Stored before SelectedObject is set, since the setter reads the consolidation
                // matrix from this model.
                stabilityModel = (StabilityModel)sender;
                SelectedObject = stabilityModel.Earthquake;
            }
        }
        
        /// <summary>
        /// Returns the list built by the latest SelectedObject assignment, or null before the first
        /// one.
        /// </summary>
        public List<ConsolidationValue> ConsolidationValues
        {
            get { return consolidationValues; }
        }

        #region IPropertyControl Members

        public object SelectedObject
        {
            // Returns the last assigned earthquake, or null until one is set.
            get { return earthquake; }
            set
            {
                // A value that is not an Earthquake throws InvalidCastException, while null passes
                // the cast.
                earthquake = (Earthquake) value;
                // Needs stabilityModel from an earlier load event; assigning before any
                // StabilityModel has loaded dereferences null and throws.
                consolidationValues = stabilityModel.ConsolidationMatrix.GetConsolidatedList(earthquake);
                this.Assign(earthquake);
                // Must follow the list refresh, because the grid is bound to ConsolidationValues
                // and reads it here.
                degreeOfConsolidationGroupBox.Assign(this);
            }
        }

        public bool IsVisible
        {
            // Always true, so this panel is shown for every selection.
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Designer components are released only on an explicit dispose, not from a finalizer, and
        /// the base call runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The top group docks at 195 px high, and the consolidation group fills the remaining 404
        /// px of the 599 px control.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.HorizontalEarthquakeFactorLabel = new DevExpress.XtraEditors.LabelControl();
            this.FreeWaterFactorLabel = new DevExpress.XtraEditors.LabelControl();
            this.VerticalEarthquakeFactorTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.HorizontalEarthquakeFactorTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.FreeWaterFactorTextEdit = new DevExpress.XtraEditors.SpinEdit();
            this.VerticalEarthquakeFactorLabel = new DevExpress.XtraEditors.LabelControl();
            this.degreeOfConsolidationGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.earthquakeDegreeofConsolidation = new Quarovan.Standard.Forms.DExpress.GridViewControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VerticalEarthquakeFactorTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalEarthquakeFactorTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FreeWaterFactorTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degreeOfConsolidationGroupBox)).BeginInit();
            this.degreeOfConsolidationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.HorizontalEarthquakeFactorLabel);
            this.groupControl1.Controls.Add(this.FreeWaterFactorLabel);
            this.groupControl1.Controls.Add(this.VerticalEarthquakeFactorTextEdit);
            this.groupControl1.Controls.Add(this.HorizontalEarthquakeFactorTextEdit);
            this.groupControl1.Controls.Add(this.FreeWaterFactorTextEdit);
            this.groupControl1.Controls.Add(this.VerticalEarthquakeFactorLabel);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(368, 195);
            this.groupControl1.TabIndex = 7;
            this.groupControl1.Text = "Earthquake";
            // 
            // HorizontalEarthquakeFactorLabel
            // 
            this.HorizontalEarthquakeFactorLabel.Location = new System.Drawing.Point(16, 33);
            this.HorizontalEarthquakeFactorLabel.Name = "HorizontalEarthquakeFactorLabel";
            this.HorizontalEarthquakeFactorLabel.Size = new System.Drawing.Size(63, 13);
            this.HorizontalEarthquakeFactorLabel.TabIndex = 6;
            this.HorizontalEarthquakeFactorLabel.Text = "labelControl1";
            // 
            // FreeWaterFactorLabel
            // 
            this.FreeWaterFactorLabel.Location = new System.Drawing.Point(16, 85);
            this.FreeWaterFactorLabel.Name = "FreeWaterFactorLabel";
            this.FreeWaterFactorLabel.Size = new System.Drawing.Size(63, 13);
            this.FreeWaterFactorLabel.TabIndex = 10;
            this.FreeWaterFactorLabel.Text = "labelControl3";
            // 
            // VerticalEarthquakeFactorTextEdit
            // 
            this.VerticalEarthquakeFactorTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.VerticalEarthquakeFactorTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.VerticalEarthquakeFactorTextEdit.EnterMoveNextControl = true;
            this.VerticalEarthquakeFactorTextEdit.Location = new System.Drawing.Point(203, 56);
            this.VerticalEarthquakeFactorTextEdit.Name = "VerticalEarthquakeFactorTextEdit";
            this.VerticalEarthquakeFactorTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.VerticalEarthquakeFactorTextEdit.Properties.EditFormat.FormatString = "F3";
            this.VerticalEarthquakeFactorTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.VerticalEarthquakeFactorTextEdit.Properties.HideSelection = false;
            this.VerticalEarthquakeFactorTextEdit.Size = new System.Drawing.Size(150, 20);
            this.VerticalEarthquakeFactorTextEdit.TabIndex = 9;
            // 
            // HorizontalEarthquakeFactorTextEdit
            // 
            this.HorizontalEarthquakeFactorTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HorizontalEarthquakeFactorTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.HorizontalEarthquakeFactorTextEdit.EnterMoveNextControl = true;
            this.HorizontalEarthquakeFactorTextEdit.Location = new System.Drawing.Point(203, 30);
            this.HorizontalEarthquakeFactorTextEdit.Name = "HorizontalEarthquakeFactorTextEdit";
            this.HorizontalEarthquakeFactorTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.HorizontalEarthquakeFactorTextEdit.Properties.EditFormat.FormatString = "F3";
            this.HorizontalEarthquakeFactorTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.HorizontalEarthquakeFactorTextEdit.Properties.HideSelection = false;
            this.HorizontalEarthquakeFactorTextEdit.Size = new System.Drawing.Size(150, 20);
            this.HorizontalEarthquakeFactorTextEdit.TabIndex = 7;
            // 
            // FreeWaterFactorTextEdit
            // 
            this.FreeWaterFactorTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FreeWaterFactorTextEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.FreeWaterFactorTextEdit.EnterMoveNextControl = true;
            this.FreeWaterFactorTextEdit.Location = new System.Drawing.Point(203, 82);
            this.FreeWaterFactorTextEdit.Name = "FreeWaterFactorTextEdit";
            this.FreeWaterFactorTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.FreeWaterFactorTextEdit.Properties.EditFormat.FormatString = "F3";
            this.FreeWaterFactorTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.FreeWaterFactorTextEdit.Properties.HideSelection = false;
            this.FreeWaterFactorTextEdit.Size = new System.Drawing.Size(150, 20);
            this.FreeWaterFactorTextEdit.TabIndex = 11;
            // 
            // VerticalEarthquakeFactorLabel
            // 
            this.VerticalEarthquakeFactorLabel.Location = new System.Drawing.Point(16, 59);
            this.VerticalEarthquakeFactorLabel.Name = "VerticalEarthquakeFactorLabel";
            this.VerticalEarthquakeFactorLabel.Size = new System.Drawing.Size(63, 13);
            this.VerticalEarthquakeFactorLabel.TabIndex = 8;
            this.VerticalEarthquakeFactorLabel.Text = "labelControl2";
            // 
            // degreeOfConsolidationGroupBox
            // 
            this.degreeOfConsolidationGroupBox.Controls.Add(this.earthquakeDegreeofConsolidation);
            this.degreeOfConsolidationGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.degreeOfConsolidationGroupBox.Location = new System.Drawing.Point(0, 195);
            this.degreeOfConsolidationGroupBox.Name = "degreeOfConsolidationGroupBox";
            this.degreeOfConsolidationGroupBox.Size = new System.Drawing.Size(368, 404);
            this.degreeOfConsolidationGroupBox.TabIndex = 8;
            this.degreeOfConsolidationGroupBox.Text = "Degree of consolidation";
            // 
            // earthquakeDegreeofConsolidation
            // 
            this.earthquakeDegreeofConsolidation.AdjustHeightToFit = false;
            this.earthquakeDegreeofConsolidation.AllowAddDeleteOnly = false;
            this.earthquakeDegreeofConsolidation.AllowInserts = true;
            this.earthquakeDegreeofConsolidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.earthquakeDegreeofConsolidation.HideUnusedColumns = false;
            this.earthquakeDegreeofConsolidation.Location = new System.Drawing.Point(2, 21);
            this.earthquakeDegreeofConsolidation.Name = "earthquakeDegreeofConsolidation";
            this.earthquakeDegreeofConsolidation.SendSelectionChanged = false;
            this.earthquakeDegreeofConsolidation.ShowToolbar = false;
            this.earthquakeDegreeofConsolidation.Size = new System.Drawing.Size(364, 381);
            this.earthquakeDegreeofConsolidation.TabIndex = 0;
            // 
            // EarthquakeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.degreeOfConsolidationGroupBox);
            this.Controls.Add(this.groupControl1);
            this.Name = "EarthquakeDialog";
            this.Size = new System.Drawing.Size(368, 599);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VerticalEarthquakeFactorTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalEarthquakeFactorTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FreeWaterFactorTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degreeOfConsolidationGroupBox)).EndInit();
            this.degreeOfConsolidationGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Replaced on every SelectedObject assignment rather than edited in place.
        /// </summary>
        private List<ConsolidationValue> consolidationValues;
        private System.ComponentModel.IContainer components;
        private GroupControl degreeOfConsolidationGroupBox;
        private GroupControl groupControl1;
        private Earthquake earthquake;
        private LabelControl HorizontalEarthquakeFactorLabel;
        private LabelControl FreeWaterFactorLabel;
        private SpinEdit VerticalEarthquakeFactorTextEdit;
        private SpinEdit HorizontalEarthquakeFactorTextEdit;
        private SpinEdit FreeWaterFactorTextEdit;
        private LabelControl VerticalEarthquakeFactorLabel;
        /// <summary>
        /// Keeps the most recently loaded model until another StabilityModel load replaces it.
        /// </summary>
        private StabilityModel stabilityModel;
        private GridViewControl earthquakeDegreeofConsolidation;

        #endregion

        /// <summary>
        /// Forwards to Control.Name, so both names stay the same value.
        /// </summary>
        string IPropertyControl.Name
        {
            get { return Name; }
            set { Name = value; }
        }
    }
}
