/*
 * Provides shared static helpers for migrating component and model libraries into a vault. These
 * cover lookups between parameter type names and GUIDs, expanding the macros in library
 * folder-path and component-type templates, and creating vault folder chains. They also cover
 * content hashes, item naming schemes, and wrappers over host dialogs, navigation and stored
 * options. Path templates are expanded by PrepareComponentPath or GetComponentTypeName, which both
 * use ReplaceString and IsCanResolveParameter. The resulting backslash-separated paths go to
 * CreateFolder or CreateFolderWithType, which walk them one segment at a time through
 * GetOrCreateFolder. The class keeps no mutable state of its own; the host-facing methods read
 * GlobalVars.Client and GlobalVars.EDesignData, and the vault accessors ask the DXP server manager
 * afresh on each call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DXP;

namespace LibraryMigrator.Classes
{
    /// <summary>
    /// Holds only constants and stateless static methods, so any method can be called at any point
    /// in the migration without setup, as long as the global host objects it reads are in place.
    /// </summary>
    static public class Helper
    {
        /// <summary>
        /// Component type tag family GUID
        /// </summary>
        public const string ComponentTypeTagFamilyGUID = "4D9E8D0B-5C9B-43FD-8668-DD6BDD97C109";

        /// <summary>
        /// Generic Folder GUID
        /// </summary>
        public const string FolderTypeGUIDGenericFolder = "28E8A24F-56A4-4384-93B1-BEC0FB2687AD";

        /// <summary>
        /// Component Library GUID
        /// </summary>
        public const string FolderTypeGUIDComponentLibrary = "89B6B381-D64E-456E-BF2A-E08CBB186A84";

        /// <summary>
        /// Component Template Library GUID
        /// </summary>
        public const string FolderTypeGUIDComponentTemplateLibrary = "CB449B31-5EA7-460D-BA8D-03E27DE04F84";

        /// <summary>
        /// PCB Component Library GUID
        /// </summary>
        public const string FolderTypeGUIDPCBComponentLibrary = "CA868FAC-E317-11DF-B822-12313F0024A2";

        /// <summary>
        /// Schematic Symbol Library GUID
        /// </summary>
        public const string FolderTypeGUIDSchematicSymbolLibrary = "CA9FB298-E317-11DF-B822-12313F0024A2";

        /// <summary>
        /// Simulation Library GUID
        /// </summary>
        public const string FolderTypeGUIDSimulationLibrary = "6F88FE8D-EA44-4A12-AA14-209931C6EBA9";


        /// <summary>
        /// Component GUID
        /// </summary>
        public const string ContentTypeGUIDComponent = "CB3C11C4-E317-11DF-B822-12313F0024A2";

        /// <summary>
        /// Component template GUID
        /// </summary>
        public const string ContentTypeGUIDComponentTemplate = "D26647D6-2546-4945-852E-CDE06B7E55AD";

        /// <summary>
        /// Schematic symbol GUID
        /// </summary>
        public const string ContentTypeGUIDSymbol = "CB22DA24-E317-11DF-B822-12313F0024A2";

        /// <summary>
        /// PCB component GUID
        /// </summary>
        public const string ContentTypeGUIDFootprint = "CB09A478-E317-11DF-B822-12313F0024A2";

        /// <summary>
        /// Simulation model GUID
        /// </summary>
        public const string ContentTypeGUIDSimulation = "CB8A2ED6-E317-11DF-B822-12313F0024A2";

        /// <summary>
        /// Item ID parameter name
        /// </summary>
        public const string ParamNameId = "Id";

        /// <summary>
        /// Item HRID parameter name
        /// </summary>
        public const string ParamNameHrid = "HRID";

        /// <summary>
        /// Item description parameter name
        /// </summary>
        public const string ParamNameDescription = "Description";

        /// <summary>
        /// Item name parameter name
        /// </summary>
        public const string ParamNameName = "Name";

        /// <summary>
        /// Item comment parameter name
        /// </summary>
        public const string ParamNameComment = "Comment";

        /// <summary>
        /// Item full path parameter name
        /// </summary>
        public const string ParamNameFolderFullPath = "FolderFullPath";

        /// <summary>
        /// Item folder GUID parameter name
        /// </summary>
        public const string ParamNameFolderGuid = "FolderGUID";

        /// <summary>
        /// Item last modified date parameter name
        /// </summary>
        public const string ParamNameUpdated = "Updated";

        /// <summary>
        /// Parameter text field
        /// </summary>
        public const string ParamNameText = "Text";

        /// <summary>
        /// Parameter dynamic data field
        /// </summary>
        public const string ParamNameDynamicData = "DynamicData";

        /// <summary>
        /// Vault component library default life cycle
        /// </summary>
        public const string ParamNameLifecycleStateGUID = "LifeCycleStateGUID";

        /// <summary>
        /// Top Level Folder Creation Access Right GUID
        /// </summary>
        public const string TopLevelFolderCreationAccessRightGuid = "00867B2F-6342-4343-B53C-BBB144DDD628";

        /// <summary>
        /// Component batch size
        /// </summary>
        public const int BatchSize = 25;


        /// <summary>
        /// Ciiva part supplier source GUID
        /// </summary>
        public const string CiivaSupplierPartSourceGuid = "7A819525-F41E-4ADC-9CD0-9D9FA8B5FCE8";

        /// <summary>
        /// Text parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDText = "4884412E-AAD1-4E69-922A-23C1C75250B1";

        /// <summary>
        /// Volt parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDVoltage = "28379228-D94F-4F3B-8038-3FE85C36E292";

        /// <summary>
        /// Current parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDCurrent = "BC2897DA-2143-4E76-8318-50A159276C56";

        /// <summary>
        /// Resistance parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDResistance = "B90F0DAE-B695-41F5-BCB0-0DE5F75C9E50";

        /// <summary>
        /// Capacitance parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDCapacitance = "0629FA77-BB3E-4045-91F0-CC1164D3D0AA";

        /// <summary>
        /// Inductance parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDInductance = "DDF49AC0-734C-4C3E-82A9-0D5109AF02FB";

        /// <summary>
        /// Power parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDPower = "A40E567D-1324-4823-8379-FB7E896E18B9";

        /// <summary>
        /// Frequency parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDFrequency = "F4CAEC49-EE33-46C9-AF4A-260721F7AA26";

        /// <summary>
        /// Temperature parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDTemperature = "AB1C0C5E-0234-4A88-9ADD-184638343C79";

        /// <summary>
        /// Decibel parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDDecibels = "5A9430B6-0CEE-4421-9B4D-C4D85138E548";

        /// <summary>
        /// Percent parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDPercent = "935791AE-95D8-4D5E-B810-E9B66A56E5A5";

        /// <summary>
        /// Length parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDLength = "B0C104C5-1A99-4DE5-A539-D5FC817D4B3E";

        /// <summary>
        /// Mass parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDMass = "53176ED9-426D-47B6-A321-17B6CBE8A274";

        /// <summary>
        /// Time parameter type GUID
        /// </summary>
        public const string ParameterTypeGUIDTime = "9235072D-7541-4D79-BF65-C15ECBB62700";


        /// <summary>
        /// Text parameter type name
        /// </summary>
        public const string ParameterTypeNameText = "Text";

        /// <summary>
        /// Volt parameter type name
        /// </summary>
        public const string ParameterTypeNameVoltage = "Volt(V)";

        /// <summary>
        /// Current parameter type name
        /// </summary>
        public const string ParameterTypeNameCurrent = "Ampere(A)";

        /// <summary>
        /// Resistance parameter type name
        /// </summary>
        public const string ParameterTypeNameResistance = "Ohm";

        /// <summary>
        /// Capacitance parameter type name
        /// </summary>
        public const string ParameterTypeNameCapacitance = "Farad(F)";

        /// <summary>
        /// Inductance parameter type name
        /// </summary>
        public const string ParameterTypeNameInductance = "Henry(H)";

        /// <summary>
        /// Power parameter type name
        /// </summary>
        public const string ParameterTypeNamePower = "Watts(W)";

        /// <summary>
        /// Frequency parameter type name
        /// </summary>
        public const string ParameterTypeNameFrequency = "Hertz(Hz)";

        /// <summary>
        /// Temperature parameter type name
        /// </summary>
        public const string ParameterTypeNameTemperature = "Celsius(C)";

        /// <summary>
        /// Decibel parameter type name
        /// </summary>
        public const string ParameterTypeNameDecibels = "Dicebel(dB)";

        /// <summary>
        /// Percent parameter type name
        /// </summary>
        public const string ParameterTypeNamePercent = "Percent(%)";

        /// <summary>
        /// Length parameter type name
        /// </summary>
        public const string ParameterTypeNameLength = "Metre(m)";

        /// <summary>
        /// Mass parameter type name
        /// </summary>
        public const string ParameterTypeNameMass = "Gram(g)";

        /// <summary>
        /// Time parameter type name
        /// </summary>
        public const string ParameterTypeNameTime = "Second(s)";

        /// <summary>
        /// Auto value
        /// </summary>
        public const string ParameterValueAuto = "<Auto>";

        /// <summary>
        /// Skip value
        /// </summary>
        public const string ParameterValueSkip = "<Skip>";


        /// <summary>
        /// System parameter name ID
        /// </summary>
        public const string CSystemParameterNameID = "ID";

        /// <summary>
        /// System parameter name comment
        /// </summary>
        public const string CSystemParameterNameComment = "Comment";

        /// <summary>
        /// System parameter name symbol name
        /// </summary>
        public const string CSystemParameterNameSymbolName = "Symbol Name";

        /// <summary>
        /// System parameter name description
        /// </summary>
        public const string CSystemParameterNameDescription = "Description";

        /// <summary>
        /// System parameter name component type
        /// </summary>
        public const string CSystemParameterNameComponentType = "Component Type";

        /// <summary>
        /// System parameter name HRID
        /// </summary>
        public const string CSystemParameterNameHRID = "HRID";

        /// <summary>
        /// System parameter name life cycle definition
        /// </summary>
        public const string CSystemParameterNameLifeCycle = "LifeCycle";

        /// <summary>
        /// System parameter name component name
        /// </summary>
        public const string CSystemParameterNameComponentName = "Component Name";

        /// <summary>
        /// System parameter name component name macros
        /// </summary>
        public const string CSystemParameterNameComponentNameMacros = "[ComponentName]";


        /// <summary>
        /// Template macros constant library name
        /// </summary>
        private const string TemplateLibraryName = "[LibraryName]";

        /// <summary>
        /// Template macros constant table name
        /// </summary>
        private const string TemplateTableName = "[TableName]";

        /// <summary>
        /// Template macros constant symbol type
        /// </summary>
        private const string TemplateComponentType = "[ComponentType]";


        /// <summary>
        /// Underline char
        /// </summary>
        private const string UnderlineChar = "_";


        /// <summary>
        /// Pattern permitted for component type name
        /// </summary>
        private const string PatternPermittedComponentTypeNameChars = "^*[*|/?><\"]";

        /// <summary>
        /// Pattern permitted for folder path
        /// </summary>
        private const string PatternPermittedFolderPathChars = "^*[*|/?><\"]";

        /// <summary>
        /// Pattern permitted for folder path with slash
        /// </summary>
        private const string PatternPermittedFolderPathCharsWithSlash = "^*[*\\\\|/?><\"]";


        /// <summary>
        /// Right to Read
        /// </summary>
        public const int PermissionRead = 1;

        /// <summary>
        /// Right to Update
        /// </summary>
        public const int PermissionUpdate = 2;

        /// <summary>
        /// Right to Create
        /// </summary>
        public const int PermissionCreate = 4;

        /// <summary>
        /// Right to Delete
        /// </summary>
        public const int PermissionDelete = 8;

        /// <summary>
        /// Right to Read and Write
        /// </summary>
        public const int PermissionReadWrite = 15;


        /// <summary>
        /// Components root folder
        /// </summary>
        public const string ComponentsRootFolder = "Components";

        /// <summary>
        /// Component templates root folder
        /// </summary>
        public const string ComponentTemplatesRootFolder = "Managed Content";

        /// <summary>
        /// Component templates folder path
        /// </summary>
        public const string ComponentTemplatesFolderPath = "Managed Content\\Templates\\Component Templates";

        /// <summary>
        /// Component models folder path
        /// </summary>
        public const string ComponentModelsFolderPath = "Components\\Models";

        /// <summary>
        /// Component symbols folder path
        /// </summary>
        public const string ComponentSymbolsFolderPath = "Components\\Models\\Symbols";

        /// <summary>
        /// Component footprints folder path
        /// </summary>
        public const string ComponentFootprintsFolderPath = "Components\\Models\\Footprints";

        /// <summary>
        /// Component simulations folder path
        /// </summary>
        public const string ComponentSimulationsFolderPath = "Components\\Models\\Simulation";


        /// <summary>
        /// Component template item naming template
        /// </summary>
        public const string ComponentTemplateItemNamingTemplate = "CMP-{00000}";

        /// <summary>
        /// Component template version
        /// </summary>
        public const string ComponentTemplateVersion = "2.0.2";


        /// <summary>
        /// Appends the fourteen supported parameter type names to the given combo box items in a
        /// fixed order, Text first. Existing items are kept, so calling it twice on the same
        /// collection lists each name twice. Every name added here is one that
        /// GetParameterTypeGuidByName recognizes.
        /// </summary>
        static public void LoadParameterTypeNameList(ComboBoxItemCollection list)
        {
            list.Add(ParameterTypeNameText);
            list.Add(ParameterTypeNameVoltage);
            list.Add(ParameterTypeNameCurrent);
            list.Add(ParameterTypeNameResistance);
            list.Add(ParameterTypeNameCapacitance);
            list.Add(ParameterTypeNameInductance);
            list.Add(ParameterTypeNamePower);
            list.Add(ParameterTypeNameFrequency);
            list.Add(ParameterTypeNameTemperature);
            list.Add(ParameterTypeNameDecibels);
            list.Add(ParameterTypeNamePercent);
            list.Add(ParameterTypeNameLength);
            list.Add(ParameterTypeNameMass);
            list.Add(ParameterTypeNameTime);
        }

        /// <summary>
        /// Maps a displayed parameter type name to its GUID using a case-insensitive comparison,
        /// checking the names in the same order as LoadParameterTypeNameList; for example "ohm"
        /// returns the resistance GUID. The name must not be null, since Equals is called on it.
        /// </summary>
        static public string GetParameterTypeGuidByName(string name)
        {
            // Text
            if (name.Equals(ParameterTypeNameText, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDText;

            // Volt
            if (name.Equals(ParameterTypeNameVoltage, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDVoltage;

            // Current
            if (name.Equals(ParameterTypeNameCurrent, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDCurrent;

            // Resistance
            if (name.Equals(ParameterTypeNameResistance, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDResistance;

            // Capacitance
            if (name.Equals(ParameterTypeNameCapacitance, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDCapacitance;

            // Inductance
            if (name.Equals(ParameterTypeNameInductance, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDInductance;

            // Power
            if (name.Equals(ParameterTypeNamePower, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDPower;

            // Frequency
            if (name.Equals(ParameterTypeNameFrequency, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDFrequency;

            // Temperature
            if (name.Equals(ParameterTypeNameTemperature, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDTemperature;

            // Decibels
            if (name.Equals(ParameterTypeNameDecibels, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDDecibels;

            // Percent
            if (name.Equals(ParameterTypeNamePercent, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDPercent;

            // Length
            if (name.Equals(ParameterTypeNameLength, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDLength;

            // Mass
            if (name.Equals(ParameterTypeNameMass, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDMass;

            // Time
            if (name.Equals(ParameterTypeNameTime, StringComparison.OrdinalIgnoreCase)) return ParameterTypeGUIDTime;

            // Any name not in the table, including an empty one, falls back to the Text type GUID,
            // so the caller never receives an empty GUID.
            return ParameterTypeGUIDText;
        }

        /// <summary>
        /// Reverse of GetParameterTypeGuidByName: compares the GUID case-insensitively against the
        /// fourteen type GUIDs, so a lowercase GUID still resolves. Passing the returned name back
        /// to GetParameterTypeGuidByName gives the same GUID for every known type.
        /// </summary>
        static public string GetParameterTypeNameByGuid(string guid)
        {
            // Text
            if (guid.Equals(ParameterTypeGUIDText, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameText;

            // Volt
            if (guid.Equals(ParameterTypeGUIDVoltage, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameVoltage;

            // Current
            if (guid.Equals(ParameterTypeGUIDCurrent, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameCurrent;

            // Resistance
            if (guid.Equals(ParameterTypeGUIDResistance, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameResistance;

            // Capacitance
            if (guid.Equals(ParameterTypeGUIDCapacitance, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameCapacitance;

            // Inductance
            if (guid.Equals(ParameterTypeGUIDInductance, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameInductance;

            // Power
            if (guid.Equals(ParameterTypeGUIDPower, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNamePower;

            // Frequency
            if (guid.Equals(ParameterTypeGUIDFrequency, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameFrequency;

            // Temperature
            if (guid.Equals(ParameterTypeGUIDTemperature, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameTemperature;

            // Decibels
            if (guid.Equals(ParameterTypeGUIDDecibels, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameDecibels;

            // Percent
            if (guid.Equals(ParameterTypeGUIDPercent, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNamePercent;

            // Length
            if (guid.Equals(ParameterTypeGUIDLength, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameLength;

            // Mass
            if (guid.Equals(ParameterTypeGUIDMass, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameMass;

            // Time
            if (guid.Equals(ParameterTypeGUIDTime, StringComparison.OrdinalIgnoreCase)) return ParameterTypeNameTime;
            
            // Unknown GUIDs are shown as Text, which matches the fallback of the name-to-GUID
            // lookup.
            return ParameterTypeNameText;
        }

        /// <summary>
        /// Scans the stages of the life cycle definition in index order and, within each stage, its
        /// states in index order, returning the GUID of the first state marked as initial.
        /// </summary>
        static public string GetInitialLifeCycleStateGuid(IULB_LifeCycleDefinition lifeCycleDefinition)
        {
            // GetStageCount is evaluated again on each pass; a definition with zero stages goes
            // straight to the exception.
            for (var stageIndex = 0; stageIndex < lifeCycleDefinition.GetStageCount(); stageIndex++)
            {
                var stage = IULB_LifeCycleDefinitionHelper.GetStage(lifeCycleDefinition, stageIndex);

                for (var stateIndex = 0; stateIndex < stage.GetStateCount(); stateIndex++)
                {
                    var state = IULB_LifeCycleStageHelper.GetState(stage, stateIndex);
                    // The first initial state in stage order wins; a later state also flagged
                    // initial is never reached.
                    if (state.GetIsInitialState())
                        return state.GetGUID();
                }
            }
            // Reached when no state in any stage is flagged initial; the message carries the
            // definition HRID so the definition involved can be identified.
            throw new Exception(string.Format("Initial state for '{0}' life cicle definition not found", lifeCycleDefinition.GetHRID()));
        }

        /// <summary>
        /// Expands the library folder-path template for one component, replacing macros in a fixed
        /// order: [LibraryName], then [TableName] for database libraries only, then [ComponentType]
        /// for component libraries only, then each [Parameter.Name] macro. Example:
        /// "Components\[LibraryName]\[ComponentType]" with readable name "Passives" and component
        /// type "Resistor" becomes "Components\Passives\Resistor". Macros that match nothing stay
        /// in the result as literal text.
        /// </summary>
        static public string PrepareComponentPath(Library library, ComponentData component, string componentTypeName = "")
        {
            var folderPath = library.Settings.FolderPath;

            // The IndexOf guard skips the rebuild when the macro is absent. ReplaceString also
            // matches case-insensitively, so "[libraryname]" is expanded too.
            if (folderPath.IndexOf(TemplateLibraryName, StringComparison.OrdinalIgnoreCase) != -1)
                folderPath = ReplaceString(folderPath, TemplateLibraryName, library.ReadableName);

            // Only database libraries have a table name; for other library types a [TableName]
            // macro is left as it is.
            if (library.Type == SCH.TLibraryType.eTLibDatabase && folderPath.IndexOf(TemplateTableName, StringComparison.OrdinalIgnoreCase) != -1)
                folderPath = ReplaceString(folderPath, TemplateTableName, library.TableName);
            
            if (library.Kind == TLibraryKind.eComponent && folderPath.IndexOf(TemplateComponentType, StringComparison.OrdinalIgnoreCase) != -1)
            {
                // An explicit componentTypeName takes priority. Otherwise the type is resolved
                // from the library ComponentType template and this component's parameters, which
                // can itself come back empty.
                var componentTypeValue = string.IsNullOrEmpty(componentTypeName) ? GetComponentTypeName(library, component.Parameters) : componentTypeName;
                // An empty type is written as "[NoValue]", so the path never gets an empty folder
                // segment in place of the macro.
                folderPath = ReplaceString(folderPath, TemplateComponentType, !string.IsNullOrEmpty(componentTypeValue) ? componentTypeValue : "[NoValue]");
            }

            // Comment and Description never feed path macros, and parameters with empty names are
            // skipped, as IsCanResolveParameter decides.
            foreach (var parameter in component.Parameters.Where(i => IsCanResolveParameter(i.Name)))
            {
                // The macro text is built from the parameter name as stored; for example,
                // parameter "Package" yields "[Parameter.Package]", and matching ignores case.
                var parameterPattern = string.Format("[Parameter.{0}]", parameter.Name);

                if (folderPath.IndexOf(parameterPattern, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    // Empty parameter values become "[NoValue]"; for example,
                    // "Components\[Parameter.Package]" with an empty Package gives
                    // "Components\[NoValue]".
                    var parameterValue = !string.IsNullOrEmpty(parameter.Value) ? parameter.Value : "[NoValue]";
                    folderPath = ReplaceString(folderPath, parameterPattern, parameterValue);
                }
            }

            return folderPath;
        }

        /// <summary>
        /// Turns a content type GUID into a display name. The comparison is ordinal and
        /// case-sensitive, so the GUID must match the constant exactly, uppercase included;
        /// anything else, including null, yields "&lt;Unknown&gt;".
        /// </summary>
        static public string GetContentTypeNameByGuid(string guid)
        {
            if (string.Equals(guid, Helper.ContentTypeGUIDComponent))
                return "Component";

            if (string.Equals(guid, Helper.ContentTypeGUIDFootprint))
                return "Footprint";

            if (string.Equals(guid, Helper.ContentTypeGUIDSymbol))
                return "Symbol";

            if (string.Equals(guid, Helper.ContentTypeGUIDComponentTemplate))
                return "Component Template";

            if (string.Equals(guid, Helper.ContentTypeGUIDSimulation))
                return "Simulation Model";

            return "<Unknown>";
        }

        /// <summary>
        /// True for any non-empty parameter name except Comment and Description (case-insensitive).
        /// This is the filter applied before substituting [Parameter.Name] macros in paths and
        /// component types.
        /// </summary>
        static public bool IsCanResolveParameter(string parameterName)
        {
            if (string.IsNullOrEmpty(parameterName)) return false;
            return !parameterName.Equals(CSystemParameterNameComment, StringComparison.OrdinalIgnoreCase) && !parameterName.Equals(CSystemParameterNameDescription, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Recognizes the parameter names treated as holding a component type or category, compared
        /// case-insensitively; for example, "component_category" and "Sub Type" both return true.
        /// The | operator evaluates every comparison, none of which has side effects.
        /// </summary>
        static public bool IsComponentTypeParameter(string parameterName)
        {
            if (string.IsNullOrEmpty(parameterName)) return false;
            return parameterName.Equals("Category", StringComparison.OrdinalIgnoreCase)
                   | parameterName.Equals("ComponentType", StringComparison.OrdinalIgnoreCase)
                   | parameterName.Equals(CSystemParameterNameComponentType, StringComparison.OrdinalIgnoreCase)
                   | parameterName.Equals("Component_Type", StringComparison.OrdinalIgnoreCase)
                   | parameterName.Equals("ComponentCategory", StringComparison.OrdinalIgnoreCase)
                   | parameterName.Equals("Component Category", StringComparison.OrdinalIgnoreCase)
                   | parameterName.Equals("Component_Category", StringComparison.OrdinalIgnoreCase)
                   | parameterName.Equals("SubType", StringComparison.OrdinalIgnoreCase)
                   | parameterName.Equals("Sub Type", StringComparison.OrdinalIgnoreCase)
                   | parameterName.Equals("Sub_Type", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when a non-empty path template contains the [ComponentType] macro, which means the
        /// resolved path varies with each component's type.
        /// </summary>
        static public bool IsRelatedPathToComponentType(string path)
        {
            return !string.IsNullOrEmpty(path) && path.IndexOf(TemplateComponentType, StringComparison.OrdinalIgnoreCase) != -1;
        }

        /// <summary>
        /// Builds a path to a uniquely named folder under the system temp path, using a new GUID
        /// with its dashes removed (32 hex characters). The folder itself is not created here.
        /// </summary>
        static public string GetTempFolder()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString().Replace("-", string.Empty));
        }

        /// <summary>
        /// Walks a backslash-separated path from the top level down, looking up each segment under
        /// the folder found for the previous one, and stops at the first segment that does not
        /// exist. It returns the deepest existing folder and, through folderPath, the part of the
        /// path that exists. Example: for "Components\Passives\Resistors" where only "Components"
        /// exists, it returns that folder with folderPath "Components". A null vault, an empty path
        /// or a missing first segment gives null and an empty folderPath.
        /// </summary>
        static public IULB_Folder GetLastExistsFolder(IEDMS_Vault vault, string fullPath, out string folderPath)
        {
            folderPath = string.Empty;

            if (vault == null | string.IsNullOrEmpty(fullPath))
                return null;

            IULB_Folder lastExistsFolder = null;
            var lastExistsFolderPath = string.Empty;

            // Empty segments are dropped, so leading, trailing or doubled backslashes cause no
            // lookups for empty names.
            foreach (var folderHrid in fullPath.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries))
            {
                // An empty parent GUID is used for the first segment, which asks the vault for a
                // top-level folder.
                var parentFolderGuid = lastExistsFolder == null ? string.Empty : lastExistsFolder.GetGUID();
                // The lookup is given the parent GUID, so it is scoped to that parent and equal
                // names under different parents are kept apart.
                var folder = vault.FolderByHRID(folderHrid, parentFolderGuid);
                if (folder == null)
                    break;

                // The existing prefix is rebuilt with Path.Combine, so segments are joined with
                // the platform directory separator rather than copied from the input text.
                lastExistsFolderPath = Path.Combine(lastExistsFolderPath, folderHrid);
                lastExistsFolder = folder;
            }

            folderPath = lastExistsFolderPath;
            return lastExistsFolder;
        }

        /// <summary>
        /// Returns the folder named folderHrid under parentFolder, creating it when missing; a null
        /// parentFolder means top level. folderCreated is true only when a new folder was added. A
        /// new folder gets a fresh GUID, an empty description and the given folder type.
        /// </summary>
        static public IULB_Folder GetOrCreateFolder(IEDMS_Vault vault, IULB_Folder parentFolder, string folderHrid, string folderTypeGuid, out bool folderCreated)
        {
            folderCreated = false;

            var parentFolderGuid = parentFolder == null ? string.Empty : parentFolder.GetGUID();

            // Try to find folder in vault
            var folder = vault.FolderByHRID(folderHrid, parentFolderGuid);
            // An existing folder is returned as found: its folder type is not compared with
            // folderTypeGuid and its access entries are not touched.
            if (folder != null)
                return folder;

            // Try to add new folder
            folder = vault.CreateFolder();
            // The GUID is generated locally, so the folder's identity is known before it is added
            // and can be used later for the access entry.
            folder.SetGUID(Guid.NewGuid().ToString());
            folder.SetHRID(folderHrid);
            folder.SetDescription(string.Empty);
            folder.SetFolderTypeGUID(folderTypeGuid);
            folder.SetParentFolderGUID(parentFolderGuid);

            var foldersList = vault.CreateInterfaceList();
            foldersList.Add(folder);

            // The vault call takes a list, so the single folder is wrapped in an interface list.
            // The flag set is built from a one-element array whose element is the enum's default
            // value.
            var result = vault.AddFolders(foldersList, new TEDMS_VaultFlagSet(new TEDMS_VaultFlag[1]), null, null);
            // The result goes to Common.HandleFirstEditResult with the error message;
            // folderCreated is set only after that call returns.
            Common.HandleFirstEditResult(result, "Failed to create new folder.");
            folderCreated = true;

            // Make created folder editable for current user group
            var userGroupGuid = vault.GetUserDetails() != null ? vault.GetUserDetails().GetOrganizationGUID() : string.Empty;
            if (!string.IsNullOrEmpty(userGroupGuid))
            {
                var aclEntry = vault.CreateACLEntry();
                aclEntry.SetObjectGUID(folder.GetGUID());
                aclEntry.SetUserScopeMode((int)TEDMS_ACLEntryUserScopeMode.eUSM_Group);
                aclEntry.SetUserScope(userGroupGuid);
                // PermissionReadWrite is 15, the sum of the read, update, create and delete bits
                // (1 + 2 + 4 + 8), so the group gets all four rights on the new folder.
                aclEntry.SetAllowPermissions(PermissionReadWrite);

                var aclList = vault.CreateInterfaceList();
                aclList.Add(aclEntry);

                // Access is set on the new folder's GUID only after AddFolders, so the entry
                // refers to a folder the vault has already accepted.
                var setAclResult = vault.SetACLEntries(folder.GetGUID(), TEDM_ObjectClass.EDM_Object_FOLDER, true, aclList, new TEDMS_VaultFlagSet(new TEDMS_VaultFlag[1]), null, null);
                Common.HandleFirstEditResult(setAclResult, "Failed to share created folder.");
            }

            return folder;
        }

        /// <summary>
        /// Makes sure every segment of a backslash-separated path exists, creating missing ones
        /// with the given folder type, and returns the deepest folder. Example: for
        /// "Components\Passives" where only "Components" exists, it creates "Passives" under it and
        /// sets folderCreated. A null vault or an empty path returns null with folderCreated false.
        /// </summary>
        static public IULB_Folder CreateFolder(IEDMS_Vault vault, string fullPath, string folderType, out bool folderCreated)
        {
            folderCreated = false;

            if (string.IsNullOrEmpty(fullPath) || vault == null)
                return null;

            var subFolderCreated = false;

            // Create missing folders
            var folderHridList = fullPath.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            // Aggregate starts from a null parent (top level) and passes each returned folder in
            // as the parent of the next segment; if splitting leaves no segments, the null seed is
            // returned.
            var folder = folderHridList.Aggregate<string, IULB_Folder>(null, (current, folderHrid) => {
                var subCreated = false;
                var result = GetOrCreateFolder(vault, current, folderHrid, folderType, out subCreated);
                // Latches to true once any segment has been created, so a later segment that
                // already existed does not reset it.
                subFolderCreated = !subFolderCreated ? subCreated : true;
                return result;
            });

            folderCreated = subFolderCreated;
            return folder;
        }

        /// <summary>
        /// Creates a folder path where the last segment gets targetFolderType and every folder
        /// above it gets rootFolderType. Example: for "Components\Models\Symbols",
        /// "Components\Models\" is created with the root type and "Symbols" with the target type.
        /// folderPath must contain at least one non-empty segment, since the last one is taken by
        /// index.
        /// </summary>
        static public IULB_Folder CreateFolderWithType(IEDMS_Vault vault, string folderPath, string targetFolderType, string rootFolderType, out bool folderCreated)
        {
            var folderHridList = folderPath.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);

            var parentFolderPath = string.Empty;
            // Rebuilds the parent part of the path with each segment followed by a backslash; for
            // a one-segment path it stays empty.
            for (var i = 0; i < folderHridList.Length - 1; i++)
                parentFolderPath += string.Format(@"{0}\", folderHridList[i]);

            // The leaf name is the last non-empty segment of the path.
            var folderHrid = folderHridList[folderHridList.Length - 1];

            var parentSubFolderCreated = false;
            // With an empty parent path CreateFolder returns null, so the leaf is then looked up
            // or created at the top level.
            var parentFolder = CreateFolder(vault, parentFolderPath, rootFolderType, out parentSubFolderCreated);

            var subFolderCreated = false;
            var folder = GetOrCreateFolder(vault, parentFolder, folderHrid, targetFolderType, out subFolderCreated);
            // Reports true when either the parent chain or the leaf was created.
            folderCreated = parentSubFolderCreated ? true : subFolderCreated;
            return folder;
        }

        /// <summary>
        /// Part choices are migrated only when a vault is present and reports a non-empty catalog
        /// URL.
        /// </summary>
        static public bool IsMigratePartChoicesSupports(IEDMS_Vault vault)
        {
            return vault != null && !string.IsNullOrEmpty(vault.GetCatalogURL());
        }

        /// <summary>
        /// Asks the host's EDesignData server module to generate count item HRIDs for the vault
        /// from the given naming scheme; the returned list is filled by that call.
        /// </summary>
        static public IStrings GetItemHrids(IEDMS_Vault vault, string namingScheme, int count)
        {
            var edesignData = (IEDesignDataInterface)GlobalVars.Client.GetServerModuleByName("EDesignData");
            var idHrids = new ADStrings();
            edesignData.GenerateItemHRIDList(vault.GetVaultGUID(), namingScheme, count, idHrids);
            return idHrids;
        }

        /// <summary>
        /// Resolves the library ComponentType template for one component and trims the result. It
        /// expands [LibraryName], [TableName] (database libraries only) and [Parameter.Name] macros
        /// the same way PrepareComponentPath does. Model libraries have no component type and get
        /// an empty string. Example: template "[Parameter.Category]" with Category "Capacitor"
        /// gives "Capacitor".
        /// </summary>
        static public string GetComponentTypeName(Library library, List<Parameter> componentParameterList)
        {
            if (library.Settings.LibraryKind == TLibraryKind.eModel)
                return string.Empty;

            var componentTypeTemplate = library.Settings.ComponentType;

            if (componentTypeTemplate.IndexOf(TemplateLibraryName, StringComparison.OrdinalIgnoreCase) != -1)
                componentTypeTemplate = ReplaceString(componentTypeTemplate, TemplateLibraryName, library.ReadableName);

            if (library.Type == SCH.TLibraryType.eTLibDatabase && componentTypeTemplate.IndexOf(TemplateTableName, StringComparison.OrdinalIgnoreCase) != -1)
                componentTypeTemplate = ReplaceString(componentTypeTemplate, TemplateTableName, library.TableName);

            foreach (var parameter in componentParameterList.Where(i => IsCanResolveParameter(i.Name)))
            {
                var parameterPattern = string.Format("[Parameter.{0}]", parameter.Name);

                if (componentTypeTemplate.IndexOf(parameterPattern, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    // A parameter with no value is written as "[NoValue]", so a template made only
                    // of that macro still yields non-empty text.
                    var parameterValue = !string.IsNullOrEmpty(parameter.Value) ? parameter.Value : "[NoValue]";
                    componentTypeTemplate = ReplaceString(componentTypeTemplate, parameterPattern, parameterValue);
                }
            }

            // Spaces at the two ends of the expanded text are dropped; spaces inside it are kept.
            return componentTypeTemplate.Trim();
        }

        /// <summary>
        /// Performs the same macro expansion as GetComponentTypeName, but on any template string
        /// with vault parameters. It does not check the library kind or trim the result.
        /// componentType must not be null.
        /// </summary>
        static public string ResolveComponentType(string componentType, List<VaultParameter> componentParameterList, Library library)
        {
            var componentTypeTemplate = componentType;

            if (componentTypeTemplate.IndexOf(TemplateLibraryName, StringComparison.OrdinalIgnoreCase) != -1)
                componentTypeTemplate = ReplaceString(componentTypeTemplate, TemplateLibraryName, library.ReadableName);

            if (library.Type == SCH.TLibraryType.eTLibDatabase && componentTypeTemplate.IndexOf(TemplateTableName, StringComparison.OrdinalIgnoreCase) != -1)
                componentTypeTemplate = ReplaceString(componentTypeTemplate, TemplateTableName, library.TableName);

            foreach (var parameter in componentParameterList.Where(i => IsCanResolveParameter(i.Name)))
            {
                var parameterPattern = string.Format("[Parameter.{0}]", parameter.Name);

                if (componentTypeTemplate.IndexOf(parameterPattern, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    var parameterValue = !string.IsNullOrEmpty(parameter.Value) ? parameter.Value : "[NoValue]";
                    componentTypeTemplate = ReplaceString(componentTypeTemplate, parameterPattern, parameterValue);
                }
            }

            // Returned untrimmed, unlike GetComponentTypeName, so spaces at the ends of the
            // template are kept.
            return componentTypeTemplate;
        }

        /// <summary>
        /// True when another library in the list is set to reuse the component templates of a
        /// library whose Name equals targetLibrary.Name. The name comparison is ordinal and
        /// case-sensitive, and targetLibrary itself is excluded.
        /// </summary>
        static public bool IsRelatedComponentTemplateLibraryExists(List<Library> libraryList, Library targetLibrary)
        {
            return libraryList.Any(i => i != targetLibrary && i.Settings.ComponentTemplateSettings.Usage == ComponentTemplateUsage.ctuSameAsLibrary && i.Settings.ComponentTemplateSettings.LibraryName.Equals(targetLibrary.Name));
        }

        /// <summary>
        /// Recognizes supplier parameters after upper-casing the name: "Supplier" or "Supplier Part
        /// Number", optionally followed by a space and one digit, such as "Supplier 2" or "supplier
        /// part number 3". "Supplier 10" does not match, because \d allows only one digit.
        /// </summary>
        static public bool IsSupplierParameter(string parameterName)
        {
            if (string.IsNullOrEmpty(parameterName))
                return false;

            var parameterNameUpper = parameterName.ToUpper();
            return
                parameterNameUpper.Equals("SUPPLIER") ||
                parameterNameUpper.Equals("SUPPLIER PART NUMBER") ||
                Regex.IsMatch(parameterNameUpper, "^SUPPLIER \\d$") ||
                Regex.IsMatch(parameterNameUpper, "^SUPPLIER PART NUMBER \\d$");
        }

        /// <summary>
        /// Matches component link parameters such as "ComponentLink1URL" or
        /// "componentlink12description"; the number part may have any number of digits but needs at
        /// least one.
        /// </summary>
        static public bool IsComponentLinkParameter(string parameterName)
        {
            if (string.IsNullOrEmpty(parameterName))
                return false;

            var parameterNameUpper = parameterName.ToUpper();
            return
                Regex.IsMatch(parameterNameUpper, "^COMPONENTLINK[0-9]+URL$") ||
                Regex.IsMatch(parameterNameUpper, "^COMPONENTLINK[0-9]+DESCRIPTION$");
        }

        /// <summary>
        /// Recognizes the parameter names that carry simulation settings, by exact match after
        /// upper-casing, so a name such as "Sim Kind" is not included.
        /// </summary>
        static public bool IsSimulationParameter(string parameterName)
        {
            if (string.IsNullOrEmpty(parameterName))
                return false;

            var parameterNameUpper = parameterName.ToUpper();
            return
                parameterNameUpper.Equals("SIMULATION") ||
                parameterNameUpper.Equals("KIND") ||
                parameterNameUpper.Equals("SUBKIND") ||
                parameterNameUpper.Equals("NETLIST") ||
                parameterNameUpper.Equals("SPICE PREFIX") ||
                parameterNameUpper.Equals("EXCLUDED PARTS");
        }

        /// <summary>
        /// Opens the host's component type browser and turns the chosen tag into a full
        /// backslash-separated path by climbing its parent tags. It returns false when EDesignData
        /// is unavailable or the browser returns false, and true otherwise.
        /// </summary>
        static public bool SelectComponentTypeFromVault(IEDMS_Vault vault, out string componentType)
        {
            componentType = string.Empty;
            var selection = string.Empty;
            if (GlobalVars.EDesignData == null || !GlobalVars.EDesignData.GetGUIActions().BrowseComponentType(vault, string.Empty, ref selection))
                return false;

            do
            {
                // selection starts as the chosen tag GUID and is replaced by each parent GUID in
                // turn; a GUID the vault does not know ends the walk early.
                var tag = vault.TagByGUID(selection);
                if (tag == null)
                    break;

                // A separator is inserted only once a part exists, so the path has no leading or
                // trailing backslash.
                if (!string.IsNullOrEmpty(componentType))
                    componentType = @"\" + componentType;

                // Each parent HRID is put in front; for example, chosen "Ceramic" under
                // "Capacitor" gives "Ceramic", then "Capacitor\Ceramic".
                componentType = tag.GetHRID() + componentType;
                selection = tag.GetParentTagGUID();
            } while (!string.IsNullOrEmpty(selection));

            // True is returned even if the first lookup failed, in which case componentType stays
            // empty.
            return true;
        }

        /// <summary>
        /// Joins the source file hash and a hash of the component name with "-" and hashes the
        /// result with Utils.GetStringMD5Hash. For example, fileHash "abc" and name "R1" hash
        /// "abc-" followed by the hash of "R1", so the same component in the same file gives the
        /// same value.
        /// </summary>
        static public string GetComponentHash(string fileHash, string componentName)
        {
            return Utils.GetStringMD5Hash(fileHash + "-" + Utils.GetStringMD5Hash(componentName));
        }

        /// <summary>
        /// Builds a hash of a simulation model from its name, its file hash and, when data is
        /// given, its settings and parameters, each written as "Key=Value". Null data hashes only
        /// the name and file hash.
        /// </summary>
        static public string GetSimModelHash(string name, SimulationModelData data, string fileHash)
        {
            var parameters = new List<string>();

            parameters.Add("ModelName=" + name);
            parameters.Add("ModelFileHash=" + fileHash);

            if (data != null)
            {
                parameters.Add("Description=" + data.Description);
                parameters.Add("Kind=" + data.Kind);
                parameters.Add("SubKind=" + data.SubKind);
                parameters.Add("Netlist=" + data.Netlist);
                parameters.Add("SpicePrefix=" + data.SpicePrefix);
                parameters.Add("PortMap=" + data.PortMap);
                parameters.Add("ExcludedParts=" + data.ExcludedParts);

                // Model parameters are added as Key=Value entries after the fixed fields; the sort
                // that follows removes any effect of their order.
                foreach (var param in data.Parameters)
                    parameters.Add(param.Key + "=" + param.Value);
            }

            // Sorting makes the hash independent of the order in which entries were added, so two
            // models with the same settings listed in a different order hash the same.
            parameters.Sort();
            // Entries are joined with "|"; for a model with no data this gives, for example,
            // "ModelFileHash=f|ModelName=R".
            var combinedParameters = string.Join("|", parameters);

            return Utils.GetStringMD5Hash(combinedParameters);
        }

        /// <summary>
        /// True when at least one library in the list needs component templates, as decided by the
        /// per-library overload.
        /// </summary>
        static public bool IsNeedCreateTemplates(List<Library> libraryList)
        {
            return libraryList.FirstOrDefault(i => IsNeedCreateTemplates(i, libraryList)) != null;
        }

        /// <summary>
        /// A library needs templates when it is set to create new ones, or when another library is
        /// set to reuse this library's templates.
        /// </summary>
        static public bool IsNeedCreateTemplates(Library library, List<Library> libraryList)
        {
            return (library.Settings.ComponentTemplateSettings.Usage == ComponentTemplateUsage.ctuCreateNew) || (Helper.IsRelatedComponentTemplateLibraryExists(libraryList, library));
        }

        /// <summary>
        /// True when the list holds a component library with at least one model attached.
        /// </summary>
        static public bool IsNeedCreateModels(List<Library> libraryList)
        {
            return libraryList.FirstOrDefault(i => i.Kind == TLibraryKind.eComponent && i.ModelList.Count > 0) != null;
        }

        /// <summary>
        /// Validates a component type name and, when it fails, shows an error dialog listing the
        /// characters that are not allowed; the returned flag tells the caller whether to accept
        /// the input.
        /// </summary>
        static public bool CheckComponentTypeName(string value)
        {
            var isInputValid = IsAvailableComponentTypeName(value);

            if (!isInputValid)
            {
                var message = @"The following characters are not permitted: */?><""&#124";
                ShowError(message);
            }

            return isInputValid;
        }

        /// <summary>
        /// Works like CheckComponentTypeName but for folder paths; the error message lists the
        /// backslash among the forbidden characters only when backslashes are not allowed.
        /// </summary>
        static public bool CheckFolderPath(string value, bool isAvailableBackSlash)
        {
            var isInputValid = IsAvailableFolderPath(value, isAvailableBackSlash);

            if (!isInputValid)
            {
                var message = string.Format(@"The following characters are not permitted: *{0}/?><""&#124", isAvailableBackSlash ? string.Empty : @"\");
                ShowError(message);
            }

            return isInputValid;
        }

        /// <summary>
        /// Null or empty names count as valid; any other name is valid when the pattern finds no
        /// match in it.
        /// </summary>
        static public bool IsAvailableComponentTypeName(string value)
        {
            var regexPattern = PatternPermittedComponentTypeNameChars;
            return string.IsNullOrEmpty(value) || !Regex.IsMatch(value, regexPattern);
        }

        /// <summary>
        /// Replaces every match of the component type pattern with an underscore; value must not be
        /// null.
        /// </summary>
        static public string ReplaceUnsupportedComponentTypeNameChars(string value)
        {
            var regexPattern = PatternPermittedComponentTypeNameChars;
            return Regex.Replace(value, regexPattern, UnderlineChar);
        }

        /// <summary>
        /// When isAvailableBackSlash is true, the pattern without the backslash is used, so
        /// backslashes pass as separators; when false, the pattern also catches backslashes. value
        /// must not be null.
        /// </summary>
        static public bool IsAvailableFolderPath(string value, bool isAvailableBackSlash)
        {
            var regexPattern = isAvailableBackSlash ? PatternPermittedFolderPathChars : PatternPermittedFolderPathCharsWithSlash;
            return !Regex.IsMatch(value, regexPattern);
        }

        /// <summary>
        /// Replaces each match with an underscore, choosing the pattern by the same backslash rule
        /// as IsAvailableFolderPath.
        /// </summary>
        static public string ReplaceUnsupportedFolderPathChars(string value, bool isAvailableBackSlash)
        {
            var regexPattern = isAvailableBackSlash ? PatternPermittedFolderPathChars : PatternPermittedFolderPathCharsWithSlash;
            return Regex.Replace(value, regexPattern, UnderlineChar);
        }

        /// <summary>
        /// Reads a component's manufacturer or supplier name and part number through the field map,
        /// matching each mapped field name case-insensitively against the parameters' OriginalName.
        /// A missing parameter gives an empty string, and when several match, the first one wins.
        /// </summary>
        static public void GetComponentPartChoiceParameters(VaultComponent component, PartChoiceFieldMap fieldMap, out string manufacturerOrSupplierName, out string manufacturerOrSupplierPartNumber)
        {
            var parameter = component.Parameters.FirstOrDefault(i => !string.IsNullOrEmpty(i.OriginalName) && i.OriginalName.Equals(fieldMap.ManufacturerOrSupplierNameFieldName, StringComparison.OrdinalIgnoreCase));
            manufacturerOrSupplierName = parameter != null ? parameter.Value : string.Empty;

            parameter = component.Parameters.FirstOrDefault(i => !string.IsNullOrEmpty(i.OriginalName) && i.OriginalName.Equals(fieldMap.ManufacturerOrSupplierPartNumberFieldName, StringComparison.OrdinalIgnoreCase));
            manufacturerOrSupplierPartNumber = parameter != null ? parameter.Value : string.Empty;
        }

        /// <summary>
        /// Sends the dialog request to the host and returns its result, 100 plus the chosen option's
        /// index. With no client, or when no result comes back, it returns 0, which is no option.
        /// Options are passed as Option0, Option1 and so on, in list order.
        /// </summary>
        static public int RunTaskDialog(string title, string instruction, List<string> optionList, TaskDialogIcon icon)
        {
            // Without a host client there is nothing to send the request to.
            if (GlobalVars.Client == null)
                return 0;

            string outputParams = string.Empty;
            // All inputs travel in one parameter string built by Utils.SetParamterValue: Title,
            // Instruction and the numeric icon value, then Option0, Option1 and so on for each
            // option.
            Utils.SetParamterValue(ref outputParams, "Title", title);
            Utils.SetParamterValue(ref outputParams, "Instruction", instruction);
            Utils.SetParamterValue(ref outputParams, "Icon", ((int)icon).ToString());

            // Option indexes follow list order, starting at zero.
            for (var optionIndex = 0; optionIndex < optionList.Count(); optionIndex++)
                Utils.SetParamterValue(ref outputParams, "Option" + optionIndex.ToString(), optionList[optionIndex]);

            var clientView = GlobalVars.Client.GetCurrentView();
            var processLauncher = GlobalVars.Client as IProcessLauncher;
            // The string is passed by ref, so the host's answer comes back in the same variable
            // and replaces the request text.
            processLauncher.SendMessage("WorkspaceManager:RunTaskDialog", ref outputParams, clientView);

            var resultOptionIndex = "0";
            // "0" is kept when the host writes no ResultOptionIndex.
            Utils.GetParamterValue(outputParams, "ResultOptionIndex", ref resultOptionIndex);
            return Convert.ToInt32(resultOptionIndex);
        }

        /// <summary>
        /// Shows the text in an error-icon dialog titled "Error" with a single OK option; the
        /// returned option index is discarded.
        /// </summary>
        static public void ShowError(string text)
        {
            var optionList = new List<string>();
            optionList.Add("OK");

            Helper.RunTaskDialog("Error", text, optionList, TaskDialogIcon.tiError);
        }

        /// <summary>
        /// Asks the host to show the given component in its library panel, passing the library and
        /// component GUIDs; it does nothing when no host client is present.
        /// </summary>
        static public void ShowInComponentLibraryPanel(string libraryGuid, string componentGuid)
        {
            if (GlobalVars.Client == null)
                return;

            string outputParams = string.Empty;
            Utils.SetParamterValue(ref outputParams, "LibraryGuid", libraryGuid);
            Utils.SetParamterValue(ref outputParams, "ComponentGuid", componentGuid);

            var clientView = GlobalVars.Client.GetCurrentView();
            var processLauncher = GlobalVars.Client as IProcessLauncher;
            processLauncher.SendMessage("IntegratedLibrary:NavigateToLibraryComponent", ref outputParams, clientView);
        }

        /// <summary>
        /// Runs a collection, releases the runtime wrappers of COM objects no longer used in the
        /// current context, then collects again. The second collection lets objects made
        /// unreachable by the release be reclaimed as well.
        /// </summary>
        static public void FreeUnusedSDKObjects()
        {
            GC.Collect();
            Marshal.CleanupUnusedObjectsInCurrentContext();
            GC.Collect();
        }

        /// <summary>
        /// Returns the naming scheme for component templates: the library's template for that
        /// entity type if set and non-empty, otherwise "$CONTENT_TYPE_CODE-{0000}".
        /// $CONTENT_TYPE_CODE is then replaced case-insensitively with "CMPT", so the default
        /// becomes "CMPT-{0000}".
        /// </summary>
        static public string GetComponentTemplateNamingScheme(Library library)
        {
            var namingScheme = "$CONTENT_TYPE_CODE-{0000}";

            // Only the first naming template entry for this entity type is used.
            var entityNamingTemplate = library.Settings.EntityNamingTemplateList.FirstOrDefault(i => i.EntityType == EntityType.etComponentTemplate);

            if (entityNamingTemplate != null && !string.IsNullOrEmpty(entityNamingTemplate.Template))
                namingScheme = entityNamingTemplate.Template;

            return ReplaceString(namingScheme, "$CONTENT_TYPE_CODE", "CMPT");
        }

        /// <summary>
        /// Follows the same pattern for components, with code "CMP"; the default gives
        /// "CMP-001-{0000}". A library template also goes through the replacement, so
        /// "$CONTENT_TYPE_CODE-A-{000}" becomes "CMP-A-{000}".
        /// </summary>
        static public string GetComponentNamingScheme(Library library)
        {
            var namingScheme = "$CONTENT_TYPE_CODE-001-{0000}";

            var entityNamingTemplate = library.Settings.EntityNamingTemplateList.FirstOrDefault(i => i.EntityType == EntityType.etComponent);

            if (entityNamingTemplate != null && !string.IsNullOrEmpty(entityNamingTemplate.Template))
                namingScheme = entityNamingTemplate.Template;

            return ReplaceString(namingScheme, "$CONTENT_TYPE_CODE", "CMP");
        }

        /// <summary>
        /// Symbol naming scheme, with code "SYM"; the default gives "SYM-001-{0000}".
        /// </summary>
        static public string GetSymbolNamingScheme(Library library)
        {
            var namingScheme = "$CONTENT_TYPE_CODE-001-{0000}";

            var entityNamingTemplate = library.Settings.EntityNamingTemplateList.FirstOrDefault(i => i.EntityType == EntityType.etSymbol);

            if (entityNamingTemplate != null && !string.IsNullOrEmpty(entityNamingTemplate.Template))
                namingScheme = entityNamingTemplate.Template;

            return ReplaceString(namingScheme, "$CONTENT_TYPE_CODE", "SYM");
        }

        /// <summary>
        /// Footprint naming scheme, with code "PCC"; the default gives "PCC-001-{0000}".
        /// </summary>
        static public string GetFootprintNamingScheme(Library library)
        {
            var namingScheme = "$CONTENT_TYPE_CODE-001-{0000}";

            var entityNamingTemplate = library.Settings.EntityNamingTemplateList.FirstOrDefault(i => i.EntityType == EntityType.etFootprint);

            if (entityNamingTemplate != null && !string.IsNullOrEmpty(entityNamingTemplate.Template))
                namingScheme = entityNamingTemplate.Template;

            return ReplaceString(namingScheme, "$CONTENT_TYPE_CODE", "PCC");
        }

        /// <summary>
        /// Simulation model naming scheme, with code "SIM"; the default gives "SIM-001-{0000}".
        /// </summary>
        static public string GetSimulationNamingScheme(Library library)
        {
            var namingScheme = "$CONTENT_TYPE_CODE-001-{0000}";

            var entityNamingTemplate = library.Settings.EntityNamingTemplateList.FirstOrDefault(i => i.EntityType == EntityType.etSimulation);

            if (entityNamingTemplate != null && !string.IsNullOrEmpty(entityNamingTemplate.Template))
                namingScheme = entityNamingTemplate.Template;

            return ReplaceString(namingScheme, "$CONTENT_TYPE_CODE", "SIM");
        }

        /// <summary>
        /// Guesses a component type from a library name. Checks run in a fixed order and the first
        /// match wins. Full words are found anywhere in the name, while the short forms "res",
        /// "cap", "caps", "tran" and "trans" must stand as separate tokens. Example: "Power Diodes"
        /// returns "Diode" because the diode check comes before the power check, and "SMD-Res"
        /// returns "Resistor". No match gives an empty string.
        /// </summary>
        static public string GetComponentTypeByLibraryName(string libraryName)
        {
            if (string.IsNullOrEmpty(libraryName))
                return string.Empty;

            // "res" is tested as a token, so a name like "Pressure" is not matched by the short
            // form.
            if (libraryName.IndexOf("resistor", StringComparison.OrdinalIgnoreCase) >= 0 || IsComponentTypeExists("res", libraryName))
                return "Resistor";

            if (libraryName.IndexOf("capacitor", StringComparison.OrdinalIgnoreCase) >= 0 || IsComponentTypeExists("cap", libraryName) || IsComponentTypeExists("caps", libraryName))
                return "Capacitor";

            if (libraryName.IndexOf("fuse", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Fuse";

            if (libraryName.IndexOf("diode", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Diode";

            if (libraryName.IndexOf("inductor", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Inductor";

            if (libraryName.IndexOf("transformer", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Transformer";

            if (libraryName.IndexOf("transistor", StringComparison.OrdinalIgnoreCase) >= 0 || IsComponentTypeExists("tran", libraryName) || IsComponentTypeExists("trans", libraryName))
                return "Transistor";

            if (libraryName.IndexOf("connector", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Connector";

            // Either word yields the same combined type.
            if (libraryName.IndexOf("crystal", StringComparison.OrdinalIgnoreCase) >= 0 || libraryName.IndexOf("oscillator", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Crystal & Oscillator";

            if (libraryName.IndexOf("switch", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Switch";

            // This is a substring test, so "LED Indicators", and any other name containing these
            // three letters, returns "LED" once the earlier checks have failed.
            if (libraryName.IndexOf("led", StringComparison.OrdinalIgnoreCase) >= 0)
                return "LED";

            if (libraryName.IndexOf("sensor", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Sensor";

            if (libraryName.IndexOf("amplifier", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Amplifier";

            if (libraryName.IndexOf("memory", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Memory";

            if (libraryName.IndexOf("processor", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Processor";

            if (libraryName.IndexOf("interface", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Interface";

            // Checked last, so a name containing "power" along with an earlier keyword is
            // classified by that earlier keyword.
            if (libraryName.IndexOf("power", StringComparison.OrdinalIgnoreCase) >= 0)
                return "Power Supply";

            return string.Empty;
        }

        /// <summary>
        /// Stores the visible column names as one "|"-joined string under the ViewSettings section
        /// of the LibraryMigrator options, keyed by optionName. It requires a host client.
        /// </summary>
        static public void SaveColumnsVisibility(string optionName, List<string> visibleColumnList)
        {
            var optionsWriter = GlobalVars.Client.GetOptionsManager().GetOptionsWriter("LibraryMigrator");
            var storageString = string.Join("|", visibleColumnList);
            optionsWriter.WriteString("ViewSettings", optionName, storageString);
        }

        /// <summary>
        /// Clears the list, then fills it from the stored "|"-joined string. It returns whether the
        /// option exists at all. True with an empty list means an empty selection was saved; false
        /// means nothing was saved and the caller can keep its defaults.
        /// </summary>
        static public bool LoadColumnsVisibility(string optionName, List<string> visibleColumnList)
        {
            visibleColumnList.Clear();

            var optionsReader = GlobalVars.Client.GetOptionsManager().GetOptionsReader("LibraryMigrator", string.Empty);

            // Existence is checked separately from the value, so an option saved as an empty
            // string still counts as present.
            var result = optionsReader.ValueExists("ViewSettings", optionName);
            if (result)
            {
                var storageString = optionsReader.ReadString("ViewSettings", optionName, string.Empty);
                // Splitting drops empty entries, so "A||B" is restored as A and B.
                if (!string.IsNullOrEmpty(storageString))
                    visibleColumnList.AddRange(storageString.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries));
            }

            return result;
        }

        /// <summary>
        /// Confirms that the current vault is the one the migration started with, by comparing
        /// vault GUIDs case-insensitively. Otherwise it shows an error naming that vault's HRID and
        /// returns false.
        /// </summary>
        static public bool CheckLoginToVault(string initialVaultGuid, string initialVaultHrid)
        {
            var currentVault = GetCurrentVault();

            // A null current vault takes the same error path as a different vault.
            if (currentVault == null || !string.Equals(initialVaultGuid, currentVault.GetVaultGUID(), StringComparison.OrdinalIgnoreCase))
            {
                var message = string.Format("Please login to vault '{0}' to perform this action", initialVaultHrid);
                Helper.ShowError(message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fetches the enterprise vault from the DXP server manager on each call; nothing is cached
        /// here.
        /// </summary>
        static public IEDMS_Vault GetCurrentVault()
        {
            var dxpServerManager = EDP.Utils.GetDXPServerManager();
            return dxpServerManager.GetEnterpriseVault();
        }

        /// <summary>
        /// Returns the settings service from the same server manager, fetched on each call.
        /// </summary>
        static public IEDMS_SettingsService GetCurrentSettingsService()
        {
            var dxpServerManager = EDP.Utils.GetDXPServerManager();
            return dxpServerManager.GetSettingsService();
        }

        /// <summary>
        /// Returns the search templates service, fetched on each call like the vault.
        /// </summary>
        static public IEDMS_SearchTemplatesService GetCurrentSearchTemplatesService()
        {
            var dxpServerManager = EDP.Utils.GetDXPServerManager();
            return dxpServerManager.GetSearchTemplatesService();
        }

        /// <summary>
        /// Tests whether componentType appears in input as a whole token, ignoring case. The token
        /// must be bounded on each side by the start or end of the string or by one of the
        /// characters _ : ; space . , + -. Example: "cap" matches "SMD_Cap_0603" and "caps" matches
        /// "CAPS", but "cap" does not match "Capacitance". componentType is inserted into the
        /// pattern as it is.
        /// </summary>
        static private bool IsComponentTypeExists(string componentType, string input)
        {
            var pattern = string.Format(@"[_:; .,+-]{0}[_:; .,+-]|[_:; .,+-]{0}$|^{0}[_:; .,+-]|^{0}$", componentType);
            return Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Replaces every occurrence of oldValue in srcString with newValue, ignoring case, and
        /// copies the text between matches unchanged. Example: ("A\[libraryname]\B",
        /// "[LibraryName]", "Lib") gives "A\Lib\B". Callers in this file always pass a non-empty
        /// oldValue.
        /// </summary>
        static public string ReplaceString(string srcString, string oldValue, string newValue)
        {
            var resultBuilder = new StringBuilder();
            var lastValueIndex = 0;
            // Each search starts just past the previous match, so text inserted from newValue is
            // never searched again, even if it contains oldValue.
            for (var oldValueIndex = srcString.IndexOf(oldValue, StringComparison.OrdinalIgnoreCase); oldValueIndex != -1; oldValueIndex = srcString.IndexOf(oldValue, oldValueIndex, StringComparison.OrdinalIgnoreCase))
            {
                // Appends the text between the end of the previous match and the start of this
                // one.
                resultBuilder.Append(srcString.Substring(lastValueIndex, oldValueIndex - lastValueIndex));
                resultBuilder.Append(newValue);
                // Skips past the matched text by oldValue's length; because the match is ordinal,
                // ignoring case, the matched span has that same length.
                oldValueIndex += oldValue.Length;
                lastValueIndex = oldValueIndex;
            }
            // Copies whatever follows the last match, or the whole string when there was no match.
            resultBuilder.Append(srcString.Substring(lastValueIndex));

            return resultBuilder.ToString();
        }
    }
}
