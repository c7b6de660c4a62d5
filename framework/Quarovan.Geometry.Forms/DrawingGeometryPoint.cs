using System.Drawing;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;

namespace Quarovan.Geometry.Forms
{
    /// <summary>
    /// Draws a geometry point as a small square; dragging it moves the point.
    /// </summary>
    public class DrawingGeometryPoint : DrawingObject
    {
        private const int Size = 3;
        private GeometryPoint point;

        public DrawingGeometryPoint()
        {
            Layer = 20;
        }

        public override void SetDataObject(object dataObject)
        {
            point = (GeometryPoint)dataObject;
        }

        public override object GetDataObject()
        {
            return point;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            // The point is shown in the x–z plane; Y plays no part in drawing.
            Point pixel = info.Projection.ConvertToScreen(new Point2D(point.X, point.Z));
            // The square grows with the line thickness: thickness 1 gives half-size 3 (a 6-pixel
            // square), and thickness 2 gives half-size 4 (an 8-pixel square).
            int size = Size + GetThickness(info) - 1;
            using (var brush = new SolidBrush(info.Selected ? Color.Red : Color.Black))
            {
                info.Graphics.FillRectangle(brush, pixel.X - size, pixel.Y - size, 2 * size, 2 * size);
            }
        }

        public override void DrawLabel(GraphicsInfo info)
        {
            Point pixel = info.Projection.ConvertToScreen(new Point2D(point.X, point.Z));
            using (var font = new Font(FontFamily.GenericSansSerif, 7))
            {
                // The name sits to the right of the marker and 14 pixels above it.
                info.Graphics.DrawString(point.Name, font, Brushes.Black, pixel.X + Size, pixel.Y - 14);
            }
        }

        public override void UpdateDataDragDrop(Point3D aBeginDragPoint, Vector3D vector)
        {
            // Both BeforeChange calls come before either edit and both AfterChange calls after, so
            // listeners see X and Z change as one move.
            DataEventPublisher.BeforeChange(point, "X");
            DataEventPublisher.BeforeChange(point, "Z");
            point.X += vector.X;
            point.Z += vector.Z;
            DataEventPublisher.AfterChange(point, "X");
            DataEventPublisher.AfterChange(point, "Z");
        }
    }
}
