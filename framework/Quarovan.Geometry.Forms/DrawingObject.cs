using System;
using System.Drawing;
using System.Windows.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard.Forms;

namespace Quarovan.Geometry.Forms
{
    /// <summary>
    /// Base of the drawings of model objects in the spatial editor, with the hooks a drawing
    /// overrides: drawing, hit test and drag. By default a drawing is hit within 5 pixels of its
    /// geometry object, and a drag hands its displacement to <see cref="UpdateDataDragDrop"/>.
    /// </summary>
    public abstract class DrawingObject : IDrawingObject
    {
        private const int HitTolerance = 5;
        private Point3D beginDragPoint;

        public string Name { get; set; }

        public int Layer { get; set; }

        public object DataObject
        {
            get { return GetDataObject(); }
        }

        public virtual bool IsDragableOnReslultMode
        {
            get { return false; }
        }

        public abstract void SetDataObject(object dataObject);

        public abstract object GetDataObject();

        public virtual void Draw3D(GraphicsInfo info)
        {
        }

        public virtual void DrawLabel(GraphicsInfo info)
        {
        }

        /// <summary>
        /// Whether the pixel hits the drawing: by default when the world point under it, with a
        /// tolerance of 5 pixels, hits (<see cref="CheckHitForSelection"/>).
        /// </summary>
        public virtual bool ContainsPoint(IProjection projection, Point point)
        {
            Point2D world = projection.ConvertToWorld(point);
            Point2D aside = projection.ConvertToWorld(new Point(point.X + HitTolerance, point.Y));
            return CheckHitForSelection(projection, new Point3D(world.X, 0, world.Y), Math.Abs(aside.X - world.X));
        }

        /// <summary>
        /// Whether the world point hits the drawing; by default when it lies within the tolerance
        /// (world units) of the data object's bounds.
        /// </summary>
        public virtual bool CheckHitForSelection(IProjection projection, Point3D hitPoint, double tolerance)
        {
            var geometryObject = GetDataObject() as GeometryObject;
            return geometryObject != null && geometryObject.ContainsPoint(hitPoint, tolerance);
        }

        /// <summary>
        /// The pixels of the data object's bounds; null when it has none.
        /// </summary>
        public virtual Rectangle? GetExtents(IProjection projection)
        {
            var geometryObject = GetDataObject() as GeometryObject;
            GeometryBounds bounds = geometryObject != null ? geometryObject.GetGeometryBounds() : null;
            if (bounds == null)
            {
                return null;
            }
            Point topLeft = projection.ConvertToScreen(new Point2D(bounds.Left, bounds.Top));
            Point bottomRight = projection.ConvertToScreen(new Point2D(bounds.Right, bounds.Bottom));
            return Rectangle.FromLTRB(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
        }

        /// <summary>
        /// The edge of the drawing under the pixel; by default the drawing as a whole.
        /// </summary>
        public virtual CardinalDirection GetCardinalDirectionOnEdgeContainingPoint(Point point)
        {
            return CardinalDirection.All;
        }

        /// <summary>
        /// A resize cursor over an edge, the move cursor elsewhere.
        /// </summary>
        public Cursor GetCursor(Point point)
        {
            switch (GetCardinalDirectionOnEdgeContainingPoint(point))
            {
                case CardinalDirection.North:
                case CardinalDirection.South:
                    return Cursors.SizeNS;
                case CardinalDirection.East:
                case CardinalDirection.West:
                    return Cursors.SizeWE;
                default:
                    return Cursors.SizeAll;
            }
        }

        void IShape.OnBeginDrag(IProjection projection, Point3D dragPoint, bool isIndividualDrag)
        {
            beginDragPoint = dragPoint;
            OnBeginDrag(projection, dragPoint, isIndividualDrag);
        }

        /// <summary>
        /// A drag starts at the world point; an individual drag concerns this drawing alone.
        /// </summary>
        public virtual void OnBeginDrag(IProjection projection, Point3D beginDragDropPoint, bool isIndividualDrag)
        {
        }

        /// <summary>
        /// The mouse moved by the vector (world units) during a drag; by default the data is moved
        /// through <see cref="UpdateDataDragDrop"/>.
        /// </summary>
        public virtual void OnDragging(IProjection projection, Point3D currentDragPoint, Vector3D vector)
        {
            UpdateDataDragDrop(beginDragPoint, vector);
        }

        public virtual void OnEndDrag(IProjection projection, Point3D currentDragPoint, Vector3D vector)
        {
        }

        /// <summary>
        /// Moves the data object by the vector; the drag started at the given world point.
        /// </summary>
        public virtual void UpdateDataDragDrop(Point3D aBeginDragPoint, Vector3D vector)
        {
        }

        /// <summary>
        /// The line width: 3 pixels when selected, 2 when hovered, else 1.
        /// </summary>
        protected virtual int GetThickness(GraphicsInfo info)
        {
            return info.Selected ? 3 : info.Hovered ? 2 : 1;
        }

        /// <summary>
        /// The pixel of the world point (x, z) as a "3D" drawing point: pixel x in X, pixel y in Z.
        /// </summary>
        protected Point3D GetScreenPoint(IProjection projection, double x, double z)
        {
            Point pixel = projection.ConvertToScreen(new Point2D(x, z));
            return new Point3D(pixel.X, 0, pixel.Y);
        }

        protected Point3D GetScreenPoint(IProjection projection, Point2D point)
        {
            return GetScreenPoint(projection, point.X, point.Y);
        }

        protected Point3D GetScreenPoint(IProjection projection, Point3D point)
        {
            return GetScreenPoint(projection, point.X, point.Z);
        }

        /// <summary>
        /// Sets result to a new drawing point for the world point, so the world point itself may
        /// be passed as result.
        /// </summary>
        protected void GetScaled3DPoint(IProjection projection, Point3D point, ref Point3D result)
        {
            result = GetScreenPoint(projection, point);
        }

        protected double GetStandardSize(Graphics draw3D, Point3D point)
        {
            return DrawingSupport.GetStandardSize(draw3D, point.X, point.Y, point.Z);
        }
    }
}
