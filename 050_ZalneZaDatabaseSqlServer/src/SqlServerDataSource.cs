/*
 * Describes one SQL Server instance, given either as separate values or as a row whose columns 0,
 * 1 and 3 hold server name, instance name and version text. It computes the address used in
 * connection strings and whether the server is the local machine.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Database.SqlServer
{
    class SqlServerDataSource : ISqlServerDataSource
    {
        public SqlServerDataSource(string localMachine, string serverName, string instanceName, bool isClustered, Version version)
        {
            this.ServerName = serverName;
            this.InstanceName = instanceName;
            this.Version = version;
            CheckIfLocal(localMachine);
        }

        public SqlServerDataSource(string localMachine, DataRow row)
        {
            LoadFromDataRow(row);
            CheckIfLocal(localMachine);
        }

        public string ServerName { get; private set; }

        public string InstanceName { get; private set; }

        public Version Version { get; private set; }

        public bool IsLocal { get; private set; }

        public string FullAddress
        {
            get
            {
                // A null or empty instance gives the server name alone; otherwise "DB1" and
                // "SQLEXPRESS" give "DB1\SQLEXPRESS".
                if (string.IsNullOrEmpty(InstanceName))
                    return ServerName;
                return string.Concat(ServerName, @"\", InstanceName);
            }
        }

        public ISqlConnectionStringBuilder GetConnectionStringBuilder()
        {
            var builder = ConnectionStrings.GetSqlConnectionStringBuilder();
            builder.DataSource.Update(this.FullAddress);
            return builder;
        }

        private void CheckIfLocal(string localMachine)
        {
            // The comparison ignores case, so "db1" matches "DB1"; only a full name match counts
            // as local.
            IsLocal = string.Compare(localMachine, ServerName, true) == 0;
        }

        private void LoadFromDataRow(DataRow row)
        {
            // Sets the objects properties from the data row returned by the SQL query
            ServerName = row[0].ToString();
            InstanceName = row[1].ToString();
            Version version;
            // Unparsable version text leaves Version null, since TryParse outputs null on failure.
            Version.TryParse(row[3].ToString(), out version);
            Version = version;
        }

        public override string ToString()
        {
            return FullAddress;
        }
    }
}
