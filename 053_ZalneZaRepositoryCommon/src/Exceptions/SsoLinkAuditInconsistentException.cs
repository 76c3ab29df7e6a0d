using System;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Repository.Resources;


namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Thrown when the audit property in <see cref="Metadata.Administration.LinkageRegistrationDescriptor"/> is inconsistent with sso link brand setting.
    /// </summary>
    [Serializable]
    public class SsoLinkAuditInconsistentException : SsoLinkException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">Base type.</param>
        /// <param name="repositoryId">Parent repository's ID.</param>
        /// <param name="repositoryName">Parent repository's name.</param>
        /// <param name="ssoAuditEnabled">Audit flag to be added to sso link exception as additional data.</param>
        /// <exception cref="ArgumentNullException"><em>type</em> parameter is null.</exception>
        public SsoLinkAuditInconsistentException(Type type, ObjectId repositoryId, string repositoryName, bool ssoAuditEnabled)
            : base(type, Strings_Exceptions.Exp_SsoLinkAuditInconsistent, repositoryName, repositoryId)
        {
            // Stored so the audit flag travels with the exception in addition to the data kept by
            // the base class.
            SsoAuditEnabled = ssoAuditEnabled;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException"><em>info</em> parameter is null.</exception>
        protected SsoLinkAuditInconsistentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Must read the same key that GetObjectData writes, or deserialization fails.
            SsoAuditEnabled = info.GetBoolean("SsoAuditEnabled");
        }

        /// <summary>
        /// Provides additional information about sso link brand's audit flag.
        /// </summary>
        public bool SsoAuditEnabled { get; private set; }

        /// <summary>
        /// When overridden in a derived class, sets the SerializationInfo with information about the exception.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException"><em>info</em> parameter is null.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The extra flag is written before the base data; the key must match the one read in
            // the serialization constructor.
            info.AddValue("SsoAuditEnabled", SsoAuditEnabled);
            base.GetObjectData(info, context);
        }
    }
}
