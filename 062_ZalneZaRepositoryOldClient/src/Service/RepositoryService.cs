/*
 * Answers the repository service's registration queries and connection requests from the client's
 * RepositoryServiceProvider. The full list comes from CurrentConfiguration.Registrations, while a
 * single registration is looked up by id in Configuration.RepositoryRegistrations. Connections are
 * opened and closed through the provider.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core;
using ZalneZa.Repository.OldClient.Configuration;

namespace ZalneZa.Repository.OldClient.Service
{
	/// <summary>
	/// The repository service of the client: the registrations of the provider's current configuration, and the
	/// repositories it connects in this process.
	/// </summary>
	internal class RepositoryService : RepositoryServiceBase
	{
		private readonly RepositoryServiceProvider _provider;

		public RepositoryService(RepositoryServiceProvider provider)
		{
			_provider = provider;
		}

		protected override List<RepositoryRegistrationAdminInfo> GetRepositoryRegistrations()
		{
			return _provider.CurrentConfiguration.Registrations.Cast<RepositoryRegistration>().Select(r => r.ToInfo()).ToList();
		}

		protected override RepositoryRegistrationAdminInfo GetRepositoryRegistration(ObjectId repositoryId)
		{
			var registration = _provider.Configuration.RepositoryRegistrations.FirstOrDefault(r => r.Id == repositoryId) as RepositoryRegistration;
			// An unknown id, or a registration of another type, gives null.
			return registration == null ? null : registration.ToInfo();
		}

		protected override RepositoryConnectionResult CreateRepositoryConnection(RepositoryConnectionDescriptor connectionDescriptor)
		{
			return _provider.GetOrActivateRepository(connectionDescriptor).Connection;
		}

		protected override void CloseRepositoryConnection(ObjectId registrationId)
		{
			_provider.DisconnectRepository(registrationId);
		}
	}
}
