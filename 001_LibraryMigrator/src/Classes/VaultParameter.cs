namespace LibraryMigrator.Classes
{
    /// <summary>
    /// A parameter of a component as it will be released. Name is the vault name, OriginalName the
    /// source parameter it is read from. Only imported parameters are released; IsConfigurable
    /// false hides the parameter from the preview columns.
    /// </summary>
    public class VaultParameter
    {
        public string Name { get; set; }
        public string OriginalName { get; set; }
        public string Value { get; set; }
        public string TypeGuid { get; set; }
        public bool IsImport { get; set; }
        public bool IsConfigurable { get; set; }
        public bool IsVisible { get; set; }
    }
}
