/*
 * Ties a standalone CheckBox to a boolean grid column so it shows checked, unchecked or
 * indeterminate from the column's values and, when clicked, writes its state to every row. Cell
 * changes in the column and row count changes trigger a recount, and checking the box sets each
 * row, subject to an optional per-row handler. Each side unhooks the other's event while it
 * writes, so the two updates do not trigger each other.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace LibraryMigrator.Views
{
    internal class CheckBoxColumnManager
    {
        private readonly GridView gridView;
        private readonly CheckBox checkBox;
        private readonly GridColumn gridColumn;
        private readonly CellValueCanChangeHandler changeCellValueHandler;
        
        /// <summary>
        /// When changeCellValueHandler is given, it is asked for each row, and a false answer
        /// leaves that row unchanged.
        /// </summary>
        public CheckBoxColumnManager(GridView gridView, GridColumn gridColumn, CheckBox checkBox, CellValueCanChangeHandler changeCellValueHandler = null)
        {
            this.gridView = gridView;
            this.checkBox = checkBox;
            this.gridColumn = gridColumn;
            this.changeCellValueHandler = changeCellValueHandler;
            InitializeHandlers();

            UpdateCheckBox();
        }

        private void CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column == gridColumn)
            {
                UpdateCheckBox();
            }
        }

        private void InitializeHandlers()
        {
            gridView.CellValueChanged += CellValueChanged;
            gridView.RowCountChanged += GridViewOnRowCountChanged;
            
            checkBox.CheckStateChanged += CheckBoxOnCheckStateChanged;

            // The column needs an assigned ColumnEdit, otherwise construction ends with this
            // exception.
            if(gridColumn.ColumnEdit == null)
                throw new Exception("The RepositoryItem with CheckEdit type should be assigned for column with check boxes.");

            gridColumn.ColumnEdit.EditValueChanged += ColumnEditOnEditValueChanged;
        }

        private void ColumnEditOnEditValueChanged(object sender, EventArgs eventArgs)
        {
            // Commits the cell editor's value at once, so CellValueChanged, and with it the
            // checkbox, reacts to each click instead of waiting for the cell to lose focus.
            gridView.PostEditor();
        }

        private void GridViewOnRowCountChanged(object sender, EventArgs eventArgs)
        {
            UpdateCheckBox();
        }

        private void CheckBoxOnCheckStateChanged(object sender, EventArgs eventArgs)
        {
            SetCheckedState(checkBox.Checked);
        }

        private void UpdateCheckBox()
        {
            // Do not handle events while we changing the states programaticaly
            checkBox.CheckStateChanged -= CheckBoxOnCheckStateChanged;
            try
            {
                bool? allChecked = GetCheckedState();

                if (allChecked == null)
                {
                    checkBox.ThreeState = true;
                    checkBox.CheckState = CheckState.Indeterminate;
                }
                else
                {
                    // Workaround: Set ThreeState to true -to false rewrites the CheckState.Indeterminate to CheckState.Checked. 
                    checkBox.ThreeState = false;
                    if ((bool)allChecked)
                    {
                        checkBox.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        checkBox.CheckState = CheckState.Unchecked;
                    }
                }
            }
            finally
            {
                checkBox.CheckStateChanged += CheckBoxOnCheckStateChanged;
            }
        }

        private bool? GetCheckedState()
        {
            int checkedCount = 0;
            int uncheckedCount = 0;
            for (int i = 0; i < gridView.RowCount; i++)
            {
                // Each cell in the column must hold a bool, since the value is cast directly.
                bool cellValue = (bool) gridView.GetRowCellValue(i, gridColumn);
                if (cellValue)
                {
                    ++checkedCount;
                }
                else
                {
                    ++uncheckedCount;
                }
            }

            // For rows true, false, true the result is null; all true gives true, and all false or
            // no rows at all give false.
            if (checkedCount > 0 && uncheckedCount > 0)
            {
                // Mixed state
                return null;
            }

            return checkedCount > 0;
        }

        private void SetCheckedState(bool value)
        {
            // Do not handle events while we changing the states programaticaly
            gridView.CellValueChanged -= CellValueChanged;

            try
            {
                // The box goes back to two states, so a later user click moves only between
                // checked and unchecked.
                checkBox.ThreeState = false;
                for (int i = 0; i < gridView.RowCount; i++)
                {
                    if (changeCellValueHandler == null || changeCellValueHandler(new CellValueChangedEventArgs(i, gridColumn, value)))
                    {
                        gridView.SetRowCellValue(i, gridColumn, value);
                    }
                }
            }
            finally
            {
                gridView.CellValueChanged += CellValueChanged;
            }
        }
    }
}
