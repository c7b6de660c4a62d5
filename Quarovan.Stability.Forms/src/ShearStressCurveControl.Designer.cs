using Quarovan.Standard.Forms.DExpress;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;

namespace Quarovan.Stability.Forms
{
    partial class ShearStressCurveControl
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
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.ShearStressGridViewControl = new Quarovan.Standard.Forms.DExpress.GridViewControl();
            this.ShearStressChart = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ShearStressChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.ShearStressGridViewControl);
            this.groupControl1.Controls.Add(this.ShearStressChart);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(265, 599);
            this.groupControl1.TabIndex = 7;
            this.groupControl1.Text = "Shear stress values";
            // 
            // ShearStressGridViewControl
            // 
            this.ShearStressGridViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShearStressGridViewControl.HideUnusedColumns = false;
            this.ShearStressGridViewControl.Location = new System.Drawing.Point(2, 21);
            this.ShearStressGridViewControl.Name = "ShearStressGridViewControl";
            this.ShearStressGridViewControl.SendSelectionChanged = false;
            this.ShearStressGridViewControl.ShowToolbar = true;
            this.ShearStressGridViewControl.Size = new System.Drawing.Size(261, 347);
            this.ShearStressGridViewControl.TabIndex = 0;
            // 
            // ShearStressChart
            // 
            xyDiagram1.AxisX.GridLines.Visible = true;
            xyDiagram1.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
            xyDiagram1.AxisX.Range.SideMarginsEnabled = true;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.Range.ScrollingRange.SideMarginsEnabled = true;
            xyDiagram1.AxisY.Range.SideMarginsEnabled = true;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            this.ShearStressChart.Diagram = xyDiagram1;
            this.ShearStressChart.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ShearStressChart.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Left;
            this.ShearStressChart.Legend.AlignmentVertical = DevExpress.XtraCharts.LegendAlignmentVertical.BottomOutside;
            this.ShearStressChart.Legend.Direction = DevExpress.XtraCharts.LegendDirection.LeftToRight;
            this.ShearStressChart.Legend.EquallySpacedItems = false;
            this.ShearStressChart.Location = new System.Drawing.Point(2, 368);
            this.ShearStressChart.Name = "ShearStressChart";
            this.ShearStressChart.PaletteName = "Pastel Kit";
            pointSeriesLabel1.LineVisible = true;
            series1.Label = pointSeriesLabel1;
            series1.Name = "Series 1";
            series1.View = lineSeriesView1;
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            this.ShearStressChart.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1};
            pointSeriesLabel2.LineVisible = true;
            this.ShearStressChart.SeriesTemplate.Label = pointSeriesLabel2;
            this.ShearStressChart.SeriesTemplate.View = lineSeriesView2;
            this.ShearStressChart.Size = new System.Drawing.Size(261, 229);
            this.ShearStressChart.TabIndex = 10;
            // 
            // ShearStressCurveControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "ShearStressCurveControl";
            this.Size = new System.Drawing.Size(265, 599);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShearStressChart)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupControl groupControl1;
        private GridViewControl ShearStressGridViewControl;

        private ChartControl ShearStressChart;

    }
}
