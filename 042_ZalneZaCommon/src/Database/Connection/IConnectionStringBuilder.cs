/*
 * Provider-neutral contract for reading, editing and rendering database connection strings;
 * provider interfaces extend it with their own keywords.
 */
using System;

namespace ZalneZa.Common.Database.Connection
{
	public interface IConnectionStringBuilder
	{
		ProviderType ProviderType { get; }
		DataSourceType DataSourceType { get; }
		void Initialize(String connectionString = null);

		String UserId { get; set; }
		Int32 ConnectionLifetime { get; set; }
		Int32 ConnectTimeout { get; set; }
		DataSourceDescriptionBase DataSource { get; }
		Boolean Enlist { get; set; }
		Int32 MaxPoolSize { get; set; }
		Int32 MinPoolSize { get; set; }
		String Password { get; set; }
		Boolean Pooling { get; set; }

		IConnectionStringBuilder DeepCopy();

		/// <summary>
		/// GetFull and GetWithoutPassword render the string with and without the password.
		/// </summary>
		String GetFull();
		String GetWithoutPassword();
		void RemoveProperty(params String[] propertyNames);
	}
}
