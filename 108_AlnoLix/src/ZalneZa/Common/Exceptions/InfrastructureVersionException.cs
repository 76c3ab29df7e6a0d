using System.Runtime.Serialization;

namespace ZalneZa.Common.Exceptions {
    /// <summary>
    /// Infrastructure version is not same as the version of the Client Service, re-deployment has to be done.
    /// </summary>
    [System.Serializable]
    public sealed class InfrastructureVersionException: CommonException
    {
        /// <summary>
        /// version is the caller's framework version; the message reports the current framework
        /// version as the fixed value 1.
        /// </summary>
        public InfrastructureVersionException(int version)
            : base(typeof(ZalneZa.Common.Services.Infrastructure), 1, "Framework version mismatch. Current framework version is {0} while the incomming request was issued by framework of version {1}.", 1, version)
        {
            
        }

        /// <summary>
        /// Sealed, so private; deserialization calls this to rebuild the exception across
        /// boundaries.
        /// </summary>
        private InfrastructureVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }  
    }
}
