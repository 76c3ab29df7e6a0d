using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Contracts
{
	/// <summary>
	/// Provides information about a connected repository.
	/// </summary>
	public class RepositoryConnectionResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RepositoryConnectionResult" /> class.
		/// </summary>
		/// <param name="access">An access instance to a repository.</param>
		/// <param name="systemUser">Information about a system user connected to a repository.</param>
		public RepositoryConnectionResult(IRepositoryAccess access, UserAuthentication systemUser)
		{
			// Pairs the repository access with the system user it was opened for, so callers get
			// both from one connect result.
			Access = access;
			SystemUser = systemUser;
		}

		/// <summary>
		/// Gets the access instance to a repository.
		/// </summary>
		public IRepositoryAccess Access { get; private set; }

		/// <summary>
		/// Gets the information about a system user connected to a repository.
		/// </summary>
		public UserAuthentication SystemUser { get; private set; }
	}
}
