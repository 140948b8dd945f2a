/*
 * Fills and reacts to the migration control's preview-details tabs, its parameter-mapping and
 * manufacturer-information grids, and its migration report. Focusing a row in the preview
 * component list cancels pending vault loads, clears the messages, part-choices and models grids,
 * and then rebuilds them from the selected component. Models whose vault item or folder is not yet
 * known are fetched asynchronously by row Id. Edits to mappings recompute each mapping's State for
 * coloring. When the all-libraries settings are selected, the edit is copied into every library
 * that uses default settings; otherwise the selection is marked custom. Report and progress
 * callbacks update a shared report list, the progress bar and the progress labels, and mouse
 * handlers route right-clicks to context menus whose items act on the selected or focused
 * component holders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Altium.Controls;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;

using LibraryMigrator.Classes;


namespace LibraryMigrator.Views
{
    public partial class MigrationControl : XtraUserControl
    {
        /// <summary>
        /// Builds a new list on every call and rebinds the grid to it, so no rows from a previously
        /// shown component remain. Each error string becomes a MessageInfo with the error image,
        /// and each warning a MessageInfo with the warning image. With no errors and no warnings
        /// the grid is bound to an empty list.
        /// </summary>
        private void UpdateSelectedComponentDetailsData(VaultComponent component)
        {
            List<MessageInfo> messageInfoList = new List<MessageInfo>();

            MessageInfo messageInfo;
            foreach (string error in component.Errors)
            {
                messageInfo = new MessageInfo();
                messageInfo.StateImage = ilState.Images[ImageIndexStateError];
                messageInfo.Message = error;
                messageInfoList.Add(messageInfo);
            }
            foreach (string warning in component.Warnings)
            {
                MessageInfo message = new MessageInfo();
                message.StateImage = ilState.Images[ImageIndexStateWarning];
                message.Message = warning;
                messageInfoList.Add(message);
            }
            // Errors come first, then warnings.
            gcComponentDetails.DataSource = messageInfoList;
        }

        /// <summary>
        /// Walks the part-choice field maps of the component's library settings and asks Helper to
        /// read a name and part number from the component for each map. A row is added only when
        /// both values are non-empty, so a map that yields a manufacturer name but no part number
        /// adds nothing. With no maps, the grid shows an empty list.
        /// </summary>
        private void UpdateSelectedComponentPartChoicesData(VaultComponent component)
        {
            List<PartChoiceSourceInfo> partChoiceInfoList = new List<PartChoiceSourceInfo>();
            string manufacturerOrSupplierName, manufacturerOrSupplierPartNumber;
            foreach (PartChoiceFieldMap item in component.Library.Settings.PartChoiceFieldMapList)
            {
                manufacturerOrSupplierName = string.Empty;
                manufacturerOrSupplierPartNumber = string.Empty;
                Helper.GetComponentPartChoiceParameters(component, item, out manufacturerOrSupplierName, out manufacturerOrSupplierPartNumber);
                if (!string.IsNullOrEmpty(manufacturerOrSupplierName) && !string.IsNullOrEmpty(manufacturerOrSupplierPartNumber))
                {
                    PartChoiceSourceInfo partChoiceInfo = new PartChoiceSourceInfo();
                    partChoiceInfo.ManufacturerOrSupplierName = manufacturerOrSupplierName;
                    partChoiceInfo.ManufacturerOrSupplierPartNumber = manufacturerOrSupplierPartNumber;
                    partChoiceInfoList.Add(partChoiceInfo);
                }
            }
            gcPartChoices.DataSource = partChoiceInfoList;
        }

        /// <summary>
        /// Shows absent models first, with the absent status image and empty vault columns, then
        /// present models with the present image. If the vault login check fails, nothing is bound,
        /// so the grid stays cleared by the caller. The loading flag is reset in the finally block
        /// so an exception cannot leave it set.
        /// </summary>
        private void UpdateSelectedComponentModelsData(VaultComponent component)
        {
            if (!CheckLoginToVault())
                return;

            isLoadingComponentModelList = true;
            try
            {
                List<ComponentModelInfo> modelInfoList = new List<ComponentModelInfo>();
                // The list is bound while still empty; the grid keeps the same list reference, so
                // the rows appended below appear once RefreshDataSource runs at the end.
                gcComponentModels.DataSource = modelInfoList;
                ComponentModelInfo modelInfo;
                foreach (AbsentLibraryModel model in component.AbsentModels)
                {
                    modelInfo = new ComponentModelInfo();
                    // A new GUID is created for each row on each call; it is the key the
                    // asynchronous vault load carries back so its result can be matched to this
                    // row.
                    modelInfo.Id = Guid.NewGuid().ToString();
                    modelInfo.StatusImage = ilModelStatus.Images[ImageIndexModelStatusAbsent];
                    modelInfo.Kind = model.Kind;
                    modelInfo.Name = model.Name;
                    modelInfo.SourceLibraryPath = model.SourceLibraryPath;
                    modelInfo.VaultItem = string.Empty;
                    modelInfo.VaultFolder = string.Empty;
                    // The kind is compared case-insensitively to choose the icon. A kind other
                    // than SCHLIB, PCBLIB or SIM leaves Image at the value ComponentModelInfo
                    // starts with.
                    if (modelInfo.Kind.Equals("SCHLIB", StringComparison.OrdinalIgnoreCase))
                        modelInfo.Image = ilModels.Images[ImageIndexSymbol];
                    else if (modelInfo.Kind.Equals("PCBLIB", StringComparison.OrdinalIgnoreCase))
                        modelInfo.Image = ilModels.Images[ImageIndexFootprint];
                    else if (modelInfo.Kind.Equals("SIM", StringComparison.OrdinalIgnoreCase))
                        modelInfo.Image = ilModels.Images[ImageIndexSimulation];
                    modelInfoList.Add(modelInfo);
                }

                bool isVaultDataKnown;
                foreach (LibraryModel model in component.Models)
                {
                    // Vault data counts as known unless the model is a duplicate that lacks an
                    // ItemHrid or a FolderPath. A non-duplicate model is known even with an empty
                    // ItemHrid. A duplicate with ItemHrid set but an empty FolderPath is unknown,
                    // shows "Loading..." and triggers a vault load.
                    isVaultDataKnown = !model.IsDuplicate || (!string.IsNullOrEmpty(model.ItemHrid) && !string.IsNullOrEmpty(model.FolderPath));
                    modelInfo = new ComponentModelInfo();
                    modelInfo.Id = Guid.NewGuid().ToString();
                    modelInfo.StatusImage = ilModelStatus.Images[ImageIndexModelStatusPresent];
                    modelInfo.Kind = model.ModelData.Kind();
                    modelInfo.Name = model.Name;
                    // DisplayFileName is preferred; FileName is used when it is null or empty.
                    modelInfo.SourceLibraryPath = !string.IsNullOrEmpty(model.DisplayFileName) ? model.DisplayFileName : model.FileName;
                    modelInfo.VaultItem = isVaultDataKnown ? model.ItemHrid : "Loading...";
                    modelInfo.VaultFolder = isVaultDataKnown ? model.FolderPath : "Loading...";
                    if (modelInfo.Kind.Equals("SCHLIB", StringComparison.OrdinalIgnoreCase))
                        modelInfo.Image = ilModels.Images[ImageIndexSymbol];
                    else if (modelInfo.Kind.Equals("PCBLIB", StringComparison.OrdinalIgnoreCase))
                        modelInfo.Image = ilModels.Images[ImageIndexFootprint];
                    else if (modelInfo.Kind.Equals("SIM", StringComparison.OrdinalIgnoreCase))
                        modelInfo.Image = ilModels.Images[ImageIndexSimulation];
                    modelInfoList.Add(modelInfo);

                    if (!isVaultDataKnown)
                    {
                        // The load receives the row Id so LibraryModelVaultDataLoadedHandler can
                        // find the row to update. The model is recorded so
                        // CancelAsyncLoadModelVaultDataList can stop the load when another
                        // component is focused.
                        model.AsyncLoadDataFromVault(Helper.GetCurrentVault(), modelInfo.Id, LibraryModelVaultDataLoadedHandler);
                        asyncLoadModelVaultDataList.Add(model);
                    }
                }
                gcComponentModels.RefreshDataSource();
            }
            finally
            {
                isLoadingComponentModelList = false;
            }
        }

        /// <summary>
        /// Pending vault loads for the previously shown component are cancelled first, and all
        /// three detail grids are unbound before any early return. An invalid handle, or a
        /// component list that is still loading, therefore leaves the details empty. Only handles
        /// from 0 to DataRowCount - 1 pass; negative handles, such as group rows, are rejected.
        /// </summary>
        private void UpdateSelectedComponentPreviewData(int componentRowHandle)
        {
            CancelAsyncLoadModelVaultDataList();

            gcComponentDetails.DataSource = null;
            gcPartChoices.DataSource = null;
            gcComponentModels.DataSource = null;
            if (isLoadingComponentList || (componentRowHandle < 0) || (componentRowHandle > gvPreviewComponentList.DataRowCount - 1))
                return;

            // The first column of the preview grid holds the VaultComponentHolder object for the
            // row; the cast assumes that column layout.
            VaultComponentHolder componentHolder = (VaultComponentHolder) gvPreviewComponentList.GetRowCellValue(componentRowHandle, gvPreviewComponentList.Columns[0]);

            bool isComponentType = componentHolder.Component.Library.Kind == TLibraryKind.eComponent;
            // Component libraries always show the info tabs. Other library kinds show them only
            // when the component has at least one error or warning.
            bool showComponentInfo = isComponentType || componentHolder.Component.Errors.Any() || componentHolder.Component.Warnings.Any();
            tcComponentInfo.Visible = showComponentInfo;
            // The list grid takes the space the tabs do not use. With a 600 px panel, a 30 px
            // header and a 200 px tab control, the grid gets 600 - 30 - 210 = 360 px when the tabs
            // show. It gets 600 - 30 - 7 = 563 px when they are hidden.
            gcPreviewComponentList.Height = pnlPreviewDetails.Height - pnlPreviewDetailsHeader.Height - (showComponentInfo ? tcComponentInfo.Height + 10 : 7);
            if (!showComponentInfo)
                return;

            // The part-choices and models pages exist only for component libraries; for other
            // kinds just the messages page stays visible.
            tpComponentPartChoices.PageVisible = isComponentType;
            tpComponentModels.PageVisible = isComponentType;

            UpdateSelectedComponentDetailsData(componentHolder.Component);
            if (isComponentType)
            {
                UpdateSelectedComponentPartChoicesData(componentHolder.Component);
                UpdateSelectedComponentModelsData(componentHolder.Component);
            }
        }

        /// <summary>
        /// Every change of focused row rebuilds the detail tabs for the new row.
        /// </summary>
        private void GvPreviewComponentList_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            UpdateSelectedComponentPreviewData(e.FocusedRowHandle);
        }

        /// <summary>
        /// Escape is marked handled so the key is not processed further by the preview grid.
        /// </summary>
        private void GvPreviewComponentList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                e.Handled = true;
        }

        /// <summary>
        /// Only a right-click on the column header panel opens the column menu. The view-relative
        /// location is converted to screen coordinates through the grid control before showing it.
        /// </summary>
        private void GvPreviewComponentList_MouseUp(object sender, MouseEventArgs e)
        {
            if ((e == null) || (e.Button != MouseButtons.Right))
                return;

            GridHitInfo gridHitInfo = gvPreviewComponentList.CalcHitInfo(e.Location);
            if (gridHitInfo == null)
                return;

            if (gridHitInfo.InColumnPanel)
            {
                Point clickPointGrid = gcPreviewComponentList.PointToScreen(e.Location);
                cmsPreviewComponentList.Show(clickPointGrid);
            }
        }

        /// <summary>
        /// Upserts by Id: an existing entry has only Time, SourceEntity, TargetEntity and Details
        /// replaced, while its other fields keep their first values; an unknown Id is appended. The
        /// grid is bound on the first call and refreshed afterwards. The last row is then scrolled
        /// to the top and focused.
        /// </summary>
        private void UpdateReportHandler(ReportData data)
        {
            ReportData reportData = reportDataList.FirstOrDefault(i => i.Id == data.Id);
            if (reportData != null)
            {
                reportData.Time = data.Time;
                reportData.SourceEntity = data.SourceEntity;
                reportData.TargetEntity = data.TargetEntity;
                reportData.Details = data.Details;
            }
            else
            {
                reportDataList.Add(data);
            }

            if (gcReport.DataSource == null)
                gcReport.DataSource = reportDataList;
            else
                gcReport.RefreshDataSource();

            // After the upsert the list holds at least one row. With five rows, handle 4 becomes
            // both the top row and the focused row.
            int focusedRowHandle = gvReport.RowCount - 1;
            gvReport.TopRowIndex = focusedRowHandle;
            gvReport.FocusedRowHandle = focusedRowHandle;

            // Only general messages change the progress text; error and other message types only
            // appear in the report grid.
            if (data.MessageType == ReportMessageType.rmkGeneral)
            {
                lbProgressText.Text = data.Event;
            }

            // Lets pending window messages, such as repaints, be processed between callbacks so
            // the report and labels update visibly while the migration continues.
            Application.DoEvents();
        }

        /// <summary>
        /// The bar's range is reset on every callback to 0 through ItemsCount, then positioned at
        /// CurrentItem. If ItemsCount is 200 and CurrentItem is 50, the bar shows a quarter. The
        /// backslashes make the colons literal, as TimeSpan custom format strings require.
        /// </summary>
        private void ProgressHandler(ProgressData data)
        {
            pbMigrationProgress.Properties.Minimum = 0;
            pbMigrationProgress.Properties.Maximum = data.ItemsCount;
            pbMigrationProgress.Position = data.CurrentItem;
            lbProgressElapsedTimeValue.Text = data.ElapsedTime.ToString("hh\\:mm\\:ss");
            lbProgressRemainingTimeValue.Text = data.RemainingTime.ToString("hh\\:mm\\:ss");
        }

        private void TsmiCopyToClipboard_Click(object sender, EventArgs e)
        {
            gvReport.CopyToClipboard();
        }

        /// <summary>
        /// A cancelled save dialog does nothing. A file name whose extension has no export target
        /// shows an error and writes no file.
        /// </summary>
        private void TsmiExportToFile_Click(object sender, EventArgs e)
        {
            if (sfdExportReport.ShowDialog() != DialogResult.OK)
                return;

            ExportTarget exportTarget;
            if (!GetExportTargetByFileName(sfdExportReport.FileName, out exportTarget))
            {
                Helper.ShowError("Unsupported file type");
                return;
            }

            gvReport.Export(exportTarget, sfdExportReport.FileName);
        }

        /// <summary>
        /// Matches the lower-cased extension against six supported formats. For example,
        /// "Report.XLSX" gives ".xlsx" and maps to Xlsx. A name with no extension gives an empty
        /// string and falls to default. The default branch assigns Xls only because an out
        /// parameter must be set; the false return is what callers check.
        /// </summary>
        private bool GetExportTargetByFileName(string fileName, out ExportTarget exportTarget)
        {
            string ext = Path.GetExtension(fileName).ToLower();
            switch (ext)
            {
                case ".xls":
                    exportTarget = ExportTarget.Xls;
                    return true;
                case ".xlsx":
                    exportTarget = ExportTarget.Xlsx;
                    return true;
                case ".html":
                    exportTarget = ExportTarget.Html;
                    return true;
                case ".pdf":
                    exportTarget = ExportTarget.Pdf;
                    return true;
                case ".txt":
                    exportTarget = ExportTarget.Text;
                    return true;
                case ".csv":
                    exportTarget = ExportTarget.Csv;
                    return true;
                default:
                    exportTarget = ExportTarget.Xls;
                    return false;
            }
        }

        /// <summary>
        /// Recomputes the left column's width from the table width minus the right panel and the
        /// splitter, then insets three controls by fixed margins. A 900 px table, a 300 px right
        /// panel and a 5 px splitter give 595 px: 585 px for the header, 577 px for the grid and
        /// 590 px for the scroll container.
        /// </summary>
        private void SplConfigureMigration_SplitterMoved(object sender, SplitterEventArgs e)
        {
            int selectedLibrariesWidth = tlpConfigureMigrationLeft.Width - pnlConfigureMigrationRight.Width - splConfigureMigration.Width;
            pnlSelectedLibrariesHeader.Width = selectedLibrariesWidth - 10;
            gcMigrateLibraries.Width = selectedLibrariesWidth - 18;
            scConfigureMigration.Width = selectedLibrariesWidth - 5;
        }

        /// <summary>
        /// Restricted mode applies when no library settings are selected for configuration, or when
        /// the selected library is a model library.
        /// </summary>
        private void SetConfigureMigrationMode()
        {
            LibrarySettings libSettings = GetSelectedLibrarySettingsForConfiguration();
            bool isRestrictedMode = (libSettings == null) || (libSettings.LibraryKind == TLibraryKind.eModel);
            SetConfigureMigrationPanelsVisibility(isRestrictedMode);
        }

        /// <summary>
        /// Folders, parameter mapping and naming templates stay visible in both modes. Component
        /// type, component template and manufacturing information are hidden in restricted mode.
        /// </summary>
        private void SetConfigureMigrationPanelsVisibility(bool isRestrictedMode)
        {
            pnlComponentType.Visible = !isRestrictedMode;
            pnlFolders.Visible = true;
            pnlComponentTemplate.Visible = !isRestrictedMode;
            pnlParameterMapping.Visible = true;
            pnlManufacturingInformation.Visible = !isRestrictedMode;
            pnlNamingTemplates.Visible = true;
        }

        /// <summary>
        /// Ignored while settings are being loaded, so values set by the loader are not treated as
        /// user edits. The displayed list's states are always recomputed. Then the edit is either
        /// propagated to default-settings libraries or the selection is marked custom.
        /// </summary>
        private void GvParameterMapping_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (isConfigureMigrationSettingsLoading)
                return;

            List<ParameterMapping> parameterMappingList = GetSelectedParameterMappingList();
            if (parameterMappingList != null)
                UpdateParameterMappingStates(parameterMappingList);

            //Apply settings to all libraries
            if (IsAllLibrariesSettingsSelected())
            {
                // The view row handle is converted to a data-source index because sorting or
                // filtering makes them differ. A null list or an out-of-range index yields null,
                // and only configurable mappings are copied to other libraries.
                ParameterMapping selectedParameterMapping  = parameterMappingList?.ElementAtOrDefault(gvParameterMapping.GetDataSourceRowIndex(e.RowHandle));

                if ((selectedParameterMapping == null) || !selectedParameterMapping.IsConfigurable)
                    return;

                ParameterMapping libraryParameterMapping;
                List<Library> libraryList = GetLibraryListToMigrateWithDefaultSettings();
                foreach (Library item in libraryList)
                {
                    List<ParameterMapping> parameterMappings = item.Settings.ParameterMappingList;
                    // Counterparts are found by Key, compared case-insensitively. A library
                    // without that key is skipped, and each updated library has its own states
                    // recomputed.
                    libraryParameterMapping = parameterMappings.FirstOrDefault(i => i.Key.Equals(selectedParameterMapping.Key, StringComparison.OrdinalIgnoreCase));
                    if (libraryParameterMapping != null)
                    {
                        libraryParameterMapping.IsImport = selectedParameterMapping.IsImport;
                        libraryParameterMapping.VaultParameter = selectedParameterMapping.VaultParameter;
                        libraryParameterMapping.SourceParameter = selectedParameterMapping.SourceParameter;
                        libraryParameterMapping.Type = selectedParameterMapping.Type;

                        UpdateParameterMappingStates(item.Settings.ParameterMappingList);
                    }
                }
            }
            else
                SetSelectedSettingsKindCustom();
        }

        /// <summary>
        /// Selected rows keep the grid's selection appearance. Otherwise the text color follows the
        /// mapping's State, and pmsNormal uses the default appearance. The row handle is mapped to
        /// a data-source index and bounds-checked before indexing the list.
        /// </summary>
        private void GvParameterMapping_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (gvParameterMapping.IsRowSelected(e.RowHandle))
                return;
            List<ParameterMapping> parameterMappingList = GetSelectedParameterMappingList();
            if (parameterMappingList == null)
                return;

            int dataSourceRowIndex = gvParameterMapping.GetDataSourceRowIndex(e.RowHandle);
            if ((dataSourceRowIndex >= 0) && (dataSourceRowIndex < parameterMappingList.Count()))
            {
                ParameterMapping parameterMapping = parameterMappingList[dataSourceRowIndex];
                if (parameterMapping == null)
                    return;
                switch (parameterMapping.State)
                {
                    case ParameterMappingState.pmsDisabled:
                        e.Appearance.ForeColor = Color.Gray;
                        break;
                    case ParameterMappingState.pmsError:
                        e.Appearance.ForeColor = Color.Red;
                        break;
                    case ParameterMappingState.pmsModified:
                        e.Appearance.ForeColor = Color.Black;
                        // A Font is created once from the current one so that only the style
                        // changes to bold; every modified cell shares it.
                        e.Appearance.Font = modifiedParameterMappingFont ?? (modifiedParameterMappingFont = new Font(e.Appearance.Font, FontStyle.Bold));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Adds a mapping with the given key and empty strings for both trailing values, then
        /// recomputes states so the new row's coloring is current.
        /// </summary>
        private void AddCustomParameterMapping(LibrarySettings settings, string key)
        {
            settings.AddParameterMapping(key, false, true, true, true, string.Empty, string.Empty);
            UpdateParameterMappingStates(settings.ParameterMappingList);
        }

        /// <summary>
        /// A single GUID key is shared by every library that receives the new mapping. Later edits
        /// and deletions that match by Key then reach all of the copies.
        /// </summary>
        private void AddParameterMapping()
        {
            string key = Guid.NewGuid().ToString();

            //Apply settings to selected library only
            LibrarySettings libSettings = GetSelectedLibrarySettingsForConfiguration();
            if (libSettings != null)
                AddCustomParameterMapping(libSettings, key);

            //Apply settings to all libraries
            if (IsAllLibrariesSettingsSelected())
            {
                List<Library> libraryList = GetLibraryListToMigrateWithDefaultSettings();
                foreach(Library library in libraryList)
                    AddCustomParameterMapping(library.Settings, key);
            }
            else
                SetSelectedSettingsKindCustom();

            gcParameterMapping.RefreshDataSource();
        }

        /// <summary>
        /// Only custom mappings can be deleted; a null selection or a non-custom mapping returns
        /// without changes. Removal is by Key from the selected settings and, in all-libraries
        /// mode, from every default-settings library.
        /// </summary>
        private void DeleteParameterMapping()
        {
            ParameterMapping parameterMapping = GetSelectedParameterMapping();
            if ((parameterMapping == null) || !parameterMapping.IsCustom)
                return;

            //Apply settings to selected library only
            LibrarySettings libSettings = GetSelectedLibrarySettingsForConfiguration();
            if (libSettings != null)
                libSettings.DeleteParameterMapping(parameterMapping.Key);

            //Apply settings to all libraries
            if (IsAllLibrariesSettingsSelected())
            {
                List<Library> libraryList = GetLibraryListToMigrateWithDefaultSettings();
                foreach (Library library in libraryList)
                    library.Settings.DeleteParameterMapping(parameterMapping.Key);
            }
            else
                SetSelectedSettingsKindCustom();

            gcParameterMapping.RefreshDataSource();
        }

        /// <summary>
        /// The first pass sets a base state from each mapping alone. IsImport explicitly false
        /// means disabled, and a null IsImport counts as importing. A blank or whitespace-only
        /// VaultParameter is an error; otherwise IsModified decides between modified and normal.
        /// The second pass must come after it because it overrides these states with duplicate
        /// errors.
        /// </summary>
        private void UpdateParameterMappingStates(List<ParameterMapping> parameterMappingList)
        {
            bool isDuplicate;
            foreach (ParameterMapping parameterMapping in parameterMappingList)
            {
                if ((parameterMapping.IsImport != null) && !parameterMapping.IsImport.Value)
                    parameterMapping.State = ParameterMappingState.pmsDisabled;
                else
                {
                    if (string.IsNullOrEmpty(parameterMapping.VaultParameter) || (parameterMapping.VaultParameter.Trim() == string.Empty))
                        parameterMapping.State = ParameterMappingState.pmsError;
                    else
                    {
                        if (parameterMapping.IsModified())
                            parameterMapping.State = ParameterMappingState.pmsModified;
                        else
                            parameterMapping.State = ParameterMappingState.pmsNormal;
                    }
                }
            }

            // Each non-system, configurable, enabled mapping is compared with every other enabled
            // mapping by trimmed vault parameter, ignoring case. For example, "Value" and " value
            // " are duplicates, so both become errors. A matching system or non-configurable
            // mapping keeps its own state; only the configurable one turns red. Mappings with an
            // empty vault parameter never count as duplicates.
            foreach (ParameterMapping parameterMapping in parameterMappingList)
            {
                if (!parameterMapping.IsSystem && parameterMapping.IsConfigurable)
                {
                    if (parameterMapping.State != ParameterMappingState.pmsDisabled)
                    {
                        isDuplicate = false;
                        foreach (ParameterMapping item in parameterMappingList)
                        {
                            if ((parameterMapping != item) && (item.State != ParameterMappingState.pmsDisabled) && !string.IsNullOrEmpty(parameterMapping.VaultParameter) && !string.IsNullOrEmpty(item.VaultParameter) && string.Equals(parameterMapping.VaultParameter.Trim(), item.VaultParameter.Trim(), StringComparison.OrdinalIgnoreCase))
                            {
                                isDuplicate = true;
                                if (!item.IsSystem && item.IsConfigurable)
                                    item.State = ParameterMappingState.pmsError;
                            }
                        }

                        if (isDuplicate)
                            parameterMapping.State = ParameterMappingState.pmsError;
                    }
                }
            }
        }

        /// <summary>
        /// Ignored during settings loading. In all-libraries mode, the edited row is read from the
        /// selected settings by focused data-source index, and an out-of-range index stops
        /// propagation. Otherwise the selection is marked custom.
        /// </summary>
        private void GvManufacturerInformation_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (isConfigureMigrationSettingsLoading)
                return;

            if (IsAllLibrariesSettingsSelected())
            {
                LibrarySettings librarySettings = GetSelectedLibrarySettingsForConfiguration();
                if (librarySettings == null)
                    return;

                int focusedDataRowIndex = gvManufacturerInformation.GetFocusedDataSourceRowIndex();
                if ((focusedDataRowIndex < 0) || (focusedDataRowIndex > librarySettings.PartChoiceFieldMapList.Count - 1))
                    return;

                PartChoiceFieldMap partChoiceFieldMap = librarySettings.PartChoiceFieldMapList[focusedDataRowIndex];
                PartChoiceFieldMap libraryPartChoiceFieldMap;
                List<Library> libraryList = GetLibraryListToMigrateWithDefaultSettings();
                foreach (Library library in libraryList)
                {
                    libraryPartChoiceFieldMap = null;
                    // Counterparts are matched by Id, ignoring case, when the edited map has one.
                    // If there is no Id or no Id match, the pair of name and part-number field
                    // names is compared instead. Only those two field names are copied; libraries
                    // with no match are left unchanged.
                    if (!string.IsNullOrEmpty(partChoiceFieldMap.Id))
                    {
                        List<PartChoiceFieldMap> partChoiceFieldMapList = library.Settings.PartChoiceFieldMapList;
                        libraryPartChoiceFieldMap = partChoiceFieldMapList.FirstOrDefault(i => string.Equals(i.Id, partChoiceFieldMap.Id, StringComparison.OrdinalIgnoreCase));
                    }
                    if (libraryPartChoiceFieldMap == null)
                    {
                        List<PartChoiceFieldMap> libraryPartChoiceFieldMapList = library.Settings.PartChoiceFieldMapList;
                        libraryPartChoiceFieldMap = libraryPartChoiceFieldMapList.FirstOrDefault(i => string.Equals(i.ManufacturerOrSupplierNameFieldName, partChoiceFieldMap.ManufacturerOrSupplierNameFieldName, StringComparison.OrdinalIgnoreCase)
                            && string.Equals(i.ManufacturerOrSupplierPartNumberFieldName, partChoiceFieldMap.ManufacturerOrSupplierPartNumberFieldName, StringComparison.OrdinalIgnoreCase));
                    }
                    if (libraryPartChoiceFieldMap != null)
                    {
                        libraryPartChoiceFieldMap.ManufacturerOrSupplierNameFieldName = partChoiceFieldMap.ManufacturerOrSupplierNameFieldName;
                        libraryPartChoiceFieldMap.ManufacturerOrSupplierPartNumberFieldName = partChoiceFieldMap.ManufacturerOrSupplierPartNumberFieldName;
                    }
                }
            }
            else
                SetSelectedSettingsKindCustom();
        }

        /// <summary>
        /// Supplier-data rows are read-only because their editor is cancelled. If no settings are
        /// selected or the focused index is out of range, editing proceeds normally.
        /// </summary>
        private void GvManufacturerInformation_ShowingEditor(object sender, CancelEventArgs e)
        {
            LibrarySettings librarySettings = GetSelectedLibrarySettingsForConfiguration();
            if (librarySettings == null)
                return;

            int focusedDataRowIndex = gvManufacturerInformation.GetFocusedDataSourceRowIndex();
            if ((focusedDataRowIndex < 0) || (focusedDataRowIndex > librarySettings.PartChoiceFieldMapList.Count - 1))
                return;

            PartChoiceFieldMap partChoiceFieldMap = librarySettings.PartChoiceFieldMapList[focusedDataRowIndex];
            if (partChoiceFieldMap.IsSupplierData)
                e.Cancel = true;
        }

        /// <summary>
        /// The row handle is mapped to an index in reportDataList and bounds-checked, so a handle
        /// without a matching entry draws with defaults. Selected rows use white text against the
        /// selection highlight. Errors are red, warnings are orange (255, 128, 0), and other kinds
        /// keep the default color.
        /// </summary>
        private void GvReport_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            int dataSourceRowIndex = gvReport.GetDataSourceRowIndex(e.RowHandle);

            if ((dataSourceRowIndex >= 0) && (dataSourceRowIndex < reportDataList.Count()))
            {
                ReportData reportData = reportDataList[dataSourceRowIndex];
                if (reportData == null)
                    return;
                if (gvReport.IsRowSelected(e.RowHandle))
                {
                    e.Appearance.ForeColor = Color.White;
                    return;
                }

                switch (reportData.Kind)
                {
                    case ReportDataKind.rdkError:
                        {
                            e.Appearance.ForeColor = Color.Red;
                        }
                        break;
                    case ReportDataKind.rdkWarning:
                        {
                            e.Appearance.ForeColor = Color.FromArgb(255, 128, 0);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// A right-click on the column header panel opens the column menu at any time. A
        /// right-click on a row cell opens the report menu only after the migration has completed.
        /// </summary>
        private void GvReport_MouseUp(object sender, MouseEventArgs e)
        {
            if ((e == null) || (e.Button != MouseButtons.Right))
                return;

            GridHitInfo gridHitInfo = gvReport.CalcHitInfo(e.Location);
            if (gridHitInfo == null)
                return;

            if (gridHitInfo.InColumnPanel)
            {
                Point clickPointGrid = gcReport.PointToScreen(e.Location);
                cmsReportColumn.Show(clickPointGrid);
            }
            else if (gridHitInfo.InRowCell && isMigrateCompleted)
            {
                Point clickPointGrid = gcReport.PointToScreen(e.Location);
                cmsReport.Show(clickPointGrid);
            }
        }

        /// <summary>
        /// The column comes from cmsPreview.Tag, which the right-click handler sets just before
        /// showing the menu. A null Tag or a null holder group does nothing. On success, both the
        /// column's Caption and its Name take the new parameter name.
        /// </summary>
        private void TsmiRenameParameter_Click(object sender, EventArgs e)
        {
            GridColumn clickedColumn = cmsPreview.Tag as GridColumn;
            if (clickedColumn == null)
                return;

            List<VaultComponentHolder> componentHolderList = GetFocusedComponentHolderGroup();
            if (componentHolderList == null)
                return;

            string newParameterName = string.Empty;
            bool res = RenameParameterForm.Run(clickedColumn.Caption, componentHolderList, out newParameterName);
            if (res)
            {
                clickedColumn.Caption = newParameterName;
                clickedColumn.Name = newParameterName;
            }
        }

        /// <summary>
        /// The dialog receives the column caption as the parameter name and the focused holder
        /// group. Its result is not used, and no grid cells are changed here.
        /// </summary>
        private void TsmiChangeParameterType_Click(object sender, EventArgs e)
        {
            GridColumn clickedColumn = cmsPreview.Tag as GridColumn;
            if (clickedColumn == null)
                return;

            List<VaultComponentHolder> componentHolderList = GetFocusedComponentHolderGroup();
            if (componentHolderList == null)
                return;

            ChangeParameterTypeForm.Run(clickedColumn.Caption, componentHolderList);
        }

        /// <summary>
        /// Requires a vault login. After a successful dialog, the "Component Type" cell of each
        /// selected row is rewritten from its holder's ComponentTypeName. If either the holder
        /// column or the type column cannot be found, no cells are updated.
        /// </summary>
        private void TsmiChangeComponentType_Click(object sender, EventArgs e)
        {
            if (!CheckLoginToVault())
                return;

            List<VaultComponentHolder> componentHolderList = GetSelectedComponentHolderList();
            if (componentHolderList == null)
                return;
            bool res = ChangeComponentTypeForm.Run(Helper.GetCurrentVault(), componentHolderList);
            if (res)
            {
                GridColumn componentHolderColumn = FindColumn(gvPreviewComponentList.Columns, CColumnNameComponentHolder, true);
                GridColumn componentTypeColumn = FindColumn(gvPreviewComponentList.Columns, "Component Type", true);
                if ((componentHolderColumn == null) || (componentTypeColumn == null))
                    return;
                VaultComponentHolder componentHolder;
                foreach (int rowHandle in gvPreviewComponentList.GetSelectedRows())
                {
                    componentHolder = gvPreviewComponentList.GetRowCellValue(rowHandle, componentHolderColumn) as VaultComponentHolder;
                    if (componentHolder != null)
                        gvPreviewComponentList.SetRowCellValue(rowHandle, componentTypeColumn, componentHolder.Component.ComponentTypeName);
                }
            }
        }

        /// <summary>
        /// Acts only when exactly one holder is selected and its component is not null. It passes
        /// the component's library GUID and component GUID to the library panel.
        /// </summary>
        private void TsmiShowInLibraryPanel_Click(object sender, EventArgs e)
        {
            List<VaultComponentHolder> componentHolderList = GetSelectedComponentHolderList();

            if (componentHolderList == null || componentHolderList.Count != 1)
                return;

            VaultComponent component = componentHolderList[0].Component;

            if (component == null)
                return;

            Helper.ShowInComponentLibraryPanel(component.ComponentData.LibraryGuid, component.ComponentData.ComponentGuid);
        }

        /// <summary>
        /// A column whose Tag is a boxed int equal to 1 counts as special and hides the rename and
        /// change-type items. Change component type needs a non-empty selection that
        /// IsComponentsInGroupOnly accepts. Show in library panel also needs exactly one selected
        /// holder whose library is registered and activated.
        /// </summary>
        private void GvPreviewComponentList_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            bool isSpecialColumn = ((e.Column != null) && (e.Column.Tag != null) && (e.Column.Tag is int) && ((int)e.Column.Tag == 1));
            tsmiRenameParameter.Visible = !isSpecialColumn;
            tsmiChangeParameterType.Visible = !isSpecialColumn;

            List<VaultComponentHolder> selectedHolderList = GetSelectedComponentHolderList();
            bool isComponentsInGroup = selectedHolderList.Any() && IsComponentsInGroupOnly(selectedHolderList);
            bool enableShowInLibraryPanelMenuItem = isComponentsInGroup && (selectedHolderList.Count() == 1) && selectedHolderList[0].Component.Library.IsRegistered && selectedHolderList[0].Component.Library.Activated;
            tsmiChangeComponentType.Visible = isComponentsInGroup;
            tsmiShowInLibraryPanel.Visible = enableShowInLibraryPanelMenuItem;

            // For a special column with both other items hidden, every item is hidden, so the menu
            // is not shown.
            if (isSpecialColumn && !isComponentsInGroup && !enableShowInLibraryPanelMenuItem)
                return;

            // The clicked column is stored on the menu so the rename and change-type handlers know
            // which column they act on.
            cmsPreview.Tag = e.Column;
            Point clickPointGrid = new Point(e.X, e.Y);
            clickPointGrid = gcPreviewComponentList.PointToScreen(clickPointGrid);
            cmsPreview.Show(clickPointGrid);
        }
    }
}
