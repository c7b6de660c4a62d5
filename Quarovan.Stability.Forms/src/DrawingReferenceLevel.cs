/*
 * Defines a point-string drawing that passes black, dark khaki and -11 to its base constructor.
 */
using Quarovan.Standard.Forms;

using System.Drawing;

using System.Drawing.Drawing2D;

using DNT = Quarovan.Geometry.Forms;

namespace Quarovan.Stability.Forms
{
    public class DrawingReferenceLevel : DNT.DrawingPointString
    {
        public DrawingReferenceLevel() : base( System.Drawing.Color.Black, System.Drawing.Color.DarkKhaki, -11 ) {}
  }
}
