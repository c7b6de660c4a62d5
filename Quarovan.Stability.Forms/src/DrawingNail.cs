using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quarovan.Geometry.Forms;
using Quarovan.Geometry;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    /// <summary>
    /// The <see cref="DrawingNail"/> class is meant for with the display of the nail.
    /// </summary>
    public class DrawingNail : DrawingObject
    {
        /// <summary>
        /// The <see cref="Nail"/> to display.
        /// </summary>
        private Nail dataNail = null;

        /// <summary>
        /// Geometry information used during visualization
        /// </summary>
        private GeometryData geometry = null;

        /// <summary>
        /// Brushes used to display the nail
        /// </summary>
        private System.Drawing.Brush brushBackground = System.Drawing.Brushes.Moccasin;
        private System.Drawing.Brush brushLabel = System.Drawing.Brushes.DarkOrange;

        /// <summary>
        /// Colors used to display the nail
        /// </summary>
        private Color colorBackground = Color.Moccasin;
        private Color colorNail = Color.DarkOrange;

        /// <summary>
        /// Helper variables used to calculate the contains point.
        /// </summary>
        private List<Point2D> points = new List<Point2D>(); //the bounding box
        private List<Point2D> polyPoints = new List<Point2D>(); // the polygon in line
        private List<Point2D> polySelector = new List<Point2D>(); // the polygon for insert point
        private bool selector = false;

        /// <summary>
        /// The init fucntion for the drawing nail class, sets the correct level.
        /// </summary>
        public DrawingNail()
        {
            Layer = -50;
        }

        /// <summary>
        /// Sets the Geometry for the Nail drawing to make sure that the nail stays on the highest surface.
        /// </summary>
        public GeometryData Geometry
        {
            set
            {
                // safe it to use it again later.
                this.geometry = value;
            }
        }

        #region Overrides of DrawingObject

        /// <summary>
        /// Sets the Nail to the <see cref="DrawingObject"/>
        /// </summary>
        /// <param name="aDataObject">The <see cref="Nail"/> to set at the <see cref="DrawingObject"/></param>
        public override void SetDataObject(object aDataObject)
        {
            dataNail = aDataObject as Nail;
        }

        /// <summary>
        /// Gets the <see cref="Nail"/> from the <see cref="DrawingObject"/>
        /// </summary>
        /// <returns>Returns the <see cref="Nail"/> if the <see cref="DrawingObject"/> contains one, otherwise null</returns>
        public override object GetDataObject()
        {
            return dataNail;
        }

        /// <summary>
        /// Determines if a point is in the Nail drawing
        /// </summary>
        /// <param name="projection">The projection of the drawing</param>
        /// <param name="point">The point to check</param>
        /// <returns>Returns <c>true</c> if the point is in the Nail drawing, otherwise <c>false</c></returns>
        public override bool ContainsPoint(IProjection projection, Point point)
        {
            bool isvalid = false;
            // The hit lists are filled only by Draw3D, so before the first draw nothing can be
            // picked; DrawLabel also reads points[0] and points[1] and needs a prior draw.
            if (points.Count > 0) // drawing has happened
            {
                if (Control.ModifierKeys == Keys.Control)
                {
                    // Ctrl plus a hit on the tip handle latches selector, so the next drag changes
                    // length instead of moving the nail; once latched, this test is skipped and
                    // the hit falls through to the body tests below.
                    if ((selector == false) && (Routines2D.CheckIfPointIsInPolygon(this.polySelector, point.X, point.Y) != PointInPolygon.Outside))
                    {
                        this.selector = true; //there is the move of the selection point
                        return true; // we need all of the nail selected not only the bolt
                    }
                }
                else // special case when you start with action key and move the mouse to outside of the selector
                {
                    // Releasing Ctrl clears the latch, so a drag that began on the handle and then
                    // left it without Ctrl goes back to moving the whole nail.
                    this.selector = false;
                }

                // The rotated rectangle catches hits on a thick nail; the 5-pixel line test from
                // head to rotated tip keeps a thin nail pickable.
                if ((Routines2D.CheckIfPointIsInPolygon(this.polyPoints, Convert.ToDouble(point.X), Convert.ToDouble(point.Y)) != PointInPolygon.Outside) ||
                    (Routines2D.DoesPointExistInLine(this.points[0], this.points[1], new Point2D(Convert.ToDouble(point.X), Convert.ToDouble(point.Y)), 5)) )
                {
                    return true;
                }
                
            }
            return isvalid;
        }

        /// <summary>
        /// Updates the XYZ coordinates of the <see cref="Nail"/> with the <see cref="DrawingObject"/>
        /// </summary>
        /// <param name="aBeginDragPoint">Not used</param>
        /// <param name="vector">The <see cref="Vector3D"/> to update it by.</param>
        public override void UpdateDataDragDrop(Point3D aBeginDragPoint, Vector3D vector)
        {
            // Free nails (no geometry or no surfaces) can move in X and Z or, with the handle
            // latched, change length; nails on soil only slide along the top surface.
            if (geometry == null || (geometry != null && geometry.Surfaces.Count == 0) ) // tow cases the nail is not connected to soil
            {
                if (this.selector == true) // special case the move is over the selector
                {
                    // in or out including zero is allowed
                    dataNail.Length = dataNail.Length - vector.Z;
                }
                else// normal case 
                {
                    dataNail.X += vector.X;
                    dataNail.Y += vector.Y;
                    dataNail.Z += vector.Z;
                }
            }
            else // the nail is connected to surface
            {
                // Only the X shift is used on soil; Z is then taken from the top surface at the
                // new X, so vertical drag motion is dropped. Y is kept.
                dataNail.X += vector.X;
                // Only X of this point feeds the top-surface lookup; Y and Z are set to zero.
                Point3D intersection = new Point3D(dataNail.X, 0.0, 0.0);
                Point2D topPoint = geometry.TopPoint.Get2DTopPoint(intersection);

                dataNail.Z = topPoint.Y;
            }
        }

        public override void Draw3D(GraphicsInfo info)
        {
            DrawingSupport.SetIEPDraw3D(info.Graphics);
            DrawingSupport.Pen3D(DashStyle.Solid, info.Selected ? 3:1, this.colorNail);
            DrawingSupport.Brush3D(this.colorBackground);

            // Head and tip are first built as a vertical nail, tip Length below head, and then
            // every corner is rotated about the head by Direction.
            Point3D head = GetScreenPoint(info.Projection, dataNail.X, dataNail.Z);
            Point3D tip = GetScreenPoint(info.Projection, dataNail.X, dataNail.Z - dataNail.Length);
            // Direction is in degrees; for example 90 degrees becomes pi/2 radians for the
            // rotation.
            var alpha = dataNail.Direction * Constants.CDegreeToRad;
            // This rotated tip is the handle position and the second end of the hit line.
            var point = Routines2D.RotateAroundPoint(tip.GetPointXZ(), head.GetPointXZ(), alpha);
            // 4 point the rectangle
            // first 2 point the bolt head
            Point3D head_west = GetScreenPoint(info.Projection, dataNail.X - dataNail.DiameterNail / 2.0, dataNail.Z);
            Point3D head_east = GetScreenPoint(info.Projection, dataNail.X + dataNail.DiameterNail / 2.0, dataNail.Z);

            // second 2 point the bolt tip
            Point3D tip_west = GetScreenPoint(info.Projection, dataNail.X - dataNail.DiameterNail / 2.0, dataNail.Z - dataNail.Length);
            Point3D tip_east = GetScreenPoint(info.Projection, dataNail.X + dataNail.DiameterNail / 2.0, dataNail.Z - dataNail.Length);

            // Each corner is rotated about the screen head point, so the head stays put and the
            // whole box turns as one; results go into XZ with Y set to zero.
            Point2D point2d = Routines2D.RotateAroundPoint(head_west.GetPointXZ(), head.GetPointXZ(), alpha);
            head_west = new Point3D(point2d.X, 0, point2d.Y);

            point2d = Routines2D.RotateAroundPoint(head_east.GetPointXZ(), head.GetPointXZ(), alpha);
            head_east = new Point3D(point2d.X, 0, point2d.Y);
            
            point2d = Routines2D.RotateAroundPoint(tip_west.GetPointXZ(), head.GetPointXZ(), alpha);
            tip_west = new Point3D(point2d.X, 0, point2d.Y);

            point2d = Routines2D.RotateAroundPoint(tip_east.GetPointXZ(), head.GetPointXZ(), alpha);
            tip_east = new Point3D(point2d.X, 0, point2d.Y);

            // draw nail
            DrawingSupport.CreateConvexPolygonBox(new List<Point3D>(){head_west, head_east, tip_east, tip_west});
            
            // These hit lists are rebuilt on every draw so picking follows the nail after a drag
            // or a change of length or direction.
            this.points.Clear();
            this.points.Add(head.GetPointXZ());
            this.points.Add(point);
            this.polyPoints.Clear();
            this.polyPoints.Add(head_west.GetPointXZ());
            this.polyPoints.Add(head_east.GetPointXZ());
            this.polyPoints.Add(tip_east.GetPointXZ());
            this.polyPoints.Add(tip_west.GetPointXZ());

            // draw facing
            if (dataNail.UseFacing)
            {
                // The facing plate is drawn thicker than the nail so it stands out at the head.
                DrawingSupport.Pen3D(DashStyle.Solid, info.Selected ? 5 : 3, this.colorNail);

                // The plate reaches 0.5 past each side of the nail in world units before rotation;
                // for a 0.2 diameter it spans from to X+0.6.
                head_west = GetScreenPoint(info.Projection, dataNail.X - dataNail.DiameterNail / 2.0 -0.5, dataNail.Z);
                head_east = GetScreenPoint(info.Projection, dataNail.X + dataNail.DiameterNail / 2.0 + 0.5, dataNail.Z);

                point2d = Routines2D.RotateAroundPoint(head_west.GetPointXZ(), head.GetPointXZ(), alpha);
                head_west = new Point3D(point2d.X, 0, point2d.Y);

                point2d = Routines2D.RotateAroundPoint(head_east.GetPointXZ(), head.GetPointXZ(), alpha);
                head_east = new Point3D(point2d.X, 0, point2d.Y);

                //draw line
                DrawingSupport.Line3D(head_west, head_east);
            }
            //draw selector

            if (info.Selected && (Control.ModifierKeys == Keys.Control))
            {
                DrawingSupport.Pen3D(DashStyle.Solid, 1, this.colorNail);
                DrawingSupport.Brush3D(Color.Yellow);

                this.polySelector.Clear();
                this.polySelector.AddRange(DrawingSupport.DrawSelector(info, point, 4, 4));
            }
        }

        public override void DrawLabel(GraphicsInfo info)
        {
            // The label sits midway between the head and the rotated tip, rounded to whole pixels.
            Point labelpoint = new Point(Convert.ToInt32((this.points[0].X + this.points[1].X) / 2.0), Convert.ToInt32((this.points[0].Y + this.points[1].Y) / 2.0));
            DrawingSupport.DrawLabelAtPoint(info, labelpoint , dataNail.Name, this.brushLabel, this.brushBackground, this.brushLabel);
        }


        /// <summary>
        /// Sets the ending drag and drop, called by the projection.
        /// </summary>
        /// <param name="projection">Current projection</param>
        /// <param name="aCurrentDragPoint">the end point of the drag and drop</param>
        /// <param name="aVect3D">dX,dY,dZ</param>
        public override void OnEndDrag(IProjection projection, Point3D aCurrentDragPoint, Vector3D aVect3D)
        {
            // Ending any drag clears the latch so the next drag moves the nail unless the handle
            // is hit again.
            this.selector = false;
        }

        #endregion Overrides of DrawingObject
    }
}
