using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// Shows the drawings of data objects in a cross-section view: zooming, panning, selection by
    /// click and dragging of the selected drawing. It redraws when the data publishes a change.
    /// </summary>
    public partial class SpatialEditor : UserControl
    {
        private const int ExtentMargin = 10;
        private readonly Dictionary<Type, Type> shapeTypes = new Dictionary<Type, Type>();
        private readonly Dictionary<Type, ShapeInfo> shapeInfos = new Dictionary<Type, ShapeInfo>();
        private readonly List<IShape> shapes = new List<IShape>();
        private readonly Projection projection = new Projection();
        private IShape selected;
        private IShape hovered;
        private IShape dragged;
        private Point3D dragPoint;
        private Point? panPoint;
        private Point mousePosition;

        public SpatialEditor()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            AllowEditing = true;
            AllowPanning = true;
            AllowZooming = true;
            DataEventPublisher.OnAfterChange += OnDataChanged;
            DataEventPublisher.OnChanged += OnDataChanged;
            DataEventPublisher.OnSelectionChanged += OnSelectionChanged;
        }

        /// <summary>
        /// The drawings, in the order they were added.
        /// </summary>
        public List<IShape> Shapes
        {
            get { return shapes; }
        }

        public IProjection Projection
        {
            get { return projection; }
        }

        public EditorMode EditorMode { get; set; }

        /// <summary>
        /// Whether drawings can be dragged; when false only drawings that are draggable in result
        /// mode can.
        /// </summary>
        public bool AllowEditing { get; set; }

        /// <summary>
        /// Whether dragging with the right or middle button moves the view.
        /// </summary>
        public bool AllowPanning { get; set; }

        /// <summary>
        /// Whether the mouse wheel zooms the view about the mouse.
        /// </summary>
        public bool AllowZooming { get; set; }

        public bool MakeProportionalOnResize { get; set; }

        public bool ZoomOnResize { get; set; }

        /// <summary>
        /// Whether a grid of lines at round world coordinates is drawn behind the drawings.
        /// </summary>
        public bool ViewGrid { get; set; }

        /// <summary>
        /// Tells the editor which drawing type shows data objects of the given type (or derived
        /// types); the name is shown for the drawing kind, by default the drawing type's name.
        /// </summary>
        public void RegisterShapeType(Type dataType, Type shapeType, string name = null)
        {
            shapeTypes[dataType] = shapeType;
            if (!shapeInfos.ContainsKey(shapeType))
            {
                shapeInfos.Add(shapeType, new ShapeInfo(name ?? shapeType.Name));
            }
        }

        /// <summary>
        /// The view settings of the drawing type; an unregistered type gets default settings.
        /// </summary>
        public ShapeInfo GetShapeInfo(Type shapeType)
        {
            ShapeInfo info;
            if (!shapeInfos.TryGetValue(shapeType, out info))
            {
                info = new ShapeInfo(shapeType.Name);
                shapeInfos.Add(shapeType, info);
            }
            return info;
        }

        /// <summary>
        /// Adds a drawing, or a data object for which the registered drawing type is created.
        /// Returns the drawing, or null when no drawing type is registered for the data.
        /// </summary>
        public IShape AddShape(object shapeOrData)
        {
            var shape = shapeOrData as IShape;
            if (shape == null)
            {
                Type shapeType = null;
                for (Type type = shapeOrData.GetType(); type != null && shapeType == null; type = type.BaseType)
                {
                    shapeTypes.TryGetValue(type, out shapeType);
                }
                if (shapeType == null)
                {
                    return null;
                }
                shape = (IShape)Activator.CreateInstance(shapeType);
                shape.SetDataObject(shapeOrData);
            }
            shapes.Add(shape);
            Invalidate();
            return shape;
        }

        /// <summary>
        /// The drawing of the data object, or null.
        /// </summary>
        public IShape GetShape(object dataObject)
        {
            return shapes.FirstOrDefault(s => ReferenceEquals(s.DataObject, dataObject));
        }

        /// <summary>
        /// Fits the view around the extents of all visible drawings.
        /// </summary>
        public void ZoomToExtents()
        {
            Rectangle? all = GetExtents();
            if (all.HasValue)
            {
                Fit(all.Value, ClientSize.Width, ClientSize.Height);
                Invalidate();
            }
        }

        /// <summary>
        /// Gives both axes the smaller of the two scales, keeping the centre of the view in place.
        /// </summary>
        public void MakeProportional()
        {
            Point2D centre = projection.ConvertToWorld(new Point(ClientSize.Width / 2, ClientSize.Height / 2));
            double scale = Math.Min(projection.ScaleX, projection.ScaleZ);
            projection.ScaleX = scale;
            projection.ScaleZ = scale;
            projection.Left = centre.X - ClientSize.Width / 2.0 / scale;
            projection.Top = centre.Y + ClientSize.Height / 2.0 / scale;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            if (ViewGrid)
            {
                DrawGrid(e.Graphics);
            }
            List<IShape> visible = shapes.Where(IsShown).OrderBy(s => s.Layer).ToList();
            foreach (IShape shape in visible)
            {
                shape.Draw3D(CreateInfo(e.Graphics, shape));
            }
            foreach (IShape shape in visible.Where(s => GetShapeInfo(s.GetType()).UserLabelVisible))
            {
                shape.DrawLabel(CreateInfo(e.Graphics, shape));
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mousePosition = e.Location;
            if (e.Button == MouseButtons.Left && EditorMode == EditorMode.Select)
            {
                IShape hit = HitTest(e.Location);
                selected = hit;
                DataEventPublisher.SelectionChanged(hit == null ? (EmptySelection != null ? EmptySelection.DataObject : null) : hit.DataObject);
                if (hit != null && CanDrag(hit))
                {
                    dragged = hit;
                    dragPoint = ToWorld(e.Location);
                    UndoRedoManager.Instance.BeginAction();
                    hit.OnBeginDrag(projection, dragPoint, true);
                }
                Invalidate();
            }
            else if (AllowPanning && (e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle))
            {
                panPoint = e.Location;
            }
            // The keys (Delete, Escape) go to the view that was clicked.
            Focus();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            mousePosition = e.Location;
            if (dragged != null)
            {
                Point3D point = ToWorld(e.Location);
                dragged.OnDragging(projection, point, new Vector3D(point.X - dragPoint.X, 0, point.Z - dragPoint.Z));
                dragPoint = point;
            }
            else if (panPoint.HasValue)
            {
                projection.Left -= (e.X - panPoint.Value.X) / projection.ScaleX;
                projection.Top += (e.Y - panPoint.Value.Y) / projection.ScaleZ;
                panPoint = e.Location;
            }
            else
            {
                hovered = EditorMode == EditorMode.Select ? HitTest(e.Location) : null;
                Cursor = hovered != null && CanDrag(hovered) ? hovered.GetCursor(e.Location) : Cursors.Default;
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragged != null)
            {
                Point3D point = ToWorld(e.Location);
                dragged.OnEndDrag(projection, point, new Vector3D(point.X - dragPoint.X, 0, point.Z - dragPoint.Z));
                dragged = null;
                UndoRedoManager.Instance.EndAction();
            }
            panPoint = null;
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!AllowZooming || e.Delta == 0)
            {
                return;
            }
            Point2D anchor = projection.ConvertToWorld(e.Location);
            double factor = e.Delta > 0 ? 1.2 : 1 / 1.2;
            projection.ScaleX *= factor;
            projection.ScaleZ *= factor;
            projection.Left = anchor.X - e.X / projection.ScaleX;
            projection.Top = anchor.Y + e.Y / projection.ScaleZ;
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (ZoomOnResize)
            {
                ZoomToExtents();
            }
            if (MakeProportionalOnResize)
            {
                MakeProportional();
            }
        }

        protected override void Dispose(bool disposing)
        {
            DataEventPublisher.OnAfterChange -= OnDataChanged;
            DataEventPublisher.OnChanged -= OnDataChanged;
            DataEventPublisher.OnSelectionChanged -= OnSelectionChanged;
            base.Dispose(disposing);
        }

        private GraphicsInfo CreateInfo(Graphics graphics, IShape shape)
        {
            return new GraphicsInfo
                       {
                           Graphics = graphics,
                           Projection = projection,
                           Selected = shape == selected,
                           Hovered = shape == hovered,
                           UnsnappedMousePosition = mousePosition,
                           Width = ClientSize.Width,
                           Height = ClientSize.Height
                       };
        }

        private bool IsShown(IShape shape)
        {
            return GetShapeInfo(shape.GetType()).UserVisible;
        }

        private bool CanDrag(IShape shape)
        {
            return (AllowEditing && GetShapeInfo(shape.GetType()).AllowEdit) || shape.IsDragableOnReslultMode;
        }

        private IShape HitTest(Point point)
        {
            return shapes.Where(IsShown).OrderByDescending(s => s.Layer).FirstOrDefault(s => s.ContainsPoint(projection, point));
        }

        private Point3D ToWorld(Point point)
        {
            Point2D world = projection.ConvertToWorld(point);
            return new Point3D(world.X, 0, world.Y);
        }

        private void DrawGrid(Graphics graphics)
        {
            Point2D topLeft = projection.ConvertToWorld(Point.Empty);
            Point2D bottomRight = projection.ConvertToWorld(new Point(ClientSize.Width, ClientSize.Height));
            double step = Math.Pow(10, Math.Floor(Math.Log10(Math.Max(bottomRight.X - topLeft.X, 1e-6) / 5)));
            using (var pen = new Pen(Color.Gainsboro))
            {
                for (double x = Math.Ceiling(topLeft.X / step) * step; x <= bottomRight.X; x += step)
                {
                    int pixel = projection.ConvertToScreen(new Point2D(x, 0)).X;
                    graphics.DrawLine(pen, pixel, 0, pixel, ClientSize.Height);
                }
                for (double z = Math.Ceiling(bottomRight.Y / step) * step; z <= topLeft.Y; z += step)
                {
                    int pixel = projection.ConvertToScreen(new Point2D(0, z)).Y;
                    graphics.DrawLine(pen, 0, pixel, ClientSize.Width, pixel);
                }
            }
        }

        private void OnDataChanged(object sender, PublishEventArgs e)
        {
            Redraw();
        }

        /// <summary>
        /// Invalidates the view, from the thread of the view when an event comes from another one.
        /// </summary>
        private void Redraw()
        {
            if (!IsHandleCreated)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke((Action)Invalidate);
            }
            else
            {
                Invalidate();
            }
        }

        private void OnSelectionChanged(object sender, PublishEventArgs e)
        {
            IShape shape = sender == null ? null : GetShape(sender);
            if (shape != null || sender == null)
            {
                selected = shape;
                Redraw();
            }
        }
    }
}
