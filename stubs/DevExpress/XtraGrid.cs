// Stands in for the DevExpress.XtraGrid types (grid control, grid view, columns) and DevExpress.Data.UnboundColumnType, on a DataGridView.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Data
{
    /// <summary>
    /// Whether a column shows a field of the data source or values that the view asks for.
    /// </summary>
    public enum UnboundColumnType
    {
        Bound,
        Decimal
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// The views of a grid control.
    /// </summary>
    public class ViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (BaseView view in views)
            {
                Add(view);
            }
        }
    }

    /// <summary>
    /// A grid that shows the rows of its DataSource in the columns of its main view; unbound columns get and
    /// set their values through the view's CustomUnboundColumnData event.
    /// </summary>
    public class GridControl : DataGridView
    {
        private BaseView mainView;

        public GridControl()
        {
            AutoGenerateColumns = false;
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToOrderColumns = true;
            ViewCollection = new ViewCollection();
            Views = new ReadOnlyCollection<BaseView>(ViewCollection);
        }

        /// <summary>
        /// The views this control owns.
        /// </summary>
        public ViewCollection ViewCollection { get; }

        /// <summary>
        /// The views this control shows data in; a grid without detail views shows it in the views it owns.
        /// </summary>
        public ReadOnlyCollection<BaseView> Views { get; }

        /// <summary>
        /// The view whose columns the control shows.
        /// </summary>
        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null)
                {
                    if (!ViewCollection.Contains(value))
                    {
                        ViewCollection.Add(value);
                    }
                    value.GridControl = this;
                }
                ShowColumns();
            }
        }

        internal void ShowColumns()
        {
            Columns.Clear();
            var view = mainView as GridView;
            if (view != null)
            {
                foreach (GridColumn column in view.Columns)
                {
                    Columns.Add(column.Column);
                }
            }
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            CustomColumnDataEventArgs args = RaiseUnboundData(e.ColumnIndex, e.RowIndex, null, true);
            if (args != null)
            {
                e.Value = args.Value;
            }
            base.OnCellValueNeeded(e);
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            RaiseUnboundData(e.ColumnIndex, e.RowIndex, e.Value, false);
            base.OnCellValuePushed(e);
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex >= 0)
            {
                var column = Columns[e.ColumnIndex] as GridColumn.ViewColumn;
                AllowUserToOrderColumns = column == null || column.Owner.OptionsColumn.AllowMove;
            }
            base.OnCellMouseDown(e);
        }

        private CustomColumnDataEventArgs RaiseUnboundData(int columnIndex, int rowIndex, object value, bool isGetData)
        {
            var column = columnIndex >= 0 ? Columns[columnIndex] as GridColumn.ViewColumn : null;
            var view = mainView as GridView;
            if (column == null || view == null || column.Owner.UnboundType == UnboundColumnType.Bound)
            {
                return null;
            }
            var args = new CustomColumnDataEventArgs(column.Owner, rowIndex, value, isGetData);
            view.OnCustomUnboundColumnData(args);
            return args;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// A way of showing a grid control's data.
    /// </summary>
    public abstract class BaseView : ISupportInitialize
    {
        private GridControl gridControl;

        internal bool Initializing { get; private set; }

        public string Name { get; set; }

        /// <summary>
        /// The control that shows this view.
        /// </summary>
        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                gridControl = value;
                Refresh();
            }
        }

        public void BeginInit()
        {
            Initializing = true;
        }

        public void EndInit()
        {
            Initializing = false;
            Refresh();
        }

        internal bool IsShown
        {
            get { return gridControl != null && gridControl.MainView == this && !Initializing; }
        }

        internal void Refresh()
        {
            if (IsShown)
            {
                gridControl.ShowColumns();
            }
        }
    }

    /// <summary>
    /// A request to get or set the value of an unbound cell; a getter sets Value.
    /// </summary>
    public class CustomColumnDataEventArgs : EventArgs
    {
        internal CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGetData)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Value = value;
            IsGetData = isGetData;
        }

        public GridColumn Column { get; }

        /// <summary>
        /// The index of the row's object in the data source.
        /// </summary>
        public int ListSourceRowIndex { get; }

        public bool IsGetData { get; }

        public bool IsSetData
        {
            get { return !IsGetData; }
        }

        public object Value { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Options for letting the user change the layout. This grid does not group rows.
    /// </summary>
    public class GridOptionsCustomization
    {
        public bool AllowGroup { get; set; } = true;
    }

    /// <summary>
    /// Options for the context menus. This grid has no column, footer or group panel menus.
    /// </summary>
    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;

        public bool EnableFooterMenu { get; set; } = true;

        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    /// <summary>
    /// Options for what the view shows. This grid has no group panel.
    /// </summary>
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
    }

    /// <summary>
    /// A table view of rows and columns.
    /// </summary>
    public class GridView : BaseView
    {
        public GridView()
        {
            Columns = new GridColumnCollection(this);
        }

        /// <summary>
        /// Asks for and hands over the values of unbound columns.
        /// </summary>
        public event EventHandler<CustomColumnDataEventArgs> CustomUnboundColumnData;

        public GridColumnCollection Columns { get; }

        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();

        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        /// <summary>
        /// Sizes every column to its header and cells.
        /// </summary>
        public void BestFitColumns()
        {
            if (IsShown)
            {
                GridControl.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            }
        }

        internal void OnCustomUnboundColumnData(CustomColumnDataEventArgs e)
        {
            CustomUnboundColumnData?.Invoke(this, e);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// The columns of a grid view, in display order.
    /// </summary>
    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView view;

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Adds a hidden column and returns it.
        /// </summary>
        public GridColumn Add()
        {
            var column = new GridColumn();
            Add(column);
            return column;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            view.Refresh();
        }

        protected override void SetItem(int index, GridColumn item)
        {
            base.SetItem(index, item);
            view.Refresh();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            view.Refresh();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            view.Refresh();
        }
    }

    /// <summary>
    /// What the user may do with a column.
    /// </summary>
    public class OptionsColumn
    {
        private readonly GridColumn owner;
        private bool allowEdit = true;
        private bool readOnly;
        private DefaultBoolean allowSort;

        internal OptionsColumn(GridColumn owner)
        {
            this.owner = owner;
        }

        public bool AllowEdit
        {
            get { return allowEdit; }
            set { allowEdit = value; owner.Apply(); }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; owner.Apply(); }
        }

        public DefaultBoolean AllowSort
        {
            get { return allowSort; }
            set { allowSort = value; owner.Apply(); }
        }

        /// <summary>
        /// Whether the user can drag the column's header to another place.
        /// </summary>
        public bool AllowMove { get; set; } = true;
    }

    /// <summary>
    /// A column of a grid view: a field of the data source or, with an UnboundType, values the view asks for.
    /// </summary>
    public class GridColumn
    {
        private string fieldName = string.Empty;
        private UnboundColumnType unboundType;

        public GridColumn()
        {
            Column = new ViewColumn(this) { Visible = false };
            OptionsColumn = new OptionsColumn(this);
            AppearanceCell = new AppearanceObject();
            AppearanceCell.Changed += (s, e) => Apply();
        }

        public string Name
        {
            get { return Column.Name; }
            set { Column.Name = value; }
        }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value ?? string.Empty; Apply(); }
        }

        public string Caption
        {
            get { return Column.HeaderText; }
            set { Column.HeaderText = value; }
        }

        public bool Visible
        {
            get { return Column.Visible; }
            set { Column.Visible = value; }
        }

        public object Tag { get; set; }

        public UnboundColumnType UnboundType
        {
            get { return unboundType; }
            set { unboundType = value; Apply(); }
        }

        public OptionsColumn OptionsColumn { get; }

        public AppearanceObject AppearanceCell { get; }

        internal ViewColumn Column { get; }

        internal void Apply()
        {
            bool bound = unboundType == UnboundColumnType.Bound;
            Column.DataPropertyName = bound ? fieldName : string.Empty;
            Column.ValueType = bound ? null : typeof(decimal);
            Column.ReadOnly = !OptionsColumn.AllowEdit || OptionsColumn.ReadOnly;
            Column.SortMode = OptionsColumn.AllowSort == DefaultBoolean.False || !bound
                ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic;
            Column.DefaultCellStyle.BackColor = AppearanceCell.BackColor;
            Column.DefaultCellStyle.ForeColor = AppearanceCell.ForeColor;
            if (AppearanceCell.HasFont)
            {
                Column.DefaultCellStyle.Font = AppearanceCell.Font;
            }
        }

        internal class ViewColumn : DataGridViewTextBoxColumn
        {
            internal ViewColumn(GridColumn owner)
            {
                Owner = owner;
            }

            internal GridColumn Owner { get; }

            public override object Clone()
            {
                return new ViewColumn(Owner) { Name = Name, HeaderText = HeaderText, DataPropertyName = DataPropertyName };
            }
        }
    }
}
