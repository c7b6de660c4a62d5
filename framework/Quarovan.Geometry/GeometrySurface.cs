using System;
using System.Collections.Generic;
using System.Linq;

namespace Quarovan.Geometry
{
    /// <summary>
    /// An area of a geometry: an outer loop, with inner loops as holes.
    /// </summary>
    [Serializable]
    public class GeometrySurface : GeometryObject
    {
        private readonly List<GeometryLoop> innerLoops = new List<GeometryLoop>();

        public GeometrySurface()
        {
            OuterLoop = new GeometryLoop();
        }

        public GeometryLoop OuterLoop { get; set; }

        public List<GeometryLoop> InnerLoops
        {
            get { return innerLoops; }
        }

        /// <summary>
        /// The upper boundary of the outer loop, as copies of its points from left to right.
        /// </summary>
        public GeometryPointString DetermineTopGeometrySurface()
        {
            return DetermineBoundary(true);
        }

        /// <summary>
        /// The lower boundary of the outer loop, as copies of its points from left to right.
        /// </summary>
        public GeometryPointString DetermineBottomGeometrySurface()
        {
            return DetermineBoundary(false);
        }

        public override GeometryBounds GetGeometryBounds()
        {
            return OuterLoop.GetGeometryBounds();
        }

        /// <summary>
        /// Walks the ring from its leftmost to its rightmost corner (the highest ones for the top,
        /// the lowest for the bottom). On a counter-clockwise ring the forward walk follows the
        /// bottom and the backward walk the top.
        /// </summary>
        private GeometryPointString DetermineBoundary(bool top)
        {
            var boundary = new GeometryPointString();
            IList<GeometryPoint> ring = OuterLoop.Points;
            int count = ring.Count;
            if (count == 0)
            {
                return boundary;
            }
            double minX = ring.Min(p => p.X);
            double maxX = ring.Max(p => p.X);
            int left = SelectCorner(ring, minX, top);
            int right = SelectCorner(ring, maxX, top);

            double doubleArea = 0.0;
            for (int i = 0; i < count; i++)
            {
                GeometryPoint p1 = ring[i];
                GeometryPoint p2 = ring[(i + 1) % count];
                doubleArea += p1.X * p2.Z - p2.X * p1.Z;
            }
            bool counterClockwise = doubleArea > 0;
            int step = counterClockwise == top ? -1 : 1;

            int index = left;
            while (true)
            {
                GeometryPoint point = ring[index];
                boundary.Points.Add(new GeometryPoint(point.X, point.Y, point.Z));
                if (index == right)
                {
                    break;
                }
                index = (index + step + count) % count;
            }
            return boundary;
        }

        private static int SelectCorner(IList<GeometryPoint> ring, double x, bool highest)
        {
            int selected = -1;
            for (int i = 0; i < ring.Count; i++)
            {
                if (Math.Abs(ring[i].X - x) > 1e-6)
                {
                    continue;
                }
                if (selected < 0 || (highest ? ring[i].Z > ring[selected].Z : ring[i].Z < ring[selected].Z))
                {
                    selected = i;
                }
            }
            return selected;
        }
    }
}
