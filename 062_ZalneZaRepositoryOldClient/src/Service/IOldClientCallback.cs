using System.Collections.Generic;

namespace ZalneZa.Repository.OldClient.Service
{
	/// <summary>
	/// Interface for the client call back events.
	/// Proper instance must be set to callback event property for every registration created.
	/// </summary>
	public interface IOldClientCallback
	{
		/// <summary>
		/// Returns the sign-on providers for the given repository id; an instance must be set for
		/// every registration created.
		/// </summary>
		IEnumerable<ZalneZa.Common.ObjectId> GetSsoProviders(ZalneZa.Common.ObjectId repositoryId);
	}
}
