/*
 * Plots each sliding circle of a sliding model as a small dot at its screen position, coloured by
 * safety-factor band. It labels the dot nearest the mouse with its safety factor and draws a
 * colour legend. Draw3D rebuilds the pixel-to-curve map and the pixel bounding box on every pass.
 * DrawLabel and ContainsPoint read that state, so they reflect the latest Draw3D.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quarovan.Geometry.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;
using Quarovan.WTIStability;
using Point = System.Drawing.Point;

namespace Quarovan.Stability.Forms
{
    public class DrawingSlidingModel : DrawingObject
    {
        /// <summary>
        /// Dot radius in pixels. Dots are 8 by 8, and the hover distance and label offset are
        /// multiples of this value.
        /// </summary>
        private const int radius = 4;
        private int bottom;
        private SlidingModel slidingModel;
        /// <summary>
        /// Pixel bounding box of all dots from the latest Draw3D; all values are zero before the
        /// first pass.
        /// </summary>
        private int left, right, top;
        private List<LegendItem> legendItems = new List<LegendItem>();
        /// <summary>
        /// Maps each dot's screen pixel to its curve; if two circles land on the same pixel, only
        /// the later one is kept.
        /// </summary>
        private Dictionary<System.Drawing.Point,SlidingCurve> slidingCurves = new Dictionary<System.Drawing.Point, SlidingCurve>();

        
        public DrawingSlidingModel()
        {
            Layer = -15;
            Name = "Sliding model";

            legendItems.Add(new LegendItem(Color.Transparent, "Safety factor"));
            legendItems.Add(new LegendItem(Color.DarkRed, "< 0.8"));
            legendItems.Add(new LegendItem(Color.Firebrick, "0.8 - 0.9"));
            legendItems.Add(new LegendItem(Color.OrangeRed, "0.9 - 1.0"));
            legendItems.Add(new LegendItem(Color.Orange, "1.0 - 1.1"));
            legendItems.Add(new LegendItem(Color.YellowGreen, "1.1 - 1.2"));
            legendItems.Add(new LegendItem(Color.LimeGreen, "1.2 - 1.5"));
            legendItems.Add(new LegendItem(Color.ForestGreen, "1.5 >"));
        }

        public override void SetDataObject(object arg)
        {
            slidingModel = (SlidingModel) arg;
        }

        public override object GetDataObject()
        {
            return slidingModel;
        }

        public override bool ContainsPoint(IProjection projection, Point point)
        {
            // After a Draw3D with no circles, the bounds stay at MaxValue and MinValue, so no
            // point matches.
            return (point.X >= left && point.X <= right && point.Y >= top && point.Y <= bottom);
        }

        public override void Draw3D(GraphicsInfo info)
        {
            // Resets the map and makes the box empty, so Math.Min and Math.Max below grow it from
            // the first dot.
            slidingCurves.Clear();
            left = int.MaxValue;
            right = int.MinValue;
            top = int.MaxValue;
            bottom = int.MinValue;

            foreach (SlidingCurve slidingCurve in slidingModel.SlidingCurves)
            {
                // Curves of other types are neither drawn nor hoverable.
                if (slidingCurve is SlidingCircle)
                {
                    SlidingCircle circle =(SlidingCircle) slidingCurve;
                    var point = info.Projection.ConvertToScreen(new Point2D(circle.CircleCenterX, circle.CircleCenterY));
                    left = Math.Min(left, point.X - radius);
                    right = Math.Max(right, point.X + radius);
                    top = Math.Min(top, point.Y - radius);
                    bottom = Math.Max(bottom, point.Y + radius);

                    // A square of side 2 * radius centred on the pixel, so FillEllipse draws a
                    // circle of radius 4.
                    var r = new Rectangle(Convert.ToInt32(point.X - radius), 
                        Convert.ToInt32(point.Y - radius), 2 * radius, 2 * radius);
                    info.Graphics.FillEllipse(
                        new SolidBrush(GetColor(slidingCurve.SafetyFactor)),r);
                    slidingCurves[point] = slidingCurve;
                }
            }
        }

        public override void DrawLabel(GraphicsInfo info)
        {
            // Only the dot within hover range of the unsnapped mouse is labelled; the legend is
            // drawn either way.
            Point? nearestIndex = FindNearestSlidingCurve(info.UnsnappedMousePosition);
            if (nearestIndex != null)
            {
                if (slidingCurves[(Point) nearestIndex] is SlidingCircle)
                {
                    var slidingCircle = (SlidingCircle)slidingCurves[(Point) nearestIndex];
                    // The label sits 20 pixels right of and 20 pixels above the dot, joined to it
                    // by a line in a darker shade of the dot colour.
                    Point p = new Point(((Point)nearestIndex).X + 5*radius, ((Point)nearestIndex).Y - 5*radius);
                    var color = GetColor(slidingCircle.SafetyFactor);
                    var darkColor = new SolidBrush(DrawingSupport.GetDarkerColor(color));
                    info.Graphics.DrawLine(new Pen(darkColor, 1), new Point(((Point)nearestIndex).X, ((Point)nearestIndex).Y), p);
                    DrawingSupport.DrawLabelAtPoint(info, p,
                        slidingCircle.SafetyFactor.ToString("F3"), 
                        new SolidBrush(Color.DarkRed),new SolidBrush(Color.White), darkColor);
                }
            }

            DrawingSupport.DrawLegend(info.Graphics, info.Width, info.Height, legendItems);
        }

        #region Private methods
        /// <summary>
        /// Picks the dot with the smallest Manhattan pixel distance, keeping the first one found on
        /// a tie. With radius 4, a dot at (100, 100) and the mouse at (110, 105) give 15 &lt; 20,
        /// so the dot is returned. The mouse at (110, 112) gives 22 and yields null, as does an
        /// empty map.
        /// </summary>
        private Point? FindNearestSlidingCurve(Point point)
        {
            int maxDifference = int.MaxValue;
            Point? nearestItem = null;
            foreach (var curve in slidingCurves.Keys)
            {
                var diff = Math.Abs(curve.X - point.X) + Math.Abs(curve.Y - point.Y);
                if (diff < maxDifference)
                {
                    nearestItem = curve;
                    maxDifference = diff;
                }
            }
            if (maxDifference < 5 * radius)
            {
                return nearestItem;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Each band includes its lower bound: 0.9 maps to OrangeRed and 1.5 to ForestGreen. NaN
        /// fails every comparison and also ends in ForestGreen.
        /// </summary>
        private Color GetColor(double safetyFactor)
        {
            if (safetyFactor < 0.8)
            {
                return Color.DarkRed;
            }
            else if (safetyFactor < 0.9)
            {
                return Color.Crimson;
            }
            else if (safetyFactor < 1.0)
            {
                return Color.OrangeRed;
            }
            else if (safetyFactor < 1.1)
            {
                return Color.Orange;
            }
            else if (safetyFactor < 1.2)
            {
                return Color.YellowGreen;
            }
            else if (safetyFactor < 1.5)
            {
                return Color.LimeGreen;
            }
            else
            {
                return Color.ForestGreen;
            }
        }

        #endregion
    }
}
