/*
 * Draws the slip-circle calculation grid as a lattice of cross symbols and lets the user drag
 * single edges or the whole grid. DrawGrid caches the screen coordinates of the four grid edges on
 * every paint. OnBeginDrag and GetCardinalDirectionOnEdgeContainingPoint compare the cursor
 * against that cache, so both rely on a draw at the current projection. OnBeginDrag decides which
 * edges move, and OnDragging adds the drag vector to the matching grid bounds. Bounds whose
 * property is disabled, and read-only grids, are left unchanged.
 */
namespace Quarovan.Stability.Forms
{
    using Quarovan.Geometry.Forms;
    using Quarovan.Mathematics;
    using Quarovan.Standard.Forms;
    using Quarovan.Standard.Reflection;
    using System.Drawing;
    using Quarovan.WTIStability;

    public class DrawingGrid : DrawingObject
    {
        /// <summary>
        /// Screen coordinates of the grid edges from the last DrawGrid call. Left and right are X
        /// values; top and bottom are Y values.
        /// </summary>
        private int bottom;
        private bool bottomDrag;
        private bool bottomEnabled = true;
        /// <summary>
        /// Each property info is asked at drag start whether its bound may be edited on this grid.
        /// </summary>
        private BindPropertyInfo bottomPropertyInfo = PropertyInfoSupport.GetPropertyInfo(typeof(SlipCircleGrid), "GridZBottom");
        private Color defaultColor = Color.Black;
        private SlipCircleGrid grid;
        private int left;
        private bool leftDrag;
        private bool leftEnabled = true;
        private BindPropertyInfo leftPropertyInfo = PropertyInfoSupport.GetPropertyInfo(typeof(SlipCircleGrid), "GridXLeft");
        /// <summary>
        /// Set from the grid's IsReadOnly in SetDataObject. When it is false, drag calls do
        /// nothing.
        /// </summary>
        private bool isDraggable = true;
        private int right;
        private bool rightDrag;
        private bool rightEnabled = true;
        private BindPropertyInfo rightPropertyInfo = PropertyInfoSupport.GetPropertyInfo(typeof(SlipCircleGrid), "GridXRight");
        private int top;
        private bool topDrag;
        private bool topEnabled = true;
        private BindPropertyInfo topPropertyInfo = PropertyInfoSupport.GetPropertyInfo(typeof(SlipCircleGrid), "GridZTop");

        public DrawingGrid()
        {
            this.Layer = -12;
            base.Name = "Calculation Grid";
        }

        public override void SetDataObject(object arg)
        {
            this.grid = (SlipCircleGrid)arg;
            isDraggable = !this.grid.IsReadOnly;
            this.defaultColor = this.grid.Color;
        }

        public override object GetDataObject()
        {
            return this.grid;
        }

        public override void Draw3D(GraphicsInfo info)
        {
            // A grid whose bounds are all 0 and whose counts are both 1 counts as unset and is not
            // drawn. The cached edges then keep their old values.
            if (!this.IsDefaultValues())
            {
                DrawingSupport.SetIEPDraw3D(info.Graphics);
                DrawingSupport.ColorMaterial3D(this.defaultColor);
                this.DrawGrid(info);
            }
        }

        public override void OnBeginDrag(IProjection projection, Point3D beginDragDropPoint, bool isIndividualDrag)
        {
            if (isDraggable)
            {
                // Enabled states are read once per drag, so OnDragging uses the state from the
                // moment the drag began.
                this.leftEnabled = this.leftPropertyInfo.IsEnabled(this.grid);
                this.rightEnabled = this.rightPropertyInfo.IsEnabled(this.grid);
                this.topEnabled = this.topPropertyInfo.IsEnabled(this.grid);
                this.bottomEnabled = this.bottomPropertyInfo.IsEnabled(this.grid);
                Point screenPoint = projection.ConvertToScreen(beginDragDropPoint.GetPointXZ());
                this.UpdateDragBoundaries(screenPoint);
            }
        }

        public override CardinalDirection GetCardinalDirectionOnEdgeContainingPoint(Point point)
        {
            base.GetCardinalDirectionOnEdgeContainingPoint(point);
            // Each edge is matched within ±5 screen units. The tests run in the order West, East,
            // North, South, so near a corner the vertical edge wins. A point near no edge returns
            // All.
            if ((point.X >= (this.left - 5)) && (point.X <= (this.left + 5)))
            {
                return CardinalDirection.West;
            }
            if ((point.X >= (this.right - 5)) && (point.X <= (this.right + 5)))
            {
                return CardinalDirection.East;
            }
            if ((point.Y >= (this.top - 5)) && (point.Y <= (this.top + 5)))
            {
                return CardinalDirection.North;
            }
            if ((point.Y >= (this.bottom - 5)) && (point.Y <= (this.bottom + 5)))
            {
                return CardinalDirection.South;
            }
            return CardinalDirection.All;
        }

        public override void OnDragging(IProjection projection, Point3D currentDragPoint, Vector3D vector)
        {
            if (isDraggable)
            {
                // A zero vector changes nothing and is skipped.
                if ((vector.X != 0.0) || (vector.Y != 0.0) || (vector.Z != 0.0))
                {
                    if (this.leftDrag && this.leftEnabled)
                    {
                        // Left and right bounds follow only vector.X, and top and bottom follow
                        // only vector.Z. A whole-grid drag sets all four flags and so shifts the
                        // grid without resizing it.
                        this.grid.GridXLeft += vector.X;
                    }
                    if (this.rightDrag && this.rightEnabled)
                    {
                        this.grid.GridXRight += vector.X;
                    }
                    if (this.topDrag && this.topEnabled)
                    {
                        this.grid.GridZTop += vector.Z;
                    }
                    if (this.bottomDrag && this.bottomEnabled)
                    {
                        this.grid.GridZBottom += vector.Z;
                    }
                }
            }
        }

        private void DrawGrid(GraphicsInfo info)
        {
            // Spacing between crosses. Example: GridXLeft 0, GridXRight 10 and GridXNumber 6 give
            // xDelta 2, so columns sit at 0, 2, 4, 6, 8 and 10. A count of 1 or less gives 0,
            // which puts the single column at GridXLeft.
            double xDelta = (this.grid.GridXNumber > 1) ? ((this.grid.GridXRight - this.grid.GridXLeft) / ((double)(this.grid.GridXNumber - 1))) : 0.0;
            double zDelta = (this.grid.GridZNumber > 1) ? ((this.grid.GridZTop - this.grid.GridZBottom) / ((double)(this.grid.GridZNumber - 1))) : 0.0;
            // Left-top reference point for the cross size, so every cross in the grid has the same
            // size.
            Point3D siz = new Point3D(this.grid.GridXLeft, 0.0, this.grid.GridZTop);
            // When the GridXNumber property is hidden, only the four corner crosses are drawn,
            // together with a dark gray outline of the grid.
            bool visible = this.grid.IsVisible("GridXNumber");
            // These screen corners feed the edge cache used by the hit and drag tests.
            Point point = info.Projection.ConvertToScreen(new Point2D(this.grid.GridXLeft, this.grid.GridZTop));
            Point pt = info.Projection.ConvertToScreen(new Point2D(this.grid.GridXRight, this.grid.GridZBottom));
            this.left = point.X;
            this.top = point.Y;
            this.right = pt.X;
            this.bottom = pt.Y;
            if (!visible)
            {
                Pen dotPen = new Pen(Color.DarkGray);
                info.Graphics.DrawLine(dotPen, new Point(this.left, this.top), new Point(this.right, this.top));
                info.Graphics.DrawLine(dotPen, new Point(this.left, this.bottom), new Point(this.right, this.bottom));
                info.Graphics.DrawLine(dotPen, new Point(this.left, this.bottom), new Point(this.left, this.top));
                info.Graphics.DrawLine(dotPen, new Point(this.right, this.bottom), new Point(this.right, this.top));
            }
            DrawingSupport.Pen3D(System.Drawing.Drawing2D.DashStyle.Solid, this.GetThickness(info), this.defaultColor);
            for (int j = 0; j < this.grid.GridXNumber; j++)
            {
                for (int k = 0; k < this.grid.GridZNumber; k++)
                {
                    // The corner test keeps only the first and last column in the first and last
                    // row.
                    if (visible || ((j == 0 || j == this.grid.GridXNumber - 1) && (k == 0 || k == this.grid.GridZNumber - 1)))
                    {
                        // Rows start at GridZBottom and go upward by zDelta until they reach
                        // GridZTop.
                        Point2D topLeft = new Point2D(this.grid.GridXLeft + (j * xDelta), this.grid.GridZBottom + (k * zDelta));
                        Point p = info.Projection.ConvertToScreen(topLeft);
                        DrawingSupport.Cross_Symbol3D(p.X, p.Y, this.GetStandardSize(DrawingSupport.GetCurrentDraw3DInterface(), siz));
                    }
                }
            }
        }

        private bool IsDefaultValues()
        {
            bool flag = false;
            // All six values must match for the grid to count as default; any single change makes
            // it drawable.
            if ((((this.grid.GridXLeft == 0.0) && (this.grid.GridXRight == 0.0)) && ((this.grid.GridXNumber == 1) && (this.grid.GridZBottom == 0.0))) && ((this.grid.GridZTop == 0.0) && (this.grid.GridZNumber == 1)))
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Marks each cached edge that lies within 3 screen units of the press point; a press near
        /// a corner marks two edges. If no edge is near, or the grid has a single column or row,
        /// all four flags are set and the whole grid moves. Example: left 100 and a press at X 102
        /// (far from top and bottom) drag only the left edge.
        /// </summary>
        private void UpdateDragBoundaries(Point screenPoint)
        {
            this.leftDrag = false;
            this.rightDrag = false;
            this.topDrag = false;
            this.bottomDrag = false;
            bool valuesUpdated = false;
            if (Routines2D.AreEqual(this.left, screenPoint.X, 3))
            {
                this.leftDrag = true;
                valuesUpdated = true;
            }
            if (Routines2D.AreEqual(this.right, screenPoint.X, 3))
            {
                this.rightDrag = true;
                valuesUpdated = true;
            }
            if (Routines2D.AreEqual(this.top, screenPoint.Y, 3))
            {
                this.topDrag = true;
                valuesUpdated = true;
            }
            if (Routines2D.AreEqual(this.bottom, screenPoint.Y, 3))
            {
                this.bottomDrag = true;
                valuesUpdated = true;
            }
            // With one column or row, the edge tests are overruled and the whole grid moves.
            if ((this.grid.GridXNumber == 1) || (this.grid.GridZNumber == 1))
            {
                valuesUpdated = false;
            }

            if (!valuesUpdated)
            {
                this.leftDrag = true;
                this.rightDrag = true;
                this.topDrag = true;
                this.bottomDrag = true;
            }
        }
    }
} 
