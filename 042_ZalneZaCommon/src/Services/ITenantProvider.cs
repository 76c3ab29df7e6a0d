/*
 * Supplies the current tenant and the system tenant.
 */
namespace ZalneZa.Common.Services
{
  public interface ITenantProvider
  {
    Tenant Tenant { get; }

    Tenant SystemTenant { get; }
  }
}
