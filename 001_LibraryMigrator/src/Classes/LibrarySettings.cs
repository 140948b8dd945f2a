using System;
using System.Collections.Generic;
using System.Linq;
using SCH;

namespace LibraryMigrator.Classes
{
    /// <summary>
    /// The migration settings of one library: component type and folder templates, template
    /// usage, parameter mappings, part choice field maps and item naming templates. A backup of the
    /// defaults lets the user reset the library to them.
    /// </summary>
    public class LibrarySettings
    {
        private LibrarySettings backup;

        private LibrarySettings(TLibraryKind libraryKind)
        {
            LibraryKind = libraryKind;
            Kind = SettingsKind.skDefault;
            FolderPath = string.Empty;
            ComponentType = string.Empty;
            ComponentTemplateSettings = new ComponentTemplateSettings(libraryKind == TLibraryKind.eComponent);
            ParameterMappingList = new List<ParameterMapping>();
            PartChoiceFieldMapList = new List<PartChoiceFieldMap>();
            EntityNamingTemplateList = new List<EntityNamingTemplate>();
        }

        /// <summary>
        /// Component libraries default to a type guessed from the table or library name (else the
        /// [TableName] or [LibraryName] macro) and to the folder "Components\[ComponentType]".
        /// Model libraries have no type and default to "Components\[LibraryName]".
        /// </summary>
        public LibrarySettings(string libraryName, string tableName, TLibraryType libraryType, TLibraryKind libraryKind)
            : this(libraryKind)
        {
            if (libraryKind == TLibraryKind.eComponent)
            {
                var isTable = !string.IsNullOrEmpty(tableName);
                var componentType = Helper.GetComponentTypeByLibraryName(isTable ? tableName : libraryName);
                ComponentType = !string.IsNullOrEmpty(componentType) ? componentType : (isTable ? "[TableName]" : "[LibraryName]");
                FolderPath = "Components\\[ComponentType]";
            }
            else
            {
                FolderPath = "Components\\[LibraryName]";
            }
            RecreateEntityNamingTemplateList(1);
        }

        public string FolderPath { get; set; }
        public string ComponentType { get; set; }
        public TLibraryKind LibraryKind { get; set; }
        public SettingsKind Kind { get; set; }
        public ComponentTemplateSettings ComponentTemplateSettings { get; set; }
        public List<ParameterMapping> ParameterMappingList { get; set; }
        public List<PartChoiceFieldMap> PartChoiceFieldMapList { get; set; }
        public List<EntityNamingTemplate> EntityNamingTemplateList { get; set; }

        /// <summary>
        /// An empty key becomes the vault parameter name, so the all-libraries settings can match
        /// the same mapping in every library. A mapping that is not imported gets "&lt;Skip&gt;" as
        /// its source and keeps the given source as the original one.
        /// </summary>
        public void AddParameterMapping(string key, bool isSystem, bool isCustom, bool isImport, bool isConfigurable, string vaultParameter, string sourceParameter)
        {
            var mapping = new ParameterMapping
            {
                Key = string.IsNullOrEmpty(key) ? vaultParameter : key,
                IsSystem = isSystem,
                IsCustom = isCustom,
                IsConfigurable = isConfigurable,
                VaultParameter = vaultParameter,
                OriginalSourceParameter = sourceParameter,
                Type = Helper.ParameterTypeNameText
            };
            mapping.SourceParameter = sourceParameter;
            mapping.IsImport = isImport;
            mapping.CreateBackup();
            ParameterMappingList.Add(mapping);
        }

        public void DeleteParameterMapping(string key)
        {
            ParameterMappingList.RemoveAll(i => string.Equals(i.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Item IDs of the library's entities carry the library number, for example
        /// "$CONTENT_TYPE_CODE-007-{0000}" for library 7. Component templates share one sequence
        /// across libraries. Model libraries only release footprints.
        /// </summary>
        public void RecreateEntityNamingTemplateList(int libraryIndex)
        {
            var template = string.Format("$CONTENT_TYPE_CODE-{0:000}-{{0000}}", libraryIndex);
            EntityNamingTemplateList.Clear();
            if (LibraryKind == TLibraryKind.eModel)
            {
                EntityNamingTemplateList.Add(new EntityNamingTemplate(EntityType.etFootprint) { Template = template });
                return;
            }
            EntityNamingTemplateList.Add(new EntityNamingTemplate(EntityType.etComponent) { Template = template });
            EntityNamingTemplateList.Add(new EntityNamingTemplate(EntityType.etComponentTemplate) { Template = "$CONTENT_TYPE_CODE-{0000}" });
            EntityNamingTemplateList.Add(new EntityNamingTemplate(EntityType.etSymbol) { Template = template });
            EntityNamingTemplateList.Add(new EntityNamingTemplate(EntityType.etFootprint) { Template = template });
            EntityNamingTemplateList.Add(new EntityNamingTemplate(EntityType.etSimulation) { Template = template });
        }

        public void CreateBackup()
        {
            backup = new LibrarySettings(LibraryKind);
            Copy(this, backup);
        }

        public bool IsBackupCreated()
        {
            return backup != null;
        }

        /// <summary>
        /// Puts back the settings saved by CreateBackup, into the same lists, and marks the
        /// settings as default again.
        /// </summary>
        public void RestoreBackup()
        {
            if (backup == null)
            {
                return;
            }
            Copy(backup, this);
            Kind = SettingsKind.skDefault;
        }

        /// <summary>
        /// Empties every value and keeps one naming template per entity type with an empty
        /// template, as the all-libraries settings need before they are filled from the libraries.
        /// </summary>
        public void Reset()
        {
            FolderPath = string.Empty;
            ComponentType = string.Empty;
            ComponentTemplateSettings.Reset();
            ParameterMappingList.Clear();
            PartChoiceFieldMapList.Clear();
            EntityNamingTemplateList.Clear();
            foreach (EntityType entityType in Enum.GetValues(typeof(EntityType)))
            {
                EntityNamingTemplateList.Add(new EntityNamingTemplate(entityType) { Template = string.Empty });
            }
        }

        private static void Copy(LibrarySettings source, LibrarySettings target)
        {
            target.FolderPath = source.FolderPath;
            target.ComponentType = source.ComponentType;
            target.ComponentTemplateSettings.Usage = source.ComponentTemplateSettings.Usage;
            target.ComponentTemplateSettings.LibraryName = source.ComponentTemplateSettings.LibraryName;

            target.ParameterMappingList.Clear();
            foreach (var item in source.ParameterMappingList)
            {
                var mapping = (ParameterMapping)item.Clone();
                mapping.CreateBackup();
                target.ParameterMappingList.Add(mapping);
            }

            target.PartChoiceFieldMapList.Clear();
            target.PartChoiceFieldMapList.AddRange(source.PartChoiceFieldMapList.Select(i => new PartChoiceFieldMap
            {
                Id = i.Id,
                IsSupplierData = i.IsSupplierData,
                ManufacturerOrSupplierNameFieldName = i.ManufacturerOrSupplierNameFieldName,
                ManufacturerOrSupplierPartNumberFieldName = i.ManufacturerOrSupplierPartNumberFieldName
            }));

            target.EntityNamingTemplateList.Clear();
            target.EntityNamingTemplateList.AddRange(source.EntityNamingTemplateList.Select(i => new EntityNamingTemplate(i.EntityType) { Template = i.Template }));
        }
    }
}
