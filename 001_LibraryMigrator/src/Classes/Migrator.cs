/*
 * Migrates component and model libraries into a vault in two calls: Prepare caches the vault's
 * lifecycle definitions and revision naming schemes by content type and checks that every content
 * type the libraries need has one, and Run then does the work. Run creates the general folders,
 * then creates component-type tag hierarchies and releases component templates, then releases each
 * library in turn: folders, models, components, folder parameters, a saved search, part choices
 * and an Item Manager mapping rule. Early steps write GUIDs and flags onto the shared
 * VaultComponent, LibraryModel and ComponentTemplate objects, such as FolderGuid,
 * ComponentTypeGuid, IsReleased and the template folder GUID, and later steps read them, so the
 * order of calls matters. Progress is counted up front and advanced per batch. Report rows carry
 * increasing ids and are updated in place. Stop only sets a flag, which CheckStopped turns into a
 * StopException that each step lets through to Run.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.Serialization.Json;
using System.Runtime.InteropServices;
using PartCatalog.Contracts;
using PartCatalog.Contracts.Data;
using Altium.Common.ServiceModel;
using ComponentLib;

namespace LibraryMigrator.Classes
{
    /// <summary>
    /// Instance state is never reset. The lookup dictionaries only gain entries, reportDataId keeps
    /// counting and isStopped stays true once set. Calling Prepare again on the same instance
    /// therefore keeps the entries found first, and after a confirmed stop any later Run ends at
    /// its first CheckStopped.
    /// </summary>
    public class Migrator
    {
        /// <summary>
        /// These three names are the folder parameters that SetFolderAttributes writes so that a
        /// component folder points at its component template: the vault GUID and the template's
        /// item and revision GUIDs. Only the presence of the revision parameter decides whether all
        /// three are added.
        /// </summary>
        private const string CTemplateVaultGUID  = "TemplateVaultGUID";    
        private const string CTemplateItemGUID = "TemplateItemGUID";
        private const string CTemplateRevisionGUID = "TemplateRevisionGUID";
        /// <summary>
        /// This folder parameter holds the naming scheme. SetFolderAttributes adds it when it is
        /// missing and fills it when its default value is empty, and it never replaces a value that
        /// is already set.
        /// </summary>
        private const string CNamingScheme = "$$!NAMING_SCHEME!$$";
        /// <summary>
        /// SetFolderAttributes writes this as "True" on a folder once any parameter visibility is
        /// configured for that folder.
        /// </summary>
        private const string CConfigureVisibilityOnAdd = "ConfigureVisibilityOnAdd";
        /// <summary>
        /// This is the format for per-parameter visibility folder parameters: a visible parameter
        /// named Value becomes ParameterVisibility_Value.
        /// </summary>
        private const string CFmtParameterVisibility = "ParameterVisibility_{0}";
        
        /// <summary>
        /// This folder parameter lists the visible columns, joined by commas. LifeCycle and Comment
        /// below are always added to that list, are appended to saved searches when missing, and
        /// Comment is always a template parameter.
        /// </summary>
        private const string FolderParamVisibleColumns = "VisibleColumns";
        private const string ComponentParamLifeCycle = "LifeCycle";
        private const string ComponentParamComment = "Comment";

        /// <summary>
        /// Stop treats this dialog result as confirmation. Any other result leaves the migration
        /// running.
        /// </summary>
        private const int CTaskDialogResultCustomResult = 100;

        /// <summary>
        /// These content-type GUIDs are the keys of the lifecycle and naming-scheme dictionaries. A
        /// definition that is not controlled per content type is stored under all five of them.
        /// </summary>
        private const string CContentTypeComponentGuid = "CB3C11C4-E317-11DF-B822-12313F0024A2";
        private const string CContentTypeComponentTemplateGuid = "D26647D6-2546-4945-852E-CDE06B7E55AD";
        private const string CContentTypeModelSymbolGuid = "CB22DA24-E317-11DF-B822-12313F0024A2";
        private const string CContentTypeModelFootprintGuid = "CB09A478-E317-11DF-B822-12313F0024A2";
        private const string CContentTypeModelSimulationGuid = "CB8A2ED6-E317-11DF-B822-12313F0024A2";

        /// <summary>
        /// These folder type GUIDs are passed to Helper.CreateFolderWithType, both as the type of
        /// the folder to create and as the type of its root.
        /// </summary>
        private const string CFolderTypeTemplateFolderGuid = "CB449B31-5EA7-460D-BA8D-03E27DE04F84";
        private const string CFolderTypeGeneralFolderGuid = "28E8A24F-56A4-4384-93B1-BEC0FB2687AD";
        private const string CFolderTypeComponentFolderGuid = "89B6B381-D64E-456E-BF2A-E08CBB186A84";
        private const string CFolderTypeModelSchFolderGuid = "CA9FB298-E317-11DF-B822-12313F0024A2";
        private const string CFolderTypeModelPcbFolderGuid = "CA868FAC-E317-11DF-B822-12313F0024A2";
        private const string CFolderTypeModelSimFolderGuid = "6F88FE8D-EA44-4A12-AA14-209931C6EBA9";

        /// <summary>
        /// Component types are read and created as a tag hierarchy under this tag family.
        /// </summary>
        private const string CCompTypeFamilyGuid = "4D9E8D0B-5C9B-43FD-8668-DD6BDD97C109";
        /// <summary>
        /// This is the type given to the Comment and LifeCycle search parameters in
        /// CreateSavedSearch. It holds the same value as the template parameter type on the next
        /// line.
        /// </summary>
        private const string CSearchComponentParameterText = "4884412E-AAD1-4E69-922A-23C1C75250B1";
        private const string CContentTypeParameterLibComponentGuid = "4884412E-AAD1-4E69-922A-23C1C75250B1";
        /// <summary>
        /// Manufacturer part choices are filed under this part source, because they are not looked
        /// up through a supplier.
        /// </summary>
        private const string CDefaultPartSourceGuid = "7A819525-F41E-4ADC-9CD0-9D9FA8B5FCE8";

        /// <summary>
        /// These entity kinds are passed to ReleaseEntityList: one for each model release method,
        /// and CMPT for component templates.
        /// </summary>
        private const string CModelSymbolKind = "SCHLIB";
        private const string CModelFootprintKind = "PCBLIB";
        private const string CModelSimKind = "SIMMODEL";
        private const string CFileTypeComponentTemplateKind = "CMPT";
        /// <summary>
        /// This parameter name carries a hash value on released footprints, simulation models and
        /// component templates.
        /// </summary>
        private const string CCompParamModelHash = "altium.hash";
        private const string CCompParamSymbolName = "Symbol Name";
        /// <summary>
        /// The same string serves as both the data type and the name of a template's component-type
        /// entry.
        /// </summary>
        private const string CCompParamTypeComponentType = "ComponentType";
        private const string CCompParamComponentType = "ComponentType";

        /// <summary>
        /// These are the PartChoice Type values: "cached" for parts matched through the supplier,
        /// and "manufacturer part" for choices built straight from mapped fields.
        /// </summary>
        private const int CPartChoiceTypeCached = 1;
        private const int CPartChoiceTypeManufacturerPart = 4;

        /// <summary>
        /// The vault is used for every vault read and write. The release helpers also receive it as
        /// an argument.
        /// </summary>
        private DXP.IEDMS_Vault vault;
        private DXP.IEDMS_SearchTemplatesService searchTemplatesService;
        private DXP.IEDesignDataInterface designData;
        private SCH.ISupplier supplier;
        /// <summary>
        /// This handler may be null, and UpdateReport then drops rows without error.
        /// FireNextProgressEvent treats a null progressHandler the same way.
        /// </summary>
        private ReportUpdated reportUpdatedHandler;
        /// <summary>
        /// This is the last report row id handed out. CreateReportData increments it before use, so
        /// ids start at 1.
        /// </summary>
        private int reportDataId;
        /// <summary>
        /// Stop sets this flag and only CheckStopped reads it. A stop therefore takes effect at the
        /// next checkpoint, not in the middle of a vault call.
        /// </summary>
        private bool isStopped;
        /// <summary>
        /// Prepare sets this list and Run reads it, so Prepare must succeed before Run is called.
        /// </summary>
        private List<Library> libraryList;
        private OnProgress progressHandler;
        private int currentProgressItem;
        private int allProgressItemsCount;
        private DateTime progressStarted;

        /// <summary>
        /// CreateGeneralFolderStructure sets this when templates are needed, and
        /// ReleaseComponentTemplates uses it as the folder of every template it releases. When no
        /// templates are needed it stays empty.
        /// </summary>
        private string componentTemplateFolderGUID = String.Empty;

        /// <summary>
        /// Both dictionaries are keyed by content-type GUID. The Load methods fill them with the
        /// first definition or scheme found for each key.
        /// </summary>
        private Dictionary<string, DXP.IULB_LifeCycleDefinition> lifeCycleDefinitionDictionary = 
            new Dictionary<string, DXP.IULB_LifeCycleDefinition>();

        private Dictionary<string, DXP.IULB_RevisionNamingScheme> revisionNamingSchemeDictionary =
            new Dictionary<string, DXP.IULB_RevisionNamingScheme>();

        /// <summary>
        /// The constructor only stores its arguments and looks up the design data module. No vault
        /// call happens until Prepare.
        /// </summary>
        public Migrator(DXP.IEDMS_Vault vault, 
            DXP.IEDMS_SearchTemplatesService searchTemplatesService, 
            SCH.ISupplier supplier, 
            ReportUpdated reportUpdatedHandler, 
            OnProgress progressHandler)
        {
            this.vault = vault;
            this.searchTemplatesService = searchTemplatesService;
            this.supplier = supplier;
            this.reportUpdatedHandler = reportUpdatedHandler;
            this.progressHandler = progressHandler;
            // The cast is direct, so a module found under this name that does not implement
            // IEDesignDataInterface throws InvalidCastException here. designData is later used in
            // ReleaseComponents to set initial revision ids.
            this.designData = (DXP.IEDesignDataInterface)DXP.IClientHelper.GetServerModuleByName(DXP.GlobalVars.Client, 
                "EDesignData");
        }

        /// <summary>
        /// Estimates the total number of progress steps before any work starts. Each
        /// FireNextProgressEvent call advances one step, so the sum here should track where those
        /// calls are made.
        /// </summary>
        private void InitProgressHandler()
        {
            this.currentProgressItem = 0;
            this.allProgressItemsCount = 1;

            foreach (Library library in this.libraryList)
            {
                // When templates are created, CreateComponentTypes fires once per library that is
                // not a model library, and ReleaseComponentTemplates once per batch of 25 new
                // templates.
                if (library.Kind != TLibraryKind.eModel && Helper.IsNeedCreateTemplates(this.libraryList))
                {
                    // The + BatchSize - 1 rounds the division up. Worked example: with a batch
                    // size of 25 and 60 non-duplicate templates, (60 + 24) / 25 = 3 template
                    // batches, plus 1 for the component types, adds 4 steps.
                    this.allProgressItemsCount += 1 + (library.ComponentTemplateList.Count(i => !i.IsDuplicate) + Helper.BatchSize - 1) / Helper.BatchSize;
                }

                // ReleaseModels fires once per model-library file key that actually releases
                // something, for component and model libraries alike.
                var modelKeyCount = library.ModelList.Count(i => !String.IsNullOrEmpty(i.Key) && i.Value.Any(j => j.IsMustBeReleased() && !j.IsDuplicate));
                
                switch (library.Kind)
                {
                    case TLibraryKind.eComponent:
                        // Only components with CanBeReleased are counted, because ReleaseLibraries
                        // sends only those to ReleaseComponents.
                        var componentList = library.MigrateComponentList.Where(i => i.CanBeReleased);
                        // Releasable components are integer-divided by BatchSize and one is added,
                        // then the model keys are added. With 60 releasable components and a batch
                        // of 25 this gives 2 + 1 = 3, plus modelKeyCount.
                        this.allProgressItemsCount += componentList.Count()/Helper.BatchSize + 1 + modelKeyCount;
                        break;
                    case TLibraryKind.eModel:
                        this.allProgressItemsCount += modelKeyCount;
                        break;
                }
            }

            // The start time is taken after counting, so elapsed and remaining times cover only
            // the migration work itself.
            this.progressStarted = DateTime.Now;
        }

        private void FireNextProgressEvent()
        {
            // Incrementing before the division keeps currentProgressItem at 1 or more, so the
            // estimate below never divides by zero.
            this.currentProgressItem++;

            if (this.progressHandler != null)
            {             
                var timeElapsed = DateTime.Now - this.progressStarted;
                var itemsRemaining = this.allProgressItemsCount - this.currentProgressItem;
                // The remaining time assumes every step takes the average time so far. After 3 of
                // 10 steps in 30 seconds, the estimate is 30 s × 7 / 3 = 70 s. If more steps fire
                // than were counted, itemsRemaining goes negative and so does the estimate.
                var timeRemaining = new TimeSpan(timeElapsed.Ticks * itemsRemaining / this.currentProgressItem);

                var data = new ProgressData
                {
                    CurrentItem = this.currentProgressItem,
                    ItemsCount = this.allProgressItemsCount,
                    ElapsedTime = timeElapsed,
                    RemainingTime = timeRemaining
                };

                this.progressHandler(data);
            }           
        }

       
        /// <summary>
        /// Run executes the three phases in a fixed order. Folder creation comes first because it
        /// records the template folder GUID that template release uses. Component types are created
        /// before libraries are released because component release and the saved search read
        /// ComponentTypeGuid.
        /// </summary>
        public bool Run()
        {
            try
            {
                // Progress is counted first, so FireNextProgressEvent has a total from the very
                // first step.
                InitProgressHandler();

                CreateGeneralFolderStructure(this.libraryList);
                CreateComponentTypesAndTemplates(this.libraryList);
                ReleaseLibraries(this.libraryList);

                return true;
            }
            catch (StopException)
            {
                // A confirmed stop ends with one "Terminated" error row, because each step
                // rethrows StopException without marking its own row.
                SendDataToReport("Terminated", string.Empty, string.Empty, "Terminated by user", ReportDataKind.rdkError);
                return false;
            }
            catch (Exception)
            {
                // Run adds no row of its own for other exceptions. The steps that rethrow mark
                // their own rows as failed first, and Run only turns the failure into false.
                return false;
            }
        }

        /// <summary>
        /// Prepare stores the list, caches lifecycle definitions and naming schemes, and then fails
        /// fast if a content type the libraries will need has none. Errors are shown to the user
        /// and become false instead of propagating, so Run should only follow a true result.
        /// </summary>
        public bool Prepare(List<Library> libraryList)
        {
            try
            {
                this.libraryList = libraryList;

                LoadLifeCycleDefinitionList();
                LoadRevisionNamingSchemeList();
                CheckRequiredLifeCycleDefinitionsAndRevisionNamingSchemes();
                return true;
            }
            catch (Exception ex)
            {
                Helper.ShowError(ex.Message);
                return false;
            }           
        }

        /// <summary>
        /// Stop asks for confirmation first. Only a result equal to CTaskDialogResultCustomResult
        /// sets the flag, and the running step then stops at its next CheckStopped by throwing
        /// StopException.
        /// </summary>
        public void Stop()
        {
            var options = new List<string> { "Yes", "No" };
            var result = Helper.RunTaskDialog("Stopping...", "Do you want to terminate migration process?",
                options, TaskDialogIcon.tiQuestion);
            if (result == CTaskDialogResultCustomResult)
            {
                this.isStopped = true;
            }
        }

        /// <summary>
        /// The lookup throws when no lifecycle definition is registered for component templates.
        /// After a successful Prepare on libraries that have templates, an entry exists, because
        /// the dictionaries only gain entries.
        /// </summary>
        public string GetComponentTemplateLifeCycleDefinitionGuid()
        {
            return GetLifeCycleDefinitionByContentTypeGuid(CContentTypeComponentTemplateGuid).GetGUID();
        }

        public string GetComponentTemplateRevisionNamingSchemeGuid()
        {
            return GetRevisionNamingSchemeByContentTypeGuid(CContentTypeComponentTemplateGuid).GetGUID();
        }

        /// <summary>
        /// The getter calls are made only for the exception they throw when an entry is missing,
        /// and their results are discarded. Each loop stops at the first library that needs the
        /// content type, so each type is checked at most once.
        /// </summary>
        private void CheckRequiredLifeCycleDefinitionsAndRevisionNamingSchemes()
        {
            foreach (var library in this.libraryList)
            {
                if (library.ComponentTemplateList.Any())
                {
                    GetLifeCycleDefinitionByContentTypeGuid(CContentTypeComponentTemplateGuid);
                    GetRevisionNamingSchemeByContentTypeGuid(CContentTypeComponentTemplateGuid);
                    break;
                }
            }

            foreach (var library in this.libraryList)
            {
                if (library.MigrateComponentList.Any())
                {
                    GetLifeCycleDefinitionByContentTypeGuid(CContentTypeComponentGuid);
                    GetRevisionNamingSchemeByContentTypeGuid(CContentTypeComponentGuid);
                    break;
                }
            }

            foreach (var library in this.libraryList)
            {
                // Model list keys are file names, and their extensions are compared ignoring case,
                // so both Lib.SchLib and LIB.SCHLIB require the symbol content type.
                var schFileName = library.ModelList.Keys.FirstOrDefault(j => String.Equals(Path.GetExtension(j),
                    ".SCHLIB", StringComparison.OrdinalIgnoreCase));
                if (!String.IsNullOrEmpty(schFileName))
                {
                    GetLifeCycleDefinitionByContentTypeGuid(CContentTypeModelSymbolGuid);
                    GetRevisionNamingSchemeByContentTypeGuid(CContentTypeModelSymbolGuid);
                    break;
                }
            }

            foreach (var library in this.libraryList)
            {
                var pcbFileName = library.ModelList.Keys.FirstOrDefault(j => String.Equals(Path.GetExtension(j),
                    ".PCBLIB", StringComparison.OrdinalIgnoreCase));
                if (!String.IsNullOrEmpty(pcbFileName))
                {
                    GetLifeCycleDefinitionByContentTypeGuid(CContentTypeModelFootprintGuid);
                    GetRevisionNamingSchemeByContentTypeGuid(CContentTypeModelFootprintGuid);
                    break;
                }
            }

            foreach (var library in this.libraryList)
            {
                var simmodelFileName = library.ModelList.Keys.FirstOrDefault(j => String.Equals(Path.GetExtension(j),
                    ".SIMMODEL", StringComparison.OrdinalIgnoreCase));
                if (!String.IsNullOrEmpty(simmodelFileName))
                {
                    GetLifeCycleDefinitionByContentTypeGuid(CContentTypeModelSimulationGuid);
                    GetRevisionNamingSchemeByContentTypeGuid(CContentTypeModelSimulationGuid);
                    break;
                }
            }
        }

        /// <summary>
        /// This reads all lifecycle definitions, including hidden ones, and fills the dictionary by
        /// content type. A failed vault call throws with the vault's message, which Prepare then
        /// shows to the user.
        /// </summary>
        private void LoadLifeCycleDefinitionList()
        {
            var result = this.vault.GetAllLifeCycleDefinitions(
                    new DXP.TEDMS_VaultFlagSet(new[] { DXP.TEDMS_VaultFlag.eVFlag_SkipPromotionModes, DXP.TEDMS_VaultFlag.eVFlag_IncludeHidden }),
                    null, 
                    null);

            if (!result.GetResult().GetSuccess())
            {
                var msg = String.Format("Load LifeCycle definition list error: {0}", result.GetResult().GetMessage());
                throw new Exception(msg);
            }

            var lifeCycleDefinitionList = result.GetLifeCycleDefinitions();

            for (int index = 0; index < lifeCycleDefinitionList.GetCount(); index++)
            {
                var item = lifeCycleDefinitionList.Get(index) as DXP.IULB_LifeCycleDefinition;
                if (item != null && !String.IsNullOrEmpty(item.GetGUID()))
                {
                    // A definition controlled per content type is registered under each content
                    // type it links to. Because Add keeps existing keys, the earliest such
                    // definition in the vault's list wins for each type.
                    if (item.GetControlPerContentType())
                    {
                        for (int i = 0; i < item.GetContentTypeLinkCount(); i++)
                        {
                            var link = item.GetContentTypeLink(i);
                            if (link != null && !String.IsNullOrEmpty(link.GetContentTypeGUID()))
                            {
                                AddToLifeCycleDefinitionDictionary(link.GetContentTypeGUID(), item);
                            }
                        }
                    }
                    else
                    {
                        // A definition that is not controlled per content type is registered under
                        // all five known content types, and the loop then ends, so later
                        // definitions are never examined. Types already filled by an earlier
                        // per-type definition keep that definition.
                        AddToLifeCycleDefinitionDictionary(CContentTypeComponentGuid, item);
                        AddToLifeCycleDefinitionDictionary(CContentTypeComponentTemplateGuid, item);
                        AddToLifeCycleDefinitionDictionary(CContentTypeModelSymbolGuid, item);
                        AddToLifeCycleDefinitionDictionary(CContentTypeModelFootprintGuid, item);
                        AddToLifeCycleDefinitionDictionary(CContentTypeModelSimulationGuid, item);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The first registration for a content type wins, and later ones for the same key are
        /// ignored without error.
        /// </summary>
        private void AddToLifeCycleDefinitionDictionary(string contentTypeGuid, DXP.IULB_LifeCycleDefinition lifeCycleDefinition)
        {
            if (!this.lifeCycleDefinitionDictionary.ContainsKey(contentTypeGuid))
            {
                this.lifeCycleDefinitionDictionary.Add(contentTypeGuid, lifeCycleDefinition);
            }
        }

        /// <summary>
        /// This mirrors LoadLifeCycleDefinitionList for revision naming schemes, including stopping
        /// after the first scheme that is not controlled per content type.
        /// </summary>
        private void LoadRevisionNamingSchemeList()
        {
            var result = this.vault.GetAllRevisionNamingSchemes(
                    new DXP.TEDMS_VaultFlagSet(new[] { DXP.TEDMS_VaultFlag.eVFlag_SkipPromotionModes, DXP.TEDMS_VaultFlag.eVFlag_IncludeHidden }),
                    null,
                    null);

            if (!result.GetResult().GetSuccess())
            {
                var msg = String.Format("Load revision naming scheme list error: {0}", 
                    result.GetResult().GetMessage());
                throw new Exception(msg);
            }

            var revisionNamingSchemeList = result.GetRevisionNamingSchemes();

            for (int index = 0; index < revisionNamingSchemeList.GetCount(); index++)
            {
                var item = revisionNamingSchemeList.Get(index) as DXP.IULB_RevisionNamingScheme;
                if (item != null && !String.IsNullOrEmpty(item.GetGUID()))
                {
                    if (item.GetControlPerContentType())
                    {
                        for (int i = 0; i < item.GetContentTypeLinkCount(); i++)
                        {
                            var link = item.GetContentTypeLink(i);
                            if (link != null && !String.IsNullOrEmpty(link.GetContentTypeGUID()))
                            {
                                AddToRevisionNamingSchemeDictionary(link.GetContentTypeGUID(), item);
                            }
                        }
                    }
                    else
                    {
                        AddToRevisionNamingSchemeDictionary(CContentTypeComponentGuid, item);
                        AddToRevisionNamingSchemeDictionary(CContentTypeComponentTemplateGuid, item);
                        AddToRevisionNamingSchemeDictionary(CContentTypeModelSymbolGuid, item);
                        AddToRevisionNamingSchemeDictionary(CContentTypeModelFootprintGuid, item);
                        AddToRevisionNamingSchemeDictionary(CContentTypeModelSimulationGuid, item);
                        break;
                    }
                }
            }
        }

        private void AddToRevisionNamingSchemeDictionary(string contentTypeGuid, DXP.IULB_RevisionNamingScheme revisionNamingScheme)
        {
            if (!this.revisionNamingSchemeDictionary.ContainsKey(contentTypeGuid))
            {
                this.revisionNamingSchemeDictionary.Add(contentTypeGuid, revisionNamingScheme);
            }
        }

        /// <summary>
        /// The exception names the content type in readable form rather than by GUID. Prepare's
        /// check uses this lookup, and so does every release step that needs a definition.
        /// </summary>
        private DXP.IULB_LifeCycleDefinition GetLifeCycleDefinitionByContentTypeGuid(string contentType)
        {
            if (!this.lifeCycleDefinitionDictionary.ContainsKey(contentType))
            {
                throw new Exception(String.Format("LifeCycle definition for content type '{0}' not found", 
                    Helper.GetContentTypeNameByGuid(contentType)));
            }

            return this.lifeCycleDefinitionDictionary[contentType];
        }

        private DXP.IULB_RevisionNamingScheme GetRevisionNamingSchemeByContentTypeGuid(string contentType)
        {
            if (!this.revisionNamingSchemeDictionary.ContainsKey(contentType))
            {
                throw new Exception(String.Format("Revision naming scheme for content type '{0}' not found", 
                    Helper.GetContentTypeNameByGuid(contentType)));
            }

            return this.revisionNamingSchemeDictionary[contentType];
        }
        
        /// <summary>
        /// For every library that is not a model library, this creates the component types and then
        /// releases the library's templates. When Helper.IsNeedCreateTemplates is false, nothing
        /// happens, including type creation. ComponentTypeGuid then stays as it was on each
        /// component, and that value later decides tagging in ReleaseComponents and whether
        /// CreateSavedSearch runs.
        /// </summary>
        private void CreateComponentTypesAndTemplates(List<Library> libraryList)
        {
            this.CheckStopped();
            if (!Helper.IsNeedCreateTemplates(libraryList))
            {
                return;
            }

            foreach (var library in libraryList)
            {
                this.CheckStopped();

                if (library.Kind != TLibraryKind.eModel)
                {
                    CreateComponentTypes(library.MigrateComponentList, library.Name);

                    if (library.ComponentTemplateList.Any()) 
                    {
                        this.CheckStopped();
                        ReleaseComponentTemplates(library.ComponentTemplateList, library.Name);
                    }
                }
            }
        }

        /// <summary>
        /// This creates or reuses the folder at folderPath and returns its GUID. A null folder
        /// counts as a failure. Any error marks the row and is rethrown, which makes Run return
        /// false.
        /// </summary>
        private String CreateGeneralFolder(
            string folderPath, 
            string targetFolderType, 
            string rootFolderType, 
            string infoMessage)
        {
            var reportData = CreateReportData(infoMessage, folderPath, String.Empty, String.Empty);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                bool created;
                var folder = Helper.CreateFolderWithType(this.vault, folderPath, targetFolderType, rootFolderType, out created);
                if (folder == null)
                {
                    throw new Exception(infoMessage + " error");
                }

                // A folder that already existed is reported through Details only, and the row
                // keeps the state it was given before.
                if (created)
                {
                    reportData.SetStateSuccess();
                }
                else
                {
                    reportData.Details = "Already created. Used existing.";
                }

                UpdateReport(reportData);

                return folder.GetGUID();
            }
            catch (Exception ex)
            {
                reportData.SetStateError(ex.Message);
                UpdateReport(reportData);

                throw;
            }  
        }

        /// <summary>
        /// The template folder is created only when templates are needed, and the models folder
        /// only when models are. Only the template folder GUID is kept, for
        /// ReleaseComponentTemplates to use.
        /// </summary>
        private void CreateGeneralFolderStructure(List<Library> libraryList)
        {
            var reportData = CreateReportData("Create general folder structure", String.Empty, String.Empty, String.Empty,
                ReportDataKind.rdkNormal, ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                if (Helper.IsNeedCreateTemplates(libraryList))
                {
                    componentTemplateFolderGUID = CreateGeneralFolder(
                                                    @"Managed Content\Templates\Component Templates",
                                                    CFolderTypeTemplateFolderGuid,
                                                    CFolderTypeGeneralFolderGuid,
                                                    "Create component templates folder");
                }

                if (Helper.IsNeedCreateModels(libraryList))
                {
                    CreateGeneralFolder(
                        @"Components\Models",
                        CFolderTypeGeneralFolderGuid,
                        CFolderTypeComponentFolderGuid,
                        "Create component models folder");
                }

                reportData.SetStateSuccess();
                UpdateReport(reportData);
            }   
            catch (StopException)
            {
                // StopException is rethrown before the general catch, so a stop is not recorded as
                // a folder error.
                throw;
            }
            catch (Exception ex)
            {
                reportData.SetStateError(ex.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Each absent model is reported once even when many components reference it, matching on
        /// name, kind and source path while ignoring case. One warning then follows per skipped
        /// component, with its errors joined by spaces.
        /// </summary>
        private void ReportSkippedComponentList(List<VaultComponent> componentList)
        {
            var skippedModelList = new List<AbsentLibraryModel>();
            foreach (var component in componentList)
            {
                foreach (var absentModel in component.AbsentModels)
                {
                    var model = skippedModelList.FirstOrDefault(i => String.Equals(i.Name, absentModel.Name, StringComparison.OrdinalIgnoreCase)
                    && String.Equals(i.Kind, absentModel.Kind, StringComparison.OrdinalIgnoreCase)
                    && String.Equals(i.SourceLibraryPath, absentModel.SourceLibraryPath, StringComparison.OrdinalIgnoreCase));

                    if (model == null)
                    {
                        skippedModelList.Add(absentModel);
                    }
                }
            }

            foreach (var model in skippedModelList)
            {
                SendDataToReport("Model skipped", 
                    String.Format("{0} ({1})", model.Name, model.Kind),
                    string.Empty,
                    String.Format("Not found in '{0}' library", model.SourceLibraryPath),
                    ReportDataKind.rdkWarning);
            }
            
            foreach (var component in componentList)
            {
                SendDataToReport("Component skipped", component.Name,
                    string.Empty, String.Join(" ", component.Errors), ReportDataKind.rdkWarning);
            }
        }

        /// <summary>
        /// Libraries are released one at a time. A failure other than a stop is written to that
        /// library's row, and the loop moves on to the next library, so one broken library does not
        /// end the run. A stop propagates to Run.
        /// </summary>
        private void ReleaseLibraries(List<Library> libraryList)
        {
            this.CheckStopped();

            foreach (var library in libraryList)
            {
                this.CheckStopped();

                var reportData = CreateReportData(String.Format("Migrate {0} library", library.Name), String.Empty,
                    String.Empty, String.Empty, ReportDataKind.rdkNormal, ReportMessageType.rmkGeneral);
                try
                {
                    reportData.SetStateInProgress();
                    UpdateReport(reportData);

                    switch (library.Kind)
                    {
                        case TLibraryKind.eComponent:
                            // Components without CanBeReleased are reported as skipped, with their
                            // reasons. Only the others go to ReleaseComponentLibrary.
                            var skippedList = library.MigrateComponentList.Where(i => !i.CanBeReleased).ToList();
                            if (skippedList.Any())
                            {
                                SendDataToReport("Select component list to skip", string.Empty, String.Empty,
                                    String.Format("Component count: {0}", skippedList.Count), ReportDataKind.rdkNormal);

                                ReportSkippedComponentList(skippedList);
                            }

                            var componentList = library.MigrateComponentList.Where(i => i.CanBeReleased).ToList();
                            SendDataToReport("Select component list to migrate", String.Empty, String.Empty,
                                    String.Format("Component count: {0}", componentList.Count),
                                    ReportDataKind.rdkNormal);

                            if (componentList.Any())
                            {
                                ReleaseComponentLibrary(library, componentList);
                            }
                            break;

                        case TLibraryKind.eModel:
                            // Model libraries also carry their entries in MigrateComponentList.
                            // Here it is used only for the skip report and the counts, and
                            // ReleaseModelLibrary then releases from library.ModelList.
                            var skippedModel = library.MigrateComponentList.Where(i => !i.CanBeReleased).ToList();
                            if (skippedModel.Any())
                            {
                                SendDataToReport("Select model list to skip", string.Empty, 
                                    String.Empty,
                                    String.Format("Model count: {0}", skippedModel.Count), 
                                    ReportDataKind.rdkNormal);

                                ReportSkippedComponentList(skippedModel);
                            }
                           
                            var modelList = library.MigrateComponentList.Where(i => i.CanBeReleased).ToList();
                            SendDataToReport("Select model list to migrate", string.Empty, 
                                String.Empty,
                                String.Format("Model count: {0}", modelList.Count), 
                                ReportDataKind.rdkNormal);

                            // When no entry can be released, the model library's folders and
                            // models are not created at all.
                            if (modelList.Any())
                            {                              
                                ReleaseModelLibrary(library);
                            }
                            break;
                    }
                    
                    reportData.SetStateSuccess();
                    UpdateReport(reportData);               
                }
                catch (StopException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    reportData.SetStateError(ex.Message);
                    UpdateReport(reportData);
                }
            }
        }

        /// <summary>
        /// Every distinct, non-empty ComponentTypeName in the list is made to exist as a tag path
        /// in the component-type family. The leaf tag's GUID is written into ComponentTypeGuid of
        /// each component with that name. One progress step fires after all types succeed. A
        /// failure marks both the type row and the library row and is rethrown.
        /// </summary>
        private void CreateComponentTypes(List<VaultComponent> componentList, string libraryName)
        {
            var reportData = CreateReportData(String.Format("Create component types for '{0}' library", libraryName),
                String.Empty, String.Empty, String.Empty, ReportDataKind.rdkNormal, ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var result = DXP.IEDMS_VaultHelper.GetTagsForTagFamily(this.vault,
                        CCompTypeFamilyGuid,
                        new DXP.TEDMS_VaultFlagSet(new[] { DXP.TEDMS_VaultFlag.eVFlag_SkipPromotionModes, DXP.TEDMS_VaultFlag.eVFlag_IncludeHidden }),
                        null,
                        null);

                if (!result.GetResult().GetSuccess())
                {
                    throw new Exception(string.Format("Get existent component type list: {0}", 
                        result.GetResult().GetMessage()));
                }

                // tagList holds every existing tag of the family and gains each tag created below.
                // Later type names that share a prefix therefore find the tag instead of creating
                // it a second time.
                var tagList = result.GetTags();
                var componentTypeList = componentList.Select(i => i.ComponentTypeName)
                    .Distinct()
                    .Where(j => !string.IsNullOrEmpty(j))
                    .ToList();

                foreach (var componentType in componentTypeList)
                {
                    var reportDataTag = CreateReportData("Create component type", componentType,
                        componentType, String.Empty);
                    try
                    {
                        reportDataTag.SetStateInProgress();
                        UpdateReport(reportDataTag);

                        bool created = false;

                        // Worked example: "Passive\Resistor\SMD" yields three levels. Passive is
                        // looked up among root tags, Resistor among the children of Passive, and
                        // SMD among the children of Resistor, and whichever is missing is created.
                        // Empty segments, as in "A\\B", are skipped, so B hangs directly under A.
                        var hiers = componentType.Trim().Split(new[] { '\\' });
                        DXP.IULB_Tag currentNode = null;
                        DXP.IULB_Tag parentNode = null;

                        foreach (var code in hiers) {
                            if (!String.IsNullOrEmpty(code))
                            {
                                currentNode = FindTag(tagList, code, parentNode == null ? string.Empty : parentNode.GetGUID());

                                if (currentNode == null)
                                {
                                    currentNode = DXP.IEDMS_VaultHelper.CreateTag(this.vault);
                                    // New tag GUIDs are uppercase, the same form used for every
                                    // GUID generated in this class.
                                    currentNode.SetGUID(Guid.NewGuid().ToString().ToUpper());
                                    currentNode.SetHRID(code);
                                    currentNode.SetTagFamilyGUID(CCompTypeFamilyGuid);
                                    currentNode.SetParentTagGUID(parentNode == null ? string.Empty : parentNode.GetGUID());

                                    var list = DXP.IEDMS_VaultHelper.CreateInterfaceList(this.vault);
                                    list.Add(currentNode);

                                    // Tags are added one at a time because each child needs its
                                    // parent's GUID, and the parent must already have been added.
                                    var addResult = this.vault.AddTags(
                                        list,
                                        new DXP.TEDMS_VaultFlagSet(DXP.TEDMS_VaultFlag.eVFlag_SkipPromotionModes),
                                        null,
                                        null);

                                    if (!addResult.GetResult().GetSuccess())
                                    {
                                        var errMsg = addResult.GetResult().GetMessage();
                                        // The vault's invalid-HRID message is replaced with one
                                        // that names the offending segment. Other failures pass
                                        // the vault's own message through.
                                        if (!String.IsNullOrEmpty(errMsg) && 
                                        errMsg.StartsWith("Invalid tag HRID.", StringComparison.OrdinalIgnoreCase))
                                        {
                                            throw new Exception(String.Format("Unallowable component type name '{0}'", code));
                                        }
                                        else
                                        {
                                            throw new Exception(errMsg);
                                        }
                                    }

                                    created = true;
                                    tagList.Add(currentNode);
                                }

                                parentNode = currentNode;
                            }
                        }

                        // currentNode is null only when every segment was empty. In that case no
                        // component receives a type GUID.
                        if (currentNode != null)
                        {
                            foreach (var item in componentList)
                            {
                                // This match is exact and case-sensitive, while FindTag ignores
                                // case. Two type names that differ only in case therefore share
                                // tags, but each name assigns its GUID only to the components
                                // spelled exactly that way.
                                if (!String.IsNullOrEmpty(item.ComponentTypeName) &&
                                    item.ComponentTypeName.Equals(componentType))
                                {
                                    item.ComponentTypeGuid = currentNode.GetGUID();
                                }
                            }
                        }

                        if (created)
                        {
                            reportDataTag.SetStateSuccess();
                            UpdateReport(reportDataTag);
                        }
                        else
                        {
                            reportDataTag.Details = "Already created. Used existing.";
                            UpdateReport(reportDataTag);
                        }                  
                    }
                    catch (StopException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        reportDataTag.SetStateError(ex.Message);
                        UpdateReport(reportDataTag);
                        throw;
                    }
                }

                reportData.SetStateSuccess();
                UpdateReport(reportData);
                FireNextProgressEvent();
            }
            catch (StopException)
            {
                throw;
            }
            catch(Exception ex)
            {
                reportData.SetStateError(ex.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// This is a linear search over the tag list by HRID, ignoring case. A root search, with an
        /// empty parent GUID, matches only tags that have no parent. Otherwise the tag's parent
        /// GUID must equal parentTagGuid, also ignoring case. Because &amp;&amp; binds tighter than
        /// ||, the condition reads as exactly those two cases.
        /// </summary>
        private DXP.IULB_Tag FindTag(DXP.IInterfaceList tagList, string tagName, string parentTagGuid)
        {
            for (int index = 0; index < tagList.GetCount(); index++)
            {
                var item = tagList.Get(index) as DXP.IULB_Tag;
                if (item != null && !String.IsNullOrEmpty(item.GetHRID()) &&
                    item.GetHRID().Equals(tagName, StringComparison.OrdinalIgnoreCase))
                {
                    if (String.IsNullOrEmpty(parentTagGuid) && String.IsNullOrEmpty(item.GetParentTagGUID()) ||
                        !String.IsNullOrEmpty(parentTagGuid) && String.Equals(item.GetParentTagGUID(), parentTagGuid,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        return item;
                    }
                }
            }
            return null;
        }  

        /// <summary>
        /// Component folders are created first, then one folder per model folder path. Each
        /// folder's GUID is written into FolderGuid of the components or models it holds, and
        /// ReleaseModels and ReleaseComponents rely on those GUIDs. componentList is null for model
        /// libraries, which have only model folders.
        /// </summary>
        private void CreateLibraryFolderStructure(Library library, List<VaultComponent> componentList)
        {
            var reportData = CreateReportData("Create library folder structure", string.Empty, String.Empty, String.Empty);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                int index = 0;

                var modelFolderList = new Dictionary<string, List<LibraryModel>>();
                List<LibraryModel> modelList;

                foreach (var modelLibraryName in library.ModelList.Keys)
                {
                    foreach (var model in library.ModelList[modelLibraryName])
                    {
                        // Duplicate models and models without a FolderPath are left out of the
                        // grouping, so they get no FolderGuid here.
                        if (!model.IsDuplicate && !String.IsNullOrEmpty(model.FolderPath))
                        {
                            modelList = null;
                            if (modelFolderList.ContainsKey(model.FolderPath))
                            {
                                modelList = modelFolderList[model.FolderPath];
                            }
                            else
                            {
                                modelList = new List<LibraryModel>();
                                modelFolderList.Add(model.FolderPath, modelList);
                            }

                            modelList.Add(model);               
                        }
                    }
                }

                // count adds the model folders to the component folders, and index runs across
                // both loops, so the row shows one position out of the combined total.
                var count = modelFolderList.Count();

                if (componentList != null)
                {
                    var componentFolderList = componentList.Select(i => i.FolderPath)
                        .Where(i => !String.IsNullOrEmpty(i))
                        .Distinct()
                        .ToList();
                    count += componentFolderList.Count();

                    foreach (var folderPath in componentFolderList)
                    {                        
                        index++;
                        reportData.SetStateInProgress(index, count);
                        UpdateReport(reportData);

                        var reportDataFolder = CreateReportData("Create component folder",
                            folderPath, String.Empty, String.Empty);
                        try
                        {
                            reportDataFolder.SetStateInProgress();
                            UpdateReport(reportDataFolder);

                            bool created = false;
                            var folder = Helper.CreateFolderWithType(vault, folderPath,
                                    CFolderTypeComponentFolderGuid,
                                    CFolderTypeComponentFolderGuid, out created);

                            if (folder != null)
                            {
                                // GUIDs are assigned by exact path comparison, like the Distinct
                                // above, so paths that differ only in case become separate
                                // folders.
                                var componentFolderItemList = componentList.Where(i => String.Equals(i.FolderPath, folderPath))
                                    .ToList();
                                foreach (var item in componentFolderItemList)
                                {
                                    item.FolderGuid = folder.GetGUID();
                                }
                            }

                            if (created)
                            {
                                reportDataFolder.SetStateSuccess();
                            }
                            else
                            {
                                reportDataFolder.Details = "Already created. Used existing.";
                            }

                            UpdateReport(reportDataFolder);                   
                        }
                        catch (Exception ex)
                        {
                            reportDataFolder.SetStateError(ex.Message);
                            UpdateReport(reportDataFolder);
                            throw;
                        }
                    }                    
                }

                foreach (var folderPath in modelFolderList.Keys)
                {                   
                    index++;
                    reportData.SetStateInProgress(index, count);
                    UpdateReport(reportData);

                    modelList = modelFolderList[folderPath];
                    var modelTypeGuid = String.Empty;

                    // The folder type for the whole group follows its first model's kind. For a
                    // kind other than SCHLIB, PCBLIB or SIM the group is skipped, so its models
                    // get no FolderGuid, although index has already advanced.
                    var model = modelList[0];
                    if (String.Equals(model.ModelData.Kind(), "SCHLIB", StringComparison.OrdinalIgnoreCase))
                    {
                        modelTypeGuid = CFolderTypeModelSchFolderGuid;
                    }
                    else if (String.Equals(model.ModelData.Kind(), "PCBLIB", StringComparison.OrdinalIgnoreCase))
                    {
                        modelTypeGuid = CFolderTypeModelPcbFolderGuid;
                    }
                    else if (String.Equals(model.ModelData.Kind(), "SIM", StringComparison.OrdinalIgnoreCase))
                    {
                        modelTypeGuid = CFolderTypeModelSimFolderGuid;
                    }
                    else
                    {
                        continue;
                    }

                    var reportDataFolder = CreateReportData("Create model folder", folderPath, 
                        String.Empty, String.Empty);
                    try
                    {
                        reportDataFolder.SetStateInProgress();
                        UpdateReport(reportDataFolder);

                        bool created = false;                      
                        var folder = Helper.CreateFolderWithType(vault, folderPath, modelTypeGuid,
                                CFolderTypeComponentFolderGuid, out created);

                        if (folder != null)
                        {                          
                            foreach (var item in modelList)
                            {
                                item.FolderGuid = folder.GetGUID();
                            }
                        }

                        if (created)
                        {
                            reportDataFolder.SetStateSuccess();
                        }
                        else
                        {
                            reportDataFolder.Details = "Already created. Used existing.";
                        }

                        UpdateReport(reportDataFolder);
                    }
                    catch (Exception ex)
                    {
                        reportDataFolder.SetStateError(ex.Message);
                        UpdateReport(reportDataFolder);
                        throw;
                    }                 
                }

                reportData.SetStateSuccess();
                UpdateReport(reportData);

                Helper.FreeUnusedSDKObjects();
            }
            catch (StopException)
            {
                throw;
            }
            catch (Exception ex)
            {
                reportData.SetStateError(ex.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Folders must be created before models are released, because ReleaseModels passes each
        /// model's FolderGuid to the vault.
        /// </summary>
        private void ReleaseModelLibrary(Library library)
        {
            this.CheckStopped();
            CreateLibraryFolderStructure(library, null);

            this.CheckStopped();
            ReleaseModels(library);
        }

        /// <summary>
        /// Parameter HRIDs are compared ignoring case. The first match is returned, or null when
        /// there is none.
        /// </summary>
        private DXP.IULB_FolderParameter FindFolderParameter(DXP.IULB_Folder folder, string parameterName)
        {
            for (int index = 0; index < folder.GetParameterCount(); index++)
            {
                var item = folder.GetParameter(index);
                if (item != null && String.Equals(item.GetHRID(), parameterName,
                    StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }

            return null;
        }

        private bool IsFolderParameterExists(DXP.IULB_Folder folder, string parameterName)
        {
            return FindFolderParameter(folder, parameterName) != null;
        }

        /// <summary>
        /// This changes only the folder object in memory. SetFolderAttributes sends the folder with
        /// UpdateFolders afterwards so that the change reaches the vault.
        /// </summary>
        private void AddFolderParameter(DXP.IULB_Folder folder, string name, string value)
        {
            var param = DXP.IEDMS_VaultHelper.CreateFolderParameter(this.vault);
            param.SetFolderGUID(folder.GetGUID());
            param.SetHRID(name);
            param.SetDefaultValue(value);

            folder.AddFolderParameter(param);
        }

        /// <summary>
        /// For each folder GUID, this collects the first template link seen and the union of
        /// visible parameter names. It then loads the folders in batches and adds any missing
        /// parameters. Existing parameters are left unchanged, except for an empty naming scheme,
        /// which is filled, so a second run adds nothing new.
        /// </summary>
        private void SetFolderAttributes(Library library, List<VaultComponent> componentList)
        {
            var reportData = CreateReportData("Set folder attributes", string.Empty, String.Empty, String.Empty);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var folderList = new Dictionary<string, FolderAttributes>();

                foreach (var component in componentList)
                {
                    if (!String.IsNullOrEmpty(component.FolderGuid))
                    {
                        var guid = component.FolderGuid;
                        FolderAttributes item = null;
                        if (!folderList.ContainsKey(guid))
                        {
                            item = new FolderAttributes();
                            folderList.Add(guid, item);
                        }
                        else
                        {
                            item = folderList[guid];
                        }

                        // The first component in the folder that has a template link decides the
                        // folder's template. Links on later components of the same folder are
                        // ignored.
                        if (item.ComponentTemplateLink == null && component.TemplateLink != null)
                        {
                            item.ComponentTemplateLink = component.TemplateLink;
                        }

                        // Regular and system parameters share one list, in first-seen order.
                        // Contains is case-sensitive, so two names that differ only in case are
                        // both kept.
                        var visibleParams = component.Parameters.Where(i => i.IsVisible).Select(j => j.Name)
                            .ToList();

                        foreach (var visibleParam in visibleParams)
                        {
                            if (!item.VisibleParameterList.Contains(visibleParam))
                            {
                                item.VisibleParameterList.Add(visibleParam);
                            }
                        }

                        var visibleInfoParams = component.SystemParameterVisibilityInfoList.Where(i => i.IsVisible)
                            .Select(j => j.Name).ToList();

                        foreach (var visibleInfoParam in visibleInfoParams)
                        {
                            if (!item.VisibleParameterList.Contains(visibleInfoParam))
                            {
                                item.VisibleParameterList.Add(visibleInfoParam);
                            }
                        }
                    }
                }

                // The vault GUID is written into the template vault parameter of every folder that
                // gets a template link.
                var vaultGuid = vault.GetVaultGUID();

                int index = 0;
                var list = DXP.IEDMS_VaultHelper.CreateInterfaceList(vault);
                // Folders are sent to the vault BatchSize at a time, and the loop ends when Skip
                // leaves an empty batch. With 60 folders and a batch of 25, the batches hold 25,
                // 25 and 10 folders.
                var folderBatch = folderList.Take(Helper.BatchSize).ToList();
                while (folderBatch.Count > 0)
                {                   
                    list.Clear();
                    // GetFoldersByGUID takes all the GUIDs of a batch as one string joined by '|'.
                    var guidList = String.Join("|", folderBatch.Select(i => i.Key).ToArray());
                    var loadResult = vault.GetFoldersByGUID(
                        guidList, 
                        false, 
                        new DXP.TEDMS_VaultFlagSet(DXP.TEDMS_VaultFlag.eVFlag_SkipPromotionModes),
                        null, 
                        null);

                    if (!loadResult.GetResult().GetSuccess())
                    {
                        throw new Exception(loadResult.GetResult().GetMessage());
                    }

                    foreach (var folderItem in folderBatch)
                    {
                        DXP.IULB_FolderParameter param = null;
                        var modified = false;

                        var folder = loadResult.GetFolderByGUID(folderItem.Key);
                        // A GUID that the vault does not return is skipped without error.
                        if (folder != null)
                        {
                            // Template link parameters are added only for component libraries.
                            // Only the revision GUID parameter is checked, and when it is absent
                            // all three are added together.
                            if (library.Kind == TLibraryKind.eComponent && 
                                folderItem.Value.ComponentTemplateLink != null &&
                                !IsFolderParameterExists(folder, CTemplateRevisionGUID))
                            {
                                AddFolderParameter(folder, CTemplateVaultGUID, vaultGuid);
                                AddFolderParameter(folder, CTemplateItemGUID, folderItem.Value.ComponentTemplateLink.ItemGuid);
                                AddFolderParameter(folder, CTemplateRevisionGUID, folderItem.Value.ComponentTemplateLink.RevisionGuid);
                                modified = true;
                            }         
           
                            // Like the other parameters, VisibleColumns sets modified, so the
                            // folder is sent with it.
                            if (folder.GetFolderTypeGUID() == CFolderTypeComponentFolderGuid &&
                                !IsFolderParameterExists(folder, FolderParamVisibleColumns))
                            {
                                var visibleList = library.GetVisibleVaultParameterList()
                                    .Select(p => p.Name).ToList();
                                if (visibleList.Any())
                                {
                                    // The HashSet makes LifeCycle and Comment appear once, even
                                    // when the library already lists them as visible.
                                    var hashSet = new HashSet<String>(visibleList);
                                    hashSet.Add(ComponentParamLifeCycle);
                                    hashSet.Add(ComponentParamComment);
                                    AddFolderParameter(folder, FolderParamVisibleColumns, 
                                        String.Join(",", hashSet));
                                    modified = true;
                                }
                            }

                            // A missing naming scheme parameter is added and an empty one is
                            // filled. Component libraries use the component naming scheme, and all
                            // other libraries use the footprint one.
                            param = FindFolderParameter(folder, CNamingScheme);
                            if (param == null)
                            {
                                var naming = library.Kind == TLibraryKind.eComponent
                                    ? Helper.GetComponentNamingScheme(library)
                                    : Helper.GetFootprintNamingScheme(library);

                                AddFolderParameter(folder, CNamingScheme, naming);

                                modified = true;
                            }
                            else if (String.IsNullOrEmpty(param.GetDefaultValue()))
                            {
                                var naming = library.Kind == TLibraryKind.eComponent
                                    ? Helper.GetComponentNamingScheme(library)
                                    : Helper.GetFootprintNamingScheme(library);

                                param.SetDefaultValue(naming);

                                modified = true;
                            }

                            // Only folders with visible parameters get visibility entries. Each
                            // visible name gets ParameterVisibility_<name> set to True, unless
                            // such a parameter already exists, whatever its value.
                            if (folderItem.Value.VisibleParameterList.Any())
                            {
                                param = FindFolderParameter(folder, CConfigureVisibilityOnAdd);
                                if (param == null)
                                {
                                    AddFolderParameter(folder, CConfigureVisibilityOnAdd, "True");
                                    modified = true;
                                }

                                foreach (var visibleParam in folderItem.Value.VisibleParameterList)
                                {
                                    var paramName = String.Format(CFmtParameterVisibility, visibleParam);
                                    param = FindFolderParameter(folder, paramName);
                                   
                                    if (param == null)
                                    {
                                        AddFolderParameter(folder, paramName, "True");
                                        modified = true;
                                    }
                                }
                            }

                            // Only folders that gained or changed a parameter are sent, so an
                            // unchanged batch makes no UpdateFolders call.
                            if (modified)
                            {
                                list.Add(folder);
                            }
                        }
                    }

                    if (list.GetCount() > 0)
                    {
                        var updateResult = vault.UpdateFolders(
                            list,
                            new DXP.TEDMS_VaultFlagSet(DXP.TEDMS_VaultFlag.eVFlag_SkipPromotionModes),
                            null,
                            null);

                        if (!updateResult.GetResult().GetSuccess())
                        {
                            throw new Exception(updateResult.GetResult().GetMessage());
                        }
                    }

                    index++;

                    folderBatch = folderList.Skip(index * Helper.BatchSize).Take(Helper.BatchSize).ToList();
                }

                reportData.SetStateSuccess();
                UpdateReport(reportData);

                Helper.FreeUnusedSDKObjects();             
            }
            catch (StopException)
            {
                throw;
            }
            catch (Exception ex)
            {
                reportData.SetStateError(ex.Message);
                UpdateReport(reportData);
                throw;
            } 
        }

        /// <summary>
        /// The service's template list is reloaded on every call, and HRIDs are compared ignoring
        /// case. When the load fails, the out string holds the error text, which becomes the
        /// exception message.
        /// </summary>
        private bool IsSearchTemplateExists(string name, DXP.IEDMS_SearchTemplatesService service)
        {
            string xmlDoc;
            if (!service.LoadSearchTemplates(true, out xmlDoc))
            {
                throw new Exception(String.Format("Load search template list error: {0}", xmlDoc));
            }

            int count = service.GetSearchTemplatesCount();
            for (int i = 0; i < count; i++)
            {
                var item = service.GetSearchTemplates(i);
                if (String.Equals(item.GetHRID(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Names are compared ignoring case, so a visible parameter named "comment" counts as
        /// Comment.
        /// </summary>
        private bool IsSearchParameterExists(string name, List<SearchParameter> parameterList)
        {
            var item = parameterList.FirstOrDefault(i => String.Equals(i.SearchParameterName, name,
                    StringComparison.OrdinalIgnoreCase));

            return item != null;
        }

        /// <summary>
        /// Each search parameter is a visible column with an empty default value and no override.
        /// The index sets its position in the search.
        /// </summary>
        private void AddSearchParameter(int index, string name, string typeGuid, List<SearchParameter> list)
        {
            var item = new SearchParameter
            {
                SearchParameterOrder = index,
                SearchParameterName = name,
                SearchParameterType = typeGuid,
                SearchParameterDefaultValue = String.Empty,
                IsAllowOverride = false,
                ColumnVisible = true,
                SearchParameterDisplayValue = String.Empty
            };
            list.Add(item);
        }

        /// <summary>
        /// This creates a saved search named after the library, covering its component types and
        /// folders. It is skipped when a search with that name already exists, so a rerun does not
        /// duplicate it. It is also skipped when no component type or folder GUIDs are known, since
        /// both come from earlier steps.
        /// </summary>
        private void CreateSavedSearch(Library library, List<VaultComponent> componentList)
        {
            var reportData = CreateReportData("Create saved search", string.Empty, String.Empty, String.Empty);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var name = String.Format("Migrated '{0}' library", library.Name);

                if (IsSearchTemplateExists(name, this.searchTemplatesService))
                {
                    reportData.Details = "Already created. Skipped.";
                    UpdateReport(reportData);
                    return;
                }

                // Only CreateComponentTypes fills ComponentTypeGuid. Without template creation
                // this list is empty, and the search is skipped as a normal outcome.
                var componentTypeList = componentList.Where(i => !String.IsNullOrEmpty(i.ComponentTypeGuid))
                    .Select(j => j.ComponentTypeGuid).Distinct().ToList();
                if (!componentTypeList.Any())
                {
                    reportData.Details = "Component type list is empty. Skipped.";
                    UpdateReport(reportData);
                    return;
                }

                var folders = new List<SearchFolder>();
                var folderGuids = componentList.Where(i => !String.IsNullOrEmpty(i.FolderGuid))
                    .Select(j => j.FolderGuid).Distinct().ToList();
               
                foreach (var folderGuid in folderGuids)
                {
                    // A folder's path comes from the first component stored in it. A folder whose
                    // first component has no path is left out.
                    var component = componentList.FirstOrDefault(i => String.Equals(i.FolderGuid, folderGuid));
                    if (component != null && !String.IsNullOrEmpty(component.FolderPath))
                    {
                        var folder = new SearchFolder
                        {
                            GUID = folderGuid,
                            Path = component.FolderPath
                        };
                        folders.Add(folder);
                    }
                }

                // Having no usable folder is reported as a warning rather than an error, so the
                // library still completes.
                if (!folders.Any())
                {
                    reportData.Details = "Component folder list is empty. Skipped.";
                    reportData.Kind = ReportDataKind.rdkWarning;
                    UpdateReport(reportData);
                    return;
                }

                var item = DXP.IEDMS_SearchTemplatesServiceHelper.CreateSearchTemplate(this.searchTemplatesService);

                item.SetGUID(Guid.NewGuid().ToString().ToUpper());
                item.SetHRID(name);
                item.SetShortcut(String.Empty);
                item.SetAccessType(0);

                // DataContractJsonSerializer writes a List<string> as a JSON array of strings.
                // Position must be reset to 0 before reading, because otherwise ReadToEnd starts
                // at the end of the stream and returns an empty string. The folders and parameters
                // below are serialized the same way.
                var componentTypesSerializer = new DataContractJsonSerializer(typeof(List<string>));
                using (var stream = new MemoryStream())
                {
                    componentTypesSerializer.WriteObject(stream, componentTypeList);
                    stream.Position = 0;
                    var reader = new StreamReader(stream);
                    item.SetComponentTypes(reader.ReadToEnd());
                }

                var foldersSerializer = new DataContractJsonSerializer(typeof(List<SearchFolder>));
                using (var stream = new MemoryStream())
                {
                    foldersSerializer.WriteObject(stream, folders);
                    stream.Position = 0;
                    var reader = new StreamReader(stream);
                    item.SetFolders(reader.ReadToEnd());
                }

                // Worked example: visible parameters Value and Package get order 1 and 2. Comment
                // and LifeCycle are absent from them, so they follow as 3 and 4.
                var index = 1;
                var parameters = new List<SearchParameter>();
                var visibleParameterList = library.GetVisibleVaultParameterList();

                foreach (var parameter in visibleParameterList)
                {
                    AddSearchParameter(index, parameter.Name, parameter.TypeGuid, parameters);
                    index++;
                }

                if (!IsSearchParameterExists(ComponentParamComment, parameters))
                {
                    AddSearchParameter(index, ComponentParamComment, CSearchComponentParameterText, parameters);
                    index++;
                }

                if (!IsSearchParameterExists(ComponentParamLifeCycle, parameters))
                {
                    AddSearchParameter(index, ComponentParamLifeCycle, CSearchComponentParameterText, parameters);
                    index++;
                }

                var parametersSerializer = new DataContractJsonSerializer(typeof(List<SearchParameter>));
                using (var stream = new MemoryStream())
                {
                    parametersSerializer.WriteObject(stream, parameters);
                    stream.Position = 0;
                    var reader = new StreamReader(stream);
                    item.SetParameters(reader.ReadToEnd());
                }

                string guid;
                string errMsg;
                // The GUID that the service returns for the new template is not used.
                if (!this.searchTemplatesService.AddSearchTemplate(item, out guid, out errMsg))
                {
                    throw new Exception(String.Format("Add search template error: {0}", errMsg));
                }

                reportData.SetStateSuccess();
                UpdateReport(reportData);

                Helper.FreeUnusedSDKObjects();
            }
            catch (StopException)
            {
                throw;
            }
            catch (Exception ex)
            {
                reportData.SetStateError(ex.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// The order matters. Folders give FolderGuid. Model release sets the IsReleased flags and
        /// revision GUIDs that component links need. Components are released before their folders
        /// get template and visibility parameters. The saved search, part choices and Item Manager
        /// rule come last. A stop is checked between every step.
        /// </summary>
        private void ReleaseComponentLibrary(Library library, List<VaultComponent> componentList)
        {
            this.CheckStopped();
            CreateLibraryFolderStructure(library, componentList);

            this.CheckStopped();
            ReleaseModels(library);

            this.CheckStopped();
            // Unreleased models are only reported. The components are still released, linking only
            // to the models that were released.
            VerifyReleasedComponentModels(componentList);

            this.CheckStopped();
            var lifeCycleDefinition = this.GetLifeCycleDefinitionByContentTypeGuid(CContentTypeComponentGuid);
            var lifeCycleDefinitionGuid = lifeCycleDefinition.GetGUID();
            // Every new component revision in this library starts in this lifecycle state.
            var lifeCycleInitialStateGuid = Helper.GetInitialLifeCycleStateGuid(lifeCycleDefinition);
            var revisionNamingScheme = this.GetRevisionNamingSchemeByContentTypeGuid(CContentTypeComponentGuid);
            ReleaseComponents(componentList, lifeCycleDefinitionGuid, lifeCycleInitialStateGuid, revisionNamingScheme);

            this.CheckStopped();
            SetFolderAttributes(library, componentList);

            this.CheckStopped();
            CreateSavedSearch(library, componentList);

            this.CheckStopped();
            // Part choices are migrated only when mappings exist, the vault supports them, a
            // supplier was given and there are components. MigratePartChoices checks vault support
            // again on its own.
            if (library.Settings.PartChoiceFieldMapList.Any() && 
                Helper.IsMigratePartChoicesSupports(this.vault) && 
                this.supplier != null && componentList.Any())
            {
                MigratePartChoices(this.supplier, componentList, library.Settings.PartChoiceFieldMapList);
            }

            this.CheckStopped();
            SetItemManagerSettings(library);
        }

        /// <summary>
        /// For each model-library file key, duplicates are reported as reused, and the remaining
        /// models are released from a temporary copy of the file, with the release method chosen by
        /// extension. A batch that fails without throwing only sets hasErrors, which ends the row
        /// as "Completed with errors". Exceptions mark the rows involved and propagate.
        /// </summary>
        private void ReleaseModels(Library library)
        {
            this.CheckStopped();
            var hasErrors = false;

            var reportData = CreateReportData("Release component model libraries", String.Empty, String.Empty, String.Empty);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var progressIndex = 0;               
                // The release manager is fetched once and reused for every key.
                var designDataReleaseManager = DXP.GlobalVars.EDesignData.GetState_ReleaseManager();                               
                
                foreach (var modelLibraryName in library.ModelList.Keys)
                {
                    this.CheckStopped();
                    // progressIndex counts every key, including empty ones that are skipped, so
                    // the row shows a position out of Keys.Count.
                    progressIndex++;

                    if (!String.IsNullOrEmpty(modelLibraryName))
                    {
                        reportData.SetStateInProgress(progressIndex, library.ModelList.Keys.Count);
                        UpdateReport(reportData);

                        // These models count as released already. They are only reported and are
                        // not sent to the vault again.
                        var duplicateModelList = library.ModelList[modelLibraryName]
                            .Where(i => i.IsMustBeReleased() && i.IsDuplicate).ToList();

                        if (duplicateModelList.Any())
                        {
                            foreach (var model in duplicateModelList)
                            {
                                var reportDataModel = CreateReportData("Release model", model.Name, 
                                    model.ItemHrid, "Already released. Used existing.");
                                try
                                {                                   
                                    UpdateReport(reportDataModel);
                                }
                                catch (Exception ex)
                                {
                                    reportDataModel.SetStateError(ex.Message);
                                    UpdateReport(reportDataModel);
                                    throw;
                                }
                            }
                        }

                        var modelList = library.ModelList[modelLibraryName]
                            .Where(i => i.IsMustBeReleased() && !i.IsDuplicate)
                            .ToList();

                        if (modelList.Any())
                        {
                            // The temporary folder is deleted in the finally block below for every
                            // key. Errors while deleting are ignored so that they cannot hide the
                            // release result.
                            var tmpFolderPath = Helper.GetTempFolder();

                            try
                            {
                                if (!Directory.Exists(tmpFolderPath))
                                {
                                    Directory.CreateDirectory(tmpFolderPath);
                                }

                                // The extension is lowered so that .SchLib and .SCHLIB both match.
                                // An unknown extension throws ArgumentOutOfRangeException, which
                                // fails the whole library through the outer catch.
                                var ext = Path.GetExtension(modelLibraryName).ToLower();
                                switch (ext)
                                {
                                    case ".schlib":       
                                        var reportDataSchlib = CreateReportData("Release component Symbol model library",
                                            String.Empty, String.Empty, String.Empty);
                                        try
                                        {
                                            reportDataSchlib.SourceEntity = modelLibraryName;
                                            reportDataSchlib.SetStateInProgress();
                                            UpdateReport(reportDataSchlib);

                                            var tmpFullFileName = Path.Combine(tmpFolderPath, Path.GetFileName(modelLibraryName));
                                            // The first model's file stands for the whole key:
                                            // ReleaseSchModelLibrary loads it once and matches
                                            // every model by name. A file held in the virtual file
                                            // system is exported, and any other file is copied.
                                            var libraryModel = modelList[0];
                                            if (libraryModel.ModelData.IsVFSFile())
                                            {
                                                if (!libraryModel.ModelData.ExportVFSDataToFile(tmpFullFileName))
                                                {
                                                    throw new Exception(string.Format("Export VFS data to file error ({0})",
                                                        libraryModel.ModelData.FilePath()));
                                                }
                                            }
                                            else
                                            {
                                                File.Copy(libraryModel.ModelData.FilePath(), tmpFullFileName);
                                            }

                                            var res = ReleaseSchModelLibrary(this.vault, designDataReleaseManager,
                                                tmpFullFileName, modelList);
                                            if (res)
                                            {
                                                reportDataSchlib.SetStateSuccess();
                                            }
                                            else
                                            {
                                                reportDataSchlib.SetStateError("Completed with errors");
                                            }
                                            UpdateReport(reportDataSchlib);

                                            hasErrors = hasErrors || !res;
                                        }
                                        catch (StopException)
                                        {
                                            throw;
                                        }
                                        catch (Exception ex)
                                        {
                                            reportDataSchlib.SetStateError(ex.Message);
                                            UpdateReport(reportDataSchlib);
                                            throw;
                                        }                                        
                                        break;

                                    case ".pcblib":                   
                                        var reportDataPcblib = CreateReportData("Release component Footprint model library",
                                            String.Empty, String.Empty, String.Empty);
                                        try
                                        {
                                            reportDataPcblib.SourceEntity = modelLibraryName;
                                            reportDataPcblib.SetStateInProgress();
                                            UpdateReport(reportDataPcblib);

                                            var tmpFullFileName = Path.Combine(tmpFolderPath, 
                                                Path.GetFileName(modelLibraryName));
                                            var libraryModel = modelList[0];
                                            if (libraryModel.ModelData.IsVFSFile())
                                            {
                                                if (!libraryModel.ModelData.ExportVFSDataToFile(tmpFullFileName))
                                                {
                                                    throw new Exception(string.Format("Export VFS data to file error ({0})",
                                                        libraryModel.ModelData.FilePath()));
                                                }
                                            }
                                            else
                                            {
                                                File.Copy(libraryModel.ModelData.FilePath(), tmpFullFileName);
                                            }

                                            var res = ReleasePcbModelLibrary(this.vault, designDataReleaseManager,
                                                 tmpFullFileName, modelList);
                                            if (res)
                                            {
                                                reportDataPcblib.SetStateSuccess();
                                            }
                                            else
                                            {
                                                reportDataPcblib.SetStateError("Completed with errors");
                                            }
                                            UpdateReport(reportDataPcblib);

                                            hasErrors = hasErrors || !res;
                                        }
                                        catch (StopException)
                                        {
                                            throw;
                                        }
                                        catch (Exception ex)
                                        {
                                            reportDataPcblib.SetStateError(ex.Message);
                                            UpdateReport(reportDataPcblib);
                                            throw;
                                        }                                       
                                        break;

                                    case ".simmodel":
                                        var reportDataSimModels = CreateReportData("Release component Simulation models",
                                            String.Empty, String.Empty, String.Empty);
                                        try
                                        {
                                            reportDataSimModels.SetStateInProgress();
                                            UpdateReport(reportDataSimModels);

                                            var modelFileList = new List<KeyValuePair<string, LibraryModel>>();

                                            // Each simulation model's file goes into its own
                                            // numbered subfolder (0, 1, 2 and so on), so two
                                            // models whose files share a name do not collide. A
                                            // model without a file path is passed on with an empty
                                            // file name.
                                            int i = 0;
                                            foreach (var libraryModel in modelList)
                                            {
                                                var fileName = String.Empty;
                                                if (!String.IsNullOrEmpty(libraryModel.ModelData.FilePath()))
                                                {
                                                    var modelFolderPath = Path.Combine(tmpFolderPath, i.ToString());
                                                    if (!Directory.Exists(modelFolderPath))
                                                    {
                                                        Directory.CreateDirectory(modelFolderPath);
                                                    }
                                                    fileName = Path.Combine(modelFolderPath,
                                                        Path.GetFileName(libraryModel.ModelData.FilePath()));
                                                    if (libraryModel.ModelData.IsVFSFile())
                                                    {
                                                        if (!libraryModel.ModelData.ExportVFSDataToFile(fileName))
                                                        {
                                                            throw new Exception(string.Format("Export VFS data to file error ({0})",
                                                                libraryModel.ModelData.FilePath()));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        File.Copy(libraryModel.ModelData.FilePath(), fileName);
                                                    }
                                                }
                                                modelFileList.Add(new KeyValuePair<string, LibraryModel>(fileName, libraryModel));
                                                i++;
                                            }

                                            var res = ReleaseSimModelLibraries(this.vault, designDataReleaseManager,
                                                modelFileList);
                                            if (res)
                                            {
                                                reportDataSimModels.SetStateSuccess();
                                            }
                                            else
                                            {
                                                reportDataSimModels.SetStateError("Completed with errors");
                                            }
                                            UpdateReport(reportDataSimModels);

                                            hasErrors = hasErrors || !res;
                                        }
                                        catch (StopException)
                                        {
                                            throw;
                                        }
                                        catch (Exception ex)
                                        {
                                            reportDataSimModels.SetStateError(ex.Message);
                                            UpdateReport(reportDataSimModels);
                                            throw;
                                        }                                       
                                        break;
                                    default:
                                        throw new ArgumentOutOfRangeException("model library", ext, null);
                                }
                            }
                            finally
                            {
                                try {
                                    Directory.Delete(tmpFolderPath, true);
                                }
                                catch {}
                            }

                            // One progress step fires per key that had models to release, matching
                            // the per-key count in InitProgressHandler.
                            FireNextProgressEvent();
                            Helper.FreeUnusedSDKObjects();
                        }
                    }                  
                }

                // Batch failures from any key of this library are reported together here, after
                // all keys have been tried.
                if (hasErrors)
                {
                    reportData.SetStateError("Completed with errors");
                }
                else
                {
                    reportData.SetStateSuccess();
                }
                UpdateReport(reportData);
            }
            catch (StopException)
            {
                throw;
            }
            catch (Exception ex)
            {
                reportData.SetStateError(ex.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// One error row is written per component model whose IsReleased flag is false. Nothing is
        /// thrown and no component is skipped.
        /// </summary>
        private void VerifyReleasedComponentModels(List<VaultComponent> componentList)
        {
            foreach (var component in componentList)
            {
                foreach (var model in component.Models)
                {
                    if (!model.IsReleased)
                    {
                        var sourceEntity = string.Format("Model '{0} ({1})' for component '{2}' is not released",
                            model.ItemHrid, model.Name, component.Hrid);
                        SendDataToReport("Released component model verification error",
                            string.Empty, string.Empty, sourceEntity, ReportDataKind.rdkError);
                    }
                }
            }
        }

        /// <summary>
        /// The handler receives the same ReportData object every time. Later state changes are sent
        /// by calling this method again with that object.
        /// </summary>
        private void UpdateReport(ReportData data)
        {
            if (this.reportUpdatedHandler != null)
            {
                this.reportUpdatedHandler(data);
            }
        }

        /// <summary>
        /// Row ids are unique and increasing within this instance. InternalId1 and InternalId2 hold
        /// the vault GUIDs of the item and revision that a row stands for, so SetReportDataError
        /// can trace failed vault commands back to their row.
        /// </summary>
        private ReportData CreateReportData(
            string eventStr,
            string sourceEntity,
            string targetEntity,
            string details,
            ReportDataKind kind = ReportDataKind.rdkNormal,
            ReportMessageType type = ReportMessageType.rmkDetails,
            string internalId1 = "",
            string internalId2 = "")
        {
            this.reportDataId++;
            // Time records the row's creation in 24-hour form, and later updates do not change it.
            return new ReportData
            {
                Id = this.reportDataId,
                Time = DateTime.Now.ToString("HH:mm:ss"),
                Event = eventStr,
                SourceEntity = sourceEntity,
                TargetEntity = targetEntity,
                Details = details,
                Kind = kind,
                MessageType = type,
                InternalId1 = internalId1,
                InternalId2 = internalId2
            };
        }

        /// <summary>
        /// The row is complete when created and is not updated afterwards.
        /// </summary>
        private void SendDataToReport(string eventStr,
            string sourceEntity,
            string targetEntity,
            string details,
            ReportDataKind kind = ReportDataKind.rdkNormal)
        {
            var data = CreateReportData(eventStr, sourceEntity, targetEntity, details, kind);
            UpdateReport(data);
        }

        /// <summary>
        /// Every step rethrows StopException past its own error handling, so a stop reaches Run.
        /// </summary>
        private void CheckStopped()
        {
            if (this.isStopped)
            {
                throw new StopException();
            }
        }

        /// <summary>
        /// The footprint's index and default flag are serialized into the JSON that
        /// ReleaseComponents stores on a link from a component to a footprint.
        /// </summary>
        private string GetComponentItemLinkData(int modelIndex, bool isDefault) {
            var footprint = new FootprintInfo {
                    FootprintIndex = modelIndex,
                    IsDefaultFootprint =  isDefault
            };

            var info = new ComponentLinkInfo { Footprint = footprint };
            var jsonFormatter = new DataContractJsonSerializer(typeof(ComponentLinkInfo));
            using (var stream = new MemoryStream()) {
                jsonFormatter.WriteObject(stream, info);
                stream.Position = 0;
                var reader = new StreamReader(stream);
                return reader.ReadToEnd();
            }
        }
  
        /// <summary>
        /// This marks the first row whose InternalId1 or InternalId2 equals the command's GUID,
        /// ignoring case. A GUID that matches no row is ignored.
        /// </summary>
        private void SetReportDataError(List<ReportData> reportDataList, string reportId, string errorMessage)
        {
            var reportData = reportDataList.FirstOrDefault(i => String.Equals(i.InternalId1, reportId,
                        StringComparison.OrdinalIgnoreCase) || String.Equals(i.InternalId2, reportId,
                        StringComparison.OrdinalIgnoreCase));

            if (reportData != null)
            {
                reportData.SetStateError(errorMessage);
                UpdateReport(reportData);
            }
        }

        /// <summary>
        /// Every row whose Kind is not yet rdkError gets this message, and rows that already failed
        /// keep their own messages.
        /// </summary>
        private void SetReportDataError(List<ReportData> reportDataList, string errorMessage)
        {
            foreach (var reportData in reportDataList)
            {
                if (reportData.Kind != ReportDataKind.rdkError)
                {
                    reportData.SetStateError(errorMessage);
                    UpdateReport(reportData);
                }
            }
        }

        /// <summary>
        /// This is used for command errors that carry no GUID: the first row not yet in error
        /// receives the message, because the command cannot be traced to a specific component.
        /// </summary>
        private void SetFirstReportDataError(List<ReportData> reportDataList, string errorMessage)
        {
            var reportData = reportDataList.FirstOrDefault(i => i.Kind != ReportDataKind.rdkError);
            if (reportData != null)
            {
                reportData.SetStateError(errorMessage);
                UpdateReport(reportData);
            }
        }

        /// <summary>
        /// Components are released BatchSize at a time, and each batch is one vault script whose
        /// commands form one atomic group. A failed batch throws, so later batches are not sent.
        /// Report rows tie each component to its item and revision GUIDs so that failed commands
        /// can be attributed to them.
        /// </summary>
        public void ReleaseComponents(
            List<VaultComponent> components,
            string lifeCycleDefinitionGuid,
            string initialLifeCycleStateGuid,
            DXP.IULB_RevisionNamingScheme revisionNamingScheme)
        {
            var reportDataList = new List<ReportData>();

            var reportData = CreateReportData("Release components", String.Empty, String.Empty, String.Empty);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                // The links below use this one vault GUID for both parent and child, so every link
                // stays within this vault.
                var vaultGuid = vault.GetVaultGUID();

                int index = 0;
                var componentBatch = components.Take(Helper.BatchSize).ToList();

                while (componentBatch.Count > 0)
                {
                    // reportDataList holds only the current batch's rows, so an error can mark
                    // only those rows.
                    reportDataList.Clear();
                    // Worked example with a batch size of 25: the second batch (index 1) of 60
                    // components shows "In Progress (26 - 50 of 60)".
                    reportData.Details = String.Format("In Progress ({0} - {1} of {2})", 
                        index * Helper.BatchSize + 1, index * Helper.BatchSize + componentBatch.Count, components.Count);
                    UpdateReport(reportData);

                    var script = DXP.IEDMS_VaultHelper.CreateScript(vault);
                    script.StartAtomicGroup("Release");
                    var tagList = DXP.IEDMS_VaultHelper.CreateInterfaceList(vault);

                    foreach (var component in componentBatch)
                    {
                        // The revision GUID is created here so that it can serve both as the row's
                        // InternalId2 and as the parent of every link below, before the script
                        // runs.
                        var componentItemRevisionGuid = Guid.NewGuid().ToString().ToUpper();
                        var reportCompData = CreateReportData("Release component", component.Name, 
                            component.Hrid, String.Empty, ReportDataKind.rdkNormal, 
                            ReportMessageType.rmkDetails, component.Guid, 
                            componentItemRevisionGuid);
                        reportCompData.SetStateInProgress();
                        reportDataList.Add(reportCompData);
                        UpdateReport(reportCompData);

                        var itemList = DXP.IEDMS_VaultHelper.CreateInterfaceList(vault);

                        // The item's identity is the component's own GUID, which is also the row's
                        // InternalId1 and the item GUID of the type tag.
                        var item = DXP.IEDMS_VaultHelper.CreateItem(vault);
                        item.SetGUID(component.Guid);
                        item.SetFolderGUID(component.FolderGuid);
                        item.SetHRID(component.Hrid);
                        item.SetDescription(component.Description);
                        item.SetRevisionNamingSchemeGUID(revisionNamingScheme.GetGUID());
                        item.SetLifeCycleDefinitionGUID(lifeCycleDefinitionGuid);
                        item.SetContentTypeGUID(CContentTypeComponentGuid);

                        var revision = DXP.IEDMS_VaultHelper.CreateItemRevision(this.vault);
                        revision.SetGUID(componentItemRevisionGuid);

                        // The initial revision id must be set before the HRID below, which appends
                        // it: Hrid CMP-001 with revision id 1 gives CMP-001-1.
                        this.designData.SetInitialRevisionId(revision, revisionNamingScheme);
                        
                        revision.SetFolderGUID(component.FolderGuid);
                        revision.SetHRID(component.Hrid + "-" + revision.GetRevisionId());
                        revision.SetDescription(component.Description);
                        revision.SetComment(component.Comment);
                        revision.SetLifeCycleStateGUID(initialLifeCycleStateGuid);
                        revision.SetContentTypeGUID(CContentTypeComponentGuid);
                        revision.SetItemGUID(component.Guid);

                        foreach (var parameter in component.Parameters)
                        {
                            // Only parameters marked for import that have a value are written, and
                            // parameters with empty values are dropped.
                            if (parameter.IsImport && !string.IsNullOrEmpty(parameter.Value))
                            {
                                revision.SetParameterWithRealValue(parameter.Name, parameter.Value,
                                    parameter.TypeGuid, Double.NaN);
                            }
                        }

                        // Symbol Name is stored only when it differs from the comment, ignoring
                        // case.
                        if (!String.IsNullOrEmpty(component.SymbolName) && 
                            !String.Equals(component.Comment, component.SymbolName, StringComparison.OrdinalIgnoreCase))
                        {
                            revision.SetParameter(CCompParamSymbolName, component.SymbolName);
                        }

                        // This index counts footprint links only. Worked example: released models
                        // Symbol S1, Footprint F1 and Footprint F2, with default F2, give F1 index
                        // 0 and not default, and F2 index 1 and default. S1's link carries no
                        // data.
                        var compItemRevisionLinkIndex = 0;
                        var defaultModelName = component.ComponentData.GetDefaultPcbModelName();
                        foreach (var model in component.Models)
                        {
                            // Models that were not released get no link.
                            if (model.IsReleased)
                            {
                                var itemRevisionLink = DXP.IEDMS_VaultHelper.CreateItemRevisionLink(this.vault);
                                itemRevisionLink.SetGUID(Guid.NewGuid().ToString().ToUpper());
                                itemRevisionLink.SetParentVaultGUID(vaultGuid);
                                itemRevisionLink.SetChildVaultGUID(vaultGuid);
                                itemRevisionLink.SetParentItemRevisionGUID(componentItemRevisionGuid);
                                itemRevisionLink.SetChildItemRevisionGUID(model.RevisionGuid);

                                if (String.Equals(model.ModelData.Kind(), CModelFootprintKind,
                                    StringComparison.OrdinalIgnoreCase))
                                {  
                                    var linkData = GetComponentItemLinkData(compItemRevisionLinkIndex,
                                        !String.IsNullOrEmpty(defaultModelName) &&
                                        String.Equals(model.Name, defaultModelName, StringComparison.OrdinalIgnoreCase));

                                    itemRevisionLink.SetData(linkData);
                                    compItemRevisionLinkIndex++;
                                }

                                itemList.Add(itemRevisionLink);
                            }
                        }

                        // The template link makes this component revision the parent of its
                        // template revision.
                        if (component.TemplateLink != null)
                        {
                            var itemRevisionLink = DXP.IEDMS_VaultHelper.CreateItemRevisionLink(this.vault);
                            itemRevisionLink.SetGUID(Guid.NewGuid().ToString().ToUpper());
                            itemRevisionLink.SetParentVaultGUID(vaultGuid);
                            itemRevisionLink.SetChildVaultGUID(vaultGuid);
                            itemRevisionLink.SetParentItemRevisionGUID(componentItemRevisionGuid);
                            itemRevisionLink.SetChildItemRevisionGUID(component.TemplateLink.RevisionGuid);
                            itemList.Add(itemRevisionLink);
                        }

                        if (!String.IsNullOrEmpty(component.ComponentTypeGuid))
                        {
                            var tag = DXP.IEDMS_VaultHelper.CreateItemTag(this.vault);
                            tag.SetItemGUID(component.Guid);
                            tag.SetTagGUID(component.ComponentTypeGuid);
                            tagList.Add(tag);
                        }

                        var folderList = DXP.IEDMS_VaultHelper.CreateDataFoldersList(this.vault);

                        // The item and revision are added before the release command that refers
                        // to them.
                        script.AddItem(item, revision);
                        script.ReleaseItemRevision(revision, itemList, folderList, string.Empty);
                    }

                    // All tag assignments of the batch go into one command, added after every item
                    // they refer to.
                    if (tagList.GetCount() > 0)         
                    {
                        script.AssignItemTags(tagList);
                    }                    

                    var scriptResult = this.vault.ExecuteScript(
                        string.Empty,
                        script,
                        new DXP.TEDMS_VaultFlagSet(DXP.TEDMS_VaultFlag.eVFlag_SkipPromotionModes),
                        null,
                        null);

                    if (!scriptResult.GetResult().GetSuccess())
                    {
                        // When there are no atomic group results, the vault's overall message is
                        // the only information, and it is thrown as it is.
                        var groupCount = scriptResult.GetResult().GetAtomicGroupCount();
                        if (groupCount == 0)
                        {
                            throw new Exception(scriptResult.GetResult().GetMessage());
                        }
                        
                        for (int i = 0; i < groupCount; i++)
                        {
                            var atomicGroupResult = scriptResult.GetResult().GetAtomicGroup(i);
                            if (!atomicGroupResult.GetSuccess())
                            {                               
                                // Each failed command that has a message is attributed to its
                                // component row by GUID. A command without a GUID goes to the
                                // first row not yet in error.
                                for (int commandIndex = 0; commandIndex < atomicGroupResult.GetCommandCount(); commandIndex++)
                                {
                                    var commandResult = atomicGroupResult.GetCommand(commandIndex);
                                    if (!commandResult.GetSuccess() && 
                                        !string.IsNullOrEmpty(commandResult.GetMessage()))
                                    {
                                        var recordGuid = commandResult.GetGUID();
                                        if (String.IsNullOrEmpty(recordGuid))
                                        {
                                            SetFirstReportDataError(reportDataList,  commandResult.GetMessage());
                                        }
                                        else
                                        {
                                            SetReportDataError(reportDataList, recordGuid, commandResult.GetMessage());
                                        }
                                    }
                                }
                            }
                        }

                        // Throwing here makes the outer catch give every remaining row of the
                        // batch this text, so each row ends as either success or error.
                        throw new Exception("Release component batch error");
                    }

                    // Rows are marked successful only after the whole script has succeeded.
                    foreach (var reportComponent in reportDataList)
                    {
                        reportComponent.SetStateSuccess();
                        UpdateReport(reportComponent);
                    }

                    index++;
                    componentBatch = components.Skip(index * Helper.BatchSize).Take(Helper.BatchSize).ToList();
                  
                    // One progress step fires per batch, which is what InitProgressHandler counted
                    // for the components.
                    FireNextProgressEvent();

                    Helper.FreeUnusedSDKObjects();
                }

                reportData.SetStateSuccess();
                UpdateReport(reportData);
            }
            catch (StopException)
            {
                throw;
            }
            catch (Exception ex)
            {
                SetReportDataError(reportDataList, ex.Message);

                reportData.SetStateError(ex.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// The copied symbol library is loaded, each component's model is found by its library
        /// reference and by each of its aliases, and the models are released BatchSize at a time.
        /// The result is false when any batch failed. The iterator and library are freed in finally
        /// blocks, even after an exception.
        /// </summary>
        private bool ReleaseSchModelLibrary(
            DXP.IEDMS_Vault vault,
            DXP.IEDesignData_ReleaseManager releaseManager,
            string filePath, 
            List<LibraryModel> modelList)
        {
            var result = true;

            var lifeCycleDefinition = this.GetLifeCycleDefinitionByContentTypeGuid(CContentTypeModelSymbolGuid);
            var lifeCycleDefinitionGuid = lifeCycleDefinition.GetGUID();
            var revisionNamingScheme = this.GetRevisionNamingSchemeByContentTypeGuid(CContentTypeModelSymbolGuid);
            var revisionNamingSchemeGuid = revisionNamingScheme.GetGUID();
            var releaseEntityDataList = DXP.IEDMS_VaultHelper.CreateInterfaceList(vault);

            var schLibrary = SCH.ISch_ServerInterfaceHelper.CreateSchLibrary(SCH.GlobalVars.SchServer);
            try
            {      
                schLibrary.LoadFromFile(filePath);

                var schIterator = schLibrary.SchLibIterator_Create();
                try
                {
                    schIterator.AddFilter_ObjectSet(new SCH.TObjectSet(SCH.TObjectId.eSchComponent));
                    var schComponent =  schIterator.FirstSchObject() as SCH.ISch_Component;
                    while (schComponent != null)
                    {                  
                        this.CheckStopped();
                        var componentName = schComponent.GetState_LibReference();
                        if (!String.IsNullOrEmpty(componentName))
                        {
                            // Model names are matched ignoring case, and a component with no
                            // matching model is not released.
                            var model = modelList.FirstOrDefault(i => String.Equals(i.Name, componentName,
                                StringComparison.OrdinalIgnoreCase));
                            if (model != null)
                            {
                                var releaseEntityData = DXP.IEDesignData_ReleaseManagerHelper.CreateReleaseEntityData(releaseManager);
                                releaseEntityData.SetGUID(model.RevisionGuid);
                                releaseEntityData.SetItemHRID(model.ItemHrid);
                                releaseEntityData.SetFolderGUID(model.FolderGuid);
                                releaseEntityData.SetComment(model.Name);
                                releaseEntityData.SetDescription(model.Description);
                                releaseEntityData.SetEntity(schComponent);

                                releaseEntityDataList.Add(releaseEntityData);

                                // The list is flushed when it reaches exactly BatchSize, so each
                                // vault call stays bounded, and the remainder is released after
                                // the loop. res is computed before the &&, so every batch is sent
                                // even after an earlier one failed.
                                if (releaseEntityDataList.GetCount() == Helper.BatchSize)
                                {
                                    var res = ReleaseModelEntityList(vault, releaseManager, releaseEntityDataList,
                                        CModelSymbolKind, lifeCycleDefinitionGuid, revisionNamingSchemeGuid,
                                        modelList);
                                    result = result && res;

                                    releaseEntityDataList.Clear();
                                }
                            }
                        }

                        var aliasCount = schComponent.GetState_AliasCount();
                        for (int aliasIndex = 0; aliasIndex < aliasCount; aliasIndex++)
                        {
                            var componentNameAlias = schComponent.GetState_AliasAt(aliasIndex);
                            // An alias equal to the component's own name, ignoring case, is
                            // skipped so that the same model is not queued twice. Every other
                            // alias releases the same schematic component under its own model's
                            // item.
                            if (!String.IsNullOrEmpty(componentNameAlias) &&
                                !componentNameAlias.Equals(componentName, StringComparison.OrdinalIgnoreCase))
                            {
                                var item = modelList.FirstOrDefault(i => String.Equals(i.Name, componentNameAlias,
                                    StringComparison.OrdinalIgnoreCase));
                                if (item != null)
                                {
                                    var releaseEntityData = DXP.IEDesignData_ReleaseManagerHelper.CreateReleaseEntityData(releaseManager);
                                    releaseEntityData.SetGUID(item.RevisionGuid);
                                    releaseEntityData.SetItemHRID(item.ItemHrid);
                                    releaseEntityData.SetFolderGUID(item.FolderGuid);
                                    releaseEntityData.SetComment(item.Name);
                                    releaseEntityData.SetDescription(item.Description);
                                    releaseEntityData.SetEntity(schComponent);

                                    releaseEntityDataList.Add(releaseEntityData);  
                                    if (releaseEntityDataList.GetCount() == Helper.BatchSize)
                                    {
                                        var res = ReleaseModelEntityList(vault, releaseManager, releaseEntityDataList,
                                            CModelSymbolKind, lifeCycleDefinitionGuid, revisionNamingSchemeGuid,
                                            modelList);
                                        result = result && res;

                                        releaseEntityDataList.Clear();
                                    }
                                }
                            }
                        }

                        schComponent = schIterator.NextSchObject() as SCH.ISch_Component;
                    }

                    // Release remainder
                    if (releaseEntityDataList.GetCount() > 0)
                    {
                        var res = ReleaseModelEntityList(vault, releaseManager, releaseEntityDataList,
                            CModelSymbolKind, lifeCycleDefinitionGuid, revisionNamingSchemeGuid,
                            modelList);
                        result = result && res;
                        releaseEntityDataList.Clear();
                    }
                }
                finally
                {
                    schLibrary.SchIterator_Destroy(ref schIterator);
                }
            }
            finally
            {
                SCH.ISch_ServerInterfaceHelper.DestroySchLibrary(SCH.GlobalVars.SchServer, ref schLibrary);
            }

            return result;
        }

        /// <summary>
        /// Footprints are released with the same batching as symbols, keeping only library
        /// components whose pattern names a model.
        /// </summary>
        private bool ReleasePcbModelLibrary(
            DXP.IEDMS_Vault vault,
            DXP.IEDesignData_ReleaseManager releaseManager,
            string filePath, 
            List<LibraryModel> modelList)
        {
            var result = true;

            var lifeCycleDefinition = this.GetLifeCycleDefinitionByContentTypeGuid(CContentTypeModelFootprintGuid);
            var lifeCycleDefinitionGuid = lifeCycleDefinition.GetGUID();
            var revisionNamingScheme = this.GetRevisionNamingSchemeByContentTypeGuid(CContentTypeModelFootprintGuid);
            var revisionNamingSchemeGuid = revisionNamingScheme.GetGUID();
            var releaseEntityDataList = DXP.IEDMS_VaultHelper.CreateInterfaceList(vault);

            // The file's MD5 hash is taken once and combined with each footprint's uppercase name
            // for the hash parameter.
            var hash = DXP.Utils.GetFileMD5Hash(filePath);
            // A library that is already open as a document is used as it is and left open.
            // Otherwise it is loaded here and destroyed in the finally block.
            var isDocumentOpened = DXP.IClientHelper.GetDocumentByPath(DXP.GlobalVars.Client, filePath) != null;
            var pcbLibrary = isDocumentOpened ? PCB.IPCB_ServerInterfaceHelper.GetPCBLibraryByPath(
                PCB.GlobalVars.PCBServer, filePath) :
                PCB.IPCB_ServerInterfaceHelper.LoadPCBLibraryFromFile(PCB.GlobalVars.PCBServer, filePath);
            try
            {
                var pcbIterator = pcbLibrary.LibraryIterator_Create();
                try
                {
                    var pcbPrimitive = pcbIterator.FirstPCBObject();
                    while (pcbPrimitive != null)
                    {
                        this.CheckStopped();

                        // The iterator also returns other objects, and only library components are
                        // treated as footprints.
                        if (pcbPrimitive is PCB.IPCB_LibComponent)
                        {
                            var libComponent = pcbPrimitive as PCB.IPCB_LibComponent;

                            var componentName = libComponent.GetState_Pattern();
                            if (!String.IsNullOrEmpty(componentName))
                            {
                                var model = modelList.FirstOrDefault(i => string.Equals(i.Name, componentName,
                                    StringComparison.OrdinalIgnoreCase));
                                if (model != null)
                                {
                                    var releaseEntityData = DXP.IEDesignData_ReleaseManagerHelper.CreateReleaseEntityData(releaseManager);
                                    releaseEntityData.SetGUID(model.RevisionGuid);
                                    releaseEntityData.SetItemHRID(model.ItemHrid);
                                    releaseEntityData.SetFolderGUID(model.FolderGuid);
                                    releaseEntityData.SetEntity(libComponent);

                                    releaseEntityData.SetParameter(CCompParamModelHash,
                                        Helper.GetComponentHash(hash, componentName.ToUpper()));

                                    // Comment and description come from the model in component
                                    // libraries, and from the first related component otherwise. A
                                    // model with no related component gets neither.
                                    var vaultComponent = model.RelatedComponentList.FirstOrDefault();
                                    if (vaultComponent != null)
                                    {
                                        if (vaultComponent.Library.Kind == TLibraryKind.eComponent)
                                        {
                                            releaseEntityData.SetComment(model.Name);
                                            releaseEntityData.SetDescription(model.Description);
                                        }
                                        else
                                        {
                                            releaseEntityData.SetComment(vaultComponent.Comment);
                                            releaseEntityData.SetDescription(vaultComponent.Description);
                                        }
                                    }                                   

                                    releaseEntityDataList.Add(releaseEntityData);

                                    if (releaseEntityDataList.GetCount() == Helper.BatchSize)
                                    {
                                        var res = ReleaseModelEntityList(vault, releaseManager, releaseEntityDataList,
                                            CModelFootprintKind, lifeCycleDefinitionGuid, revisionNamingSchemeGuid,
                                            modelList);
                                        result = result && res;

                                        releaseEntityDataList.Clear();
                                    }
                                }
                            }                         
                        }

                        pcbPrimitive = pcbIterator.NextPCBObject();
                    }

                    // Release remainder
                    if (releaseEntityDataList.GetCount() > 0)
                    {
                        var res = ReleaseModelEntityList(vault, releaseManager, releaseEntityDataList,
                            CModelFootprintKind, lifeCycleDefinitionGuid, revisionNamingSchemeGuid,
                            modelList);
                        result = result && res;
                        releaseEntityDataList.Clear();
                    }

                }
                finally
                {
                    pcbLibrary.LibraryIterator_Destroy(ref pcbIterator);
                } 
            }
            finally
            {
                if (!isDocumentOpened)
                {
                    PCB.IPCB_ServerInterfaceHelper.DestroyPCBLibrary(PCB.GlobalVars.PCBServer, ref pcbLibrary);
                }
            }

            return result;
        }

        /// <summary>
        /// A simulation implementation file is built for each model from its SimulationModelData,
        /// and the files are released BatchSize at a time. A missing SIM module or missing model
        /// data throws instead of returning false.
        /// </summary>
        private bool ReleaseSimModelLibraries(
            DXP.IEDMS_Vault vault, 
            DXP.IEDesignData_ReleaseManager releaseManager,
            List<KeyValuePair<string, LibraryModel>> modelList)
        {
            var simProvider = DXP.IClientHelper.GetServerModuleByName(DXP.GlobalVars.Client, "SIM") as
                    SCH.ISimSupportServerModule;

            if (simProvider == null)
            {
                throw new Exception("Sim server is not available");
            }

            var result = true;
            
            var lifeCycleDefinition = this.GetLifeCycleDefinitionByContentTypeGuid(CContentTypeModelSimulationGuid);
            var lifeCycleDefinitionGuid = lifeCycleDefinition.GetGUID();
            var revisionNamingScheme = this.GetRevisionNamingSchemeByContentTypeGuid(CContentTypeModelSimulationGuid);
            var revisionNamingSchemeGuid = revisionNamingScheme.GetGUID();
            var releaseEntityDataList = DXP.IEDMS_VaultHelper.CreateInterfaceList(vault);

            // simModelList holds exactly the models of the current batch and is cleared together
            // with releaseEntityDataList, so ReleaseModelEntityList matches results only against
            // the batch just sent.
            var simModelList = new List<LibraryModel>();
            SimulationModelData simmodelData;

            foreach (var model in modelList)
            {
                this.CheckStopped();
                simModelList.Add(model.Value);

                simmodelData = model.Value.ExtendedData as SimulationModelData;
                if (simmodelData == null)
                {
                    throw new Exception(string.Format("Simulation model data for model '{0}' not found", model.Value.Name));
                }
                
                var simFile = SCH.ISimSupportServerModuleHelper.CreateSimImplementationFile(simProvider);
                simFile.SetModelName(model.Value.Name);
                // An empty key means that the model had no file, and the model file name is then
                // left unset.
                if (!String.IsNullOrEmpty(model.Key))
                {
                    simFile.SetModelFilename(model.Key);
                }
                simFile.SetDescription(simmodelData.Description);
                simFile.SetKind(simmodelData.Kind);
                simFile.SetSubKind(simmodelData.SubKind);
                simFile.SetNetlist(simmodelData.Netlist);
                simFile.SetSpicePrefix(simmodelData.SpicePrefix);
                simFile.SetExcludedParts(simmodelData.ExcludedParts);

                foreach (var parameter in simmodelData.Parameters)
                {
                    simFile.SetParameterValueByName(parameter.Key, parameter.Value);
                }

                var releaseEntityData = DXP.IEDesignData_ReleaseManagerHelper.CreateReleaseEntityData(releaseManager);
                releaseEntityData.SetGUID(model.Value.RevisionGuid);
                releaseEntityData.SetItemHRID(model.Value.ItemHrid);
                releaseEntityData.SetFolderGUID(model.Value.FolderGuid);
                releaseEntityData.SetEntity(simFile);
                // Unlike footprints, the hash here is the value already stored on the model.
                releaseEntityData.SetParameter(CCompParamModelHash, model.Value.Hash);
                releaseEntityData.SetComment(model.Value.Name);
                releaseEntityData.SetDescription(simmodelData.Description);

                releaseEntityDataList.Add(releaseEntityData);

                if (releaseEntityDataList.GetCount() == Helper.BatchSize)
                {
                    var res = ReleaseModelEntityList(vault, releaseManager, releaseEntityDataList,
                        CModelSimKind, lifeCycleDefinitionGuid, revisionNamingSchemeGuid,
                        simModelList);
                    result = result && res;

                    releaseEntityDataList.Clear();
                    simModelList.Clear();
                }
            }

            // Release remainder
            if (releaseEntityDataList.GetCount() > 0)
            {
                var res = ReleaseModelEntityList(vault, releaseManager, releaseEntityDataList,
                    CModelSimKind, lifeCycleDefinitionGuid, revisionNamingSchemeGuid,
                    simModelList);
                result = result && res;

                releaseEntityDataList.Clear();
                simModelList.Clear();
            }

            return result;
        }

        /// <summary>
        /// One batch of templates is released. A failure reported by the release manager returns
        /// false, so the caller can go on with the next batch. An exception marks every row and
        /// propagates.
        /// </summary>
        private bool ReleaseComponentTemplateEntityList(
            DXP.IEDMS_Vault vault,
            DXP.IEDesignData_ReleaseManager releaseManager,
            DXP.IInterfaceList entityDataList,
            string lifeCycleDefinitionGuid,
            string revisionNamingSchemeGuid,
            List<ComponentTemplate> componentTemplateList)
        {
            CheckStopped();

            var reportDataList = new List<ReportData>();
            foreach (var item in componentTemplateList)
            {
                var reportDataComponentTemplate = CreateReportData("Release component template",
                    item.ComponentTypeName, item.ItemHrid, String.Empty, ReportDataKind.rdkNormal,
                    ReportMessageType.rmkDetails, item.ItemGuid, item.RevisionGuid);
                reportDataComponentTemplate.SetStateInProgress();
                reportDataList.Add(reportDataComponentTemplate);
                UpdateReport(reportDataComponentTemplate);
            }

            try
            {
                DXP.IInterfaceList resultList;
                // A null result list counts as a failure even when the call itself returned true.
                if (!releaseManager.ReleaseEntityList(vault, entityDataList, CFileTypeComponentTemplateKind,
                    lifeCycleDefinitionGuid, revisionNamingSchemeGuid, out resultList)
                    || resultList == null)
                {
                    if (resultList != null)
                    {
                        HandleFailedReleaseEntityResultList(resultList, reportDataList);
                    }

                    // After per-command messages are attributed, every row not yet in error gets
                    // the batch error.
                    SetReportDataError(reportDataList, "Release component template batch error");
                    return false;
                }

                foreach (var reportComponentTemplate in reportDataList)
                {
                    reportComponentTemplate.SetStateSuccess();
                    UpdateReport(reportComponentTemplate);
                }
            }          
            catch (Exception ex)
            {
                foreach (var reportComponentTemplate in reportDataList)
                {
                    reportComponentTemplate.SetStateError(ex.Message);
                    UpdateReport(reportComponentTemplate);
                }
                throw;
            }

            return true;
        }

        /// <summary>
        /// Command failures are attributed to rows by GUID. An AddALU_Items message is remembered
        /// and used for the following ReleaseALU_ItemRevisions row when that command has no message
        /// of its own, and it is then cleared. Other operations are ignored.
        /// </summary>
        private void HandleFailedReleaseEntityResultList(DXP.IInterfaceList resultList, List<ReportData> reportDataList)
        {
            var errorMessage = String.Empty;

            for (int commandIndex = 0; commandIndex < resultList.GetCount(); commandIndex++)
            {
                var commandResult = resultList.Get(commandIndex) as DXP.IEDM_ScriptCommandResult;
                if (commandResult != null)
                {
                    var command = commandResult.GetOperation();
                    if (command.Equals("AddALU_Items", StringComparison.OrdinalIgnoreCase))
                    {
                        errorMessage = commandResult.GetMessage();
                        if (!String.IsNullOrEmpty(errorMessage) && !String.IsNullOrEmpty(commandResult.GetGUID()))
                        {
                            SetReportDataError(reportDataList, commandResult.GetGUID(), errorMessage);
                        }
                    }
                    else if (command.Equals("ReleaseALU_ItemRevisions", StringComparison.OrdinalIgnoreCase))
                    {
                        errorMessage = !String.IsNullOrEmpty(commandResult.GetMessage()) ?
                            commandResult.GetMessage() : errorMessage;
                        if (!String.IsNullOrEmpty(errorMessage) && !String.IsNullOrEmpty(commandResult.GetGUID()))
                        {
                            SetReportDataError(reportDataList, commandResult.GetGUID(), errorMessage);
                        }
                        errorMessage = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// One batch of model entities is released, with a row for each entity that matches a
        /// model's revision GUID. On success, IsReleased is set on each model whose revision GUID
        /// appears in a result other than AddALU_Items. A failed batch returns false and leaves
        /// IsReleased unset, which VerifyReleasedComponentModels reports and which makes
        /// ReleaseComponents leave out the link.
        /// </summary>
        private bool ReleaseModelEntityList(
            DXP.IEDMS_Vault vault,
            DXP.IEDesignData_ReleaseManager releaseManager,
            DXP.IInterfaceList entityDataList,
            string entityKind,
            string lifeCycleDefinitionGuid,
            string revisionNamingSchemeGuid,
            List<LibraryModel> modelList)
        {
            this.CheckStopped();

            var reportDataList = new List<ReportData>();
            for (int index = 0; index < entityDataList.GetCount(); index++ )
            {
                var entityData = entityDataList.Get(index) as DXP.IEDM_ReleaseEntityData;
                // An entity whose GUID matches no model gets no row, but it is still sent.
                var model = modelList.FirstOrDefault(i => String.Equals(i.RevisionGuid, entityData.GetGUID(),
                        StringComparison.OrdinalIgnoreCase));
                if (model != null)
                {
                    var reportDataModel = CreateReportData("Release model", model.Name, model.ItemHrid,
                        String.Empty, ReportDataKind.rdkNormal, ReportMessageType.rmkDetails, entityData.GetItemGUID(),
                        entityData.GetGUID()); 
                    reportDataModel.SetStateInProgress();
                    reportDataList.Add(reportDataModel);
                    UpdateReport(reportDataModel);  
                }
            }

            try
            {
                DXP.IInterfaceList resultList;
                if (!releaseManager.ReleaseEntityList(vault, entityDataList, entityKind,
                    lifeCycleDefinitionGuid, revisionNamingSchemeGuid, out resultList) || resultList == null)
                {
                    if (resultList != null)
                    {
                        HandleFailedReleaseEntityResultList(resultList, reportDataList);
                    }

                    SetReportDataError(reportDataList, "Release model batch error");
                    return false;
                }

                for (int index = 0; index < resultList.GetCount(); index++)
                {
                    var commandResult = resultList.Get(index) as DXP.IEDM_ScriptCommandResult;
                    if (commandResult != null)
                    {
                        var operation = commandResult.GetOperation();
                        if (!operation.Equals("AddALU_Items", StringComparison.OrdinalIgnoreCase) && 
                            !String.IsNullOrEmpty(commandResult.GetGUID()))
                        {
                            var model = modelList.FirstOrDefault(i => String.Equals(i.RevisionGuid, commandResult.GetGUID(),
                                StringComparison.OrdinalIgnoreCase));
                            if (model != null)
                            {
                                model.IsReleased = true;
                            }
                        }
                    }
                }

                foreach (var reportModel in reportDataList)
                {
                    reportModel.SetStateSuccess();
                    UpdateReport(reportModel);
                }
            }
            catch (StopException)
            {
                throw;
            }
            catch (Exception ex)
            {
                foreach (var reportModel in reportDataList)
                {
                    reportModel.SetStateError(ex.Message);
                    UpdateReport(reportModel);
                }
                throw;
            }

            return true;
        }

        /// <summary>
        /// Creates a channel to the part catalog service. Limits are raised to int.MaxValue and
        /// the open, send and receive timeouts to 20 minutes, because a batch of part choices can be
        /// large. HTTPS addresses switch to transport security.
        /// </summary>
        private IPartCatalogService CreatePartCatalog(string serviceUrl)
        {
            // Build up the web service.
            var binding = new BasicHttpBinding();
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxBufferPoolSize = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.OpenTimeout = TimeSpan.FromMinutes(20);
            binding.SendTimeout = TimeSpan.FromMinutes(20);
            binding.ReceiveTimeout = TimeSpan.FromMinutes(20);
            binding.CloseTimeout = TimeSpan.FromMinutes(5);

            var uri = new Uri(serviceUrl);
            // Other schemes keep the binding's default security mode.
            if (uri.Scheme == Uri.UriSchemeHttps)
            {
                binding.Security.Mode = BasicHttpSecurityMode.Transport;
            }

            var svc = new PartCatalogService(serviceUrl, binding);
            // The caller owns the returned channel and must close or abort it.
            return svc.Channel;
        }

        /// <summary>
        /// Each mapping that yields both a supplier name and a part number is looked up through the
        /// supplier, and a cached part choice is built from what was found. Nothing is added when
        /// the lookup returns null.
        /// </summary>
        private List<PartChoiceChange> CreateSupplierPartChoices(SCH.ISupplier supplier, 
            VaultComponent component,
            List<PartChoiceFieldMap> partChoiceFieldMapList)
        {
            var partChoiceChangeList = new List<PartChoiceChange>();
     
            foreach (var item in partChoiceFieldMapList)
            {
                string supplierName;
                string partNumber;
                Helper.GetComponentPartChoiceParameters(component, item, out supplierName, out partNumber);

                if (!string.IsNullOrEmpty(supplierName) && !string.IsNullOrEmpty(partNumber))
                {
                    // Both parts are quoted: supplier S and part number 123 give "S"."123".
                    var select = string.Format("\"{0}\".\"{1}\"", supplierName, partNumber);
                    var sourceRelationship = supplier.SearchBySupplierPartNumber(select, new SCH.TSkipOptionSet());
                    if (sourceRelationship != null)
                    {
                        var record = new PartChoice
                        {
                            ComponentGuid = component.Guid,
                            PartSourceGuid = sourceRelationship.GetState_ProviderGUID(),
                            PartId = sourceRelationship.GetState_PartId(),
                            Mpn = sourceRelationship.GetState_ManufacturerPartNumber(),
                            ManufacturerName = sourceRelationship.GetState_ManufacturerName(),
                            Description = sourceRelationship.GetState_Description(),
                            Type = CPartChoiceTypeCached
                        };

                        var option = new PartChoiceChange
                        {
                            Action = ActionPartChoice.Added,
                            PartChoice = record
                        };

                        partChoiceChangeList.Add(option);
                    }
                }
            }

            return partChoiceChangeList;
        }

        /// <summary>
        /// No lookup happens here. The mapped manufacturer name and part number become the choice
        /// directly, under the default part source, with an empty part id and description.
        /// </summary>
        private List<PartChoiceChange> CreateManufacturerPartChoices(
            VaultComponent component,
            List<PartChoiceFieldMap> partChoiceFieldMapList)
        {
            var partChoiceChangeList = new List<PartChoiceChange>();

            foreach (var item in partChoiceFieldMapList)
            {
                string manufacturerName;
                string partNumber;
                Helper.GetComponentPartChoiceParameters(component, item, out manufacturerName, out partNumber);

                if (!string.IsNullOrEmpty(manufacturerName) && !string.IsNullOrEmpty(partNumber))
                {      
                    var record = new PartChoice
                    {
                        ComponentGuid = component.Guid,
                        PartSourceGuid = CDefaultPartSourceGuid,
                        PartId = String.Empty,
                        Mpn = partNumber,
                        ManufacturerName = manufacturerName,
                        Description = String.Empty,
                        Type = CPartChoiceTypeManufacturerPart
                    };

                    var option = new PartChoiceChange
                    {
                        Action = ActionPartChoice.Added,
                        PartChoice = record
                    };

                    partChoiceChangeList.Add(option);
                }
            }

            return partChoiceChangeList;
        }

        /// <summary>
        /// Supplier and manufacturer choices are collected for every component of the batch and
        /// sent in one upsert call. Any failure is rethrown as a plain Exception prefixed "Migrate
        /// PCL error.", so the original exception type is lost.
        /// </summary>
        private void MigratePartChoicesPackage(SCH.ISupplier supplier, List<VaultComponent> components, 
            List<PartChoiceFieldMap> partChoiceFieldMapList)
        {
            try
            {
                var options = new List<PartChoiceChange>();
                foreach (var component in components)
                {         
                    // Mappings flagged IsSupplierData are resolved through the supplier, and all
                    // the others become manufacturer choices.
                    var supplierPartChoiceFieldMapList = partChoiceFieldMapList.Where(i => i.IsSupplierData)
                                .ToList();

                    var supplierPartChoices = CreateSupplierPartChoices(supplier, component, supplierPartChoiceFieldMapList);
                    options.AddRange(supplierPartChoices);

                    var manufacturerPartChoiceFieldMapList = partChoiceFieldMapList.Where(i => !i.IsSupplierData)
                                .ToList();

                    var manufacturerPartChoices = CreateManufacturerPartChoices(component, manufacturerPartChoiceFieldMapList);
                    options.AddRange(manufacturerPartChoices);
                }
                
                if (options.Any())
                {
                    // A new service channel is made for each batch, using the vault's catalog URL
                    // and session, and closed after it; a failed one is aborted.
                    var svc = this.CreatePartCatalog(vault.GetCatalogURL());
                    try
                    {
                        // The upsert authenticates with the vault's current session handle.
                        svc.UpsertPartChoices(vault.GetSessionHandle(), options);
                        ((ICommunicationObject)svc).Close();
                    }
                    catch
                    {
                        ((ICommunicationObject)svc).Abort();
                        throw;
                    }
                }
            }
            catch(Exception ex)
            {
                throw new Exception(String.Format("Migrate PCL error. {0}",ex.Message));
            }
        }

        /// <summary>
        /// A Text parameter with the given default value is added to the template.
        /// </summary>
        private void AddComponentTemplateParameter(IComponentLibraryManager libraryManager,
            IComponentTemplate template, string name, string value)
        {
            IComponentTemplateParameter param = libraryManager.CreateTemplateParameter();
            param.SetDataType("Text");
            param.SetParamType(CContentTypeParameterLibComponentGuid);
            param.SetName(name);
            param.GetDefaultValue().SetAsString(value);

            template.GetParameters().Add(param);
        }

        private void AddComponentTemplateComponentType(IComponentLibraryManager libraryManager, 
            IComponentTemplate template, string value)
        {
            IComponentTemplateComponentType param = libraryManager.CreateTemplateComponentType();

            param.SetDataType(CCompParamTypeComponentType);
            param.SetName(CCompParamComponentType);
            param.SetDefaultValue(value);

            template.GetComponentTypes().Add(param);
        }

        /// <summary>
        /// A template is built for the vault with the lifecycle definition and naming scheme of the
        /// template content type. It always has Comment and Description, plus every parameter that
        /// the sample component imports, all with empty defaults. The component type is included
        /// when its GUID is known.
        /// </summary>
        private IComponentTemplate CreateComponentTemplate(string vaultGuid,
            string lifeCycleDefinitionGuid, string revisionNamingSchemeGuid,
            VaultComponent component)
        {
            // This throws when the UnifiedComponent module is missing or is not a component
            // library manager, since as then yields null.
            var componentLibrary = DXP.IClientHelper.GetServerModuleByName(DXP.GlobalVars.Client,
                "UnifiedComponent") as IComponentLibraryManager;
            if (componentLibrary == null)
            {
                throw new Exception("ComponentLibraryManager is not available");
            }

            var template = componentLibrary.CreateTemplate();
            template.GetTargetVault().SetVaultGUID(vaultGuid);
            template.SetVaultGUID(vaultGuid);
            template.GetLifecycleDefinition().SetLifecycleDefinitionGUID(lifeCycleDefinitionGuid);
            template.GetRevisionNamingScheme().SetRevisionNamingSchemeGUID(revisionNamingSchemeGuid);
            template.GetItemNamingTemplate().SetItemNamingTemplate("CMP-{00000}");
            template.SetVersion("2.0.2");

            AddComponentTemplateParameter(componentLibrary, template, ComponentParamComment, string.Empty);
            AddComponentTemplateParameter(componentLibrary, template, "Description", string.Empty);

            foreach (var param in component.Parameters)
            {
                if (param.IsImport)
                {
                    AddComponentTemplateParameter(componentLibrary, template, param.Name, string.Empty);
                }
            }

            if (!String.IsNullOrEmpty(component.ComponentTypeGuid))
            {
                AddComponentTemplateComponentType(componentLibrary, template, component.ComponentTypeGuid);
            }

            return template;
        }

        /// <summary>
        /// Part choices are sent in batches of BatchSize components. A failed batch ends the step,
        /// marks its row and is rethrown, so later batches and the Item Manager rule are not done
        /// for that library.
        /// </summary>
        private void MigratePartChoices(SCH.ISupplier supplier, List<VaultComponent> components,
            List<PartChoiceFieldMap> partChoiceFieldMapList)
        {
            if (!Helper.IsMigratePartChoicesSupports(this.vault))
            {
                return;
            }
 
            var reportData = CreateReportData("Migrate component part choices", String.Empty, String.Empty, String.Empty);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var index = 0;
                var componentBatch = components.Take(Helper.BatchSize).ToList();

                while (componentBatch.Any())
                {
                    MigratePartChoicesPackage(supplier, componentBatch, partChoiceFieldMapList);

                    index++;
                    componentBatch = components.Skip(index * Helper.BatchSize).Take(Helper.BatchSize).ToList();
                }

                reportData.SetStateSuccess();
                UpdateReport(reportData);
            }
            catch (StopException)
            {
                throw;
            }
            catch (Exception ex)
            {
                reportData.SetStateError(ex.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Duplicate templates are reported as reused, and the rest are released in batches into
        /// the template folder made by CreateGeneralFolderStructure. A failed batch sets hasErrors
        /// and the loop continues. One progress step fires per batch.
        /// </summary>
        private void ReleaseComponentTemplates(List<ComponentTemplate> componentTemplateList, string libraryName)
        {
            var hasErrors = false;

            var reportData = CreateReportData(String.Format("Release component templates for {0} library", libraryName), 
                string.Empty, String.Empty, String.Empty, ReportDataKind.rdkNormal, ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var duplicateComponentTemplateList = componentTemplateList.Where(i => i.IsDuplicate).ToList();
                if (duplicateComponentTemplateList.Any())
                {
                    foreach (var componentTemplate in duplicateComponentTemplateList)
                    {
                        SendDataToReport("Release component template", componentTemplate.ComponentTypeName,
                            String.Empty, "Already created. Used existing.", ReportDataKind.rdkNormal);
                    }
                }

                var list = componentTemplateList.Where(i => !i.IsDuplicate).ToList();
                if (list.Any())
                {
                    var index = 0;
                    var designDataReleaseManager = DXP.GlobalVars.EDesignData.GetState_ReleaseManager();
                    var releaseEntityDataList = DXP.IEDMS_VaultHelper.CreateInterfaceList(vault);

                    var lifeCycleDefinition = this.GetLifeCycleDefinitionByContentTypeGuid(
                        CContentTypeComponentTemplateGuid);
                    var lifeCycleDefinitionGuid = lifeCycleDefinition.GetGUID();
                    var revisionNamingScheme = this.GetRevisionNamingSchemeByContentTypeGuid(
                        CContentTypeComponentTemplateGuid);
                    var revisionNamingSchemeGuid = revisionNamingScheme.GetGUID();

                    var templateBatch = list.Take(Helper.BatchSize).ToList();

                    while (templateBatch.Any())
                    {
                        releaseEntityDataList.Clear();

                        foreach (var item in templateBatch)
                        {                       
                            var releaseEntityData = DXP.IEDesignData_ReleaseManagerHelper.CreateReleaseEntityData(designDataReleaseManager);
                            releaseEntityData.SetGUID(item.RevisionGuid);
                            releaseEntityData.SetItemGUID(item.ItemGuid);
                            releaseEntityData.SetItemHRID(item.ItemHrid);
                            // Every template goes into the same folder. The GUID is empty if the
                            // folder step did not create it.
                            releaseEntityData.SetFolderGUID(componentTemplateFolderGUID);
                            releaseEntityData.SetComment(item.ComponentTypeName);
                            releaseEntityData.SetDescription(item.ComponentTypeName);

                            // Each template is built from its sample component, so its parameters
                            // mirror that component's imported ones.
                            var componentTemplate = CreateComponentTemplate(this.vault.GetVaultGUID(), 
                                lifeCycleDefinitionGuid, revisionNamingSchemeGuid, item.Component);                            
                            releaseEntityData.SetEntity(componentTemplate);

                            releaseEntityData.SetParameter(CCompParamModelHash, item.Hash);

                            releaseEntityDataList.Add(releaseEntityData);
                        }

                        reportData.Details = String.Format("In Progress ({0} - {1} of {2})",
                            index * Helper.BatchSize + 1, index * Helper.BatchSize + templateBatch.Count, 
                            list.Count);
                        UpdateReport(reportData);

                        var res = ReleaseComponentTemplateEntityList(this.vault, designDataReleaseManager,
                            releaseEntityDataList, lifeCycleDefinitionGuid, revisionNamingSchemeGuid, templateBatch);
                        hasErrors = hasErrors || !res;

                        index++;
                        templateBatch = list.Skip(index * Helper.BatchSize).Take(Helper.BatchSize).ToList();

                        FireNextProgressEvent();
                    }
                }

                if (hasErrors)
                {
                    reportData.SetStateError("Completed with errors");
                }
                else
                {
                    reportData.SetStateSuccess();
                }
                UpdateReport(reportData);
            }
            catch (StopException)
            {
                throw;
            }
            catch (Exception ex)
            {
                reportData.SetStateError(ex.Message);
                UpdateReport(reportData);
                throw;
            }
        }

        /// <summary>
        /// Worked example: title R with mappings (A, X) and (B, Y) gives
        /// "RuleTitle=R|LocalParameter0=A|VaultParameter0=X|LocalParameter1=B|VaultParameter1=Y",
        /// which is sent by reference to WorkspaceManager:AddItemManagerMapping.
        /// </summary>
        private void UpdateItemManagerSettings(string ruleTitle, 
            List<KeyValuePair<string, string>> mappingList)
        {
            var data = string.Format("RuleTitle={0}", ruleTitle);
            int index = 0;
            foreach (var map in mappingList)
            {
                data += string.Format("|LocalParameter{0}={1}|VaultParameter{2}={3}", index, map.Key, index, map.Value);
                index++;
            }
            DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:AddItemManagerMapping", ref data,
                DXP.IClientHelper.GetCurrentView(DXP.GlobalVars.Client));
        }

        /// <summary>
        /// This is skipped for eLibCompSource libraries and for libraries without key parameters.
        /// Each key may map to several vault parameters, giving one pair for each. The rule is sent
        /// only when pairs exist, but the row is marked successful either way.
        /// </summary>
        private void SetItemManagerSettings(Library library)
        {
            if (library.Type == SCH.TLibraryType.eLibCompSource)
            {
                return;
            }

            var sortedKeys = library.GetSortedKeyParamNameList();
            if (!sortedKeys.Any())
            {
                return;
            }

            var reportData = CreateReportData("Create Item Manager rule", String.Empty, String.Empty, String.Empty,
                ReportDataKind.rdkNormal, ReportMessageType.rmkGeneral);
            try
            {
                reportData.SetStateInProgress();
                UpdateReport(reportData);

                var parameterMappingList = new List<KeyValuePair<string, string>>();
                List<MappedVaultParameter> mappedParamList;
                foreach (var key in sortedKeys)
                {
                    mappedParamList = library.FindMappedVaultParameterList(key, true);
                    // For local and model-only libraries, the key "Component Name" (ignoring case)
                    // is written as [ComponentName]. Other keys pass through as they are.
                    var newKey = (library.Type == SCH.TLibraryType.eLibCompLocal || 
                        library.Type == SCH.TLibraryType.eModelOnly) &&
                        String.Equals(key, "Component Name", StringComparison.OrdinalIgnoreCase) ?
                        "[ComponentName]" : key;
                    foreach (var vaultParameter in mappedParamList)
                    {
                        var keyValue = new KeyValuePair<string, string>(newKey, vaultParameter.Name);
                        parameterMappingList.Add(keyValue);
                    }
                }

                if (parameterMappingList.Any())
                {
                    var ruleTitle = String.Format("Migrated '{0}' Library Mapping Rule", library.Name);
                    UpdateItemManagerSettings(ruleTitle, parameterMappingList);
                }

                reportData.SetStateSuccess();
                UpdateReport(reportData);
            }
            catch (StopException)
            {
                throw;
            }
            catch (Exception ex)
            {
                reportData.SetStateError(ex.Message);
                UpdateReport(reportData);
                throw;
            }
        }
    }
}
