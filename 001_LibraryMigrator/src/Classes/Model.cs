/*
 * Plain holder for one model as copied by ComponentData.LoadModels; ExtendedData carries
 * SimulationModelData for SIM models from sub-libraries.
 */
using SCH;

namespace LibraryMigrator.Classes
{
    public class Model
    {
        public string Name { get; set; }
        public string Kind { get; set; }
        public string FilePath { get; set; }
        public bool IsVFSFile { get; set; }
        public bool IsDefault { get; set; }
        public ILibraryModelData Data { get; set; }
        public object ExtendedData { get; set; }
    }
}
