// Stand-in for the vault's part-catalog web service: a WCF ServiceHost with BasicHttpBinding on
// 127.0.0.1 that keeps part choices in memory per component. Only the operations that the
// plug-in calls are served; the others answer with a "not supported" fault.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using PartCatalog.Contracts;
using PartCatalog.Contracts.Data;
using PartCatalog.Contracts.Fault;

namespace PartCatalogServer
{
    /// <summary>
    /// Serves one shared instance over WCF at the given URL; Start opens the host and Stop closes
    /// it. UpsertPartChoices needs a non-empty session id. For each change it first removes any
    /// stored choice of that component with the same source, part id and MPN. It adds the choice
    /// back only when the action is Added, with a new GUID if it has none and the current UTC time.
    /// GetStoredPartChoices returns a copy taken under the same lock, and every other operation
    /// faults.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class PartCatalogServer : IPartCatalogService
    {
        private readonly Dictionary<string, List<PartChoice>> partChoices = new Dictionary<string, List<PartChoice>>(StringComparer.OrdinalIgnoreCase);
        private ServiceHost host;

        /// <summary>The service address, e.g. http://127.0.0.1:8734/PartCatalog.</summary>
        public string Url { get; private set; }

        /// <summary>Starts serving at the given address on this machine.</summary>
        public static PartCatalogServer Start(string url)
        {
            var server = new PartCatalogServer { Url = url };
            server.host = new ServiceHost(server);
            server.host.AddServiceEndpoint(typeof(IPartCatalogService), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, server.Url);
            server.host.Open();
            return server;
        }

        public void Stop()
        {
            host.Close();
        }

        /// <summary>The part choices kept for a component (read by the host's side, not over the wire).</summary>
        public List<PartChoice> GetStoredPartChoices(string componentGuid)
        {
            lock (partChoices)
            {
                List<PartChoice> list;
                return partChoices.TryGetValue(componentGuid, out list) ? list.ToList() : new List<PartChoice>();
            }
        }

        public void UpsertPartChoices(string sessionId, List<PartChoiceChange> changesPartChoices)
        {
            if (string.IsNullOrEmpty(sessionId))
            {
                throw new AuthenticationFaultException(Constants.InvalidSessionId);
            }
            if (changesPartChoices == null)
            {
                throw new ParameterFaultException("changesPartChoices is null");
            }
            lock (partChoices)
            {
                foreach (var change in changesPartChoices)
                {
                    var choice = change.PartChoice;
                    if (choice == null || string.IsNullOrEmpty(choice.ComponentGuid))
                    {
                        throw new ParameterFaultException("A part choice has no component");
                    }
                    List<PartChoice> list;
                    if (!partChoices.TryGetValue(choice.ComponentGuid, out list))
                    {
                        partChoices[choice.ComponentGuid] = list = new List<PartChoice>();
                    }
                    // A choice is the same choice when it names the same source and part.
                    list.RemoveAll(c => c.PartSourceGuid == choice.PartSourceGuid && c.PartId == choice.PartId && c.Mpn == choice.Mpn);
                    if (change.Action == ActionPartChoice.Added)
                    {
                        choice.Guid = string.IsNullOrEmpty(choice.Guid) ? Guid.NewGuid().ToString() : choice.Guid;
                        choice.CreateDate = DateTime.UtcNow;
                        list.Add(choice);
                    }
                }
            }
        }

        private static Exception NotServed()
        {
            return new FaultException("Not supported by the part-catalog stand-in");
        }

        public List<PartSourceOptions> GetPartSourceOptions(string sessionId) { throw NotServed(); }
        public List<PartSource> GetActiveSuppliers(string sessionId) { throw NotServed(); }
        public List<PartSource> GetPartSources(string sessionId) { throw NotServed(); }
        public PartSourceOptions GetPartSourceOptionsByPartSource(string sessionId, string partSourceGuid) { throw NotServed(); }
        public void UpsertPartSourceOptions(string sessionId, PartSourceOptions supplierOption) { throw NotServed(); }
        public PartSource GetPartSource(string sessionId, string partSourceGuid) { throw NotServed(); }
        public string UpsertPartSource(string sessionId, PartSource partSource) { throw NotServed(); }
        public void RemovePartSource(string sessionId, string partSourceGuid) { throw NotServed(); }
        public void ChangeStatePartSource(string sessionId, string partSourceGuid, bool activeState) { throw NotServed(); }
        public SearchIndexState RebuildSearchIndex(string sessionId, string partSourceGuid) { throw NotServed(); }
        public List<SearchIndexState> RebuildSearchIndexByPartSourceNames(string sessionId, List<string> partSourceNames) { throw NotServed(); }
        public void RebuildSearchIndexByComponentGuids(string sessionId, List<string> componentGuids) { throw NotServed(); }
        public IEnumerable<PartSearchResponse> SearchPartByKeyWord(string sessionId, PartSearchRequest searchRequest) { throw NotServed(); }
        public IEnumerable<PartSearchResponse> SearchPartBySupplierPartNumber(string sessionId, PartSearchRequest searchRequest) { throw NotServed(); }
        public IEnumerable<PartSearchResponse> SearchPartByManufacturerPartNumber(string sessionId, PartSearchRequest searchRequest) { throw NotServed(); }
        public IEnumerable<PartChoice> GetPartChoicesInfo(string sessionId, PartIdentifier partIdentifier) { throw NotServed(); }
        public void RemovePartChoicesByComponent(string sessionId, string componentGuid) { throw NotServed(); }
        public List<PartChoice> GetPartChoicesByComponent(string sessionId, string componentGuid) { throw NotServed(); }
        public List<ComponentDynamicData> GetComponentDynamicData(string sessionId, List<string> componentGuids, List<string> options) { throw NotServed(); }
    }
}
