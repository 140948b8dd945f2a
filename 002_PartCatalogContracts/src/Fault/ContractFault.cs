/*
 * Defines the fault details that service operations report and the exceptions that carry them to
 * the client. Each detail derives from BaseFault, which holds an operation label and a message.
 * BaseFaultException<T> wraps a detail in a typed FaultException whose reason text is the detail's
 * ToString(). The authentication, authorization and parameter faults take their default messages
 * and labels from Constants, and the two access faults also expose a static HTTP status code.
 * ParameterFault alone overrides ToString, so only its reason reads "operation - message".
 */
namespace PartCatalog.Contracts.Fault
{
    using System.Net;
    using Data;
    using System.Runtime.Serialization;

    #region Base Fault

    [DataContract(Namespace = Constants.ContractNamespace)]
    public class BaseFault
    {
        public BaseFault()
        {
        }

        /// <summary>
        /// Operation falls back to "OTHER" when a caller passes only a message.
        /// </summary>
        public BaseFault(string message, string operation = "OTHER")
        {
            Message = message;
            Operation = operation;
        }

        [DataMember]
        public string Operation { get; set; }

        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// The fault reason is built from this text: the message.
        /// </summary>
        public override string ToString()
        {
            return Message;
        }
    }

    #endregion

    #region Authentication Fault

    /// <summary>
    /// Represents the fault that is thrown when self Token is expired.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class AuthenticationFault : BaseFault
    {
        /// <summary>
        /// Sets only Message, so Operation stays null; a call with a single string argument binds
        /// here rather than to the two-parameter overload.
        /// </summary>
        public AuthenticationFault(string message = Constants.InvalidSessionId)
        {
            Message = message;
        }

        /// <summary>
        /// Chains to the one-argument constructor to set the message, then records the operation,
        /// so both fields come from the arguments or from the Constants defaults.
        /// </summary>
        public AuthenticationFault(string message = Constants.InvalidSessionId,
            string operation = Constants.ValidateSessionOperation)
            : this(message)
        {
            Operation = operation;
        }
    }

    /// <summary>
    /// The fault reason is the detail's ToString(): its message, or "operation - message" for a
    /// ParameterFault.
    /// </summary>
    public class BaseFaultException<T> : System.ServiceModel.FaultException<T> where T : BaseFault
    {
        /// <summary>
        /// The detail is dereferenced, so passing a null detail throws before the fault is created.
        /// </summary>
        public BaseFaultException(T detail)
            : base(detail, new System.ServiceModel.FaultReason(detail.ToString()))
        {
        }
    }

    public class AuthenticationFaultException : BaseFaultException<AuthenticationFault>
    {
        public AuthenticationFaultException(string message)
            : base(new AuthenticationFault(message))
        {
        }

        /// <summary>
        /// The operation is folded into the message text instead of the Operation field; for
        /// example, operation "Validate session" with message "Invalid session" gives the message
        /// "Validate session - Invalid session".
        /// </summary>
        public AuthenticationFaultException(string message, string operation)
            : base(new AuthenticationFault(string.Format("{0} - {1}", operation, message)))
        {
        }

        public AuthenticationFaultException(AuthenticationFault fault)
            : base(fault)
        {
        }

        /// <summary>
        /// Static, so callers read the status from the type without holding an instance; this fault
        /// maps to 401.
        /// </summary>
        public static HttpStatusCode ErrorHttpStatusCode
        {
            get { return HttpStatusCode.Unauthorized; }
        }
    }

    #endregion

    #region Authorization Fault

    /// <summary>
    /// Represents the fault that is thrown when user doesn't have enough rights.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class AuthorizationFault : BaseFault
    {
        public AuthorizationFault(string message = Constants.InvalidAccessRight)
        {
            Message = message;
        }
    }

    public class AuthorizationFaultException : BaseFaultException<AuthorizationFault>
    {
        public AuthorizationFaultException()
            : base(new AuthorizationFault(Constants.InvalidAccessRight))
        {
        }

        public AuthorizationFaultException(AuthorizationFault detail)
            : base(detail)
        {
        }

        public AuthorizationFaultException(string message)
            : base(new AuthorizationFault(message))
        {
        }

        /// <summary>
        /// Also 401, the same code as authentication failures, so the status alone does not tell
        /// the two apart.
        /// </summary>
        public static HttpStatusCode ErrorHttpStatusCode
        {
            get { return HttpStatusCode.Unauthorized; }
        }
    }

    #endregion

    #region Parameters Fault

    /// <summary>
    /// Represents the fault that is thrown when the client specifies invalid parameters.
    /// </summary>
    [DataContract(Namespace = Constants.ContractNamespace)]
    public class ParameterFault : BaseFault
    {
        /// <summary>
        /// Operation defaults to the parameter-checking label from Constants.
        /// </summary>
        public ParameterFault(string message, string operation = Constants.InvalidParameter)
        {
            Message = message;
            Operation = operation;
        }

        /// <summary>
        /// Example: message "PageSize is missing" with the default operation gives "Checking
        /// parameters - PageSize is missing"; ToString returns this, so it becomes the fault
        /// reason.
        /// </summary>
        public static string FormatReason(string message, string operation)
        {
            return string.Format("{0} - {1}", operation, message);
        }

        public override string ToString()
        {
            return FormatReason(Message, Operation);
        }
    }

    public class ParameterFaultException : BaseFaultException<ParameterFault>
    {
        public ParameterFaultException(string message)
            : base(new ParameterFault(message, Constants.InvalidParameter))
        {
        }

        public ParameterFaultException(ParameterFault fault)
            : base(fault)
        {
        }

        /// <summary>
        /// Returns only the detail's message, without the operation prefix that the fault reason
        /// carries, and an empty string when Detail is null.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", Detail == null ? string.Empty : Detail.Message);
        }
    }

    #endregion
}
