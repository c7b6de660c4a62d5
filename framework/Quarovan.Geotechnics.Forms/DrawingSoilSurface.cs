using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Quarovan.Geometry.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Draws a soil layer as its surface filled in its soil's colour, with the soil as label;
    /// a click inside the surface hits it.
    /// </summary>
    public class DrawingSoilSurface : DrawingObject
    {
        private SoilLayer2D layer;

        public DrawingSoilSurface()
        {
            Layer = -20;
        }

        public override void SetDataObject(object dataObject)
        {
            layer = (SoilLayer2D)dataObject;
        }

        public override object GetDataObject()
        {
            return layer;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            Point[] pixels = GetPixels(info.Projection);
            // Fewer than 3 corners make no polygon, so nothing is drawn.
            if (pixels.Length < 3)
            {
                return;
            }
            // A layer without soil is filled white.
            Color color = layer.Soil == null ? Color.White : layer.Soil.Color;
            using (var brush = new SolidBrush(color))
            using (var pen = new Pen(Color.DimGray, GetThickness(info)))
            {
                info.Graphics.FillPolygon(brush, pixels);
                info.Graphics.DrawPolygon(pen, pixels);
            }
        }

        public override void DrawLabel(GraphicsInfo info)
        {
            Point[] pixels = GetPixels(info.Projection);
            if (pixels.Length < 3 || layer.Soil == null)
            {
                return;
            }
            // The centroid is taken in pixel coordinates. When it comes back as NaN, no label is
            // drawn.
            Point2D centre = Routines2D.DeterminePolygonCentroid(pixels.Select(p => new Point2D(p.X, p.Y)).ToList());
            if (!double.IsNaN(centre.X))
            {
                DrawingSupport.DrawLabelAtPoint(info, new Point((int)centre.X, (int)centre.Y), layer.Soil.ToString(), Brushes.Black, Brushes.White, Brushes.DimGray);
            }
        }

        public override bool ContainsPoint(IProjection projection, Point point)
        {
            List<Point2D> polygon = GetPixels(projection).Select(p => new Point2D(p.X, p.Y)).ToList();
            // A click on the outline counts as a hit; only Outside misses.
            return Routines2D.CheckIfPointIsInPolygon(polygon, point.X, point.Y) != PointInPolygon.Outside;
        }

        private Point[] GetPixels(IProjection projection)
        {
            // A layer without a surface or outer loop has no corners, so it is neither drawn nor
            // labelled.
            if (layer.GeometrySurface == null || layer.GeometrySurface.OuterLoop == null)
            {
                return new Point[0];
            }
            return layer.GeometrySurface.OuterLoop.GetLocalPoint2DList().Select(projection.ConvertToScreen).ToArray();
        }
    }
}
