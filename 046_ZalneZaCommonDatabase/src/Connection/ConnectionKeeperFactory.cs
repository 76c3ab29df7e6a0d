/*
 * Hands out ConnectionKeeper instances through a singleton factory, keyed by the data source
 * parsed from the connection string, so connectors whose strings name the same data source share
 * the keeper stored under that key and its recovery state.
 */
using System;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Common.Database.Connection
{
	internal class ConnectionKeeperFactory : DatabaseSingletonFactory<ConnectionKeeperFactory, string, ConnectionKeeper>
	{

		#region Singleton overridden members

		private static Func<ConnectionKeeperFactory> _factoryMethod = () =>
		{
			return new ConnectionKeeperFactory();
		};

		/// <summary>
		/// Gets the singleton instance.
		/// </summary>
		private static ConnectionKeeperFactory Instance
		{
			get
			{
				return ConnectionKeeperFactory.GetInstance(_factoryMethod);
			}
		}

		#endregion

		private ConnectionKeeperFactory()
		{
		}

		public static ConnectionKeeper GetKeeper(string connectionString, ProviderType providerType)
		{
			var csb = ConnectionStrings.GetConnectionStringBuilder(providerType, connectionString);
			return Instance.GetOrAddObject(csb.DataSource.ToString());
		}

		/// <summary>
		/// Override that builds a new keeper for a data source key.
		/// </summary>
		protected override ConnectionKeeper CreateNewObject(string key)
		{
			return new ConnectionKeeper(key);
		}

	}
}
