/*
 * Draws a horizontal balance as NZInterval lime lines spaced evenly from ZTop down to ZBottom,
 * each running from XLeft to XRight, and lets the user resize or move the rectangle they span.
 * OnBeginDrag projects the four corners and the press point to screen and picks a DragType from
 * what lies within 3 screen units. OnDragging then adds the drag vector only to the bounds that
 * DragType names. Selection hits anywhere inside the rectangle, not just on a line.
 */
namespace Quarovan.Stability.Forms
{
    using Quarovan.Geometry.Forms;
    using Quarovan.Mathematics;
    using Quarovan.Standard.Forms;
    using System;
    using System.Drawing;
    using Quarovan.WTIStability;

    public class DrawingHorizontalBalance : DrawingObject
    {
        /// <summary>
        /// Chosen in OnBeginDrag and read by every later OnDragging call of the same drag.
        /// </summary>
        private DragType dragType;
        private HorizontalBalance horizontalBalance;
        /// <summary>
        /// Model-space corners, filled from the balance bounds in OnBeginDrag just before they are
        /// projected.
        /// </summary>
        private Point2D leftBottomPoint;
        private Point2D leftTopPoint;
        private Point2D rightBottomPoint;
        private Point2D rightTopPoint;

        public DrawingHorizontalBalance()
        {
            this.Layer = -12;
            this.leftTopPoint = new Point2D();
            this.leftBottomPoint = new Point2D();
            this.rightTopPoint = new Point2D();
            this.rightBottomPoint = new Point2D();
        }

        public override void SetDataObject(object DataObject)
        {
            this.horizontalBalance = (HorizontalBalance)DataObject;
        }

        public override object GetDataObject()
        {
            return this.horizontalBalance;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            Pen linePen = new Pen(Color.Lime, this.GetThickness(info));
            double zDiff = this.horizontalBalance.ZTop - this.horizontalBalance.ZBottom;
            int intervals = this.horizontalBalance.NZInterval;
            // Example: ZTop 10, ZBottom 4 and NZInterval 4 give delta 2, so lines are drawn at Z
            // 10, 8, 6 and 4. NZInterval 1 draws a single line at ZTop, and 0 or less draws
            // nothing.
            double delta = (intervals > 1) ? (zDiff / ((double)(intervals - 1))) : 0.0;
            for (int i = 0; i < intervals; i++)
            {
                double z = this.horizontalBalance.ZTop - (i * delta);
                Point left = info.Projection.ConvertToScreen(new Point2D(this.horizontalBalance.XLeft, z));
                Point right = info.Projection.ConvertToScreen(new Point2D(this.horizontalBalance.XRight, z));
                info.Graphics.DrawLine(linePen, left, right);
            }
        }

        public override void OnBeginDrag(IProjection projection, Point3D aBeginDragDropPoint, bool isIndividualDrag)
        {
            this.leftTopPoint.Init(this.horizontalBalance.XLeft, this.horizontalBalance.ZTop);
            this.leftBottomPoint.Init(this.horizontalBalance.XLeft, this.horizontalBalance.ZBottom);
            this.rightTopPoint.Init(this.horizontalBalance.XRight, this.horizontalBalance.ZTop);
            this.rightBottomPoint.Init(this.horizontalBalance.XRight, this.horizontalBalance.ZBottom);
            PointF ltp = (PointF)projection.ConvertToScreen(this.leftTopPoint);
            PointF lbp = (PointF)projection.ConvertToScreen(this.leftBottomPoint);
            PointF rtp = (PointF)projection.ConvertToScreen(this.rightTopPoint);
            PointF rbp = (PointF)projection.ConvertToScreen(this.rightBottomPoint);
            PointF apt = (PointF)projection.ConvertToScreen(aBeginDragDropPoint.GetPointXZ());
            // Only an individual drag picks a handle; any other drag moves the whole rectangle.
            if (isIndividualDrag)
            {
                // Corners are tested before edges, so a press near a corner resizes both axes. The
                // edge tests use only one coordinate, so the top line is also hit beyond the
                // rectangle's X ends. Top is tested before bottom and left before right, which
                // matters when the bounds lie within 3 units of each other on screen.
                if (this.IsNearPoint(apt, ltp))
                {
                    this.dragType = DragType.TopLeft;
                }
                else if (this.IsNearPoint(apt, lbp))
                {
                    this.dragType = DragType.BottomLeft;
                }
                else if (this.IsNearPoint(apt, rtp))
                {
                    this.dragType = DragType.TopRight;
                }
                else if (this.IsNearPoint(apt, rbp))
                {
                    this.dragType = DragType.BottomRight;
                }
                else if (this.IsNearHorizontalLine(apt, (double)ltp.Y))
                {
                    this.dragType = DragType.ZTopDrag;
                }
                else if (this.IsNearHorizontalLine(apt, (double)lbp.Y))
                {
                    this.dragType = DragType.ZBottomDrag;
                }
                else if (this.IsNearVerticalLine(apt, (double)ltp.X))
                {
                    this.dragType = DragType.XLeftDrag;
                }
                else if (this.IsNearVerticalLine(apt, (double)rtp.X))
                {
                    this.dragType = DragType.XRightDrag;
                }
                else
                {
                    this.dragType = DragType.NormalDrag;
                }
                // A balance with a single line always moves as a whole, overriding any handle
                // found above.
                if (this.horizontalBalance.NZInterval == 1)
                {
                    this.dragType = DragType.NormalDrag;
                }
            }
            else
            {
                this.dragType = DragType.NormalDrag;
            }
        }

        public override void OnDragging(IProjection projection, Point3D currentDragPoint, Vector3D vector)
        {
            switch (this.dragType)
            {
                case DragType.TopLeft:
                    this.horizontalBalance.ZTop += vector.Z;
                    this.horizontalBalance.XLeft += vector.X;
                    break;

                case DragType.TopRight:
                    this.horizontalBalance.ZTop += vector.Z;
                    this.horizontalBalance.XRight += vector.X;
                    break;

                case DragType.BottomLeft:
                    this.horizontalBalance.ZBottom += vector.Z;
                    this.horizontalBalance.XLeft += vector.X;
                    break;

                case DragType.BottomRight:
                    this.horizontalBalance.ZBottom += vector.Z;
                    this.horizontalBalance.XRight += vector.X;
                    break;

                case DragType.ZTopDrag:
                    this.horizontalBalance.ZTop += vector.Z;
                    break;
                case DragType.ZBottomDrag:
                    this.horizontalBalance.ZBottom += vector.Z;
                    break;
                case DragType.XLeftDrag:
                    this.horizontalBalance.XLeft += vector.X;
                    break;
                case DragType.XRightDrag:
                    this.horizontalBalance.XRight += vector.X;
                    break;
                // All four bounds shift by the same amount, so the size of the rectangle is kept.
                case DragType.NormalDrag:
                    this.horizontalBalance.ZTop += vector.Z;
                    this.horizontalBalance.ZBottom += vector.Z;
                    this.horizontalBalance.XLeft += vector.X;
                    this.horizontalBalance.XRight += vector.X;
                    break;
            }
        }

        public override bool CheckHitForSelection(IProjection projection, Point3D aHitPoint, double tolerance)
        {
            Point2D hitPoint2D = aHitPoint.GetPointXZ();
            // Bounds are passed as left, right, top, bottom.
            return Routines2D.IsPointInRectangularBounds(this.horizontalBalance.XLeft, this.horizontalBalance.XRight, this.horizontalBalance.ZTop, this.horizontalBalance.ZBottom, hitPoint2D);
        }

        /// <summary>
        /// Each axis must differ by less than 3, so the pick zone is a square. Example: offsets of
        /// 2 and 2 count as near, while an offset of 3 on either axis does not.
        /// </summary>
        private bool IsNearPoint(PointF point, PointF closeToPoint)
        {
            return ((Math.Abs((double)(point.X - closeToPoint.X)) < 3.0) && (Math.Abs((double)(point.Y - closeToPoint.Y)) < 3.0));
        }

        private bool IsNearVerticalLine(PointF point, double x)
        {
            return (Math.Abs(point.X - x) < 3.0);
        }

        private bool IsNearHorizontalLine(PointF point, double y)
        {
            return (Math.Abs(point.Y - y) < 3.0);
        }

        /// <summary>
        /// Which bounds a drag changes: single edges, two-bound corners, or all four for
        /// NormalDrag.
        /// </summary>
        private enum DragType
        {
            NormalDrag,
            XLeftDrag,
            XRightDrag,
            ZTopDrag,
            ZBottomDrag,
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight
        }
    }
} 
