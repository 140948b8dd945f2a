namespace LibraryMigrator.Classes
{
    /// <summary>
    /// One target folder of the folder structure preview, with the number of components it gets.
    /// </summary>
    public class FolderInfo
    {
        public string Path { get; set; }
        public int ComponentCount { get; set; }
    }
}
