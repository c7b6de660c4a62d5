/*
 * Draws a tree symbol on a slope cross-section in the X–Z plane and lets the user pick and drag
 * it. Draw3D builds the roots, trunk, crown and a wind arrow from the TreeOnSlope data. While
 * drawing, it stores the crown outline, the trunk segment and the selector handle in pixel
 * coordinates, and ContainsPoint later uses them for hit testing. ContainsPoint also sets the
 * selector flag, which decides whether UpdateDataDragDrop changes only the tree's height or moves
 * the tree along the ground surface. The root base level in rootBase and the tree top in
 * point2DTreeLine are shared by drawing, labelling and dragging, so DrawLabel and hit tests
 * reflect the most recent Draw3D.
 */
using Quarovan.Geometry;
using Quarovan.Geometry.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    /// <summary>
    /// This class represents a tree on a slope.
    /// </summary>
    public class DrawingTreeOnSlope : DrawingObject
    {
        /// <summary>
        /// Upper limit for the tree's Z. Draw3D clamps larger values down to it, and the trunk and
        /// crown drawers check against it before drawing.
        /// </summary>
        private const int MAX_TREESIZE = 10000000;
        #region Private Data

        /// <summary>
        /// Set through SetDataObject. Every drawing and drag method reads it without a null check,
        /// so it must be set before any of them runs.
        /// </summary>
        private TreeOnSlope dataTreeOnSlope;
        /// <summary>
        /// Ground level under the tree, in model units. It is set through Rootbase or recomputed
        /// from the geometry surface while dragging, and it is the bottom of the trunk and the top
        /// of the roots.
        /// </summary>
        private double rootBase;
        /// <summary>
        /// True when the last hit test picked the selector handle with Control held.
        /// UpdateDataDragDrop then changes only Z instead of moving the tree.
        /// </summary>
        private bool selector;
        /// <summary>
        /// Crown outline in pixel coordinates, rebuilt by CrownLines. ContainsPoint treats an empty
        /// list as not yet drawn and reports no hit.
        /// </summary>
        private readonly List<Point2D> polyPoints = new List<Point2D>();
        /// <summary>
        /// Outline of the selector handle in pixels. It is filled only when Draw3D runs on a
        /// selected tree with Control held.
        /// </summary>
        private readonly List<Point2D> polySelector = new List<Point2D>();
        /// <summary>
        /// Tree top (X, Z) in model units. TrunkLines, ArrowLines and the selector step refresh it,
        /// and CrownLines and DrawLabel read whatever value was stored last.
        /// </summary>
        private Point2D point2DTreeLine = new Point2D();
        /// <summary>
        /// Reusable vertex buffer in pixels. CrownLines and ArrowLines each clear and refill it
        /// before passing it to ConvexPolygon3D.
        /// </summary>
        private List<Point3D> points = new List<Point3D>();
        /// <summary>
        /// Pixel end points of the right trunk outline, top first and then base. ContainsPoint uses
        /// them as the trunk segment.
        /// </summary>
        private List<Point3D> trunkPoints = new List<Point3D>();
        /// <summary>
        /// One twentieth of the tree length, recomputed by TrunkLines. Until the first trunk
        /// drawing it keeps the initial 5.
        /// </summary>
        private double trunkWidth = 5;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DrawingTreeOnSlope()
        {
            selector = false;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the base of tree.
        /// </summary>
        public double Rootbase
        {
            get { return rootBase; }
            set { rootBase = value; }
        }

        /// <summary>
        /// Length in model units of the wind arrow shaft drawn by ArrowLines. It is static, so
        /// changing it affects every tree drawing.
        /// </summary>
        private static int loadsSize = 5;
        /// <summary>
        /// Gets or sets the size of loads.
        /// </summary>
        public static int LoadsSize
        {
            get { return DrawingTreeOnSlope.loadsSize; }
            set { DrawingTreeOnSlope.loadsSize = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the drawing object's data.
        /// </summary>
        /// <param name="aDataObject">A data object belonging to the drawing object.</param>
        public override void SetDataObject(object aDataObject)
        {
            // The cast throws InvalidCastException for any non-null object that is not a
            // TreeOnSlope.
            dataTreeOnSlope = (TreeOnSlope)aDataObject;
        }

        /// <summary>
        /// Gets the data associated with this drawing object.
        /// </summary>
        public override object GetDataObject()
        {
            return dataTreeOnSlope;
        }

        /// <summary>
        /// See if the point is in the trunk or the point is in the crown polygon.
        /// </summary>
        public override bool ContainsPoint(IProjection projection, System.Drawing.Point point)
        {
            // polyPoints stays empty until the crown has been drawn, so nothing can be hit before
            // the first Draw3D.
            if (polyPoints.Count > 0)
            {
                // With Control held, the selector handle is tested first, and a hit there turns on
                // height-only dragging. Once selector is true, the handle test is skipped and the
                // normal crown and trunk test follows, leaving selector set.
                if (Control.ModifierKeys == Keys.Control)
                {
                    if ( !selector && Routines2D.CheckIfPointIsInPolygon(polySelector, point.X, point.Y) != PointInPolygon.Outside)
                    {
                        selector = true;
                        return true;
                    }
                }
                else
                {
                    // Releasing Control returns to normal moving on the next hit test.
                    selector = false;
                }
                // Without a drawn trunk segment the tree cannot be hit, even inside the crown.
                if (trunkPoints.Count >= 2)
                {
                    // A point outside the crown may still lie on the trunk. The tolerance is
                    // trunkWidth but never less than 5; for example, a trunk width of 0.5 gives a
                    // tolerance of 5.
                    if (Routines2D.CheckIfPointIsInPolygon(polyPoints, point.X, point.Y) == PointInPolygon.Outside)
                    {
                        return Routines2D.DoesPointExistInLine(trunkPoints[0].GetPointXZ(), trunkPoints[1].GetPointXZ(), new Point2D(point.X, point.Y), trunkWidth < 5 ? 5 : trunkWidth);
                    }

                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Updates the data tree given x-, y- or z-position while dragging in stead of moving the tree.
        /// </summary>
        public override void UpdateDataDragDrop(Point3D aBeginDragPoint, Vector3D vector)
        {
            // Without geometry, or with no surfaces, there is no ground to follow, so the vector
            // is applied directly: all three components when moving, or only Z in height mode.
            GeometryData geometryData = dataTreeOnSlope.StabilityModel.GeometryData;
            if ((geometryData == null) || ((geometryData != null) && (geometryData.Surfaces.Count == 0)))
            {
                if (selector)
                {
                    dataTreeOnSlope.Z += vector.Z;
                }
                else
                {
                    dataTreeOnSlope.X += vector.X;
                    dataTreeOnSlope.Y += vector.Y;
                    dataTreeOnSlope.Z += vector.Z;
                }
                return;
            }

            // In height mode, Z follows the drag but is kept no lower than the ground at the
            // tree's X, and rootBase is refreshed in the same step.
            if (selector)
            {
                dataTreeOnSlope.Z += vector.Z;
                Point3D aPoint = new Point3D(dataTreeOnSlope.X, 0, 0);
                Point2D newPoint = geometryData.TopPoint.Get2DTopPoint(aPoint);
                // When the geometry returns no top point at this X, the geometry's Bottom serves
                // as ground level.
                rootBase = newPoint != null ? newPoint.Y : geometryData.Bottom;
                if (dataTreeOnSlope.Z < rootBase)
                {
                    dataTreeOnSlope.Z = rootBase;
                }
                return;
            }

            // Normal mode moves the tree only horizontally and keeps its height above ground, so
            // vector.Y and vector.Z are ignored. For example, X 10, ground 3 and Z 8 give diff 5;
            // dragging by 4 to X 14, where the ground is 6, gives Z 11 and rootBase 6.
            Point3D aPoint2 = new Point3D(dataTreeOnSlope.X, 0, 0);
            Point2D newPoint2 = geometryData.TopPoint.Get2DTopPoint(aPoint2);
            double diff = dataTreeOnSlope.Z;
            if (newPoint2 != null)
            {
                diff -= newPoint2.Y;
            }
            else
            {
                diff -= geometryData.Bottom;
            }

            // X is changed before the ground is sampled again, so the new height is measured at
            // the new position.
            dataTreeOnSlope.X += vector.X;
            Point3D aPoint3 = new Point3D(dataTreeOnSlope.X, 0, 0);
            Point2D newPoint3 = geometryData.TopPoint.Get2DTopPoint(aPoint3);
            if (newPoint3 != null)
            {
                rootBase = newPoint3.Y;
                dataTreeOnSlope.Z = newPoint3.Y + diff;
            }
            else
            {
                rootBase = geometryData.Bottom;
                dataTreeOnSlope.Z = geometryData.Bottom + diff;
            }
        }
        #endregion

        #region Protected Methods


        /// <summary>
        /// 3D Drawing of the tree on slope.
        /// </summary>
        public override void Draw3D(GraphicsInfo info)
        {
            // With zero wind force nothing is drawn, and the stored pixel outlines keep their
            // values from the last drawing.
            if (dataTreeOnSlope.WindForce == 0)
            {
                return;
            }

            DrawingSupport.SetIEPDraw3D(info.Graphics);
            DrawingSupport.ColorMaterial3D(System.Drawing.Color.Black);
            DrawingSupport.Pen3D(DashStyle.Solid, 1, System.Drawing.Color.Black);

            // The clamp writes back into the data object, so a too-large Z is changed permanently,
            // not only for drawing.
            if (dataTreeOnSlope.Z > MAX_TREESIZE)
            {
                dataTreeOnSlope.Z = MAX_TREESIZE;
            }

            // The order matters. TrunkLines stores the tree top and trunkWidth that CrownLines
            // reads, and ArrowLines refreshes the tree top that DrawLabel reads later.
            RootLines(info);
            TrunkLines(info.Projection);
            CrownLines(info);
            ArrowLines(info);

            // The selector handle is drawn at the tree top only for a selected tree with Control
            // held, and its outline is kept for ContainsPoint.
            if (info.Selected && Control.ModifierKeys == Keys.Control)
            {
                // update point selector
                DrawingSupport.Pen3D(DashStyle.Solid, 1, System.Drawing.Color.Black);
                DrawingSupport.Brush3D(System.Drawing.Color.Yellow);
                point2DTreeLine = new Point2D(dataTreeOnSlope.X, dataTreeOnSlope.Z);
                Point3D point3DTreeLine = new Point3D(point2DTreeLine.X, 0, point2DTreeLine.Y);
                Point3D scaled3DPointT = new Point3D();
                GetScaled3DPoint(info.Projection, point3DTreeLine, ref scaled3DPointT);
                polySelector.Clear();
                polySelector.AddRange(DrawingSupport.DrawSelector(info, scaled3DPointT.GetPointXZ(), 4, 4));
            }
        }

        /// <summary>
        /// 3D Drawing of the tree labels.
        /// </summary>
        public override void DrawLabel(GraphicsInfo info)
        {
            // Same condition as Draw3D, so a label appears only for a drawn tree.
            if (dataTreeOnSlope.WindForce == 0)
            {
                return;
            }

            // A quarter of the tree length is the crown radius. Converted to pixels below, it
            // gives the vertical shift that puts the label on the crown circle, 5 pixels right of
            // the centre.
            double offZ = (point2DTreeLine.Y - rootBase) / 4;
            // convert this point to pixels
            Point3D point3DTreeLine = new Point3D(point2DTreeLine.X, 0, point2DTreeLine.Y);
            GetScaled3DPoint(info.Projection, point3DTreeLine, ref point3DTreeLine);

            // convert this point to pixels
            Point3D point3DoffZ = new Point3D(point2DTreeLine.X, 0, point2DTreeLine.Y - offZ);
            GetScaled3DPoint(info.Projection, point3DoffZ, ref point3DoffZ);

            // Difference of the two pixel Z values. For example, if one model unit maps to 10
            // pixels and the tree is 10 units tall, offZ is 2.5 and diffZ has a magnitude of 25.
            double diffZ = point3DTreeLine.Z - point3DoffZ.Z;
            Point2D point2DTreeLineNew = new Point2D(point3DTreeLine.X, point3DTreeLine.Z);
            double x = point2DTreeLineNew.X;
            double y = point2DTreeLineNew.Y + diffZ;
            DrawingSupport.DrawLabelAtPoint(info, new System.Drawing.Point(Convert.ToInt32(x) + 5, Convert.ToInt32(y)), this.dataTreeOnSlope.ToString(), System.Drawing.Brushes.Black, System.Drawing.Brushes.ForestGreen, System.Drawing.Brushes.Black, System.Drawing.ContentAlignment.MiddleLeft);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// 3D Drawing the trunk of the tree
        /// </summary>
        private void TrunkLines(IProjection projection)
        {
            // Nothing is drawn unless Z is less than MAX_TREESIZE, as ComputeDoubles compares it.
            if (!ComputeDoubles.IsLessThan(dataTreeOnSlope.Z, MAX_TREESIZE))
            {
                return;
            }

            // A tree of zero length has no trunk, and trunkPoints then keeps its previous content.
            if (ComputeDoubles.IsNearEqual(dataTreeOnSlope.Z, rootBase))
            {
                return;
            }

            DrawingSupport.ColorMaterial3D(System.Drawing.Color.Red);
            // CrownLines reads this stored tree top next in Draw3D.
            point2DTreeLine = new Point2D(dataTreeOnSlope.X, dataTreeOnSlope.Z);

            // For example, Z 20 and rootBase 10 give a length of 10, trunkWidth 0.5, off3Xl
            // 0.0125, offX 0.059375 and offZ 2.5. The trunk then runs from Z 17.5 down to 10,
            // ending at the bottom of the crown circle.
            double lengthOfTree = point2DTreeLine.Y - rootBase;
            // trunkWidth also serves as the hit tolerance in ContainsPoint.
            trunkWidth = lengthOfTree / 20;
            double off3Xl = trunkWidth / 40;
            double offX = (trunkWidth / 2 - off3Xl) / 4;
            double offZ = lengthOfTree / 4;

            // Right trunk outline, off3Xl to the right of the centre line, from the bottom of the
            // crown to the ground.
            double xr = point2DTreeLine.X + off3Xl;
            Point3D point3DTreeLine = new Point3D(xr, 0, (point2DTreeLine.Y - offZ));
            Point3D point3DTreeBase = new Point3D(xr, 0, rootBase);
            // convert this point to pixels
            GetScaled3DPoint(projection, point3DTreeLine, ref point3DTreeLine);

            // convert this point to pixels
            GetScaled3DPoint(projection, point3DTreeBase, ref point3DTreeBase);
            DrawingSupport.Line_Symbol3D(point3DTreeLine.X, point3DTreeLine.Z, point3DTreeBase.X, point3DTreeBase.Z);

            // Only the right outline is kept for hit testing.
            trunkPoints.Clear();
            trunkPoints.Add(point3DTreeLine);
            trunkPoints.Add(point3DTreeBase);

            // Left trunk outline, mirrored about the tree's X.
            double xl = point2DTreeLine.X - off3Xl;
            Point3D point3DTreeLineLeft = new Point3D(xl, 0, (point2DTreeLine.Y - offZ));
            Point3D point3DTreeBaseLeft = new Point3D(xl, 0, rootBase);

            // convert this point to pixels
            GetScaled3DPoint(projection, point3DTreeLineLeft, ref point3DTreeLineLeft);

            // convert this point to pixels
            GetScaled3DPoint(projection, point3DTreeBaseLeft, ref point3DTreeBaseLeft);
            DrawingSupport.Line_Symbol3D(point3DTreeLineLeft.X, point3DTreeLineLeft.Z, point3DTreeBaseLeft.X, point3DTreeBaseLeft.Z);

            // drawing the tree's scales
            double xmid = point2DTreeLine.X + offX;

            // Four vertical bark lines on the right, each offX further out, alternating black and
            // red. With the example numbers they sit from X + 0.059375 out to X + 0.2375, which
            // equals trunkWidth/2 − off3Xl. Their tops use 0.99 of offZ, so they end slightly
            // above the outline tops.
            for (int i = 0; i <= 3; i++)
            {
                Point3D pnt = new Point3D(xmid, 0, (point2DTreeLine.Y - (offZ * 0.99)));
                Point3D pnt2 = new Point3D(xmid, 0, rootBase);
                if (i == 0 || i == 2)
                {
                    DrawingSupport.ColorMaterial3D(System.Drawing.Color.Black);
                }
                else if (i == 1 || i == 3)
                {
                    DrawingSupport.ColorMaterial3D(System.Drawing.Color.Red);
                }
                GetScaled3DPoint(projection, pnt, ref pnt);
                GetScaled3DPoint(projection, pnt2, ref pnt2);
                DrawingSupport.Line_Symbol3D(pnt.X, pnt.Z, pnt2.X, pnt2.Z);
                xmid = xmid + offX;
            }

            // The same four bark lines, mirrored to the left of the tree's X.
            double xmidLeft = point2DTreeLine.X - offX;

            for (int i = 0; i <= 3; i++)
            {
                Point3D pnt = new Point3D(xmidLeft, 0, (point2DTreeLine.Y - (offZ * 0.99)));
                Point3D pnt2 = new Point3D(xmidLeft, 0, rootBase);
                if (i == 0 || i == 2)
                {
                    DrawingSupport.ColorMaterial3D(System.Drawing.Color.Black);
                }
                else if (i == 1 || i == 3)
                {
                    DrawingSupport.ColorMaterial3D(System.Drawing.Color.Red);
                }
                GetScaled3DPoint(projection, pnt, ref pnt);
                GetScaled3DPoint(projection, pnt2, ref pnt2);
                DrawingSupport.Line_Symbol3D(pnt.X, pnt.Z, pnt2.X, pnt2.Z);
                xmidLeft = xmidLeft - offX;
            }
        }

        /// <summary>
        /// 3D drawing the arrows
        /// </summary>
        private void ArrowLines(GraphicsInfo info)
        {
            // Refreshes the tree top from the data, because TrunkLines may have returned before
            // setting it.
            point2DTreeLine = new Point2D(dataTreeOnSlope.X, dataTreeOnSlope.Z);

            // Selected trees get a ForestGreen arrow, others DarkGreen.
            if (info.Selected)
            {
                DrawingSupport.Pen3D(DashStyle.Solid, 1, System.Drawing.Color.ForestGreen);
                DrawingSupport.ColorMaterial3D(System.Drawing.Color.ForestGreen);
            }
            else
            {
                DrawingSupport.ColorMaterial3D(System.Drawing.Color.DarkGreen);
            }

            Point3D point3DTreeLine = new Point3D(point2DTreeLine.X, 0, point2DTreeLine.Y);
            Point3D scaled3DPoint = new Point3D();
            // The first vertex is the tree top, which becomes the arrow tip.
            points.Clear();

            // convert this point to pixels
            GetScaled3DPoint(info.Projection, point3DTreeLine, ref scaled3DPoint);
            points.Add(new Point3D(scaled3DPoint.X, scaled3DPoint.Y, scaled3DPoint.Z));

            // A positive wind force gives a head with its tip at the tree top, barbs 2 units to
            // the left and 1 above and below, and a notch point 1 unit left. The shaft then runs
            // left from the notch to LoadsSize units left of the tree. For example, a top of (10,
            // 20) gives head points (10,20), (8,21), (9,20), (8,19) and a shaft from (9,20) to
            // (5,20).
            if (dataTreeOnSlope.WindForce > 0D)
            {
                // arrow to the wind right side
                double arrow1X = point2DTreeLine.X - 2;
                double arrow1Y = point2DTreeLine.Y + 1;
                Point3D point3DArrow1 = new Point3D(arrow1X, 0, arrow1Y);
                // convert this point to pixels
                GetScaled3DPoint(info.Projection, point3DArrow1, ref scaled3DPoint);
                points.Add(new Point3D(scaled3DPoint.X, scaled3DPoint.Y, scaled3DPoint.Z));

                double arrow2X = point2DTreeLine.X - 1;
                double arrow2Y = point2DTreeLine.Y; ;
                Point3D point3DArrow2 = new Point3D(arrow2X, 0, arrow2Y);
                // convert this point to pixels
                GetScaled3DPoint(info.Projection, point3DArrow2, ref scaled3DPoint);
                points.Add(new Point3D(scaled3DPoint.X, scaled3DPoint.Y, scaled3DPoint.Z));

                double arrow3X = point2DTreeLine.X - 2;
                double arrow3Y = point2DTreeLine.Y - 1;
                Point3D point3DArrow3 = new Point3D(arrow3X, 0, arrow3Y);
                // convert this point to pixels
                GetScaled3DPoint(info.Projection, point3DArrow3, ref scaled3DPoint);
                points.Add(new Point3D(scaled3DPoint.X, scaled3DPoint.Y, scaled3DPoint.Z));

                DrawingSupport.ConvexPolygon3D(points, null);

                Point3D scaledPoint3D = new Point3D();
                // convert this point to pixels
                GetScaled3DPoint(info.Projection, point3DArrow2, ref scaledPoint3D);
                double arr3X = point2DTreeLine.X - DrawingTreeOnSlope.LoadsSize;
                double arr3Y = point2DTreeLine.Y; ;
                Point3D point3DArr3 = new Point3D(arr3X, 0, arr3Y);
                // convert this point to pixels
                GetScaled3DPoint(info.Projection, point3DArr3, ref scaled3DPoint);
                DrawingSupport.Line3D(scaledPoint3D.X, scaledPoint3D.Y, scaledPoint3D.Z,
                    scaled3DPoint.X, scaled3DPoint.Y, scaled3DPoint.Z);
            }

            // A negative wind force mirrors the arrow to the right of the tree top, so it points
            // left at the tree.
            if (dataTreeOnSlope.WindForce < 0D)
            {
                // arrow to the wind left side
                double arrow1X = point2DTreeLine.X + 2;
                double arrow1Y = point2DTreeLine.Y + 1;
                Point3D point3DArrow1 = new Point3D(arrow1X, 0, arrow1Y);
                // convert this point to pixels
                GetScaled3DPoint(info.Projection, point3DArrow1, ref scaled3DPoint);
                points.Add(new Point3D(scaled3DPoint.X, scaled3DPoint.Y, scaled3DPoint.Z));

                double arrow2X = point2DTreeLine.X + 1;
                double arrow2Y = point2DTreeLine.Y; ;
                Point3D point3DArrow2 = new Point3D(arrow2X, 0, arrow2Y);
                // convert this point to pixels
                GetScaled3DPoint(info.Projection, point3DArrow2, ref scaled3DPoint);
                points.Add(new Point3D(scaled3DPoint.X, scaled3DPoint.Y, scaled3DPoint.Z));

                double arrow3X = point2DTreeLine.X + 2;
                double arrow3Y = point2DTreeLine.Y - 1;
                Point3D point3DArrow3 = new Point3D(arrow3X, 0, arrow3Y);
                // convert this point to pixels
                GetScaled3DPoint(info.Projection, point3DArrow3, ref scaled3DPoint);
                points.Add(new Point3D(scaled3DPoint.X, scaled3DPoint.Y, scaled3DPoint.Z));

                DrawingSupport.ConvexPolygon3D(points, null);

                Point3D scaledPoint3D = new Point3D();
                // convert this point to pixels
                GetScaled3DPoint(info.Projection, point3DArrow2, ref scaledPoint3D);
                double arr3X = point2DTreeLine.X + LoadsSize;
                double arr3Y = point2DTreeLine.Y; ;
                Point3D point3DArr3 = new Point3D(arr3X, 0, arr3Y);
                // convert this point to pixels
                GetScaled3DPoint(info.Projection, point3DArr3, ref scaled3DPoint);
                DrawingSupport.Line3D(scaledPoint3D.X, scaledPoint3D.Y, scaledPoint3D.Z,
                    scaled3DPoint.X, scaled3DPoint.Y, scaled3DPoint.Z);
            }
        }

        /// <summary>
        /// Draws the root zone as five horizontal lines centred on the tree's X. The first is at
        /// rootBase and spans WidthOfRootZone; each of the next four is offX narrower and offZ
        /// lower. For example, a width of 2 gives offX 0.4 and offZ 0.1, so the widths are 2, 1.6,
        /// 1.2, 0.8 and 0.4, from rootBase down to rootBase − 0.4. Unselected trees use the pen set
        /// in Draw3D.
        /// </summary>
        private void RootLines(GraphicsInfo info)
        {
            if (info.Selected)
            {
                DrawingSupport.Pen3D(DashStyle.Solid, 2, System.Drawing.Color.ForestGreen);
            }

            double rootX = dataTreeOnSlope.WidthOfRootZone;
            double offX = rootX / 5;
            double offZ = offX / 4;
            Point2D roots = new Point2D(dataTreeOnSlope.X, dataTreeOnSlope.Z);
            double xrl = roots.X - rootX / 2;
            double xrr = roots.X + rootX / 2;
            double z = rootBase;
            // bottom root line
            Point3D point3DRootLeft = new Point3D(xrl, 0, z);
            Point3D point3DRootRight = new Point3D(xrr, 0, z);

            // Root zones narrower than 0.2 are not drawn, though the loop below still does its
            // arithmetic.
            if (dataTreeOnSlope.WidthOfRootZone >= 0.2)
            {
                // convert this point to pixels
                GetScaled3DPoint(info.Projection, point3DRootLeft, ref point3DRootLeft);
                GetScaled3DPoint(info.Projection, point3DRootRight, ref point3DRootRight);

                DrawingSupport.Line3D(point3DRootLeft.X, point3DRootLeft.Y, point3DRootLeft.Z,
                    point3DRootRight.X, point3DRootRight.Y, point3DRootRight.Z);
            }

            double rootWidth = rootX - offX;
            double rootZ = rootBase - offZ;

            // root lines for the next 4 lines
            for (int i = 0; i <= 3; i++)
            {
                double xl = roots.X - rootWidth / 2;
                double xr = roots.X + rootWidth / 2;

                //left point of root line
                Point3D point3DRootLeft2 = new Point3D(xl, 0, rootZ);
                // right point of root line
                Point3D point3DRootRight2 = new Point3D(xr, 0, rootZ);

                // Steps down for the next pass; the points built above still use the current
                // level.
                rootZ = rootZ - offZ;
                rootWidth = rootWidth - offX;

                if (dataTreeOnSlope.WidthOfRootZone >= 0.2)
                {
                    // convert this point to pixels
                    GetScaled3DPoint(info.Projection, point3DRootLeft2, ref point3DRootLeft2);
                    GetScaled3DPoint(info.Projection, point3DRootRight2, ref point3DRootRight2);

                    DrawingSupport.Line3D(point3DRootLeft2.X, point3DRootLeft2.Y, point3DRootLeft2.Z,
                        point3DRootRight2.X, point3DRootRight2.Y, point3DRootRight2.Z);
                }
            }
        }

        /// <summary>
        /// 3D drawing the crown of the tree
        /// </summary>
        private void CrownLines(GraphicsInfo info)
        {
            // This check skips the crown only when Z is greater than the limit, while TrunkLines
            // also skips at values that are not less than it.
            if (ComputeDoubles.IsGreaterThan(dataTreeOnSlope.Z, MAX_TREESIZE))
            {
                return;
            }

            IProjection projection = info.Projection;
            // Relies on point2DTreeLine from TrunkLines or an earlier draw. The crown is a circle
            // centred on the tree top with a radius of a quarter of the tree length.
            double lengthOfTree = point2DTreeLine.Y - rootBase;
            double offZ = lengthOfTree / 4;

            // Only the Z difference of these two points is used, which gives the radius in pixels,
            // so X is left at 0.
            Point3D scaledPoint3D = new Point3D(0, 0, point2DTreeLine.Y);
            Point3D scaledPoint3DOffZ = new Point3D(0, 0, point2DTreeLine.Y - offZ);

            // convert this point to pixels
            GetScaled3DPoint(projection, scaledPoint3D, ref scaledPoint3D);

            // convert this point to pixels
            GetScaled3DPoint(projection, scaledPoint3DOffZ, ref scaledPoint3DOffZ);

            double diffZ = scaledPoint3D.Z - scaledPoint3DOffZ.Z;
            double scaledTreeZ = diffZ;
            // The same pixel radius is used for both axes, so the crown is a circle on screen.
            double scaledTreeX = diffZ;

            Point3D point3DCrownCenter = new Point3D(point2DTreeLine.X, 0, point2DTreeLine.Y);
            DrawingSupport.ColorMaterial3D(System.Drawing.Color.FromArgb(50, 200, 50));
            points.Clear();

            // convert this point to pixels
            GetScaled3DPoint(projection, point3DCrownCenter, ref point3DCrownCenter);
            Point2D point2DCrownCenter = new Point2D(point3DCrownCenter.X, point3DCrownCenter.Z);
            polyPoints.Clear();

            // Twenty steps of about π/10 radians trace the circle. Each point goes both into the
            // drawing buffer and into polyPoints for hit testing.
            for (int i = 0; i < 20; i++)
            {
                double xx = point2DCrownCenter.X + scaledTreeX * Math.Cos(i * 0.3141526);
                double yy = point2DCrownCenter.Y + scaledTreeZ * Math.Sin(i * 0.3141526);
                Point3D point3DCrownPoint = new Point3D(xx, 0, yy);
                points.Add(new Point3D(point3DCrownPoint.X, point3DCrownPoint.Y, point3DCrownPoint.Z));
                polyPoints.Add(point3DCrownPoint.GetPointXZ());
            }

            DrawingSupport.ConvexPolygon3D(points, null);
        }

        #endregion
    }
}
