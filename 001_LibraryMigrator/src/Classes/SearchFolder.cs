/*
 * Data-contract record of a folder's GUID and path; both members are serialized.
 */
using System.Runtime.Serialization;

namespace LibraryMigrator.Classes
{
    [DataContract]
    public class SearchFolder
    {
        #region Public Properties

        [DataMember]
        public string GUID { get; set; }

        [DataMember]
        public string Path { get; set; }

        #endregion
    }
}
