/*
 * Draws a forbidden line as a line-dragged point string in maroon and medium orchid, at z-order
 * -8.
 */
namespace Quarovan.Stability.Forms
{
    using Quarovan.Geometry.Forms;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class DrawingForbiddenLine : DrawingPointString
    {
        private const int DefaultZOrder = -8;

        public DrawingForbiddenLine()
            : base(DragStyle.Line, Color.Maroon, Color.MediumOrchid, DefaultZOrder)
        {
        }
    }
} 
