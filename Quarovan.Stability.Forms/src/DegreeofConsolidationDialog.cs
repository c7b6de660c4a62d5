/*
 * Hosts a single DegreeOfConsolidationMatrixControl inside a panel and plugs it into the reload
 * mechanism through IReloadableUI. UpdateData sorts the passed models by type: a GeotechnicsModel
 * is kept in a field, and a DegreeofConsolidationMatrix is handed to the inner control with the
 * check box shown and all consolidators as columns. Refresh is called on Reload and whenever a
 * GeometrySurface is published as changed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using Quarovan.WTIStability;

using Quarovan.Geotechnics;
using Quarovan.Geometry;

using Quarovan.Standard;
using Quarovan.Standard.EventPublisher;
using Quarovan.Geotechnics.Forms;
using Quarovan.Standard.Forms;

namespace Quarovan.Stability.Forms
{
    public class DegreeOfConsolidationDialog : UserControl,IReloadableUI
    {
        private GeotechnicsModel geotechnicsModel;

        private DevExpress.XtraEditors.PanelControl DegreePanelControl;
        private DegreeOfConsolidationMatrixControl degreeOfConsolidationMatrixControl;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance degree of consolidation dialog.
        /// </summary>
        public DegreeOfConsolidationDialog()
        {
            InitializeComponent();
            // Removed again in Dispose.
            DataEventPublisher.OnChanged += OnDataEventPublisherChanged;
        }

        /// <summary>
        /// Exposes the panel that holds the matrix control.
        /// </summary>
        public PanelControl DegreeofConsolidationPanelControl { get { return DegreePanelControl; } }

        /// <summary>
        /// Id (name) of UI
        /// </summary>
        /// <param name="aReloadManager">mangager that contain ID</param>
        public void RegisterUIComponent(IReloadManager aReloadManager)
        {
            // Registers this dialog with null as the second argument.
            aReloadManager.AddComponent(this, null);
        }

         /// <summary>
        /// Reload data of the dialog
        /// </summary>
        public void Reload()
        {
            // Only repaints; the inner control's own publisher handlers rebuild the grid's
            // columns, not this method.
            this.Refresh();
        }

        /// <summary>
        /// Updata the data
        /// </summary>
        /// <param name="models">new data</param>
        public void UpdateData(params object[] models)
        {
            // Models of other types are ignored, and a later model of the same type replaces an
            // earlier one.
            foreach (var model in models)
            {
                if (model is GeotechnicsModel)
                {
                    geotechnicsModel = (GeotechnicsModel)model;
                }
                else if (model is DegreeofConsolidationMatrix)
                {
                    // True shows the under/over pressure check box, and -1 asks for one column per
                    // consolidator.
                    degreeOfConsolidationMatrixControl.SetDataSource((DegreeofConsolidationMatrix)model, true, -1);
                }
            }
        }

        private void OnDataEventPublisherChanged(object sender, PublishEventArgs e)
        {
            if (sender is GeometrySurface)
            {
                Refresh();
            }
        }

        #region windows form designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DataEventPublisher.OnChanged -= OnDataEventPublisherChanged;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DegreeOfConsolidationDialog));
            this.DegreePanelControl = new DevExpress.XtraEditors.PanelControl();
            this.degreeOfConsolidationMatrixControl = new Quarovan.Stability.Forms.DegreeOfConsolidationMatrixControl();
            ((System.ComponentModel.ISupportInitialize)(this.DegreePanelControl)).BeginInit();
            this.DegreePanelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // DegreePanelControl
            // 
            this.DegreePanelControl.Controls.Add(this.degreeOfConsolidationMatrixControl);
            resources.ApplyResources(this.DegreePanelControl, "DegreePanelControl");
            this.DegreePanelControl.Name = "DegreePanelControl";
            // 
            // degreeOfConsolidationMatrixControl
            // 
            resources.ApplyResources(this.degreeOfConsolidationMatrixControl, "degreeOfConsolidationMatrixControl");
            this.degreeOfConsolidationMatrixControl.Name = "degreeOfConsolidationMatrixControl";
            // 
            // DegreeOfConsolidationDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DegreePanelControl);
            this.Name = "DegreeOfConsolidationDialog";
            ((System.ComponentModel.ISupportInitialize)(this.DegreePanelControl)).EndInit();
            this.DegreePanelControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
