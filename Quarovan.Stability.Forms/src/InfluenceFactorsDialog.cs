/*
 * Shows a pie chart of the influence factors from a probabilistic sliding result. The control
 * listens to the static DataEventPublisher: a load event supplies the stability model, and a
 * change event from a sliding model stores that model and redraws the chart. A redraw needs a
 * reliability analysis and uses the result that matches the current zone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Forms.DExpress;
using DevExpress.XtraCharts;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    public class InfluenceFactorsDialog : UserControl, IPropertyControl
    {
        /// <summary>
        /// Latest sliding model from a change event; while it is null the chart stays empty and
        /// IsVisible is false.
        /// </summary>
        private SlidingModel slidingModel;

        /// <summary>
        /// Set only by a load event, yet UpdateChart and IsVisible read its IsReliability, so a
        /// load must come before the first sliding change.
        /// </summary>
        private StabilityModel stabilityModel;

        private IContainer components;

        public InfluenceFactorsDialog()
        {
            InitializeComponent();
            Name = "InfluenceFactors";
            // The static events keep a reference to this control through these handlers for as
            // long as they stay subscribed.
            DataEventPublisher.OnAfterChange += DataEventPublisher_OnChanged;
            DataEventPublisher.OnLoaded += DataEventPublisher_OnLoaded;
            LocalizationSupport.RegisterAndTranslate(typeof (StabilityModel), new object[] {this});
        }

        private void DataEventPublisher_OnLoaded(object sender, PublishEventArgs e)
        {
            if (sender is StabilityModel)
                stabilityModel = (StabilityModel) sender;
        }

        private void DataEventPublisher_OnChanged(object sender, PublishEventArgs e)
        {
            // Any property change on a sliding model replaces the stored model and redraws, so a
            // CurrentZone change from a sliding model redraws twice.
            if (sender is SlidingModel)
            {
                slidingModel = (SlidingModel) sender;
                UpdateChart();
            }

            // A zone change alone redraws from the stored models, because the shown result depends
            // on the current zone.
            if (e.Property == "CurrentZone")
                UpdateChart();
        }

        private void UpdateChart()
        {
            ChartControl.SuspendLayout();
            // Clearing also removes the designer's sample series, so without results the chart
            // stays empty.
            ChartControl.Series.Clear();
            // For example, factors {A: 0.6, B: NaN, C: 0.4} give two slices, A and C.
            if (slidingModel != null && slidingModel.ProbabilisticResults != null && stabilityModel.IsReliability)
            {
                var series = new Series("Influence factors", ViewType.Pie);
                ChartControl.Series.Add(series);
                series.ArgumentScaleType = ScaleType.Qualitative;
                series.ValueScaleType = ScaleType.Numerical;
                ((PieSeriesLabel)series.Label).Position = PieSeriesLabelPosition.TwoColumns;
                series.Label.PointOptions.PointView = PointView.ArgumentAndValues;
                
                // With an empty result list the pie series is added but stays without points.
                if (slidingModel.ProbabilisticResults.Count > 0)
                {
                    // Picks the result for the current zone's water level and falls back to the
                    // first result when no name matches.
                    var result =
                        slidingModel.ProbabilisticResults.FirstOrDefault(
                            r => r.WaterLevelName == slidingModel.CurrentZone.Name) ??
                        slidingModel.ProbabilisticResults[0];
                    foreach (string parameter in result.InfluenceFactors.Keys)
                    {
                        // Equals is used rather than == because NaN == NaN is always false, while
                        // double.Equals treats NaN as equal to itself; factors that are NaN are
                        // left out of the pie.
                        if (!result.InfluenceFactors[parameter].Equals(double.NaN))
                            series.Points.Add(new SeriesPoint(parameter, result.InfluenceFactors[parameter]));
                    }
                }
            }
            ChartControl.Invalidate();
        }
        
        /// <summary>
        /// The setter is ignored and the getter returns null, because the chart is fed only by
        /// publisher events.
        /// </summary>
        public object SelectedObject
        {
            get { return null; }
            set { }
        }

        public bool IsVisible
        {
            // Visible only once a sliding model has arrived and the analysis is a reliability one.
            get { return slidingModel != null && stabilityModel.IsReliability; }
        }

        string IPropertyControl.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the chart with a simple diagram and a sample pie series, whose labels show values
        /// in percent format.
        /// </summary>
        private void InitializeComponent()
        {
            SimpleDiagram simpleDiagram = new SimpleDiagram();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfluenceFactorsDialog));
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel1 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PiePointOptions piePointOptions1 = new DevExpress.XtraCharts.PiePointOptions();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint("Nederland", new object[] {
            ((object)(20D))}, 0);
            DevExpress.XtraCharts.SeriesPoint seriesPoint2 = new DevExpress.XtraCharts.SeriesPoint("Frankrijk", new object[] {
            ((object)(35D))}, 1);
            DevExpress.XtraCharts.SeriesPoint seriesPoint3 = new DevExpress.XtraCharts.SeriesPoint("Duitsland", new object[] {
            ((object)(22D))}, 2);
            DevExpress.XtraCharts.SeriesPoint seriesPoint4 = new DevExpress.XtraCharts.SeriesPoint("Belgie", new object[] {
            ((object)(2D))}, 4);
            DevExpress.XtraCharts.SeriesPoint seriesPoint5 = new DevExpress.XtraCharts.SeriesPoint("Denemarken", new object[] {
            ((object)(9D))}, 6);
            DevExpress.XtraCharts.SeriesPoint seriesPoint6 = new DevExpress.XtraCharts.SeriesPoint("Engeland", new object[] {
            ((object)(18D))}, 7);
            DevExpress.XtraCharts.PieSeriesView pieSeriesView1 = new DevExpress.XtraCharts.PieSeriesView();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel2 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView2 = new DevExpress.XtraCharts.PieSeriesView();
            this.ChartControl = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)(this.ChartControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleDiagram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView2)).BeginInit();
            this.SuspendLayout();
            // 
            // ChartControl
            // 
            this.ChartControl.AppearanceNameSerializable = "Gray";
            this.ChartControl.BackColor = System.Drawing.Color.Transparent;
            simpleDiagram.EqualPieSize = false;
            this.ChartControl.Diagram = simpleDiagram;
            resources.ApplyResources(this.ChartControl, "ChartControl");
            this.ChartControl.Legend.AlignmentHorizontal = ((DevExpress.XtraCharts.LegendAlignmentHorizontal)(resources.GetObject("ChartControl.Legend.AlignmentHorizontal")));
            this.ChartControl.Legend.BackColor = System.Drawing.Color.Transparent;
            this.ChartControl.Legend.Border.Visible = false;
            this.ChartControl.Legend.EquallySpacedItems = false;
            this.ChartControl.Name = "ChartControl";
            this.ChartControl.PaletteName = "Oriel";
            pieSeriesLabel1.LineVisible = true;
            piePointOptions1.PercentOptions.ValueAsPercent = false;
            piePointOptions1.ValueNumericOptions.Format = DevExpress.XtraCharts.NumericFormat.Percent;
            pieSeriesLabel1.PointOptions = piePointOptions1;
            series1.Label = pieSeriesLabel1;
            resources.ApplyResources(series1, "series1");
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1,
            seriesPoint2,
            seriesPoint3,
            seriesPoint4,
            seriesPoint5,
            seriesPoint6});
            pieSeriesView1.RuntimeExploding = false;
            series1.View = pieSeriesView1;
            this.ChartControl.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1};
            pieSeriesLabel2.LineVisible = true;
            this.ChartControl.SeriesTemplate.Label = pieSeriesLabel2;
            pieSeriesView2.RuntimeExploding = false;
            this.ChartControl.SeriesTemplate.View = pieSeriesView2;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ChartControl);
            this.Name = "InfluenceFactorsDialog";
            ((System.ComponentModel.ISupportInitialize)(simpleDiagram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChartControl)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Created in InitializeComponent; UpdateChart clears and refills its series.
        /// </summary>
        private ChartControl ChartControl;
    }
}
