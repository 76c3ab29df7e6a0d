/*
 * Creates SQL Server database objects (connector, connection string builder, administration and
 * replication connect) from a separate driver assembly by type name, so this library needs no
 * compile-time reference to it. Each public method first calls AssureDriverLoader, which loads
 * that assembly once into the shared _driver field. It then instantiates the named class through
 * reflection with the given constructor arguments and casts the result to the matching interface.
 */
using System;
using System.Reflection;

using AlnoLix.Tools;
using AlnoLix.Utilities;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerAPI.Provider;

namespace AlnoLix.ServerLibrary
{
	public static class SqlServerLoader
	{
		private const string DriverAssembly = "ZalneZa.Repository.SqlServer";
		private const string AdministrationClass = "ZalneZa.Repository.SqlServer.SqlServerAdministration";
		private const string ConnectorClass = "ZalneZa.Repository.SqlServer.SqlServerConnector";
		private const string ConnectionStringBuilderClass = "ZalneZa.Repository.SqlServer.SqlConnectionStringBuilder";
		private const string ReplicationClass = "ZalneZa.Repository.SqlServer.SqlReplicationConnect";

		private static Assembly _driver;

		public static IDatabaseConnector GetConnector(string connectionString)
		{
			AssureDriverLoader();
			// CreateInstance ignores case in the type name and picks the constructor that fits the
			// argument array. It returns null when the type is absent, and the as cast also yields
			// null when the instance does not implement the interface.
			return _driver.CreateInstance(ConnectorClass, true, BindingFlags.CreateInstance, null, new object[] { connectionString }, null, null) as IDatabaseConnector;
		}

		public static IConnectionStringBuilder GetConnectionStringBuilder(string connectionString)
		{
			AssureDriverLoader();
			// A null or empty string selects the parameterless constructor instead of passing the
			// value on.
			if (string.IsNullOrEmpty(connectionString))
			{
				return _driver.CreateInstance(ConnectionStringBuilderClass) as IConnectionStringBuilder;
			}
			return _driver.CreateInstance(ConnectionStringBuilderClass, true, BindingFlags.CreateInstance, null, new object[] { connectionString }, null, null) as IConnectionStringBuilder;

		}

		public static IDatabaseAdministration GetDatabaseAdmin(string connectionString)
		{
			AssureDriverLoader();
			return _driver.CreateInstance(AdministrationClass, true, BindingFlags.CreateInstance, null, new object[] { connectionString }, null, null) as IDatabaseAdministration;
		}

		public static IDatabaseAdministration GetDatabaseAdmin(IConnectionStringBuilder connectionStringBuilder)
		{
			AssureDriverLoader();
			return _driver.CreateInstance(AdministrationClass, true, BindingFlags.CreateInstance, null, new object[] { connectionStringBuilder }, null, null) as IDatabaseAdministration;
		}

		public static IReplicationConnect GetReplicationConnection()
		{			
			AssureDriverLoader();
			return _driver.CreateInstance(ReplicationClass) as IReplicationConnect;
		}

		private static void AssureDriverLoader()
		{
			if (_driver == null)
			{
				try
				{
					byte[] publicKey = Assembly.GetExecutingAssembly().GetName().GetPublicKey();
					if (publicKey != null && publicKey.Length > 0)
					{
						// The driver's full name is this assembly's full name with the simple name
						// swapped, so the driver must share version, culture and public key token;
						// e.g. "Name, Version=v, Culture=c, PublicKeyToken=k" becomes
						// "ZalneZa.Repository.SqlServer, Version=v, Culture=c, PublicKeyToken=k".
						string myName = Assembly.GetExecutingAssembly().FullName.Replace(Assembly.GetExecutingAssembly().GetName().Name, SqlServerLoader.DriverAssembly);
						_driver = Assembly.Load(myName);
					}
					else
					{
						// We are the "driver" assembly. This can happen when running the solution from Visual Studio.
						_driver = Assembly.GetExecutingAssembly();
					}
				}
				catch (Exception)
				{
					// Any load failure is reported as a missing provider. _driver stays null, so
					// the next call tries the load again.
					throw new DWCoreSqlServerProviderMissingException("ZalneZa.Repository.SqlServer.dll");
				}
			}
		}
	}
}
