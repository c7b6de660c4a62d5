using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quarovan.Geometry.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    /// <summary>
    /// Draws a line load as an arrow onto its point, turned by its direction (degrees from the
    /// vertical), with dotted lines for its spread (distribution angle) below the point. The
    /// arrow is hit within 5 pixels and a drag moves the load.
    /// </summary>
    public class DrawingLineLoad : DrawingObject
    {
        private const int ArrowLength = 40;
        private const int SpreadLength = 20;
        private const int HeadSize = 7;
        private LineLoad lineLoad;

        public DrawingLineLoad()
        {
            Layer = 6;
        }

        public override void SetDataObject(object dataObject)
        {
            lineLoad = (LineLoad)dataObject;
        }

        public override object GetDataObject()
        {
            return lineLoad;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            Point point = info.Projection.ConvertToScreen(new Point2D(lineLoad.X, lineLoad.Z));
            Point tail = Tail(point);
            using (var pen = new Pen(Color.DarkRed, GetThickness(info)))
            using (var spread = new Pen(Color.DarkRed) { DashStyle = DashStyle.Dot })
            using (var brush = new SolidBrush(Color.DarkRed))
            {
                info.Graphics.DrawLine(pen, tail, point);
                double angle = Math.Atan2(point.Y - tail.Y, point.X - tail.X);
                info.Graphics.FillPolygon(brush, new[] { point, Corner(point, angle + 2.7), Corner(point, angle - 2.7) });
                foreach (double side in new[] { -1.0, 1.0 })
                {
                    double direction = angle + side * lineLoad.Distribution * Math.PI / 180;
                    info.Graphics.DrawLine(spread, point, new Point(point.X + (int)(SpreadLength * Math.Cos(direction)), point.Y + (int)(SpreadLength * Math.Sin(direction))));
                }
            }
        }

        public override void DrawLabel(GraphicsInfo info)
        {
            Point tail = Tail(info.Projection.ConvertToScreen(new Point2D(lineLoad.X, lineLoad.Z)));
            DrawingSupport.DrawLabelAtPoint(info, tail, lineLoad.Name + " " + lineLoad.Magnitude.ToString("F2"), Brushes.DarkRed, Brushes.White,
                                            Brushes.DarkRed, ContentAlignment.BottomCenter);
        }

        public override bool ContainsPoint(IProjection projection, Point point)
        {
            Point head = projection.ConvertToScreen(new Point2D(lineLoad.X, lineLoad.Z));
            Point tail = Tail(head);
            return Routines2D.DoesPointExistInLine(new Point2D(tail.X, tail.Y), new Point2D(head.X, head.Y), new Point2D(point.X, point.Y), 5);
        }

        public override Rectangle? GetExtents(IProjection projection)
        {
            Point head = projection.ConvertToScreen(new Point2D(lineLoad.X, lineLoad.Z));
            Point tail = Tail(head);
            Rectangle extents = Rectangle.FromLTRB(Math.Min(head.X, tail.X), Math.Min(head.Y, tail.Y), Math.Max(head.X, tail.X), Math.Max(head.Y, tail.Y));
            extents.Inflate(HeadSize, HeadSize);
            return extents;
        }

        public override void UpdateDataDragDrop(Point3D aBeginDragPoint, Vector3D vector)
        {
            lineLoad.X += vector.X;
            lineLoad.Z += vector.Z;
        }

        /// <summary>
        /// The start of the arrow: above the point, turned by the direction.
        /// </summary>
        private Point Tail(Point head)
        {
            double direction = lineLoad.Direction * Math.PI / 180;
            return new Point(head.X - (int)Math.Round(ArrowLength * Math.Sin(direction)), head.Y - (int)Math.Round(ArrowLength * Math.Cos(direction)));
        }

        private static Point Corner(Point head, double angle)
        {
            return new Point(head.X + (int)Math.Round(HeadSize * Math.Cos(angle)), head.Y + (int)Math.Round(HeadSize * Math.Sin(angle)));
        }
    }
}
