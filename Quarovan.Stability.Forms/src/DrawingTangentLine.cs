/*
 * Draws a lime horizontal line at each boundary height of a slip-circle tangent-line definition,
 * spanning its left to right tangent X, and lets the user drag the top and bottom Z limits.
 * OnBeginDrag chooses from the start point's on-screen distance to the limits whether a drag moves
 * the top, the bottom or both. OnDragging then adds each step's vertical offset to the chosen
 * limits. Neither step changes anything when either limit's property is disabled or boundaries are
 * automatic.
 */
using System;
using System.Drawing;
using Quarovan.Geometry.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;
using Quarovan.Standard.Reflection;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    public class DrawingTangentLine : DrawingObject
    {
        /// <summary>
        /// Both property infos are bound in the constructor and used only to test whether their
        /// limit may be edited.
        /// </summary>
        private BindPropertyInfo bottomPropertyInfo;

        private SlipCircleTangentLine definitionSlipCircle;
        /// <summary>
        /// Set at each drag start and read by every later OnDragging step.
        /// </summary>
        private bool enabled = true;

        private DragType dragType;
        /// <summary>
        /// Corner points are reused across drags and re-initialised from the current limits in
        /// OnBeginDrag.
        /// </summary>
        private Point2D leftBottomPoint;
        private Point2D leftTopPoint;

        private Point2D rightBottomPoint;
        private Point2D rightTopPoint;

        private BindPropertyInfo topPropertyInfo;

        public DrawingTangentLine()
        {
            Layer = -11;
            Name = "Calculation Tangent Lines";
            leftTopPoint = new Point2D();
            leftBottomPoint = new Point2D();
            rightTopPoint = new Point2D();
            rightBottomPoint = new Point2D();
            topPropertyInfo = PropertyInfoSupport.GetPropertyInfo(typeof(SlipCircleTangentLine), "TangentLineZTop");
            bottomPropertyInfo = PropertyInfoSupport.GetPropertyInfo(typeof(SlipCircleTangentLine), "TangentLineZBottom");
        }

        private enum DragType
        {
            NormalDrag,
            ZTopDrag,
            ZBottomDrag
        }

        public override void SetDataObject(object DataObject)
        {
            definitionSlipCircle = (SlipCircleTangentLine) DataObject;
        }

        public override object GetDataObject()
        {
            return definitionSlipCircle;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            var tangentaLinePen = new Pen(Color.Lime, (float) (GetThickness(info)));

            // Walks the boundary heights from last to first, one line each; an empty list draws
            // nothing.
            int i = definitionSlipCircle.BoundaryHeights.Count;
            while (i > 0)
            {
                i = i - 1;
                var p1 = new Point2D(definitionSlipCircle.TangentLineXLeft, definitionSlipCircle.BoundaryHeights[i].Height);
                var p2 = new Point2D(definitionSlipCircle.TangentLineXRight, definitionSlipCircle.BoundaryHeights[i].Height);

                Point point1 = info.Projection.ConvertToScreen(p1);
                Point point2 = info.Projection.ConvertToScreen(p2);

                info.Graphics.DrawLine(tangentaLinePen, point1, point2);
            }
        }

        public override void OnBeginDrag(IProjection projection, Point3D aBeginDragDropPoint, bool isIndividualDrag)
        {
            enabled = (topPropertyInfo.IsEnabled(definitionSlipCircle) && bottomPropertyInfo.IsEnabled(definitionSlipCircle));
            // When this check fails, dragType keeps its value from the previous drag.
            if (enabled && (!definitionSlipCircle.IsAutomaticAtBoundaries()))
            {
                leftTopPoint.Init(definitionSlipCircle.TangentLineXLeft, definitionSlipCircle.TangentLineZTop);
                leftBottomPoint.Init(definitionSlipCircle.TangentLineXLeft, definitionSlipCircle.TangentLineZBottom);
                rightTopPoint.Init(definitionSlipCircle.TangentLineXRight, definitionSlipCircle.TangentLineZTop);
                rightBottomPoint.Init(definitionSlipCircle.TangentLineXRight, definitionSlipCircle.TangentLineZBottom);

                // Only the Y values are compared below, so the left corners alone suffice to
                // locate the top and bottom lines on screen.
                var leftTopPointScreen = (PointF) projection.ConvertToScreen(leftTopPoint);
                var leftBottomPointScreen = (PointF) projection.ConvertToScreen(leftBottomPoint);
                var beginDragDropPointScreen = (PointF) projection.ConvertToScreen(aBeginDragDropPoint.GetPointXZ());

                if (isIndividualDrag)
                {
                    // The top limit is tested first, so when both lines lie within 3 px of the
                    // start point, the top wins; e.g. top at y = 100 and start at 102 gives
                    // ZTopDrag.
                    if (Math.Abs(leftTopPointScreen.Y - beginDragDropPointScreen.Y) < 3)
                    {
                        dragType = DragType.ZTopDrag;
                    }
                    else
                    {
                        if (Math.Abs(leftBottomPointScreen.Y - beginDragDropPointScreen.Y) < 3)
                        {
                            dragType = DragType.ZBottomDrag;
                        }
                        else
                        {
                            dragType = DragType.NormalDrag;
                        }
                    }
                }
                else
                {
                    // A group drag always moves the whole band.
                    dragType = DragType.NormalDrag;
                }
            }
        }

        public override void OnDragging(IProjection projection, Point3D currentDragPoint, Vector3D vector)
        {
            if (enabled)
            {
                // Automatic boundaries are re-checked at every step, so the limits stop moving if
                // that state turns on mid-drag.
                if (!definitionSlipCircle.IsAutomaticAtBoundaries())
                {
                    switch (dragType)
                    {
                        case DragType.ZTopDrag:
                            definitionSlipCircle.TangentLineZTop = definitionSlipCircle.TangentLineZTop + vector.Z;
                            break;
                        case DragType.ZBottomDrag:
                            definitionSlipCircle.TangentLineZBottom = definitionSlipCircle.TangentLineZBottom + vector.Z;
                            break;
                        // Both limits shift by the same amount, keeping their spacing; e.g. top 5
                        // and bottom -2 dragged by 1 become 6 and -1.
                        default:
                            definitionSlipCircle.TangentLineZTop = definitionSlipCircle.TangentLineZTop + vector.Z;
                            definitionSlipCircle.TangentLineZBottom = definitionSlipCircle.TangentLineZBottom + vector.Z;
                            break;
                    }
                }
            }
        }
    }
}
