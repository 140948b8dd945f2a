/*
 * Data-contract record describing one search parameter: its order, name, type, default and display
 * values, plus flags for override and column visibility. Every property is a DataMember, so all of
 * them are serialized.
 */
using System.Runtime.Serialization;

namespace LibraryMigrator.Classes
{
    [DataContract]
    public class SearchParameter
    {
        [DataMember]
        public int SearchParameterOrder { get; set; }

        [DataMember]
        public string SearchParameterName { get; set; }

        [DataMember]
        public string SearchParameterType { get; set; }

        [DataMember]
        public string SearchParameterDefaultValue { get; set; }

        [DataMember]
        public bool IsAllowOverride { get; set; }

        [DataMember]
        public bool ColumnVisible { get; set; }

        [DataMember]
        public string SearchParameterDisplayValue { get; set; }
    }
}
