using System;
using System.IO;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Contracts
{
	/// <summary>
	/// Defines methods for data replication services.
	/// </summary>
	public interface IReplicationProvider
	{
		/// <summary>
		/// Copies data from one repository to another.
		/// </summary>
		/// <param name="repositoryAccess">The access instance to the source repository.</param>
		/// <param name="config">The data export configuration.</param>
		/// <param name="targetRegistrationId">The ID of the registration representing the target repository.</param>
		/// <returns>
		/// The target repository access instance.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// Any argument is null.
		/// <para>- or -</para>
		/// <para>TargetRegistrationId is specified as an empty ID.</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// There are no tables specified in configuration.
		/// </exception>
		/// <exception cref="BiException">
		/// Occurs if an editable repository already exists at the given location.
		/// </exception>
		IRepositoryAccess CopyData(IRepositoryAccess repositoryAccess, ReplicationConfiguration config, ObjectId targetRegistrationId);

		/// <summary>
		/// Exports data from a repository into a specified data stream.
		/// </summary>
		/// <param name="repositoryAccess">The access instance to the source repository.</param>
		/// <param name="config">The data export configuration.</param>
		/// <param name="customData">The custom data export names.</param>
		/// <returns>
		/// Exported data stream.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// Any argument is null.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// Any argument is invalid.
		/// </exception>
		Stream ExportData(IRepositoryAccess repositoryAccess, ReplicationConfiguration config, string[] customData = null);

		/// <summary>
		/// Imports data into a repository from a specified data stream.
		/// </summary>
		/// <param name="repositoryAccess">The access instance to the target repository.</param>
		/// <param name="config">The data import configuration.</param>
		/// <param name="data">The source data stream.</param>
		/// <param name="customDataHandler">The custom data handler.</param>
		/// <exception cref="ArgumentNullException">
		/// Any argument is null.
		/// </exception>
		void ImportData(IRepositoryAccess repositoryAccess, ReplicationConfiguration config, Stream data, Action<string, object> customDataHandler = null);

		/// <summary>
		/// Synchronizes the authentication systems from the registration into the repository.
		/// </summary>
		/// <param name="repositoryId">The repository identifier.</param>
		void SynchronizeAuthenticationSystems(ObjectId repositoryId);
	}
}
