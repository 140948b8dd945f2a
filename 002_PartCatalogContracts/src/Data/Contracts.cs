namespace PartCatalog.Contracts.Data
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a component dynamic data
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class ComponentDynamicData
    {
        /// <summary>
        /// Gets or sets the component GUID.
        /// </summary>
        /// <value>
        /// The component GUID.
        /// </value>
        [DataMember]
        public string ComponentGuid { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer parts.
        /// </summary>
        /// <value>
        /// The manufacturer parts.
        /// </value>
        [DataMember]
        public List<ManufacturerPart> ManufacturerParts { get; set; }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Each non-zero member occupies its own bit (InStock 1, Rohs 2, LeadFree 4), and None is 0
    /// with no bit set; members combine, e.g. InStock | Rohs. The contract serializer writes enum
    /// members by name, so renaming a member changes what goes over the wire.
    /// </summary>
    [Flags]
    [DataContract(Namespace = Constants.ContractNamespace)]
    public enum FilterPartItem
    {
        /// <summary>
        /// Zero is the value of an unset FilterPartItem, so a request that omits the filter arrives
        /// as None.
        /// </summary>
        [EnumMember]
        None = 0x0000,

        [EnumMember]
        InStock = 0x0001,

        [EnumMember]
        Rohs = 0x0002,

        [EnumMember]
        LeadFree = 0x0004
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Members are serialized by name, so renaming one breaks clients built against the current
    /// contract. Unknown is 0 and is therefore what an unset PartSourceType field holds.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public enum PartSourceType
    {
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// The name is used as it stands and matches the value noted beside the PartSourceType=
        /// search filter.
        /// </summary>
        [EnumMember]
        Alnevio = 1,

        [EnumMember]
        Odbc = 2
    }

    /// <summary>
    /// The rebuild operations return these states. Members are serialized by name, so renames
    /// change the wire format, and InActive (0) is the default value.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public enum SearchIndexState
    {
        [EnumMember]
        InActive = 0,

        [EnumMember]
        Started = 1,

        [EnumMember]
        InProgress = 2,

        [EnumMember]
        Disabled = 3,

        [EnumMember]
        NotFound = 4
    }
}

namespace PartCatalog.Contracts
{
    using System;
    using System.Collections.Generic;
    using Data;
    using Fault;
    using System.ServiceModel;

    /// <summary>
    /// Every fault a client can receive must be listed in FaultContract on the operation. A typed
    /// fault thrown from an operation that does not declare it is not delivered to the client as
    /// that type.
    /// </summary>
    [ServiceContract(Namespace = Constants.ContractNamespace)]
    public interface IPartCatalogService
    {
        #region Part Source

        /// <summary>
        /// Operations that only read data declare authentication and parameter faults. Operations
        /// that change data also declare AuthorizationFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        List<PartSourceOptions> GetPartSourceOptions(string sessionId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        List<PartSource> GetActiveSuppliers(string sessionId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        List<PartSource> GetPartSources(string sessionId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        PartSourceOptions GetPartSourceOptionsByPartSource(string sessionId, string partSourceGuid);

        /// <summary>
        /// This operation declares AuthorizationFault, so the implementation may reject the session
        /// for insufficient rights as well as for being invalid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        void UpsertPartSourceOptions(string sessionId, PartSourceOptions supplierOption);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        PartSource GetPartSource(string sessionId, string partSourceGuid);

        [OperationContract]
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        string UpsertPartSource(string sessionId, PartSource partSource);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(ParameterFault))]
        void RemovePartSource(string sessionId, string partSourceGuid);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(ParameterFault))]
        void ChangeStatePartSource(string sessionId, string partSourceGuid, bool activeState);

        /// <summary>
        /// The caller receives a SearchIndexState describing the rebuild for the given part source,
        /// not the finished index.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        SearchIndexState RebuildSearchIndex(string sessionId, string partSourceGuid);

        /// <summary>
        /// The result is a list of states for the names passed in. Callers should not assume a
        /// pairing with the input beyond what the implementation guarantees.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        List<SearchIndexState> RebuildSearchIndexByPartSourceNames(string sessionId, List<string> partSourceNames);
        #endregion

        /// <summary>
        /// This rebuild is keyed by component rather than by part source, and it returns no state.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(ParameterFault))]
        [FaultContract(typeof(AuthenticationFault))]
        void RebuildSearchIndexByComponentGuids(string sessionId, List<string> componentGuids);

        /// <summary>
        /// IEnumerable results are serialized as a collection, so a client proxy sees an array or
        /// list. The sequence is materialized during serialization, after the operation method has
        /// returned.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ParameterFault))]
        [FaultContract(typeof(AuthenticationFault))]
        IEnumerable<PartSearchResponse> SearchPartByKeyWord(string sessionId, PartSearchRequest searchRequest);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        IEnumerable<PartSearchResponse> SearchPartBySupplierPartNumber(string sessionId, PartSearchRequest searchRequest);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        IEnumerable<PartSearchResponse> SearchPartByManufacturerPartNumber(string sessionId, PartSearchRequest searchRequest);

        /// <summary>
        /// Each PartChoiceChange carries its own ActionPartChoice, so one call can mix additions,
        /// removals and identifier updates.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ParameterFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(AuthorizationFault))]
        void UpsertPartChoices(string sessionId, List<PartChoiceChange> changesPartChoices);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        IEnumerable<PartChoice> GetPartChoicesInfo(string sessionId, PartIdentifier partIdentifier);

        [OperationContract]
        [FaultContract(typeof(AuthorizationFault))]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        void RemovePartChoicesByComponent(string sessionId, string componentGuid);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        List<PartChoice> GetPartChoicesByComponent(string sessionId, string componentGuid);

        /// <summary>
        /// Gets the component dynamic data.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <param name="componentGuids">The component Guids.</param>
        /// <param name="options">The options api.</param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ParameterFault))]
        List<ComponentDynamicData> GetComponentDynamicData(string sessionId, List<string> componentGuids,
            List<string> options);
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Sent with every PartChoice in UpsertPartChoices. None is 0, so a change whose action is
    /// omitted arrives as None.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public enum ActionPartChoice
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        Added = 1,

        [EnumMember]
        Removed = 2,

        [EnumMember]
        UpdateToInternalId = 3
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a part choice
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class PartChoice : System.ICloneable
    {
        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>
        /// The GUID.
        /// </value>
        [DataMember]
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the component GUID.
        /// </summary>
        /// <value>
        /// The component GUID.
        /// </value>
        [DataMember]
        public string ComponentGuid { get; set; }

        /// <summary>
        /// Gets or sets the create date.
        /// </summary>
        /// <value>
        /// The create date.
        /// </value>
        [DataMember]
        public System.DateTime CreateDate { get; set; }

        /// <summary>
        /// Gets or sets the part source GUID.
        /// </summary>
        /// <value>
        /// The part source GUID.
        /// </value>
        [DataMember]
        public string PartSourceGuid { get; set; }

        /// <summary>
        /// Gets or sets the part identifier.
        /// </summary>
        /// <value>
        /// The part identifier.
        /// </value>
        [DataMember]
        public string PartId { get; set; }

        /// <summary>
        /// Gets or sets the MPN.
        /// </summary>
        /// <value>
        /// The MPN.
        /// </value>
        [DataMember]
        public string Mpn { get; set; }

        /// <summary>
        /// Gets or sets the name of the manufacturer.
        /// </summary>
        /// <value>
        /// The name of the manufacturer.
        /// </value>
        [DataMember]
        public string ManufacturerName { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the part source type.
        /// </summary>
        /// <value>
        /// The part source type.
        /// </value>
        [DataMember]
        public int Type { get; set; }

        /// <summary>
        /// Produces an independent copy. Every field is a string, DateTime or int, and none of
        /// these can be mutated through a shared reference, so a member-by-member copy is enough.
        /// Any reference-type member added later must be copied here, or it will be shared between
        /// the original and the clone.
        /// </summary>
        public object Clone()
        {
            var result = new PartChoice();

            // The copy keeps the same Guid, so the clone identifies the same stored choice rather
            // than a new one.
            result.Guid = Guid;
            result.ComponentGuid = ComponentGuid;
            result.CreateDate = CreateDate;
            result.PartSourceGuid = PartSourceGuid;
            result.PartId = PartId;
            result.Mpn = Mpn;
            result.ManufacturerName = ManufacturerName;
            result.Description = Description;
            result.Type = Type;

            return result;
        }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a part choice changed.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class PartChoiceChange
    {
        /// <summary>
        /// Gets or sets the action of changed.
        /// </summary>
        /// <value>
        /// The action part choice.
        /// </value>
        [DataMember]
        public ActionPartChoice Action { get; set; }

        /// <summary>
        /// Gets or sets the part choice info.
        /// </summary>
        /// <value>
        /// The part choice info.
        /// </value>
        [DataMember]
        public PartChoice PartChoice { get; set; }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a part identifier
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class PartIdentifier
    {
        /// <summary>
        /// Gets or sets the part source GUID.
        /// </summary>
        /// <value>
        /// The part source GUID.
        /// </value>
        [DataMember]
        public string PartSourceGuid { get; set; }

        /// <summary>
        /// Gets or sets the part identifier.
        /// </summary>
        /// <value>
        /// The part identifier.
        /// </value>
        [DataMember]
        public string PartId { get; set; }

        /// <summary>
        /// Gets or sets the MPN.
        /// </summary>
        /// <value>
        /// The MPN.
        /// </value>
        [DataMember]
        public string Mpn { get; set; }

        /// <summary>
        /// Gets or sets the name of the manufacturer.
        /// </summary>
        /// <value>
        /// The name of the manufacturer.
        /// </value>
        [DataMember]
        public string ManufacturerName { get; set; }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a price item.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class PriceItem
    {
        /// <summary>
        /// Gets or sets the break quantity.
        /// </summary>
        /// <value>
        /// The break quantity.
        /// </value>
        [DataMember]
        public int BreakQuantity { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        [DataMember]
        public decimal Price { get; set; }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a stock item.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class StockItem
    {
        /// <summary>
        /// Gets or sets the name of the location.
        /// </summary>
        /// <value>
        /// The name of the location.
        /// </value>
        [DataMember]
        public string LocationName { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        [DataMember]
        public decimal Quantity { get; set; }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a supplier part.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class SupplierPart
    {
        /// <summary>
        /// Gets or sets the name of the supplier.
        /// </summary>
        /// <value>
        /// The name of the supplier.
        /// </value>
        [DataMember]
        public string SupplierName { get; set; }

        /// <summary>
        /// Gets or sets the sku.
        /// </summary>
        /// <value>
        /// The sku.
        /// </value>
        [DataMember]
        public string Sku { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        [DataMember]
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets the supplier URL.
        /// </summary>
        /// <value>
        /// The supplier URL.
        /// </value>
        [DataMember]
        public string SupplierUrl { get; set; }

        /// <summary>
        /// Gets or sets the last updated.
        /// </summary>
        /// <value>
        /// The last updated.
        /// </value>
        [DataMember]
        public string LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets the price items.
        /// </summary>
        /// <value>
        /// The price items.
        /// </value>
        [DataMember]
        public List<PriceItem> PriceItems { get; set; }

        /// <summary>
        /// Gets or sets the stock items.
        /// </summary>
        /// <value>
        /// The stock items.
        /// </value>
        [DataMember]
        public List<StockItem> StockItems { get; set; }

        /// <summary>
        /// Gets or sets the amount of available quantity.
        /// </summary>
        /// <value>
        /// The amount of available quantity.
        /// </value>
        [DataMember]
        public int AvailableQuantity { get; set; }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a part source info.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class PartSource
    {
        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>
        /// The GUID.
        /// </value>
        [DataMember]
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the part source type.
        /// </summary>
        /// <value>
        /// The part source type.
        /// </value>
        [DataMember]
        public PartSourceType PartSourceType { get; set; }

        /// <summary>
        /// Gets or sets the human readable ID.
        /// </summary>
        /// <value>
        /// The human readable ID.
        /// </value>
        [DataMember]
        public string Hrid { get; set; }

        /// <summary>
        /// Gets or sets the part source options.
        /// </summary>
        /// <value>
        /// The options.
        /// </value>
        [DataMember]
        public PartSourceOptions Options { get; set; }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a parameter part.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class ParameterPart
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the param unit.
        /// </summary>
        /// <value>
        /// The param unit.
        /// </value>
        [DataMember]
        public string ParamUnit { get; set; }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a part search request
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class PartSearchRequest
    {
        /// <summary>
        /// Gets or sets the search value.
        /// </summary>
        /// <value>
        /// The search value.
        /// </value>
        [DataMember]
        public string SearchValue { get; set; }

        /// <summary>
        /// Gets or sets the filter part item.
        /// </summary>
        /// <value>
        /// The filter part item.
        /// </value>
        [DataMember]
        public FilterPartItem FilterPartItem { get; set; }

        /// <summary>
        /// Gets or sets the size of the page.
        /// </summary>
        /// <value>
        /// The size of the page.
        /// </value>
        [DataMember]
        public int PageSize { get; set; }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        [DataMember]
        public int Offset { get; set; }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>
        /// The options.
        /// </value>
        [DataMember]
        public List<string> Options { get; set; }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents the result of a part source search
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class PartSearchResponse
    {
        /// <summary>
        /// Gets or sets the name of the part source.
        /// </summary>
        /// <value>
        /// The name of the part source.
        /// </value>
        [DataMember]
        public string PartSourceName { get; set; }

        /// <summary>
        /// Gets or sets the part source GUID.
        /// </summary>
        /// <value>
        /// The part source GUID.
        /// </value>
        [DataMember]
        public string PartSourceGuid { get; set; }

        /// <summary>
        /// Gets or sets the total number.
        /// </summary>
        /// <value>
        /// The total number.
        /// </value>
        [DataMember]
        public long TotalNumber { get; set; }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        [DataMember]
        public long Offset { get; set; }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        [DataMember]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Is part source called successfully or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is success; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer parts.
        /// </summary>
        /// <value>
        /// The manufacturer parts.
        /// </value>
        [DataMember]
        public List<ManufacturerPart> ManufacturerParts { get; set; }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a part source options.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class PartSourceOptions
    {
        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>
        /// The GUID.
        /// </value>
        [DataMember]
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the part source GUID.
        /// </summary>
        /// <value>
        /// The part source GUID.
        /// </value>
        [DataMember]
        public string PartSourceGuid { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        [DataMember]
        public string Data { get; set; }

        /// <summary>
        /// Gets or sets the interval.
        /// </summary>
        /// <value>
        /// The interval.
        /// </value>
        [DataMember]
        public int? Interval { get; set; }
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// This class is not a data contract, so none of these strings appear in service metadata. They
    /// are const, which means callers compile the values in, and changing one requires rebuilding
    /// every assembly that uses it.
    /// </summary>
    public static class ApiOptions
    {
        /// <summary>
        /// These Include names switch on optional sections of the returned parts. A server and its
        /// clients must use identical spellings, including the forms "Manufacture" and "Manufactur"
        /// as written here.
        /// </summary>
        public const string OptionIncludeManufacturerParts = "IncludeManufacturerParts";
        public const string OptionIncludeManufacturDocuments = "IncludeManufactureDocuments";
        public const string OptionIncludeManufacturParameters = "IncludeManufactureParameters";

        public const string OptionIncludeSupplierParts = "IncludeSupplierParts";
        public const string OptionIncludeSupplierParameters = "IncludeSupplierParameters";
        public const string OptionIncludeSupplierStocks = "IncludeSupplierStocks";
        public const string OptionIncludeSupplierPrices = "IncludeSupplierPrices";

        /// <summary>
        /// These filter prefixes end in '='. The value is appended directly, so "SupplierName=" +
        /// "Acme" gives "SupplierName=Acme" in PartSearchRequest.Options.
        /// </summary>
        public const string PartSearchRequestOptionFilterSupplierName = "SupplierName=";
        public const string PartSearchRequestOptionFilterManufacturerName = "ManufacturerName=";
        public const string PartSearchRequestOptionFilterPartSourceGuid = "PartSourceGuid=";
        /// <summary>
        /// The value after the prefix is a PartSourceType member name, for example
        /// "PartSourceType=Odbc".
        /// </summary>
        public const string PartSearchRequestOptionFilterPartSourceType = "PartSourceType=";   //Odbc, Alnevio
    }
}

namespace PartCatalog.Contracts.Data
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a manufacturer part
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class ManufacturerPart
    {
        /// <summary>
        /// The lists start empty so that code building a part can add to them without a null check.
        /// The data contract serializer does not run this constructor, so a deserialized part whose
        /// message lacks a list still has null there.
        /// </summary>
        public ManufacturerPart()
        {
            SupplierParts = new List<SupplierPart>();
            Parameters = new List<ParameterPart>();
            SupportingDocuments = new List<string>();
        }
        /// <summary>
        /// Gets or sets the part identifier.
        /// </summary>
        /// <value>
        /// The part identifier.
        /// </value>
        [DataMember]
        public string PartId { get; set; }

        /// <summary>
        /// Gets or sets the name of the manufacturer.
        /// </summary>
        /// <value>
        /// The name of the manufacturer.
        /// </value>
        [DataMember]
        public string ManufacturerName { get; set; }

        /// <summary>
        /// Gets or sets the MPN.
        /// </summary>
        /// <value>
        /// The MPN.
        /// </value>
        [DataMember]
        public string Mpn { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        [DataMember]
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the product photo URL.
        /// </summary>
        /// <value>
        /// The product photo URL.
        /// </value>
        [DataMember]
        public string ProductPhotoUrl { get; set; }

        /// <summary>
        /// Gets or sets the supporting documents.
        /// </summary>
        /// <value>
        /// The supporting documents.
        /// </value>
        [DataMember]
        public List<string> SupportingDocuments { get; set; }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        [DataMember]
        public List<ParameterPart> Parameters { get; set; }

        /// <summary>
        /// Gets or sets the supplier parts.
        /// </summary>
        /// <value>
        /// The supplier parts.
        /// </value>
        [DataMember]
        public List<SupplierPart> SupplierParts { get; set; }
    }
}
