/*
 * Defines one named integer constant, the layer index for the drawing grid.
 */
namespace Quarovan.Stability.Forms
{
    internal static class DrawingLayerIndices
    {
        public const int DrawingGrid = -12;
    }
}
