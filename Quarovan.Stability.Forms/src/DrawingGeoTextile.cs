/*
 * Draws a geotextile as a dashed point string in purple and plum at z-order -18, with its own line
 * thickness.
 */
namespace Quarovan.Stability.Forms
{
    using Quarovan.Geometry.Forms;
    using Quarovan.Standard.Forms;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class DrawingGeoTextile : DrawingPointString
    {
        private const int DefaultZOrder = -18;

        public DrawingGeoTextile()
            : base(DashStyle.Dash, Color.Purple, Color.Plum, DefaultZOrder)
        {
        }

        /// <summary>
        /// A selected or hovered geotextile is drawn at thickness 4 and otherwise at 3, so picking
        /// or hovering thickens the dashed line.
        /// </summary>
        protected override int GetThickness(GraphicsInfo info)
        {
            if (info.Selected)
            {
                return 4;
            }
            if (info.Hovered)
            {
                return 4;
            }
            return 3;
        }
    }
} 
