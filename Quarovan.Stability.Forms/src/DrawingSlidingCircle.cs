/*
 * Draws the circle-specific part of a sliding circle: two black lines of width 2 from the circle's
 * centre to the top-left of the first slice and to the top-right of the last slice. With no slices
 * nothing is drawn.
 */
namespace Quarovan.Stability.Forms
{
    using Quarovan.Mathematics;
    using Quarovan.Standard.Forms;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Quarovan.WTIStability;

    public class DrawingSlidingCircle : DrawingBaseSlidingCurve
    {
        public DrawingSlidingCircle()
        {
        }

        public override object GetDataObject()
        {
            return this.slidingCurve;
        }

        public override void DrawSpecifics(IProjection projection)
        {
            // The cast requires the sliding curve to be a SlidingCircle; any other type throws
            // InvalidCastException.
            SlidingCircle circle = (SlidingCircle)this.slidingCurve;
            if (this.slidingCurve.Slices.Count > 0)
            {
                Point3D centerPoint = base.GetScreenPoint(projection, circle.Center);
                Point3D beginPoint = base.GetScreenPoint(projection, this.slidingCurve.Slices[0].TopLeft);
                // The last slice's top-right closes the arc on the far side, so the two lines mark
                // where the slip circle starts and ends.
                Point3D endPoint = base.GetScreenPoint(projection, this.slidingCurve.Slices[circle.Slices.Count - 1].TopRight);
                DrawingSupport.Pen3D(DashStyle.Solid, 2, Color.Black);
                DrawingSupport.Line3D(centerPoint.X, centerPoint.Y, centerPoint.Z, beginPoint.X, beginPoint.Y, beginPoint.Z);
                DrawingSupport.Line3D(centerPoint.X, centerPoint.Y, centerPoint.Z, endPoint.X, endPoint.Y, endPoint.Z);
            }
        }
    }
} 
