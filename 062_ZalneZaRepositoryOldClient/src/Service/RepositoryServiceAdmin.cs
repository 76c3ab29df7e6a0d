/*
 * Carries out repository administration for the client on the configurations of its
 * RepositoryServiceProvider. New registrations are created, filled from the admin info and added
 * to the machine configuration in service mode, or to the user configuration otherwise. Updates
 * and removals find the registration in whichever single configuration holds it and save it. Each
 * change then calls OnConfigurationChanged, and database changes and removals make the provider
 * disconnect the repository.
 */
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core;
using ZalneZa.Repository.OldClient.Configuration;
using ZalneZa.Service.Common.Proxy;

namespace ZalneZa.Repository.OldClient.Service
{
	/// <summary>
	/// The repository administration of the client: registrations are added to the user's configuration (the
	/// machine's in service mode) and changed or removed in the configuration that holds them.
	/// </summary>
	internal class RepositoryServiceAdmin : RepositoryServiceAdminBase
	{
		private readonly RepositoryServiceProvider _provider;

		public RepositoryServiceAdmin(RepositoryServiceProvider provider)
			: base(new ClientTenantProvider())
		{
			_provider = provider;
		}

		public override RepositoryRegistrationAdminInfo GetRegistration(ObjectId id)
		{
			var registration = Find(id);
			return registration == null ? null : registration.ToInfo();
		}

		protected override ObjectId DoAddRegistration(UserDescriptor descriptor, RepositoryRegistrationAdminInfo adminInfo, ObjectId internalSchemaId)
		{
			var client = _provider.Configuration;
			var configuration = client.IsServiceMode ? client.MachineConfiguration : client.UserConfiguration;
			// Create returns an unattached registration, so Update can fill it before Add checks
			// its name against the configuration and queues it.
			var registration = (RepositoryRegistration)configuration.Registrations.Create();
			registration.Update(adminInfo);
			configuration.Registrations.Add(registration);
			// Saving comes before OnConfigurationChanged, so listeners see the stored state; for a
			// registration service configuration, this save sends the queued addition.
			configuration.Save();
			client.OnConfigurationChanged();
			return registration.Id;
		}

		protected override void DoUpdateRegistration(UserDescriptor descriptor, RepositoryRegistrationAdminInfo adminInfo, ObjectId oldInternalSchemaId, ObjectId newInternalSchemaId)
		{
			var registration = Find(adminInfo.Id);
			registration.Update(adminInfo);
			registration.Save();
			_provider.Configuration.OnConfigurationChanged();
		}

		protected override bool DoRemoveRegistration(UserDescriptor descriptor, ObjectId registrationId)
		{
			var registration = Find(registrationId);
			// An unknown id, or a removal that is refused, returns false without saving.
			if (registration == null || !registration.Remove())
				return false;
			// Saves the configuration that held the registration.
			registration.Parent.Save();
			_provider.Configuration.OnConfigurationChanged();
			return true;
		}

		protected override void HandleRegistrationDatabaseChange(ObjectId registrationId)
		{
			_provider.DisconnectRepository(registrationId, true);
		}

		protected override void HandleRegistrationRemoved(ObjectId registrationId)
		{
			_provider.DisconnectRepository(registrationId, true);
		}

		protected override RepositoryConnectionResult CreateRepositoryConnection(RepositoryConnectionDescriptor connectionDescriptor)
		{
			return _provider.GetOrActivateRepository(connectionDescriptor).Connection;
		}

		protected override void CloseRepositoryConnection(ObjectId registrationId)
		{
			_provider.DisconnectRepository(registrationId);
		}

		/// <summary>
		/// The registration of that id in the configuration that holds it (not the merged, read-only one).
		/// </summary>
		private RepositoryRegistration Find(ObjectId id)
		{
			// Searches every configuration in order and takes the first match; an id held by none
			// gives null.
			return _provider.Configuration.Configurations.SelectMany(c => c.Registrations).FirstOrDefault(r => r.Id == id) as RepositoryRegistration;
		}

		/// <summary>
		/// The client works in the tenant of its user context.
		/// </summary>
		private class ClientTenantProvider : ITenantProvider
		{
			public Tenant Tenant
			{
				get { return UserContext.Tenant; }
			}

			public Tenant SystemTenant
			{
				// The system tenant is the same as the user's tenant here.
				get { return UserContext.Tenant; }
			}
		}
	}
}
