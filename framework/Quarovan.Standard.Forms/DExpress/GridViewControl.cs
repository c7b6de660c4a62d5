using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Quarovan.Standard.EventPublisher;
using Quarovan.Standard.EventPublisher.Enum;
using Quarovan.Standard.Reflection;

namespace Quarovan.Standard.Forms.DExpress
{
    /// <summary>
    /// A table of the items of a list, one column per property, with a toolbar to add, insert and
    /// delete items. Edits go to the items as undoable actions; the table follows the publisher's
    /// changes of the list and its items.
    /// </summary>
    public class GridViewControl : UserControl
    {
        private readonly DevExpress.XtraBars.Bar toolbar = new DevExpress.XtraBars.Bar { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
        private readonly ToolStripButton addButton = new ToolStripButton("Add");
        private readonly ToolStripButton insertButton = new ToolStripButton("Insert");
        private readonly ToolStripButton deleteButton = new ToolStripButton("Delete");
        /// <summary>
        /// In virtual mode the grid holds no values. Cells are read through CellValueNeeded and
        /// written through CellValuePushed, and RowCount follows the list.
        /// </summary>
        private readonly DataGridView grid = new DataGridView
                                                 {
                                                     Dock = DockStyle.Fill,
                                                     VirtualMode = true,
                                                     AllowUserToAddRows = false,
                                                     AllowUserToDeleteRows = false,
                                                     RowHeadersVisible = false,
                                                     AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
                                                 };
        /// <summary>
        /// Entry i describes grid column i. Cell events index this list by the grid's column index,
        /// so both must be built and cleared together.
        /// </summary>
        private readonly List<BindPropertyInfo> columns = new List<BindPropertyInfo>();
        private IList list;
        private Type itemType;
        private string[] members = new string[0];
        private bool showToolbar = true;
        private bool allowInserts = true;
        private bool adjustHeightToFit;
        private bool hideUnusedColumns;
        private string[] allowedUserColumnFilters;

        public GridViewControl()
        {
            toolbar.Items.AddRange(new ToolStripItem[] { addButton, insertButton, deleteButton });
            // The button is only enabled when a list is set (see UpdateToolbar).
            addButton.Click += (s, e) => InsertItem(list.Count);
            // Inserts before the current row, or at the top when no cell is current.
            insertButton.Click += (s, e) => InsertItem(grid.CurrentCell != null ? grid.CurrentCell.RowIndex : 0);
            deleteButton.Click += (s, e) => DeleteItem();
            grid.CellValueNeeded += OnCellValueNeeded;
            grid.CellValuePushed += OnCellValuePushed;
            grid.CellBeginEdit += OnCellBeginEdit;
            grid.SelectionChanged += OnSelectionChanged;
            // Cell errors are dropped rather than raising the grid's default error handling.
            grid.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(grid);
            Controls.Add(toolbar);
            // The publisher's events are static, so these handlers are removed in Dispose.
            // Otherwise the publisher keeps calling a disposed control.
            DataEventPublisher.OnDataListModified += OnListModified;
            DataEventPublisher.OnAfterChange += OnItemChanged;
            UpdateToolbar();
        }

        /// <summary>
        /// The tool bar above the table, to which more items can be added.
        /// </summary>
        public DevExpress.XtraBars.Bar Toolbar
        {
            get { return toolbar; }
        }

        public bool ShowToolbar
        {
            get { return showToolbar; }
            set
            {
                showToolbar = value;
                toolbar.Visible = value;
            }
        }

        /// <summary>
        /// Whether items can be inserted before the current row, besides being added at the end.
        /// </summary>
        public bool AllowInserts
        {
            get { return allowInserts; }
            set
            {
                allowInserts = value;
                insertButton.Visible = value;
            }
        }

        /// <summary>
        /// Whether items can only be added and deleted, not edited in the table.
        /// </summary>
        public bool AllowAddDeleteOnly
        {
            get { return grid.ReadOnly; }
            set { grid.ReadOnly = value; }
        }

        /// <summary>
        /// Whether the control takes the height of its rows.
        /// </summary>
        public bool AdjustHeightToFit
        {
            get { return adjustHeightToFit; }
            set
            {
                adjustHeightToFit = value;
                Reload();
            }
        }

        /// <summary>
        /// Whether columns of properties that no item shows are hidden.
        /// </summary>
        public bool HideUnusedColumns
        {
            get { return hideUnusedColumns; }
            set
            {
                hideUnusedColumns = value;
                Reload();
            }
        }

        /// <summary>
        /// Whether selecting a row publishes its item as the selection of the program.
        /// </summary>
        public bool SendSelectionChanged { get; set; }

        /// <summary>
        /// The properties whose columns the user may show and hide through the header menu; null
        /// offers no menu.
        /// </summary>
        public string[] AllowedUserColumnFilters
        {
            get { return allowedUserColumnFilters; }
            set
            {
                allowedUserColumnFilters = value;
                BuildColumns();
            }
        }

        public PropertyEditorReactionType PropertyEditorReactionType { get; set; }

        /// <summary>
        /// Shows the list, with columns for the named properties of its items (all their simple
        /// public properties when none are named).
        /// </summary>
        internal void SetDataSource(IList source, Type type, string[] columnMembers)
        {
            // Columns are rebuilt only for a new item type or other member names. Another list of
            // the same type keeps its columns, including ones hidden through the header menu.
            bool sameColumns = type == itemType && columnMembers.SequenceEqual(members);
            list = source;
            itemType = type;
            members = columnMembers;
            if (!sameColumns)
            {
                BuildColumns();
            }
            Reload();
        }

        protected override void Dispose(bool disposing)
        {
            DataEventPublisher.OnDataListModified -= OnListModified;
            DataEventPublisher.OnAfterChange -= OnItemChanged;
            base.Dispose(disposing);
        }

        private void BuildColumns()
        {
            // The rows go first, so no cell asks for a column that is being removed.
            grid.RowCount = 0;
            grid.Columns.Clear();
            columns.Clear();
            if (itemType == null)
            {
                return;
            }
            // With no named members, this takes public non-indexed simple properties that are not
            // marked Browsable(false).
            IEnumerable<string> names = members.Length > 0
                                            ? members
                                            : itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                                      .Where(p => p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType) &&
                                                                  !p.GetCustomAttributes(typeof(BrowsableAttribute), true).Cast<BrowsableAttribute>().Any(b => !b.Browsable))
                                                      .Select(p => p.Name);
            foreach (string name in names)
            {
                BindPropertyInfo info = PropertyInfoSupport.GetPropertyInfo(itemType, name);
                DataGridViewColumn column = info.PropertyType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                string unit = info.GetUnitString();
                // E.g. "Height [m]". A property without a unit gets no brackets.
                column.HeaderText = info.GetLabel(null) + (unit.Length > 0 ? " [" + unit + "]" : string.Empty);
                // Enabled is asked without an item here. Per-item disabling is checked in
                // OnCellBeginEdit.
                column.ReadOnly = !info.IsEnabled(null) || !IsSimple(info.PropertyType);
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                columns.Add(info);
                grid.Columns.Add(column);
            }
            grid.ContextMenuStrip = null;
            if (allowedUserColumnFilters != null)
            {
                var menu = new ContextMenuStrip();
                // Looks up each column's property through the column-index alignment with the
                // columns list.
                foreach (DataGridViewColumn column in grid.Columns.Cast<DataGridViewColumn>().Where(c => allowedUserColumnFilters.Contains(columns[c.Index].PropertyName)))
                {
                    DataGridViewColumn current = column;
                    var item = new ToolStripMenuItem(column.HeaderText) { Checked = true, CheckOnClick = true };
                    item.CheckedChanged += (s, e) => current.Visible = item.Checked;
                    menu.Items.Add(item);
                }
                grid.ContextMenuStrip = menu;
            }
        }

        private void Reload()
        {
            // A DataGridView refuses rows while it has no columns.
            if (columns.Count > 0)
            {
                grid.RowCount = list != null ? list.Count : 0;
                // A column shows when at least one item shows its property. With an empty list the
                // previous visibility is kept.
                if (hideUnusedColumns && list != null && list.Count > 0)
                {
                    for (int i = 0; i < columns.Count; i++)
                    {
                        BindPropertyInfo info = columns[i];
                        grid.Columns[i].Visible = list.Cast<object>().Any(info.IsVisible);
                    }
                }
                grid.Invalidate();
            }
            if (adjustHeightToFit)
            {
                // Toolbar plus header plus rows plus 4 pixels. E.g. 25 + 23 + 3 × 22 + 4 = 118.
                Height = (showToolbar ? toolbar.Height : 0) + grid.ColumnHeadersHeight + grid.Rows.GetRowsHeight(DataGridViewElementStates.None) + 4;
            }
            UpdateToolbar();
        }

        private void UpdateToolbar()
        {
            // Adding needs a growable, writable list and a parameterless item constructor, because
            // InsertItem uses Activator.CreateInstance.
            bool canAdd = !BindSupport.AllDisabled && list != null && !list.IsFixedSize && !list.IsReadOnly && itemType != null && itemType.GetConstructor(Type.EmptyTypes) != null;
            addButton.Enabled = canAdd;
            insertButton.Enabled = canAdd;
            deleteButton.Enabled = !BindSupport.AllDisabled && list != null && !list.IsFixedSize && !list.IsReadOnly && list.Count > 0;
        }

        private void InsertItem(int index)
        {
            object item = Activator.CreateInstance(itemType);
            // An index past the end appends.
            list.Insert(Math.Min(index, list.Count), item);
            // Publishing makes this and every other view of the list reload.
            DataEventPublisher.DataListModified(list, item);
        }

        private void DeleteItem()
        {
            // An edit of a row to delete is dropped, so its editor does not stay behind.
            grid.CancelEdit();
            grid.EndEdit();
            // Items are collected before any removal, so removing one does not shift the rows of
            // the others. Each row counts once, and rows past the list end are ignored.
            List<object> items = grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct()
                                     .Where(i => i < list.Count).Select(i => list[i]).ToList();
            // Without a selection, the current row is deleted.
            if (items.Count == 0 && grid.CurrentCell != null && grid.CurrentCell.RowIndex < list.Count)
            {
                items.Add(list[grid.CurrentCell.RowIndex]);
            }
            foreach (object item in items)
            {
                list.Remove(item);
            }
            // One publication covers all removed items, and it is sent even when nothing was
            // removed.
            DataEventPublisher.DataListModified(list, items.ToArray());
        }

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // The grid can ask for rows of a list that shrank before the reload.
            if (list == null || e.RowIndex >= list.Count)
            {
                return;
            }
            object item = list[e.RowIndex];
            BindPropertyInfo info = columns[e.ColumnIndex];
            object value = info.GetUserValue(item);
            // Booleans stay raw for check boxes, and other values become formatted text.
            e.Value = value is bool ? value : BindSupport.FormatValue(value, info.GetFormat(item));
        }

        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            object item = list[e.RowIndex];
            // Each cell edit is one undoable action. The finally block closes it even when setting
            // the value throws.
            UndoRedoManager.Instance.BeginAction();
            try
            {
                columns[e.ColumnIndex].SetUserValue(item, e.Value);
            }
            catch (Exception exception) when (exception is FormatException || exception is ArgumentException || exception is NotSupportedException ||
                                              exception is InvalidCastException || exception is OverflowException)
            {
            }
            finally
            {
                UndoRedoManager.Instance.EndAction();
            }
            // The whole row is redrawn, since one property can change others of the item.
            grid.InvalidateRow(e.RowIndex);
        }

        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Editing also stops when the item disables this property.
            e.Cancel = BindSupport.AllDisabled || list == null || e.RowIndex >= list.Count || !columns[e.ColumnIndex].IsEnabled(list[e.RowIndex]);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (SendSelectionChanged && list != null && grid.CurrentCell != null && grid.CurrentCell.RowIndex < list.Count)
            {
                DataEventPublisher.SelectionChanged(list[grid.CurrentCell.RowIndex]);
            }
        }

        private void OnListModified(object sender, PublishEventArgs e)
        {
            // Only changes to this very list instance matter.
            if (sender != null && ReferenceEquals(sender, list))
            {
                OnUiThread(Reload);
            }
        }

        private void OnItemChanged(object sender, PublishEventArgs e)
        {
            // Redraws only for changes to items of this list, and only when set to react with
            // Update.
            if (PropertyEditorReactionType == PropertyEditorReactionType.Update && list != null && sender != null && list.Contains(sender))
            {
                OnUiThread(grid.Invalidate);
            }
        }

        /// <summary>
        /// Events may arrive on another thread and are then posted to the UI thread. Without a
        /// window handle they are dropped.
        /// </summary>
        private void OnUiThread(Action action)
        {
            if (!InvokeRequired)
            {
                action();
            }
            else if (IsHandleCreated)
            {
                BeginInvoke(action);
            }
        }

        private static bool IsSimple(Type type)
        {
            // Nullable types count as their underlying type. Decimal is not primitive, so it is
            // named explicitly.
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            return target.IsPrimitive || target.IsEnum || target == typeof(string) || target == typeof(decimal);
        }
    }
}
