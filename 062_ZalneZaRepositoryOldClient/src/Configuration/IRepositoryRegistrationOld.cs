/*
 * Extends a registration with its owning configuration, an upgrade, and authentication-system
 * synchronization.
 */
using ZalneZa.Repository.Common.Metadata.Administration;

namespace ZalneZa.Repository.OldClient.Configuration
{
	public interface IRepositoryRegistrationOld : IRepositoryRegistrationEx
	{
		IRepositoryConfiguration Parent { get; }
		void Upgrade();
		bool SynchronizeAuthenticationSystems();
	}
}
