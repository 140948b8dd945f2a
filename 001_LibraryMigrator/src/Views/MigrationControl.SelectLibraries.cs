/*
 * Drives the first two steps of a backstage-view migration wizard inside a WinForms user control.
 * Library files the user picks are loaded into selectLibraryBindingList, one row per library and
 * each marked for import, and the Configure Migration button is enabled only while at least one
 * row is marked. Moving forward rebuilds migrateLibraryBindingList from the marked rows. Outside
 * personal mode that list starts with an "<All Libraries>" row whose settings keep only the values
 * every library shares. Before the preview step, folder paths, component type names and parameter
 * mappings are checked, sometimes with a dialog, and any refusal stops navigation. A centered
 * status panel reports progress, and its show, update and hide handlers are assigned to each
 * imported Library's status callbacks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Nodes;
using LibraryMigrator.Classes;
using SCH;
using Application = System.Windows.Forms.Application;
using Image = System.Drawing.Image;

namespace LibraryMigrator.Views
{
    public partial class MigrationControl : XtraUserControl
    {
        private void LoadParameterTypeList()
        {
            // Clearing first keeps repeated loads from adding the same parameter type names twice.
            ricbParameterType.Items.Clear();
            Helper.LoadParameterTypeNameList(ricbParameterType.Items);
        }

        /// <summary>
        /// Sizes the panel to its content and centers it on the control. With a progress bar it is
        /// 70 high and at least 400 wide; without one it is 42 high and 20 wider than the label.
        /// For example, a 120-wide label gives textWidth 140, so the width is 400 with progress and
        /// 140 without.
        /// </summary>
        private void ShowStatusPanel(string text, bool showProgress, int maxProgressPosition)
        {
            lblStatus.Text = text;
            pbcStatus.Position = 0;
            pbcStatus.Properties.Maximum = maxProgressPosition;
            pbcStatus.Visible = showProgress;
            pnlStatus.Height = showProgress ? 70 : 42;
            var textWidth = lblStatus.Width + 20;
            pnlStatus.Width = showProgress ? Math.Max(textWidth + 50, 400) : textWidth;
            pnlStatus.Left = Width / 2 - pnlStatus.Width / 2;
            pnlStatus.Top = Height / 2 - pnlStatus.Height / 2;
            pnlStatus.Visible = true;
            // Pumps pending messages so the panel paints before the caller starts long synchronous
            // work on the UI thread.
            Application.DoEvents();
        }

        private void HideStatusPanel()
        {
            pnlStatus.Visible = false;
        }

        /// <summary>
        /// An empty text leaves the label and width as they are, so callers can advance only the
        /// progress position. A new text resizes the width with the same rule ShowStatusPanel uses.
        /// </summary>
        private void UpdateStatusPanel(int position, string text = "")
        {
            if (!String.IsNullOrEmpty(text))
            {
                lblStatus.Text = text;
                var textWidth = lblStatus.Width + 20;
                pnlStatus.Width = pbcStatus.Visible ? Math.Max(textWidth + 50, 400) : textWidth;
            }
            pbcStatus.Position = position;
            Application.DoEvents();
        }

        private void EnableMainForm()
        {
            // Enabling or disabling bvcMain blocks or restores input to the whole backstage view,
            // tabs included.
            bvcMain.Enabled = true;
        }

        private void DisableMainForm()
        {
            bvcMain.Enabled = false;
        }

        public List<Library> LoadRegisteredLibraryList()
        {
            return LibraryWrapper.GetRegisteredLibraryList();
        }

        private void RaiseClosing()
        {
            // Copying the delegate to a local first means it cannot become null between the check
            // and the call if a subscriber detaches.
            var handler = Closing;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Public wrappers with the signatures assigned to each Library's OnShowStatusPanel,
        /// OnUpdateStatusPanel and OnHideStatusPanel in PrepareConfigureMigrationLibraryList.
        /// </summary>
        public void ShowStatusPanelLibraryHandler(string text, bool showProgress, int maxProgressPosition)
        {
            ShowStatusPanel(text, showProgress, maxProgressPosition);
        }

        public void UpdateStatusPanelLibraryHandler(int position, string text)
        {
            UpdateStatusPanel(position, text);
        }

        public void HideStatusPanelLibraryHandler()
        {
            HideStatusPanel();
        }

        /// <summary>
        /// Returns null when no supplier manager is available; otherwise it returns whatever the
        /// lookup by a fixed source name yields.
        /// </summary>
        private ISupplier GetMigratePCLSupplier()
        {
            //Get the Supplier Manager.
            var supMgr = EDP.Utils.GetSupplierManager();
            
            // Explicit reference to the target Supplier.
            return supMgr != null ? supMgr.GetSourceByName("Ciiva") : null;
        }

        /// <summary>
        /// The tab being left is disabled and the new one enabled, so the user cannot jump between
        /// wizard steps by clicking tabs and must use the step buttons.
        /// </summary>
        private void SetSelectedTabItem(BackstageViewTabItem item)
        {
            bvcMain.SelectedTab.Enabled = false;
            bvcMain.SelectedTab = item;
            bvcMain.SelectedTab.Enabled = true;
        }

        /// <summary>
        /// True as soon as any row is marked for import; false for an empty list.
        /// </summary>
        private bool IsNeedLibraryImport()
        {
            foreach (var binding in selectLibraryBindingList)
            {
                if (binding.IsImport)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when no marked row is a model library, which includes the case where nothing is
        /// marked.
        /// </summary>
        private bool IsComponentLibrariesSelectedOnly()
        {
            foreach (var binding in selectLibraryBindingList)
            {
                if (binding.IsImport && (binding.Library.Kind == TLibraryKind.eModel))
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsComponentLibrariesPreparedToMigrateOnly()
        {
            // The aggregate row has a null Library and is ignored. An empty list also yields true.
            return migrateLibraryBindingList.FirstOrDefault(i => i.Library != null && i.Library.Kind == TLibraryKind.eModel) == null;
        }

        /// <summary>
        /// Rebuilds the migrate grid from scratch on every entry to the step. The aggregate row,
        /// when present, sits at index 0 and is followed by one row per marked library.
        /// FillAllLibrariesNodeSettings must run after the per-library rows are added, because it
        /// reads their settings.
        /// </summary>
        private void PrepareConfigureMigrationLibraryList()
        {
            migrateLibraryBindingList.Clear();
            if (!isPersonalLibraryMigration)
            {
                // The aggregate row is a component library only when no marked library is a model
                // library; a single model library makes it eModel.
                var libraryKind = IsComponentLibrariesSelectedOnly() ? TLibraryKind.eComponent : TLibraryKind.eModel;
                var setting = new LibrarySettings(String.Empty, String.Empty, TLibraryType.ltIntegrated, libraryKind);
                var binding = new MigrateLibraryBinding{Library = null, Settings = setting, IsAllLibraries = true, LibraryName = "<All Libraries>"};
                migrateLibraryBindingList.Add(binding);
            }
            foreach (var i in selectLibraryBindingList)
            {
                if (i.IsImport)
                {
                    i.Library.LoadComponentDataList();
                    i.Library.ResetIsNeededRefreshFolderStructure();
                    // A result of -1 means the library has no entry in vaultSettingsStorage, and
                    // its naming templates are left untouched.
                    var index = vaultSettingsStorage.GetLibraryIndex(i.Library.Name);
                    if (index != -1)
                    {
                        i.Library.Settings.RecreateEntityNamingTemplateList(index);
                    }

                    // A backup is made only when none exists, so entering this step again keeps
                    // the first snapshot instead of overwriting it with edited settings.
                    if (!i.Library.Settings.IsBackupCreated())
                    {
                        i.Library.Settings.CreateBackup();
                    }
                    i.Library.OnShowStatusPanel = ShowStatusPanelLibraryHandler;
                    i.Library.OnUpdateStatusPanel = UpdateStatusPanelLibraryHandler;
                    i.Library.OnHideStatusPanel = HideStatusPanelLibraryHandler;
                    // The per-library row shares the Library's own Settings object, so edits in
                    // the grid change that library's settings directly.
                    var binding = new MigrateLibraryBinding { Library = i.Library, Settings = i.Library.Settings, IsAllLibraries = false, LibraryName = i.LibraryName };
                    migrateLibraryBindingList.Add(binding);
                }
            }
            if (!isPersonalLibraryMigration)
            {
                FillAllLibrariesNodeSettings();
            }
            // Setting DataSource to null first forces the grid to rebind, because the same list
            // instance is assigned again.
            gcMigrateLibraries.DataSource = null;
            gcMigrateLibraries.DataSource = migrateLibraryBindingList;
            UpdateFolderStructurePreview();
        }

        /// <summary>
        /// Merges the migrating libraries' settings into the aggregate row. A value survives only
        /// when all libraries agree, compared without regard to case; a conflict empties it. For
        /// example, ComponentType values "Resistor" and "resistor" give "Resistor", while
        /// "Resistor" and "Capacitor" give an empty string. Returns at once when there is no
        /// aggregate row.
        /// </summary>
        private void FillAllLibrariesNodeSettings()
        {
            var allLibrariesSettings = GetAllLibrariesSettings();
            if (allLibrariesSettings == null)
            {
                return;
            }
            // Reset runs before the merge so the row reflects the current libraries each time the
            // step is entered.
            allLibrariesSettings.Reset();

            var libraryList = GetLibraryListToMigrate();

            // Update component type parameters
            var componentTypeName = string.Empty;
            foreach (var library in libraryList)
            {
                // An empty value only counts as "not set yet" while nothing has been picked. So
                // "", "X", "X" gives "X", but "X", "", "X" gives an empty string, because the
                // empty second value conflicts with "X".
                if (String.IsNullOrEmpty(componentTypeName))
                {
                    componentTypeName = library.Settings.ComponentType;
                }
                else if (!componentTypeName.Equals(library.Settings.ComponentType, StringComparison.OrdinalIgnoreCase))
                {
                    componentTypeName = String.Empty;
                    break;
                }
            }
            allLibrariesSettings.ComponentType = componentTypeName;

            // Update folder path
            var folderPathName = string.Empty;
            foreach (var library in libraryList)
            {
                if (String.IsNullOrEmpty(folderPathName))
                {
                    folderPathName = library.Settings.FolderPath;
                }
                else if (!folderPathName.Equals(library.Settings.FolderPath, StringComparison.OrdinalIgnoreCase))
                {
                    folderPathName = String.Empty;
                    break;
                }
            }
            allLibrariesSettings.FolderPath = folderPathName;

            // Update component template setting
            ComponentTemplateSettings componentTemplateSettings = null;
            // Template settings are compared as a whole with IsEqual. On agreement only Usage and
            // LibraryName are copied; on conflict the aggregate keeps what Reset left.
            foreach (var library in libraryList)
            {
                if (componentTemplateSettings == null)
                {
                    componentTemplateSettings = library.Settings.ComponentTemplateSettings;
                }
                else if (!componentTemplateSettings.IsEqual(library.Settings.ComponentTemplateSettings))
                {
                    componentTemplateSettings = null;
                    break;
                }
            }
            if (componentTemplateSettings != null)
            {
                allLibrariesSettings.ComponentTemplateSettings.Usage = componentTemplateSettings.Usage;
                allLibrariesSettings.ComponentTemplateSettings.LibraryName = componentTemplateSettings.LibraryName;
            }

            // Update parameter mapping list
            if (libraryList.Any())
            {
                // Builds the intersection of parameter mappings by Key. It starts from clones of
                // the first library's mappings so the library's own objects are not altered, then
                // drops every key that another library lacks. For example, keys A, B, C and A, C
                // give A, C. The inner loop runs backwards so Remove does not shift entries not
                // yet visited.
                var parameterMappingList = new List<ParameterMapping>();
                foreach (var item in libraryList[0].Settings.ParameterMappingList)
                {
                    var parameterMapping = item.Clone() as ParameterMapping;
                    parameterMapping.CreateBackup();
                    parameterMappingList.Add(parameterMapping);
                }
                for (var i = 1; i < libraryList.Count(); i++)
                {
                    for (var j = parameterMappingList.Count() - 1; j >= 0; j--)
                    {
                        var allLibrariesParameterMapping = parameterMappingList[j];
                        var parameterMapping = libraryList[i].Settings.ParameterMappingList.FirstOrDefault(item => String.Equals(item.Key, allLibrariesParameterMapping.Key, StringComparison.OrdinalIgnoreCase));
                        if (parameterMapping == null)
                        {
                            parameterMappingList.Remove(allLibrariesParameterMapping);
                        }
                        else
                        {
                            // IsImport is nullable; null marks a mixed state and, once set, is
                            // never compared again.
                            if ((allLibrariesParameterMapping.IsImport != null) && (allLibrariesParameterMapping.IsImport != parameterMapping.IsImport))
                            {
                                allLibrariesParameterMapping.IsImport = null;
                            }
                            // A SourceParameter or Type emptied by a conflict stays empty. An
                            // empty value taken from the first library is never filled in from
                            // later ones, unlike the scalar merges above.
                            if (!String.IsNullOrEmpty(allLibrariesParameterMapping.SourceParameter) && !String.Equals(allLibrariesParameterMapping.SourceParameter, parameterMapping.SourceParameter, StringComparison.OrdinalIgnoreCase))
                            {
                                allLibrariesParameterMapping.SourceParameter = String.Empty;
                            }
                            if (!String.IsNullOrEmpty(allLibrariesParameterMapping.Type) && !String.Equals(allLibrariesParameterMapping.Type, parameterMapping.Type, StringComparison.OrdinalIgnoreCase))
                            {
                                allLibrariesParameterMapping.Type = String.Empty;
                            }
                        }
                    }
                }
                if (parameterMappingList.Any())
                {
                    allLibrariesSettings.ParameterMappingList.AddRange(parameterMappingList);
                }
            }

            // Update part choice field map
            if (libraryList.Any())
            {
                // Part choice maps are copied field by field and kept only when every other
                // library has a map with the same name and part-number field names. Id and
                // IsSupplierData come from the first library and are not compared.
                var partChoiceFieldMapList = new List<PartChoiceFieldMap>();
                foreach (var item in libraryList[0].Settings.PartChoiceFieldMapList)
                {
                    var partChoiceFieldMap = new PartChoiceFieldMap { Id = item.Id, IsSupplierData = item.IsSupplierData, ManufacturerOrSupplierNameFieldName = item.ManufacturerOrSupplierNameFieldName, ManufacturerOrSupplierPartNumberFieldName = item.ManufacturerOrSupplierPartNumberFieldName };
                    partChoiceFieldMapList.Add(partChoiceFieldMap);
                }
                for (var i = 1; i < libraryList.Count(); i++)
                {
                    for (var j = partChoiceFieldMapList.Count() - 1; j >= 0; j--)
                    {
                        var allLibrariesPartChoiceFieldMap = partChoiceFieldMapList[j];
                        var partChoiceFieldMap = libraryList[i].Settings.PartChoiceFieldMapList.FirstOrDefault(item => String.Equals(item.ManufacturerOrSupplierNameFieldName, allLibrariesPartChoiceFieldMap.ManufacturerOrSupplierNameFieldName, StringComparison.OrdinalIgnoreCase) && String.Equals(item.ManufacturerOrSupplierPartNumberFieldName, allLibrariesPartChoiceFieldMap.ManufacturerOrSupplierPartNumberFieldName, StringComparison.OrdinalIgnoreCase));
                        if (partChoiceFieldMap == null)
                        {
                            partChoiceFieldMapList.Remove(allLibrariesPartChoiceFieldMap);
                        }
                    }
                }
                if (partChoiceFieldMapList.Any())
                {
                    allLibrariesSettings.PartChoiceFieldMapList.AddRange(partChoiceFieldMapList);
                }
            }

            // Update entity naming list
            foreach (var entityNamingTemplate in allLibrariesSettings.EntityNamingTemplateList)
            {
                foreach (var library in libraryList)
                {
                    var entityNamingSettingList = library.Settings.EntityNamingTemplateList;
                    var entityNamingSetting = entityNamingSettingList.FirstOrDefault(i => i.EntityType == entityNamingTemplate.EntityType);
                    if (entityNamingSetting != null)
                    {
                        if (String.IsNullOrEmpty(entityNamingTemplate.Template))
                        {
                            entityNamingTemplate.Template = entityNamingSetting.Template;
                        }
                        else if (!entityNamingTemplate.Template.Equals(entityNamingSetting.Template, StringComparison.OrdinalIgnoreCase))
                        {
                            entityNamingTemplate.Template = String.Empty;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the Settings of the first aggregate row, or null in personal mode, where no such
        /// row is added.
        /// </summary>
        private LibrarySettings GetAllLibrariesSettings()
        {
            foreach (var binding in migrateLibraryBindingList)
            {
                if (binding.IsAllLibraries)
                {
                    return binding.Settings;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the parameter names present in every migrating library, compared without regard
        /// to case, leaving out component link parameters. Order and casing come from the first
        /// library. An empty library list yields an empty result.
        /// </summary>
        private List<String> GetLibrariesCommonParameters()
        {
            var result = new List<String>();
            var libraryList = GetLibraryListToMigrate();
            if (libraryList.Any())
            {
                result.AddRange(libraryList[0].GetParamNameList().Where(item => (!Helper.IsComponentLinkParameter(item))).ToList());
            }

            for (var i = 1; i < libraryList.Count(); i++)
            {
                var paramNameList = libraryList[i].GetParamNameList().Where(item => (!Helper.IsComponentLinkParameter(item))).ToList();
                for (var j = result.Count() - 1; j >= 0; j--)
                {
                    var paramName = paramNameList.FirstOrDefault(item => String.Equals(item, result[j], StringComparison.OrdinalIgnoreCase));
                    // A match is tested with IsNullOrEmpty, so an empty parameter name is treated
                    // as missing and removed.
                    if (String.IsNullOrEmpty(paramName))
                    {
                        result.Remove(result[j]);
                    }
                }
            }
            return result;
        }

        private void UpdateGoToConfigureMigrationButtonState()
        {
            btnGoToConfigureMigration.Enabled = IsNeedLibraryImport();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Any pending asynchronous vault data load is cancelled before Closing is raised, so
            // it does not keep running for a closed control.
            CancelAsyncLoadModelVaultDataList();

            RaiseClosing();
        }

        /// <summary>
        /// Returns without any change when the vault login check fails. The tab switches before the
        /// work starts, so the new page sits behind the status panel. The nested finally blocks
        /// hide the panel and re-enable the form even when PrepareConfigureMigrationLibraryList
        /// throws.
        /// </summary>
        private void GoToConfigureMigration()
        {
            if (!CheckLoginToVault())
            {
                return;
            }
            ResetConfigureMigrationControlsState();
            SetSelectedTabItem(bvtiConfigureMigration);
            DisableMainForm();
            try
            {
                ShowStatusPanel("Loading component list. Please wait...", false, 0);
                try
                {
                    PrepareConfigureMigrationLibraryList();
                }
                finally
                {
                    HideStatusPanel();
                }
            }
            finally
            {
                EnableMainForm();
            }
        }

        private void BtnGoToConfigureMigration_Click(object sender, EventArgs e)
        {
            GoToConfigureMigration();
        }

        private void LoadComponentFolderPath(Library library)
        {
            cbFolderPath.Properties.Items.Clear();

            // && binds tighter than ||, so the test reads: aggregate row with only component
            // libraries, or a single component library. Only then is the component-type folder
            // option offered; the library-name option is always added.
            var showComponentType = (library == null) && IsComponentLibrariesPreparedToMigrateOnly() || ((library != null) && (library.Settings.LibraryKind == TLibraryKind.eComponent));
            if (showComponentType)
            {
                cbFolderPath.Properties.Items.Add("Components\\[ComponentType]");
            }
            cbFolderPath.Properties.Items.Add("Components\\[LibraryName]");
        }

        private void LoadComponentTypeParamList(Library library)
        {
            cbComponentType.Properties.Items.Clear();
            cbComponentType.Properties.Items.Add("[LibraryName]");
            // Table-name placeholders are offered for a single database library, or for the
            // aggregate row when every migrating library is a database library.
            if ((library != null) && (library.Type == TLibraryType.ltDatabase) || ((library == null) && IsMigrateAllDBLibraries()))
            {
                cbComponentType.Properties.Items.Add("[TableName]");
                cbComponentType.Properties.Items.Add("[LibraryName]\\[TableName]");
            }
            // A null library stands for the aggregate row, which uses only the parameters common
            // to all libraries.
            var paramNameList = (library != null) ? library.GetParamNameList() : GetLibrariesCommonParameters();
            foreach (var paramName in paramNameList)
            {
                // A parameter is listed only when both helper checks accept it, formatted as
                // "[Parameter.Name]".
                if (Helper.IsComponentTypeParameter(paramName) && Helper.IsCanResolveParameter(paramName))
                {
                    cbComponentType.Properties.Items.Add(string.Format("[Parameter.{0}]", paramName));
                }
            }
        }

        /// <summary>
        /// Yields true for an empty library list, because no library fails the test.
        /// </summary>
        private bool IsMigrateAllDBLibraries()
        {
            var result = true;
            foreach (var library in GetLibraryListToMigrate())
            {
                if (library.Type != TLibraryType.ltDatabase)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Only import checkbox edits can change whether the Configure Migration button should be
        /// enabled.
        /// </summary>
        private void GvSelectLibraries_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column == colImport)
            {
                UpdateGoToConfigureMigrationButtonState();
            }
        }

        /// <summary>
        /// GetDataSourceRowIndex maps the visual row handle to the list index, which may differ
        /// after sorting. The bounds check skips handles that map to no list row. Selected rows use
        /// white text for contrast.
        /// </summary>
        private void GvMigrateLibraries_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            int rowIndex = gvMigrateLibraries.GetDataSourceRowIndex(e.RowHandle);
            if (rowIndex >= 0 && (rowIndex < migrateLibraryBindingList.Count))
            {
                var binding = migrateLibraryBindingList[rowIndex];
                if (binding != null)
                {
                    if (binding.IsAllLibraries)
                    {
                        e.Appearance.ForeColor = gvMigrateLibraries.IsRowSelected(e.RowHandle) ? Color.White : Color.Gray;
                    }

                    // This check runs after the aggregate-row coloring, so a non-default
                    // Preferences cell is blue even on the aggregate row.
                    if ((e.Column == colPreferences) && (!binding.IsDefaultSettings))
                    {
                        e.Appearance.ForeColor = gvMigrateLibraries.IsRowSelected(e.RowHandle) ? Color.White : Color.CornflowerBlue;
                    }
                }
            }
        }

        /// <summary>
        /// Paths are compared without regard to case, so a file chosen again with different casing
        /// is still seen as loaded.
        /// </summary>
        private bool IsLibraryLoaded(String fullFilePath)
        {
            foreach (var item in selectLibraryBindingList)
            {
                if (item.Library.FilePath.Equals(fullFilePath, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsLibraryFile(String fileName)
        {
            // GetExtension returns the extension with its leading dot; BtnAddLibrary_Click adds
            // only "*" to each entry, so the entries are expected to start with a dot.
            var extension = Path.GetExtension(fileName);
            return libraryFileExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Skips paths that do not exist, have another extension, or are already loaded. One file
        /// can yield several libraries, and each becomes its own row marked for import.
        /// </summary>
        private void AddLibrariesToSourceListFromFiles(string[] fileNames)
        {
            foreach (var fileName in fileNames)
            {
                if (File.Exists(fileName) && IsLibraryFile(fileName) && (!IsLibraryLoaded(fileName)))
                {
                    var libraryList = LibraryWrapper.LoadLibrary(fileName);
                    if ((libraryList != null) && libraryList.Any())
                    {
                        foreach (var library in libraryList)
                        {
                            var binding = new SelectLibraryBinding { Library = library, IsImport = true, LibraryName = library.Name };
                            selectLibraryBindingList.Add(binding);
                        }
                    }
                }
            }
            // The grid is refreshed once after all files are processed. The first row is selected
            // only when nothing is selected and rows exist.
            gcSelectLibraries.RefreshDataSource();
            if ((gvSelectLibraries.SelectedRowsCount == 0) && (gvSelectLibraries.RowCount > 0))
            {
                gvSelectLibraries.SelectRow(0);
            }
            UpdateGoToConfigureMigrationButtonState();
        }

        private void BtnAddLibrary_Click(object sender, EventArgs e)
        {
            // For extensions ".a" and ".b" this gives "*.a;*.b", so the filter reads "Library
            // files (*.a;*.b)|*.a;*.b".
            var extensions = string.Join(";", libraryFileExtensions.Select(s => "*" + s));
            using (var ofd = new OpenFileDialog
            {
                Multiselect = true,
                Filter = string.Format("Library files ({0})|{0}", extensions),
                FilterIndex = 1,
                RestoreDirectory = true
            })
            {
                if (ofd.ShowDialog() != DialogResult.OK) return;
                AddLibrariesToSourceListFromFiles(ofd.FileNames);
            }
        }

        /// <summary>
        /// Sets IsImport on every row. The grid refresh and button update happen only when at least
        /// one row actually changed.
        /// </summary>
        private void SetLibraryListSelection(bool value)
        {
            var needRefreshDataSource = false;
            foreach (var item in selectLibraryBindingList)
            {
                needRefreshDataSource = needRefreshDataSource || (item.IsImport != value);
                item.IsImport = value;
            }
            if (needRefreshDataSource)
            {
                gcSelectLibraries.RefreshDataSource();
                UpdateGoToConfigureMigrationButtonState();
            }
        }

        /// <summary>
        /// Stops at the first library with an empty folder path, shows an error naming it, and
        /// returns false.
        /// </summary>
        private bool CheckLibraryFolderPathSettings()
        {
            foreach (var library in GetLibraryListToMigrate())
            {
                if (String.IsNullOrEmpty(library.Settings.FolderPath))
                {
                    var errorMessage = string.Format("Folder path for library '{0}' is empty", library.Name);
                    Helper.ShowError(errorMessage);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Recomputes each component's type name and then its folder path, which is built from the
        /// possibly corrected type name. Each kind of problem prompts only once; the answer then
        /// applies to every later component in all libraries. Cancelling returns false, and
        /// components already processed keep their updated values.
        /// </summary>
        private bool UpdateAndCheckLibraryComponentTypeNamesAndFolderPaths()
        {
            var replaceComponentTypeNameUnsupportedChars = false;
            var replaceFolderPathUnsupportedChars = false;
            foreach (var library in GetLibraryListToMigrate())
            {
                foreach (var componentData in library.ComponentDataList)
                {
                    componentData.ComponentTypeName = Helper.GetComponentTypeName(library, componentData.Parameters);
                    if (!Helper.IsAvailableComponentTypeName(componentData.ComponentTypeName))
                    {
                        if (!replaceComponentTypeNameUnsupportedChars)
                        {
                            var buttons = new List<String>();
                            buttons.Add("Replace unsupported chars to '_'");
                            buttons.Add("Cancel");
                            var message = "Some components has unsupported chars in component type name. The following characters are not permitted: */?><\"&#124";
                            // Only a dialog result of 100 counts as agreement; any other result
                            // cancels the whole check.
                            replaceComponentTypeNameUnsupportedChars = (Helper.RunTaskDialog("Check settings", message, buttons, TaskDialogIcon.tiWarning) == 100);
                            if (!replaceComponentTypeNameUnsupportedChars)
                            {
                                return false;
                            }
                        }
                        componentData.ComponentTypeName = Helper.ReplaceUnsupportedComponentTypeNameChars(componentData.ComponentTypeName);
                    }
                    componentData.FolderPath = Helper.PrepareComponentPath(library, componentData, componentData.ComponentTypeName);
                    if (!Helper.IsAvailableFolderPath(componentData.FolderPath, true))
                    {
                        if (!replaceFolderPathUnsupportedChars)
                        {
                            var buttons = new List<String>();
                            buttons.Add("Replace unsupported chars to '_'");
                            buttons.Add("Cancel");
                            var message = "Some components has unsupported chars in folder path. The following characters are not permitted: */?><\"&#124";
                            replaceFolderPathUnsupportedChars = (Helper.RunTaskDialog("Check settings", message, buttons, TaskDialogIcon.tiWarning) == 100);
                            if (!replaceFolderPathUnsupportedChars)
                            {
                                return false;
                            }
                        }
                        componentData.FolderPath = Helper.ReplaceUnsupportedFolderPathChars(componentData.FolderPath, true);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Prompts at a library's first erroneous mapping. A result of 100 breaks only the inner
        /// loop, so the next library with errors prompts again; any other result returns false.
        /// </summary>
        private bool CheckLibraryParameterMappingSetting()
        {
            foreach (var library in GetLibraryListToMigrate())
            {
                foreach (var parameterMapping in library.Settings.ParameterMappingList)
                {
                    if (parameterMapping.State == ParameterMappingState.pmsError)
                    {
                        var buttons = new List<String>();
                        buttons.Add("Continue");
                        buttons.Add("Cancel");
                        var message = string.Format("Some parameter mapping items of library '{0}' contain errors. These parameters will be skipped.", library.Name);
                        if (Helper.RunTaskDialog("Check settings", message, buttons, TaskDialogIcon.tiWarning) == 100)
                        {
                            break;
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        private bool UpdateAndCheckLibrarySettings()
        {
            // && short-circuits, so component names and paths are recomputed only after every
            // folder path is non-empty, and mappings are checked last.
            return CheckLibraryFolderPathSettings() && UpdateAndCheckLibraryComponentTypeNamesAndFolderPaths() && CheckLibraryParameterMappingSetting();
        }

        /// <summary>
        /// Requires the vault login check first. On any failed or cancelled check the wizard stays
        /// on the current step; otherwise components are prepared before the preview tab is shown.
        /// </summary>
        private void BtnGoToPreview_Click(object sender, EventArgs e)
        {
            if (!CheckLoginToVault())
            {
                return;
            }
            if (UpdateAndCheckLibrarySettings())
            {
                PrepareComponentsToMigrate();
                SetSelectedTabItem(bvtiPreview);
            }
        }

        /// <summary>
        /// Going back keeps the migrate list as it is; it is rebuilt the next time the user moves
        /// forward.
        /// </summary>
        private void BtnBackToSelectLibraries_Click(object sender, EventArgs e)
        {
            SetSelectedTabItem(bvtiSelectLibraries);
        }
    }
}
