/*
 * Data holder for a parameter name paired with a type GUID string.
 */
namespace LibraryMigrator.Classes
{
    public class MappedVaultParameter
    {
        public string Name { get; set; }
        public string TypeGuid { get; set; }
    }
}
