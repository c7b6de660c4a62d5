/*
 * Edits one UniformLoad in a WinForms panel. The constructor binds label and editor pairs to the
 * load's XStart, XEnd, LoadType, Magnitude and DistributionAngle, and binds a grid to
 * ConsolidationValues. A handler on DataEventPublisher.OnLoaded remembers the latest
 * StabilityModel. Setting SelectedObject assigns the load to the bound editors and, once a model
 * is known, rebuilds the consolidation list from that model and pushes it into the grid. A load
 * event must therefore arrive before the grid fills, and IsVisible reports whether one has.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.Forms;
using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    public class UniformLoadControl : UserControl, IPropertyControl
    {
        /// <summary>
        /// Holds the list the grid shows; it stays null until SelectedObject is set after a model
        /// has loaded, and each selection replaces it with a new list rather than editing it.
        /// </summary>
        private List<ConsolidationValue> consolidationValues;
        /// <summary>
        /// Set only by the OnLoaded handler; null means no model has been seen yet.
        /// </summary>
        private StabilityModel stabilityModel;
        private UniformLoad uniformLoad;
        private IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl XStartLabel;
        private DevExpress.XtraEditors.SpinEdit XEndEdit;
        private DevExpress.XtraEditors.SpinEdit XStartEdit;
        private DevExpress.XtraEditors.LabelControl XEndLabel;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl LoadTypeLabel;
        private DevExpress.XtraEditors.SpinEdit DistributionAngleEdit;
        private DevExpress.XtraEditors.LabelControl DistributionAngleLabel;
        private DevExpress.XtraEditors.ComboBoxEdit LoadTypeEdit;
        private DevExpress.XtraEditors.GroupControl degreeOfConsolidationGroupBox;
        private GridViewControl consolidationGrid;
        private DevExpress.XtraEditors.SpinEdit magnitudeEdit;
        private DevExpress.XtraEditors.LabelControl magnitudeLabel;

        public UniformLoadControl()
        {
            InitializeComponent();
            // Replaces the name that InitializeComponent assigns; the explicit
            // IPropertyControl.Name returns this same value.
            Name = "Uniform Load";

            this.BindTextValueAndUnit<UniformLoad>(XStartLabel, XStartEdit, x => x.XStart);
            this.BindTextValueAndUnit<UniformLoad>(XEndLabel, XEndEdit, x => x.XEnd);

            this.BindTextAndValue<UniformLoad>(LoadTypeLabel, LoadTypeEdit, x => x.LoadType);
            this.BindTextAndValue<UniformLoad>(magnitudeLabel, magnitudeEdit, x => x.Magnitude);
            this.BindTextValueAndUnit<UniformLoad>(DistributionAngleLabel, DistributionAngleEdit, x => x.DistributionAngle);

            // The lambda binds by property name, so ConsolidationValues must stay public. Only
            // these two columns are shown.
            degreeOfConsolidationGroupBox.Bind <UniformLoadControl>(consolidationGrid, p => p.ConsolidationValues,
                                                                               new[]
                                                                                   {
                                                                                       "Consolidated",
                                                                                       "Value"
                                                                                   });
            this.RepairRightAnchoredControls();

            // Only loads published after construction reach this handler, so a model loaded
            // earlier leaves stabilityModel null until the next load.
            DataEventPublisher.OnLoaded += DataEventPublisherOnLoaded;
        }

        private void DataEventPublisherOnLoaded(object sender, PublishEventArgs e)
        {
            // Senders that are not a StabilityModel are ignored and the last loaded model stays in
            // use.
            var model = sender as StabilityModel;
            if (model != null)
            {
                stabilityModel = model;
            }
        }

        public List<ConsolidationValue> ConsolidationValues
        {
            // Returns the field itself rather than a copy, so the grid works on the list built in
            // SelectedObject.
            get { return consolidationValues; }
        }

        public object SelectedObject
        {
            get { return uniformLoad; }
            set
            {
                // Any object that is not a UniformLoad throws InvalidCastException here; null
                // passes the cast.
                uniformLoad = (UniformLoad) value;
                // Pushes the load into the editors bound in the constructor; this runs even when
                // no model is known, so the location and load fields fill without the grid.
                this.Assign(uniformLoad);

                // Until a model has been loaded the grid keeps its previous list, or none, and
                // IsVisible stays false.
                if (stabilityModel == null) return;
                // The list is rebuilt from the model on every selection, so it reflects the
                // model's consolidation load and is shared by all loads, not owned by this one.
                consolidationValues = stabilityModel.ConsolidationMatrix.GetConsolidatedList(stabilityModel.ConsolidationLoad);
                // This must come after the list is rebuilt, otherwise the grid shows the old list.
                degreeOfConsolidationGroupBox.Assign(this);
            }
        }

        /// <summary>
        /// Becomes true only after a StabilityModel has been loaded.
        /// </summary>
        public bool IsVisible
        {
            get { return (stabilityModel != null); }
        }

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
        /// The three groups are added in reverse order because WinForms docks the last-added
        /// control first: Location docks at the top, Load docks below it at y 116, and the
        /// consolidation group fills the remaining height.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.XStartLabel = new DevExpress.XtraEditors.LabelControl();
            this.XEndEdit = new DevExpress.XtraEditors.SpinEdit();
            this.XStartEdit = new DevExpress.XtraEditors.SpinEdit();
            this.XEndLabel = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.LoadTypeEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.LoadTypeLabel = new DevExpress.XtraEditors.LabelControl();
            this.DistributionAngleEdit = new DevExpress.XtraEditors.SpinEdit();
            this.DistributionAngleLabel = new DevExpress.XtraEditors.LabelControl();
            this.degreeOfConsolidationGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.consolidationGrid = new Quarovan.Standard.Forms.DExpress.GridViewControl();
            this.magnitudeEdit = new DevExpress.XtraEditors.SpinEdit();
            this.magnitudeLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.XEndEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.XStartEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoadTypeEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DistributionAngleEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degreeOfConsolidationGroupBox)).BeginInit();
            this.degreeOfConsolidationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.magnitudeEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.XStartLabel);
            this.groupControl1.Controls.Add(this.XEndEdit);
            this.groupControl1.Controls.Add(this.XStartEdit);
            this.groupControl1.Controls.Add(this.XEndLabel);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(491, 116);
            this.groupControl1.TabIndex = 7;
            this.groupControl1.Text = "Location";
            // 
            // XStartLabel
            // 
            this.XStartLabel.Location = new System.Drawing.Point(21, 41);
            this.XStartLabel.Margin = new System.Windows.Forms.Padding(4);
            this.XStartLabel.Name = "XStartLabel";
            this.XStartLabel.Size = new System.Drawing.Size(75, 16);
            this.XStartLabel.TabIndex = 6;
            this.XStartLabel.Text = "labelControl1";
            // 
            // XEndEdit
            // 
            this.XEndEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.XEndEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.XEndEdit.EnterMoveNextControl = true;
            this.XEndEdit.Location = new System.Drawing.Point(271, 69);
            this.XEndEdit.Margin = new System.Windows.Forms.Padding(4);
            this.XEndEdit.Name = "XEndEdit";
            this.XEndEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XEndEdit.Properties.EditFormat.FormatString = "F3";
            this.XEndEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XEndEdit.Properties.HideSelection = false;
            this.XEndEdit.Size = new System.Drawing.Size(200, 22);
            this.XEndEdit.TabIndex = 9;
            // 
            // XStartEdit
            // 
            this.XStartEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.XStartEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.XStartEdit.EnterMoveNextControl = true;
            this.XStartEdit.Location = new System.Drawing.Point(271, 37);
            this.XStartEdit.Margin = new System.Windows.Forms.Padding(4);
            this.XStartEdit.Name = "XStartEdit";
            this.XStartEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XStartEdit.Properties.EditFormat.FormatString = "F3";
            this.XStartEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.XStartEdit.Properties.HideSelection = false;
            this.XStartEdit.Size = new System.Drawing.Size(200, 22);
            this.XStartEdit.TabIndex = 7;
            // 
            // XEndLabel
            // 
            this.XEndLabel.Location = new System.Drawing.Point(21, 73);
            this.XEndLabel.Margin = new System.Windows.Forms.Padding(4);
            this.XEndLabel.Name = "XEndLabel";
            this.XEndLabel.Size = new System.Drawing.Size(75, 16);
            this.XEndLabel.TabIndex = 8;
            this.XEndLabel.Text = "labelControl2";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.magnitudeEdit);
            this.groupControl2.Controls.Add(this.magnitudeLabel);
            this.groupControl2.Controls.Add(this.LoadTypeEdit);
            this.groupControl2.Controls.Add(this.LoadTypeLabel);
            this.groupControl2.Controls.Add(this.DistributionAngleEdit);
            this.groupControl2.Controls.Add(this.DistributionAngleLabel);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl2.Location = new System.Drawing.Point(0, 116);
            this.groupControl2.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(491, 159);
            this.groupControl2.TabIndex = 8;
            this.groupControl2.Text = "Load";
            // 
            // LoadTypeEdit
            // 
            this.LoadTypeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LoadTypeEdit.Location = new System.Drawing.Point(271, 37);
            this.LoadTypeEdit.Margin = new System.Windows.Forms.Padding(4);
            this.LoadTypeEdit.Name = "LoadTypeEdit";
            this.LoadTypeEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.LoadTypeEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.LoadTypeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.LoadTypeEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.LoadTypeEdit.Size = new System.Drawing.Size(200, 22);
            this.LoadTypeEdit.TabIndex = 100;
            // 
            // LoadTypeLabel
            // 
            this.LoadTypeLabel.Location = new System.Drawing.Point(21, 41);
            this.LoadTypeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.LoadTypeLabel.Name = "LoadTypeLabel";
            this.LoadTypeLabel.Size = new System.Drawing.Size(75, 16);
            this.LoadTypeLabel.TabIndex = 6;
            this.LoadTypeLabel.Text = "labelControl1";
            // 
            // DistributionAngleEdit
            // 
            this.DistributionAngleEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DistributionAngleEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.DistributionAngleEdit.EnterMoveNextControl = true;
            this.DistributionAngleEdit.Location = new System.Drawing.Point(271, 69);
            this.DistributionAngleEdit.Margin = new System.Windows.Forms.Padding(4);
            this.DistributionAngleEdit.Name = "DistributionAngleEdit";
            this.DistributionAngleEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.DistributionAngleEdit.Properties.EditFormat.FormatString = "F3";
            this.DistributionAngleEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.DistributionAngleEdit.Properties.HideSelection = false;
            this.DistributionAngleEdit.Size = new System.Drawing.Size(200, 22);
            this.DistributionAngleEdit.TabIndex = 9;
            // 
            // DistributionAngleLabel
            // 
            this.DistributionAngleLabel.Location = new System.Drawing.Point(21, 73);
            this.DistributionAngleLabel.Margin = new System.Windows.Forms.Padding(4);
            this.DistributionAngleLabel.Name = "DistributionAngleLabel";
            this.DistributionAngleLabel.Size = new System.Drawing.Size(75, 16);
            this.DistributionAngleLabel.TabIndex = 8;
            this.DistributionAngleLabel.Text = "labelControl2";
            // 
            // degreeOfConsolidationGroupBox
            // 
            this.degreeOfConsolidationGroupBox.Controls.Add(this.consolidationGrid);
            this.degreeOfConsolidationGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.degreeOfConsolidationGroupBox.Location = new System.Drawing.Point(0, 275);
            this.degreeOfConsolidationGroupBox.Margin = new System.Windows.Forms.Padding(4);
            this.degreeOfConsolidationGroupBox.Name = "degreeOfConsolidationGroupBox";
            this.degreeOfConsolidationGroupBox.Size = new System.Drawing.Size(491, 462);
            this.degreeOfConsolidationGroupBox.TabIndex = 9;
            this.degreeOfConsolidationGroupBox.Text = "Degree of consolidation (for all loads)";
            // 
            // consolidationGrid
            // 
            this.consolidationGrid.AdjustHeightToFit = false;
            this.consolidationGrid.AllowAddDeleteOnly = false;
            this.consolidationGrid.AllowInserts = true;
            this.consolidationGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.consolidationGrid.HideUnusedColumns = false;
            this.consolidationGrid.Location = new System.Drawing.Point(2, 24);
            this.consolidationGrid.Name = "consolidationGrid";
            this.consolidationGrid.SendSelectionChanged = false;
            this.consolidationGrid.ShowToolbar = false;
            this.consolidationGrid.Size = new System.Drawing.Size(487, 436);
            this.consolidationGrid.TabIndex = 0;
            // 
            // magnitudeEdit
            // 
            this.magnitudeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.magnitudeEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.magnitudeEdit.EnterMoveNextControl = true;
            this.magnitudeEdit.Location = new System.Drawing.Point(271, 99);
            this.magnitudeEdit.Margin = new System.Windows.Forms.Padding(4);
            this.magnitudeEdit.Name = "magnitudeEdit";
            this.magnitudeEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.magnitudeEdit.Properties.EditFormat.FormatString = "F3";
            this.magnitudeEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.magnitudeEdit.Properties.HideSelection = false;
            this.magnitudeEdit.Size = new System.Drawing.Size(200, 22);
            this.magnitudeEdit.TabIndex = 102;
            // 
            // magnitudeLabel
            // 
            this.magnitudeLabel.Location = new System.Drawing.Point(21, 103);
            this.magnitudeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.magnitudeLabel.Name = "magnitudeLabel";
            this.magnitudeLabel.Size = new System.Drawing.Size(75, 16);
            this.magnitudeLabel.TabIndex = 101;
            this.magnitudeLabel.Text = "labelControl2";
            // 
            // UniformLoadControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.degreeOfConsolidationGroupBox);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "UniformLoadControl";
            this.Size = new System.Drawing.Size(491, 737);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.XEndEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.XStartEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoadTypeEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DistributionAngleEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degreeOfConsolidationGroupBox)).EndInit();
            this.degreeOfConsolidationGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.magnitudeEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region IPropertyControl Members

        /// <summary>
        /// Explicit implementation that forwards to Control.Name, so both names always agree.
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

        #endregion
    }
}
