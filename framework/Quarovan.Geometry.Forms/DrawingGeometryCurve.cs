using System.Drawing;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;

namespace Quarovan.Geometry.Forms
{
    /// <summary>
    /// Draws a geometry curve as the line between its head and end point; it is selected by a
    /// click near the line.
    /// </summary>
    public class DrawingGeometryCurve : DrawingObject
    {
        private GeometryCurve curve;

        public DrawingGeometryCurve()
        {
            Layer = 10;
        }

        public override void SetDataObject(object dataObject)
        {
            curve = (GeometryCurve)dataObject;
        }

        public override object GetDataObject()
        {
            return curve;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            if (curve.HeadPoint == null || curve.EndPoint == null)
            {
                return;
            }
            using (var pen = new Pen(info.Selected ? Color.Red : Color.DimGray, GetThickness(info)))
            {
                info.Graphics.DrawLine(pen, info.Projection.ConvertToScreen(new Point2D(curve.HeadPoint.X, curve.HeadPoint.Z)),
                                       info.Projection.ConvertToScreen(new Point2D(curve.EndPoint.X, curve.EndPoint.Z)));
            }
        }
    }
}
