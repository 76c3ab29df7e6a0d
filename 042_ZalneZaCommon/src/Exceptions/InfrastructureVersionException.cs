/*
 * Reports a framework version mismatch under the FrameworkVersionMismatch id, always attributed to
 * Infrastructure.
 */
namespace ZalneZa.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;
    using ZalneZa.Common.Services;

    [Serializable]
    public sealed class InfrastructureVersionException : CommonException
    {
        /// <summary>
        /// The local Infrastructure.Version fills the first placeholder and the request's version
        /// the second. For example, local 5 and request 4 read "...is 5 while...version 4."
        /// </summary>
        public InfrastructureVersionException(Int32 version)
            : base(typeof(Infrastructure), (Int32)ErrorIdentifierList.FrameworkVersionMismatch, "Framework version mismatch. Current framework version is {0} while the incomming request was issued by framework of version {1}.", Infrastructure.Version, version)
        {
        }

        private InfrastructureVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
