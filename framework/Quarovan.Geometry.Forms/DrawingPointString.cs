using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.Forms;

namespace Quarovan.Geometry.Forms
{
    /// <summary>
    /// Draws a point string or segment as a line with its points marked, is hit within 5 pixels of
    /// the line, and (unless it may not be dragged) moves as a whole when dragged.
    /// </summary>
    public class DrawingPointString : DrawingObject
    {
        private const int HitPixels = 5;
        private const int PointSize = 3;
        private readonly DragStyle dragStyle;
        private readonly DashStyle dashStyle;
        private readonly Color lineColor;
        private readonly Color pointColor;
        private GeometryObject data;

        /// <summary>
        /// By default the line is dragged as a whole and drawn solid.
        /// </summary>
        public DrawingPointString(Color lineColor, Color pointColor, int layer)
            : this(DragStyle.Line, DashStyle.Solid, lineColor, pointColor, layer)
        {
        }

        public DrawingPointString(DragStyle dragStyle, Color lineColor, Color pointColor, int layer)
            : this(dragStyle, DashStyle.Solid, lineColor, pointColor, layer)
        {
        }

        public DrawingPointString(DashStyle dashStyle, Color lineColor, Color pointColor, int layer)
            : this(DragStyle.Line, dashStyle, lineColor, pointColor, layer)
        {
        }

        public DrawingPointString(DragStyle dragStyle, DashStyle dashStyle, Color lineColor, Color pointColor, int layer)
        {
            this.dragStyle = dragStyle;
            this.dashStyle = dashStyle;
            this.lineColor = lineColor;
            this.pointColor = pointColor;
            Layer = layer;
        }

        /// <summary>
        /// The data: a <see cref="GeometryPointString"/> or a <see cref="GeometryPointSegment"/>.
        /// </summary>
        public override void SetDataObject(object dataObject)
        {
            // Any GeometryObject is accepted, but one that is neither a point string nor a segment
            // has no points, so it draws nothing, is never hit and has no extents.
            data = (GeometryObject)dataObject;
        }

        public override object GetDataObject()
        {
            return data;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            Point[] pixels = GetPixels(info.Projection);
            // With no points there is nothing to draw.
            if (pixels.Length == 0)
            {
                return;
            }
            using (var pen = new Pen(lineColor, GetThickness(info)) { DashStyle = dashStyle })
            using (var fill = new SolidBrush(pointColor))
            using (var outline = new Pen(lineColor))
            {
                // DrawLines needs at least two points, so a single point gets only its marker.
                if (pixels.Length > 1)
                {
                    info.Graphics.DrawLines(pen, pixels);
                }
                foreach (Point pixel in pixels)
                {
                    // Each marker is a 6-pixel square centred on its point, filled in the point
                    // colour and outlined in the line colour.
                    var marker = new Rectangle(pixel.X - PointSize, pixel.Y - PointSize, 2 * PointSize, 2 * PointSize);
                    info.Graphics.FillRectangle(fill, marker);
                    info.Graphics.DrawRectangle(outline, marker);
                }
            }
        }

        /// <summary>
        /// The name of the data, at the middle of the line.
        /// </summary>
        public override void DrawLabel(GraphicsInfo info)
        {
            Point[] pixels = GetPixels(info.Projection);
            if (pixels.Length == 0 || string.IsNullOrEmpty(data.Name))
            {
                return;
            }
            // This is the midpoint between the first and last pixel, not along the path, so on a
            // bent line it can lie off the line.
            var middle = new Point((pixels.First().X + pixels.Last().X) / 2, (pixels.First().Y + pixels.Last().Y) / 2);
            DrawingSupport.DrawLabelAtPoint(info, middle, data.Name, new SolidBrush(lineColor), Brushes.White, new SolidBrush(lineColor));
        }

        public override bool ContainsPoint(IProjection projection, Point point)
        {
            Point[] pixels = GetPixels(projection);
            var hit = new Point2D(point.X, point.Y);
            // A single point is hit within 5 pixels of it. With no points, the loop below does not
            // run and nothing is hit.
            if (pixels.Length == 1)
            {
                return Routines2D.Compute2DDistance(hit.X, hit.Y, pixels[0].X, pixels[0].Y) <= HitPixels;
            }
            for (int i = 1; i < pixels.Length; i++)
            {
                if (Routines2D.DoesPointExistInLine(new Point2D(pixels[i - 1].X, pixels[i - 1].Y), new Point2D(pixels[i].X, pixels[i].Y), hit, HitPixels))
                {
                    return true;
                }
            }
            return false;
        }

        public override Rectangle? GetExtents(IProjection projection)
        {
            Point[] pixels = GetPixels(projection);
            if (pixels.Length == 0)
            {
                return null;
            }
            // The extents are inflated by the marker half-size so that markers at the edges fall
            // inside.
            Rectangle extents = Rectangle.FromLTRB(pixels.Min(p => p.X), pixels.Min(p => p.Y), pixels.Max(p => p.X), pixels.Max(p => p.Y));
            extents.Inflate(PointSize, PointSize);
            return extents;
        }

        /// <summary>
        /// Moves every point by the vector (x and z), unless the line may not be dragged.
        /// </summary>
        public override void UpdateDataDragDrop(Point3D aBeginDragPoint, Vector3D vector)
        {
            if (dragStyle == DragStyle.DontDrag)
            {
                return;
            }
            // The segment's coordinate setters publish their own change events, so this branch
            // returns before Changed is raised.
            var segment = data as GeometryPointSegment;
            if (segment != null)
            {
                segment.StartX += vector.X;
                segment.StartZ += vector.Z;
                segment.EndX += vector.X;
                segment.EndZ += vector.Z;
                return;
            }
            // Points of a string are moved directly, without events, and a single Changed for the
            // whole string follows.
            foreach (GeometryPoint point in GetPoints())
            {
                point.X += vector.X;
                point.Z += vector.Z;
            }
            DataEventPublisher.Changed(data);
        }

        private IEnumerable<GeometryPoint> GetPoints()
        {
            var segment = data as GeometryPointSegment;
            if (segment != null)
            {
                return new[] { segment.StartPoint, segment.EndPoint };
            }
            var pointString = data as GeometryPointString;
            // Other data gives no points.
            return pointString != null ? pointString.Points : Enumerable.Empty<GeometryPoint>();
        }

        private Point[] GetPixels(IProjection projection)
        {
            return GetPoints().Select(p => projection.ConvertToScreen(p.GetPointXz())).ToArray();
        }
    }
}
