using System;
using DevExpress.XtraGrid.Views.Base;

namespace LibraryMigrator.Views
{
    /// <summary>
    /// Delegate for handling when Value can be changed in Editor Grid.
    /// </summary>
    /// <param name="e">Event Args.</param>
    /// <returns>True if Cell Value can be changed otherwise false.</returns>
    internal delegate bool CellValueCanChangeHandler(CellValueChangedEventArgs e);
}
