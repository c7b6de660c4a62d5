/*
 * Draws a sliding simple curve in two passes: Draw3D joins its points into a solid blue 3D
 * polyline, and DrawLabel writes its safety factor to three decimals at the screen midpoint
 * between its first and last points. Both passes skip the curve when its safety factor equals
 * 1001. SetDataObject must supply the curve before either pass runs, because both read it without
 * a null check.
 */
using Quarovan.Standard.Forms;

using System.Drawing;

using System.Drawing.Drawing2D;

using Quarovan.Mathematics;
using Quarovan.WTIStability;

using DNT = Quarovan.Geometry.Forms;

namespace Quarovan.Stability.Forms
{
    public class DrawingSlidingSimpleCurve : DNT.DrawingObject
    {
        bool isHeadLineColorChanged;

        public bool IsHeadLineColorChanged
        {
            get { return isHeadLineColorChanged; }
            set { isHeadLineColorChanged = value; }
        }

        public DrawingSlidingSimpleCurve()
        {
            Layer = -30;
        }

        SlidingSimpleCurve simpleCurve;

        public override void SetDataObject( object DataObject )
        {
            // The cast throws for any object that is not a SlidingSimpleCurve.
            simpleCurve = ( SlidingSimpleCurve )DataObject;
        }

        public override object GetDataObject()
        {
            return simpleCurve;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            if (simpleCurve.SafetyFactor != 1001d)
            {
                DrawingSupport.SetIEPDraw3D(info.Graphics);

                DrawingSupport.ColorMaterial3D(Color.Gray);
                DrawingSupport.Brush3D(Color.Black);

                DrawingSupport.Pen3D(DashStyle.Solid, 1, Color.Blue);
                Point3D lastPoint3D = null; Point3D thisPoint3D = null;

                // Draws one segment per consecutive pair of points, so n points give n-1 segments,
                // and fewer than two points draw nothing.
                for ( int i = 0; i < simpleCurve.Points.Count - 1; i++ )
                {
                    // Only the first point is scaled here; every later segment starts at the
                    // previous segment's end point.
                    if (lastPoint3D == null)
                    {
                        GetScaled3DPoint(info.Projection, simpleCurve.Points[i].GetPoint3D(), ref lastPoint3D);
                    }
                    GetScaled3DPoint(info.Projection, simpleCurve.Points[i+1].GetPoint3D(), ref thisPoint3D);
                    DrawingSupport.Line3D(lastPoint3D.X, lastPoint3D.Y, lastPoint3D.Z, thisPoint3D.X, thisPoint3D.Y, thisPoint3D.Z);
                    lastPoint3D = thisPoint3D;
                }
            }
        }

        public override void DrawLabel(GraphicsInfo info)
        {
            // The count check guards the reads of the first and last points below.
            if (this.simpleCurve.Points.Count > 0 && this.simpleCurve.SafetyFactor != 1001d)
            {
                Point start = info.Projection.ConvertToScreen(this.simpleCurve.Points[0].GetPointXz());
                Point end = info.Projection.ConvertToScreen(this.simpleCurve.Points[this.simpleCurve.Points.Count - 1].GetPointXz());
                // Integer midpoint of the two endpoints, for example start (10,20) and end (31,40)
                // give (20,30).
                Point zPoint = new Point((start.X + end.X) / 2, (start.Y + end.Y) / 2);
                DrawingSupport.DrawLabelAtPoint(info, zPoint, "Safety = " + this.simpleCurve.SafetyFactor.ToString("F3"),
                          new SolidBrush(Color.DarkRed),
                          new SolidBrush(Color.White), new SolidBrush(Color.DarkRed));
            }
        }
    }
}
