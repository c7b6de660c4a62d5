using System.Drawing;
using System.Linq;
using Quarovan.Geometry;
using Quarovan.Geometry.Forms;
using Quarovan.Geotechnics.GeotechnicalGeometry;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Draws a surface line in brown with its characteristic points marked; it is hit near its
    /// line.
    /// </summary>
    public class DrawingSurfaceLine : DrawingObject
    {
        private const int MarkerSize = 4;
        private SurfaceLine2 surfaceLine;

        public DrawingSurfaceLine()
        {
            Layer = 25;
        }

        public override void SetDataObject(object dataObject)
        {
            surfaceLine = (SurfaceLine2)dataObject;
        }

        public override object GetDataObject()
        {
            return surfaceLine;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            // The line runs through the geometry points in the x–z plane and is drawn one pixel
            // thicker than the general thickness.
            Point[] pixels = surfaceLine.Geometry.Points.Select(p => info.Projection.ConvertToScreen(new Point2D(p.X, p.Z))).ToArray();
            if (pixels.Length > 1)
            {
                using (var pen = new Pen(Color.SaddleBrown, GetThickness(info) + 1))
                {
                    info.Graphics.DrawLines(pen, pixels);
                }
            }
            // Characteristic points without a geometry point, or whose X is NaN, get no marker.
            foreach (CharacteristicPoint point in surfaceLine.CharacteristicPoints.Where(c => c.GeometryPoint != null && !double.IsNaN(c.GeometryPoint.X)))
            {
                Point pixel = info.Projection.ConvertToScreen(new Point2D(point.GeometryPoint.X, point.GeometryPoint.Z));
                info.Graphics.DrawEllipse(Pens.DarkOrange, pixel.X - MarkerSize, pixel.Y - MarkerSize, 2 * MarkerSize, 2 * MarkerSize);
            }
        }

        public override bool CheckHitForSelection(IProjection projection, Point3D hitPoint, double tolerance)
        {
            // The hit test runs on the world-coordinate hit point with the given tolerance, not in
            // pixels.
            return surfaceLine.Geometry.ContainsPoint(hitPoint, tolerance);
        }

        public override Rectangle? GetExtents(IProjection projection)
        {
            // An empty geometry has no extents, so the line adds nothing to the view's bounds.
            GeometryBounds bounds = surfaceLine.Geometry.Points.Count > 0 ? surfaceLine.Geometry.GetGeometryBounds() : null;
            if (bounds == null)
            {
                return null;
            }
            // The projected left-top and right-bottom corners become the rectangle's left, top,
            // right and bottom as they are.
            Point topLeft = projection.ConvertToScreen(new Point2D(bounds.Left, bounds.Top));
            Point bottomRight = projection.ConvertToScreen(new Point2D(bounds.Right, bounds.Bottom));
            return Rectangle.FromLTRB(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
        }
    }
}
