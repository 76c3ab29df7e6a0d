/*
 * Declares the read-only identity of a repository registration: id, name, description and tenant.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.OldClient.Configuration
{
	public interface IRepositoryRegistrationInfo
	{
		#region Properties

		ObjectId Id { get;  }
		string Name { get; }
		string Description { get; }
		Tenant Tenant { get; }
		#endregion
	}
}
