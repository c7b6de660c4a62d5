using System;
using System.Drawing;
using System.Windows.Forms;
using Quarovan.Mathematics;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// An arrow between two world points, such as a force on a slice.
    /// </summary>
    public class ArrowShape : IShape
    {
        /// <summary>
        /// In screen pixels, since it is applied to projected points.
        /// </summary>
        private const int HeadSize = 8;

        /// <summary>
        /// Black unless the owner sets another colour.
        /// </summary>
        public ArrowShape()
        {
            ForeColor = Color.Black;
        }

        public Point2D BeginPoint { get; set; }

        /// <summary>
        /// The point the arrow head is at.
        /// </summary>
        public Point2D HeadPoint { get; set; }

        public Color ForeColor { get; set; }

        /// <summary>
        /// The arrow carries no data and takes no part in dragging. The drag handlers below do
        /// nothing.
        /// </summary>
        public object DataObject
        {
            get { return null; }
        }

        public int Layer
        {
            get { return 0; }
        }

        public bool IsDragableOnReslultMode
        {
            get { return false; }
        }

        public void SetDataObject(object dataObject)
        {
        }

        public void Draw3D(GraphicsInfo info)
        {
            Point begin = info.Projection.ConvertToScreen(BeginPoint);
            Point head = info.Projection.ConvertToScreen(HeadPoint);
            // The direction is taken in screen coordinates after projection, so the head follows
            // the drawn line whatever the projection's axes.
            double angle = Math.Atan2(head.Y - begin.Y, head.X - begin.X);
            // Pen and brush are made for each draw and disposed at its end.
            using (var pen = new Pen(ForeColor, 2))
            using (var brush = new SolidBrush(ForeColor))
            {
                info.Graphics.DrawLine(pen, begin, head);
                // The corners lie 2.6 rad off the direction, so they point back along the shaft.
                // For a rightward arrow (angle 0) they sit at offsets (-7, 4) and (-7, -4) from
                // the head.
                info.Graphics.FillPolygon(brush, new[]
                                                     {
                                                         head,
                                                         HeadCorner(head, angle + 2.6),
                                                         HeadCorner(head, angle - 2.6)
                                                     });
            }
        }

        public void DrawLabel(GraphicsInfo info)
        {
        }

        public bool ContainsPoint(IProjection projection, Point point)
        {
            Point begin = projection.ConvertToScreen(BeginPoint);
            Point head = projection.ConvertToScreen(HeadPoint);
            // The 4 is a screen pixel tolerance around the shaft. The head itself is not tested.
            return Routines2D.DoesPointExistInLine(new Point2D(begin.X, begin.Y), new Point2D(head.X, head.Y), new Point2D(point.X, point.Y), 4);
        }

        public Rectangle? GetExtents(IProjection projection)
        {
            Point begin = projection.ConvertToScreen(BeginPoint);
            Point head = projection.ConvertToScreen(HeadPoint);
            Rectangle extents = Rectangle.FromLTRB(Math.Min(begin.X, head.X), Math.Min(begin.Y, head.Y), Math.Max(begin.X, head.X), Math.Max(begin.Y, head.Y));
            // The head corners lie at most HeadSize from the head, so growing by HeadSize keeps
            // them inside.
            extents.Inflate(HeadSize, HeadSize);
            return extents;
        }

        public Cursor GetCursor(Point point)
        {
            return Cursors.Default;
        }

        public void OnBeginDrag(IProjection projection, Point3D beginDragPoint, bool isIndividualDrag)
        {
        }

        public void OnDragging(IProjection projection, Point3D currentDragPoint, Vector3D vector)
        {
        }

        public void OnEndDrag(IProjection projection, Point3D currentDragPoint, Vector3D vector)
        {
        }

        private static Point HeadCorner(Point head, double angle)
        {
            return new Point(head.X + (int)Math.Round(HeadSize * Math.Cos(angle)), head.Y + (int)Math.Round(HeadSize * Math.Sin(angle)));
        }
    }
}
