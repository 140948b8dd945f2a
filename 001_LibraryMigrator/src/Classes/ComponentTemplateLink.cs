/*
 * Item and revision GUID pair. The constructor sets both to empty strings, so neither starts null.
 */
namespace LibraryMigrator.Classes
{
    public class ComponentTemplateLink
    {
        public ComponentTemplateLink()
        {
            ItemGuid = string.Empty;
            RevisionGuid = string.Empty;
        }

        public string ItemGuid { get; set; }
        public string RevisionGuid { get; set; }
    }
}
