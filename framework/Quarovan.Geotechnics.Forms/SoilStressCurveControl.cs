using System;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using Quarovan.Standard.Forms;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Shows the shear strength of the soil of a layer against the effective normal stress, for a
    /// soil with cohesion and friction angle: tau = c + sigma' tan(phi).
    /// </summary>
    public class SoilStressCurveControl : UserControl, IPropertyControl
    {
        private const double MaximumStress = 200;
        private const int StressSteps = 4;
        private readonly ChartControl chart = new ChartControl { Dock = DockStyle.Fill };
        private SoilLayer2D layer;

        public SoilStressCurveControl()
        {
            Name = "Stress curve";
            Controls.Add(chart);
        }

        public object SelectedObject
        {
            get { return layer; }
            set
            {
                layer = value as SoilLayer2D;
                chart.Series.Clear();
                if (IsVisible)
                {
                    Soil soil = layer.Soil;
                    var series = new Series("Shear strength [kN/m²]", ViewType.Line);
                    for (int i = 0; i <= StressSteps; i++)
                    {
                        double stress = MaximumStress * i / StressSteps;
                        series.Points.Add(new SeriesPoint(stress, soil.Cohesion + stress * Math.Tan(soil.FrictionAngle * Math.PI / 180)));
                    }
                    chart.Series.Add(series);
                }
            }
        }

        /// <summary>
        /// Shown for a layer whose soil has a cohesion and friction angle strength.
        /// </summary>
        public bool IsVisible
        {
            get { return layer != null && layer.Soil != null && layer.Soil.ShearStrengthModel == ShearStrengthModel.DrySoilWeightCPhi; }
        }
    }
}
