using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quarovan.Mathematics;
using Quarovan.Standard.EventPublisher;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// Creates the object of the given kind from the clicked world points; true when one was made.
    /// </summary>
    public delegate bool InsertShapeDelegate(object insertType, List<Point3D> points);

    /// <summary>
    /// Deletes the given data objects; true when any was deleted.
    /// </summary>
    public delegate bool DeleteShapeDelegate(List<object> dataObjects);

    /// <summary>
    /// The geometry view of the main window: the spatial editor with a tool bar for the plugins'
    /// buttons, a status line and a context menu. While the spatial editor has an insert type, clicks
    /// give the points of the new object (one click, a start and an end, or a line ended by a double
    /// click), which <see cref="InsertShapeMethod"/> then creates; Delete deletes the selection
    /// through <see cref="DeleteShapeMethod"/>; Escape cancels the command.
    /// </summary>
    public class GeometryEditor : UserControl
    {
        private readonly Bar toolBar = new Bar { Dock = DockStyle.Top, LayoutStyle = ToolStripLayoutStyle.Flow, ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit } };
        private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
        private readonly List<Point3D> insertPoints = new List<Point3D>();
        private object selection;
        private Point rightButtonDown;
        private Point mouse;

        public GeometryEditor()
        {
            SpatialEditor = new SpatialEditor { Dock = DockStyle.Fill, BackColor = Color.White };
            AddPointContextItem = new ToolStripMenuItem("Add point");
            var contextMenu = new ContextMenuStrip();
            contextMenu.Items.Add(AddPointContextItem);
            contextMenu.Opening += (s, e) =>
            {
                // A right drag pans the view; only a right click opens the menu.
                Point at = SpatialEditor.PointToClient(MousePosition);
                e.Cancel = Math.Abs(at.X - rightButtonDown.X) + Math.Abs(at.Y - rightButtonDown.Y) > 4;
                AddPointContextItem.Tag = selection;
            };
            SpatialEditor.ContextMenuStrip = contextMenu;
            SpatialEditor.MouseDown += OnEditorMouseDown;
            SpatialEditor.MouseDoubleClick += (s, e) => FinishLine();
            SpatialEditor.MouseMove += (s, e) =>
            {
                mouse = e.Location;
                if (insertPoints.Count > 0)
                {
                    SpatialEditor.Invalidate();
                }
            };
            SpatialEditor.Paint += OnEditorPaint;
            SpatialEditor.KeyDown += OnEditorKeyDown;
            SpatialEditor.EditorModeChanged += (s, e) => insertPoints.Clear();
            DataEventPublisher.OnSelectionChanged += OnSelectionChanged;

            var zoomItem = new BarButtonItem { Caption = "Zoom to extents" };
            zoomItem.ItemClick += ZoomToExtends;
            toolBar.AddItem(zoomItem);

            var statusStrip = new StatusStrip();
            statusStrip.Items.Add(statusLabel);
            Controls.Add(SpatialEditor);
            Controls.Add(toolBar);
            Controls.Add(statusStrip);
        }

        public SpatialEditor SpatialEditor { get; private set; }

        /// <summary>
        /// The context menu item for adding a point to the selected object; its tag is that object
        /// while the menu is open.
        /// </summary>
        public ToolStripMenuItem AddPointContextItem { get; private set; }

        public InsertShapeDelegate InsertShapeMethod { get; set; }

        public DeleteShapeDelegate DeleteShapeMethod { get; set; }

        /// <summary>
        /// The text of the status line, e.g. what the running command asks for.
        /// </summary>
        public string StatusString
        {
            get { return statusLabel.Text; }
            set { statusLabel.Text = value; }
        }

        /// <summary>
        /// Adds a button with the image to the editor's tool bar.
        /// </summary>
        public BarButtonItem CreateButton(Image image)
        {
            toolBar.ImageList.Images.Add(image);
            var button = new BarButtonItem { ImageIndex = toolBar.ImageList.Images.Count - 1 };
            toolBar.AddItem(button);
            return button;
        }

        /// <summary>
        /// Starts inserting the spatial editor's insert type; without continuing, the points given
        /// so far are dropped.
        /// </summary>
        public void SetInsertMode(bool continueCommand)
        {
            if (!continueCommand)
            {
                insertPoints.Clear();
            }
            SpatialEditor.Focus();
        }

        /// <summary>
        /// Stops inserting and goes back to selecting; clears the status line when asked.
        /// </summary>
        public void CancelCommand(bool clearStatus)
        {
            insertPoints.Clear();
            if (SpatialEditor.InsertType != null)
            {
                SpatialEditor.InsertType = null;
            }
            if (clearStatus)
            {
                StatusString = string.Empty;
            }
            SpatialEditor.Invalidate();
        }

        public void RedrawView()
        {
            SpatialEditor.Invalidate();
        }

        public void DeselectAllObjects()
        {
            DataEventPublisher.SelectionChanged(null);
        }

        /// <summary>
        /// Removes all drawings; the editor no longer follows the data it showed.
        /// </summary>
        public void Clear()
        {
            SpatialEditor.RemoveAll();
        }

        public void ZoomToExtends(object sender, EventArgs e)
        {
            SpatialEditor.ZoomToExtents();
        }

        protected override void Dispose(bool disposing)
        {
            DataEventPublisher.OnSelectionChanged -= OnSelectionChanged;
            base.Dispose(disposing);
        }

        private void OnSelectionChanged(object sender, PublishEventArgs e)
        {
            selection = sender;
        }

        private void OnEditorMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                rightButtonDown = e.Location;
                return;
            }
            if (e.Button != MouseButtons.Left || SpatialEditor.InsertType == null || e.Clicks > 1)
            {
                return;
            }
            Point2D world = SpatialEditor.Projection.ConvertToWorld(e.Location);
            if (SpatialEditor.InsertIncrease && insertPoints.Count > 0 && world.X <= insertPoints.Last().X)
            {
                return;
            }
            insertPoints.Add(new Point3D(world.X, 0, world.Y));
            int needed = SpatialEditor.InsertMode == ShapeInsertMode.OneClick ? 1 : SpatialEditor.InsertMode == ShapeInsertMode.Click ? 2 : int.MaxValue;
            if (insertPoints.Count >= needed)
            {
                Insert();
            }
        }

        /// <summary>
        /// A double click ends a line of points.
        /// </summary>
        private void FinishLine()
        {
            if (SpatialEditor.InsertType != null && SpatialEditor.InsertMode == ShapeInsertMode.Line && insertPoints.Count >= 2)
            {
                Insert();
            }
        }

        private void Insert()
        {
            var points = new List<Point3D>(insertPoints);
            insertPoints.Clear();
            object insertType = SpatialEditor.InsertType;
            if (InsertShapeMethod != null)
            {
                UndoRedoManager.Instance.BeginAction();
                try
                {
                    InsertShapeMethod(insertType, points);
                }
                finally
                {
                    UndoRedoManager.Instance.EndAction();
                }
            }
            if (SpatialEditor.InsertRepeatMode == ShapeInsertRepeatMode.NoRepeat)
            {
                CancelCommand(true);
            }
            SpatialEditor.Invalidate();
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                CancelCommand(true);
            }
            else if (e.KeyCode == Keys.Delete && selection != null && DeleteShapeMethod != null && SpatialEditor.AllowEditing)
            {
                UndoRedoManager.Instance.BeginAction();
                try
                {
                    DeleteShapeMethod(new List<object> { selection });
                }
                finally
                {
                    UndoRedoManager.Instance.EndAction();
                }
            }
        }

        /// <summary>
        /// Draws the points given so far of the object being inserted, and the line to the mouse.
        /// </summary>
        private void OnEditorPaint(object sender, PaintEventArgs e)
        {
            if (insertPoints.Count == 0)
            {
                return;
            }
            List<Point> pixels = insertPoints.Select(p => SpatialEditor.Projection.ConvertToScreen(new Point2D(p.X, p.Z))).ToList();
            pixels.Add(mouse);
            using (var pen = new Pen(Color.DarkOrange) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
            {
                e.Graphics.DrawLines(pen, pixels.ToArray());
            }
        }
    }
}
