/*
 * Loads the settings of the selected migration binding into the configure-migration editors and
 * grids, and writes user edits back into those settings. Each Set method runs with
 * isConfigureMigrationSettingsLoading raised, so the change handlers ignore values the code
 * assigns itself. An edit first goes to the selected settings. When the all-libraries row is
 * selected, the edit is then copied to every library from
 * GetLibraryListToMigrateWithDefaultSettings; otherwise the selected library's settings are marked
 * custom. Changes to component type or folder path rebuild a folder tree preview with per-folder
 * component counts, and PrepareComponentsToMigrate runs the component analysis behind a disabled
 * main form and a status panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using DXP;
using DevExpress.XtraEditors.Controls;
using System.IO;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraEditors;
using LibraryMigrator.Classes;

namespace LibraryMigrator.Views
{
    public partial class MigrationControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region ConfigureMigration

        /// <summary>
        /// Clears every editor and unbinds every grid so nothing from the previously selected
        /// binding stays on screen; the tree preview is cleared last, outside the guarded block.
        /// </summary>
        private void ResetConfigureMigrationControlsState()
        {
            // Raised before the texts are emptied so the TextChanged and SelectedValueChanged
            // handlers return early instead of writing blank values into the selected settings;
            // the finally block lowers it even if a rebind throws, otherwise later user edits
            // would be ignored.
            isConfigureMigrationSettingsLoading = true;
            try
            {
                cbComponentType.Text = string.Empty;
                cbFolderPath.Text = string.Empty;
                cbComponentTemplate.Text = string.Empty;
                gcParameterMapping.DataSource = null;
                gcManufacturerInformation.DataSource = null;
                gcNamingTemplates.DataSource = null;
                gcMigrateLibraries.DataSource = null;
            }
            finally
            {
                isConfigureMigrationSettingsLoading = false;
            }
            tlFolderStructurePreview.ClearNodes();
        }

        /// <summary>
        /// Does nothing when no settings are selected, so the controls keep whatever they showed
        /// before; otherwise it sets panel visibility first and then fills each section from the
        /// same settings object.
        /// </summary>
        private void SetConfigureMigrationControlsState()
        {
            LibrarySettings settings = GetSelectedLibrarySettingsForConfiguration();
            if (settings == null)
                return;

            // Every section below assigns editor text or grid data, which would otherwise fire the
            // change handlers and mark the settings custom or copy values to other libraries.
            isConfigureMigrationSettingsLoading = true;
            try
            {
                SetConfigureMigrationControlsVisibility(settings);
                SetConfigureMigrationControlsStateComponentType(settings);
                SetConfigureMigrationControlsStateFolderPath(settings);
                SetConfigureMigrationControlsStateComponentsTemplate(settings);
                SetConfigureMigrationControlsStateParametersMapping(settings);
                SetConfigureMigrationControlsStateManufacturerInformation(settings);
                SetConfigureMigrationControlsStateNamingTemplates(settings);
            }
            finally
            {
                isConfigureMigrationSettingsLoading = false;
            }
        }

        private void SetConfigureMigrationControlsVisibility(LibrarySettings settings)
        {
            // Model-kind libraries get a different set of visible panels; every other LibraryKind
            // is treated as non-model.
            bool isModelType = (settings.LibraryKind == TLibraryKind.eModel);
            SetConfigureMigrationPanelsVisibility(isModelType);
        }

        /// <summary>
        /// Returns true on the first library that reports a stale folder structure, and false when
        /// none do or the migrate list is empty.
        /// </summary>
        private bool IsNeededRefreshFolderStructure()
        {
            foreach(var library in GetLibraryListToMigrate())
            {
                if (library.IsNeededRefreshFolderStructure())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the whole preview tree, not just stale libraries, but only when at least one
        /// library needs a refresh; otherwise the current tree is left as it is.
        /// </summary>
        private void UpdateFolderStructurePreview()
        {
            if (!IsNeededRefreshFolderStructure())
                return;

            // BeginUpdate holds off redrawing while nodes are cleared and re-added; the finally
            // block always calls EndUpdate, so the tree cannot stay frozen after an exception.
            tlFolderStructurePreview.BeginUpdate();
            try
            {
                tlFolderStructurePreview.ClearNodes();

                List<FolderInfo> fullFolderStructure = new List<FolderInfo>();
                foreach (var library in GetLibraryListToMigrate())
                {
                    // Libraries that are not stale keep their cached FolderStructure; each stale
                    // one rebuilds it here before its folders are collected.
                    library.RefreshFolderStructureIfNeeded();
                    fullFolderStructure.AddRange(library.FolderStructure);
                }

                // Folders from different libraries that share a path are merged into the same
                // nodes, so their component counts add up.
                foreach (var folderInfo in fullFolderStructure)
                    AddFolderStructurePreviewNode(folderInfo.Path, folderInfo.ComponentCount);
                tlFolderStructurePreview.ExpandAll();
            }
            finally
            {
                tlFolderStructurePreview.EndUpdate();
            }
        }

        /// <summary>
        /// Walks the path one backslash-separated part at a time from the root, reusing a child
        /// with the same name (case-insensitive) or appending a new one with count 0, and adds
        /// componentCount only to the node for the last part. Example: "Parts\Caps" with 3, then
        /// "parts\Caps\Smd" with 2, gives Parts (0) &gt; Caps (3) &gt; Smd (2).
        /// </summary>
        private void AddFolderStructurePreviewNode(string path, int componentCount)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode parentNode = null;
            DevExpress.XtraTreeList.Nodes.TreeListNode node = null;
            string[] pathParts = path.Split(new char[] { '\\' });
            for (int i = 0; i < pathParts.Count(); i++)
            {
                string part = pathParts[i];

                // Empty parts come from leading, trailing or doubled backslashes; skipping them
                // leaves parentNode unchanged, so "A\\B" puts B directly under A.
                if (string.IsNullOrEmpty(part))
                    continue;

                node = FindFolderStructurePreviewNode(parentNode, part);
                if (node == null)
                {
                    // A null parentNode appends at the root level; the node carries no data
                    // object, and its values live only in the two columns.
                    node = tlFolderStructurePreview.AppendNode(null, parentNode);
                    node.ImageIndex = ImageIndexComponentLibrary;
                    node.SetValue(colFolderStructurePreviewFolderName, part);
                    // Intermediate folders start at 0, so the cell drawing shows no count suffix
                    // for them.
                    node.SetValue(colFolderStructurePreviewComponentCount, 0);
                }

                parentNode = node;

                // Only the final part of the path gets the folder's own component count; the
                // parent nodes are not summed.
                if (i == (pathParts.Count() - 1))
                {
                    int nodeComponentCount = (int)node.GetValue(colFolderStructurePreviewComponentCount);
                    nodeComponentCount += componentCount;
                    node.SetValue(colFolderStructurePreviewComponentCount, nodeComponentCount);
                }
            }
        }

        /// <summary>
        /// Searches only the direct children of parentNode (or the root nodes when it is null) and
        /// returns the first whose name matches ignoring case, or null when none does.
        /// </summary>
        DevExpress.XtraTreeList.Nodes.TreeListNode FindFolderStructurePreviewNode(DevExpress.XtraTreeList.Nodes.TreeListNode parentNode, string folderName)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNodes nodes = (parentNode == null) ? tlFolderStructurePreview.Nodes : parentNode.Nodes;
            for (int i = 0; i < nodes.Count(); i++)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode node = nodes[i];
                if (((string)node.GetValue(colFolderStructurePreviewFolderName)).Equals(folderName, StringComparison.OrdinalIgnoreCase))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Changes only what is drawn: any cell whose raw text fails IsAvailableFolderPath is
        /// painted red, and name cells with a positive count show a suffix, such as "Caps (3)",
        /// while the stored folder name stays unchanged.
        /// </summary>
        private void TlFolderStructurePreview_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            // The check runs on the text before any count suffix is added, so the suffix never
            // affects the validity test.
            if (!Helper.IsAvailableFolderPath(e.CellText, false))
                e.Appearance.ForeColor = Color.Red;

            if (e.Column == colFolderStructurePreviewFolderName)
            {
                int count = (int)e.Node.GetValue(colFolderStructurePreviewComponentCount);
                if (count > 0)
                {
                    string folderName = (string)e.Node.GetValue(colFolderStructurePreviewFolderName);
                    e.CellText = string.Format("{0} ({1})", folderName, count);
                }
            }
        }

        /// <summary>
        /// Shows the stored component type, then reloads the type parameter list for the selected
        /// library, or with null when the all-libraries row is selected; it skips the reload if a
        /// single-library binding has no library.
        /// </summary>
        private void SetConfigureMigrationControlsStateComponentType(LibrarySettings settings)
        {
            cbComponentType.Text = settings.ComponentType;

            Library library = null;
            if (!IsAllLibrariesSettingsSelected())
            {
                library = GetSelectedLibraryForConfiguration();
                if (library == null)
                    return;
            }

            LoadComponentTypeParamList(library);
        }

        /// <summary>
        /// Same pattern as the component type section: store the text first, then reload the folder
        /// path choices for the selected library, or with null for all libraries.
        /// </summary>
        private void SetConfigureMigrationControlsStateFolderPath(LibrarySettings settings)
        {
            cbFolderPath.Text = settings.FolderPath;

            Library library = null;
            if (!IsAllLibrariesSettingsSelected())
            {
                library = GetSelectedLibraryForConfiguration();
                if (library == null)
                    return;
            }

            LoadComponentFolderPath(library);
        }


        /// <summary>
        /// Turns the stored usage into combo text; the same-as form is the prefix followed by the
        /// library name, which SetLibraryComponentTemplateSettings later strips back off. A usage
        /// outside these three cases leaves the text as it was.
        /// </summary>
        private void SetConfigureMigrationControlsStateComponentsTemplate(LibrarySettings settings)
        {
            switch (settings.ComponentTemplateSettings.Usage)
            {
                case ComponentTemplateUsage.ctuDoNotCreate:
                    cbComponentTemplate.Text = CComponentTemplateUsageDoNotCreate;
                    break;
                case ComponentTemplateUsage.ctuCreateNew:
                    cbComponentTemplate.Text = CComponentTemplateUsageCreateNew;
                    break;
                case ComponentTemplateUsage.ctuSameAsLibrary:
                    cbComponentTemplate.Text = CComponentTemplateUsageSameAs + settings.ComponentTemplateSettings.LibraryName;
                    break;
            }

            Library library = null;
            if (!IsAllLibrariesSettingsSelected())
            {
                library = GetSelectedLibraryForConfiguration();
                if (library == null)
                    return;
            }

            LoadComponentTemplateUsage(library);
        }

        /// <summary>
        /// Always offers the two fixed choices. Same-as entries are added only when a single
        /// library is selected, one for each bound component-kind library other than exceptLibrary,
        /// so a library cannot take itself as its template source. In all-libraries mode only the
        /// fixed choices appear.
        /// </summary>
        private void LoadComponentTemplateUsage(Library exceptLibrary)
        {
            cbComponentTemplate.Properties.Items.Clear();
            cbComponentTemplate.Properties.Items.Add(CComponentTemplateUsageDoNotCreate);
            cbComponentTemplate.Properties.Items.Add(CComponentTemplateUsageCreateNew);

            if (!IsAllLibrariesSettingsSelected())
            {
                foreach (MigrateLibraryBinding binding in migrateLibraryBindingList)
                {
                    if ((binding.Library != null) && (binding.Library.Kind == TLibraryKind.eComponent) && (binding.Library != exceptLibrary))
                        cbComponentTemplate.Properties.Items.Add(CComponentTemplateUsageSameAs + binding.Library.Name);
                }
            }
        }

        /// <summary>
        /// Clearing DataSource before assigning makes the grid drop its old binding even when the
        /// same list instance is bound again.
        /// </summary>
        private void SetConfigureMigrationControlsStateParametersMapping(LibrarySettings settings)
        {
            gcParameterMapping.DataSource = null;
            gcParameterMapping.DataSource = settings.ParameterMappingList;
        }

        /// <summary>
        /// Opens the vault component type picker only after a successful vault login check; setting
        /// the text fires CbComponentType_TextChanged, which stores the value.
        /// </summary>
        private void CbComponentType_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                if (!CheckLoginToVault())
                    return;

                string selectedComponentType;
                if (Helper.SelectComponentTypeFromVault(Helper.GetCurrentVault(), out selectedComponentType))
                {
                    cbComponentType.Text = selectedComponentType;
                }
            }
        }

        /// <summary>
        /// Cancelling keeps the previous text whenever the new value fails CheckComponentTypeName,
        /// so invalid names never reach the settings.
        /// </summary>
        private void CbComponentType_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (!Helper.CheckComponentTypeName((string)e.NewValue))
                e.Cancel = true;
        }

        /// <summary>
        /// Keeps a parameter name only if it is non-empty, is not a component link parameter, does
        /// not equal any entry of the forbidden name list and does not contain any entry of the
        /// mask list. Both checks are ordinal on the upper-cased name, so with a mask entry such as
        /// "PART" the name "Supplier Part" is dropped. The input order is kept.
        /// </summary>
        private List<string> FilterManufacturerParamNameList(List<string> list)
        {
            List<string> resultList = new List<string>();
            foreach (string paramName in list)
            {
                if (string.IsNullOrEmpty(paramName) || Helper.IsComponentLinkParameter(paramName))
                    continue;

                //Filter parameter by name
                string paramNameUpCase = paramName.ToUpper();
                bool skip = false;
                foreach (string sample in forbiddenManufacturerParameterNameList)
                {
                    if (string.Equals(paramNameUpCase,sample))
                    {
                        skip = true;
                        break;
                    }
                }

                if (!skip)
                {
                    foreach (string sample in forbiddenManufacturerParameterNameMaskList)
                    {
                        if (paramNameUpCase.IndexOf(sample) != -1)
                        {
                            skip = true;
                            break;
                        }
                    }
                }

                if (!skip)
                    resultList.Add(paramName);
            }
            return resultList;
        }

        /// <summary>
        /// The supply chain dropdown lists the selected library's parameters, or the parameters
        /// common to all libraries when library is null, after the manufacturer filter.
        /// </summary>
        private void LoadLibraryManufacturerInformationSettings(Library library)
        {
            ricbSupplyChainFieldList.Items.Clear();

            List<string> paramNameList = (library != null) ?  library.GetParamNameList() : GetLibrariesCommonParameters();
            paramNameList = FilterManufacturerParamNameList(paramNameList);

            ricbSupplyChainFieldList.Items.AddRange(paramNameList);
        }

        /// <summary>
        /// The field map grid is bound before the dropdown is filled, and the dropdown is not
        /// reloaded when a single-library binding has no library.
        /// </summary>
        private void SetConfigureMigrationControlsStateManufacturerInformation(LibrarySettings settings)
        {
            gcManufacturerInformation.DataSource = null;
            gcManufacturerInformation.DataSource = settings.PartChoiceFieldMapList;

            Library library = null;
            if (!IsAllLibrariesSettingsSelected())
            {
                library = GetSelectedLibraryForConfiguration();
                if (library == null)
                    return;
            }

            LoadLibraryManufacturerInformationSettings(library);
        }


        private void SetConfigureMigrationControlsStateNamingTemplates(LibrarySettings settings)
        {
            gcNamingTemplates.DataSource = null;
            gcNamingTemplates.DataSource = settings.EntityNamingTemplateList;
        }

        /// <summary>
        /// Marks the selected library's settings custom after an edit; it does nothing for the
        /// all-libraries row or when there is no binding or settings, and refreshes the library
        /// grid only when the kind actually changes.
        /// </summary>
        private void SetSelectedSettingsKindCustom()
        {
            MigrateLibraryBinding binding = GetSelectedLibraryBindingForConfiguration();
            if ((binding == null) || binding.IsAllLibraries || (binding.Settings == null))
                return;

            if (binding.Settings.Kind != SettingsKind.skCustom)
            {
                binding.Settings.Kind = SettingsKind.skCustom;
                gcMigrateLibraries.RefreshDataSource();
            }
        }

        /// <summary>
        /// Returns false when no binding is selected, so the handlers then treat an edit as a
        /// single-library edit.
        /// </summary>
        private bool IsAllLibrariesSettingsSelected()
        {
            MigrateLibraryBinding binding = GetSelectedLibraryBindingForConfiguration();
            return binding != null && binding.IsAllLibraries;
        }

        /// <summary>
        /// Parses combo text back into settings: exact matches of the two fixed texts clear
        /// LibraryName. Any other text, including an empty one, becomes a same-as usage whose
        /// library name is the text with every occurrence of the same-as prefix removed.
        /// </summary>
        private void SetLibraryComponentTemplateSettings(string componentTemplateUsage, LibrarySettings settings)
        {
            if (componentTemplateUsage.Equals(CComponentTemplateUsageDoNotCreate))
            {
                settings.ComponentTemplateSettings.Usage = ComponentTemplateUsage.ctuDoNotCreate;
                settings.ComponentTemplateSettings.LibraryName = string.Empty;
                return;
            }

            if (componentTemplateUsage.Equals(CComponentTemplateUsageCreateNew))
            {
                settings.ComponentTemplateSettings.Usage = ComponentTemplateUsage.ctuCreateNew;
                settings.ComponentTemplateSettings.LibraryName = string.Empty;
                return;
            }

            settings.ComponentTemplateSettings.Usage = ComponentTemplateUsage.ctuSameAsLibrary;
            settings.ComponentTemplateSettings.LibraryName = componentTemplateUsage.Replace(CComponentTemplateUsageSameAs, string.Empty);
        }

        /// <summary>
        /// The selected settings get the new choice first; in all-libraries mode each
        /// default-settings library gets the same text, otherwise the selected library is marked
        /// custom.
        /// </summary>
        private void CbComponentTemplate_SelectedValueChanged(object sender, EventArgs e)
        {
            if (isConfigureMigrationSettingsLoading)
                return;

            LibrarySettings currentSettings = GetSelectedLibrarySettingsForConfiguration();
            if (currentSettings != null)
            {
                SetLibraryComponentTemplateSettings(cbComponentTemplate.Text, currentSettings);
            }

            if (IsAllLibrariesSettingsSelected())
            {
                foreach (Library library in GetLibraryListToMigrateWithDefaultSettings())
                {
                    SetLibraryComponentTemplateSettings(cbComponentTemplate.Text, library.Settings);
                }
            }
            else
            {
                SetSelectedSettingsKindCustom();
            }
        }

        /// <summary>
        /// Matches by EntityType and copies only the Template text; a library without an entry of
        /// that type gets nothing added.
        /// </summary>
        private void SetLibraryNamingTemplateSettings(EntityNamingTemplate entityNamingTemplate, LibrarySettings settings)
        {
            EntityNamingTemplate foundItem = settings.EntityNamingTemplateList.FirstOrDefault(i => i.EntityType == entityNamingTemplate.EntityType);
            if (foundItem != null)
            {
                foundItem.Template = entityNamingTemplate.Template;
            }
        }

        /// <summary>
        /// Only the focused row's template is copied to the other libraries, because the edited
        /// cell is the focused one.
        /// </summary>
        private void GvNamingTemplates_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (isConfigureMigrationSettingsLoading)
                return;

            LibrarySettings currentSettings = GetSelectedLibrarySettingsForConfiguration();
            if (currentSettings == null)
                return;

            if (IsAllLibrariesSettingsSelected())
            {
                // GetFocusedDataSourceRowIndex is an index into the bound list rather than the
                // visual row, so grid sorting does not change which template is copied.
                EntityNamingTemplate focusedItem = currentSettings.EntityNamingTemplateList[gvNamingTemplates.GetFocusedDataSourceRowIndex()];
                foreach (Library library in GetLibraryListToMigrateWithDefaultSettings())
                {
                    SetLibraryNamingTemplateSettings(focusedItem, library.Settings);
                }
            }
            else
            {
                SetSelectedSettingsKindCustom();
            }
        }

        /// <summary>
        /// The new map gets a fresh GUID, and each default-settings library gets its own new map
        /// with the same Id, so a later removal in all-libraries mode can find those copies by Id.
        /// </summary>
        private void BtnAddManufacturerInfo_Click(object sender, EventArgs e)
        {
            LibrarySettings currentSettings = GetSelectedLibrarySettingsForConfiguration();
            if (currentSettings == null)
                return;

            string newGuid = Guid.NewGuid().ToString();
            currentSettings.PartChoiceFieldMapList.Add(new PartChoiceFieldMap() { Id = newGuid });
            gcManufacturerInformation.RefreshDataSource();

            if (IsAllLibrariesSettingsSelected())
            {
                foreach (Library library in GetLibraryListToMigrateWithDefaultSettings())
                {
                    library.Settings.PartChoiceFieldMapList.Add(new PartChoiceFieldMap() { Id = newGuid });
                }
            }
            else
            {
                SetSelectedSettingsKindCustom();
            }
        }

        private void BtnRemoveManufacturerInfo_Click(object sender, EventArgs e)
        {
            LibrarySettings currentSettings = GetSelectedLibrarySettingsForConfiguration();
            if (currentSettings == null)
                return;

            // Returns when no row is focused or the index falls outside the list; entries flagged
            // as supplier data are never removed.
            int focusedRowIndex = gvManufacturerInformation.GetFocusedDataSourceRowIndex();
            if ((focusedRowIndex < 0) || (focusedRowIndex > (currentSettings.PartChoiceFieldMapList.Count - 1)))
                return;

            PartChoiceFieldMap removingPartChoiceFieldMap = currentSettings.PartChoiceFieldMapList[focusedRowIndex];
            if (removingPartChoiceFieldMap.IsSupplierData)
                return;

            currentSettings.PartChoiceFieldMapList.Remove(removingPartChoiceFieldMap);
            gcManufacturerInformation.RefreshDataSource();

            // For each default-settings library, the matching map is found by Id ignoring case. If
            // the Id is empty or not found, both field names are matched instead, and only the
            // first match is removed.
            if (IsAllLibrariesSettingsSelected())
            {
                foreach (Library library in GetLibraryListToMigrateWithDefaultSettings())
                {
                    PartChoiceFieldMap removingItem = null;
                    if (!string.IsNullOrEmpty(removingPartChoiceFieldMap.Id))
                        removingItem = library.Settings.PartChoiceFieldMapList.FirstOrDefault(i => string.Equals(i.Id, removingPartChoiceFieldMap.Id, StringComparison.OrdinalIgnoreCase));
                    if (removingItem == null)
                    {
                        removingItem = library.Settings.PartChoiceFieldMapList.FirstOrDefault(i => string.Equals(i.ManufacturerOrSupplierNameFieldName, removingPartChoiceFieldMap.ManufacturerOrSupplierNameFieldName, StringComparison.OrdinalIgnoreCase) &&
                                                                                                   string.Equals(i.ManufacturerOrSupplierPartNumberFieldName, removingPartChoiceFieldMap.ManufacturerOrSupplierPartNumberFieldName, StringComparison.OrdinalIgnoreCase));
                    }
                    if (removingItem != null)
                    {
                        library.Settings.PartChoiceFieldMapList.Remove(removingItem);
                    }
                }
            }
            else
            {
                SetSelectedSettingsKindCustom();
            }
        }

        /// <summary>
        /// Stores the text in the selected settings, copies it to default-settings libraries or
        /// marks the selection custom, then rebuilds the preview if any library reports its folder
        /// structure stale.
        /// </summary>
        private void CbComponentType_TextChanged(object sender, EventArgs e)
        {
            if (isConfigureMigrationSettingsLoading)
                return;

            LibrarySettings currentSettings = GetSelectedLibrarySettingsForConfiguration();
            if (currentSettings != null)
            {
                currentSettings.ComponentType = cbComponentType.Text;
            }

            if (IsAllLibrariesSettingsSelected())
            {
                foreach (Library library in GetLibraryListToMigrateWithDefaultSettings())
                {
                    library.Settings.ComponentType = cbComponentType.Text;
                }
            }
            else
            {
                SetSelectedSettingsKindCustom();
            }

            UpdateFolderStructurePreview();

        }

        /// <summary>
        /// The normalized path is what gets stored and copied; the editor text itself stays as
        /// typed.
        /// </summary>
        private void CbFolderPath_TextChanged(object sender, EventArgs e)
        {
            if (isConfigureMigrationSettingsLoading)
                return;

            string folderPath = NormalizeFolderPath(cbFolderPath.Text);

            LibrarySettings selectedSettings = GetSelectedLibrarySettingsForConfiguration();
            if (selectedSettings != null)
            {
                selectedSettings.FolderPath = folderPath;
            }

            if (IsAllLibrariesSettingsSelected())
            {
                foreach (Library library in GetLibraryListToMigrateWithDefaultSettings())
                {
                    library.Settings.FolderPath = folderPath;
                }
            }
            else
            {
                SetSelectedSettingsKindCustom();
            }

            UpdateFolderStructurePreview();
        }

        /// <summary>
        /// Cancels any edit that fails CheckFolderPath, so the editor keeps its previous value.
        /// </summary>
        private void CbFolderPath_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (!Helper.CheckFolderPath((string)e.NewValue, true))
                e.Cancel = true;
        }

        /// <summary>
        /// Splits on backslashes, trims each part, drops the parts that are empty or whitespace
        /// only and joins the rest with single backslashes, without a leading or trailing
        /// separator. Example: "  \ Parts \\ Caps \ " gives "Parts\Caps".
        /// </summary>
        private string NormalizeFolderPath(string value)
        {
            string resultPath = string.Empty;

            string[] pathParts = value.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < pathParts.Count(); i++)
            {
                string pathItem = pathParts[i].Trim();

                // RemoveEmptyEntries keeps whitespace-only parts such as "  ", which are empty
                // only after Trim, so this check is still needed.
                if (pathItem == string.Empty)
                    continue;

                if (!string.IsNullOrEmpty(resultPath))
                    resultPath += @"\";
                resultPath += pathItem;
            }
            return resultPath;
        }

        /// <summary>
        /// After the vault login check, opens the vault folder browser; the path is taken only if
        /// the dialog succeeds and returns a folder, and setting the text stores it through
        /// CbFolderPath_TextChanged.
        /// </summary>
        private void CbFolderPath_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                if (!CheckLoginToVault())
                    return;

                IEDesignData_GUIActions guiActions = IEDesignDataInterfaceHelper.GetGUIActions(GlobalVars.EDesignData);
                IULB_Folder selectedFolder = IEDMS_VaultHelper.CreateFolder(Helper.GetCurrentVault());
                string newPath = string.Empty;
                if (IEDesignData_GUIActionsHelper.BrowseFolders(guiActions, Helper.GetCurrentVault(), string.Empty,string.Empty, null, ref selectedFolder, ref newPath, string.Empty) && (selectedFolder != null))
                {
                    cbFolderPath.Text = newPath;
                }
            }
        }

        /// <summary>
        /// Returns null when there are no selected settings or the focused data-source index lies
        /// outside the mapping list.
        /// </summary>
        private ParameterMapping GetSelectedParameterMapping()
        {
            List<ParameterMapping> list = GetSelectedParameterMappingList();
            if (list == null)
                return null;

            int focusedRowIndex = gvParameterMapping.GetFocusedDataSourceRowIndex();
            if ((focusedRowIndex < 0) || (focusedRowIndex > (list.Count() - 1)))
                return null;

            return list[focusedRowIndex];
        }

        private List<ParameterMapping> GetSelectedParameterMappingList()
        {
            LibrarySettings selectedSettings = GetSelectedLibrarySettingsForConfiguration();
            if (selectedSettings == null)
                return null;
            return selectedSettings.ParameterMappingList;
        }

        /// <summary>
        /// System and custom mappings list the selected library's parameters without link
        /// parameters, or the parameters common to all libraries. "&lt;Auto&gt;" is added only for
        /// the vault parameter ID, compared ignoring case, and "&lt;Skip&gt;" only for custom
        /// mappings, with component type parameters left out. Other mappings can only keep their
        /// original source or be skipped.
        /// </summary>
        private void LoadSourceParameterList(bool isSystem, bool isCustom, string vaultParameter, string originalSourceParameter)
        {
            ricbSourceParameter.Items.Clear();
            if (isSystem || isCustom)
            {
                List<string> paramNameList;

                if (IsAllLibrariesSettingsSelected())
                {
                    paramNameList = GetLibrariesCommonParameters();
                }
                else
                {
                    Library library = GetSelectedLibraryForConfiguration();
                    // Leaves the dropdown empty when a single-library binding has no library.
                    if (library == null)
                        return;
                    paramNameList = library.GetParamNameList().Where(i => !Helper.IsComponentLinkParameter(i)).ToList();
                }

                if (!string.IsNullOrEmpty(vaultParameter) &&vaultParameter.Equals("ID", StringComparison.OrdinalIgnoreCase))
                    ricbSourceParameter.Items.Add("<Auto>");
                if (isCustom)
                    ricbSourceParameter.Items.Add("<Skip>");

                foreach (string parameterName in paramNameList)
                {
                    if (Helper.IsComponentTypeParameter(parameterName))
                        continue;
                    ricbSourceParameter.Items.Add(parameterName);
                }
            }
            else
            {
                ricbSourceParameter.Items.Add("<Skip>");
                ricbSourceParameter.Items.Add(originalSourceParameter);
            }
        }

        /// <summary>
        /// Rebuilds the source dropdown to suit the focused mapping's kind; nothing happens when no
        /// mapping row is focused.
        /// </summary>
        private void UpdateSelectedParameterMapping()
        {
            ParameterMapping selectedParameterMapping = GetSelectedParameterMapping();
            if (selectedParameterMapping == null)
                return;
            LoadSourceParameterList(selectedParameterMapping.IsSystem, selectedParameterMapping.IsCustom, selectedParameterMapping.VaultParameter, selectedParameterMapping.OriginalSourceParameter);
        }

        private void GvParameterMapping_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            UpdateSelectedParameterMapping();
        }

        /// <summary>
        /// Insert with no modifier adds a mapping and Ctrl+Delete without Alt or Shift deletes one;
        /// the state comes from the live ModifierKeys rather than the event arguments.
        /// </summary>
        private void GcParameterMapping_EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Insert && (ModifierKeys & Keys.Control) != Keys.Control && (ModifierKeys & Keys.Alt) != Keys.Alt && (ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                AddParameterMapping();
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Delete && (ModifierKeys & Keys.Control) == Keys.Control && (ModifierKeys & Keys.Alt) != Keys.Alt && (ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                DeleteParameterMapping();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same shortcuts as the cell editor handler, so they also work when no cell editor is
        /// open.
        /// </summary>
        private void GvParameterMapping_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Insert && (ModifierKeys & Keys.Control) != Keys.Control && (ModifierKeys & Keys.Alt) != Keys.Alt && (ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                AddParameterMapping();
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Delete && (ModifierKeys & Keys.Control) == Keys.Control && (ModifierKeys & Keys.Alt) != Keys.Alt && (ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                DeleteParameterMapping();
                e.Handled = true;
            }
        }

        private void LblSave_Click(object sender, EventArgs e)
        {
        }

        private void LblLoad_Click(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Progress callback for ComponentAnalyzer that reports a message at the library's index on
        /// the status panel.
        /// </summary>
        private void PrepareLibraryComponentsHandler(string libraryName, int libraryIndex)
        {
            string message = string.Format("Preparing '{0}' library content for preview",libraryName);
            UpdateStatusPanel(libraryIndex, message);
        }

        /// <summary>
        /// The order matters: the form is disabled, models are loaded, the status panel is sized to
        /// the library count, the analysis runs and the panel is hidden, then the previews update.
        /// The nested finally blocks hide the panel and re-enable the form even when an exception
        /// occurs, and in that case the preview update is skipped.
        /// </summary>
        private void PrepareComponentsToMigrate()
        {
            List<Library> libraryList = GetLibraryListToMigrate();
            DisableMainForm();
            try
            {
                LoadComponentModels(libraryList);

                ShowStatusPanel(string.Empty, true, libraryList.Count);
                try
                {
                    ComponentAnalyzer.PrepareLibraryComponentsToMigrate(Helper.GetCurrentVault(), libraryList, PrepareLibraryComponentsHandler);
                }
                finally
                {
                    HideStatusPanel();
                }

                UpdatePreviewControls();
            }
            finally
            {
                EnableMainForm();
            }
        }

        /// <summary>
        /// Each library loads its component models before the models from model libraries, in list
        /// order.
        /// </summary>
        private void LoadComponentModels(List<Library> libraryList)
        {
            foreach (var item in libraryList)
            {
                item.LoadComponentModels();
                item.LoadModelsFromModelLibraries();
            }
        }

        /// <summary>
        /// Leaves out the all-libraries row and returns the Library of each remaining binding, in
        /// binding order.
        /// </summary>
        private List<Library> GetLibraryListToMigrate()
        {
            return migrateLibraryBindingList.Where(i => !i.IsAllLibraries).Select(i => i.Library).ToList();
        }

        #endregion
    }
}
