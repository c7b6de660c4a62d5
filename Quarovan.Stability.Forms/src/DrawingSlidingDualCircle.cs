/*
 * Draws a dual-circle sliding curve. On top of the shared slice and stress drawing, it adds two
 * 2-pixel black lines: one from the point given by ActiveCircle to the first slice's top-left
 * corner, and one from PassiveCircle to the last slice's top-right corner.
 */
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;
using Quarovan.WTIStability;

namespace Quarovan.Stability.Forms
{
    public class DrawingSlidingDualCircle : DrawingBaseSlidingCurve
    {
        public DrawingSlidingDualCircle()
        {
        }

        #region Overrriden methods

        public override object GetDataObject()
        {
            return slidingCurve;
        }

        public override void DrawSpecifics(IProjection projection)
        {
            // The cast throws InvalidCastException if the bound curve is not a SlidingDualCircle;
            // with no slices, nothing is drawn.
            SlidingDualCircle dualCircle = (SlidingDualCircle)slidingCurve;
            if (slidingCurve.Slices.Count > 0)
            {
                Point3D active = GetScreenPoint(projection, dualCircle.ActiveCircle);
                Point3D passive = GetScreenPoint(projection, dualCircle.PassiveCircle);

                Point3D startPoint = GetScreenPoint(projection, slidingCurve.Slices[0].TopLeft);
                Point3D endPoint = GetScreenPoint(projection, slidingCurve.Slices[dualCircle.Slices.Count - 1].TopRight);

                DrawingSupport.Pen3D(System.Drawing.Drawing2D.DashStyle.Solid, 2, System.Drawing.Color.Black);

                DrawingSupport.Line3D(active.X, active.Y, active.Z, startPoint.X, startPoint.Y, startPoint.Z);
                DrawingSupport.Line3D(passive.X, passive.Y, passive.Z, endPoint.X, endPoint.Y, endPoint.Z);
            }
        }

        #endregion
    }
}
