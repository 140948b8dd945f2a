using System.Runtime.Serialization;

namespace LibraryMigrator.Classes
{
    /// <summary>
    /// WCF data contracts. Renaming a member changes what is serialized.
    /// </summary>
    [DataContract]
    public class FootprintInfo
    {
        /// <summary>
        /// Gets or sets index of the reference footprint item.
        /// </summary>
        [DataMember]
        public int FootprintIndex { get; set; }

        /// <summary>
        /// Gets or sets the flag indicating whether the footprint is the default footprint of the component.
        /// </summary>
        [DataMember]
        public bool IsDefaultFootprint { get; set; }
    }

    /// <summary>
    /// Holds the footprint reference for a component link.
    /// </summary>
    [DataContract]
    public class ComponentLinkInfo
    {
        [DataMember]
        public FootprintInfo Footprint { get; set; }
    }
}
