/*
 * Data holder pairing a VaultComponent with template item and revision identifiers, a type name, a
 * duplicate flag and a hash string.
 */
namespace LibraryMigrator.Classes
{
    public class ComponentTemplate
    {
        public VaultComponent Component { get; set; }
        public string ComponentTypeName { get; set; }
        public string ItemHrid { get; set; }
        public string ItemGuid { get; set; }
        public string RevisionGuid { get; set; }
        public bool IsDuplicate { get; set; }
        public string Hash { get; set; }
    }
}
