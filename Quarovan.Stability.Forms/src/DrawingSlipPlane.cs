/*
 * Draws a slip plane as a line-dragged point string in black and white at z-order -11.
 */
namespace Quarovan.Stability.Forms
{
    using Quarovan.Geometry.Forms;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class DrawingSlipPlane : DrawingPointString
    {
        public DrawingSlipPlane()
            : base(DragStyle.Line, Color.Black, Color.White, -11)
        {
        }
    }
} 
