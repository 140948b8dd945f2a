/*
 * Plain data holder for a kind, a name and a source library path; it has no logic.
 */
namespace LibraryMigrator.Classes
{
    public class AbsentLibraryModel
    {
        public string Kind { get; set; }
        public string Name { get; set; }
        public string SourceLibraryPath { get; set; }
    }
}
