/*
 * A non-draggable point-string drawing whose base constructor gets a solid line, dark blue and
 * white colours and -11.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Quarovan.Geometry.Forms;

namespace Quarovan.Geotechnics.Forms
{
    public class DrawingSafeProfile : DrawingPointString
    {
        public DrawingSafeProfile()
            : base(Quarovan.Geometry.Forms.DragStyle.DontDrag, DashStyle.Solid, Color.DarkBlue,
                   Color.White, -11)
        { }

    }
}
