using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DXP;

namespace LibraryMigrator.Classes
{
    /// <summary>
    /// Turns the loaded libraries into what the preview shows and the migrator releases: one
    /// VaultComponent per library component, linked to the models of the library's model list.
    /// Models the vault already holds, or an earlier library of the run, are reused; item IDs come
    /// from the naming templates.
    /// </summary>
    public static class ComponentAnalyzer
    {
        private const string CModelHashParameter = "altium.hash";
        private const string CSimModelListKey = ".SIMMODEL";
        private const string CModelSymbolKind = "SCHLIB";
        private const string CModelFootprintKind = "PCBLIB";
        private const string CModelSimKind = "SIM";

        /// <summary>
        /// Call after the libraries have loaded their component models and model libraries. It
        /// rebuilds each library's MigrateComponentList and clears its ComponentTemplateList.
        /// </summary>
        public static void PrepareLibraryComponentsToMigrate(IEDMS_Vault vault, List<Library> libraries, PrepareLibraryComponents progress)
        {
            for (var index = 0; index < libraries.Count; index++)
            {
                var library = libraries[index];
                if (progress != null)
                {
                    progress(library.Name, index);
                }
                PrepareLibrary(library);
            }

            ShareEqualModels(libraries);
            var modelList = libraries.SelectMany(i => i.ModelList.Values.SelectMany(j => j))
                .Where(i => i.RelatedComponentList.Any())
                .ToList();
            FindReleasedModels(vault, modelList);
            GenerateItemHrids(vault, libraries);
        }

        private static void PrepareLibrary(Library library)
        {
            library.MigrateComponentList.Clear();
            library.ComponentTemplateList.Clear();
            library.ModelList.Remove(CSimModelListKey);
            foreach (var model in library.ModelList.Values.SelectMany(i => i))
            {
                model.RelatedComponentList.Clear();
            }

            foreach (var componentData in library.ComponentDataList)
            {
                var component = CreateComponent(library, componentData);
                AddComponentModels(library, component);
                library.MigrateComponentList.Add(component);
            }
        }

        private static VaultComponent CreateComponent(Library library, ComponentData componentData)
        {
            var mappingList = library.Settings.ParameterMappingList;
            var parameterList = componentData.Parameters;

            var component = new VaultComponent
            {
                Library = library,
                ComponentData = componentData,
                Guid = System.Guid.NewGuid().ToString().ToUpper(),
                Name = componentData.Name,
                Comment = Common.GetParameterValueByName(Helper.CSystemParameterNameComment, mappingList, parameterList),
                Description = Common.GetParameterValueByName(Helper.CSystemParameterNameDescription, mappingList, parameterList),
                ComponentTypeName = componentData.ComponentTypeName,
                FolderPath = componentData.FolderPath,
                HasSkippedSimulationParameters = parameterList.Any(i => Helper.IsSimulationParameter(i.Name))
            };

            if (string.IsNullOrEmpty(component.Comment))
            {
                component.Comment = component.Name;
            }

            // An ID taken from a parameter is used as it is; "<Auto>" IDs are generated later.
            if (!Common.IsAutoParameter(Helper.CSystemParameterNameID, mappingList))
            {
                component.Hrid = Common.GetParameterValueByName(Helper.CSystemParameterNameID, mappingList, parameterList);
                if (string.IsNullOrEmpty(component.Hrid))
                {
                    component.Errors.Add("Item ID is empty.");
                }
            }

            foreach (var mapping in mappingList)
            {
                var sourceName = (mapping.IsSystem || mapping.IsImport != false) ? mapping.SourceParameter : mapping.OriginalSourceParameter;
                var source = parameterList.FirstOrDefault(i => string.Equals(i.Name, sourceName, StringComparison.OrdinalIgnoreCase));

                if (mapping.IsSystem)
                {
                    if (source != null)
                    {
                        var name = string.Equals(mapping.VaultParameter, Helper.CSystemParameterNameID, StringComparison.OrdinalIgnoreCase) ? Helper.CSystemParameterNameHRID : mapping.VaultParameter;
                        component.SystemParameterVisibilityInfoList.Add(new SystemParameterInfo { Name = name, IsVisible = source.IsVisible });
                    }
                    continue;
                }

                // Mappings that are not imported are kept too, because part choices read their
                // values by the source name. Mappings in error are skipped, as the settings check
                // told the user.
                component.Parameters.Add(new VaultParameter
                {
                    Name = (mapping.VaultParameter ?? string.Empty).Trim(),
                    OriginalName = sourceName,
                    Value = source != null ? source.Value : string.Empty,
                    TypeGuid = Helper.GetParameterTypeGuidByName(mapping.Type ?? Helper.ParameterTypeNameText),
                    IsImport = mapping.IsImport != false && mapping.State != ParameterMappingState.pmsError && !string.IsNullOrWhiteSpace(mapping.VaultParameter),
                    IsConfigurable = mapping.IsConfigurable,
                    IsVisible = source != null && source.IsVisible
                });
            }

            return component;
        }

        /// <summary>
        /// Symbols and footprints come first, because a simulation model of a library component
        /// is read from the implementations of its symbol.
        /// </summary>
        private static void AddComponentModels(Library library, VaultComponent component)
        {
            var models = component.ComponentData.Models
                .Where(i => IsKind(i.Kind, CModelSymbolKind) || IsKind(i.Kind, CModelFootprintKind))
                .Concat(component.ComponentData.Models.Where(i => IsKind(i.Kind, CModelSimKind)))
                .ToList();

            foreach (var model in models)
            {
                var libraryModel = IsKind(model.Kind, CModelSimKind) ? GetSimulationModel(library, component, model) : FindLibraryModel(library, model);
                if (libraryModel == null)
                {
                    component.AbsentModels.Add(new AbsentLibraryModel { Kind = model.Kind, Name = model.Name, SourceLibraryPath = model.FilePath });
                    component.Errors.Add(string.Format("Model '{0}' ({1}) not found in '{2}' library.", model.Name, model.Kind, model.FilePath));
                    continue;
                }

                if (string.IsNullOrEmpty(libraryModel.DisplayFileName))
                {
                    libraryModel.DisplayFileName = model.IsVFSFile ? library.FilePath : model.FilePath;
                }
                if (!component.Models.Contains(libraryModel))
                {
                    component.Models.Add(libraryModel);
                }
                if (!libraryModel.RelatedComponentList.Contains(component))
                {
                    libraryModel.RelatedComponentList.Add(component);
                }
            }

            var symbol = models.FirstOrDefault(i => IsKind(i.Kind, CModelSymbolKind));
            if (symbol != null)
            {
                component.SymbolName = symbol.Name;
            }

            // A footprint of a model library is the model itself.
            if (library.Kind == TLibraryKind.eModel && !models.Any())
            {
                component.Errors.Add(string.Format("Model '{0}' not found in '{1}' library.", component.Name, library.FilePath));
            }
        }

        /// <summary>
        /// The model list is keyed by the upper-cased model library path, as the library loads it.
        /// </summary>
        private static LibraryModel FindLibraryModel(Library library, Model model)
        {
            List<LibraryModel> modelList;
            if (string.IsNullOrEmpty(model.FilePath) || !library.ModelList.TryGetValue(model.FilePath.ToUpper(), out modelList))
            {
                return null;
            }
            return modelList.FirstOrDefault(i => string.Equals(i.Name, model.Name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Finds or adds the simulation model in the ".SIMMODEL" list. Its data comes from the
        /// model itself (database libraries) or from the SIM implementation of the component's
        /// symbol with the same name. Models with the same name, data and file share one entry.
        /// </summary>
        private static LibraryModel GetSimulationModel(Library library, VaultComponent component, Model model)
        {
            var data = model.ExtendedData as SimulationModelData ?? component.Models
                .SelectMany(i => i.ImplementationList)
                .Where(i => IsKind(i.Type, CModelSimKind) && string.Equals(i.Name, model.Name, StringComparison.OrdinalIgnoreCase))
                .Select(i => i.Data as SimulationModelData)
                .FirstOrDefault(i => i != null);
            if (data == null)
            {
                return null;
            }

            var fileHash = string.Empty;
            if (!string.IsNullOrEmpty(model.FilePath))
            {
                fileHash = GetModelFileHash(model);
                if (fileHash == null)
                {
                    return null;
                }
            }

            var hash = Helper.GetSimModelHash(model.Name, data, fileHash);
            List<LibraryModel> modelList;
            if (!library.ModelList.TryGetValue(CSimModelListKey, out modelList))
            {
                modelList = new List<LibraryModel>();
                library.ModelList.Add(CSimModelListKey, modelList);
            }

            var libraryModel = modelList.FirstOrDefault(i => string.Equals(i.Hash, hash, StringComparison.OrdinalIgnoreCase));
            if (libraryModel == null)
            {
                libraryModel = new LibraryModel
                {
                    Name = model.Name,
                    Comment = model.Name,
                    Description = data.Description,
                    Hash = hash,
                    FileName = model.FilePath,
                    ModelData = model.Data,
                    ExtendedData = data
                };
                modelList.Add(libraryModel);
            }
            return libraryModel;
        }

        /// <summary>
        /// Returns null when the model file can't be read; a file kept in the virtual file system
        /// is exported to a temporary folder first.
        /// </summary>
        private static string GetModelFileHash(Model model)
        {
            if (!model.IsVFSFile)
            {
                return File.Exists(model.FilePath) ? DXP.Utils.GetFileMD5Hash(model.FilePath) : null;
            }

            var temporaryFolderPath = Helper.GetTempFolder();
            try
            {
                Directory.CreateDirectory(temporaryFolderPath);
                var filePath = Path.Combine(temporaryFolderPath, Path.GetFileName(model.FilePath));
                return model.Data.ExportVFSDataToFile(filePath) && File.Exists(filePath) ? DXP.Utils.GetFileMD5Hash(filePath) : null;
            }
            finally
            {
                try
                {
                    Directory.Delete(temporaryFolderPath, true);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// A model that several libraries hold (same kind, name and hash, for example the footprints
        /// of a .PcbLib migrated beside the .SchLib that uses them) is released once: the components
        /// of later libraries link to the model of the first library. The name is part of the key
        /// because the aliases of a symbol share its graphical hash but are released one by one.
        /// </summary>
        private static void ShareEqualModels(List<Library> libraries)
        {
            var firstModelList = new Dictionary<string, LibraryModel>();
            foreach (var model in libraries.SelectMany(i => i.ModelList.Values.SelectMany(j => j)).Where(i => i.RelatedComponentList.Any() && !string.IsNullOrEmpty(i.Hash)))
            {
                var key = string.Join("|", model.ModelData.Kind(), model.Name, model.Hash).ToUpper();
                LibraryModel firstModel;
                if (!firstModelList.TryGetValue(key, out firstModel))
                {
                    firstModelList.Add(key, model);
                    continue;
                }

                foreach (var component in model.RelatedComponentList)
                {
                    if (component.Models.Contains(firstModel))
                    {
                        component.Models.Remove(model);
                        continue;
                    }
                    component.Models[component.Models.IndexOf(model)] = firstModel;
                    firstModel.RelatedComponentList.Add(component);
                }
                model.RelatedComponentList.Clear();
            }
        }

        /// <summary>
        /// Looks the model hashes up in the vault, in batches, as the "altium.hash" parameter of
        /// released revisions. A model found there takes the revision and counts as released;
        /// every other model gets a new revision GUID.
        /// </summary>
        private static void FindReleasedModels(IEDMS_Vault vault, List<LibraryModel> modelList)
        {
            var releasedRevisionList = new Dictionary<string, string>();
            var hashList = modelList.Where(i => !string.IsNullOrEmpty(i.Hash))
                .GroupBy(i => i.Hash.ToUpper())
                .Select(i => i.First().Hash)
                .ToList();

            for (var index = 0; index < hashList.Count; index += Helper.BatchSize)
            {
                var expression = string.Join("|", hashList.Skip(index).Take(Helper.BatchSize).Select(i => CModelHashParameter + "=" + i));
                var parametersResult = IEDMS_VaultHelper.GetItemRevisionParameters(vault, expression, new TEDMS_VaultFlagSet(new TEDMS_VaultFlag[1]), null, null);
                if (!IEDM_AsyncBasicResultHelper.GetResult(parametersResult).GetSuccess())
                {
                    Helper.ShowError(string.Format("Find released models error: {0}", IEDM_AsyncBasicResultHelper.GetResult(parametersResult).GetMessage()));
                    break;
                }

                var parameterList = IULB_ParametersResultHelper.GetParameters(parametersResult);
                for (var parameterIndex = 0; parameterIndex < parameterList.GetCount(); parameterIndex++)
                {
                    var parameter = parameterList.Get(parameterIndex) as IULB_ItemRevisionParameter;
                    if (parameter == null || string.IsNullOrEmpty(parameter.GetParameterValue()))
                    {
                        continue;
                    }
                    var hash = parameter.GetParameterValue().ToUpper();
                    if (!releasedRevisionList.ContainsKey(hash))
                    {
                        releasedRevisionList.Add(hash, parameter.GetItemRevisionGUID());
                    }
                }
            }

            foreach (var model in modelList)
            {
                string revisionGuid = null;
                model.IsDuplicate = !string.IsNullOrEmpty(model.Hash) && releasedRevisionList.TryGetValue(model.Hash.ToUpper(), out revisionGuid);
                model.IsReleased = model.IsDuplicate;
                model.RevisionGuid = model.IsDuplicate ? revisionGuid : System.Guid.NewGuid().ToString().ToUpper();
            }
        }

        /// <summary>
        /// Sets the folders of the models to release and asks for the missing item IDs, one
        /// request per naming scheme, so libraries that share a scheme share one sequence. A
        /// footprint of a model library is released as the library's item: it goes to the
        /// component's folder and shares the component's ID.
        /// </summary>
        private static void GenerateItemHrids(IEDMS_Vault vault, List<Library> libraries)
        {
            var requestList = new Dictionary<string, List<Action<string>>>();

            foreach (var library in libraries)
            {
                var isModelLibrary = library.Kind == TLibraryKind.eModel;
                // A null Hrid means "<Auto>"; model libraries take the ID of the model instead.
                if (!isModelLibrary)
                {
                    foreach (var component in library.MigrateComponentList.Where(i => i.Hrid == null))
                    {
                        var item = component;
                        AddItemHridRequest(requestList, Helper.GetComponentNamingScheme(library), hrid => SetComponentHrid(item, hrid));
                    }
                }

                foreach (var model in library.ModelList.Values.SelectMany(i => i).Where(i => i.RelatedComponentList.Any() && !i.IsDuplicate))
                {
                    var item = model;
                    var kind = model.ModelData.Kind();
                    var component = model.RelatedComponentList[0];
                    if (isModelLibrary)
                    {
                        model.FolderPath = component.FolderPath;
                        if (component.Hrid != null)
                        {
                            model.ItemHrid = component.Hrid;
                            continue;
                        }
                        AddItemHridRequest(requestList, Helper.GetFootprintNamingScheme(library), hrid => SetModelHrid(item, hrid));
                    }
                    else if (IsKind(kind, CModelSymbolKind))
                    {
                        model.FolderPath = GetModelFolderPath(Helper.ComponentSymbolsFolderPath, library);
                        AddItemHridRequest(requestList, Helper.GetSymbolNamingScheme(library), hrid => SetModelHrid(item, hrid));
                    }
                    else if (IsKind(kind, CModelFootprintKind))
                    {
                        model.FolderPath = GetModelFolderPath(Helper.ComponentFootprintsFolderPath, library);
                        AddItemHridRequest(requestList, Helper.GetFootprintNamingScheme(library), hrid => SetModelHrid(item, hrid));
                    }
                    else if (IsKind(kind, CModelSimKind))
                    {
                        model.FolderPath = GetModelFolderPath(Helper.ComponentSimulationsFolderPath, library);
                        AddItemHridRequest(requestList, Helper.GetSimulationNamingScheme(library), hrid => SetModelHrid(item, hrid));
                    }
                }
            }

            foreach (var namingScheme in requestList.Keys)
            {
                var setterList = requestList[namingScheme];
                var hridList = Helper.GetItemHrids(vault, namingScheme, setterList.Count);
                for (var index = 0; index < setterList.Count; index++)
                {
                    setterList[index](index < hridList.GetCount() ? hridList.GetItem(index) : string.Empty);
                }
            }

            foreach (var component in libraries.Where(i => i.Kind == TLibraryKind.eModel).SelectMany(i => i.MigrateComponentList))
            {
                var model = component.Models.FirstOrDefault();
                if (component.Hrid == null && model != null)
                {
                    component.Hrid = model.ItemHrid;
                }
            }
        }

        private static void AddItemHridRequest(Dictionary<string, List<Action<string>>> requestList, string namingScheme, Action<string> setter)
        {
            List<Action<string>> setterList;
            if (!requestList.TryGetValue(namingScheme, out setterList))
            {
                setterList = new List<Action<string>>();
                requestList.Add(namingScheme, setterList);
            }
            setterList.Add(setter);
        }

        private static void SetComponentHrid(VaultComponent component, string hrid)
        {
            component.Hrid = hrid;
            if (string.IsNullOrEmpty(hrid))
            {
                component.Errors.Add("Item ID could not be generated. Check the naming template settings.");
            }
        }

        private static void SetModelHrid(LibraryModel model, string hrid)
        {
            model.ItemHrid = hrid;
            if (string.IsNullOrEmpty(hrid))
            {
                foreach (var component in model.RelatedComponentList)
                {
                    component.Errors.Add(string.Format("Item ID for model '{0}' could not be generated. Check the naming template settings.", model.Name));
                }
            }
        }

        /// <summary>
        /// Models of a component library go to a folder named after the library, for example
        /// "Components\Models\Footprints\Resistors".
        /// </summary>
        private static string GetModelFolderPath(string modelsFolderPath, Library library)
        {
            return modelsFolderPath + "\\" + Helper.ReplaceUnsupportedFolderPathChars(library.ReadableName, false);
        }

        private static bool IsKind(string kind, string expectedKind)
        {
            return string.Equals(kind, expectedKind, StringComparison.OrdinalIgnoreCase);
        }
    }
}
