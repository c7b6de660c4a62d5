using Quarovan.Standard.Forms;

namespace Quarovan.Geometry.Forms
{
    /// <summary>
    /// A shape that draws a data object of the model.
    /// </summary>
    public interface IDrawingObject : IShape
    {
        object GetDataObject();
    }
}
