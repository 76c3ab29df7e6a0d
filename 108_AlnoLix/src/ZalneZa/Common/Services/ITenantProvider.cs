/*
 * Exposes the current tenant alongside a separate system tenant.
 */
namespace ZalneZa.Common.Services {

    public interface ITenantProvider {
        Tenant Tenant {
            get;
        }

        Tenant SystemTenant {
            get;
        }
    }
}
