using System.Threading;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Core;

namespace ZalneZa.Repository.OldClient.Service
{
	/// <summary>
	/// One connected repository of a service provider, shared by its connections: the provider counts them, and
	/// the repository is destroyed when the last one goes (or when forced).
	/// </summary>
	internal class Repository
	{
		private int _connections;

		public Repository(RepositoryConnectionResult connection)
		{
			Connection = connection;
			_connections = 1;
		}

		public RepositoryConnectionResult Connection { get; private set; }

		public IRepositoryAccess RepositoryAccess
		{
			get { return Connection.Access; }
		}

		public IRepositoryInitializer RepositoryInitializer
		{
			get { return Connection.Access as IRepositoryInitializer; }
		}

		public bool IsInUse
		{
			get { return _connections > 0; }
		}

		public void IncreaseConnectionsCount()
		{
			Interlocked.Increment(ref _connections);
		}

		/// <summary>
		/// Releases one connection; the repository is destroyed and true answered when none is left, or at once
		/// when forced.
		/// </summary>
		public bool TryClose(bool force)
		{
			if (Interlocked.Decrement(ref _connections) > 0 && !force)
				return false;

			_connections = 0;
			var initializer = RepositoryInitializer;
			if (initializer != null && !initializer.IsDestroyed)
				initializer.Destroy();
			return true;
		}
	}
}
