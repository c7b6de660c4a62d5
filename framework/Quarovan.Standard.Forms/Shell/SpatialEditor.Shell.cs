using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Standard.Forms
{
    /// <summary>
    /// What the main window's geometry editor adds to the spatial editor: drawings that follow data
    /// objects, lists and properties of the model, the insert mode, margins and a picture of the
    /// drawing.
    /// </summary>
    public partial class SpatialEditor
    {
        private readonly List<ShapeSource> sources = new List<ShapeSource>();
        private bool followingData;
        private object insertType;

        /// <summary>
        /// Raised when the editor starts or stops inserting.
        /// </summary>
        public event EventHandler EditorModeChanged;

        /// <summary>
        /// Raised for each drawing that the editor creates for a data object.
        /// </summary>
        public event EventHandler<ShapeEventArgs> ShapeCreated;

        public int MarginLeft { get; set; } = ExtentMargin;

        public int MarginRight { get; set; } = ExtentMargin;

        public int MarginBottom { get; set; } = ExtentMargin;

        /// <summary>
        /// The drawing whose data object is selected when a click hits no drawing.
        /// </summary>
        public IShape EmptySelection { get; set; }

        /// <summary>
        /// The kind of object a click creates; null while the editor selects. Setting it switches the
        /// editor between inserting and selecting.
        /// </summary>
        public object InsertType
        {
            get { return insertType; }
            set
            {
                insertType = value;
                EditorMode = value == null ? EditorMode.Select : EditorMode.Insert;
                EditorModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ShapeInsertMode InsertMode { get; set; }

        public ShapeInsertRepeatMode InsertRepeatMode { get; set; }

        /// <summary>
        /// Whether the inserted points must go from left to right.
        /// </summary>
        public bool InsertIncrease { get; set; }

        /// <summary>
        /// Adds the drawing of the data object.
        /// </summary>
        public void AddObject(object dataObject)
        {
            CreateShape(dataObject);
        }

        /// <summary>
        /// Adds the drawings of the items of the list and keeps them in step with it.
        /// </summary>
        public void AddList(IEnumerable list)
        {
            Follow(new ShapeSource(null, null, list));
        }

        /// <summary>
        /// Adds the drawings of the values of the owner's properties (an object or a list each) and
        /// keeps them in step when a property or its list changes.
        /// </summary>
        public void AddProperty(object owner, params string[] properties)
        {
            foreach (string property in properties)
            {
                ShapeSource source = sources.FirstOrDefault(s => ReferenceEquals(s.Owner, owner) && s.Property == property);
                if (source != null)
                {
                    Sync(source);
                }
                else
                {
                    Follow(new ShapeSource(owner, property, null));
                }
            }
        }

        /// <summary>
        /// A picture of all drawings, fitted into the given size.
        /// </summary>
        public Image GetImage(int width, int height)
        {
            var image = new Bitmap(width, height);
            double left = projection.Left, top = projection.Top, scaleX = projection.ScaleX, scaleZ = projection.ScaleZ;
            try
            {
                Rectangle? extents = GetExtents();
                if (extents.HasValue)
                {
                    Fit(extents.Value, width, height);
                }
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(Color.White);
                    OnPaint(new PaintEventArgs(graphics, new Rectangle(0, 0, width, height)));
                }
            }
            finally
            {
                projection.Left = left;
                projection.Top = top;
                projection.ScaleX = scaleX;
                projection.ScaleZ = scaleZ;
            }
            return image;
        }

        /// <summary>
        /// Removes all drawings, releasing those that hold on to anything, and stops following the
        /// data.
        /// </summary>
        internal void RemoveAll()
        {
            shapes.OfType<IDisposable>().ToList().ForEach(shape => shape.Dispose());
            shapes.Clear();
            sources.Clear();
            selected = null;
            hovered = null;
            EmptySelection = null;
            Invalidate();
        }

        private Rectangle? GetExtents()
        {
            Rectangle? all = null;
            foreach (Rectangle extents in shapes.Where(IsShown).Select(s => s.GetExtents(projection)).Where(e => e.HasValue).Select(e => e.Value))
            {
                all = all.HasValue ? Rectangle.Union(all.Value, extents) : extents;
            }
            return all;
        }

        /// <summary>
        /// Fits the pixel extents into the size; along an axis where they have no size (e.g. the
        /// empty grids of a new project) the scale stays and the view is centred on them.
        /// </summary>
        private void Fit(Rectangle extents, int width, int height)
        {
            Point2D topLeft = projection.ConvertToWorld(extents.Location);
            Point2D bottomRight = projection.ConvertToWorld(new Point(extents.Right, extents.Bottom));
            if (extents.Width > 0)
            {
                projection.ScaleX = Math.Max(width - MarginLeft - MarginRight, 1) / (bottomRight.X - topLeft.X);
                projection.Left = topLeft.X - MarginLeft / projection.ScaleX;
            }
            else
            {
                projection.Left = topLeft.X - width / 2.0 / projection.ScaleX;
            }
            if (extents.Height > 0)
            {
                projection.ScaleZ = Math.Max(height - ExtentMargin - MarginBottom, 1) / (topLeft.Y - bottomRight.Y);
                projection.Top = topLeft.Y + ExtentMargin / projection.ScaleZ;
            }
            else
            {
                projection.Top = topLeft.Y + height / 2.0 / projection.ScaleZ;
            }
        }

        private void CreateShape(object dataObject)
        {
            if (dataObject == null || GetShape(dataObject) != null)
            {
                return;
            }
            IShape shape = AddShape(dataObject);
            if (shape != null)
            {
                ShapeCreated?.Invoke(this, new ShapeEventArgs(shape));
            }
        }

        private void Follow(ShapeSource source)
        {
            if (!followingData)
            {
                followingData = true;
                DataEventPublisher.OnAfterChange += (s, e) => SyncSources(x => ReferenceEquals(x.Owner, s) && (e.Property == null || e.Property == x.Property));
                DataEventPublisher.OnDataListModified += (s, e) => SyncSources(x => ReferenceEquals(x.GetList(), s));
                // An object that a model creates or deletes on its own (e.g. the reference level
                // line or the tree on the slope) may be the value of any followed property.
                DataEventPublisher.OnCreated += (s, e) => SyncSources(x => true);
                DataEventPublisher.OnDeleted += (s, e) => SyncSources(x => true);
            }
            sources.Add(source);
            Sync(source);
        }

        private void SyncSources(Func<ShapeSource, bool> concerned)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                {
                    BeginInvoke((Action)(() => SyncSources(concerned)));
                }
                return;
            }
            foreach (ShapeSource source in sources.Where(concerned).ToList())
            {
                Sync(source);
            }
        }

        /// <summary>
        /// Removes, and releases, the drawings of the data the source no longer gives and adds those of
        /// new data.
        /// </summary>
        private void Sync(ShapeSource source)
        {
            List<object> items = source.GetItems();
            foreach (IShape shape in shapes.Where(s => source.Items.Any(i => ReferenceEquals(i, s.DataObject)) &&
                                                       !items.Any(i => ReferenceEquals(i, s.DataObject))).ToList())
            {
                shapes.Remove(shape);
                (shape as IDisposable)?.Dispose();
            }
            source.Items = items;
            items.ForEach(CreateShape);
            Invalidate();
        }

        /// <summary>
        /// Where drawings come from: a list, or a property of an owner.
        /// </summary>
        private class ShapeSource
        {
            private readonly IEnumerable list;

            public ShapeSource(object owner, string property, IEnumerable list)
            {
                Owner = owner;
                Property = property;
                this.list = list;
                Items = new List<object>();
            }

            public object Owner { get; private set; }

            public string Property { get; private set; }

            /// <summary>
            /// The data drawn at the last synchronisation.
            /// </summary>
            public List<object> Items { get; set; }

            public object GetValue()
            {
                if (list != null)
                {
                    return list;
                }
                PropertyInfo info = Owner.GetType().GetProperty(Property, BindingFlags.Public | BindingFlags.Instance);
                return info != null ? info.GetValue(Owner, null) : null;
            }

            public IEnumerable GetList()
            {
                object value = GetValue();
                return value is string ? null : value as IEnumerable;
            }

            public List<object> GetItems()
            {
                object value = GetValue();
                IEnumerable values = GetList();
                return values != null ? values.Cast<object>().Where(i => i != null).ToList()
                           : value != null ? new List<object> { value } : new List<object>();
            }
        }
    }

    /// <summary>
    /// How the points of an inserted drawing are given: one click, a start and an end click, or a
    /// line of clicks ended by a double click.
    /// </summary>
    public enum ShapeInsertMode
    {
        OneClick,
        Click,
        Line
    }

    /// <summary>
    /// Whether the editor goes on inserting after a drawing is made.
    /// </summary>
    public enum ShapeInsertRepeatMode
    {
        NoRepeat,
        Repeat
    }

    /// <summary>
    /// The drawing an event is about.
    /// </summary>
    public class ShapeEventArgs : EventArgs
    {
        public ShapeEventArgs(IShape shape)
        {
            Shape = shape;
        }

        public IShape Shape { get; private set; }
    }
}
