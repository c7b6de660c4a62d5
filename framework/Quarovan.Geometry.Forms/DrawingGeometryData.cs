using System.Drawing;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;

namespace Quarovan.Geometry.Forms
{
    /// <summary>
    /// Draws the limits of the geometry (left, right and bottom) as a light frame behind all else;
    /// it is never hit, so a click beside every drawing can select the geometry as a whole.
    /// </summary>
    public class DrawingGeometryData : DrawingObject
    {
        private GeometryData geometry;

        public override void SetDataObject(object dataObject)
        {
            geometry = (GeometryData)dataObject;
        }

        public override object GetDataObject()
        {
            return geometry;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            Rectangle? extents = GetExtents(info.Projection);
            if (!extents.HasValue)
            {
                return;
            }
            using (var pen = new Pen(Color.LightGray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
            {
                info.Graphics.DrawRectangle(pen, extents.Value);
            }
        }

        public override bool ContainsPoint(IProjection projection, Point point)
        {
            return false;
        }

        /// <summary>
        /// From the left to the right limit, from the bottom to the highest point; null for a
        /// geometry without extent.
        /// </summary>
        public override Rectangle? GetExtents(IProjection projection)
        {
            geometry.UpdateMinMax();
            double top = System.Math.Max(geometry.MaxGeometryZ, geometry.Bottom);
            if (geometry.Right <= geometry.Left || top <= geometry.Bottom)
            {
                return null;
            }
            Point topLeft = projection.ConvertToScreen(new Point2D(geometry.Left, top));
            Point bottomRight = projection.ConvertToScreen(new Point2D(geometry.Right, geometry.Bottom));
            return Rectangle.FromLTRB(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
        }
    }
}
