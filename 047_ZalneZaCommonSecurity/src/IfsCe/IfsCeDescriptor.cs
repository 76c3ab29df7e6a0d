/*
 * Holds the settings for federating identity through a FederationReceiver or AttributeReceiver,
 * including the attribute service URL and certificate that IfsCeServices.CreateAttributeService
 * reads to build its proxy.
 */
namespace ZalneZa.Common.Security.IfsCe
{
    using ZalneZa.Common.Extenders;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    public class IfsCeDescriptor
    {
        [DataMember] public string AttributeServiceUrl { get; set; }
        [DataMember] public byte[] AttributeServiceCertificate { get; set; }

        /// <summary>
        /// Gets whether the object contains no information to be used for federation of identity through a
        /// FederationReceiver or AttributeReceiver
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Empty only when every member is unset: strings null or empty, certificate list
                // null or all entries null or zero-length, and attribute certificate null after
                // NullIfEmpty; only the cookie domain also counts as empty when it is just
                // whitespace.
                return string.IsNullOrEmpty(EntityId)
                    && string.IsNullOrEmpty(Url)
                    && (Certificates == null || Certificates.All(c => c == null || c.Length == 0))
                    && string.IsNullOrEmpty(FederationMetadata)
                    && string.IsNullOrEmpty(LastActivityCookie)
                    && string.IsNullOrWhiteSpace(LastActivityCookieDomain)
                    && string.IsNullOrEmpty(AttributeServiceUrl)
                    && AttributeServiceCertificate.NullIfEmpty() == null;
            }
        }

        [DataMember] public string EntityId { get; set; }
        [DataMember] public string Url { get; set; }
        [DataMember] public List<byte[]> Certificates { get; set; }
        [DataMember] public string FederationMetadata { get; set; }
        [DataMember] public string LastActivityCookie { get; set; }
        [DataMember] public string LastActivityCookieDomain { get; set; }

        public override string ToString()
        {
            // Shows only the certificate count, zero when the list is null, never the certificate
            // bytes.
            return string.Format("Entity = {0}, Url = {1}, Certificates = {2}, Attribute Service Url = {3}",
                EntityId, Url, Certificates != null ? Certificates.Count : 0, AttributeServiceUrl);
        }
    }
}
