// Stand-in for the grid of the DevExpress WinForms suite (DevExpress.XtraGrid and its Columns,
// Views.Base, Views.Grid, Views.Grid.ViewInfo and Views.Layout namespaces), built on
// System.Windows.Forms: a GridControl hosts a DataGridView in virtual mode, and its GridView keeps
// the rows (filtered and sorted list indexes), focus and selection, and shows them in that grid.
// Row handles are positions in the view (0..RowCount-1); data source indexes are list positions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode
    {
        Default,
        Custom
    }

    public class GridControl : Control, ISupportInitialize
    {
        private object dataSource;
        private string dataMember = string.Empty;
        private BaseView mainView;
        private bool initializing;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                VirtualMode = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            // Drops land on the inner grid; the code listens on the GridControl.
            Grid.DragEnter += (s, e) => OnDragEnter(e);
            Grid.DragOver += (s, e) => OnDragOver(e);
            Grid.DragDrop += (s, e) => OnDragDrop(e);
            Controls.Add(Grid);
        }

        internal DataGridView Grid { get; }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                base.AllowDrop = value;
                Grid.AllowDrop = value;
            }
        }

        /// <summary>A list (List, BindingList, ...), a DataTable or a DataSet (with DataMember).</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Rebind();
            }
        }

        public string DataMember
        {
            get { return dataMember; }
            set
            {
                dataMember = value ?? string.Empty;
                Rebind();
            }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView == value)
                {
                    return;
                }
                mainView = value;
                if (value != null)
                {
                    value.GridControl = this;
                }
            }
        }

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        /// <summary>Raised on a key press inside an open cell editor.</summary>
        public event KeyEventHandler EditorKeyDown;

        /// <summary>Reads the data source again (for lists that do not report their changes).</summary>
        public void RefreshDataSource()
        {
            mainView?.RefreshData();
        }

        internal void RaiseEditorKeyDown(KeyEventArgs e)
        {
            EditorKeyDown?.Invoke(this, e);
        }

        internal IList GetList()
        {
            var dataSet = dataSource as DataSet;
            if (dataSet != null)
            {
                var table = string.IsNullOrEmpty(dataMember)
                    ? (dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null)
                    : dataSet.Tables[dataMember];
                return table?.DefaultView;
            }
            return dataSource == null ? null : ListBindingHelper.GetList(dataSource) as IList;
        }

        private void Rebind()
        {
            if (!initializing)
            {
                mainView?.Bind();
            }
        }

        void ISupportInitialize.BeginInit()
        {
            initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            Rebind();
        }
    }

    public class ViewRepositoryCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (var view in views)
            {
                Add(view);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private string caption = string.Empty;
        private string fieldName = string.Empty;
        private int requestedVisibleIndex = -1;
        private int width = 75;
        private RepositoryItem columnEdit;

        internal GridColumnCollection Collection { get; set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; Changed(); }
        }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value ?? string.Empty; Changed(); }
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public bool Visible
        {
            get { return VisibleIndex >= 0; }
            set
            {
                if (value != Visible)
                {
                    VisibleIndex = value ? int.MaxValue : -1;
                }
            }
        }

        /// <summary>The position among the shown columns; -1 hides the column.</summary>
        public int VisibleIndex
        {
            get { return Collection != null ? Collection.VisibleIndexOf(this) : requestedVisibleIndex; }
            set
            {
                requestedVisibleIndex = value < 0 ? -1 : value;
                Collection?.SetVisibleIndex(this, requestedVisibleIndex);
            }
        }

        public int Width
        {
            get { return width; }
            set { width = value; Changed(); }
        }

        /// <summary>The cell editor: check box, combo box or picture; text when null.</summary>
        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set { columnEdit = value; Changed(); }
        }

        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();

        public ColumnSortMode SortMode { get; set; }

        private void Changed()
        {
            Collection?.View.LayoutChanged();
        }
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> items = new List<GridColumn>();
        private readonly List<GridColumn> visibleItems = new List<GridColumn>();

        internal GridColumnCollection(GridView view)
        {
            View = view;
        }

        internal GridView View { get; }

        internal IList<GridColumn> VisibleColumns
        {
            get { return visibleItems; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public GridColumn this[int index]
        {
            get { return items[index]; }
        }

        public GridColumn Add()
        {
            var column = new GridColumn();
            AddRange(new[] { column });
            return column;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (var column in columns)
            {
                var index = column.VisibleIndex;
                items.Add(column);
                column.Collection = this;
                if (index >= 0)
                {
                    visibleItems.Insert(Math.Min(index, visibleItems.Count), column);
                }
            }
            View.LayoutChanged();
        }

        public void Remove(GridColumn column)
        {
            if (items.Remove(column))
            {
                visibleItems.Remove(column);
                column.Collection = null;
                View.LayoutChanged();
            }
        }

        public IEnumerator<GridColumn> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal int VisibleIndexOf(GridColumn column)
        {
            return visibleItems.IndexOf(column);
        }

        internal void SetVisibleIndex(GridColumn column, int index)
        {
            visibleItems.Remove(column);
            if (index >= 0)
            {
                visibleItems.Insert(Math.Min(index, visibleItems.Count), column);
            }
            View.LayoutChanged();
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }

        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : ObservableCollection<GridColumnSortInfo>
    {
        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            foreach (var sortInfo in sortInfos)
            {
                Add(sortInfo);
            }
        }
    }

    public class OptionsColumn
    {
        /// <summary>
        /// Only AllowEdit, ShowCaption and AllowSort (where False blocks sorting by a header click)
        /// are read in this stub. Moving, resizing, focusing and grouping are not limited by these
        /// options, as they are in DevExpress.
        /// </summary>
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
    }

    public class OptionsColumnFilter
    {
        /// <summary>
        /// No filter UI exists in this stub, so this flag is never read; in DevExpress it shows or
        /// hides the column's filter button.
        /// </summary>
        public bool AllowFilter { get; set; } = true;
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view of a GridControl's data; GridView is the only one.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;

        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value)
                {
                    return;
                }
                gridControl = value;
                if (value != null)
                {
                    value.MainView = this;
                    Attach(value);
                }
            }
        }

        /// <summary>Reads the data again, filtering and sorting the rows.</summary>
        public abstract void RefreshData();

        internal abstract void Attach(GridControl control);

        internal abstract void Bind();

        public abstract void BeginInit();

        public abstract void EndInit();
    }

    public enum ShowButtonModeEnum
    {
        Default,
        ShowForFocusedCell
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow)
        {
            ListSourceRow = listSourceRow;
        }

        public int ListSourceRow { get; }
        public bool Visible { get; set; } = true;
        public bool Handled { get; set; }
    }

    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, int listSourceRowIndex1, int listSourceRowIndex2, ColumnSortOrder sortOrder)
        {
            Column = column;
            ListSourceRowIndex1 = listSourceRowIndex1;
            ListSourceRowIndex2 = listSourceRowIndex2;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public int ListSourceRowIndex1 { get; }
        public int ListSourceRowIndex2 { get; }
        public ColumnSortOrder SortOrder { get; }

        /// <summary>The order of the two rows when Handled, already for SortOrder.</summary>
        public int Result { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(MouseButtons button, int clicks, int x, int y, int rowHandle, GridColumn column)
            : base(button, clicks, x, y, 0)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    public class GridViewAppearances
    {
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
    }

    public class GridOptionsCustomization
    {
        public bool AllowGroup { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        /// <summary>
        /// No column or group panel menus are shown in this stub, so these flags have no effect; in
        /// DevExpress they turn those context menus on or off.
        /// </summary>
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        /// <summary>
        /// Only MultiSelect reaches the DataGridView; the focused cell keeps the grid's own look
        /// whatever EnableAppearanceFocusedCell says, unlike DevExpress.
        /// </summary>
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool MultiSelect { get; set; }
    }

    public class GridOptionsView
    {
        /// <summary>
        /// Only ColumnAutoWidth and ShowColumnHeaders reach the grid in this stub. The group panel,
        /// row indicator, grid lines, even and odd row appearances and editor button mode that
        /// DevExpress takes from these options are not drawn here.
        /// </summary>
        public bool ColumnAutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean ShowVerticalLines { get; set; } = DefaultBoolean.Default;
    }

    /// <summary>
    /// The table view of a GridControl. The model (rows, focus, selection, values) lives here and
    /// works without a window; the GridControl's DataGridView shows it and reports the user's
    /// clicks and edits back through the same members that code and tests call.
    /// </summary>
    public class GridView : BaseView
    {
        internal const int InvalidRowHandle = int.MinValue;
        internal const int NewItemRowHandle = int.MinValue + 1;

        private readonly List<int> rows = new List<int>();
        private readonly HashSet<int> selectedRows = new HashSet<int>();
        private DataGridView grid;
        private IList list;
        private int newRowIndex = -1;
        private int focusedRowHandle = InvalidRowHandle;
        private GridColumn focusedColumn;
        private int updateLock;
        private bool initializing;
        private bool columnsDirty = true;
        private bool syncing;
        private bool addingRow;
        private bool editorOpen;
        private int editorRowHandle;
        private GridColumn editorColumn;
        private object editorValue;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo.CollectionChanged += (s, e) => RefreshData();
        }

        public string Name { get; set; }

        public GridColumnCollection Columns { get; }

        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();

        /// <summary>
        /// BorderStyle and PaintStyleName are stored but do not change how the grid looks here,
        /// unlike DevExpress, which paints the view with them.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }

        public string PaintStyleName { get; set; }

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();

        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();

        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();

        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public event CellValueChangedEventHandler CellValueChanged;
        public event EventHandler RowCountChanged;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event RowFilterEventHandler CustomRowFilter;
        public event CancelEventHandler ShowingEditor;
        public event RowCellClickEventHandler RowCellClick;
        public event KeyEventHandler KeyDown;
        public event MouseEventHandler MouseUp;

        /// <summary>
        /// This stub has no group rows and leaves the new item row out of rows, so RowCount and
        /// DataRowCount are always equal here; in DevExpress, RowCount also counts group rows.
        /// </summary>
        public int RowCount
        {
            get { return rows.Count; }
        }

        public int DataRowCount
        {
            get { return rows.Count; }
        }

        /// <summary>Setting it focuses (and selects) that row and raises FocusedRowChanged.</summary>
        public int FocusedRowHandle
        {
            get { return focusedRowHandle; }
            set { SetFocusedRow(value, true); }
        }

        /// <summary>The column of the focused cell; ShowingEditor handlers read it.</summary>
        public GridColumn FocusedColumn
        {
            get { return focusedColumn; }
            set
            {
                focusedColumn = value;
                SyncFocus();
            }
        }

        public int SelectedRowsCount
        {
            get { return selectedRows.Count; }
        }

        public int TopRowIndex
        {
            get { return grid != null && grid.FirstDisplayedScrollingRowIndex >= 0 ? grid.FirstDisplayedScrollingRowIndex : 0; }
            set
            {
                if (grid != null && grid.IsHandleCreated && value >= 0 && value < grid.RowCount)
                {
                    grid.FirstDisplayedScrollingRowIndex = value;
                }
            }
        }

        public override void BeginInit()
        {
            initializing = true;
        }

        public override void EndInit()
        {
            initializing = false;
            LayoutChanged();
        }

        public void BeginUpdate()
        {
            updateLock++;
        }

        public void EndUpdate()
        {
            if (updateLock > 0 && --updateLock == 0)
            {
                SyncGrid();
            }
        }

        public override void RefreshData()
        {
            CommitNewRow();
            Rebuild(false);
        }

        public void RefreshRow(int rowHandle)
        {
            if (grid != null && rowHandle >= 0 && rowHandle < grid.RowCount)
            {
                grid.InvalidateRow(rowHandle);
            }
        }

        public int GetDataSourceRowIndex(int rowHandle)
        {
            if (rowHandle == NewItemRowHandle && newRowIndex >= 0)
            {
                return newRowIndex;
            }
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : -1;
        }

        public int GetFocusedDataSourceRowIndex()
        {
            return GetDataSourceRowIndex(focusedRowHandle);
        }

        public int GetRowHandle(int dataSourceIndex)
        {
            if (dataSourceIndex == newRowIndex && newRowIndex >= 0)
            {
                return NewItemRowHandle;
            }
            var rowHandle = rows.IndexOf(dataSourceIndex);
            return rowHandle >= 0 ? rowHandle : InvalidRowHandle;
        }

        public bool IsNewItemRow(int rowHandle)
        {
            return rowHandle == NewItemRowHandle && newRowIndex >= 0;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            var index = GetDataSourceRowIndex(rowHandle);
            return index < 0 || column == null ? null : ReadValue(list[index], column.FieldName);
        }

        /// <summary>Writes the value to the data source and raises CellValueChanged.</summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var index = GetDataSourceRowIndex(rowHandle);
            if (index < 0 || column == null || !WriteValue(list[index], column.FieldName, value))
            {
                return;
            }
            RefreshRow(rowHandle);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        /// <summary>Starts a new data row (IBindingList.AddNew); its handle is the new item row's until the next AddNewRow or refresh.</summary>
        public void AddNewRow()
        {
            CommitNewRow();
            var bindingList = list as IBindingList;
            if (bindingList == null || !bindingList.AllowNew)
            {
                return;
            }
            addingRow = true;
            try
            {
                bindingList.AddNew();
                newRowIndex = list.Count - 1;
            }
            finally
            {
                addingRow = false;
            }
            Rebuild(false);
        }

        public bool IsRowSelected(int rowHandle)
        {
            return selectedRows.Contains(rowHandle);
        }

        public void SelectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle))
            {
                return;
            }
            if (!OptionsSelection.MultiSelect)
            {
                selectedRows.Clear();
            }
            selectedRows.Add(rowHandle);
            SyncFocus();
        }

        public int[] GetSelectedRows()
        {
            return selectedRows.OrderBy(h => h).ToArray();
        }

        /// <summary>Commits the value of the open cell editor, which raises CellValueChanged.</summary>
        public bool PostEditor()
        {
            if (editorOpen)
            {
                editorOpen = false;
                SetRowCellValue(editorRowHandle, editorColumn, editorValue);
                return true;
            }
            if (grid != null && grid.IsCurrentCellDirty)
            {
                return grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            return true;
        }

        /// <summary>
        /// Edits a cell as the user would: focuses it, asks ShowingEditor (and the column's
        /// AllowEdit), raises the editor's EditValueChanged and commits the value. Returns false
        /// when the editor may not open.
        /// </summary>
        public bool PerformCellEdit(int rowHandle, GridColumn column, object value)
        {
            FocusedRowHandle = rowHandle;
            FocusedColumn = column;
            if (focusedRowHandle != rowHandle || !CanShowEditor())
            {
                return false;
            }
            editorOpen = true;
            editorRowHandle = rowHandle;
            editorColumn = column;
            editorValue = value;
            column.ColumnEdit?.RaiseEditValueChanged(this);
            PostEditor();
            return true;
        }

        /// <summary>
        /// Clicks a row cell as the user would: a left click focuses the row, a right click on an
        /// unselected row too; then RowCellClick is raised at the cell.
        /// </summary>
        public void PerformRowCellClick(int rowHandle, GridColumn column, MouseButtons button)
        {
            if (button != MouseButtons.Right || !IsRowSelected(rowHandle))
            {
                FocusedRowHandle = rowHandle;
            }
            FocusedColumn = column;
            var point = Point.Empty;
            var columnIndex = GridColumnIndex(column);
            if (grid != null && columnIndex >= 0 && rowHandle >= 0 && rowHandle < grid.RowCount)
            {
                var rectangle = grid.GetCellDisplayRectangle(columnIndex, rowHandle, false);
                point = new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
            }
            RowCellClick?.Invoke(this, new RowCellClickEventArgs(button, 1, point.X, point.Y, rowHandle, column));
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var hitType = grid?.HitTest(point.X, point.Y).Type ?? DataGridViewHitTestType.None;
            // Only the two flags are filled in this stub, and the row and column under the point
            // are not reported; DevExpress's GridHitInfo also gives the hit row handle, column and
            // hit kind.
            return new GridHitInfo(hitType == DataGridViewHitTestType.ColumnHeader, hitType == DataGridViewHitTestType.Cell);
        }

        public GridViewInfo GetViewInfo()
        {
            return new GridViewInfo(grid?.RowTemplate.Height ?? 22);
        }

        /// <summary>Copies the selected rows (with the column captions) as tab-separated text.</summary>
        public void CopyToClipboard()
        {
            var rowHandles = selectedRows.Count > 0 ? GetSelectedRows() : new[] { focusedRowHandle };
            var lines = GetTextTable(rowHandles.Where(IsValidRowHandle)).Select(r => string.Join("\t", r));
            var text = string.Join(Environment.NewLine, lines);
            if (rowHandles.Any(IsValidRowHandle))
            {
                Clipboard.SetText(text);
            }
        }

        /// <summary>
        /// Writes the shown columns and rows to a file: CSV, tab-separated text (also for Xls and
        /// Xlsx), an HTML table, or a plain PDF listing.
        /// </summary>
        public void Export(ExportTarget target, string filePath)
        {
            var table = GetTextTable(Enumerable.Range(0, rows.Count));
            switch (target)
            {
                case ExportTarget.Csv:
                    File.WriteAllLines(filePath, table.Select(r => string.Join(",", r.Select(CsvField))));
                    break;
                case ExportTarget.Html:
                    File.WriteAllText(filePath, HtmlTable(table));
                    break;
                case ExportTarget.Pdf:
                    WritePdf(filePath, table.Select(r => string.Join(" | ", r)).ToList());
                    break;
                // Every other target, including Xls and Xlsx, gets tab-separated text under the
                // given path in this stub, whereas DevExpress writes a real workbook or document
                // in that format.
                default:
                    File.WriteAllLines(filePath, table.Select(r => string.Join("\t", r)));
                    break;
            }
        }

        internal override void Attach(GridControl control)
        {
            grid = control.Grid;
            grid.CellValueNeeded += (s, e) =>
            {
                var column = ColumnAt(e.ColumnIndex);
                if (column != null)
                {
                    e.Value = GetRowCellValue(e.RowIndex, column);
                }
            };
            grid.CellValuePushed += (s, e) => SetRowCellValue(e.RowIndex, ColumnAt(e.ColumnIndex), e.Value);
            grid.CurrentCellChanged += (s, e) =>
            {
                if (!syncing && grid.CurrentCell != null)
                {
                    focusedColumn = ColumnAt(grid.CurrentCell.ColumnIndex);
                    SetFocusedRow(grid.CurrentCell.RowIndex, false);
                }
            };
            grid.SelectionChanged += (s, e) =>
            {
                if (!syncing)
                {
                    selectedRows.Clear();
                    selectedRows.UnionWith(grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
                }
            };
            grid.CellBeginEdit += (s, e) =>
            {
                focusedColumn = ColumnAt(e.ColumnIndex);
                e.Cancel = !CanShowEditor();
            };
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (grid.IsCurrentCellDirty)
                {
                    focusedColumn?.ColumnEdit?.RaiseEditValueChanged(this);
                }
            };
            grid.CellMouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && !IsRowSelected(e.RowIndex))
                {
                    FocusedRowHandle = e.RowIndex;
                }
            };
            grid.CellMouseClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    var rectangle = grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                    RowCellClick?.Invoke(this, new RowCellClickEventArgs(e.Button, e.Clicks, rectangle.X + e.X, rectangle.Y + e.Y, e.RowIndex, ColumnAt(e.ColumnIndex)));
                }
            };
            grid.ColumnHeaderMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    SortByColumn(ColumnAt(e.ColumnIndex));
                }
            };
            grid.CellFormatting += (s, e) =>
            {
                var column = ColumnAt(e.ColumnIndex);
                if (CustomDrawCell == null || column == null || e.RowIndex < 0)
                {
                    return;
                }
                // Only the fore color and font that a handler sets come back into the cell style.
                // Other appearance settings and custom painting, which DevExpress's CustomDrawCell
                // allows, have no effect here.
                var appearance = new AppearanceObject { ForeColor = e.CellStyle.ForeColor, Font = e.CellStyle.Font };
                CustomDrawCell(this, new RowCellCustomDrawEventArgs(e.RowIndex, column, appearance));
                e.CellStyle.ForeColor = appearance.ForeColor;
                e.CellStyle.Font = appearance.Font;
            };
            grid.EditingControlShowing += (s, e) =>
            {
                e.Control.KeyDown -= OnEditorKeyDown;
                e.Control.KeyDown += OnEditorKeyDown;
            };
            grid.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
            grid.MouseUp += (s, e) => MouseUp?.Invoke(this, e);
            grid.DataError += (s, e) => e.ThrowException = false;
            columnsDirty = true;
            Bind();
        }

        internal override void Bind()
        {
            CommitNewRow();
            var bindingList = list as IBindingList;
            if (bindingList != null)
            {
                bindingList.ListChanged -= OnListChanged;
            }
            list = GridControl?.GetList();
            bindingList = list as IBindingList;
            if (bindingList != null)
            {
                bindingList.ListChanged += OnListChanged;
            }
            selectedRows.Clear();
            Rebuild(true);
        }

        internal void LayoutChanged()
        {
            columnsDirty = true;
            SyncGrid();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (addingRow)
            {
                return;
            }
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                grid?.Invalidate();
            }
            else
            {
                Rebuild(false);
            }
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            GridControl?.RaiseEditorKeyDown(e);
        }

        private bool IsValidRowHandle(int rowHandle)
        {
            return (rowHandle >= 0 && rowHandle < rows.Count) || IsNewItemRow(rowHandle);
        }

        private bool CanShowEditor()
        {
            if (focusedColumn == null || !focusedColumn.OptionsColumn.AllowEdit)
            {
                return false;
            }
            var args = new CancelEventArgs();
            ShowingEditor?.Invoke(this, args);
            return !args.Cancel;
        }

        private void SetFocusedRow(int rowHandle, bool fromCode)
        {
            if (!IsValidRowHandle(rowHandle))
            {
                rowHandle = InvalidRowHandle;
            }
            if (fromCode || !OptionsSelection.MultiSelect)
            {
                selectedRows.Clear();
                if (rowHandle >= 0)
                {
                    selectedRows.Add(rowHandle);
                }
            }
            var previous = focusedRowHandle;
            focusedRowHandle = rowHandle;
            if (fromCode)
            {
                SyncFocus();
            }
            if (rowHandle != previous)
            {
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, rowHandle));
            }
        }

        private void CommitNewRow()
        {
            if (newRowIndex < 0)
            {
                return;
            }
            var index = newRowIndex;
            var item = list[index];
            newRowIndex = -1;
            (list as ICancelAddNew)?.EndNew(index);
            (item as IEditableObject)?.EndEdit();
        }

        /// <summary>Rebuilds the rows: list indexes passing CustomRowFilter, sorted by SortInfo.</summary>
        private void Rebuild(bool rebound)
        {
            rows.Clear();
            if (list != null)
            {
                for (var i = 0; i < list.Count; i++)
                {
                    if (i != newRowIndex && IsRowVisible(i))
                    {
                        rows.Add(i);
                    }
                }
                var sorts = SortInfo.Where(s => s.Column != null && s.Column.Collection == Columns).ToList();
                if (sorts.Count > 0)
                {
                    rows.Sort((a, b) => CompareRows(a, b, sorts));
                }
            }
            selectedRows.RemoveWhere(h => !IsValidRowHandle(h));
            SyncGrid();
            RowCountChanged?.Invoke(this, EventArgs.Empty);

            int focus;
            if (rebound || focusedRowHandle == InvalidRowHandle)
            {
                focus = rows.Count > 0 ? 0 : InvalidRowHandle;
            }
            else if (IsValidRowHandle(focusedRowHandle))
            {
                focus = focusedRowHandle;
            }
            else
            {
                focus = rows.Count > 0 ? rows.Count - 1 : InvalidRowHandle;
            }
            if (focus != focusedRowHandle)
            {
                SetFocusedRow(focus, true);
            }
        }

        private bool IsRowVisible(int listIndex)
        {
            if (CustomRowFilter == null)
            {
                return true;
            }
            var args = new RowFilterEventArgs(listIndex);
            CustomRowFilter(this, args);
            return !args.Handled || args.Visible;
        }

        private int CompareRows(int a, int b, List<GridColumnSortInfo> sorts)
        {
            foreach (var sort in sorts)
            {
                if (sort.Column.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
                {
                    var args = new CustomColumnSortEventArgs(sort.Column, a, b, sort.SortOrder);
                    CustomColumnSort(this, args);
                    if (args.Handled)
                    {
                        if (args.Result != 0)
                        {
                            return args.Result;
                        }
                        continue;
                    }
                }
                var result = CompareValues(ReadValue(list[a], sort.Column.FieldName), ReadValue(list[b], sort.Column.FieldName));
                if (result != 0)
                {
                    return sort.SortOrder == ColumnSortOrder.Descending ? -result : result;
                }
            }
            return a.CompareTo(b);
        }

        private static int CompareValues(object x, object y)
        {
            x = x == DBNull.Value ? null : x;
            y = y == DBNull.Value ? null : y;
            if (x == null || y == null)
            {
                return (x == null ? 0 : 1) - (y == null ? 0 : 1);
            }
            if (x.GetType() == y.GetType() && x is IComparable)
            {
                return Comparer.Default.Compare(x, y);
            }
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }

        private void SortByColumn(GridColumn column)
        {
            if (column == null || column.OptionsColumn.AllowSort == DefaultBoolean.False)
            {
                return;
            }
            var current = SortInfo.FirstOrDefault(s => s.Column == column);
            var order = current != null && current.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            SortInfo.Clear();
            SortInfo.Add(new GridColumnSortInfo(column, order));
        }

        private static object ReadValue(object item, string fieldName)
        {
            var rowView = item as DataRowView;
            if (rowView != null)
            {
                var dataColumn = rowView.Row.Table.Columns[fieldName];
                return dataColumn == null ? null : rowView.Row[dataColumn];
            }
            var property = TypeDescriptor.GetProperties(item).Find(fieldName, false);
            return property?.GetValue(item);
        }

        private static bool WriteValue(object item, string fieldName, object value)
        {
            var rowView = item as DataRowView;
            if (rowView != null)
            {
                var dataColumn = rowView.Row.Table.Columns[fieldName];
                if (dataColumn == null)
                {
                    return false;
                }
                rowView.Row[dataColumn] = value == null ? DBNull.Value : ConvertValue(value, dataColumn.DataType);
                return true;
            }
            var property = TypeDescriptor.GetProperties(item).Find(fieldName, false);
            if (property == null || property.IsReadOnly)
            {
                return false;
            }
            property.SetValue(item, value == DBNull.Value ? null : ConvertValue(value, property.PropertyType));
            return true;
        }

        private static object ConvertValue(object value, Type type)
        {
            if (value == null || value == DBNull.Value || type.IsInstanceOfType(value))
            {
                return value;
            }
            var converter = TypeDescriptor.GetConverter(type);
            return converter.CanConvertFrom(value.GetType()) ? converter.ConvertFrom(value) : value;
        }

        private GridColumn ColumnAt(int gridColumnIndex)
        {
            return grid != null && gridColumnIndex >= 0 && gridColumnIndex < grid.Columns.Count
                ? grid.Columns[gridColumnIndex].Tag as GridColumn
                : null;
        }

        private int GridColumnIndex(GridColumn column)
        {
            return grid?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == column)?.Index ?? -1;
        }

        /// <summary>Shows the model in the DataGridView (deferred while updating or initializing).</summary>
        private void SyncGrid()
        {
            if (grid == null || updateLock > 0 || initializing)
            {
                return;
            }
            syncing = true;
            try
            {
                if (columnsDirty)
                {
                    columnsDirty = false;
                    grid.Columns.Clear();
                    foreach (var column in Columns.VisibleColumns)
                    {
                        grid.Columns.Add(CreateGridColumn(column));
                    }
                    grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
                    grid.MultiSelect = OptionsSelection.MultiSelect;
                    grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                }
                var rowCount = grid.Columns.Count > 0 ? rows.Count : 0;
                if (grid.RowCount != rowCount)
                {
                    grid.RowCount = rowCount;
                }
                grid.Invalidate();
            }
            finally
            {
                syncing = false;
            }
            SyncFocus();
        }

        private void SyncFocus()
        {
            if (grid == null || updateLock > 0 || initializing)
            {
                return;
            }
            syncing = true;
            try
            {
                var row = focusedRowHandle >= 0 && focusedRowHandle < grid.RowCount ? focusedRowHandle : -1;
                var column = Math.Max(0, GridColumnIndex(focusedColumn));
                if (row < 0)
                {
                    grid.CurrentCell = null;
                }
                else if (grid.CurrentCell == null || grid.CurrentCell.RowIndex != row || grid.CurrentCell.ColumnIndex != column)
                {
                    grid.CurrentCell = grid[column, row];
                }
                if (!grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).SequenceEqual(GetSelectedRows()))
                {
                    grid.ClearSelection();
                    foreach (var rowHandle in selectedRows.Where(h => h < grid.RowCount))
                    {
                        grid.Rows[rowHandle].Selected = true;
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // The grid refuses to move its current cell while it is inside one of its own
                // events; the model keeps the focus and the grid catches up on the next change.
            }
            finally
            {
                syncing = false;
            }
        }

        private static DataGridViewColumn CreateGridColumn(GridColumn column)
        {
            DataGridViewColumn gridColumn;
            var comboBox = column.ColumnEdit as RepositoryItemComboBox;
            if (column.ColumnEdit is RepositoryItemCheckEdit)
            {
                gridColumn = new DataGridViewCheckBoxColumn();
            }
            else if (column.ColumnEdit is RepositoryItemPictureEdit)
            {
                gridColumn = new DataGridViewImageColumn();
                gridColumn.DefaultCellStyle.NullValue = null;
            }
            else if (comboBox != null)
            {
                gridColumn = new DataGridViewComboBoxColumn { CellTemplate = new ComboBoxCell { Properties = comboBox } };
            }
            else
            {
                // Any other repository item, such as a button edit, popup container or progress
                // bar, gets a plain text cell in this stub, whereas DevExpress shows that editor
                // inside the cell.
                gridColumn = new DataGridViewTextBoxColumn();
            }
            gridColumn.HeaderText = column.OptionsColumn.ShowCaption ? column.Caption : string.Empty;
            gridColumn.Width = Math.Max(column.Width, 5);
            gridColumn.FillWeight = Math.Max(column.Width, 1);
            gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            gridColumn.Tag = column;
            return gridColumn;
        }

        private List<string[]> GetTextTable(IEnumerable<int> rowHandles)
        {
            var columns = Columns.VisibleColumns.ToList();
            var table = new List<string[]> { columns.Select(c => c.Caption).ToArray() };
            foreach (var rowHandle in rowHandles)
            {
                table.Add(columns.Select(c => CellText(GetRowCellValue(rowHandle, c))).ToArray());
            }
            return table;
        }

        private static string CellText(object value)
        {
            return value == null || value == DBNull.Value || value is Image ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static string CsvField(string text)
        {
            return text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
        }

        private static string HtmlTable(List<string[]> table)
        {
            var html = new StringBuilder("<html><body><table border=\"1\">\n");
            for (var i = 0; i < table.Count; i++)
            {
                var tag = i == 0 ? "th" : "td";
                html.Append("<tr>");
                foreach (var cell in table[i])
                {
                    html.Append('<').Append(tag).Append('>').Append(WebUtility.HtmlEncode(cell)).Append("</").Append(tag).Append('>');
                }
                html.Append("</tr>\n");
            }
            return html.Append("</table></body></html>\n").ToString();
        }

        /// <summary>A plain PDF 1.4 file: the lines in Courier, 60 to an A4 page.</summary>
        private static void WritePdf(string filePath, List<string> lines)
        {
            const int linesPerPage = 60;
            var pageCount = Math.Max(1, (lines.Count + linesPerPage - 1) / linesPerPage);
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>" };
            var pages = new List<string>();
            for (var page = 0; page < pageCount; page++)
            {
                var content = new StringBuilder("BT /F1 8 Tf 30 812 Td 12 TL");
                foreach (var line in lines.Skip(page * linesPerPage).Take(linesPerPage))
                {
                    var text = new string(line.Select(c => c < 32 || c > 126 ? '?' : c).ToArray());
                    content.Append(" (").Append(text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '");
                }
                content.Append(" ET");
                pages.Add((objects.Count + 1) + " 0 R");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", pages) + "] /Count " + pageCount + " >>";

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(filePath, pdf.ToString(), Encoding.ASCII);
        }

        /// <summary>A combo box cell that shows any value and offers the repository item's items.</summary>
        private class ComboBoxCell : DataGridViewComboBoxCell
        {
            public RepositoryItemComboBox Properties { get; set; }

            public override object Clone()
            {
                var cell = (ComboBoxCell)base.Clone();
                cell.Properties = Properties;
                return cell;
            }

            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                var items = Properties.Items.Select(i => i.ToString()).ToList();
                if (Properties.Sorted)
                {
                    items.Sort(StringComparer.CurrentCulture);
                }
                var current = initialFormattedValue as string;
                if (!string.IsNullOrEmpty(current) && !items.Contains(current))
                {
                    items.Add(current);
                }
                Items.Clear();
                Items.AddRange(items.Cast<object>().ToArray());
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            }

            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
                TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                return CellText(value);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridHitInfo(bool inColumnPanel, bool inRowCell)
        {
            InColumnPanel = inColumnPanel;
            InRowCell = inRowCell;
        }

        public bool InColumnPanel { get; }
        public bool InRowCell { get; }
    }

    public class GridViewInfo
    {
        public GridViewInfo(int actualDataRowMinRowHeight)
        {
            ActualDataRowMinRowHeight = actualDataRowMinRowHeight;
        }

        public int ActualDataRowMinRowHeight { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    // Only imported by the views; the stand-in has no layout view.
    public class LayoutView
    {
    }
}
