/*
 * Handles the migration control's user events. Renaming a folder in the preview tree rewrites the
 * start of the folder path of every component held on that node and on every node below it.
 * Dropped library files are added to the source list. Grid handlers limit editing, filtering and
 * sorting of parameter mappings and migrate-library rows, and row-count handlers resize panels to
 * fit their grids. Report column visibility is saved and restored by caption. The context menu's
 * Tag is shared state: the right-click handler stores the clicked node in it, and the rename
 * handler reads it back.
 */
namespace LibraryMigrator.Views
{
    using Altium.Controls.ColumnSettings;
    using DevExpress.XtraEditors;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using LibraryMigrator.Classes;
    using System.Linq;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;

    public partial class MigrationControl : XtraUserControl
    {
        #region eventhandler
        /// <summary>
        /// The target node comes from the context menu's Tag, which TlPreview_MouseClick sets just
        /// before showing the menu. A missing Tag, or one that is not a tree node, ends the handler
        /// with nothing changed.
        /// </summary>
        private void TsmiRenameFolder_Click(object sender, EventArgs e)
        {
            TreeListNode node = this.cmsPreviewTree.Tag as TreeListNode;
            if (node == null)
            {
                return;
            }

            // The old full path must be read before SetValue changes the folder name, because
            // GetNodeFullPath afterwards returns the new path, and both paths are needed to
            // rewrite component folder paths.
            string oldFullPath = GetNodeFullPath(node);
            string oldFolderName = (string)node.GetValue(this.colPreviewFolderName);
            List<string> folderNameList = new List<string>();
            // This collects the names on the node's own level, including the node itself.
            // Top-level nodes have no parent, so their siblings come from the tree's root
            // collection. The list is handed to the rename form, so it can reject a name already
            // used on this level.
            TreeListNodes siblingNodeList = node.ParentNode != null ? node.ParentNode.Nodes : this.tlPreview.Nodes;
            for (int i = 0; i < siblingNodeList.Count(); i++)
            {
                TreeListNode n = siblingNodeList[i];
                folderNameList.Add((string)n.GetValue(this.colPreviewFolderName));
            }

            string newFolderName = string.Empty;
            // A false result from the rename form leaves the tree and the components untouched.
            if (RenameFolderForm.Run(oldFolderName, folderNameList, out newFolderName))
            {
                // Equals compares ordinally and case-sensitively, so "caps" renamed to "Caps"
                // still goes on to update paths. The case-insensitive prefix match then replaces
                // the old casing.
                if (oldFolderName.Equals(newFolderName))
                {
                    return;
                }
                node.SetValue(this.colPreviewFolderName, newFolderName);
                string newFullPath = GetNodeFullPath(node);
                // Components store full folder paths, so the same old and new prefix applies to
                // the renamed node and to all of its descendants.
                UpdateComponentFolderPathForNode(oldFullPath, newFullPath, node);
            }
        }

        /// <summary>
        /// Rewrites the start of each component's FolderPath from oldPath to newPath. For example,
        /// with old "Lib\Caps" and new "Lib\Capacitors", the path "lib\caps\Ceramic" matches
        /// regardless of case and becomes "Lib\Capacitors\Ceramic". A path that does not start with
        /// oldPath is left unchanged.
        /// </summary>
        private void UpdateComponentFolderPath(
            string oldPath,
            string newPath,
            List<VaultComponentHolder> componentHolderList)
        {
            // The old path becomes a pattern anchored at the start of the string. Every character
            // with a meaning in a pattern is escaped, so "Lib\Caps" turns into ^Lib\\Caps. The match is
            // case-insensitive, so folder paths differing only in case are still treated as the
            // same prefix.
            var pattern = "^" + Regex.Escape(oldPath);
            var regex = new Regex(pattern, RegexOptions.IgnoreCase);
            foreach (var componentHolder in componentHolderList)
            {
                // Dollar signs in newPath are doubled because Regex.Replace treats "$" in the
                // replacement as a group substitution; "$1" would otherwise insert a captured
                // group instead of the literal text. The count of 1 allows a single replacement,
                // and the anchored pattern can match only once anyway.
                componentHolder.Component.FolderPath = regex.Replace(
                                                             componentHolder.Component.FolderPath,
                                                             newPath.Replace("$", "$$"),
                                                             1);
            }
        }

        /// <summary>
        /// Walks the subtree depth-first, starting at the given node. The component list lives in
        /// the node's colPreviewComponentGroup cell. A null or empty list is skipped, but that
        /// node's children are still visited.
        /// </summary>
        private void UpdateComponentFolderPathForNode(string oldPath,
                                                      string newPath,
                                                        TreeListNode node)
        {
            List<VaultComponentHolder> componentHolderList = (List<VaultComponentHolder>)node.GetValue(this.colPreviewComponentGroup);
            if (componentHolderList != null && componentHolderList.Any())
            {
                UpdateComponentFolderPath(oldPath, newPath, componentHolderList);
            }
            for (int i = 0; i < node.Nodes.Count(); i++)
            {
                TreeListNode childNode = node.Nodes[i];
                UpdateComponentFolderPathForNode(oldPath, newPath, childNode);
            }
        }

        /// <summary>
        /// Show the preview tree's context menu on a right click on a cell.
        /// </summary>
        private void TlPreview_MouseClick(object sender, MouseEventArgs e)
        {
            // Only right clicks open the menu; clicks with any other button return at once.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            Point p = new Point(e.X, e.Y);
            TreeListHitInfo hi = this.tlPreview.CalcHitInfo(p);
            // Clicks on headers, empty space or anything other than a cell show no menu, so the
            // Tag only ever receives a node whose cell was hit.
            if (hi == null || hi.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell)
            {
                return;
            }

            // The node is stored before the menu opens so the rename handler knows which node to
            // act on. The click point is in tree-client coordinates, so it is converted to screen
            // coordinates for Show.
            this.cmsPreviewTree.Tag = hi.Node;
            p = this.tlPreview.PointToScreen(p);
            this.cmsPreviewTree.Show(p);
        }

        private void PnlDragDropLibraries_DragEnter(object sender, DragEventArgs e)
        {
            // When the data is not a file list, Effect is left unchanged and the drop is not
            // offered as a copy.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // This element has data in FileDrop format; allow copying if Any() of these are library files.
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                // One library file among the dropped files is enough to allow the copy. Otherwise
                // the None effect refuses the drop.
                e.Effect = filenames.Any(IsLibraryFile) ? DragDropEffects.Copy : DragDropEffects.None;
            }
        }

        private void PnlDragDropLibraries_DragDrop(object sender, DragEventArgs e)
        {
            // Add the dropped files to the source list.
            var droppedLibraryFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
            // The whole dropped array is passed on, including any non-library files among it,
            // because DragEnter only required one library file.
            AddLibrariesToSourceListFromFiles(droppedLibraryFiles);
        }

        private void GvParameterMapping_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Allow editing 'Is import' checkbox, 'Vault parameter' and 'Parameter type' of non-system parameters only.
            if (this.gvParameterMapping.FocusedColumn == this.colIsImport ||
                this.gvParameterMapping.FocusedColumn == this.colVaultParameter ||
                this.gvParameterMapping.FocusedColumn == this.colType)
            {
                // With no selected mapping, Cancel stays unset and the editor opens. For any other
                // column, editing is not restricted here.
                ParameterMapping parameterMapping = GetSelectedParameterMapping();
                if (parameterMapping != null)
                {
                    // System mappings get no editor in these three columns; non-system mappings
                    // keep the cell editable.
                    e.Cancel = parameterMapping.IsSystem;
                }
            }
        }

        private void GvParameterMapping_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            var parameterMappingList = GetSelectedParameterMappingList();
            // With no list, Handled stays false, so the grid applies its own filtering to the row.
            if (parameterMappingList == null)
            {
                return;
            }

            var index = e.ListSourceRow;
            // The bound "Count() - 1" means any index equal to or past Count is out of range and
            // falls back to the default filter.
            if (index < 0 || index > parameterMappingList.Count() - 1)
            {
                return;
            }

            e.Visible = parameterMappingList[index].IsConfigurable; //System parameters must not be configurable
            e.Handled = true;
        }

        private void GvMigrateLibraries_RowCountChanged(object sender, EventArgs e)
        {
            // The needed height is the minimum row height times the row count. For example,
            // 20-pixel rows × 5 rows = 100.
            var viewInfo = this.gvMigrateLibraries.GetViewInfo() as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo;
            int rowMinHeight = viewInfo.ActualDataRowMinRowHeight;
            int contentSize = rowMinHeight * this.gvMigrateLibraries.RowCount;
            int nonTableSize = this.pnlSelectedLibrariesHeader.Height + this.gcMigrateLibraries.Padding.Top + this.gcMigrateLibraries.Padding.Bottom;

            // Set height of pnlSelectedLibraries.
            this.pnlSelectedLibraries.Height = this.gcMigrateLibraries.MaximumSize.Height + nonTableSize;
            if (contentSize < this.gcMigrateLibraries.MaximumSize.Height)
            {
                this.pnlSelectedLibraries.Height = contentSize + nonTableSize;
            }
        }

        private void BtnShowInVaultExplorer_Click(object sender, EventArgs e)
        {
            // Nothing opens until a folder GUID has been recorded and CheckLoginToVault returns
            // true.
            if (!string.IsNullOrEmpty(showInVaultExplorerFolderGuid) && this.CheckLoginToVault())
            {
                var releaseManager = DXP.IEDesignDataInterfaceHelper.GetState_ReleaseManager(DXP.GlobalVars.EDesignData);
                releaseManager.ShowInVaultExplorer(this.initialVaultGuid, this.showInVaultExplorerFolderGuid, string.Empty, string.Empty);
            }
        }

        #region Library Settings
        private void GvMigrateLibraries_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            if (e.Column == this.colPreferences)
            {
                // Restore the library's backed-up settings.
                var index = this.gvMigrateLibraries.GetDataSourceRowIndex(e.RowHandle);
                if (index < 0 || index >= this.migrateLibraryBindingList.Count)
                {
                    return;
                }

                var binding = this.migrateLibraryBindingList[index];
                // Rows already on default settings, and null bindings, have nothing to restore.
                if (binding == null || binding.IsDefaultSettings)
                {
                    return;
                }

                var library = binding.Library;
                library.Settings.RestoreBackup();

                // Refresh the library result and other settings.
                SetConfigureMigrationControlsState();
                UpdateSelectedParameterMapping();
                this.gvMigrateLibraries.RefreshData();
                UpdateFolderStructurePreview();
            }
        }
        #endregion Library Settings

        #region Parameter Mapping

        private void GvParameterMapping_CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            var parameterMappingList = GetSelectedParameterMappingList();
            if (parameterMappingList == null)
            {
                return;
            }

            // ElementAtOrDefault returns null for an out-of-range index, so a bad row index leaves
            // the comparison to the grid.
            var parameterMapping1 = parameterMappingList.ElementAtOrDefault(e.ListSourceRowIndex1);
            var parameterMapping2 = parameterMappingList.ElementAtOrDefault(e.ListSourceRowIndex2);
            if (parameterMapping1 == null ||
                parameterMapping2 == null)
            {
                return;
            }

            // Only pairs involving a system mapping are handled here. Two non-system rows keep the
            // grid's normal column comparison.
            if (parameterMapping1.IsSystem ||
                parameterMapping2.IsSystem)
            {
                e.Handled = true;
                // The arguments are swapped so that true sorts first. If row 1 is system and row 2
                // is not, Compare(false, true) gives -1 and row 1 comes first; two system rows
                // compare as 0.
                e.Result = Comparer.Default.Compare(
                                parameterMapping2.IsSystem,
                                parameterMapping1.IsSystem);

                if (e.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
                {
                    // The result is flipped for a descending sort so that system rows stay on top
                    // in both directions, not only when ascending.
                    e.Result *= -1;
                }
            }
        }
        #endregion Parameter Mapping

        #region Migrate Libraries
        private void GvMigrateLibraries_CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            var sourceIndex1 = e.ListSourceRowIndex1;
            var sourceIndex2 = e.ListSourceRowIndex2;

            MigrateLibraryBinding mlBinding1 = this.migrateLibraryBindingList.ElementAtOrDefault(sourceIndex1);
            MigrateLibraryBinding mlBinding2 = this.migrateLibraryBindingList.ElementAtOrDefault(sourceIndex2);
            if (mlBinding1 == null ||
                mlBinding2 == null)
            {
                return;
            }

            // Keep the all-library record at the top.
            if (mlBinding1.IsAllLibraries ||
                mlBinding2.IsAllLibraries)
            {
                e.Handled = true;
                // The same swapped comparison as for system mappings: the all-libraries row
                // compares lower than any other row, and two such rows compare equal.
                e.Result = Comparer.Default.Compare(
                                mlBinding2.IsAllLibraries,
                                mlBinding1.IsAllLibraries);

                if (e.SortOrder == DevExpress.Data.ColumnSortOrder.Descending)
                {
                    e.Result *= -1;
                }
            }
        }
        #endregion Migrate Libraries

        #region Migrated Result

        #region Parameter Mapping
        private void GvParameterMapping_RowCountChanged(object sender, EventArgs e)
        {
            var viewInfo = this.gvParameterMapping.GetViewInfo() as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo;
            int rowMinHeight = viewInfo.ActualDataRowMinRowHeight;
            int contentHeight = rowMinHeight * this.gvParameterMapping.RowCount;
            // This panel has no maximum height: it grows with every row, plus the header and a
            // fixed 45-pixel margin.
            int nonTableSize = this.pnlParameterMappingHeader.Height + 45;

            // Set height of pnlParameterMapping.
            this.pnlParameterMapping.Height = contentHeight + nonTableSize;
        }
        #endregion Parameter Mapping

        private void GvManufacturerInformation_RowCountChanged(object sender, EventArgs e)
        {
            var viewInfo = this.gvManufacturerInformation.GetViewInfo() as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo;
            int rowMinHeight = viewInfo.ActualDataRowMinRowHeight;
            int contentHeight = rowMinHeight * this.gvManufacturerInformation.RowCount;
            // UI rules
            this.btnRemoveManufacturerInfo.Enabled = this.gvManufacturerInformation.RowCount > 0;

            // Calculate pnlManufacturingInformation's height.
            int nonTableSize = this.pnlPartChoiceButtons.Height + this.pnlPartChoiceFieldsInSourceLibrariesHeader.Height + 20;
            // Here the grid's minimum height is a floor, not a cap. The panel never shrinks below
            // it and grows once the rows need more room.
            this.pnlManufacturingInformation.Height = this.gcManufacturerInformation.MinimumSize.Height + nonTableSize;
            if (contentHeight > this.gcManufacturerInformation.MinimumSize.Height)
            {
                this.pnlManufacturingInformation.Height = contentHeight + nonTableSize;
            }
        }

        private void GvNamingTemplates_RowCountChanged(object sender, EventArgs e)
        {
            var viewInfo = this.gvNamingTemplates.GetViewInfo() as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo;
            int rowMinHeight = viewInfo.ActualDataRowMinRowHeight;
            int contentHeight = rowMinHeight * this.gvNamingTemplates.RowCount;
            // Sized like the parameter-mapping panel: all rows, plus the header and a fixed
            // 45-pixel margin, with no upper limit.
            int nonTableSize = this.pnlNamingTemplatesHeader.Height + 45;

            // Set height of pnlNamingTemplates.
            this.pnlNamingTemplates.Height = contentHeight + nonTableSize;
        }

        #region Report
        private void TsmiReportColumnSelectColumns_Click(object sender, EventArgs e)
        {
            // Visibility is saved and applied only when ColumnSettings.CustomSettings returns
            // true.
            if (ColumnSettings.CustomSettings(this.gvReport.Columns, string.Empty, null))
            {
                // Captions are collected in the order of the Columns collection, not by current
                // visible position. That list order becomes the new VisibleIndex order when it is
                // applied below.
                var visibleColumnList = this.gvReport.Columns.Where(i => i.VisibleIndex >= 0).Select(i => i.Caption).ToList();
                Helper.SaveColumnsVisibility(
                                CParamNameReportVisibleColumnList,
                                visibleColumnList);

                // Update the column arrangement with the selected columns.
                this.LoadGridViewColumnVisibility(this.gvReport, visibleColumnList);
            }
        }

        private void LoadReportColumnVisibility()
        {
            var visibleColumnList = new List<string>();
            // The saved list is applied only when LoadColumnsVisibility returns true. Otherwise
            // the grid keeps its current layout.
            if (Helper.LoadColumnsVisibility(
                            CParamNameReportVisibleColumnList,
                            visibleColumnList))
            {
                // Update the column arrangement.
                this.LoadGridViewColumnVisibility(this.gvReport, visibleColumnList);
            }
        }

        private void SetGridViewColumnVisibility(List<DevExpress.XtraGrid.Columns.GridColumn> gridColumnList, List<string> visibleColumnList)
        {
            foreach (var gridColumn in gridColumnList)
            {
                // A caption missing from the list gets IndexOf's -1, which hides the column. A
                // listed caption's position in the list becomes its display position.
                gridColumn.VisibleIndex = visibleColumnList.IndexOf(gridColumn.Caption);
            }
        }

        private void LoadGridViewColumnVisibility(DevExpress.XtraGrid.Views.Grid.GridView gridView, List<string> visibleColumnList)
        {
            // BeginUpdate holds back redrawing while VisibleIndex changes one column at a time.
            // EndUpdate sits in finally so the grid resumes even if an exception is thrown.
            gridView.BeginUpdate();
            try
            {
                // Get column with TAG=null (main column).
                var mainGridColumnList = gridView.Columns.Where(i => i.Tag == null).ToList();
                this.SetGridViewColumnVisibility(mainGridColumnList, visibleColumnList);

                // Get column with TAG!=null (related columns).
                var relatedGridColumnList = gridView.Columns.Where(i => i.Tag != null).ToList();
                this.SetGridViewColumnVisibility(relatedGridColumnList, visibleColumnList);
            }
            finally
            {
                gridView.EndUpdate();
            }
        }
        #endregion Report
        #endregion Migrated Result

        #endregion eventhandler

        #region override
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container releases the components it holds. The parameter-mapping font
            // is disposed separately, and base.Dispose runs last.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (modifiedParameterMappingFont != null))
            {
                modifiedParameterMappingFont.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion override
    }
}
