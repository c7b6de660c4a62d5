/*
 * A non-draggable point-string drawing whose base constructor gets a solid line, red and white
 * colours and -11.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Quarovan.Geometry.Forms;

namespace Quarovan.Geotechnics.Forms
{
    public class DrawingRestProfile : DrawingPointString
    {
        public DrawingRestProfile()
            : base(Quarovan.Geometry.Forms.DragStyle.DontDrag, DashStyle.Solid , Color.Red
                   , Color.White, -11)
        { }
    }
}
