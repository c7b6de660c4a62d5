/*
 * Draws a cross marker at the slip circle's fixed point when UseFixedPoint is on, lets the user
 * pick it, and moves it by drag offsets. Draw3D caches the marker's screen position, and
 * ContainsPoint compares the cursor against that cache within 5 screen units. Hit tests are
 * therefore only accurate after a draw at the current projection; before the first draw the cache
 * holds the default Point.
 */
namespace Quarovan.Stability.Forms
{
    using Quarovan.Geometry.Forms;
    using Quarovan.Mathematics;
    using Quarovan.Standard.Forms;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Quarovan.WTIStability;

    public class DrawingFixedPoint : DrawingObject
    {
        private SlipCircleFixedPoint definitionSlipCircle;
        /// <summary>
        /// Screen position of the marker from the last Draw3D call. Its Y holds the projected model
        /// Z.
        /// </summary>
        private Point fixedPoint;

        public DrawingFixedPoint()
        {
            base.Name = "Fixed Point";
        }

        public override void SetDataObject(object DataObject)
        {
            this.definitionSlipCircle = (SlipCircleFixedPoint)DataObject;
        }

        public override object GetDataObject()
        {
            return this.definitionSlipCircle;
        }

        public override bool ContainsPoint(IProjection projection, Point point)
        {
            return Routines2D.AreEqual(new Point2D((double)point.X, (double)point.Y), new Point2D((double)this.fixedPoint.X, (double)this.fixedPoint.Y), 5);
        }

        public override void UpdateDataDragDrop(Point3D aBeginDragPoint, Vector3D vector)
        {
            // The point lives in the XZ plane (Y is fixed at 0 when drawn), so the Y part of the
            // drag vector is ignored.
            this.definitionSlipCircle.XFixed += vector.X;
            this.definitionSlipCircle.ZFixed += vector.Z;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            if (this.definitionSlipCircle.UseFixedPoint)
            {
                Point3D drawPoint = new Point3D();
                DrawingSupport.SetIEPDraw3D(info.Graphics);
                DrawingSupport.Pen3D(DashStyle.Solid, this.GetThickness(info), Color.Black);
                double originalX = this.definitionSlipCircle.XFixed;
                double originalZ = this.definitionSlipCircle.ZFixed;
                Point3D point = new Point3D(originalX, 0.0, originalZ);
                // The symbol size is taken at the model point, so the cross keeps a standard
                // on-screen size whatever the zoom.
                double standardSize = DrawingSupport.GetStandardSize(DrawingSupport.GetCurrentDraw3DInterface(), point.X, point.Y, point.Z);
                base.GetScaled3DPoint(info.Projection, point, ref drawPoint);
                // Screen Y comes from drawPoint.Z because the model's vertical axis is Z.
                this.fixedPoint = new Point(Convert.ToInt32(drawPoint.X), Convert.ToInt32(drawPoint.Z));
                DrawingSupport.Cross_Symbol3D(drawPoint.X, drawPoint.Z, standardSize);
            }
        }
    }
} 
