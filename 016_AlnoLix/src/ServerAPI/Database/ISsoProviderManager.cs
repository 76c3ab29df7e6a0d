using System;
using System.Collections.Generic;
using AlnoLix.Tools.Configuration;
using ZalneZa.Repository.Sso;
namespace AlnoLix.ServerAPI.Database
{
	/// <summary>
	/// Registers, updates and removes SSO providers in the repository database. It is disposable
	/// and must be released.
	/// </summary>
	public interface ISsoProviderManager: IDisposable
	{
		/// <summary>
		/// Gives you a list of all registered providers.
		/// </summary>
		ISsoProviderInformations Providers { get;}

		IEnumerable<ISsoProviderVersion> Versions { get; }

		#region contract methods
		/// <summary>
		/// Registers a provider. By doing this
		/// you prepare the Repository-Database to support the registered
		/// provider.
		/// </summary>
		/// <param name="paths">Paths to the provider per version.</param>
		ISsoProviderInformation RegisterSsoProvider(Dictionary<ISsoProviderVersion,string> paths);

		/// <summary>
		/// Registers a provider. By doing this
		/// you prepare the Repository-Database to support the registered
		/// provider.
		/// </summary>
		/// <param name="path">Path to the provider.</param>
		/// <param name="driverName">Name of the driver class.</param>
		ISsoProviderInformation RegisterSsoProvider(string path, string driverName);

		/// <summary>
		/// Brings the database objects of an already registered provider into line with that
		/// provider.
		/// </summary>
		void EnsureSsoProviderDbConsistency(ISsoProviderInformation provider);
		void UpdateSsoProvider(ISsoProviderInformation provider, string path);
		void UnregisterSsoProvider(ISsoProviderInformation provider);

		#endregion contract methods
	}
}
