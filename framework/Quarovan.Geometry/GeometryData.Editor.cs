using System.Collections.Generic;
using System.Linq;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Geometry
{
    /// <summary>
    /// What the geometry editor does with the geometry: it adds the points and curves the user
    /// clicks, splits a curve at a point and numbers the points and curves.
    /// </summary>
    public partial class GeometryData : IGeometryModel
    {
        private long pointCounter = 1;
        private long curveCounter = 1;

        /// <summary>
        /// Derives anew, e.g. after loading, what follows from how the curves bound the surfaces:
        /// the extent of the geometry and its surface line.
        /// </summary>
        public void SetupCurveSurfaceAssociations()
        {
            UpdateMinMax();
            UpdateSurfaceLine();
        }

        /// <summary>
        /// Sets the numbers given to new points and curves past the highest number in the names.
        /// </summary>
        public void UpdateCounters()
        {
            pointCounter = NextNumber(points.Cast<IGeometryObject>(), points.Count);
            curveCounter = NextNumber(curves.Cast<IGeometryObject>(), curves.Count);
        }

        public void RenumberGeometryObjects()
        {
            pointCounter = 1;
            RenumberGeometryItems(points.ConvertAll(p => (IGeometryObject)p), "Point", ref pointCounter, true);
            curveCounter = 1;
            RenumberGeometryItems(curves.ConvertAll(c => (IGeometryObject)c), "Curve", ref curveCounter, true);
        }

        /// <summary>
        /// Adds the clicked points (a <see cref="GeotechnicalGeometry.BasicGeometryType.Point"/>
        /// each), or a polyline of curves through them. The surfaces are not regenerated. True when
        /// anything was added.
        /// </summary>
        public bool CreateGeometryObject(object insertType, List<Point3D> clickedPoints)
        {
            if (!(insertType is GeotechnicalGeometry.BasicGeometryType) || clickedPoints.Count == 0)
            {
                return false;
            }
            List<GeometryPoint> added = clickedPoints.Select(AddNewPoint).ToList();
            if ((GeotechnicalGeometry.BasicGeometryType)insertType == GeotechnicalGeometry.BasicGeometryType.GeometryCurve)
            {
                for (int i = 1; i < added.Count; i++)
                {
                    curves.Add(new GeometryCurve(added[i - 1], added[i]) { Name = "Curve " + curveCounter++ });
                }
                DataEventPublisher.DataListModified(curves);
            }
            DataEventPublisher.DataListModified(points);
            UpdateMinMax();
            return true;
        }

        /// <summary>
        /// Splits the curve at the point: the curve ends there and a new one runs on to its old end.
        /// True when the target is one of the curves.
        /// </summary>
        public bool AddPoint(Point3D point, object target)
        {
            var curve = target as GeometryCurve;
            if (point == null || curve == null || !curves.Contains(curve))
            {
                return false;
            }
            GeometryPoint middle = AddNewPoint(point);
            var rest = new GeometryCurve(middle, curve.EndPoint) { Name = "Curve " + curveCounter++ };
            DataEventPublisher.BeforeChange(curve, "EndPoint");
            curve.EndPoint = middle;
            DataEventPublisher.AfterChange(curve, "EndPoint");
            curves.Insert(curves.IndexOf(curve) + 1, rest);
            DataEventPublisher.DataListModified(points);
            DataEventPublisher.DataListModified(curves);
            return true;
        }

        private GeometryPoint AddNewPoint(Point3D point)
        {
            var geometryPoint = new GeometryPoint(point.X, point.Y, point.Z) { Name = "Point " + pointCounter++ };
            points.Add(geometryPoint);
            return geometryPoint;
        }

        private static long NextNumber(IEnumerable<IGeometryObject> items, int count)
        {
            long highest = 0;
            foreach (IGeometryObject item in items)
            {
                string number = string.Empty;
                long value;
                if (GeneralMathRoutines.GetContainingValue(item.Name, ref number) && long.TryParse(number, out value) && value > highest)
                {
                    highest = value;
                }
            }
            return System.Math.Max(highest, count) + 1;
        }
    }
}
