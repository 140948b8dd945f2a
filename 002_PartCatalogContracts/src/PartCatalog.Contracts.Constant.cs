/*
 * Holds the compile-time strings the contracts share: the XML namespace that the data, service and
 * fault contracts are declared under, and the default fault messages and operation labels.
 * Changing the namespace changes what goes over the wire.
 */
namespace PartCatalog.Contracts
{
    public class Constants
    {
        #region general
        public const string ContractNamespace = "http://partcatalog2.example/";
        #endregion

        #region faults

        public const string InvalidSessionId = "Invalid session";
        public const string InvalidAccessRight = "Access Denied! The user has insufficient access rights.";

        #endregion

        #region operations

        public const string ValidateSessionOperation = "Validate session";
        public const string InvalidParameter = "Checking parameters";

        #endregion
    }
}
