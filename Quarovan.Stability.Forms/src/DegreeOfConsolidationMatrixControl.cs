/*
 * Shows a degree-of-consolidation matrix as an editable grid. Each row is an item of the matrix's
 * Consolidated list, the first column shows that item's Name, and each further column is one entry
 * of Consolidators, or only the entry chosen by propertyIndex. SetDataSource stores the matrix and
 * builds the columns. The grid does not store cell values: the unbound-column event reads and
 * writes them through GetConsolidation and SetConsolidation on the matrix. Edits are wrapped in an
 * undo action and announced on DataEventPublisher, and the publisher handlers rebuild or clear the
 * columns when the matrix or its lists change.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Geotechnics;
using Quarovan.Geotechnics.Forms;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    public class DegreeOfConsolidationMatrixControl : UserControl
    {
        /// <summary>
        /// Whether the under/over pressure check box and its panel are shown; only SetDataSource
        /// sets it.
        /// </summary>
        private bool checkEditVisible = false;
        private DegreeofConsolidationMatrix degreeofConsolidationMatrix;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit;
        /// <summary>
        /// -1 means one column per consolidator; any other value picks the single Consolidators
        /// entry to show and must lie inside that list's range.
        /// </summary>
        private int propertyIndex = -1;
        private Dictionary<Component, bool> controlStateDictionary = new Dictionary<Component, bool>();
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.CheckEdit UseUnderOverPressureCheckEdit;
        private DevExpress.XtraEditors.PanelControl CheckPanelControl;
        private DevExpress.XtraEditors.PanelControl DocPanelControl;
        /// <summary>
        /// Despite its name this is a grid control; its first view, gridView1, holds all the
        /// columns built in UpdateTreeList.
        /// </summary>
        private DevExpress.XtraGrid.GridControl DegreeofConsolidationTreeList;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;

        public DegreeOfConsolidationMatrixControl()
        {
            InitializeComponent();

            InitializeTreeList();
            // OnChanged and OnDataListModified are subscribed on Load, while OnAfterChange is
            // subscribed here; Dispose removes all three.
            this.Load += new EventHandler(OnLoadDegreeOfConsolidationMatrixTemplate);
            DataEventPublisher.OnAfterChange += new EventHandler<PublishEventArgs>(OnPublisherChanged);
        }

        #region Data Source
        /// <summary>
        /// Call this before the user edits, because the check box handler and the unbound-data
        /// handler both read the stored matrix. Setting Checked here raises CheckedChanged, which
        /// writes the same value back into the matrix.
        /// </summary>
        public void SetDataSource(DegreeofConsolidationMatrix degreeOfConsolidationMatrix, bool visibleUseUnderOverPressureCheckEdit, int propertyIndex)
        {
            this.degreeofConsolidationMatrix = degreeOfConsolidationMatrix;
            this.checkEditVisible = visibleUseUnderOverPressureCheckEdit;
            this.propertyIndex = propertyIndex;

            if (checkEditVisible)
            {
                UseUnderOverPressureCheckEdit.Visible = true;
                UseUnderOverPressureCheckEdit.Checked = degreeofConsolidationMatrix.UseUnderOverPressureabovephreaticLine;
                CheckPanelControl.Visible = true;
            }
            else
            {
                UseUnderOverPressureCheckEdit.Visible = false;
                CheckPanelControl.Visible = false;
            }

            // Columns are built before the grid is bound to Consolidated, so an empty list leaves
            // the grid with no columns at all.
            if (degreeofConsolidationMatrix.Consolidated.Count > 0)
            {
                UpdateTreeList();
            }
            else
            {
                ClearTreeListNodes();
            }

            DegreeofConsolidationTreeList.DataSource = degreeOfConsolidationMatrix.Consolidated;
        }

        void OnPublisherChanged(object sender, PublishEventArgs e)
        {
            if (degreeofConsolidationMatrix != null)
            {
                // A rebuild is triggered by the matrix itself, by any member of either list, or by
                // any ConsolidationValue. A cell edit publishes the matrix, so every edit also
                // rebuilds the columns here.
                if (sender == degreeofConsolidationMatrix || degreeofConsolidationMatrix.Consolidated.Contains(sender)|| degreeofConsolidationMatrix.Consolidators.Contains(sender) || sender is ConsolidationValue)
                {
                    if (degreeofConsolidationMatrix.Consolidated.Count == 0)
                    {
                        ClearTreeListNodes();
                        return;
                    }
                    UpdateTreeList();
                }
            }
        }

        private void DataEventPublisher_OnDataListModified(object sender, PublishEventArgs e)
        {
            if (degreeofConsolidationMatrix != null)
            {
                // Unlike OnPublisherChanged, this matches the two lists themselves, so adding or
                // removing an item rebuilds the columns.
                if ( sender == degreeofConsolidationMatrix.Consolidated || sender == degreeofConsolidationMatrix.Consolidators)
                {
                    if (degreeofConsolidationMatrix.Consolidated.Count == 0)
                    {
                        ClearTreeListNodes();
                        return;
                    }
                    UpdateTreeList();
                }

            }

        }
        #endregion

        #region TreeList
        private void InitializeTreeList()
        {
            textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();

            UseUnderOverPressureCheckEdit.CheckedChanged += new EventHandler(OnCheckedChangedUnderOverPressurePhreaticCheck);
            // OnKeyPressTextEdit lets through only digits, control keys, one decimal point and a
            // leading minus.
            textEdit.KeyPress += OnKeyPressTextEdit;

            // Cell values for the consolidator columns come from this handler, not from fields of
            // the data source.
            gridView1.CustomUnboundColumnData += GeoGridView_CustomUnboundColumnData;
        }

        private void UpdateTreeList()
        {
            int numberOfRows = 0;
            int numberOfConsolidated = degreeofConsolidationMatrix.Consolidated.Count;

            numberOfRows = degreeofConsolidationMatrix.Consolidators.Count;

            // Clearing first matters because the new columns are reached by index: the Name column
            // must end up at 0 and consolidator i at i + 1.
            ClearTreeListNodes();

            if (numberOfConsolidated != 0)
            {

                ((DevExpress.XtraGrid.Views.Grid.GridView)DegreeofConsolidationTreeList.Views[0]).Columns.Add();
                GridColumn gridColumnName = ((DevExpress.XtraGrid.Views.Grid.GridView)DegreeofConsolidationTreeList.Views[0]).Columns[0];
                gridColumnName.Name = "Name";
                // This column is bound to the Name field of each Consolidated item, so unlike the
                // other columns it needs no unbound data.
                gridColumnName.FieldName = "Name";
                gridColumnName.Caption = "Soil surface";
                gridColumnName.Visible = true;
                gridColumnName.OptionsColumn.AllowEdit = false;
                gridColumnName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                gridColumnName.OptionsColumn.ReadOnly = true;
                gridColumnName.AppearanceCell.BackColor = SystemColors.Control;

                // Example: with three consolidators and propertyIndex -1, the grid gets Name,
                // Consolidator0, Consolidator1 and Consolidator2; with propertyIndex 2 it gets
                // only Name and Consolidator2.
                if (propertyIndex == -1)
                {
                    for (int i = 0; i < numberOfRows; i++)
                    {

                        ((DevExpress.XtraGrid.Views.Grid.GridView)DegreeofConsolidationTreeList.Views[0]).Columns.Add();
                        GridColumn gridColumn = ((DevExpress.XtraGrid.Views.Grid.GridView)DegreeofConsolidationTreeList.Views[0]).Columns[i + 1];
                        // The Tag holds the consolidator object itself;
                        // GeoGridView_CustomUnboundColumnData passes it to the matrix to find the
                        // cell value.
                        gridColumn.Tag = degreeofConsolidationMatrix.Consolidators[i];
                        gridColumn.Name = "Consolidator" + i.ToString();
                        gridColumn.FieldName = "Consolidator" + i.ToString();
                        // With a decimal unbound type, the grid gets and hands back values through
                        // CustomUnboundColumnData instead of reading the field name from the rows.
                        gridColumn.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
                        gridColumn.Caption = degreeofConsolidationMatrix.Consolidators[i].ToString();
                        gridColumn.Visible = true;
                        gridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                        gridColumn.OptionsColumn.AllowMove = false;
                        gridColumn.Tag = degreeofConsolidationMatrix.Consolidators[i];
                    }
                }
                else
                {
                    ((DevExpress.XtraGrid.Views.Grid.GridView)DegreeofConsolidationTreeList.Views[0]).Columns.Add();
                    GridColumn gridColumn = ((DevExpress.XtraGrid.Views.Grid.GridView)DegreeofConsolidationTreeList.Views[0]).Columns[1];
                    gridColumn.Tag = degreeofConsolidationMatrix.Consolidators[propertyIndex];
                    gridColumn.Name = "Consolidator" + propertyIndex.ToString();
                    gridColumn.FieldName = "Consolidator" + propertyIndex.ToString();
                    gridColumn.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
                    gridColumn.Caption = degreeofConsolidationMatrix.Consolidators[propertyIndex].ToString();
                    gridColumn.Visible = true;
                    gridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                    gridColumn.OptionsColumn.AllowMove = false;
                    gridColumn.Tag = degreeofConsolidationMatrix.Consolidators[propertyIndex];
                }

            }

            ((DevExpress.XtraGrid.Views.Grid.GridView)DegreeofConsolidationTreeList.Views[0]).BestFitColumns();
     
        }
        #endregion

        /// <summary>
        /// Each cell is found from its row's Consolidated item and its column's Tag consolidator.
        /// Rows past the end of Consolidated are ignored on both read and write.
        /// </summary>
        private void GeoGridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                if (e.ListSourceRowIndex < degreeofConsolidationMatrix.Consolidated.Count)
                {
                    var degreeOfConsolidationData = degreeofConsolidationMatrix.Consolidated[e.ListSourceRowIndex];
                    var soilLayerData = e.Column.Tag;
                    e.Value = degreeofConsolidationMatrix.GetConsolidation(soilLayerData, degreeOfConsolidationData);
                }
            }
            else if (e.IsSetData)
            {
                if (e.ListSourceRowIndex < degreeofConsolidationMatrix.Consolidated.Count)
                {
                    // BeginAction and EndAction bracket the write and the change notice as one
                    // undo action.
                    UndoRedoManager.Instance.BeginAction();

                    var degreeOfConsolidationData = degreeofConsolidationMatrix.Consolidated[e.ListSourceRowIndex];
                    var soilLayerData = e.Column.Tag;
                    // The grid's value is converted to double before it reaches the matrix.
                    degreeofConsolidationMatrix.SetConsolidation(soilLayerData, degreeOfConsolidationData, Convert.ToDouble(e.Value));

                    // Publishing the matrix reaches OnPublisherChanged on this control, which
                    // rebuilds the columns.
                    DataEventPublisher.Changed(degreeofConsolidationMatrix);

                    UndoRedoManager.Instance.EndAction();
                }
            }
        }

        private void ClearTreeListNodes()
        {
            ((DevExpress.XtraGrid.Views.Grid.GridView)DegreeofConsolidationTreeList.Views[0]).Columns.Clear();
        }

        #region Events

        private void OnLoadDegreeOfConsolidationMatrixTemplate(object sender, EventArgs e)
        {
            DataEventPublisher.OnChanged += new EventHandler<PublishEventArgs>(OnPublisherChanged);
            DataEventPublisher.OnDataListModified += new EventHandler<PublishEventArgs>(DataEventPublisher_OnDataListModified);
        }

        private void OnCheckedChangedUnderOverPressurePhreaticCheck(object sender, EventArgs e)
        {
            // In both branches, value ends up equal to Checked.
            bool value = false;
            
            if (UseUnderOverPressureCheckEdit.Checked)
            {
                value = UseUnderOverPressureCheckEdit.Checked;
            }

            // The property is set by name through reflection, so renaming
            // UseUnderOverPressureabovephreaticLine makes GetProperty return null and this line
            // throw.
            degreeofConsolidationMatrix.GetType().GetProperty("UseUnderOverPressureabovephreaticLine").SetValue(degreeofConsolidationMatrix, value, null);
        }

        private void OnKeyPressTextEdit(object sender, KeyPressEventArgs e)
        {
            // stop backspace from messing it up
            if (char.IsNumber(e.KeyChar) || char.IsControl(e.KeyChar))
            {
                e.Handled = false;
            }
            else if ((((DevExpress.XtraEditors.TextEdit)sender).Text.IndexOf('.') == -1) && (e.KeyChar == '.'))
            {
                // A point is accepted only while the text has none, so with "1.5" a second '.' is
                // rejected.
                e.Handled = false;
            }
            else if ((((DevExpress.XtraEditors.TextEdit)sender).SelectionStart == 0) && (e.KeyChar == '-'))
            {
                // A minus is accepted only with the caret at the very start of the text.
                e.Handled = false;
            }
            else
            {
                // Every other key, such as a letter or a comma, is swallowed.
                e.Handled = true;
            }
        }
        #endregion

        #region windows form designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handlers are removed with new delegates for the same method and target,
                // which event removal matches. Without this, the publisher would keep calling into
                // a disposed control.
                DataEventPublisher.OnAfterChange -= new EventHandler<PublishEventArgs>(OnPublisherChanged);
                DataEventPublisher.OnChanged -= new EventHandler<PublishEventArgs>(OnPublisherChanged);
                DataEventPublisher.OnDataListModified -= new EventHandler<PublishEventArgs>(DataEventPublisher_OnDataListModified);
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.UseUnderOverPressureCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.CheckPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.DocPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.DegreeofConsolidationTreeList = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.UseUnderOverPressureCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckPanelControl)).BeginInit();
            this.CheckPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DocPanelControl)).BeginInit();
            this.DocPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DegreeofConsolidationTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // UseUnderOverPressureCheckEdit
            // 
            this.UseUnderOverPressureCheckEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UseUnderOverPressureCheckEdit.Location = new System.Drawing.Point(0, 0);
            this.UseUnderOverPressureCheckEdit.Name = "UseUnderOverPressureCheckEdit";
            this.UseUnderOverPressureCheckEdit.Properties.Caption = "Use Under/Over pressures above phreatic line";
            this.UseUnderOverPressureCheckEdit.Size = new System.Drawing.Size(332, 19);
            this.UseUnderOverPressureCheckEdit.TabIndex = 0;
            // 
            // CheckPanelControl
            // 
            this.CheckPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.CheckPanelControl.Controls.Add(this.UseUnderOverPressureCheckEdit);
            this.CheckPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.CheckPanelControl.Location = new System.Drawing.Point(0, 231);
            this.CheckPanelControl.Name = "CheckPanelControl";
            this.CheckPanelControl.Size = new System.Drawing.Size(332, 27);
            this.CheckPanelControl.TabIndex = 1;
            // 
            // DocPanelControl
            // 
            this.DocPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.DocPanelControl.Controls.Add(this.DegreeofConsolidationTreeList);
            this.DocPanelControl.Controls.Add(this.CheckPanelControl);
            this.DocPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocPanelControl.Location = new System.Drawing.Point(0, 0);
            this.DocPanelControl.Name = "DocPanelControl";
            this.DocPanelControl.Size = new System.Drawing.Size(332, 258);
            this.DocPanelControl.TabIndex = 3;
            // 
            // DegreeofConsolidationTreeList
            // 
            this.DegreeofConsolidationTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DegreeofConsolidationTreeList.Location = new System.Drawing.Point(0, 0);
            this.DegreeofConsolidationTreeList.MainView = this.gridView1;
            this.DegreeofConsolidationTreeList.Name = "DegreeofConsolidationTreeList";
            this.DegreeofConsolidationTreeList.Size = new System.Drawing.Size(332, 231);
            this.DegreeofConsolidationTreeList.TabIndex = 2;
            this.DegreeofConsolidationTreeList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.DegreeofConsolidationTreeList;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // DegreeOfConsolidationMatrixControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DocPanelControl);
            this.Name = "DegreeOfConsolidationMatrixControl";
            this.Size = new System.Drawing.Size(332, 258);
            ((System.ComponentModel.ISupportInitialize)(this.UseUnderOverPressureCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CheckPanelControl)).EndInit();
            this.CheckPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DocPanelControl)).EndInit();
            this.DocPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DegreeofConsolidationTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
