using System.Collections.Generic;

namespace LibraryMigrator.Classes
{
    /// <summary>
    /// The fields of a simulation model. Parameters keeps the other name/value pairs in the order
    /// they were read.
    /// </summary>
    public class SimulationModelData
    {
        public SimulationModelData()
        {
            Kind = string.Empty;
            SubKind = string.Empty;
            SpicePrefix = string.Empty;
            ExcludedParts = string.Empty;
            Netlist = string.Empty;
            PortMap = string.Empty;
            Description = string.Empty;
            Parameters = new List<KeyValuePair<string, string>>();
        }

        public string Kind { get; set; }
        public string SubKind { get; set; }
        public string SpicePrefix { get; set; }
        public string ExcludedParts { get; set; }
        public string Netlist { get; set; }
        public string PortMap { get; set; }
        public string Description { get; set; }
        public List<KeyValuePair<string, string>> Parameters { get; set; }
    }
}
