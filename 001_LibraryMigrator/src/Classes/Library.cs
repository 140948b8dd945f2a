/*
 * Wraps one library, or one sub-library such as a database table, from the host's library data and
 * collects what a migration needs from it: component data, key fields, parameter names, folder
 * groupings and schematic or PCB models. The constructor only records identity and creates empty
 * lists and a LibrarySettings object. LoadComponentDataList fills ComponentDataList and
 * KeyFieldList and then rebuilds the parameter mappings and part choice field maps in Settings.
 * The parameter-name, folder and model methods read those lists, so they return empty results
 * until it has run. LoadModelsFromModelLibraries groups the SCHLIB and PCBLIB models that
 * components reference by data file, opens each file once and stores the matching models in
 * ModelList. Long loops report progress through optional status panel delegates.
 */
using DXP;
using PCB;
using SCH;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace LibraryMigrator.Classes
{
    /// <summary>
    /// Each instance stands for either a whole library (subLibraryData null) or one sub-library of
    /// it; libraryData is used in both cases for file path, kind and visible columns.
    /// </summary>
    public class Library
    {
        /// <summary>
        /// Snapshot of Settings.FolderPath and Settings.ComponentType taken when FolderStructure
        /// was last rebuilt. Empty values make IsNeededRefreshFolderStructure report a change for
        /// any non-empty Settings.FolderPath.
        /// </summary>
        private string folderStructureComponentType = string.Empty;
        private string folderStructureFolderPath = string.Empty;

        #region Private Fields
        /// <summary>
        /// Candidate source names for the Comment mapping in priority order; an earlier entry wins,
        /// and matching is case-insensitive in GetSuitableParameter.
        /// </summary>
        private static string[] commentFieldList = { "Comment", "Comments", "Information", "Info", "Description", "Name" };
        /// <summary>
        /// Candidate source names for the Description mapping, in priority order. Unlike Comment,
        /// key fields are not preferred for Description.
        /// </summary>
        private static string[] descriptionFieldList = { "Desc", "Description", "Descriptions", "Information", "Info", "Comment", "Name" };

        private ILibraryData libraryData;
        /// <summary>
        /// When non-null, this sub-library rather than libraryData supplies the components and key
        /// fields.
        /// </summary>
        private ISubLibraryData subLibraryData;
        /// <summary>
        /// Combined key and non-key parameter names built by GetParamNameList; null means it must
        /// be rebuilt, and LoadComponentDataList sets it back to null.
        /// </summary>
        private List<string> paramNameListCache;
        private bool isRegistered;

        #endregion

        /// <summary>
        /// libraryData is dereferenced at once, so it must not be null. Example: library
        /// "Parts.DbLib" with sub-library "Resistors" gives Name "Parts.DbLib - Resistors",
        /// ReadableName "Parts" and the sub-library's GUID.
        /// </summary>
        public Library(ILibraryData libraryData, ISubLibraryData subLibraryData, bool isRegistered)
        {
            this.libraryData = libraryData;
            this.subLibraryData = subLibraryData;
            this.isRegistered = isRegistered;
            this.Activated = libraryData.Activated();
            this.Name = (subLibraryData != null) ? libraryData.Name() + " - " + subLibraryData.Name() : libraryData.Name();
            this.ReadableName = System.IO.Path.GetFileNameWithoutExtension(libraryData.Name());
            this.Guid = (subLibraryData != null) ? subLibraryData.GUID() : libraryData.GUID();
            this.Type = libraryData.Kind();
            // Only data-file libraries are treated as model libraries. Every other type, including
            // database libraries, counts as a component library.
            this.Kind = (this.Type == TLibraryType.eLibDatafile) ? TLibraryKind.eModel : TLibraryKind.eComponent;
            this.FilePath = libraryData.FilePath();
            // TableName is set only for a database library opened through a sub-library; in every
            // other case it stays null and is passed to LibrarySettings as such.
            if (subLibraryData != null && Type == TLibraryType.eLibDatabase)
            {
                this.TableName = subLibraryData.Name();
            }
            // All collections start empty; they are filled by the Load and Refresh methods, never
            // here.
            this.FolderStructure = new List<FolderInfo>();
            this.ComponentDataList = new List<ComponentData>();
            this.ComponentTemplateList = new List<ComponentTemplate>();
            this.MigrateComponentList = new List<VaultComponent>();
            this.ModelList = new Dictionary<string, List<LibraryModel>>();
            this.KeyFieldList = new List<string>();
            // Settings is built last because it takes ReadableName, TableName, Type and Kind,
            // which must already be set.
            this.Settings = new LibrarySettings(this.ReadableName, this.TableName, this.Type, this.Kind);
        }

        #region Public Properties

        public Boolean Activated { get; set; }
        public string Name { get; set; }
        public string Guid { get; set; }
        public string ReadableName { get; set; }
        public string TableName { get; set; }
        public TLibraryType Type { get; set; }
        public TLibraryKind Kind { get; set; }
        public string FilePath { get; set; }
        public List<FolderInfo> FolderStructure { get; set; }
        public List<ComponentData> ComponentDataList { get; set; }
        public List<ComponentTemplate> ComponentTemplateList { get; set; }
        public List<VaultComponent> MigrateComponentList { get; set; }
        public LibrarySettings Settings { get; set; }
        public Dictionary<string, List<LibraryModel>> ModelList { get; set; }
        public List<string> KeyFieldList { get; set; }

        /// <summary>
        /// Fixed at construction; there is no setter.
        /// </summary>
        public bool IsRegistered
        {
            get { return isRegistered; }
        }

        /// <summary>
        /// These three delegates may stay unassigned; the Show, Update and Hide wrapper methods
        /// check for null, so loading also works without a UI.
        /// </summary>
        public ShowStatusPanelHandler OnShowStatusPanel { get; set; }
        public UpdateStatusPanelHandler OnUpdateStatusPanel { get; set; }
        public HideStatusPanelHandler OnHideStatusPanel { get; set; }

        /// <summary>
        /// True when at least one component that can be released has a configured pin mapping;
        /// components that cannot be released are ignored.
        /// </summary>
        public bool HasConfiguredPinMappingComponents
        {
            get { return MigrateComponentList.FirstOrDefault(i => i.CanBeReleased && i.HasConfiguredPinMapping) != null; }
        }

        /// <summary>
        /// Same test as above, for releasable components whose simulation parameters were skipped.
        /// </summary>
        public bool HasSkippedSimulationParametersComponents
        {
            get { return MigrateComponentList.FirstOrDefault(i => i.CanBeReleased && i.HasSkippedSimulationParameters) != null; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs in two passes. The first pass groups the SCHLIB and PCBLIB models of all components
        /// by upper-cased data file path; for example "c:\lib\a.schlib" and "C:\Lib\A.SchLib" share
        /// the key "C:\LIB\A.SCHLIB". The second pass opens each file once and adds the
        /// LibraryModel entries whose names some component requires. Models with no path or kind,
        /// or of another kind, are skipped.
        /// </summary>
        public void LoadModelsFromModelLibraries()
        {
            // Results of any earlier call are discarded, so ModelList always reflects the current
            // ComponentDataList.
            ModelList.Clear();

            // Create a list of model libraries with corresponding models
            Dictionary<string, List<Model>> usedModelLibraryList = new Dictionary<string, List<Model>>();
            string statusLabel = string.Format("Loading models from data files for library '{0}'", this.Name);
            // The grouping pass shows a panel with a one-step progress bar that is never advanced;
            // it is hidden in the finally block even if grouping throws.
            this.ShowStatusPanel(statusLabel, true, 1);
            try
            {
                foreach (ComponentData component in ComponentDataList)
                {
                    foreach (Model model in component.Models)
                    {
                        if (!string.IsNullOrEmpty(model.FilePath) && !string.IsNullOrEmpty(model.Kind))
                        {
                            string modelKind = model.Kind.ToUpper();
                            if (modelKind.Equals("SCHLIB") || modelKind.Equals("PCBLIB"))
                            {
                                string modelFilePath = model.FilePath.ToUpper();
                                List<Model> usedModelList = null;
                                if (usedModelLibraryList.ContainsKey(modelFilePath))
                                {
                                    usedModelList = usedModelLibraryList[modelFilePath];
                                }
                                else
                                {
                                    usedModelList = new List<Model>();
                                    usedModelLibraryList.Add(modelFilePath, usedModelList);
                                }
                                usedModelList.Add(model);
                            }
                        }
                    }
                }
            }
            finally
            {
                this.HideStatusPanel();
            }

            // With no referenced SCHLIB or PCBLIB files the method returns before a second panel
            // is shown.
            if (usedModelLibraryList.Keys.Count == 0)
            {
                return;
            }

            // The progress maximum is the number of distinct data files, not the number of models.
            this.ShowStatusPanel(string.Empty, true, usedModelLibraryList.Keys.Count);
            try
            {
                // Open model libraries and get actual models
                int index = 0;
                System.Diagnostics.Stopwatch statusTimer = new System.Diagnostics.Stopwatch();
                foreach (string modelLibraryName in usedModelLibraryList.Keys)
                {
                    index++;
                    // The label and position are updated on the first file and after that at most
                    // about once a second. The position index - 1 is the number of files already
                    // done.
                    if (!statusTimer.IsRunning || statusTimer.ElapsedMilliseconds > 1000)
                    {
                        statusLabel = string.Format("Loading models from data files for library '{0}' ({1} of {2})", this.Name, index, usedModelLibraryList.Keys.Count);
                        this.UpdateStatusPanel(index - 1, statusLabel);
                        statusTimer.Restart();
                    }

                    List<Model> modelList = usedModelLibraryList[modelLibraryName];
                    // It's expected that all models in a library have the same type and data file.
                    Model firstModel = modelList.First();

                    // modelLibraryPath starts as the first model's path in its own spelling; the
                    // dictionary key is only the upper-cased form used for grouping.
                    String modelLibraryPath = firstModel.FilePath;
                    String temporaryFolderPath = String.Empty;
                    try
                    {
                        // A VFS library is exported into a temporary folder under the file name
                        // taken from the upper-cased key, and that local copy is what gets opened.
                        // The finally block below deletes the folder.
                        if (firstModel.IsVFSFile)
                        {
                            // Extract VFS library to a local file.
                            temporaryFolderPath = Helper.GetTempFolder();
                            if (!System.IO.Directory.Exists(temporaryFolderPath))
                            {
                                System.IO.Directory.CreateDirectory(temporaryFolderPath);
                            }
                            modelLibraryPath = System.IO.Path.Combine(temporaryFolderPath, System.IO.Path.GetFileName(modelLibraryName));
                            firstModel.Data.ExportVFSDataToFile(modelLibraryPath);
                        }

                        // A continue inside this try still runs the finally block, so a temporary
                        // folder is removed even when the exported file is missing. A missing file
                        // leaves no ModelList entry for that key.
                        if (!System.IO.File.Exists(modelLibraryPath))
                        {
                            continue; // Skip if file does not exist.
                        }

                        List<LibraryModel> libraryModelList = null;
                        // The entry is created before the name check below, so a file whose models
                        // all lack names still gets an empty list in ModelList.
                        if (ModelList.ContainsKey(modelLibraryName))
                        {
                            libraryModelList = ModelList[modelLibraryName];
                        }
                        else
                        {
                            libraryModelList = new List<LibraryModel>();
                            ModelList.Add(modelLibraryName, libraryModelList);
                        }

                        // Names are upper-cased and de-duplicated; both loaders upper-case
                        // component names before looking them up here, so matching is
                        // case-insensitive.
                        List<string> requiredModelNameList = modelList.Where(i => !String.IsNullOrEmpty(i.Name)).Select(i => i.Name.ToUpper()).Distinct().ToList();
                        if (!requiredModelNameList.Any())
                        {
                            continue;
                        }

                        // Only the first model's kind decides the loader. Any other kind cannot
                        // reach this point because the grouping pass kept only SCHLIB and PCBLIB.
                        switch (firstModel.Kind.ToUpper())
                        {
                            case "SCHLIB":
                                LoadModelsFromSchLibrary(firstModel.Data, modelLibraryPath, libraryModelList, requiredModelNameList);
                                break;
                            case "PCBLIB":
                                LoadModelsFromPcbLibrary(firstModel.Data, modelLibraryPath, libraryModelList, requiredModelNameList);
                                break;
                        }
                    }
                    finally
                    {
                        // A failed delete is swallowed so cleanup cannot stop the remaining files
                        // or replace an exception thrown while loading.
                        try
                        {
                            // Remove temporary folder if it was created.
                            if (!String.IsNullOrEmpty(temporaryFolderPath))
                            {
                                System.IO.Directory.Delete(temporaryFolderPath, true);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            finally
            {
                this.HideStatusPanel();
            }
        }

        /// <summary>
        /// Groups components by the folder path Helper.PrepareComponentPath builds for each,
        /// comparing case-insensitively and keeping the first spelling seen. Example: two
        /// components at "Resistors/SMD" and one at "resistors/smd" give a single FolderInfo with
        /// Path "Resistors/SMD" and ComponentCount 3.
        /// </summary>
        public void RefreshFolderStructureIfNeeded()
        {
            if (IsNeededRefreshFolderStructure())
            {
                FolderStructure.Clear();

                Dictionary<string, FolderInfo> folderInfoList = new Dictionary<string, FolderInfo>();
                foreach (ComponentData componentData in ComponentDataList)
                {
                    string folderPath = Helper.PrepareComponentPath(this, componentData, "");
                    string lowerCasedFolderPath = folderPath.ToLower();

                    FolderInfo targetFolderInfo = null;
                    if (!folderInfoList.ContainsKey(lowerCasedFolderPath))
                    {
                        targetFolderInfo = new FolderInfo { Path = folderPath };
                        folderInfoList.Add(lowerCasedFolderPath, targetFolderInfo);
                    }
                    else
                    {
                        targetFolderInfo = folderInfoList[lowerCasedFolderPath];
                    }
                    targetFolderInfo.ComponentCount += 1;
                }

                FolderStructure.AddRange(folderInfoList.Values.ToList());

                // Recording the settings used for this build makes IsNeededRefreshFolderStructure
                // return false until FolderPath or ComponentType changes again.
                folderStructureFolderPath = Settings.FolderPath;
                folderStructureComponentType = Settings.ComponentType;
            }
        }

        /// <summary>
        /// Clearing the snapshot makes the next RefreshFolderStructureIfNeeded rebuild whenever
        /// Settings.FolderPath is non-empty.
        /// </summary>
        public void ResetIsNeededRefreshFolderStructure()
        {
            folderStructureComponentType = string.Empty;
            folderStructureFolderPath = string.Empty;
        }

        /// <summary>
        /// A rebuild is needed when the folder path differs, ignoring case, or when the component
        /// type differs (compared case-sensitively) and Helper.IsRelatedPathToComponentType reports
        /// that the folder path depends on it. Example: changing only ComponentType from "Resistor"
        /// to "Capacitor" forces a rebuild only for a type-related path.
        /// </summary>
        public Boolean IsNeededRefreshFolderStructure()
        {
            return (!string.Equals(folderStructureFolderPath, Settings.FolderPath, StringComparison.OrdinalIgnoreCase)) ||
                (!string.Equals(folderStructureComponentType, Settings.ComponentType) && Helper.IsRelatedPathToComponentType(Settings.FolderPath));
        }

        /// <summary>
        /// Reloads everything from the library data. The order matters: lists and cache are cleared
        /// first, components and key fields are loaded next, and only then are the mappings built,
        /// because they read KeyFieldList and the parameter names.
        /// </summary>
        public void LoadComponentDataList()
        {
            KeyFieldList.Clear();
            ComponentDataList.Clear();
            // Without this reset GetParamNameList would return names from the previous load, and
            // the mappings built below would be stale.
            paramNameListCache = null;

            if (subLibraryData != null)
            {
                LoadComponentDataListFromSubLibraryData(subLibraryData);
            }
            else
            {
                LoadComponentDataListFromLibraryData(libraryData);
            }
            // The parameter mappings and part choice field maps in Settings are replaced on every
            // load, so any earlier edits to them are lost.
            UpdateParameterMappingList();
            UpdatePartChoiceFieldMapList();
            Helper.FreeUnusedSDKObjects();
        }

        /// <summary>
        /// Calls LoadModels on every component in list order, with the same one-second throttled
        /// progress display as the model-file loop.
        /// </summary>
        public void LoadComponentModels()
        {
            int index = 0;
            this.ShowStatusPanel(string.Empty, true, ComponentDataList.Count());
            try
            {
                System.Diagnostics.Stopwatch statusTimer = new System.Diagnostics.Stopwatch();
                foreach (ComponentData componentData in ComponentDataList)
                {
                    index++;
                    if (!statusTimer.IsRunning || statusTimer.ElapsedMilliseconds > 1000)
                    {
                        string statusLabel = string.Format("Loading component models for library '{0}' ({1} of {2})", this.Name, index, ComponentDataList.Count());
                        this.UpdateStatusPanel(index - 1, statusLabel);
                        statusTimer.Restart();
                    }
                    componentData.LoadModels();
                }
            }
            finally
            {
                this.HideStatusPanel();
            }
            Helper.FreeUnusedSDKObjects();
        }

        /// <summary>
        /// Removes key fields that differ only in case, keeping the first spelling, then sorts.
        /// Example: {"Part Number", "PART NUMBER", "Value"} gives {"Part Number", "Value"}.
        /// </summary>
        public List<string> GetSortedKeyParamNameList()
        {
            var sortedParameters = new Dictionary<string, string>();
            foreach (string paramName in KeyFieldList)
            {
                string upperParamName = paramName.ToUpper();
                if (!sortedParameters.ContainsKey(upperParamName))
                {
                    sortedParameters.Add(upperParamName, paramName);
                }
            }

            var paramNameList = sortedParameters.Values.ToList();
            paramNameList.Sort();

            return paramNameList;
        }

        /// <summary>
        /// Collects parameter names from all components, case-insensitively de-duplicated with the
        /// first spelling kept. Service parameters and key fields are left out, so GetParamNameList
        /// can put key fields first without listing them twice.
        /// </summary>
        public List<string> GetSortedParamNameList()
        {
            var sortedParameters = new Dictionary<string, string>();
            foreach (ComponentData component in ComponentDataList)
            {
                foreach (Parameter parameter in component.Parameters)
                {
                    string upperParamName = parameter.Name.ToUpper();
                    // IsServiceParameter gets the upper-cased name because it compares against
                    // upper-case literals with ordinal equality.
                    if (!IsServiceParameter(upperParamName) && !sortedParameters.ContainsKey(upperParamName) && !IsKeyParameter(upperParamName))
                    {
                        sortedParameters.Add(upperParamName, parameter.Name);
                    }
                }
            }
            var paramNameList = sortedParameters.Values.ToList();
            paramNameList.Sort();
            return paramNameList;
        }

        /// <summary>
        /// Key fields come first, then the other parameters, each group sorted on its own. The
        /// cached list instance itself is returned, so a caller that modifies it changes what later
        /// callers see until the next LoadComponentDataList.
        /// </summary>
        public List<string> GetParamNameList()
        {
            if (this.paramNameListCache == null)
            {
                List<string> paramNameList = new List<string>();
                paramNameList.AddRange(GetSortedKeyParamNameList());
                paramNameList.AddRange(GetSortedParamNameList());
                this.paramNameListCache = paramNameList;
            }
            return this.paramNameListCache;
        }

        /// <summary>
        /// Splits the library's '|'-separated visible column names and maps each to its imported
        /// vault parameters, leaving out ID. A column may produce several entries or none, and the
        /// list keeps the column order.
        /// </summary>
        public List<MappedVaultParameter> GetVisibleVaultParameterList()
        {
            List<MappedVaultParameter> mappedVaultParameterList = new List<MappedVaultParameter>();
            string localVisibleColumns = libraryData.GetVisibleColumns(); // Like "Part number|Value|Tolerance"
            if (!string.IsNullOrEmpty(localVisibleColumns))
            {
                foreach (string visibleParameterName in localVisibleColumns.Split('|').ToList())
                {
                    List<MappedVaultParameter> localVisibleParameterList = FindMappedVaultParameterList(visibleParameterName, false);
                    mappedVaultParameterList.AddRange(localVisibleParameterList);
                }
            }
            return mappedVaultParameterList;
        }

        /// <summary>
        /// Returns a vault parameter for every import mapping whose source matches localParameter,
        /// ignoring case. IsImport is read through .Value, so every mapping in the list needs it
        /// set. A mapping to "ID" is skipped unless includeIdParameter is true, in which case it is
        /// returned under the name "HRID".
        /// </summary>
        public List<MappedVaultParameter> FindMappedVaultParameterList(string localParameter, bool includeIdParameter)
        {
            List<MappedVaultParameter> mappedVaultParameterList = new List<MappedVaultParameter>();
            foreach (ParameterMapping parameterMapping in Settings.ParameterMappingList)
            {
                if (parameterMapping.IsImport.Value && string.Equals(parameterMapping.SourceParameter, localParameter, StringComparison.OrdinalIgnoreCase))
                {
                    string vaultParameterName = parameterMapping.VaultParameter;
                    if (string.Equals(vaultParameterName, "ID", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!includeIdParameter)
                        {
                            continue;
                        }
                        vaultParameterName = "HRID";
                    }
                    // Add "real" visible parameter
                    var mappedVaultParameter = new MappedVaultParameter
                    {
                        Name = vaultParameterName,
                        TypeGuid = Helper.GetParameterTypeGuidByName(parameterMapping.Type)
                    };
                    mappedVaultParameterList.Add(mappedVaultParameter);
                }
            }
            return mappedVaultParameterList;
        }

        /// <summary>
        /// The three status panel wrappers forward to their delegates only when one is assigned;
        /// otherwise they do nothing.
        /// </summary>
        public void ShowStatusPanel(string text, bool showProgress, int maxProgressPosition)
        {
            if (OnShowStatusPanel != null)
            {
                OnShowStatusPanel(text, showProgress, maxProgressPosition);
            }
        }

        public void UpdateStatusPanel(int position, string text)
        {
            if (OnUpdateStatusPanel != null)
            {
                OnUpdateStatusPanel(position, text);
            }
        }

        public void HideStatusPanel()
        {
            if (OnHideStatusPanel != null)
            {
                OnHideStatusPanel();
            }
        }

        /// <summary>
        /// Case-insensitive membership test in KeyFieldList; empty key names never reach that list,
        /// so the empty-string check only marks a miss.
        /// </summary>
        private bool IsKeyParameter(string parameterName)
        {
            return !string.IsNullOrEmpty(KeyFieldList.FirstOrDefault(i => i.Equals(parameterName, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Expects an upper-cased name, since every comparison is ordinal against upper-case text.
        /// The regular expression matches "FOOTPRINT" followed by exactly one digit, such as
        /// "FOOTPRINT1"; the prefix tests also cover names such as "FOOTPRINT PATH 2".
        /// </summary>
        private bool IsServiceParameter(string parameterName)
        {
            return !string.IsNullOrEmpty(parameterName) &&
                (parameterName.Equals("LIBRARY PATH") ||
                parameterName.Equals("LIBRARY REF") ||
                parameterName.Equals("LIBRARY REFERENCE") ||
                parameterName.Equals("TABLENAME") ||
                parameterName.Equals("FOOTPRINT") ||
                parameterName.StartsWith("FOOTPRINT PATH") ||
                parameterName.StartsWith("FOOTPRINT REF") ||
                Regex.IsMatch(parameterName, @"^FOOTPRINT\d$") ||
                parameterName.Equals("COMPONENTKIND") ||
                parameterName.Equals("COMPONENT KIND") ||
                parameterName.Equals("SIMULATION KIND") ||
                parameterName.Equals("SIMULATION SUBKIND") ||
                parameterName.Equals("SIMULATION SPICEPREFIX") ||
                parameterName.Equals("SIMULATION EXCLUDEDPARTS") ||
                parameterName.Equals("SIMULATION NETLIST") ||
                parameterName.Equals("SIMULATION DESCRIPTION") ||
                parameterName.Equals("SIMULATION PORTMAP") ||
                parameterName.Equals("SIMULATION PARAMETERS") ||
                Helper.IsSimulationParameter(parameterName));
        }

        /// <summary>
        /// These three names, matched ignoring case, are left out of the per-parameter mappings
        /// because UpdateParameterMappingList already adds fixed mappings for them.
        /// </summary>
        private bool IsSystemParameter(string parameterName)
        {
            return !string.IsNullOrEmpty(parameterName) &&
                (parameterName.Equals("ID", StringComparison.OrdinalIgnoreCase) ||
                 parameterName.Equals("Comment", StringComparison.OrdinalIgnoreCase) ||
                 parameterName.Equals("Description", StringComparison.OrdinalIgnoreCase));
        }

        // Create list of parameter mappings.
        private void UpdateParameterMappingList()
        {
            // The list is rebuilt from scratch: three fixed entries for ID, Comment and
            // Description, then, for component libraries, one entry per remaining parameter name.
            Settings.ParameterMappingList.Clear();

            List<string> paramNameList = GetParamNameList();

            // "ID", "Comment" and "Description" parameters will be auto-generated.
            Settings.AddParameterMapping(string.Empty, true, false, true, true, "ID", "<Auto>");
            // Comment prefers a key field, then the commentFieldList order, then the first
            // parameter name. Example: key field "Part Number" present among the parameters means
            // Comment maps from "Part Number" even if a "Comment" parameter exists.
            string commentField = GetSuitableParameter(KeyFieldList.ToArray(), commentFieldList, paramNameList);
            Settings.AddParameterMapping(string.Empty, true, false, true, true, "Comment", commentField);
            // Passing null skips the key-field step, so Description follows descriptionFieldList
            // alone.
            string descriptionField = GetSuitableParameter(null, descriptionFieldList, paramNameList);
            Settings.AddParameterMapping(string.Empty, true, false, true, true, "Description", descriptionField);

            // Model libraries keep only the three fixed mappings above.
            if (this.Kind == TLibraryKind.eModel)
            {
                return;
            }

            foreach (string paramName in paramNameList)
            {
                // Component type parameters, as identified by Helper.IsComponentTypeParameter, get
                // no mapping of their own. The supplier and component link tests decide two of the
                // flags passed to AddParameterMapping, each negated.
                if (!IsSystemParameter(paramName) && !Helper.IsComponentTypeParameter(paramName))
                {
                    bool isSupplierParameter = Helper.IsSupplierParameter(paramName);
                    bool isComponentLinkParameter = Helper.IsComponentLinkParameter(paramName);
                    Settings.AddParameterMapping(string.Empty, false, false, !isSupplierParameter, !isComponentLinkParameter, paramName, paramName);
                }
            }
        }

        // Create list of default part choice field maps.
        private void UpdatePartChoiceFieldMapList()
        {
            // Model libraries end up with an empty part choice field map list.
            Settings.PartChoiceFieldMapList.Clear();
            if (this.Kind == TLibraryKind.eModel)
            {
                return;
            }

            // The analyzer may return null or an empty list; only a non-empty result is added.
            List<PartChoiceFieldMap> autoMappedPartChoiceFieldList = PartChoiceParameterAnalyzer.GetAutoMappedPartChoiceFieldList(this.GetParamNameList());
            if ((autoMappedPartChoiceFieldList != null) && autoMappedPartChoiceFieldList.Any())
            {
                Settings.PartChoiceFieldMapList.AddRange(autoMappedPartChoiceFieldList);
            }
        }

        // Get suitable parameter from list using keyFieldList first if presents
        private string GetSuitableParameter(string[] keyFieldList, string[] fieldList, List<string> parameterList)
        {
            if (!parameterList.Any())
            {
                return string.Empty;
            }

            // key fields
            if (keyFieldList != null)
            {
                foreach (string field in keyFieldList)
                {
                    var parameter = parameterList.FirstOrDefault(i => i.Equals(field, StringComparison.OrdinalIgnoreCase));
                    if (!string.IsNullOrEmpty(parameter))
                    {
                        return parameter;
                    }
                }
            }

            // other fields, whose priority is defined by fieldList
            foreach (string field in fieldList)
            {
                var parameter = parameterList.FirstOrDefault(i => i.Equals(field, StringComparison.OrdinalIgnoreCase));
                if (!string.IsNullOrEmpty(parameter))
                {
                    return parameter;
                }
            }

            // no field was found; just get first parameter
            return parameterList[0];
        }

        /// <summary>
        /// Builds one LibraryModel for a schematic symbol under the given name, which may be an
        /// alias. For an integrated library FileName is the library's own file; otherwise it is the
        /// file that was opened. Only SIM implementations are copied, each into a
        /// ModelImplementation.
        /// </summary>
        private LibraryModel CreateSchLibraryModel(ISch_Component component, string name, string targetPath, ILibraryModelData modelData)
        {
            LibraryModel model = new LibraryModel
            {
                Name = name,
                Description = component.GetState_ComponentDescription(),
                Hash = component.GetGraphicalHash(),
                FileName = (Type == TLibraryType.eLibIntegrated) ? FilePath : targetPath,
                HasConfiguredPinMapping = component.HasConfiguredPinMapping(),
                ModelData = modelData
            };

            ISch_Parameter commentParameter = component.GetState_SchComment();
            // A missing, empty or "*" comment falls back to the model name. Example: a comment of
            // "*" on symbol "RES" gives Comment "RES".
            if (commentParameter == null || string.IsNullOrEmpty(commentParameter.GetState_Text()) || commentParameter.GetState_Text().Equals("*"))
            {
                model.Comment = model.Name;
            }
            else
            {
                model.Comment = commentParameter.GetState_Text();
            }

            ISch_Iterator modelIterator = component.SchIterator_Create();
            try
            {
                // Only implementation objects are visited; every iterator is destroyed in a
                // finally block so it is released even if reading throws.
                modelIterator.AddFilter_ObjectSet(new SCH.TObjectSet(new SCH.TObjectId[] { SCH.TObjectId.eImplementation }));
                modelIterator.SetState_IterationDepth(0);
                ISch_Implementation implementation = modelIterator.FirstSchObject() as ISch_Implementation;
                while (implementation != null)
                {
                    if (string.Equals(implementation.GetState_ModelType(), "SIM", StringComparison.OrdinalIgnoreCase))
                    {
                        SimulationModelData simParams = new SimulationModelData();
                        simParams.Description = implementation.GetState_Description();
                        simParams.PortMap = implementation.GetState_MapAsString();

                        ISch_Iterator paramsIterator = implementation.SchIterator_Create();
                        try
                        {
                            paramsIterator.AddFilter_ObjectSet(new SCH.TObjectSet(new SCH.TObjectId[] { SCH.TObjectId.eParameter }));
                            paramsIterator.SetState_IterationDepth(0);
                            ISch_Parameter parameter = paramsIterator.FirstSchObject() as ISch_Parameter;
                            while (parameter != null)
                            {
                                string paramName = parameter.GetState_Name();
                                string paramValue = parameter.GetState_Text();
                                // Five parameter names, matched ignoring case, fill dedicated
                                // fields of SimulationModelData; every other implementation
                                // parameter is kept as a name and value pair.
                                if (string.Equals(paramName, "Netlist", StringComparison.OrdinalIgnoreCase))
                                {
                                    simParams.Netlist = paramValue;
                                }
                                else if (string.Equals(paramName, "Kind", StringComparison.OrdinalIgnoreCase))
                                {
                                    simParams.Kind = paramValue;
                                }
                                else if (string.Equals(paramName, "SubKind", StringComparison.OrdinalIgnoreCase))
                                {
                                    simParams.SubKind = paramValue;
                                }
                                else if (string.Equals(paramName, "Spice Prefix", StringComparison.OrdinalIgnoreCase))
                                {
                                    simParams.SpicePrefix = paramValue;
                                }
                                else if (string.Equals(paramName, "Excluded Parts", StringComparison.OrdinalIgnoreCase))
                                {
                                    simParams.ExcludedParts = paramValue;
                                }
                                else
                                {
                                    KeyValuePair<string, string> nameValuePair = new KeyValuePair<string, string>(paramName, paramValue);
                                    simParams.Parameters.Add(nameValuePair);
                                }
                                parameter = paramsIterator.NextSchObject() as ISch_Parameter;
                            }
                        }
                        finally
                        {
                            implementation.SchIterator_Destroy(ref paramsIterator);
                        }

                        // The variable is reused for a new iterator over the component's own
                        // parameters only after the implementation iterator has been destroyed.
                        // These pairs are added after the implementation's pairs, except Comment,
                        // ConfigurationParameters and ConfiguratorName.
                        paramsIterator = component.SchIterator_Create();
                        try
                        {
                            paramsIterator.AddFilter_ObjectSet(new SCH.TObjectSet(new SCH.TObjectId[] { SCH.TObjectId.eParameter }));
                            paramsIterator.SetState_IterationDepth(0);
                            ISch_Parameter parameter = paramsIterator.FirstSchObject() as ISch_Parameter;
                            while (parameter != null)
                            {
                                string paramName = parameter.GetState_Name();
                                string paramValue = parameter.GetState_Text();
                                if (!string.Equals(paramName, "Comment", StringComparison.OrdinalIgnoreCase) &&
                                    !string.Equals(paramName, "ConfigurationParameters", StringComparison.OrdinalIgnoreCase) &&
                                    !string.Equals(paramName, "ConfiguratorName", StringComparison.OrdinalIgnoreCase))
                                {
                                    KeyValuePair<string, string> nameValuePair = new KeyValuePair<string, string>(paramName, paramValue);
                                    simParams.Parameters.Add(nameValuePair);
                                }
                                parameter = paramsIterator.NextSchObject() as ISch_Parameter;
                            }
                        }
                        finally
                        {
                            component.SchIterator_Destroy(ref paramsIterator);
                        }

                        // One ModelImplementation is added per SIM implementation, named after the
                        // implementation's model name; non-SIM implementations are not copied.
                        ModelImplementation modelImplementation = new ModelImplementation
                        {
                            Name = implementation.GetState_ModelName(),
                            Type = "SIM",
                            Data = simParams
                        };
                        model.ImplementationList.Add(modelImplementation);
                    }
                    implementation = modelIterator.NextSchObject() as ISch_Implementation;
                }
            }
            finally
            {
                component.SchIterator_Destroy(ref modelIterator);
            }
            return model;
        }

        /// <summary>
        /// Loads the file into a new schematic library object, which is always destroyed in the
        /// finally block. Every component whose library reference or alias is among the required
        /// upper-cased names becomes a separate LibraryModel built from the same component.
        /// </summary>
        private void LoadModelsFromSchLibrary(ILibraryModelData modelData, string targetPath, List<LibraryModel> modelList, List<string> requiredModelNameList)
        {
            // Load the library
            ISch_Lib library = SCH.GlobalVars.SchServer.CreateSchLibrary();
            try
            {
                library.LoadFromFile(targetPath);

                ISch_Iterator componentIterator = library.SchLibIterator_Create();
                try
                {
                    componentIterator.AddFilter_ObjectSet(new SCH.TObjectSet(new SCH.TObjectId[] { SCH.TObjectId.eSchComponent }));
                    ISch_Component component = componentIterator.FirstSchObject() as ISch_Component;
                    while (component != null)
                    {
                        // Add main name.
                        string componentName = component.GetState_LibReference();
                        if (!string.IsNullOrEmpty(componentName) && requiredModelNameList.Contains(componentName.ToUpper()))
                        {
                            LibraryModel model = CreateSchLibraryModel(component, componentName, targetPath, modelData);
                            modelList.Add(model);
                        }
                        // Add aliases.
                        for (int index = 0; index < component.GetState_AliasCount(); index++)
                        {
                            string aliasName = component.GetState_AliasAt(index);
                            // An alias equal to the main name, ignoring case, is skipped so the
                            // same symbol is not added twice.
                            if (!string.IsNullOrEmpty(aliasName) && !aliasName.Equals(componentName, StringComparison.OrdinalIgnoreCase) && requiredModelNameList.Contains(aliasName.ToUpper()))
                            {
                                LibraryModel model = CreateSchLibraryModel(component, aliasName, targetPath, modelData);
                                modelList.Add(model);
                            }
                        }
                        component = componentIterator.NextSchObject() as ISch_Component;
                    }
                }
                finally
                {
                    library.SchIterator_Destroy(ref componentIterator);
                }
            }
            finally
            {
                // Close the library
                SCH.GlobalVars.SchServer.DestroySchLibrary(ref library);
            }
        }

        /// <summary>
        /// The hash combines the MD5 of the file on disk with the upper-cased footprint name. If
        /// the client already has the file open as a document, that document's library is used and
        /// left open; otherwise the file is loaded and then destroyed in the finally block.
        /// </summary>
        private void LoadModelsFromPcbLibrary(ILibraryModelData modelData, string targetPath, List<LibraryModel> modelList, List<string> requiredModelNameList)
        {
            string libraryHash = DXP.Utils.GetFileMD5Hash(targetPath);
            bool isOpenedLibrary = DXP.GlobalVars.Client.GetDocumentByPath(targetPath) != null;
            IPCB_Library library = isOpenedLibrary ? PCB.GlobalVars.PCBServer.GetPCBLibraryByPath(targetPath) : PCB.GlobalVars.PCBServer.LoadPCBLibraryFromFile(targetPath);
            try
            {
                IPCB_LibraryIterator libraryIterator = library.LibraryIterator_Create();
                try
                {
                    IPCB_Primitive primitive = libraryIterator.FirstPCBObject();
                    while (primitive != null)
                    {
                        // Only library components are read; other primitives returned by the
                        // iterator are passed over.
                        if (primitive is IPCB_LibComponent)
                        {
                            IPCB_LibComponent component = primitive as IPCB_LibComponent;
                            string componentName = component.GetState_Pattern();
                            if (!string.IsNullOrEmpty(componentName) && requiredModelNameList.Contains(componentName.ToUpper()))
                            {
                                LibraryModel model = new LibraryModel
                                {
                                    Name = componentName,
                                    Description = component.GetState_Description(),
                                    Hash = Helper.GetComponentHash(libraryHash, componentName.ToUpper()),
                                    FileName = (Type == TLibraryType.eLibIntegrated) ? FilePath : targetPath,
                                    ModelData = modelData
                                };

                                modelList.Add(model);
                            }
                        }
                        primitive = libraryIterator.NextPCBObject();
                    }
                }
                finally
                {
                    library.LibraryIterator_Destroy(ref libraryIterator);
                }
            }
            finally
            {
                if (!isOpenedLibrary)
                {
                    PCB.GlobalVars.PCBServer.DestroyPCBLibrary(ref library);
                }
            }

        }

        /// <summary>
        /// Walks the library's First/Next cursor until it returns null, then copies the key field
        /// names, dropping empty ones.
        /// </summary>
        private void LoadComponentDataListFromLibraryData(ILibraryData libraryData)
        {
            for (ILibraryComponentData libraryComponent = libraryData.First(); libraryComponent != null; libraryComponent = libraryData.Next())
            {
                ComponentData componentData = CreateComponentData(libraryComponent, libraryData, null);
                ComponentDataList.Add(componentData);
            }

            for (int index = 0; index < libraryData.KeyFieldCount(); index++) // Fill key parameters list
            {
                string keyField = libraryData.GetKeyField(index);
                if (!string.IsNullOrEmpty(keyField))
                {
                    KeyFieldList.Add(keyField);
                }
            }
        }

        /// <summary>
        /// Same walk as for a whole library, but the components and key fields come from the
        /// sub-library.
        /// </summary>
        private void LoadComponentDataListFromSubLibraryData(ISubLibraryData subLibraryData)
        {
            for (ILibraryComponentData libraryComponent = subLibraryData.First(); libraryComponent != null; libraryComponent = subLibraryData.Next())
            {
                ComponentData componentData = CreateComponentData(libraryComponent, null, subLibraryData);
                ComponentDataList.Add(componentData);
            }

            for (int index = 0; index < subLibraryData.KeyFieldCount(); index++) // Fill key parameters list
            {
                string keyField = subLibraryData.GetKeyField(index);
                if (!string.IsNullOrEmpty(keyField))
                {
                    KeyFieldList.Add(keyField);
                }
            }
        }

        /// <summary>
        /// Exactly one of libraryData and subLibraryData is passed, the other is null. Parameters
        /// are loaded at once, so GetSortedParamNameList sees them as soon as the list is filled.
        /// </summary>
        private ComponentData CreateComponentData(ILibraryComponentData libraryComponentData, ILibraryData libraryData, ISubLibraryData subLibraryData)
        {
            ComponentData componentData = new ComponentData(libraryComponentData, this.Kind, libraryData, subLibraryData);
            componentData.LoadParameters();
            return componentData;
        }
        #endregion
    }
}
