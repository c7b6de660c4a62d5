using System;
using Quarovan.Geotechnics;

namespace Quarovan.WTIStability.Calculation
{
    /// <summary>
    /// A four-cornered part of an interpolation column between two boundaries (layer, phreatic or
    /// waternet levels), with one soil. Values inside follow bilinearly from the corners: first
    /// along the top and bottom edges by HorizontalInterpolationFactor (0 left, 1 right), then
    /// between them by VerticalInterpolationFactor (0 top, 1 bottom).
    /// </summary>
    public class InterpolationArea
    {
        public InterpolationArea()
        {
        }

        /// <summary>
        /// A deep copy: the corners are copied too; Soil, SoilLayer and the layer areas are
        /// shared.
        /// </summary>
        public InterpolationArea(InterpolationArea area)
        {
            TopLeftPoint = new InterpolationPoint(area.TopLeftPoint);
            TopRightPoint = new InterpolationPoint(area.TopRightPoint);
            BottomLeftPoint = new InterpolationPoint(area.BottomLeftPoint);
            BottomRightPoint = new InterpolationPoint(area.BottomRightPoint);
            HorizontalInterpolationFactor = area.HorizontalInterpolationFactor;
            VerticalInterpolationFactor = area.VerticalInterpolationFactor;
            ZCoordinate = area.ZCoordinate;
            HelpZTopLeft = area.HelpZTopLeft;
            HelpZTopRight = area.HelpZTopRight;
            HelpZBottomLeft = area.HelpZBottomLeft;
            HelpZBottomRight = area.HelpZBottomRight;
            Soil = area.Soil;
            SoilLayer = area.SoilLayer;
            DegreeOfConsolidationDueToLoad = area.DegreeOfConsolidationDueToLoad;
            POP = area.POP;
            OCR = area.OCR;
            Phi = area.Phi;
            Cohesion = area.Cohesion;
            Dilatancy = area.Dilatancy;
            DilatancyType = area.DilatancyType;
            ShearStrenghModel = area.ShearStrenghModel;
            TopLayerArea = area.TopLayerArea;
            BottomLayerArea = area.BottomLayerArea;
        }

        public InterpolationPoint TopLeftPoint { get; set; }

        public InterpolationPoint TopRightPoint { get; set; }

        public InterpolationPoint BottomLeftPoint { get; set; }

        public InterpolationPoint BottomRightPoint { get; set; }

        public double HorizontalInterpolationFactor { get; set; }

        public double VerticalInterpolationFactor { get; set; }

        /// <summary>
        /// The level last looked up in this area.
        /// </summary>
        public double ZCoordinate { get; set; }

        /// <summary>
        /// Top level at the left help vertical (one third of the column); the other HelpZ values
        /// likewise at the help verticals.
        /// </summary>
        public double HelpZTopLeft { get; set; }

        public double HelpZTopRight { get; set; }

        public double HelpZBottomLeft { get; set; }

        public double HelpZBottomRight { get; set; }

        public Soil Soil { get; set; }

        /// <summary>
        /// The layer of the 2D profile the area lies in; null for the area below the profile.
        /// </summary>
        public SoilLayer2D SoilLayer { get; set; }

        /// <summary>
        /// Degree of consolidation [%] of the area under the temporary load.
        /// </summary>
        public double DegreeOfConsolidationDueToLoad { get; set; }

        public double POP { get; set; }

        public double OCR { get; set; }

        /// <summary>
        /// Friction angle [degrees] after the dilatancy conversion.
        /// </summary>
        public double Phi { get; set; }

        public double Cohesion { get; set; }

        /// <summary>
        /// Dilatancy angle [degrees].
        /// </summary>
        public double Dilatancy { get; set; }

        public DilatancyType DilatancyType { get; set; }

        public ShearStrengthModel ShearStrenghModel { get; set; }

        /// <summary>
        /// The top area of the run of areas with the same field-strength soil this one belongs to.
        /// </summary>
        public InterpolationArea TopLayerArea { get; set; }

        public InterpolationArea BottomLayerArea { get; set; }

        public double ZCoordinateTop()
        {
            return AlongEdge(TopLeftPoint.ZCoordinate, TopRightPoint.ZCoordinate);
        }

        public double ZCoordinateBottom()
        {
            return AlongEdge(BottomLeftPoint.ZCoordinate, BottomRightPoint.ZCoordinate);
        }

        public double PorePressureTop()
        {
            return AlongEdge(TopLeftPoint.TotalPore, TopRightPoint.TotalPore);
        }

        public double PorePressureBottom()
        {
            return AlongEdge(BottomLeftPoint.TotalPore, BottomRightPoint.TotalPore);
        }

        /// <summary>
        /// The total pore pressure at level z, linear between top and bottom of the area.
        /// </summary>
        public double PorePressureAtZ(double z)
        {
            double top = ZCoordinateTop();
            double bottom = ZCoordinateBottom();
            double factor = Math.Abs(bottom - top) < 1e-9 ? 0.0 : (z - top) / (bottom - top);
            return PorePressureTop() + factor * (PorePressureBottom() - PorePressureTop());
        }

        /// <summary>
        /// The quantity at the point set by both interpolation factors.
        /// </summary>
        public double Interpolate(Func<InterpolationPoint, double> quantity)
        {
            double top = AlongEdge(quantity(TopLeftPoint), quantity(TopRightPoint));
            double bottom = AlongEdge(quantity(BottomLeftPoint), quantity(BottomRightPoint));
            return top + VerticalInterpolationFactor * (bottom - top);
        }

        private double AlongEdge(double left, double right)
        {
            return left + HorizontalInterpolationFactor * (right - left);
        }
    }
}
