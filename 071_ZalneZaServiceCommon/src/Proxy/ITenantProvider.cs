using ZalneZa.Common;

namespace ZalneZa.Service.Common.Proxy
{
    /// <summary>
    /// Provider of tenant/language pair for current operation context.
    /// </summary>
    public interface ITenantProvider
    {
        /// <summary>
        /// Gets tenant for current operation context.
        /// </summary>
        Tenant Tenant { get; }

        /// <summary>
        /// Gets system tenant.
        /// </summary>
        Tenant SystemTenant { get; }
    }
}
