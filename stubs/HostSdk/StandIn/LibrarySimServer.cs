// Stand-in for the host's simulation server module ("SIM"): it makes the simulation model files
// that the plug-in fills and releases.
using System.Collections.Generic;
using SCH;

namespace HostStandIn
{
    public class SimServer : DXP.IServerModule, ISimSupportServerModule
    {
        public ISimImplementationFile CreateSimImplementationFile()
        {
            return new SimImplementationFile();
        }
    }

    /// <summary>A simulation model file: the model, its file and its settings.</summary>
    public class SimImplementationFile : ISimImplementationFile
    {
        public string ModelName { get; private set; }
        public string ModelFilename { get; private set; }
        public string Description { get; private set; }
        public string Kind { get; private set; }
        public string SubKind { get; private set; }
        public string Netlist { get; private set; }
        public string SpicePrefix { get; private set; }
        public string ExcludedParts { get; private set; }
        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();

        public void SetModelName(string name) { ModelName = name; }
        public void SetModelFilename(string fileName) { ModelFilename = fileName; }
        public void SetDescription(string description) { Description = description; }
        public void SetKind(string kind) { Kind = kind; }
        public void SetSubKind(string subKind) { SubKind = subKind; }
        public void SetNetlist(string netlist) { Netlist = netlist; }
        public void SetSpicePrefix(string spicePrefix) { SpicePrefix = spicePrefix; }
        public void SetExcludedParts(string excludedParts) { ExcludedParts = excludedParts; }
        public void SetParameterValueByName(string name, string value) { Parameters[name] = value; }
    }
}
