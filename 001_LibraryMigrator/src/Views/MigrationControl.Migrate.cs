/*
 * Runs the Migrate step of the migration control: a chain of pre-flight checks, preparation of
 * component templates, the migration run itself, and the switch to the report tab.
 * BtnMigrate_Click creates a Migrator and calls Prepare, then each check in turn; any check can
 * stop the click by showing an error or by a dialog whose result is not 100. Template preparation
 * works through several steps in a fixed order. It builds one template per component type and
 * hashes each one. It then looks the hashes up in the vault in batches, assigns item HRIDs per
 * naming scheme, and links components to their templates. The steps share the migrator and
 * showInVaultExplorerFolderGuid fields and change the Library objects' template lists and the
 * components' links and warnings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using LibraryMigrator.Classes;

namespace LibraryMigrator.Views
{
    public partial class MigrationControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Counts every component with at least one error across all libraries to migrate. With
        /// none, it returns true and shows no dialog. Otherwise it shows a warning with the count
        /// and returns true only when the dialog result equals 100. For example, 2 bad components
        /// in one library and 1 in another give "Found 3 components with an errors".
        /// </summary>
        private bool ConfirmStartMigrationWithErrorComponents()
        {
            int totalCount = 0;

            foreach (Library library in GetLibraryListToMigrate())
            {
                totalCount += library.MigrateComponentList.Where(i => i.Errors.Any()).ToList().Count();
            }

            if (totalCount == 0) return true;

            List<string> decisions = new List<string>();
            decisions.Add("Continue");
            decisions.Add("Cancel");

            // The singular wording is used only when the total is exactly 1.
            string message = totalCount == 1 ? "Found {0} component with an errors. It will be skipped." : "Found {0} components with an errors. They will be skipped.";
            string text = string.Format(message, totalCount);
            return Helper.RunTaskDialog("Check settings", text, decisions, TaskDialogIcon.tiWarning) == 100;
        }

        /// <summary>
        /// For each naming scheme, asks the vault for as many HRIDs as there are non-duplicate
        /// templates in that scheme's list, then hands them out in list order. Duplicates already
        /// point at a released revision and take no HRID. For example, 4 templates with 1 duplicate
        /// request 3 HRIDs. The method returns false at the first template left without an HRID,
        /// and templates earlier in the list keep the HRIDs they were given.
        /// </summary>
        private bool GenerateComponentTemplateHridList(DXP.IEDMS_Vault vault, Dictionary<string, List<ComponentTemplate>> groupList)
        {
            foreach (string namingScheme in groupList.Keys)
            {
                List<ComponentTemplate> componentTemplateList = groupList[namingScheme];

                int newItemHRIDCount = componentTemplateList.Where(i => !i.IsDuplicate).Count();
                if (newItemHRIDCount > 0)
                {
                    DXP.IStrings strings = Helper.GetItemHrids(vault, namingScheme, newItemHRIDCount);

                    // hridIndex moves only for non-duplicate templates, separately from index, so
                    // the returned strings map onto the non-duplicate templates alone.
                    int hridIndex = 0;
                    for (int index = 0; index < componentTemplateList.Count; index++)
                    {
                        ComponentTemplate componentTemplate = componentTemplateList[index];
                        if (!componentTemplate.IsDuplicate)
                        {
                            string hrid = string.Empty;
                            // If the vault returned fewer strings than requested, hrid stays
                            // empty, and the check below returns false.
                            if (hridIndex < strings.GetCount())
                            {
                                hrid = strings.GetItem(hridIndex);
                            }
                            hridIndex++;

                            if (string.IsNullOrEmpty(hrid)) return false;

                            componentTemplate.ItemHrid = hrid;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Chooses the template list for each library. With ctuCreateNew it is the library's own
        /// list. With ctuSameAsLibrary it is the list of the library named in the settings, matched
        /// case-insensitively. Any other usage, or a name that matches nothing, leaves the list
        /// null, so no link is set here.
        /// </summary>
        private void UpdateComponentTemplateLinks(List<Library> libraryList)
        {
            foreach (Library library in libraryList)
            {
                List<ComponentTemplate> componentTemplateList = null;
                if (library.Settings.ComponentTemplateSettings.Usage == ComponentTemplateUsage.ctuCreateNew)
                {
                    componentTemplateList = library.ComponentTemplateList;
                }
                else if (library.Settings.ComponentTemplateSettings.Usage == ComponentTemplateUsage.ctuSameAsLibrary)
                {
                    Library relLibrary = FindLibraryByName(libraryList, library.Settings.ComponentTemplateSettings.LibraryName);
                    componentTemplateList = relLibrary != null ? relLibrary.ComponentTemplateList : null;
                }

                foreach (VaultComponent vaultComponent in library.MigrateComponentList)
                {
                    // Components with no type get only this warning and skip the lookup, so they
                    // are not also warned that no template was found.
                    if (string.IsNullOrEmpty(vaultComponent.ComponentTypeName))
                    {
                        vaultComponent.Warnings.Add("Component type is empty.");
                        continue;
                    }

                    if (componentTemplateList != null)
                    {
                        foreach (ComponentTemplate componentTemplate in componentTemplateList)
                        {
                            // The first template whose type matches, ignoring case, wins. Its
                            // GUIDs are either those of an existing released revision (duplicates)
                            // or the new GUIDs made during preparation.
                            if (componentTemplate.ComponentTypeName.Equals(vaultComponent.ComponentTypeName, StringComparison.OrdinalIgnoreCase))
                            {
                                vaultComponent.TemplateLink = new ComponentTemplateLink { ItemGuid = componentTemplate.ItemGuid, RevisionGuid = componentTemplate.RevisionGuid };
                                break;
                            }
                        }
                    }

                    // Any component that still has no link after the lookup gets this warning.
                    if (vaultComponent.TemplateLink == null) vaultComponent.Warnings.Add("Component template not found.");
                }
            }
        }

        /// <summary>
        /// Returns null when no library matches; libraries with an empty name are never matched.
        /// </summary>
        private Library FindLibraryByName(List<Library> libraryList, string libraryName)
        {
            return libraryList.FirstOrDefault(i => !string.IsNullOrEmpty(i.Name) && i.Name.Equals(libraryName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Builds key=value entries from the component type, the vault, the life-cycle and
        /// revision-naming GUIDs and fixed values. It adds only the names of imported parameters,
        /// with empty values. It then hashes the entries joined with "|". Two components of the
        /// same type with the same imported parameter names, in the same vault and settings,
        /// therefore get the same hash.
        /// </summary>
        private string GetComponentTemplateHash(VaultComponent component, string vaultGuid, string lifeCycleDefinitionGuid, string revisionNamingSchemeGuid)
        {
            List<string> items = new List<string>();
            items.Add("ComponentTypeName=" + component.ComponentTypeName);
            items.Add("VaultGuid=" + vaultGuid);
            items.Add("LifeCycleDefinitionGuid=" + lifeCycleDefinitionGuid);
            items.Add("RevisionNamingSchemeGuid=" + revisionNamingSchemeGuid);
            items.Add("ItemNamingTemplate=CMP-{00000}");
            items.Add("Version=2.0.2");
            items.Add("Comment=");
            items.Add("Description=");

            foreach (VaultParameter vaultParameter in component.Parameters)
            {
                if (!vaultParameter.IsImport) continue;
                items.Add(vaultParameter.Name + "=");
            }

            // Sorting makes the hash independent of the order in which the parameters are listed.
            items.Sort();
            return DXP.Utils.GetStringMD5Hash(string.Join("|", items));
        }

        /// <summary>
        /// Matches templates to revisions already in the vault by hash. For each batch, a parameter
        /// query maps revision GUID to hash value. A second query by those GUIDs maps hash to item
        /// and revision GUIDs. Only after all batches are the matched templates given those GUIDs
        /// and marked IsDuplicate. If any vault call fails, the method shows an error and returns
        /// false before any template is changed.
        /// </summary>
        private bool FindReleasedComponentTemplates(List<ComponentTemplate> componentTemplateList)
        {
            int currentIndex = 0;
            Dictionary<string, ComponentTemplateLink> templateDictionary = new Dictionary<string, ComponentTemplateLink>();
            // Paging works as Skip(currentIndex * BatchSize).Take(BatchSize). With a batch size of
            // 100 and 250 templates, the batches hold 100, 100 and 50 templates, and a fourth,
            // empty batch ends the loop.
            var subItemList = componentTemplateList.Take(Helper.BatchSize).ToList();
            while (subItemList.Any())
            {
                Dictionary<string, string> hashDictionary = new Dictionary<string, string>();
                string itemRevisionExpression = string.Empty;
                foreach (ComponentTemplate componentTemplate in subItemList)
                {
                    if (!string.IsNullOrEmpty(itemRevisionExpression)) itemRevisionExpression += "|";
                    // Hashes of the current batch are joined with "|" into a single query expression,
                    // so the vault is asked once per batch instead of once per template.
                    itemRevisionExpression += string.Format("altium.hash={0}", componentTemplate.Hash);
                }

                DXP.IULB_ParametersResult parameterResult = DXP.IEDMS_VaultHelper.GetItemRevisionParameters(Helper.GetCurrentVault(), itemRevisionExpression, new DXP.TEDMS_VaultFlagSet(new DXP.TEDMS_VaultFlag[1]), null, null);

                if (!DXP.IEDM_AsyncBasicResultHelper.GetResult(parameterResult).GetSuccess())
                {
                    Helper.ShowError(string.Format("Find released component templates error: {0}", DXP.IEDM_AsyncBasicResultHelper.GetResult(parameterResult).GetMessage()));
                    return false;
                }

                string itemRevisionGuidString = string.Empty;
                DXP.IInterfaceList parameterList = DXP.IULB_ParametersResultHelper.GetParameters(parameterResult);
                for (int paramIndex = 0; paramIndex < parameterList.GetCount(); paramIndex++)
                {
                    DXP.IULB_ItemRevisionParameter pm = parameterList.Get(paramIndex) as DXP.IULB_ItemRevisionParameter;
                    // A parameter without a value can't be matched to a template hash, so it is
                    // skipped.
                    if (pm == null || string.IsNullOrEmpty(pm.GetParameterValue())) continue;

                    // Revision GUIDs and hash values are upper-cased so that the later lookups by
                    // record GUID and by template hash compare on the same case.
                    string itemRevisionGuid = pm.GetItemRevisionGUID().ToUpper();
                    // Each revision GUID is recorded once and appended once to the pipe-joined
                    // GUID expression for the second query.
                    if (!hashDictionary.ContainsKey(itemRevisionGuid))
                    {
                        hashDictionary.Add(itemRevisionGuid, pm.GetParameterValue().ToUpper());
                        if (!string.IsNullOrEmpty(itemRevisionGuidString)) itemRevisionGuidString += "|";
                        itemRevisionGuidString += itemRevisionGuid;
                    }
                }

                // When no parameter matched in this batch, the revision query is skipped.
                if (!string.IsNullOrEmpty(itemRevisionGuidString))
                {
                    DXP.IULB_ItemRevisionsResult itemRevisionResult = DXP.IEDMS_VaultHelper.GetItemRevisionsByGUID(Helper.GetCurrentVault(), itemRevisionGuidString, new DXP.TEDMS_VaultFlagSet(new DXP.TEDMS_VaultFlag[1]), null, null);
                    if (!DXP.IEDM_AsyncBasicResultHelper.GetResult(itemRevisionResult).GetSuccess())
                    {
                        Helper.ShowError(string.Format("Find released component templates error: {0}", DXP.IEDM_AsyncBasicResultHelper.GetResult(itemRevisionResult).GetMessage()));
                        return false;
                    }

                    DXP.IInterfaceList itemRevisionList = DXP.IULB_ItemRevisionsResultHelper.GetItemRevisions(itemRevisionResult);
                    for (int revisionIndex = 0; revisionIndex < itemRevisionList.GetCount(); revisionIndex++)
                    {
                        DXP.IULB_ItemRevision itemRevision = itemRevisionList.Get(revisionIndex) as DXP.IULB_ItemRevision;
                        if (itemRevision == null) continue;

                        string itemRevisionGuid = ((DXP.IEDM_Record)itemRevision).GetGUID().ToUpper();
                        if (hashDictionary.ContainsKey(itemRevisionGuid))
                        {
                            string hashCode = hashDictionary[itemRevisionGuid];
                            // If several released revisions carry the same hash, only the first
                            // one seen is kept.
                            if (!templateDictionary.ContainsKey(hashCode))
                            {
                                ComponentTemplateLink link = new ComponentTemplateLink();
                                link.ItemGuid = itemRevision.GetItemGUID();
                                link.RevisionGuid = ((DXP.IEDM_Record)itemRevision).GetGUID();
                                templateDictionary.Add(hashCode, link);
                            }
                        }
                    }
                }

                currentIndex++;
                subItemList = componentTemplateList.Skip(currentIndex * Helper.BatchSize).Take(Helper.BatchSize).ToList();
            }

            foreach (ComponentTemplate componentTemplate in componentTemplateList)
            {
                // Upper-cased because the dictionary keys come from upper-cased parameter values.
                string hash = componentTemplate.Hash.ToUpper();
                if (templateDictionary.ContainsKey(hash))
                {
                    ComponentTemplateLink link = templateDictionary[hash];
                    componentTemplate.ItemGuid = link.ItemGuid;
                    componentTemplate.RevisionGuid = link.RevisionGuid;
                    componentTemplate.IsDuplicate = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true at once when Helper reports that no templates are needed. The order of the
        /// steps matters. Duplicates must be marked before HRIDs are generated, so that only new
        /// templates use up HRIDs. Links must be updated last, so they pick up any GUIDs replaced
        /// by released ones.
        /// </summary>
        private bool PrepareComponentTemplateInformation(string lifeCycleDefinitionGuid, string revisionNamingSchemeGuid)
        {
            List<Library> libraryList = GetLibraryListToMigrate();
            if (!Helper.IsNeedCreateTemplates(libraryList)) return true;

            Dictionary<string, List<ComponentTemplate>> namingSchemeToTemplateDictionary = new Dictionary<string, List<ComponentTemplate>>();
            // add new component templates
            foreach (Library library in libraryList)
            {
                // A library builds its own templates when it is set to create new ones, or when
                // Helper.IsRelatedComponentTemplateLibraryExists reports true for it.
                bool createLibraryTemplates = library.Settings.ComponentTemplateSettings.Usage == ComponentTemplateUsage.ctuCreateNew ||
                    Helper.IsRelatedComponentTemplateLibraryExists(libraryList, library);
                if (!createLibraryTemplates) continue;

                List<ComponentTemplate> newComponentTemplateList = new List<ComponentTemplate>();
                Dictionary<string, ComponentTemplate> componentTypeTemplates = new Dictionary<string, ComponentTemplate>();
                foreach (VaultComponent vaultComponent in library.MigrateComponentList)
                {
                    // Only the first component of each type, keyed by the upper-cased type name,
                    // defines that type's template and hash. Later components of the same type are
                    // skipped.
                    if (string.IsNullOrEmpty(vaultComponent.ComponentTypeName) || componentTypeTemplates.ContainsKey(vaultComponent.ComponentTypeName.ToUpper())) continue;

                    ComponentTemplate componentTemplate = new ComponentTemplate
                    {
                        Component = vaultComponent,
                        ComponentTypeName = vaultComponent.ComponentTypeName,
                        ItemGuid = Guid.NewGuid().ToString().ToUpper(),
                        RevisionGuid = Guid.NewGuid().ToString().ToUpper(),
                        Hash = GetComponentTemplateHash(vaultComponent, initialVaultGuid, lifeCycleDefinitionGuid, revisionNamingSchemeGuid)
                    };

                    componentTypeTemplates.Add(vaultComponent.ComponentTypeName.ToUpper(), componentTemplate);
                    library.ComponentTemplateList.Add(componentTemplate);
                    newComponentTemplateList.Add(componentTemplate);
                }

                if (newComponentTemplateList.Any())
                {
                    if (!FindReleasedComponentTemplates(newComponentTemplateList)) return false;

                    string namingScheme = Helper.GetComponentTemplateNamingScheme(library);
                    // Libraries that share a naming scheme pool their new templates into one list,
                    // so HRIDs are requested once per scheme.
                    if (!namingSchemeToTemplateDictionary.ContainsKey(namingScheme))
                    {
                        namingSchemeToTemplateDictionary.Add(namingScheme, newComponentTemplateList);
                    }
                    else
                    {
                        List<ComponentTemplate> componentTemplateList = namingSchemeToTemplateDictionary[namingScheme];
                        componentTemplateList.AddRange(newComponentTemplateList);
                    }
                }
            }

            if (!GenerateComponentTemplateHridList(Helper.GetCurrentVault(), namingSchemeToTemplateDictionary))
            {
                Helper.ShowError("Generate component template item HRID error. Check the naming template settings");
                return false;
            }
            // update template links
            UpdateComponentTemplateLinks(libraryList);
            return true;
        }

        /// <summary>
        /// Runs two independent warnings. If both conditions hold, the user sees two dialogs in
        /// turn, and any result other than 100 stops the check with false.
        /// </summary>
        private bool CheckMigratePartChoiceAvailability()
        {
            if (!Helper.IsMigratePartChoicesSupports(Helper.GetCurrentVault()))
            {
                List<string> decisions = new List<string>();
                decisions.Add("Continue");
                decisions.Add("Cancel");

                string text = "PartCatalog2 is not supported. Part choices will not migrate.";
                if (Helper.RunTaskDialog("Check settings", text, decisions, TaskDialogIcon.tiWarning) != 100) return false;
            }

            if (Supplier == null)
            {
                List<string> decisions = new List<string>();
                decisions.Add("Continue");
                decisions.Add("Cancel");

                string text = "Ciiva supplier is not available. Part choices will not migrate.";
                if (Helper.RunTaskDialog("Check settings", text, decisions, TaskDialogIcon.tiWarning) != 100) return false;
            }

            return true;
        }

        /// <summary>
        /// Skips model libraries. Shows one dialog for each other library that has a component with
        /// an empty type, and the first result other than 100 returns false without checking the
        /// rest.
        /// </summary>
        private bool CheckEmptyComponentType()
        {
            foreach (Library library in GetLibraryListToMigrate())
            {
                if (library.Kind == TLibraryKind.eModel) continue;

                VaultComponent vaultComponent = library.MigrateComponentList.FirstOrDefault(i => string.IsNullOrEmpty(i.ComponentTypeName));
                if (vaultComponent == null) continue;

                List<string> decisions = new List<string>();
                decisions.Add("Continue");
                decisions.Add("Cancel");

                string text = string.Format("Component type of some components in '{0}' library is empty.", library.Name);
                if (Helper.RunTaskDialog("Check settings", text, decisions, TaskDialogIcon.tiWarning) != 100) return false;
            }

            return true;
        }

        /// <summary>
        /// Shows a single dialog no matter how many libraries have configured pin-mapping
        /// components.
        /// </summary>
        private bool CheckMigratePinMapping()
        {
            Library library = GetLibraryListToMigrate().FirstOrDefault(i => i.HasConfiguredPinMappingComponents);
            if (library != null)
            {
                List<string> decisions = new List<string>();
                decisions.Add("Continue");
                decisions.Add("Cancel");

                string text = "Migration of pin mapping is not supported.";
                return Helper.RunTaskDialog("Pin mapping migration", text, decisions, TaskDialogIcon.tiWarning) == 100;
            }

            return true;
        }

        /// <summary>
        /// Like the pin-mapping check, this shows one dialog at most, for the first flagged
        /// library.
        /// </summary>
        private bool CheckSkipSimulationParameters()
        {
            Library library = GetLibraryListToMigrate().FirstOrDefault(i => i.HasSkippedSimulationParametersComponents);
            if (library != null)
            {
                List<string> decisions = new List<string>();
                decisions.Add("Continue");
                decisions.Add("Cancel");

                string text = "Simulation parameters will not be migrated as component parameters";
                return Helper.RunTaskDialog("Simulation parameters migration", text, decisions, TaskDialogIcon.tiWarning) == 100;
            }

            return true;
        }

        /// <summary>
        /// Walks the libraries in order. A component library gives the folder GUID of its first
        /// releasable component that has one. Any other kind gives the folder GUID of the first
        /// model, on a releasable component, that has one. An empty string means none was found.
        /// </summary>
        private string GetFirstComponentFolderGuid(List<Library> libraryList)
        {
            foreach (Library library in libraryList)
            {
                if (library.Kind == TLibraryKind.eComponent)
                {
                    VaultComponent vaultComponent = library.MigrateComponentList.FirstOrDefault(i => i.CanBeReleased && !string.IsNullOrEmpty(i.FolderGuid));
                    if (vaultComponent == null) continue;
                    return vaultComponent.FolderGuid;
                }
                else
                {
                    foreach (VaultComponent vaultComponent in library.MigrateComponentList)
                    {
                        if (!vaultComponent.CanBeReleased) continue;
                        LibraryModel libraryModel = vaultComponent.Models.FirstOrDefault(i => !string.IsNullOrEmpty(i.FolderGuid));
                        if (libraryModel != null)
                        {
                            return libraryModel.FolderGuid;
                        }
                    }
                }
            }

            return string.Empty;
        }

        private void UpdateShowInVaultExplorerButtonState()
        {
            // The button shows only when a folder GUID was found after a successful run.
            btnShowInVaultExplorer.Visible = !string.IsNullOrEmpty(this.showInVaultExplorerFolderGuid);
        }

        /// <summary>
        /// Creates a new migrator on each click; the Stop button acts on this field. Prepare runs
        /// before the checks, and template preparation takes its life-cycle and naming-scheme GUIDs
        /// from this migrator. Any failing step returns at once and leaves the current tab
        /// unchanged.
        /// </summary>
        private void BtnMigrate_Click(object sender, EventArgs e)
        {
            if (!CheckLoginToVault()) return;

            List<Library> libraryList = GetLibraryListToMigrate();

            migrator = new Migrator(Helper.GetCurrentVault(), Helper.GetCurrentSearchTemplatesService(),
                Supplier, new ReportUpdated(this.UpdateReportHandler), new OnProgress(this.ProgressHandler));

            if (!migrator.Prepare(libraryList)) return;
            if (!CheckTopLevelFolderCreationAccessRight()) return;
            if (!CheckModifyFoldersAccessRights()) return;
            if (!ConfirmStartMigrationWithErrorComponents()) return;
            if (!CheckMigratePinMapping()) return;
            if (!CheckSkipSimulationParameters()) return;
            if (!CheckMigratePartChoiceAvailability()) return;
            if (!CheckEmptyComponentType()) return;
            if (!PrepareComponentTemplateInformation(migrator.GetComponentTemplateLifeCycleDefinitionGuid(), migrator.GetComponentTemplateRevisionNamingSchemeGuid())) return;
            
            // Stops the background model-data loading before the migration begins.
            CancelAsyncLoadModelVaultDataList();

            LoadReportColumnVisibility();
            SetSelectedTabItem(this.bvtiMigration);
            // Lets pending UI messages, such as the tab switch, be handled before Run, which is
            // called synchronously here on the UI thread.
            Application.DoEvents();
            vaultSettingsStorage.SaveSettings();

            // The GUID is cleared first, so a failed run leaves the Show in Vault Explorer button
            // hidden.
            showInVaultExplorerFolderGuid = string.Empty;
            if (migrator.Run())
            {
                showInVaultExplorerFolderGuid = GetFirstComponentFolderGuid(libraryList);
            }

            // The run is marked complete and the report is moved to the final panel whether or not
            // Run succeeded.
            isMigrateCompleted = true;
            gcReport.Parent = pnlFinalReportHolder;
            UpdateShowInVaultExplorerButtonState();
            SetSelectedTabItem(this.bvtiReport);
        }

        /// <summary>
        /// Skips the vault query when every needed top-level folder already exists. Otherwise it
        /// fetches the operations with an empty id and role and looks up the top-level folder
        /// creation operation by its GUID. It returns true only if that operation exists and allows
        /// create.
        /// </summary>
        private bool CheckTopLevelFolderCreationAccessRight()
        {
            if (IsAllTopLevelFoldersExists()) return true;

            DXP.IEDMS_Vault vault = Helper.GetCurrentVault();
            string id = string.Empty;
            string roleString = string.Empty;
            bool includeInherited = false;
            DXP.IULB_OperationsResult operationsResult = DXP.IEDMS_VaultHelper.GetOperations(vault, id, roleString, includeInherited, new DXP.TEDMS_VaultFlagSet(new DXP.TEDMS_VaultFlag[1]), null, null);

            if (!DXP.IEDM_AsyncBasicResultHelper.GetResult(operationsResult).GetSuccess())
            {
                string message = "Check 'Top Level Folder Creation' access right error: " + DXP.IEDM_AsyncBasicResultHelper.GetResult(operationsResult).GetMessage();
                Helper.ShowError(message);
                return false;
            }

            DXP.IULB_Operation operation = DXP.IULB_OperationsResultHelper.GetOperationByGUID(operationsResult, Helper.TopLevelFolderCreationAccessRightGuid);
            if (operation == null || !((DXP.IEDM_ShareableRecord)operation).GetCanCreate())
            {
                String caption = "You do not have access right to create top level folder";
                Helper.ShowError(caption);
                return false;
            }

            return true;
        }

        private bool IsAllTopLevelFoldersExists()
        {
            List<Library> libraryList = GetLibraryListToMigrate();

            // The preview tree's root nodes name the top-level folders the migration will use.
            List<string> topLevelFolderNameList = tlPreview.Nodes.Select(i => (string)i.GetValue(colPreviewFolderName)).ToList();

            bool needCreateTemplates = Helper.IsNeedCreateTemplates(libraryList);
            // "Managed Content" and "Components" are added only when templates or models are to be
            // created, and only if they are not already listed.
            if (needCreateTemplates && !topLevelFolderNameList.Contains("Managed Content")) topLevelFolderNameList.Add("Managed Content");

            bool needCreateModels = Helper.IsNeedCreateModels(libraryList);
            if (needCreateModels && !topLevelFolderNameList.Contains("Components")) topLevelFolderNameList.Add("Components");

            foreach (string topLevelFolderName in topLevelFolderNameList)
            {
                DXP.IULB_Folder folder = DXP.IEDMS_VaultHelper.FolderByHRID(Helper.GetCurrentVault(), topLevelFolderName, string.Empty);
                // Returns false at the first folder that the current vault can't find by HRID.
                if (folder == null) return false;
            }

            return true;
        }

        /// <summary>
        /// Collects the distinct folder paths of the migrated components, plus the fixed template
        /// and model paths when these are needed. For each path, the deepest existing folder on it
        /// must allow both create and update. A path with no existing folder at all is not checked
        /// here.
        /// </summary>
        private bool CheckModifyFoldersAccessRights()
        {
            List<Library> libraryList = GetLibraryListToMigrate();

            List<string> folderPathList = new List<string>();
            foreach (Library library in libraryList)
            {
                List<string> libFolderPathList = library.MigrateComponentList.Select(i => i.FolderPath).Where(i => !string.IsNullOrEmpty(i)).Distinct().ToList();
                folderPathList.AddRange(libFolderPathList);
            }

            if (Helper.IsNeedCreateTemplates(libraryList)) folderPathList.Add("Managed Content\\Templates\\Component Templates");
            if (Helper.IsNeedCreateModels(libraryList))
            {
                folderPathList.Add("Components\\Models\\Symbols");
                folderPathList.Add("Components\\Models\\Footprints");
                folderPathList.Add("Components\\Models\\Simulation");
            }

            folderPathList = folderPathList.Distinct().ToList();

            foreach (string folderPath in folderPathList)
            {
                string lastExistsFolderPath = string.Empty;
                DXP.IULB_Folder lastFolder = Helper.GetLastExistsFolder(Helper.GetCurrentVault(), folderPath, out lastExistsFolderPath);
                if (lastFolder != null)
                {
                    if (!((DXP.IEDM_ShareableRecord)lastFolder).GetCanCreate() || !((DXP.IEDM_ShareableRecord)lastFolder).GetCanUpdate())
                    {
                        Helper.ShowError(string.Format("You do not have access right to modify folder '{0}'", lastExistsFolderPath));
                        return false;
                    }
                }
            }

            return true;
        }

        private void BtnBackToConfigureMigration_Click(object sender, EventArgs e)
        {
            // Stops the background loading before returning to the configuration tab.
            CancelAsyncLoadModelVaultDataList();
            this.SetSelectedTabItem(this.bvtiConfigureMigration);
        }

        private void BtnMigrateStop_Click(object sender, EventArgs e)
        {
            // Does nothing until a migration has been started, because migrator is only set by the
            // Migrate click.
            if (migrator != null) migrator.Stop();
        }

        MigrateLibraryBinding GetSelectedLibraryBindingForConfiguration()
        {
            // Uses the focused row's data-source index. It returns null when no row is focused (a
            // negative index) or when the index lies past the end of the binding list.
            int rowIndex = gvMigrateLibraries.GetFocusedDataSourceRowIndex();
            if (rowIndex < 0 || rowIndex > migrateLibraryBindingList.Count - 1) return null;

            return migrateLibraryBindingList[rowIndex];
        }

        /// <summary>
        /// Returns null in the same cases as the binding lookup.
        /// </summary>
        Library GetSelectedLibraryForConfiguration()
        {
            MigrateLibraryBinding migrateLibraryBinding = GetSelectedLibraryBindingForConfiguration();
            if (migrateLibraryBinding == null) return null;
            return migrateLibraryBinding.Library;
        }

        LibrarySettings GetSelectedLibrarySettingsForConfiguration()
        {
            MigrateLibraryBinding migrateLibraryBinding = GetSelectedLibraryBindingForConfiguration();
            if (migrateLibraryBinding == null) return null;
            return migrateLibraryBinding.Settings;
        }

        private void GvMigrateLibraries_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Refreshes the configuration controls and the parameter mapping for the newly focused
            // library.
            this.SetConfigureMigrationControlsState();
            this.UpdateSelectedParameterMapping();
        }
    }
}
