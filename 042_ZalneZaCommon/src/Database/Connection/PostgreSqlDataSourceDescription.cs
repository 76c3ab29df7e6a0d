/*
 * Treats a PostgreSQL data source as a host name plus an optional port: Parse stores the whole
 * string as the host, and the builder sets the port separately.
 */
namespace ZalneZa.Common.Database.Connection
{
	public sealed class PostgreSqlDataSourceDescription : DataSourceDescriptionBase
	{
		public override string ToString()
		{
			return Host;
		}

		#region Properties

		public override string Host { get; set; }

		public override int? Port { get; set; }

		#endregion

		#region Parse/MakeEmpty

		protected override void Parse(string dataSource)
		{
			Host = dataSource;
		}

		protected override void MakeEmpty()
		{
			Host = null;
		}

		#endregion
	}
}
