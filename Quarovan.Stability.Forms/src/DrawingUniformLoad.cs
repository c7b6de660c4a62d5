/*
 * Draws a uniform load as a hatched band on the geometry's top surface, lets the user drag the
 * whole band or either end, and reports its screen extents and a label. Draw3D first works out the
 * band height with GetLoadSize. It then picks the band's base: the geometry bottom when there are
 * no surfaces, a single top point when the load has zero width or no top curves lie under it, and
 * otherwise the chain of top-curve segments. Each drawing path stores the band outline in screen
 * coordinates in the points field, and ContainsPoint and DrawLabel read that stored outline, so
 * both reflect only the last Draw3D call. OnBeginDrag chooses the drag mode that
 * UpdateDataDragDrop then applies, and SetDataObject and the Geometry setter must be called before
 * drawing or asking for extents.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quarovan.Geometry.Forms;
using Quarovan.Geometry;
using Quarovan.Standard.Forms;
using Quarovan.Mathematics;
using Quarovan.Geotechnics.GeotechnicalGeometry;
using System.Collections.Generic;
using System.Linq;
using Quarovan.WTIStability;
namespace Quarovan.Stability.Forms
{
    /// <summary> DrawingUniformLoad </summary>
    public class DrawingUniformLoad : DrawingObject
    {
        #region private properties

        /// <summary>
        /// NormalDrag shifts both ends, XleftDrag moves only XStart and XRightDrag moves only XEnd.
        /// </summary>
        private enum DragType { NormalDrag = 0, XleftDrag = 1, XRightDrag = 2 }
        
        /// <summary>
        /// Written by OnBeginDrag and read by every later UpdateDataDragDrop call of the same drag.
        /// </summary>
        private DragType dragType;
        private GeometryData geometry;
        /// <summary>
        /// Band height in world units, recomputed at the start of each Draw3D.
        /// </summary>
        private double loadSize;
        /// <summary>
        /// Shared scale for band heights; GetLoadSize overwrites it when the current load's
        /// magnitude is larger in absolute value.
        /// </summary>
        private double maximumMagnitude;
        /// <summary>
        /// Replaced on every Draw3D, and may then get horizontal extension segments added at either
        /// end.
        /// </summary>
        private List<UnCoveredPart> topCurveList;
        private UniformLoad uniformLoad;
        /// <summary>
        /// Outline of the last drawn band, as screen X and Z pairs; it stays empty until a drawing
        /// path fills it, so hit tests fail before the first draw.
        /// </summary>
        private List<Point2D> points = new List<Point2D>();

        #endregion

        #region constructor

        /// <summary> constructor
        /// </summary>
        public DrawingUniformLoad()
        {
            Layer = 5;
            topCurveList = new List<UnCoveredPart>();
        }

        #endregion

        #region public properties

        /// <summary>
        /// CurrentMaximumMagnitude
        /// </summary>
        public double CurrentMaximumMagnitude
        {
            get
            {
                return maximumMagnitude;
            }
            set
            {
                // Changing this rescales every band height computed afterwards, because
                // GetLoadSize divides by its absolute value.
                maximumMagnitude = value;
            }
        }
        /// <summary>
        /// Sets the data for this object (for further computing)
        /// </summary>
        public GeometryData Geometry
        {
            set { geometry = value; }
        }

        #endregion

        #region Base class methods


        /// <summary>
        /// GetExtents
        /// </summary>
        public override Rectangle? GetExtents(IProjection projection)
        {
            // A reversed range, where XStart lies right of XEnd, gets no load-specific extents.
            if (ComputeDoubles.IsGreaterThan(uniformLoad.XStart, uniformLoad.XEnd))
            {
                return base.GetExtents(projection);
            }

            // Top-curve segments covering the horizontal span of the load; with none, the base
            // extents are returned.
            var topCurve = geometry.TopCurves.DetermineTopCurves(uniformLoad.XStart, uniformLoad.XEnd);

            int topCurveCount = topCurve.Count();
            
            if (topCurveCount == 0)
            {
                return base.GetExtents(projection);
            }

            double minY = 0;
            double maxY = 0;
            // Both branches give the lowest and highest Y over all segment endpoints; the
            // one-segment case just reads that segment directly.
            if (topCurveCount == 1)
            {
                minY = Math.Min(topCurve[0].StartPoint.Y, topCurve[0].EndPoint.Y);
                maxY = Math.Max(topCurve[0].StartPoint.Y, topCurve[0].EndPoint.Y);
            }
            else
            {
                minY = topCurve.Select(tcl => Math.Min(tcl.StartPoint.Y, tcl.EndPoint.Y)).Min();
                maxY = topCurve.Select(tcl => Math.Max(tcl.StartPoint.Y, tcl.EndPoint.Y)).Max();
            }
            
            //create the uniform load extents
            int leftX = (int)Math.Floor(uniformLoad.XStart);
            // The top edge is the highest surface point plus the band height, rounded outward to
            // whole units; for example maxY 2.3 with load size 5 gives Ceiling(7.3) = 8.
            // GetLoadSize may also raise maximumMagnitude here as a side effect.
            int topY = (int)Math.Ceiling(maxY + GetLoadSize());

            Point screenLeftTop = projection.ConvertToScreen(new Point2D(leftX, topY));

            int rightX = (int)Math.Ceiling(uniformLoad.XEnd);
            int bottomY = (int)Math.Floor(minY);

            Point screenRightBottom = projection.ConvertToScreen(new Point2D(rightX, bottomY));

            // The rectangle runs from the projected top-left corner to the projected bottom-right
            // corner, with width and height taken as screen differences.
            return new Rectangle(screenLeftTop.X, screenLeftTop.Y, screenRightBottom.X - screenLeftTop.X, screenRightBottom.Y - screenLeftTop.Y);
        }
        /// <summary>
        /// SetDataObject
        /// </summary>
        public override void SetDataObject(object aDataObject)
        {
            // A non-null object of any other type makes the cast throw InvalidCastException.
            uniformLoad = (UniformLoad)aDataObject;
        }
        /// <summary>
        /// GetDataObject
        /// </summary>
        public override object GetDataObject()
        {
            return uniformLoad;
        }
        /// <summary>
        /// UpdateDataDragDrop
        /// </summary>
        public override void UpdateDataDragDrop(Point3D aBeginDragPoint, Vector3D vector)
        {
            // vector.X is the horizontal shift in world units since the previous update.
            if (dragType == DragType.NormalDrag)
            {
                uniformLoad.XEnd = uniformLoad.XEnd + vector.X;
                uniformLoad.XStart = uniformLoad.XStart + vector.X;
            }
            else if (dragType == DragType.XleftDrag)
            {
                // The move is applied only if XStart stays at or left of XEnd; otherwise the whole
                // step is dropped rather than clamped. For example, XStart 2, XEnd 4 and vector.X
                // 3 give 5, which exceeds 4, so nothing changes.
                if (ComputeDoubles.IsLessThanOrEqualTo(uniformLoad.XStart + vector.X, uniformLoad.XEnd))
                {
                    uniformLoad.XStart = uniformLoad.XStart + vector.X;
                }
            }
            else if (dragType == DragType.XRightDrag)
            {
                // Mirror rule for the right end: XEnd may not pass left of XStart.
                if (ComputeDoubles.IsGreaterThanOrEqualTo(uniformLoad.XEnd + vector.X, uniformLoad.XStart))
                {
                    uniformLoad.XEnd = uniformLoad.XEnd + vector.X;
                }
            }
        }
        /// <summary>
        /// ContainsPoint
        /// </summary>
        public override bool ContainsPoint(IProjection projection, Point point)
        {
            // Hit testing uses the stored outline, so a point counts as inside or on the edge only
            // for the band as last drawn.
            return this.points.Count > 0 && (Routines2D.CheckIfPointIsInPolygon(this.points, point.X, point.Y) != PointInPolygon.Outside);
        }
        /// <summary>
        /// Draw3D
        /// </summary>
        public override void Draw3D(GraphicsInfo info)
        {
            // Computed before the range check so maximumMagnitude is updated even when nothing is
            // drawn.
            loadSize = GetLoadSize();
            DrawingSupport.SetIEPDraw3D(info.Graphics);
            // A selected load gets a three-pixel pen and a narrower hatch.
            if (info.Selected)
            {
                DrawingSupport.Pen3D(DashStyle.Solid, 3, Color.DarkRed);
                DrawingSupport.Material3D(new HatchBrush(HatchStyle.NarrowVertical, Color.DarkRed, Color.Tomato));
            }
            else
            {
                DrawingSupport.Pen3D(DashStyle.Solid, 1, Color.DarkRed);
                DrawingSupport.Material3D(new HatchBrush(HatchStyle.Vertical, Color.DarkRed, Color.Tomato));
            }

            // A reversed range draws nothing and leaves points holding the previous outline.
            if (ComputeDoubles.IsGreaterThan(uniformLoad.XStart, uniformLoad.XEnd))
            {
                return;
            }

            
            // Stored in the field because the segment branch below extends this list in place.
            this.topCurveList = this.geometry.TopCurves.DetermineTopCurves(uniformLoad.XStart, uniformLoad.XEnd);
                
            // With no surfaces, the band sits on geometry.Bottom, while the distribution lines
            // start at height 0.
            if (geometry.Surfaces.Count == 0)
            {
                DrawUniformLoadWithoutSurface(info.Projection, uniformLoad.XStart, uniformLoad.XEnd, geometry.Bottom, loadSize);
                DrawDistributionLine(info.Projection, uniformLoad.XStart, 0, uniformLoad.XEnd, 0, loadSize);
                return;
            }
           
                // A zero-width load is placed on the top point directly above XStart.
                if (ComputeDoubles.IsNearEqual(uniformLoad.XStart, uniformLoad.XEnd))
                {
                    Point3D start = new Point3D(uniformLoad.XStart, 0, 0);
                    Point2D topPoint = new Point2D();
                    topPoint = geometry.TopPoint.Get2DTopPoint(start);
                    if (topPoint != null)
                    {
                        DrawUniformLoadWithoutSurface(info.Projection, uniformLoad.XStart, uniformLoad.XEnd, topPoint.Y, loadSize);
                        DrawDistributionLine(info.Projection, topPoint.X, topPoint.Y, topPoint.X, topPoint.Y, loadSize);
                        return;
                    }
                    //try at xpoint from nearest surface
                    Point3D p1 = new Point3D();
                    Point2D p2 = new Point2D();
                    // Refreshes MinGeometryX and MaxGeometryX before they are compared below.
                    geometry.UpdateMinMax();

                    if (uniformLoad.XStart > geometry.MaxGeometryX)
                    {
                        p1.X = uniformLoad.XStart;
                    }
                    else if (uniformLoad.XEnd < geometry.MinGeometryX)
                    {
                        p1.X = uniformLoad.XEnd;
                    }

                    p2 = geometry.TopPoint.GetNearest2DTopPoint(p1);
                    // If no nearest top point is found either, nothing is drawn and points keeps
                    // the previous outline.
                    if (p2 != null)
                    {
                        DrawUniformLoadWithoutSurface(info.Projection, uniformLoad.XStart, uniformLoad.XEnd, p2.Y, loadSize);
                        DrawDistributionLine(info.Projection, uniformLoad.XStart, p2.Y, uniformLoad.XEnd, p2.Y, loadSize);
                        return;
                    }
                }
                else if (topCurveList.Count == 0)
                {
                    // A load with width but no top curves beneath it gets a flat band at the
                    // height of the nearest top point, chosen by the same side test as above.
                    Point3D startPoint = new Point3D();
                    Point2D topPoint = new Point2D();
                    geometry.UpdateMinMax();

                    if (uniformLoad.XStart > geometry.MaxGeometryX)
                    {
                        startPoint.X = uniformLoad.XStart;
                    }
                    else if (uniformLoad.XEnd < geometry.MinGeometryX)
                    {
                        startPoint.X = uniformLoad.XEnd;
                    }

                    topPoint = geometry.TopPoint.GetNearest2DTopPoint(startPoint);

                    if (topPoint != null)
                    {
                        DrawUniformLoadWithoutSurface(info.Projection, uniformLoad.XStart, uniformLoad.XEnd, topPoint.Y, loadSize);
                        DrawDistributionLine(info.Projection, uniformLoad.XStart, topPoint.Y, uniformLoad.XEnd, topPoint.Y, loadSize);
                        return;
                    }
                }
                else if (topCurveList.Count > 0)
                {
                    // Extends the surface horizontally at its last height out to XEnd; for
                    // example, a last segment ending at (10, 3) with XEnd 12 adds the segment (10,
                    // 3) to (12, 3).
                    if (uniformLoad.XEnd > topCurveList[topCurveList.Count - 1].EndPoint.X)
                    {
                        UnCoveredPart tcl = new UnCoveredPart(topCurveList[topCurveList.Count - 1].EndPoint, new Point2D(uniformLoad.XEnd, topCurveList[topCurveList.Count - 1].EndPoint.Y));
                        topCurveList.Add(tcl);
                    }
                    // Same extension on the left, at the first segment's start height.
                    if (uniformLoad.XStart < topCurveList[0].StartPoint.X)
                    {
                        UnCoveredPart tcl = new UnCoveredPart(new Point2D(uniformLoad.XStart, topCurveList[0].StartPoint.Y), topCurveList[0].StartPoint);
                        topCurveList.Insert(0, tcl);
                    }

                    // Outline order: the bottom edge runs left to right along the segment
                    // endpoints, then the top edge, raised by loadSize, runs back right to left.
                    // For n segments this gives 2n + 2 points.
                    List<Point3D> points = new List<Point3D>();
                    points.Add(GetScreenPoint(info.Projection, topCurveList[0].StartPoint.X, topCurveList[0].StartPoint.Y));
                    for (int i = 0; i < topCurveList.Count; i++)
                    {
                        points.Add(GetScreenPoint(info.Projection, topCurveList[i].EndPoint.X, topCurveList[i].EndPoint.Y));
                    }
                    points.Add(GetScreenPoint(info.Projection, topCurveList[topCurveList.Count - 1].EndPoint.X, topCurveList[topCurveList.Count - 1].EndPoint.Y + loadSize));
                    for (int i = topCurveList.Count - 1; i >= 0; i--)
                    {
                        points.Add(GetScreenPoint(info.Projection, topCurveList[i].StartPoint.X, topCurveList[i].StartPoint.Y + loadSize ));
                    }

                    // Keeps the X and Z screen coordinates as the 2D outline for ContainsPoint and
                    // DrawLabel.
                    this.points.Clear();
                    foreach (Point3D point in points)
                    {
                        this.points.Add(point.GetPointXZ());
                    }

                    DrawingSupport.SetIEPDraw3D(info.Graphics);
                    DrawingSupport.CreateConvexPolygonBox(points);
                    // The end lines start at the surface heights of the first and last segments,
                    // which can differ on sloping ground.
                    DrawDistributionLine(info.Projection, uniformLoad.XStart, topCurveList[0].StartPoint.Y, uniformLoad.XEnd, topCurveList[topCurveList.Count - 1].EndPoint.Y, loadSize);
                }
        }
        /// <summary>
        /// A press within 5 screen pixels of an end drags only that end. The left end is tested
        /// first, so on a band narrower than that the left end wins. Any other press moves the
        /// whole load.
        /// </summary>
        public override void OnBeginDrag(IProjection projection, Point3D aBeginDragDropPoint, bool isIndividualDrag)
        {
            Point3D pointLeft = GetScreenPoint(projection, uniformLoad.XStart, 0);
            Point3D pointRight = GetScreenPoint(projection, uniformLoad.XEnd, 0);
            Point3D pointBegin = GetScreenPoint(projection, aBeginDragDropPoint);

            double xLeftDif = Math.Abs(pointBegin.X - pointLeft.X);
            double xRightDif = Math.Abs(pointBegin.X - pointRight.X);
            if (xLeftDif <= 5)
            {
                dragType = DragType.XleftDrag;
            }
            else if (xRightDif <= 5)
            {
                dragType = DragType.XRightDrag;
            }
            else
            {
                dragType = DragType.NormalDrag;
            }
        }
        /// <summary>
        /// DrawLabel
        /// </summary>
        public override void DrawLabel(GraphicsInfo info)
        {
            Brush redBrush = Brushes.DarkRed;
            Brush lightRedBrush = Brushes.LightSalmon;
            Brush redBackBrush = new SolidBrush(DrawingSupport.GetDarkerColor(Color.DarkRed));

            // The label sits at the centroid of the last drawn outline; a NaN centroid skips the
            // label.
            var centroid = Routines2D.DeterminePolygonCentroid(points);
            if (double.IsNaN(centroid.X)) return;

            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even value,
            // rather than truncating.
            Point screenPoint = new Point(Convert.ToInt32(centroid.X), Convert.ToInt32(centroid.Y));

            DrawingSupport.DrawLabelAtPoint(info, screenPoint, uniformLoad.Name, redBrush, lightRedBrush, redBackBrush);
        }
        #endregion

        #region private methods

        /// <summary>
        /// private method
        /// used in Draw3D when no surfaces exist
        /// the geometry.bottom is used as input
        /// </summary>
        private void DrawUniformLoadWithoutSurface(IProjection projection, double XStart, double XEnd, double Z, double aLoadSize)
        {
            // Rectangle from height Z up to Z + aLoadSize; callers pass either the geometry bottom
            // or a top point's Y.
            List<Point3D> points = new List<Point3D>();
            points.Add(GetScreenPoint(projection, XStart, Z));
            points.Add(GetScreenPoint(projection, XEnd, Z));
            points.Add(GetScreenPoint(projection, XEnd, Z + aLoadSize));
            points.Add(GetScreenPoint(projection, XStart, Z + aLoadSize));

            // Replaces the stored outline so hit tests and the label follow this rectangle.
            this.points.Clear();
            foreach (Point3D point in points)
            {
                this.points.Add(point.GetPointXZ());
            }

            DrawingSupport.CreateConvexPolygonBox(points);
        }
        /// <summary>
        /// DrawDistributionLine
        /// </summary>
        private void DrawDistributionLine(IProjection projection, double StartX, double StartY, double EndX, double EndY, double aLoadSize)
        {
            // Draws two dotted lines of length aLoadSize, one from each end point. Each points
            // along −Z rotated about the Y axis by the distribution angle, with opposite signs at
            // the two ends so they tilt in opposite directions.
            Point3D scaledPoint = new Point3D();
            Point3D p = new Point3D();
            Vector3D yvector = new Vector3D(0, 1, 0);
            yvector.Normalize();


            Vector3D vector = new Vector3D(0, 0, -1);
            // DistributionAngle is in degrees; the rotation works in radians.
            double angx = uniformLoad.DistributionAngle * Constants.CDegreeToRad;

            vector.Init(0, 0, -1);
            vector.RotateVectorAroundAxis(yvector, angx);
            vector.Normalize();
            DrawingSupport.Pen3D(DashStyle.Dot, 1, Color.Black);
            // The line length equals the band height, so a zero or negative load size gives a
            // zero-length or reversed line.
            vector = vector * aLoadSize;

            p = new Point3D(StartX, 0, StartY);
            // World point (X, 0, Y) is converted to drawing coordinates, and the direction vector
            // is added afterwards in those same coordinates.
            this.GetScaled3DPoint(projection, p, ref scaledPoint);

            DrawingSupport.Line3D(scaledPoint.X, scaledPoint.Y, scaledPoint.Z, scaledPoint.X + vector.X, scaledPoint.Y + vector.Y, scaledPoint.Z + vector.Z);

            vector.Init(0, 0, -1);
            vector.RotateVectorAroundAxis(yvector, -angx);
            vector.Normalize();
            vector = vector * aLoadSize;

            p = new Point3D(EndX, 0, EndY);
            this.GetScaled3DPoint(projection, p, ref scaledPoint);

            DrawingSupport.Line3D(scaledPoint.X, scaledPoint.Y, scaledPoint.Z, scaledPoint.X + vector.X, scaledPoint.Y + vector.Y, scaledPoint.Z + vector.Z);
        }
        /// <summary>
        /// GetLoadSize
        /// </summary>
        private double GetLoadSize()
        {
            // A zero magnitude returns 0 before any division, even when maximumMagnitude is also
            // zero.
            if (uniformLoad.Magnitude == 0)
            {
                return 0;
            }
            else
            {
                // The largest magnitude maps to 5 units and the sign is kept. For example,
                // magnitude 10 with maximum 20 gives 2.5; -10 gives -2.5; 30 with maximum 20 first
                // makes the maximum 30 and then gives 5.
                double absoluteValueMagnitude = Math.Abs(uniformLoad.Magnitude);
                if (absoluteValueMagnitude > Math.Abs(maximumMagnitude))
                {
                    maximumMagnitude = uniformLoad.Magnitude;
                    return uniformLoad.Magnitude * 5 / Math.Abs(maximumMagnitude);
                }
                else
                {
                    return uniformLoad.Magnitude * 5 / Math.Abs(maximumMagnitude);
                }

            }
        }
        #endregion
    }
}
