/*
 * Returns a repository for a registration, with a write-only flag for resetting the SSO link.
 */
using ZalneZa.Repository.Common.Metadata;
namespace ZalneZa.Repository.Metadata
{
    public interface ILoginRepositoryProvider
    {
        bool ResetSsoLink { set; }
        IRepository GetRepository(IRepositoryRegistration registration);
    }
}
