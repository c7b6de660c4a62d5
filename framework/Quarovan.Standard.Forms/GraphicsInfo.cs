using System.Drawing;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// What a shape needs to draw itself: the canvas, the projection and its own state in the view.
    /// </summary>
    public class GraphicsInfo
    {
        public Graphics Graphics { get; set; }

        public IProjection Projection { get; set; }

        public bool Selected { get; set; }

        public bool Hovered { get; set; }

        /// <summary>
        /// The mouse position in pixels, before any snapping.
        /// </summary>
        public Point UnsnappedMousePosition { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
