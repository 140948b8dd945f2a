/*
 * Builds the migration preview: components from every library being migrated are grouped by folder
 * path into a folder tree, each folder is marked by the worst state of its components, and
 * focusing a folder rebuilds the component grid from a new DataTable. The grid has fixed system
 * columns plus one column per configurable, imported parameter name. The tree is cleared and
 * rebuilt from migrateComponentGroups each time, and each node stores its component list in the
 * colPreviewComponentGroup cell. Column visibility is saved and reloaded per folder path through
 * Helper. Model vault data arriving later patches rows of the component model grid, and pending
 * vault loads can be cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Altium.Controls;
using Altium.Panels;
using Altium.Panels.ActivePCBPanel;
using Altium.SDK;
using LibraryMigrator.Classes;
using Altium.SIF;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using System.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using System.Drawing;
using System.Security;
using Altium.ProjectGate;
using DevExpress.XtraEditors.Repository;
using System.Xml.Linq;
using System.Runtime.Remoting.Channels;

namespace LibraryMigrator.Views
{
    // This class represents library migration user control.
	public partial class MigrationControl : XtraUserControl
	{
        // Returns all libraries participating in migration with default settings (except the local references containing library).
        private List<Library> GetLibraryListToMigrateWithDefaultSettings()
        {
            // Keeps entries that are not the IsAllLibraries entry and whose Settings.Kind is
            // skDefault, in binding-list order. The result is an empty list, not null, when
            // nothing matches.
            return migrateLibraryBindingList.
                                    Where(i => !i.IsAllLibraries && (i.Settings.Kind == SettingsKind.skDefault)).
                                        Select(i => i.Library).
                                            ToList();
        }

        // Updates preview controls.
        private void UpdatePreviewControls()
        {
            // Flattens all libraries' components into one list, keeping library order and then
            // each library's own order.
            var migrateComponentList = new List<VaultComponent>();
            var libraryList = GetLibraryListToMigrate();
            foreach (var library in libraryList)
            {
                migrateComponentList.AddRange(library.MigrateComponentList);
            }

            // Fill componentHolder lists
            migrateComponentGroups.Clear();
            // Components with a null or empty FolderPath are skipped, so they never show in the
            // preview tree. Each distinct path string gets one list in the dictionary.
            foreach (var component in migrateComponentList)
            {
                var path = component.FolderPath;
                if (!string.IsNullOrEmpty(path))
                {
                    List<VaultComponentHolder> componentHolderGroup = null;
                    if (!migrateComponentGroups.TryGetValue(path, out componentHolderGroup))
                    {
                        componentHolderGroup = new List<VaultComponentHolder>();
                        migrateComponentGroups.Add(path, componentHolderGroup);
                    }
                    // Each component gets a new holder, so holders are rebuilt on every refresh.
                    componentHolderGroup.Add(new VaultComponentHolder { Component = component });
                }
            }

            // Create preview TreeView
            TreeListNode focusNode = null;
            TreeListNode errorNode = null;
            TreeListNode warnNode = null;
            // BeginUpdate suppresses redraws while many nodes are added; EndUpdate is in finally
            // so the tree is redrawn even if building throws.
            tlPreview.BeginUpdate();
            try
            {
                // Clearing drops the old nodes and the group lists stored on them.
                tlPreview.ClearNodes();
                foreach (string path in migrateComponentGroups.Keys)
                {
                    var componentHolderGroup = migrateComponentGroups[path];
                    // Returns null only when the path has no non-empty segment, e.g. "\\"; such
                    // groups are skipped.
                    var node = FindOrCreatePreviewNode(path);
                    if (node != null)
                    {
                        // Only the leaf node of a path gets the component content image;
                        // intermediate folders created on the way keep none.
                        node.SetValue(colPreviewContentType, ilContentType.Images[ImageIndexContentTypeComponent]);

                        if (focusNode == null)
                        {
                            focusNode = node;
                        }

                        // Two dictionary keys can reach the same node, because node lookup ignores
                        // case and empty segments, e.g. "Res\Chip" and "res\\chip\". The second
                        // group is then appended to the list already stored on the node, which is
                        // the first key's dictionary list, so that dictionary entry grows too.
                        var groupList = (List<VaultComponentHolder>)node.GetValue(colPreviewComponentGroup);
                        if (groupList != null)
                        {
                            groupList.AddRange(componentHolderGroup);
                        }
                        else
                        {
                            groupList = componentHolderGroup;
                            node.SetValue(colPreviewComponentGroup, groupList);
                        }

                        // State is judged on the merged list. Errors win over warnings; a folder
                        // with neither keeps the none image set when the node was created.
                        if (HasErrors(groupList))
                        {
                            node.SetValue(colPreviewStateImage, ilState.Images[ImageIndexStateError]);
                            // Only the first error node, in dictionary enumeration order, is
                            // remembered for focusing.
                            if (errorNode == null)
                            {
                                errorNode = node;
                            }
                        }
                        else if (HasWarnings(groupList))
                        {
                            node.SetValue(colPreviewStateImage, ilState.Images[ImageIndexStateWarning]);
                            if (warnNode == null)
                            {
                                warnNode = node;
                            }
                        }
                    }
                }
                // Expands every level so all folders are visible without clicking.
                tlPreview.ExpandAll();
            }
            finally
            {
                tlPreview.EndUpdate();
            }

            // Select focused node
            if (tlPreview.Nodes.Count() > 0)
            {
                // This is a hack. For some reason we have to set null focus before selecting the focused node.
                // Otherwise on the form activation our preview selected node wouldn't be entirely displayed.
                tlPreview.SetFocusedNode(null);
                // Focus priority is the first error folder, then the first warning folder, then
                // the first folder that received components.
                TreeListNode node = errorNode ?? warnNode ?? focusNode;
                if (node == null)
                {
                    node = tlPreview.Nodes[0];
                }
                // TlPreview_FocusedNodeChanged reads tlPreview.FocusedNode, so the node chosen
                // here decides which group it shows.
                tlPreview.SetFocusedNode(node);
            }
        }

        // Returns True if one of componentHolder list components contains error.
        private bool HasErrors(List<VaultComponentHolder> componentHolderGroup)
        {
            // Stops at the first component with errors. An empty group gives false.
            foreach (var componentHolder in componentHolderGroup)
            {
                if (componentHolder.Component.Errors.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        // Returns True if one of componentHolder list components contains warning.
        private bool HasWarnings(List<VaultComponentHolder> componentHolderGroup)
        {
            // Same scan as HasErrors but over Warnings. An empty group gives false.
            foreach (var componentHolder in componentHolderGroup)
            {
                if (componentHolder.Component.Warnings.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        // Find preview node by folder name.
        private TreeListNode FindPreviewNode(TreeListNode parentNode, string folderName)
        {
            // A null parent means the search runs over the root level. The scan is linear and
            // case-insensitive, so "Caps" and "caps" share one node; the first match wins.
            var nodeList = parentNode == null ? tlPreview.Nodes : parentNode.Nodes;
            for (var i = 0; i < nodeList.Count(); i++)
            {
                var node = nodeList[i];
                if (((string)node.GetValue(colPreviewFolderName)).Equals(folderName, StringComparison.OrdinalIgnoreCase))
                {
                    return node;
                }
            }
            return null;
        }

        // Returns node full path.
        private string GetNodeFullPath(TreeListNode node)
        {
            // Walks from the node up to the root, putting each parent name in front. Example:
            // "Chip" under "Res" gives "Chip", then "Res\Chip". A root node gives its own name,
            // and a null node gives an empty string.
            string path = string.Empty;
            for (var treeNode = node; treeNode != null; treeNode = treeNode.ParentNode)
            {
                if (!string.IsNullOrEmpty(path))
                {
                    path = @"\" + path;
                }
                path = (string)treeNode.GetValue(colPreviewFolderName) + path;
            }
            return path;
        }

        // Find or creates preview nodes by full path.
        private TreeListNode FindOrCreatePreviewNode(string path)
        {
            TreeListNode parentNode = null;
            TreeListNode node = null;
            // Empty segments are skipped, so leading, trailing or doubled separators are ignored.
            // Example: "\Res\\Chip\" walks Res, then Chip. The last node reached is returned.
            string[] folderNameList = path.Split(new char[]{'\\'});            
            foreach (var folderName in folderNameList)
            {
                if (string.IsNullOrEmpty(folderName))
                {
                    continue;
                }
                node = FindPreviewNode(parentNode, folderName);
                if (node == null)
                {
                    // Appends under parentNode, or at root level when parentNode is null. The
                    // folder name and the none state image are stored so later lookups and state
                    // updates work.
                    node = tlPreview.AppendNode(null, parentNode);
                    node.ImageIndex = ImageIndexComponentLibrary;
                    node.SetValue(colPreviewFolderName, folderName);
                    node.SetValue(colPreviewStateImage, ilState.Images[ImageIndexStateNone]);
                }
                // Descends one level so the next segment is looked up among this node's children.
                parentNode = node;
            }
            return node;
        }

        // Returns list of component holders for focused preview node.
        private List<VaultComponentHolder> GetFocusedComponentHolderGroup()
        {
            // Returns null when nothing is focused, when the focused folder has no group of its
            // own (an intermediate folder), or when its group is empty. Callers treat every null
            // as "no components".
            var node = tlPreview.FocusedNode;
            if (node == null)
            {
                return null;
            }

            var componentHolderGroup = (List<VaultComponentHolder>)node.GetValue(colPreviewComponentGroup);
            if ((componentHolderGroup == null) || !componentHolderGroup.Any())
            {
                return null;
            }
            return componentHolderGroup;
        }

        // Returns the list of component holders of the currently selected components.
        private List<VaultComponentHolder> GetSelectedComponentHolderList()
        {
            // The holder column must be a tagged system column, found by caption. Without it there
            // is nothing to read, so null is returned.
            var column = FindColumn(gvPreviewComponentList.Columns, CColumnNameComponentHolder, true);
            if (column == null)
            {
                return null;
            }

            var selectedComponentHolderList = new List<VaultComponentHolder>();
            // Cells that do not hold a VaultComponentHolder are skipped. An empty selection
            // returns null rather than an empty list.
            int[] rowHandleList = gvPreviewComponentList.GetSelectedRows();
            foreach (var rowHandle in rowHandleList)
            {
                var componentHolder = gvPreviewComponentList.GetRowCellValue(rowHandle, column) as VaultComponentHolder;
                if (componentHolder != null)
                {
                    selectedComponentHolderList.Add(componentHolder);
                }
            }            
            if (!selectedComponentHolderList.Any())
            {
                return null;
            }
            return selectedComponentHolderList;
        }
        
        // Returns True if all items are components.
        private bool IsComponentsInGroupOnly(List<VaultComponentHolder> componentHolderGroup)
        {
            // True when no item belongs to an eModel library, so library kinds other than eModel
            // count as components here. An empty group gives true.
            var currItem = componentHolderGroup.FirstOrDefault(i => i.Component.Library.Kind == TLibraryKind.eModel);
            return (currItem == null);
        }

        // Returns True if all items are models.
        private bool IsModelsInGroupOnly(List<VaultComponentHolder> componentHolderGroup)
        {
            // True when no item belongs to an eComponent library. An empty group gives true.
            var currItem = componentHolderGroup.FirstOrDefault(i => i.Component.Library.Kind == TLibraryKind.eComponent);
            return (currItem == null);
        }

        // Returns node full path.
        private string GetPreviewTreeFolderPath(TreeListNode node)
        {
            // Builds the same backslash-joined path as GetNodeFullPath. It is used as the key for
            // the saved column visibility of a folder.
            string path = string.Empty;
            for (var treeNode = node; treeNode != null; treeNode = treeNode.ParentNode)
            {
                if (!string.IsNullOrEmpty(path))
                {
                    path = @"\" + path;
                }
                path = (string)treeNode.GetValue(colPreviewFolderName) + path;
            }
            return path;
        }

        // The event handler for the menu item that lets the user choose the visible columns of the preview component list
        private void TsmiPreviewComponentListSelectColumns_Click(object sender, EventArgs e)
        {
            // The holder column is passed as fixed, so the column chooser cannot change it. When
            // CustomSettings returns false, nothing is saved.
            var fixedColumnNameList = new List<string> { CColumnNameComponentHolder };
            if (!Altium.Controls.ColumnSettings.ColumnSettings.CustomSettings(gvPreviewComponentList.Columns, string.Empty, fixedColumnNameList))
            {                
                return;
            }

            var node = tlPreview.FocusedNode;
            if (node == null)
            {
                return;
            }

            // Visibility is stored per folder path. Visible columns are those with VisibleIndex >=
            // 0, and they are saved by caption. The saved list is then applied to the grid
            // straight away.
            var path = GetPreviewTreeFolderPath(node);
            if (!string.IsNullOrEmpty(path))
            {
                var paramName = string.Format(CFmtParamNameFolderVisibleColumnList, path);
                var visibleColumnList = gvPreviewComponentList.Columns.Where(i => i.VisibleIndex >= 0).Select(i => i.Caption).ToList();
                Helper.SaveColumnsVisibility(paramName, visibleColumnList);

                // Refresh grid view
                LoadGridViewColumnVisibility(gvPreviewComponentList, visibleColumnList);
            }
        }

        // Loads saved column visibility for the given preview folder.
        private void LoadPreviewComponentListColumnVisibility(TreeListNode previewFolderNode)
        {
            // Nothing is applied for a null node or an empty path. When no saved entry loads, the
            // defaults set by the focus handler stay in place.
            if (previewFolderNode == null)
            {
                return;
            }

            var path = GetPreviewTreeFolderPath(previewFolderNode);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            var visibleColumnCaptionList = new List<string>();
            var paramName = string.Format(CFmtParamNameFolderVisibleColumnList, path);
            if (Helper.LoadColumnsVisibility(paramName, visibleColumnCaptionList))
            {
                LoadGridViewColumnVisibility(gvPreviewComponentList, visibleColumnCaptionList);
            }
        }

        // The event handler for the selected node changed event
        private void TlPreview_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Clears the header and the grid first, so a folder without components shows an empty
            // list.
            lblPreviewDetailsHeader.Text = "No components";
            gcPreviewComponentList.DataSource = null;

            // Reset system columns and delete parameter columns
            for (int i = gvPreviewComponentList.Columns.Count() - 1; i >= 0; i--)
            {
                // The loop runs from the last column down because Remove shifts later columns.
                // Tagged columns are system columns and are reset: the holder and symbol-name
                // columns are hidden and the rest are shown. Untagged columns are the previous
                // folder's parameter columns and are removed.
                var column = gvPreviewComponentList.Columns[i];
                if (column.Tag != null)
                {
                    column.Visible = !string.Equals(column.Caption, CColumnNameComponentHolder, StringComparison.OrdinalIgnoreCase)
                                        && !string.Equals(column.FieldName, CColumnNameSymbolName, StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    gvPreviewComponentList.Columns.Remove(column);
                }
            }

            // Fill component group
            var componentHolderGroup = GetFocusedComponentHolderGroup();
            // Even without components, the saved visibility for the focused folder is still
            // applied.
            if (componentHolderGroup == null)
            {
                LoadPreviewComponentListColumnVisibility(e.Node);
                return;
            }
            var componentHolderList = new List<VaultComponentHolder>();
            {
                // Rows are ordered errors first, then warnings without errors, then clean
                // components; order inside each bucket is kept. Example: [A clean, B warning, C
                // error] becomes C, B, A.
                componentHolderList.AddRange(componentHolderGroup.Where(i => i.Component.Errors.Any()).ToList());
                componentHolderList.AddRange(componentHolderGroup.Where(i => !i.Component.Errors.Any() && i.Component.Warnings.Any()).ToList());
                componentHolderList.AddRange(componentHolderGroup.Where(i => !i.Component.Errors.Any() && !i.Component.Warnings.Any()).ToList());
            }
            bool isModelsOnly = IsModelsInGroupOnly(componentHolderList);

            // Create data table and columns
            isLoadingComponentList = true;
            // The loading flag is cleared in finally, even if building fails. The Component Type
            // column is hidden for folders that hold only models.
            colPreviewComponentComponentType.Visible = !isModelsOnly;
            gvPreviewComponentList.BeginUpdate();
            try
            {
                // Create component list columns
                DataTable dataTable = new DataTable("ComponentsTable");
                // A new table is built on every focus change. The column names are the field names
                // the grid columns bind to; rows are later filled by grid column caption.
                DataColumn column;
                column = new DataColumn();
                column.DataType = typeof(VaultComponentHolder);
                column.ColumnName = CColumnNameComponentHolder;
                column.AutoIncrement = false;
                column.Caption = CColumnNameComponentHolder;
                column.ReadOnly = false;
                column.Unique = false;
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = typeof(Image);
                column.ColumnName = "StateImage";
                column.AutoIncrement = false;
                column.Caption = "StateImage";
                column.ReadOnly = false;
                column.Unique = false;
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = typeof(Image);
                column.ColumnName = "ContentType";
                column.AutoIncrement = false;
                column.Caption = "ContentType";
                column.ReadOnly = false;
                column.Unique = false;
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = typeof(string);
                column.ColumnName = "ID";
                column.AutoIncrement = false;
                column.Caption = "ID";
                column.ReadOnly = false;
                column.Unique = false;
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = typeof(string);
                column.ColumnName = "Comment";
                column.AutoIncrement = false;
                column.Caption = "Comment";
                column.ReadOnly = false;
                column.Unique = false;
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = typeof(string);
                column.ColumnName = CColumnNameSymbolName;
                column.AutoIncrement = false;
                column.Caption = "Symbol Name";
                column.ReadOnly = false;
                column.Unique = false;
                dataTable.Columns.Add(column);

                column = new DataColumn();
                column.DataType = typeof(string);
                column.ColumnName = "Description";
                column.AutoIncrement = false;
                column.Caption = "Description";
                column.ReadOnly = false;
                column.Unique = false;
                dataTable.Columns.Add(column);

                // The component type column exists only when a component is present. In a mixed
                // folder, model rows leave it empty.
                if (!isModelsOnly)
                {
                    column = new DataColumn();
                    column.DataType = typeof(string);
                    column.ColumnName = "ComponentType";
                    column.AutoIncrement = false;
                    column.Caption = "Component Type";
                    column.ReadOnly = false;
                    column.Unique = false;
                    dataTable.Columns.Add(column);
                }

                // Integrate dataTable in data set
                DataSet componentDataSet = new DataSet();
                componentDataSet.Tables.Add(dataTable);
                // The table is bound before parameter columns and rows are added, so the grid
                // view's new rows and cell writes go into this table.
                gcPreviewComponentList.DataSource = componentDataSet;
                gcPreviewComponentList.DataMember = "ComponentsTable";

                // Collect parameter names
                var paramNameList = new List<string>();
                // Names come only from parameters that are both imported and configurable.
                // Distinct uses ordinal string equality, so "Value" and "value" get separate
                // columns, in first-seen order.
                foreach (var componentHolder in componentHolderList)
                {
                    var list = componentHolder.Component.Parameters.Where(j => j.IsImport && j.IsConfigurable).Select(i => i.Name).ToList();
                    paramNameList.AddRange(list);
                }
                paramNameList = paramNameList.Distinct().ToList();

                // Must run after the table is bound and before rows are added, so the cell writes
                // below can find the parameter columns.
                CreateParameterColumns(paramNameList, gvPreviewComponentList.Columns, dataTable);

                // Add components
                bool needDisplaySymbolName = false;
                foreach (var componentHolder in componentHolderList)
                {
                    // AddNewRow opens the new-item row. Its handle is asked for at index
                    // DataRowCount, and cells are written only when that handle is the new-item
                    // row.
                    gvPreviewComponentList.AddNewRow();
                    var rowHandle = gvPreviewComponentList.GetRowHandle(gvPreviewComponentList.DataRowCount);
                    if (gvPreviewComponentList.IsNewItemRow(rowHandle))
                    {
                        // System lookups pass true, so they match tagged grid columns by caption
                        // ignoring case. Component Type and Symbol Name are therefore found by
                        // their grid caption, not by the DataTable column name.
                        gvPreviewComponentList.SetRowCellValue(rowHandle, FindColumn(gvPreviewComponentList.Columns,  CColumnNameComponentHolder, true), componentHolder);
                        gvPreviewComponentList.SetRowCellValue(rowHandle, FindColumn(gvPreviewComponentList.Columns, "StateImage", true), GetComponentStateImage(componentHolder.Component));
                        gvPreviewComponentList.SetRowCellValue(rowHandle, FindColumn(gvPreviewComponentList.Columns, "ContentType", true), GetContentTypeImage(componentHolder.Component));
                        gvPreviewComponentList.SetRowCellValue(rowHandle, FindColumn(gvPreviewComponentList.Columns, "ID", true), componentHolder.Component.Hrid);
                        gvPreviewComponentList.SetRowCellValue(rowHandle, FindColumn(gvPreviewComponentList.Columns, "Comment", true), componentHolder.Component.Comment);
                        gvPreviewComponentList.SetRowCellValue(rowHandle, FindColumn(gvPreviewComponentList.Columns, "Description", true), componentHolder.Component.Description);

                        // Only eComponent libraries fill Component Type and Symbol Name.
                        if (componentHolder.Component.Library.Kind == TLibraryKind.eComponent) // not for models
                        {
                            gvPreviewComponentList.SetRowCellValue(rowHandle, FindColumn(gvPreviewComponentList.Columns, "Component Type", true), componentHolder.Component.ComponentTypeName);

                            // The symbol name is shown only when it is non-empty and differs from
                            // Comment ignoring case. Example: Comment "10k" with symbol "RES" is
                            // shown; "RES" against "res" is not. One such row makes the whole
                            // column visible.
                            if (!string.IsNullOrEmpty(componentHolder.Component.SymbolName) && !string.Equals(componentHolder.Component.Comment, componentHolder.Component.SymbolName, StringComparison.OrdinalIgnoreCase))
                            {
                                gvPreviewComponentList.SetRowCellValue(rowHandle, FindColumn(gvPreviewComponentList.Columns, "Symbol Name", true), componentHolder.Component.SymbolName);
                                needDisplaySymbolName = true;
                            }
                        }

                        foreach (VaultParameter param in componentHolder.Component.Parameters)
                        {
                            // Empty values are skipped. Parameter lookups pass false, so only
                            // untagged columns with the exact caption match.
                            if (param.IsImport && param.IsConfigurable && !string.IsNullOrEmpty(param.Value))
                            {
                                var paramColumn = FindColumn(gvPreviewComponentList.Columns, param.Name, false);
                                if (paramColumn != null)
                                {
                                    gvPreviewComponentList.SetRowCellValue(rowHandle, paramColumn, param.Value);
                                }
                            }
                        }
                    }
                }

                // The column stays hidden unless at least one row needed its symbol name.
                colPreviewComponentSymbolName.Visible = needDisplaySymbolName;

                // Refresh grid
                gcPreviewComponentList.DataSource = null;
                // Clearing and reassigning the data source rebinds the grid to the table that now
                // holds all rows.
                gcPreviewComponentList.DataSource = componentDataSet;
                gcPreviewComponentList.DataMember = "ComponentsTable";
            }
            finally
            {
                // EndUpdate sits in finally so the grid redraws and the loading flag is reset even
                // on an exception.
                gvPreviewComponentList.EndUpdate();
                isLoadingComponentList = false;
            }

            // Set column visibility
            LoadPreviewComponentListColumnVisibility(e.Node);

            // Select first component
            if (gvPreviewComponentList.DataRowCount > 0)
            {
                // The header shows the row count, e.g. "Components (12)".
                lblPreviewDetailsHeader.Text = string.Format("Components ({0})", gvPreviewComponentList.DataRowCount);
                // Assigning 0 when row 0 is already focused changes nothing, so in that case the
                // preview data for row 0 is loaded directly.
                if (gvPreviewComponentList.FocusedRowHandle != 0)
                {
                    gvPreviewComponentList.FocusedRowHandle = 0;
                }
                else
                {
                    UpdateSelectedComponentPreviewData(0);
                }
            }
        }

        // Returns Image for column.
        private Image GetComponentStateImage(VaultComponent component)
        {
            // Errors take precedence over warnings, matching the folder state rule. The none image
            // is used for components with neither.
            if (component.Errors.Count() > 0)
            {
                return ilState.Images[ImageIndexStateError];
            }

            if (component.Warnings.Count() > 0)
            {
                return ilState.Images[ImageIndexStateWarning];
            }

            return ilState.Images[ImageIndexStateNone];
        }

        private Image GetContentTypeImage(VaultComponent component)
        {
            // Component libraries get the component image and every other library kind gets the
            // model image.
            var index = component.Library.Kind == TLibraryKind.eComponent ? ImageIndexContentTypeComponent : ImageIndexContentTypeModel;
            // Returns the content-type image, looked up by index in ilContentType.
            return ilContentType.Images[index];
        }

        // Finds column in collection. Parameter columns are made one per exact name, so their
        // captions are matched exactly; system captions ignore case.
        private GridColumn FindColumn(GridColumnCollection columnList, string caption, bool isSystem)
        {
            for (var i = 0; i < columnList.Count(); i++)
            {
                var column = columnList[i];
                if (column.Caption.Equals(caption, isSystem ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                {
                    // System lookups need a non-null Tag and parameter lookups need a null Tag. A
                    // parameter captioned "Comment" is never returned for the system Comment
                    // lookup, and the reverse also holds. The first match in collection order
                    // wins.
                    if ((isSystem && (column.Tag != null)) || (!isSystem && (column.Tag == null)))
                    {
                        return column;
                    }
                }
            }
            return null;
        }

        // Creates grid columns for the given parameter name list. A parameter column is named by its
        // position, so a parameter named like a system column, e.g. Description, gets its own column.
        private void CreateParameterColumns(List<string> parameterNameList, GridColumnCollection columnList, DataTable dataTable)
        {
            foreach (var paramName in parameterNameList)
            {
                DataColumn column = new DataColumn();
                column.DataType = typeof(string);
                // The name comes from the current column count. With the eight system columns, the
                // first parameter is "Parameter8" and the next "Parameter9"; in a models-only
                // folder with seven, it starts at "Parameter7".
                column.ColumnName = "Parameter" + dataTable.Columns.Count;
                column.AutoIncrement = false;
                column.Caption = paramName;
                column.ReadOnly = false;
                column.Unique = false;
                dataTable.Columns.Add(column);

                // The grid column is left untagged; that is how FindColumn and the reset loop tell
                // parameter columns from system columns. It is read-only, not focusable and cannot
                // be moved.
                var gridColumn = columnList.Add();
                gridColumn.Caption = paramName;
                gridColumn.FieldName = column.ColumnName;
                gridColumn.Width = 100;
                gridColumn.OptionsColumn.AllowEdit = false;
                gridColumn.OptionsColumn.AllowFocus = false;
                gridColumn.OptionsColumn.AllowMove = false;
                gridColumn.Visible = true;
            }
        }

        /// <summary>
        /// Does nothing unless the model grid is bound to a List&lt;ComponentModelInfo&gt;. The
        /// first entry whose Id equals requestId (ordinal) gets the vault item and folder. The row
        /// is refreshed only when the model list is not being loaded.
        /// </summary>
        public void LibraryModelVaultDataLoadedHandler(string requestId, string itemHrid, string folderPath)
        {
            if ((gcComponentModels.DataSource == null) || !(gcComponentModels.DataSource is List<ComponentModelInfo>))
            {
                return;
            }

            // Fix hyperlink
            var modelInfoList = gcComponentModels.DataSource as List<ComponentModelInfo>;
            for (var i = 0; i < modelInfoList.Count(); i++)
            {
                var modelInfo = modelInfoList[i];
                if (string.Equals(modelInfo.Id, requestId))
                {
                    modelInfo.VaultItem = itemHrid;
                    modelInfo.VaultFolder = folderPath;
                    if (isLoadingComponentModelList)
                    {
                        break;
                    }
                    // Converts the list index to the grid's row handle before refreshing that
                    // single row.
                    var rowHandle = gvComponentModels.GetRowHandle(i);
                    gvComponentModels.RefreshRow(rowHandle);
                    break;
                }
            }
        }

        // Cancels all running asynchronous initializations for ComponentModel items of displayed list
        // which load items in vault.
        private void CancelAsyncLoadModelVaultDataList()
        {
            // An empty list needs no work.
            if (!asyncLoadModelVaultDataList.Any())
            {
                return;
            }
            foreach (var model in asyncLoadModelVaultDataList)
            {
                // A failing cancel is ignored, so each model still gets its cancel call and the
                // list is cleared afterwards in every case.
                try
                {
                    model.CancelLoadDataFromVault();
                }
                catch
                {
                    // Ignore
                }
            }
            asyncLoadModelVaultDataList.Clear();
        }
	} // class MigrationControl
} // namespace LibraryMigrator.Views
