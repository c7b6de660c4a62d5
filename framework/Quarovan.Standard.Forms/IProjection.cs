using System.Drawing;
using Quarovan.Mathematics;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// Maps world points (x horizontal, z up, as Point2D x and y) onto the pixels of a view.
    /// </summary>
    public interface IProjection
    {
        Point ConvertToScreen(Point2D point);

        Point2D ConvertToWorld(Point point);
    }
}
