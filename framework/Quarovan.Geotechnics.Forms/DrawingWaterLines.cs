using System.Drawing;
using System.Drawing.Drawing2D;
using Quarovan.Geometry.Forms;

namespace Quarovan.Geotechnics.Forms
{
    /// <summary>
    /// Draws the phreatic line in blue.
    /// </summary>
    public class DrawingPhreaticLine : DrawingPointString
    {
        public DrawingPhreaticLine()
            : base(Color.Blue, Color.Blue, 30)
        {
        }
    }

    /// <summary>
    /// Draws a head line dashed in dark blue.
    /// </summary>
    public class DrawingHeadLine : DrawingPointString
    {
        public DrawingHeadLine()
            : base(DashStyle.Dash, Color.DarkBlue, Color.DarkBlue, 29)
        {
        }
    }

    /// <summary>
    /// Draws a waternet line dash-dotted in light blue.
    /// </summary>
    public class DrawingWaternetLine : DrawingPointString
    {
        public DrawingWaternetLine()
            : base(DashStyle.DashDot, Color.DeepSkyBlue, Color.DeepSkyBlue, 28)
        {
        }
    }
}
