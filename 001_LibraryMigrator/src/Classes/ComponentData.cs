/*
 * Wraps one library component for the migrator, keeping only its GUID and the library or
 * sub-library it came from, and looking the live component data up again on each access.
 * LoadParameters and LoadModels copy the component's parameters and models into plain Parameter
 * and Model lists, each at most once per instance. SIM models from a sub-library take their
 * simulation settings from the already loaded Parameters, so LoadParameters has to run before
 * LoadModels for those settings to be filled. GetDefaultPcbModelName reads the loaded Models.
 */
using System.Collections.Generic;
using System.Linq;
using DXP;
using SCH;

namespace LibraryMigrator.Classes
{
    public class ComponentData
    {
        /// <summary>
        /// Only the GUID is stored; GetLibraryComponentData resolves it against the owning library
        /// each time the component is needed.
        /// </summary>
        private string componentGuid = string.Empty;
        private readonly ILibraryData libraryData;
        private readonly ISubLibraryData subLibraryData;
        /// <summary>
        /// Set at the end of LoadParameters and LoadModels so repeated calls return early instead
        /// of adding the same entries to the lists again.
        /// </summary>
        private bool isParametersLoaded;
        private bool isModelsLoaded;
        /// <summary>
        /// Decides in LoadParameters whether every parameter is copied (eComponent) or only the
        /// description, and whether a Name entry is added (eModel).
        /// </summary>
        private readonly TLibraryKind libraryKind;

        public ComponentData(ILibraryComponentData libraryComponentData, TLibraryKind libraryKind, ILibraryData libraryData, ISubLibraryData subLibraryData)
        {
            componentGuid = libraryComponentData.GUID();
            this.libraryKind = libraryKind;
            this.libraryData = libraryData;
            this.subLibraryData = subLibraryData;

            ComponentTypeName = string.Empty;
            FolderPath = string.Empty;
            Models = new List<Model>();
            Parameters = new List<Parameter>();
        }

        /// <summary>
        /// Searches libraryData first and falls back to subLibraryData only when libraryData is
        /// null; returns null when both are null or the search finds nothing.
        /// </summary>
        public ILibraryComponentData GetLibraryComponentData()
        {
            ILibraryComponentData componentData = null;
            if (libraryData != null)
            {
                componentData = libraryData.FindComponentByGUID(componentGuid);
            }
            else if (subLibraryData != null)
            {
                componentData = subLibraryData.FindComponentByGUID(componentGuid);
            }
            return componentData;
        }

        public string Name
        {
            get
            {
                return GetLibraryComponentData().Name();
            }
        }

        public string ComponentGuid
        {
            get
            {
                return componentGuid;
            }
        }

        /// <summary>
        /// Prefers the sub-library's GUID, so a component built from a vault sub-library reports
        /// that GUID rather than the parent library's; empty when neither is set.
        /// </summary>
        public string LibraryGuid
        {
            get
            {
                if (subLibraryData != null)
                {
                    return subLibraryData.GUID();
                }
                if (libraryData != null)
                {
                    return libraryData.GUID();
                }
                return string.Empty;
            }
        }

        public string ComponentTypeName { get; set; }
        public string FolderPath { get; set; }
        public List<Model> Models { get; set; }
        public List<Parameter> Parameters { get; set; }

        public void LoadModels()
        {
            if (isModelsLoaded)
            {
                return;
            }

            ILibraryComponentData componentData = GetLibraryComponentData();
            // The component is loaded on demand before its models are read, since ModelCount and
            // GetModel work on its contents.
            if (!componentData.IsLoaded())
            {
                componentData.Load();
            }

            for (int i = 0; i < componentData.ModelCount(); ++i)
            {
                ILibraryModelData data = componentData.GetModel(i);
                // Models without a name or a kind are skipped and never reach Models.
                if (string.IsNullOrEmpty(data.Name()) || string.IsNullOrEmpty(data.Kind()))
                {
                    continue;
                }

                Model item = new Model
                {
                    Name = data.Name(),
                    Kind = data.Kind(),
                    FilePath = data.FilePath(),
                    IsVFSFile = data.IsVFSFile(),
                    IsDefault = data.IsDefault(),
                    Data = data
                };

                // Simulation details are gathered only for SIM models from a sub-library;
                // FindParameterValue gives an empty string for any name not present in Parameters.
                if (string.Equals(item.Kind, "SIM", System.StringComparison.OrdinalIgnoreCase) && subLibraryData != null)
                {
                    SimulationModelData simModelData = new SimulationModelData();
                    simModelData.Kind = FindParameterValue("Simulation Kind");
                    simModelData.SubKind = FindParameterValue("Simulation SubKind");
                    simModelData.SpicePrefix = FindParameterValue("Simulation SpicePrefix");
                    simModelData.ExcludedParts = FindParameterValue("Simulation ExcludedParts");
                    simModelData.Netlist = FindParameterValue("Simulation Netlist");
                    simModelData.PortMap = FindParameterValue("Simulation PortMap");
                    simModelData.Description = FindParameterValue("Simulation Description");
                    simModelData.Parameters.AddRange(ParseSimModelParameters(FindParameterValue("Simulation Parameters")));

                    item.ExtendedData = simModelData;
                }

                Models.Add(item);
            }
            isModelsLoaded = true;
        }

        public void LoadParameters()
        {
            if (isParametersLoaded)
            {
                return;
            }

            ILibraryComponentData componentData = GetLibraryComponentData();
            bool isDescriptionLoaded = false;
            for (int i = 0; i < componentData.ParamCount(); ++i)
            {
                ILibraryParameterData data = componentData.GetParameter(i);

                bool addParameter;
                // This match is case-sensitive, unlike the lookup in FindParameterValue.
                bool isDescription = string.Equals(data.Name(), "Description");
                if (isDescription)
                {
                    isDescriptionLoaded = true;
                }

                if (libraryKind == TLibraryKind.eComponent)
                {
                    // Load all parameters for Symbols
                    addParameter = true;
                }
                else
                {
                    // For Footprints and SimModels load only 'Description' parameter
                    addParameter = isDescription;
                }

                if (addParameter)
                {
                    AddParameter(data.Name(), data.Value(), data.IsVisible());
                }
            }

            // Model libraries always get a hidden Name entry taken from the component, plus a
            // hidden empty Description when the loop found none. For example, a model whose only
            // parameter is Voltage ends with just Name and an empty Description, because Voltage
            // is not copied for this kind.
            if (libraryKind == TLibraryKind.eModel)
            {
                AddParameter("Name", Name, false);
                if (!isDescriptionLoaded)
                {
                    AddParameter("Description", string.Empty, false);
                }
            }

            isParametersLoaded = true;
        }

        public string GetDefaultPcbModelName()
        {
            // Only a model flagged as default with kind PCBLIB in any case counts; the first such
            // model wins, and an empty string means none was found or LoadModels has not run.
            Model pcbModel = Models.FirstOrDefault(i => i.IsDefault && string.Equals(i.Kind, "PCBLIB", System.StringComparison.OrdinalIgnoreCase));
            if (pcbModel == null)
            {
                return string.Empty;
            }
            return pcbModel.Name;
        }

        private void AddParameter(string name, string value, bool isVisible)
        {
            Parameter item = new Parameter
            {
                Name = name,
                Value = value,
                IsVisible = isVisible
            };

            Parameters.Add(item);
        }

        private string FindParameterValue(string name)
        {
            // Case-insensitive lookup; when names repeat, the first match wins.
            Parameter parameter = Parameters.FirstOrDefault(i => string.Equals(i.Name, name, System.StringComparison.OrdinalIgnoreCase));
            if (parameter == null)
            {
                return string.Empty;
            }
            return parameter.Value;
        }

        /// <summary>
        /// Parses the packed simulation parameter string, where '[]' separates entries and '{}'
        /// separates name from value. For example '!R{}10k[]L{}1u' becomes 'R=10k|L=1u' and yields
        /// (R, 10k) and (L, 1u). Entries without a value are dropped, and text after a second '='
        /// in an entry is not kept.
        /// </summary>
        private List<KeyValuePair<string, string>> ParseSimModelParameters(string parameters)
        {
            List<KeyValuePair<string, string>> keyValuePairs = new List<KeyValuePair<string, string>>();
            if (!string.IsNullOrEmpty(parameters))
            {
                string modelParameters = parameters.Replace("[]", "|").Replace("{}", "=");
                string[] entries = modelParameters.Split('|');
                foreach (string param in entries)
                {
                    if (string.IsNullOrEmpty(param))
                    {
                        continue;
                    }
                    
                    string[] elements = param.Split('=');
                    if (elements.Count() < 2)
                    {
                        continue;
                    }

                    // Remove the leading "!" character from the parameter's name
                    string paramName = elements[0];
                    if (!string.IsNullOrEmpty(paramName) && paramName.IndexOf('!') == 0)
                    {
                        paramName = paramName.Substring(1, paramName.Length - 1);
                    }

                    keyValuePairs.Add(new KeyValuePair<string, string>(paramName, elements[1]));
                }
            }
            return keyValuePairs;
        }
    }
}
