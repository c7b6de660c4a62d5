using System.Collections.Generic;

namespace Quarovan.Geometry
{
    /// <summary>
    /// Works out how the curves of a geometry's loops connect: for each loop of its surfaces and
    /// each loop in Loops, the direction to walk each curve so that the loop is one closed ring.
    /// </summary>
    public class GeometryRegenerator
    {
        private readonly GeometryData geometry;

        public GeometryRegenerator(GeometryData geometry)
        {
            this.geometry = geometry;
        }

        /// <summary>
        /// The walking direction of each curve of a loop, in the order of its CurveList.
        /// </summary>
        public Dictionary<GeometryLoop, List<CurveDirection>> GeometryLoopDirections { get; } = new Dictionary<GeometryLoop, List<CurveDirection>>();

        public void SetupCurveSurfaceAssociations()
        {
            GeometryLoopDirections.Clear();
            foreach (GeometrySurface surface in geometry.Surfaces)
            {
                AddLoop(surface.OuterLoop);
                surface.InnerLoops.ForEach(AddLoop);
            }
            geometry.Loops.ForEach(AddLoop);
        }

        private void AddLoop(GeometryLoop loop)
        {
            if (loop == null || GeometryLoopDirections.ContainsKey(loop))
            {
                return;
            }
            var directions = new List<CurveDirection>();
            List<GeometryCurve> curves = loop.CurveList;
            for (int i = 0; i < curves.Count; i++)
            {
                GeometryPoint start = i == 0 ? null : curves[i - 1].GetEndPoint(directions[i - 1]);
                if (start == null)
                {
                    // The first curve is walked toward the curve that follows it.
                    GeometryCurve next = curves.Count > 1 ? curves[1] : null;
                    bool endConnects = next != null && (Touches(curves[0].EndPoint, next.HeadPoint) || Touches(curves[0].EndPoint, next.EndPoint));
                    directions.Add(next == null || endConnects ? CurveDirection.Forward : CurveDirection.Reverse);
                }
                else
                {
                    directions.Add(Touches(curves[i].EndPoint, start) && !Touches(curves[i].HeadPoint, start) ? CurveDirection.Reverse : CurveDirection.Forward);
                }
            }
            GeometryLoopDirections.Add(loop, directions);
        }

        private static bool Touches(GeometryPoint point1, GeometryPoint point2)
        {
            return ReferenceEquals(point1, point2) || (point1 != null && point2 != null && point1.LocationEquals(point2));
        }
    }
}
