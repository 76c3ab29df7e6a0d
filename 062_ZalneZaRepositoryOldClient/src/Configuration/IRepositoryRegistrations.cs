/*
 * Declares an enumerable collection of registrations that can be looked up by id or by name.
 * Registrations are created, added by name, by provider and connection string or as an existing
 * object, imported from a definition string and removed by name.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database;

namespace ZalneZa.Repository.OldClient.Configuration
{
	public interface IRepositoryRegistrations : IEnumerable<IRepositoryRegistrationOld>
	{
		int Count { get; }
		IRepositoryRegistrationOld this[ObjectId id] { get; }
		IRepositoryRegistrationOld this[string name] { get; }

		IRepositoryRegistrationOld Create();
		IRepositoryRegistrationOld Add(string name);
		IRepositoryRegistrationOld Add(string name, ProviderType provider, string connectionString);
		void Add(IRepositoryRegistrationOld registration);
		IRepositoryRegistrationOld Import(string cryptedDefinition);
		IRepositoryRegistrationOld Import(string cryptedDefinition, Func<string, string> renameRegistration);
		void Remove(string name);
	}
}
