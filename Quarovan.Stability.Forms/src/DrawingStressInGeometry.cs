/*
 * Draws a stress diagram along a vertical line in a soil geometry, plotting each level's water
 * pressure and total pressure horizontally from the line's X at that level's Z. Pressures are
 * scaled so that the last level's total pressure spans a quarter of the geometry width. Draw3D
 * rebuilds two screen-space polygons, water and material, and ContainsPoint hit-tests against
 * them, so hits follow the most recent draw. Dragging moves only X. When X lies past three
 * quarters of the geometry width, the diagram and its label flip to the left.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quarovan.Geometry.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Language;
using Quarovan.Standard.Reflection;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    /// <summary>
    /// The Drawing Part for a DrawingStressInGeometry
    /// </summary>
    public class DrawingStressInGeometry : DrawingObject
    {
        /// <summary>
        /// Bound to GeometryLevelStress.TotalPressure; DrawLabel uses it to read the value in user
        /// units and its unit string.
        /// </summary>
        BindPropertyInfo propertyInfo;
        StressesInGeometry stressesInGeometry;

        /// <summary>
        /// Screen-space outlines written by Draw3D and read by ContainsPoint; they stay empty until
        /// a draw with more than one level happens.
        /// </summary>
        List<Point2D> materialPoints = new List<Point2D>();
        List<Point2D> waterPoints = new List<Point2D>();

        public DrawingStressInGeometry()
        {
            Name = "Stress in geometry";
            Layer = 8;
            propertyInfo = PropertyInfoSupport.GetPropertyInfo(typeof(GeometryLevelStress), "TotalPressure");
        }
        public override bool IsDragableOnReslultMode
        {
            get { return true; }
        }

        /// <summary>
        /// Distance in the XZ plane only, ignoring Y; e.g. from (0, y, 0) to (3, y, 4) gives 5.
        /// </summary>
        public double ComputeLength(Point3D startpoint, Point3D endpoint)
        {
            return Quarovan.Mathematics.Routines2D.Compute2DDistance(startpoint.X, startpoint.Z, endpoint.X, endpoint.Z);
        }

        public override void SetDataObject(object DataObject)
        {
            stressesInGeometry = (StressesInGeometry)DataObject;
        }

        public override object GetDataObject()
        {
            return stressesInGeometry;
        }

        /// <summary>
        /// The point is compared directly with the stored screen-space outlines, so the projection
        /// is not needed here.
        /// </summary>
        public override bool ContainsPoint(IProjection projection, Point point)
        {
            double x = point.X;
            double y = point.Y;

            if (Routines2D.CheckIfPointIsInPolygon(materialPoints, x, y) == PointInPolygon.Outside
                && Routines2D.CheckIfPointIsInPolygon(waterPoints, x, y) == PointInPolygon.Outside)
                return false;

            return true;
        }

        /// <summary>
        /// Only the horizontal component is applied; the Z of the vector is dropped, so the diagram
        /// slides sideways and its levels keep their depths.
        /// </summary>
        public override void UpdateDataDragDrop(Point3D aBeginDragPoint, Vector3D vector)
        {
            stressesInGeometry.X += vector.X;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            double multiplicationFactor = GetScaleFactor();

            // A polygon needs at least two levels; with fewer nothing is drawn and the outlines
            // from the previous draw stay in place.
            if (stressesInGeometry.Stresses.Count > 1)
            {
                // Sorts the data object's own list in place; the loop below treats the last
                // element as the closing level.
                stressesInGeometry.Stresses.Sort();

                materialPoints.Clear();
                waterPoints.Clear();

                DrawingSupport.SetIEPDraw3D(info.Graphics);

                for (int i = 0; i < stressesInGeometry.Stresses.Count; i++)
                {
                    GeometryLevelStress stress = stressesInGeometry.Stresses[i];
                    // Horizontal position is X plus the scaled pressure; e.g. X = 10, factor 0.5
                    // and water pressure 20 give 20.
                    Point2D waterpoint = new Point2D(stressesInGeometry.X + multiplicationFactor * stress.WaterPressure, stress.Z);
                    Point2D materialpoint = new Point2D(stressesInGeometry.X + multiplicationFactor * stress.TotalPressure, stress.Z);
                    var waterPointScreen = info.Projection.ConvertToScreen(waterpoint);
                    var materialPointScreen = info.Projection.ConvertToScreen(materialpoint);
                    waterPoints.Add(new Point2D(waterPointScreen.X, waterPointScreen.Y));
                    materialPoints.Add(new Point2D(materialPointScreen.X, materialPointScreen.Y));

                    // At the last level the outlines are closed. The material outline runs down
                    // the total-pressure side, then back up the water side in reverse, enclosing
                    // the band between the two curves.
                    if (i == stressesInGeometry.Stresses.Count - 1)
                    {
                        for (int z = stressesInGeometry.Stresses.Count - 1; z >= 0; z--)
                        {
                            materialPoints.Add(waterPoints[z]);
                        }

                        // The water outline closes on the base line at the last level's Z, so its
                        // shape runs from the first water point down to that base point.
                        Point2D endPoint = new Point2D(stressesInGeometry.X, stress.Z);
                        var endPointScreen = info.Projection.ConvertToScreen(endPoint);
                        waterPoints.Add(new Point2D(endPointScreen.X, endPointScreen.Y));
                    }
                }

                // Water is filled first and material over it, both at alpha 128, so overlaps stay
                // visible.
                DrawingSupport.Brush3D(Color.Blue);
                DrawingSupport.Material3D(new SolidBrush(Color.FromArgb(128, Color.Blue)));
                DrawingSupport.CreateConvexPolygonBox(waterPoints);
                
                DrawingSupport.Brush3D(Color.Olive);
                DrawingSupport.Material3D(new SolidBrush(Color.FromArgb(128, Color.Olive)));
                DrawingSupport.CreateConvexPolygonBox(materialPoints);
            }
        }

        public override void DrawLabel(GraphicsInfo info)
        {
            if (stressesInGeometry.Stresses.Count > 1)
            {
                var stress = stressesInGeometry.Stresses[stressesInGeometry.Stresses.Count - 1];
                // The bound property converts the last level's total pressure to user units before
                // it is formatted with three decimals.
                var number = (double)propertyInfo.GetUserValue(stress);

                string text = LocalizationManager.GetTranslatedText(typeof (GeometryLevelStress), "Stress") + " = " + number.ToString("F3") +
                          " " + propertyInfo.GetUnitString();
                
                var aPoint = new Point2D(stressesInGeometry.X, stress.Z);
                var point = info.Projection.ConvertToScreen(aPoint);

                // Mirrored labels sit 10 px left of the point, anchored bottom-right; otherwise 10
                // px right, anchored bottom-left; both are 10 px above it.
                int left = IsMirrored() ? -1 : 1;
                ContentAlignment contentAlignment = IsMirrored() ? ContentAlignment.BottomRight : ContentAlignment.BottomLeft;
                Point point2 = new Point(point.X + left * 10, point.Y - 10);
                Brush brushFront = Brushes.Navy;
                Brush brushBack = Brushes.LemonChiffon;
                Brush brushExtra = new SolidBrush(DrawingSupport.GetDarkerColor(Color.Navy));

                DrawingSupport.DrawLabelAtPoint(info, point2, text, brushFront, brushBack, brushExtra, contentAlignment);
            }

        }

        /// <summary>
        /// Gives X's relative position across the geometry width; e.g. Left 0, Right 100 and X 80
        /// give 0.8, which is mirrored.
        /// </summary>
        private bool IsMirrored()
        {
            var width = stressesInGeometry.SoilProfile2D.Geometry.Right - stressesInGeometry.SoilProfile2D.Geometry.Left;
            var x = (stressesInGeometry.X - stressesInGeometry.SoilProfile2D.Geometry.Left) / width;
            return x > 0.75;

        }

        /// <summary>
        /// Factor is width / last total pressure × 0.25; e.g. width 100 and pressure 200 give
        /// 0.125, or -0.125 when mirrored so the diagram points left. With no levels it returns 0.
        /// </summary>
        private double GetScaleFactor()
        {
            if (stressesInGeometry.Stresses.Count > 0)
            {
                var width = stressesInGeometry.SoilProfile2D.Geometry.Right - stressesInGeometry.SoilProfile2D.Geometry.Left;
                var stress = stressesInGeometry.Stresses[stressesInGeometry.Stresses.Count - 1];
                var factor = width / stress.TotalPressure;

                if (IsMirrored())
                {
                    factor = -factor;
                }
                return factor * 0.25;
            }
            return 0;
        }
    }
}
