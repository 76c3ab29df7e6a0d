namespace ZalneZa.Common.Database.PostgreSql
{
	/// <summary>
	/// Define constants for PostgreSQL
	/// </summary>
	public static class PostgreSqlConstants
	{
		/// <summary>
		/// System PostgreSQL user name
		/// </summary>
		public const string SystemUserName = "postgres";

		/// <summary>
		/// System PostgreSQL database name
		/// </summary>
		public const string SystemDatabaseName = "postgres";

		/// <summary>
		/// Maximal number of charactes in PostgresSQL database object names 
		/// </summary>
		public const int MaxDatabaseObjectNameLength = 30;
	}
}
