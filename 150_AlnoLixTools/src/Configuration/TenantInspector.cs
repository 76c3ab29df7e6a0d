using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace AlnoLix.Tools.Configuration
{
    /// <summary>
    /// Carries the caller's tenant to the registration service: each request gets the tenant as the
    /// "Tenant" message header, which GetTenant reads again on the service side.
    /// </summary>
    public class TenantInspector : IClientMessageInspector
    {
        private const string TenantHeader = "Tenant";

        /// <summary>
        /// The tenant of the current call (its "Tenant" header), else of the current principal's
        /// tenant claim; null when neither names one.
        /// </summary>
        public static string GetTenant()
        {
            return TenantAccessor.GetTenant();
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            string tenant = GetTenant();
            if (!string.IsNullOrEmpty(tenant))
                request.Headers.Add(MessageHeader.CreateHeader(TenantHeader, string.Empty, tenant));
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }
    }
}
