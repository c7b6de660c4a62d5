/*
 * Keeps the stability view in step with the geometry's top surface by listening to the global data
 * event publisher from the static constructor. Created, deleted, changed and after-change events
 * are dispatched on the sender's type. SnapToTopPoint moves slip points onto the surface,
 * UpdateTopPoints refreshes tree and nail shapes, and UpdateTopCuves rescales uniform load shapes.
 * These read the shared static Geometry and SpatialEditor, so both must be assigned before such
 * events are raised. Shapes are found through SpatialEditor.GetShape, with the data object as the
 * key.
 */
using System;
using Quarovan.Geotechnics.GeotechnicalGeometry;
using Quarovan.Geometry;
using Quarovan.Geometry.Forms;
using Quarovan.Mathematics;
using System.Collections.Generic;
using System.Linq;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    public static class StabilityManager
    {
        private static SpatialEditor spatialEditor;
        /// <summary>
        /// Both flags gate OnPublisherChanged: while either is true, changes to trees, line loads
        /// and nails are not forwarded to UpdateTopPoints.
        /// </summary>
        private static bool isCreation;
        private static bool onTopPointUpdate;
        private static StressInGeometryViewSettings stressInGeometryViewSettings;
        private static GeometryData geometry;

        public static StressInGeometryViewSettings StressInGeometryViewSettings
        {
            get { return stressInGeometryViewSettings; }
        }

        public static SpatialEditor SpatialEditor
        {
            get { return spatialEditor; }
            set { spatialEditor = value; }
        }

        public static GeometryData Geometry
        {
            get { return geometry; }
            set { geometry = value; }
        }

        static StabilityManager()
        {
            spatialEditor = null;
            isCreation = false;
            onTopPointUpdate = false;
            stressInGeometryViewSettings = new StressInGeometryViewSettings();
            geometry = null;
            DataEventPublisher.OnCreated += PublisherCreated;
            DataEventPublisher.OnDeleted += PublisherDeleted;
            DataEventPublisher.OnChanged += OnPublisherChanged;
            DataEventPublisher.OnAfterChange += OnAfterChangePublisher;
        }

        /// <summary>
        /// Expects a GeometryPoint and moves it in place, taking X from the top point at its
        /// position and using that top point's Y as the surface height. Free points are only pushed
        /// down onto the surface, while start or end points are always placed on it. Example: a
        /// point at X 5, Z 10 under the surface point (5, 8) becomes (5, 0, 8) in both cases. At Z
        /// 6 it stays put, unless it is an end point, which is raised to Z 8.
        /// </summary>
        public static void SnapToTopPoint(object aPoint, bool aStartOrEndPoint)
        {
            var slipPoint = aPoint as GeometryPoint;
            var slipPoint2D = new Point2D(slipPoint.X, slipPoint.Z);
            var slipPoint3D = new Point3D(slipPoint.X, slipPoint.Y, slipPoint.Z);
            // Falls back to the point's own height. When no top point exists the comparison below
            // is then false, and a free point is left unchanged.
            double upValue = slipPoint.Z;
            if (Geometry.TopPoint.Get2DTopPoint(slipPoint3D) != null)
            {
                upValue = Geometry.TopPoint.Get2DTopPoint(slipPoint3D).Y;
            }
            if (!aStartOrEndPoint)
            {
                if (slipPoint2D.Y > upValue)
                {
                    var snapPoint = new Point3D(Geometry.TopPoint.Get2DTopPoint(slipPoint3D).X, 0, upValue);

                    slipPoint.X = snapPoint.X;
                    slipPoint.Y = snapPoint.Y;
                    slipPoint.Z = snapPoint.Z;
                }
            }
            else
            {
                Point3D snapPoint;
                if (Geometry.TopPoint.Get2DTopPoint(slipPoint3D) != null)
                {
                    snapPoint = new Point3D(Geometry.TopPoint.Get2DTopPoint(slipPoint3D).X, 0, upValue);
                }
                else
                {
                    // With no top point, an end point keeps its X and height, and only its Y is
                    // zeroed.
                    snapPoint = new Point3D(slipPoint2D.X, 0, upValue);
                }
                
                slipPoint.X = snapPoint.X;
                slipPoint.Y = snapPoint.Y;
                slipPoint.Z = snapPoint.Z;
            }
        }

        /// <summary>
        /// Only a UniformLoad sender that already has a shape is handled; all other senders are
        /// ignored. Only the sender's own shape receives the current Geometry.
        /// </summary>
        public static void UpdateTopCuves(object aSender)
        {
            if (aSender is UniformLoad)
            {
                var loadData = aSender as UniformLoad;
                var drawingObject = (IDrawingObject)SpatialEditor.GetShape(loadData);
                if (drawingObject != null)
                {
                    // Every uniform load shape receives the same CurrentMaximumMagnitude, the
                    // largest magnitude among all of them.
                    var resultList = new List<double>();

                    foreach (DrawingObject drawingOb in SpatialEditor.Shapes)
                    {
                        if (drawingOb is DrawingUniformLoad)
                        {
                            var dataObject = ((DrawingUniformLoad)drawingOb).GetDataObject();
                            var data = dataObject as UniformLoad;
                            resultList.Add(data.Magnitude);
                        }
                    }
                    // An ascending sort followed by a reverse puts the largest first. For
                    // magnitudes 3, 10 and 7 the list becomes 10, 7, 3, and 10 is used.
                    resultList.Sort();
                    resultList.Reverse();
                    foreach (DrawingObject drawingOb in SpatialEditor.Shapes)
                    {
                        if (drawingOb is DrawingUniformLoad)
                        {
                            ((DrawingUniformLoad)drawingOb).CurrentMaximumMagnitude = resultList[0];
                        }
                    }

                    var drawingGeometry = drawingObject as DrawingUniformLoad;
                    drawingGeometry.Geometry = Geometry;
                }
            }
        }

        /// <summary>
        /// A tree sender refreshes only its own shape, and a line load sender does nothing. Any
        /// other sender refreshes every tree shape and gives every nail shape the current Geometry.
        /// </summary>
        public static void UpdateTopPoints(object aSender)
        {
            if (aSender is TreeOnSlope)
            {
                UpdateTreeOnSlope(aSender);
                return;
            }
            if (aSender is LineLoad)
            {
                return;
            }
            // Iterates a copy of the shape collection, so the loop is not disturbed if Shapes
            // changes while shapes are updated.
            foreach (IShape shape in SpatialEditor.Shapes.ToArray())
            {
                if (shape is DrawingTreeOnSlope)
                {
                    object dataObject = shape.DataObject;
                    var data = dataObject as TreeOnSlope;
                    UpdateTreeOnSlope(data);
                }
                else if (shape is DrawingLineLoad)
                {
                } else if (shape is DrawingNail)
                {
                    object dataObject = shape.DataObject;
                    var data = dataObject as Nail;
                    var drawingObject = (IDrawingObject)SpatialEditor.GetShape(data);
                    var drawingNail = drawingObject as DrawingNail;
                    drawingNail.Geometry = Geometry;
                }
            }
        }

        /// <summary>
        /// Returns the editor's shape for the object through the ref argument. The cast throws if
        /// that shape is not a DrawingObject.
        /// </summary>
        public static void GetDataObject(IGeometryObject aSnapObjRef, ref DrawingObject aDrawingObject)
        {
            aDrawingObject = (DrawingObject)SpatialEditor.GetShape(aSnapObjRef);
        }

        private static void OnAfterChangePublisher(object aSender, EventArgs e)
        {
            // Tested first, so fixed slip circle points are skipped even if they would also match
            // a later type test.
            if (aSender is SlipCircleFixedPoint)
            {
                return;
            }
            if (aSender is TreeOnSlope)
            {
                UpdateTopPoints(aSender);
                return;
            }
            if (aSender is LineLoad)
            {
                UpdateTopPoints(aSender);
                return;
            }
            if (aSender is Nail)
            {
                UpdateTopPoints(aSender);
                return;
            }
            if (aSender is UniformLoad)
            {
                UpdateTopCuves(aSender);
                return;
            }
            if (aSender is GeometryPoint)
            {
                UpdateTopPoints(aSender);
            }
        }

        /// <summary>
        /// Acts only on changes published with the TopPoint type as sender and a non-empty object
        /// list; the first object is the one to align, and the flag after it is passed on.
        /// </summary>
        private static void OnPublisherChanged(object sender, PublishEventArgs e)
        {
            if (sender.Equals(typeof(TopPoint)) && e != null && (e.Objects != null) && ((e.Objects).Length > 0))
            {
                if ((e.Objects)[0] is SlipPlane || (e.Objects)[0] is SlipCircle || (e.Objects)[0] is HorizontalBalance)
                {
                    // For slip planes, circles and horizontal balances, the list must hold a
                    // second entry that is a bool, which becomes aStartOrEndPoint. Otherwise the
                    // index or the cast throws.
                    StabilityManager.SnapToTopPoint((e.Objects)[0], (bool)(e.Objects[1]));
                }
                else if ((e.Objects)[0] is TreeOnSlope || (e.Objects)[0] is LineLoad || (e.Objects)[0] is Nail)
                {
                    if (!StabilityManager.isCreation && !onTopPointUpdate)
                    {
                        StabilityManager.UpdateTopPoints((e.Objects)[0]);
                    }
                }
                else if (sender is UniformLoad)
                {
                    StabilityManager.UpdateTopCuves(sender);
                }
            }
        }

        /// <summary>
        /// A removed geometry point, curve or surface passes through UpdateTopPoints' type checks,
        /// so every tree and nail shape is refreshed.
        /// </summary>
        private static void PublisherDeleted(object sender, EventArgs e)
        {
            if (sender is GeometryPoint || sender is GeometryCurve || sender is GeometrySurface)
            {
                StabilityManager.UpdateTopPoints(sender);
            }
        }

        private static void PublisherCreated(object sender, EventArgs e)
        {
            // Checked before the geometry types, so a new uniform load only rescales load shapes.
            if (sender is UniformLoad)
            {
                StabilityManager.UpdateTopCuves(sender);
                return;
            }
            if (sender is GeometryPoint || sender is GeometryCurve || sender is GeometrySurface)
            {
                StabilityManager.UpdateTopPoints(sender);
            }
        }

        /// <summary>
        /// Sets the tree shape's Rootbase to the surface height found at the tree's point, or to 0
        /// when there is no top point there. For a surface height of 4.2, Rootbase becomes 4.2
        /// whatever the tree's own Z. A tree without a shape is left as is.
        /// </summary>
        private static void UpdateTreeOnSlope(object aSender)
        {
            double upValue = 0;
            var data = aSender as TreeOnSlope;
            var slipPoint2D = Geometry.TopPoint.Get2DTopPoint(data.TreeOnSlopePoint.GetPoint3D());
            if (slipPoint2D != null)
            {
                upValue = slipPoint2D.Y;
                if (slipPoint2D.Y.IsLessThanOrEqualTo(data.TreeOnSlopePoint.Z))
                {
                    slipPoint2D.Y = data.TreeOnSlopePoint.Z;
                }
            }

            var drawingObject = (IDrawingObject)SpatialEditor.GetShape(data);
            if (drawingObject != null)
            {
                var drawingtree = drawingObject as DrawingTreeOnSlope;
                drawingtree.Rootbase = upValue;
            }
        }

        /// <summary>
        /// Moves a line load's height onto the nearest top point, keeping X and Y; with no top
        /// point, Z becomes 0. Example: a load at (3, 0, 1) whose nearest top point has Z 5.2 ends
        /// at (3, 0, 5.2).
        /// </summary>
        private static void UpdateLineLoads(object aSender)
        {
            var data = aSender as LineLoad;
            var slipPoint3D = new Point3D(data.X, data.Y, data.Z);
            slipPoint3D = Geometry.TopPoint.GetNearest3DTopPoint(slipPoint3D);
            if (slipPoint3D != null)
            {
                data.Z = slipPoint3D.Z;
            }
            else
            {
                data.Z = 0;
            }
        }

        /// <summary>
        /// Works like UpdateLineLoads but for a nail: Z takes the nearest top point's height, or 0
        /// if none is found.
        /// </summary>
        private static void UpdateNail(object aSender)
        {
            var data = aSender as Nail;
            var slipPoint3D = new Point3D(data.X, data.Y, data.Z);
            slipPoint3D = Geometry.TopPoint.GetNearest3DTopPoint(slipPoint3D);
            if (slipPoint3D != null)
            {
                data.Z = slipPoint3D.Z;
            }
            else
            {
                data.Z = 0;
            }
        }
    }
}
