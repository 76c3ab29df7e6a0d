/*
 * Reads name/value rows from the SYSTEM_INFO table, through either a connection string or a
 * connector, and exposes the owner and schema version found there. Names are upper-cased before
 * matching, and when no version row exists the version is 0.0.0.0.
 */
namespace ZalneZa.Common.Database.Common
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using Commands;
	using Connection;

	public sealed class DatabaseInfo
	{
		private const string TableName = "SYSTEM_INFO";
		private const string NameColumn = "NAME";
		private const string ValueColumn = "VALUE";
		private const string OwnerInfo = "OWNER";
		private const string SchemaVersionInfo = "SCHEMA VERSION";


		public DatabaseInfo(IDatabaseAccessFactory databaseAccess, string connectionString)
		{
			var command = databaseAccess.CreateSelectCommand(TableName);
			var values = command.Execute(connectionString, TableMapping);
			Init(values);
		}

		public DatabaseInfo(IDatabaseAccessFactory databaseAccess, DatabaseConnector connector)
		{
			var command = databaseAccess.CreateSelectCommand(TableName);
			var values = command.Execute(connector, TableMapping);
			Init(values);
		}

		public string Owner
		{
			get;
			private set;
		}

		public Version SchemaVersion
		{
			get;
			private set;
		}

		private void Init(IEnumerable<Tuple<string, string>> values)
		{
			foreach (var item in values)
			{
				if (item.Item1 == OwnerInfo)
				{
					Owner = item.Item2;
				}
				if (item.Item1 == SchemaVersionInfo)
				{
					// Version.Parse throws on text it cannot read; if the name repeats, the last
					// row wins.
					SchemaVersion = Version.Parse(item.Item2);
				}
			}
			if (SchemaVersion == null)
			{
				SchemaVersion = new Version(0, 0, 0, 0);
			}
		}

		private Tuple<string, string> TableMapping(IDataRecord rawData)
		{
			// Upper-casing lets rows named owner or Schema Version match the upper-case constants.
			var name = Convert.ToString(rawData[NameColumn]).ToUpperInvariant();
			var value = Convert.ToString(rawData[ValueColumn]);
			return new Tuple<string, string>(name, value);
		}
	}
}
