/*
 * Implements the PostgreSQL side of the shared database manager: catalog queries limited to the
 * public schema, Npgsql connectors and pool clearing, script splitting, and role and database
 * administration. CreateRole and CreateDatabase first probe pg_catalog for an existing object,
 * then follow the definition's CreationMode. CreateNew fails on an existing object, Create drops
 * it, clears the connection pools and recreates it, and Use fails on a missing one; any other case
 * keeps an existing object or creates a missing one. GetDatabases and FilterByTables work through
 * fresh managers from the factory, the first on the postgres database and the second on each
 * candidate database, and both copy this manager's DisableConnectionRecovery setting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.PostgreSql;
using ZalneZa.Common.Database.Script;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;
using Npgsql;

namespace ZalneZa.Database.PostgreSql
{
    internal class Manager : DatabaseManagerBase, IPostgreSqlManager
    {
        /// <summary>
        /// Removed from GetDatabases results after filtering; Except compares with ordinal,
        /// case-sensitive string equality, so only these exact lower-case names are dropped.
        /// </summary>
        private static readonly List<string> IgnoredDatabases = new List<string> { "template0", "template1" };

        public Manager(NpgsqlConnection connection, NpgsqlTransaction transaction = null)
            : base(connection, transaction)
        {
        }

        public Manager(string connectionString)
            : base(connectionString)
        {
        }

        public override ProviderType ProviderType
        {
            get { return ProviderType.PostgreSql; }
        }

        protected override void DoClearAllPools()
        {
            // Npgsql clears every pool in the process, not just the pool for this manager's
            // connection string.
            NpgsqlConnection.ClearAllPools();
        }

        protected override string GetVersionString()
        {
            // Stays empty when no row yields a readable value; otherwise it holds whatever the
            // last TryGet call wrote through its out parameter.
            string shortVersion = string.Empty;
            using (var table = RetrieveTable("select * from version()"))
            {
                var dbParserVersion = new DatabaseVersionParser();
                string longVersion;

                foreach (DataRow row in table.Rows)
                {
                    // Rows whose single value cannot be read are skipped, and the first row the
                    // parser accepts ends the loop.
                    if (!TryReadSingleValue(row, out longVersion))
                    {
                        continue;
                    }

                    if (dbParserVersion.TryGet(longVersion, out shortVersion))
                    {
                        break;
                    }
                }
            }

            return shortVersion;
        }

        protected override string GetTablesQueryFormat
        {
            get { return "select tablename from pg_catalog.pg_tables where schemaname = 'public'"; }
        }

        /// <summary>
        /// The base class fills {0} with the list of names; because tablename is upper-cased before
        /// the IN test, only upper-case entries in that list can match.
        /// </summary>
        protected override string HasTablesQueryFormat
        {
            get
            {
                return "select tablename from pg_catalog.pg_tables where schemaname = 'public' and upper(tablename) in ({0})";
            }
        }

        protected override string CheckDatabaseIsEmptyQueryFormat
        {
            get { return "select Count(*) from pg_catalog.pg_tables where schemaname = 'public'"; }
        }

        protected override IDatabaseAccessFactory DatabaseAccessFactory
        {
            get { return PostgreServerAccessFactory.Instance; }
        }

        protected override DatabaseConnector CreateConnector(DbConnection connection, DbTransaction transaction, bool handleExceptions)
        {
            return new PostgreServerConnector(connection, transaction, handleExceptions);
        }

        protected override DatabaseConnector CreateConnector(string connectionString, bool handleExceptions)
        {
            return new PostgreServerConnector(connectionString, handleExceptions);
        }

        protected override IEnumerable<string> PrepareStatements(string sql)
        {
            // Splitting a script into individual statements is delegated to
            // PostgreSqlScriptHelper, so the base class executes the pieces one by one.
            return PostgreSqlScriptHelper.PrepareScript(sql);
        }

        public override bool TryConnection(bool throwException)
        {
            // With throwException set, the base implementation runs and its errors propagate;
            // otherwise a separate throwaway connection is opened on ConnectionString, ignoring
            // any connection or transaction this manager was built with.
            if (throwException)
            {
                return base.TryConnection(throwException);
            }

            try
            {
                using (var connection = new NpgsqlConnection(this.ConnectionString))
                {
                    connection.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                // Any failure, whether a bad connection string, unreachable server or rejected
                // login, is reported as false.
                return false;
            }
        }

        public bool DoesRoleExists(string roleName)
        {
            bool ret;

            try
            {
                // The name is lower-cased on both sides, so the match ignores case, and single
                // quotes are doubled to keep it inside the SQL literal: "O'Neil" becomes
                // 'o''neil'. A null roleName throws inside the try and is reported as false.
                var query = string.Format("select count(*) from pg_catalog.pg_roles where lower(rolname)='{0}'", roleName.ToLower().Replace("'", "''"));
                var result = ExecuteScalar(query);
                // For example, a count of 1 gives true and a count of 0 gives false; see
                // IsGreaterThan for null results.
                ret = IsGreaterThan(result, 0);
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        public bool DoesDatabaseExist(string database)
        {
            var ret = false;

            try
            {
                // Uses the same case-insensitive, quote-doubling match as DoesRoleExists; a failed
                // query leaves ret false.
                var query = string.Format("select count(*) from pg_catalog.pg_database where lower(datname)='{0}'", database.ToLower().Replace("'", "''"));
                var result = ExecuteScalar(query);
                ret = IsGreaterThan(result, 0);
            }
            catch (Exception)
            { }

            return ret;
        }

        public void CreateRole(PostgreSqlLoginRoleDefinition definition)
        {
            ArgumentValidator.IsNotNull("definition", definition);
            ArgumentValidator.IsNotNullOrWhiteSpace("RoleName", definition.RoleName);

            var doCreate = true;
            if (this.DoesRoleExists(definition.RoleName))
            {
                if (definition.CreationMode == DatabaseCreationMode.CreateNew)
                {
                    throw new InvalidOperationException(string.Format("Role {0} already exists.", definition.RoleName));
                }

                if (definition.CreationMode == DatabaseCreationMode.Create)
                {
                    this.DropRole(definition.RoleName);
                    // Pools are cleared between the drop and the recreate so that no connection
                    // opened before the drop is reused afterwards.
                    this.ClearAllPools();
                }
                else
                {
                    // With an existing role, any mode other than CreateNew or Create keeps it
                    // unchanged, and its password is not updated.
                    doCreate = false;
                }
            }
            else
            {
                if (definition.CreationMode == DatabaseCreationMode.Use)
                {
                    throw new InvalidOperationException(string.Format("Role {0} does not exist.", definition.RoleName));
                }

                doCreate = true;
            }

            if (!doCreate)
            {
                return;
            }

            // Runs only when the role was absent or has just been dropped.
            this.ExecuteNonQuery(PostgreSqlScriptHelper.GetCreateRoleQuery(definition.RoleName, definition.Password));
        }

        public void CreateDatabase(PostgreSqlDatabaseDefinition definition)
        {
            ArgumentValidator.IsNotNull("definition", definition);
            ArgumentValidator.IsNotNullOrWhiteSpace("Database", definition.Database);

            var doCreate = true;

            if (this.DoesDatabaseExist(definition.Database))
            {
                if (definition.CreationMode == DatabaseCreationMode.CreateNew)
                {
                    throw new InvalidOperationException(string.Format("Database {0} already exists.", definition.Database));
                }

                if (definition.CreationMode == DatabaseCreationMode.Create)
                {
                    // DropDatabase first terminates other sessions on the database; no owner role
                    // is passed, so roles are left in place.
                    this.DropDatabase(definition.Database);
                    this.ClearAllPools();
                }
                else
                {
                    doCreate = false;
                }
            }
            else
            {
                if (definition.CreationMode == DatabaseCreationMode.Use)
                {
                    throw new InvalidOperationException(string.Format("Database {0} does not exist.", definition.Database));
                }

                doCreate = true;
            }

            if (!doCreate)
            {
                return;
            }

            // Encoding and connection limit are passed unchanged to the helper that builds the
            // CREATE statement.
            this.ExecuteNonQuery(PostgreSqlScriptHelper.GetCreateDatabaseQuery(definition.Database, definition.Encoding, definition.ConnectionLimit));
        }

        public void SetDatabaseOwner(string database, string owner)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("database", database);
            ArgumentValidator.IsNotNullOrWhiteSpace("owner", owner);

            this.ExecuteNonQuery(PostgreSqlScriptHelper.GetSetDatabaseOwner(database, owner));
        }

        public string GetDatabaseOwner(string database)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("database", database);

            // A null scalar yields null, but a DBNull result makes the string cast throw
            // InvalidCastException.
            return (string)this.ExecuteScalar(PostgreSqlScriptHelper.GetDatabaseOwnerQuery(database));
        }

        public void DropRole(string roleName)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("roleName", roleName);

            this.ExecuteNonQuery(PostgreSqlScriptHelper.GetDropRoleQuery(roleName));
        }

        public void DropDatabase(string database, string ownerRole = null)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("database", database);

            // Other sessions are terminated first, because PostgreSQL refuses to drop a database
            // that still has connections.
            this.ExecuteNonQuery(PostgreSqlScriptHelper.GetTerminateConnectionsQuery(database));
            this.ExecuteNonQuery(PostgreSqlScriptHelper.GetDropDatabaseQuery(database));

            // The owner role is dropped only after its database is gone, since PostgreSQL cannot
            // drop a role that still owns a database.
            if (!string.IsNullOrWhiteSpace(ownerRole))
            {
                DropRole(ownerRole);
            }
        }

        public IEnumerable<string> GetDatabases(Func<string, DatabaseConnector, bool> filter = null)
        {
            var data = new List<string>();

            var csbuilder = ConnectionStrings.GetPostgreConnectionStringBuilder(this.ConnectionString);
            // pg_database is listed from the postgres maintenance database, whatever database this
            // manager's own connection string targets.
            csbuilder.Database = "postgres";

            // The cast holds because the factory's GetDatabaseManager always returns a new
            // Manager.
            var manager = (Manager)DatabaseAccessFactory.GetDatabaseManager(csbuilder.GetFull());
            manager.DisableConnectionRecovery = this.DisableConnectionRecovery;
            using (var table = manager.ExecuteQuery("select datname from pg_catalog.pg_database"))
            {
                // This single connector is handed to the filter for every name; it is not used by
                // the listing query itself.
                using (var connector = manager.CreateConnector())
                {
                    var databaseNames = table.Rows.Cast<DataRow>().Select(row => { return row["datname"].ToString(); });

                    foreach (var name in databaseNames)
                    {
                        try
                        {
                            // A filter that throws only excludes that name, and the loop continues
                            // with the next one.
                            if (filter == null || filter(name, connector))
                            {
                                data.Add(name);
                            }
                        }
                        catch (Exception)
                        { }
                    }
                }
            }

            // Except also removes duplicates, and sorting uses lower-invariant keys so "Beta"
            // comes before "alpha2" only if its lowered form sorts first.
            return data.Except(IgnoredDatabases).OrderBy(v => v.ToLowerInvariant());
        }

        public IEnumerable<string> GetDatabasesByTableNames(params string[] tableNames)
        {
            // A null or empty list applies no filter and returns every database except the two
            // templates.
            if (tableNames == null || tableNames.Length == 0)
            {
                return GetDatabases(null);
            }

            return GetDatabases((name, connector) =>
            {
                // template0 is skipped without a connection attempt; template1 is still probed
                // here, but Except removes it from the result afterwards.
                return name != "template0" && FilterByTables(name, tableNames);
            });
        }

        private bool IsGreaterThan(object result, int expected)
        {
            // Null and DBNull count as not greater; other values go through Convert.ToInt32, so a
            // non-numeric result throws.
            if (result != null && result != DBNull.Value)
            {
                var count = Convert.ToInt32(result);
                return count > expected;
            }

            return false;
        }

        private bool FilterByTables(string name, ICollection<string> tables)
        {
            // Names are lower-cased, quote-doubled and quoted into a comma-separated list, so
            // ["Users", "Orders"] becomes 'users','orders' in the IN clause.
            var innerQuery = tables.Select(t => t.ToLower().Replace("'", "''")).ToDecoratedList("'", "'", ",");
            var query = string.Format("select count(*) from pg_catalog.pg_tables where schemaname = 'public' and lower(tablename) in ({0})", innerQuery);

            try
            {
                var csbuilder = ConnectionStrings.GetPostgreConnectionStringBuilder(this.ConnectionString);
                csbuilder.Database = name;

                IDatabaseManager manager = DatabaseAccessFactory.GetDatabaseManager(csbuilder.GetFull());
                manager.DisableConnectionRecovery = this.DisableConnectionRecovery;

                int count = Convert.ToInt32(manager.ExecuteScalar(query));
                // Each name must match exactly one public table: ["a", "A"] lowers to 'a','a',
                // which matches one row, and 1 is not 2, so the result is false.
                return count == tables.Count();
            }
            catch
            {
                // A database that cannot be opened or queried is treated as not containing the
                // tables.
                return false;
            }
        }
    }
}
