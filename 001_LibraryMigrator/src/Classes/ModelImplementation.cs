/*
 * Name and type strings together with an untyped Data payload; it has no logic.
 */
namespace LibraryMigrator.Classes
{
    public class ModelImplementation
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public object Data { get; set; }
    }
}
