/*
 * View-model classes for library selection, per-library migration settings and entity naming
 * templates. They hold UI state and derive a few display values from it.
 */
namespace LibraryMigrator.Classes
{
    public class SelectLibraryBinding
    {
        public Library Library { get; set; }
        public bool IsImport { get; set; }
        public string LibraryName { get; set; }
    }

    public class MigrateLibraryBinding
    {
        public Library Library { get; set; }
        public LibrarySettings Settings { get; set; }

        public bool IsAllLibraries { get; set; }
        public string LibraryName { get; set; }
        /// <summary>
        /// Empty whenever the settings are default, so no reset caption is offered in that case.
        /// </summary>
        public string ResetCaption
        {
            get
            {
                return (IsDefaultSettings ? string.Empty : "Reset to Default");
            }
        }

        /// <summary>
        /// True in all-libraries mode without reading Settings, which may then be null. Otherwise
        /// true only when the settings kind is skDefault.
        /// </summary>
        public bool IsDefaultSettings 
        {
            get
            {
                return (IsAllLibraries || (SettingsKind.skDefault == Settings.Kind));
            }
        }
    }

    public class EntityNamingTemplate
    {
        public EntityNamingTemplate(EntityType entityType)
        {
            EntityType = entityType;
        }

        public EntityType EntityType { get; set; }

        /// <summary>
        /// Display name for the entity type; any enum value not listed returns an empty string.
        /// </summary>
        public string EntityName
        {
            get {
                switch (EntityType)
                {
                    case EntityType.etComponent:
                        return "Component";
                    case EntityType.etComponentTemplate:
                        return "Component Template";
                    case EntityType.etSymbol:
                        return "Symbol";
                    case EntityType.etFootprint:
                        return "Footprint";
                    case EntityType.etSimulation:
                        return "Simulation";
                    default:
                        return string.Empty;
                }
            }
        }

        public string Template { get; set; }
    }
}
