/*
 * Extension methods on connection string builders: they check whether a connection can be opened,
 * switch the password between encoded and plain form, and derive server-level connection strings
 * that name no specific database. TryServerConnection combines these steps: for SQL Server or
 * PostgreSQL it first strips the database part, then probes with TryConnection.
 */
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using System;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace ZalneZa.Common.Database.Connection
{
	/// <summary>
	/// Extenders for classes that implements IConnectionStringBuilder interface.
	/// </summary>
	public static class ConnectionStringBuilderExtensions
	{
		/// <summary>
		/// Checks whether a connection can be opened with the connection string.
		/// </summary>
		/// <returns>True if the connection is well established, otherwise false.</returns>
		public static bool TryConnection(this IConnectionStringBuilder connectionString)
		{
			return TryConnection(connectionString, false);
		}

		/// <summary>
		/// Checks whether a connection can be opened with the connection string.
		/// </summary>
		/// <returns>True if the connection is well established, otherwise false.</returns>
		public static bool TryConnection(this IConnectionStringBuilder connectionString, bool throwException)
		{
			try
			{
				// OleDb and Odbc are probed by opening and disposing a throwaway connection. Ado
				// goes through the database manager, with its connection recovery switched off for
				// the probe. An unknown type throws, and the catch below turns that into false
				// unless throwException is set.
				switch (connectionString.DataSourceType)
				{
					case DataSourceType.OleDb:
						using (OleDbConnection connection = new OleDbConnection(connectionString.GetFull()))
						{
							connection.Open();
							return true;
						}
					case DataSourceType.Odbc:
						using (OdbcConnection connection = new OdbcConnection(connectionString.GetFull()))
						{
							connection.Open();
							return true;
						}
					case DataSourceType.Ado:
						var databaseManager = CommonDatabase.GetDatabaseManager(connectionString);
						databaseManager.DisableConnectionRecovery = true;
						return databaseManager.TryConnection(throwException);
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			catch
			{
				if (throwException)
					throw;
				return false;
			}
		}

		public static IConnectionStringBuilder WithEncryptedPassword(this IConnectionStringBuilder csb, bool clone = false)
		{
			var password = csb.Password;
			// An already encoded password is left as it is, so calling this twice does not encode
			// twice; a null password is encoded as an empty string.
			if (!Cryptography.IsCrypted(password))
			{
				try
				{
					password = Cryptography.CodeTwoWay(csb.Password ?? String.Empty);
				}
				catch (Exception exc)
				{
					throw new InvalidOperationException("Failed to encode password from connection string.", exc);
				}
			}

			// Without clone, the given builder is changed in place and returned.
			csb = clone ? csb.DeepCopy() : csb;
			csb.Password = password;

			return csb;
		}

		public static IConnectionStringBuilder WithDecryptedPassword(this IConnectionStringBuilder csb, bool clone = false)
		{
			var password = csb.Password;
			// Only a password recognized as encoded is decoded; a plain password is written back
			// unchanged.
			if (Cryptography.IsCrypted(password))
			{
				try{
					password = Cryptography.DecodeTwoWay(csb.Password);
				}
				catch (Exception exc)
				{
					throw new InvalidOperationException("Failed to decode password from connection string.", exc);
				}
			}

			csb = clone ? csb.DeepCopy() : csb;
			csb.Password = password;

			return csb;
		}

		public static ISqlConnectionStringBuilder WithoutInitialCatalog(this ISqlConnectionStringBuilder builder)
		{
			// With no catalog the same instance is returned; otherwise a copy is changed, so the
			// caller's builder keeps its catalog.
			if (String.IsNullOrEmpty(builder.InitialCatalog))
				return builder;

			builder = builder.DeepCopy();
			builder.InitialCatalog = null;

			return builder;
		}

		public static String GetWithoutInitialCatalog(this ISqlConnectionStringBuilder builder)
		{
			return builder.WithoutInitialCatalog().GetFull();
		}

		public static IPostgreConnectionStringBuilder WithoutDatabase(this IPostgreConnectionStringBuilder builder)
		{
			if (String.IsNullOrEmpty(builder.Database))
				return builder;

			builder = builder.DeepCopy();
			// The system database name replaces the target instead of clearing it.
			builder.Database = DatabaseConstants.GetSystemDatabaseName(ProviderType.PostgreSql);

			return builder;
		}

		public static String GetWithoutDatabase(this IPostgreConnectionStringBuilder builder)
		{
			return builder.WithoutDatabase().GetFull();
		}

		public static IDatabaseManager GetDatabaseManager(this IConnectionStringBuilder builder)
		{
			return CommonDatabase.GetDatabaseManager(builder);
		}

		public static Boolean TryServerConnection(this IConnectionStringBuilder builder, Boolean throwException = false)
		{
			ArgumentValidator.IsNotNull("builder", builder);

			switch (builder.ProviderType)
			{
				case ProviderType.SqlServer:
					// Oracle builders are probed unchanged.
					return (builder as ISqlConnectionStringBuilder).WithoutInitialCatalog().TryConnection(throwException);
				case ProviderType.Oracle:
					return builder.TryConnection(throwException);
				case ProviderType.PostgreSql:
					return (builder as IPostgreConnectionStringBuilder).WithoutDatabase().TryConnection(throwException);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
