using System.Drawing;
using System.Windows.Forms;
using Quarovan.Mathematics;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// A drawing in the spatial editor: it draws itself, tells whether a pixel hits it, and moves its
    /// data object when dragged.
    /// </summary>
    public interface IShape
    {
        object DataObject { get; }

        /// <summary>
        /// Drawing order: shapes on a higher layer are drawn over, and hit before, lower ones.
        /// </summary>
        int Layer { get; }

        /// <summary>
        /// Whether the shape can be dragged while the editor shows results (editing switched off).
        /// </summary>
        bool IsDragableOnReslultMode { get; }

        void SetDataObject(object dataObject);

        void Draw3D(GraphicsInfo info);

        void DrawLabel(GraphicsInfo info);

        bool ContainsPoint(IProjection projection, Point point);

        /// <summary>
        /// The pixels the shape covers; null when unknown.
        /// </summary>
        Rectangle? GetExtents(IProjection projection);

        /// <summary>
        /// The mouse cursor over the given pixel of the shape.
        /// </summary>
        Cursor GetCursor(Point point);

        void OnBeginDrag(IProjection projection, Point3D beginDragPoint, bool isIndividualDrag);

        void OnDragging(IProjection projection, Point3D currentDragPoint, Vector3D vector);

        void OnEndDrag(IProjection projection, Point3D currentDragPoint, Vector3D vector);
    }
}
