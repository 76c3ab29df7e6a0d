using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

namespace SolviTix.Common
{
    /// <summary>
    /// Class for managing the tables within a database.
    /// </summary>
    public class TableHandler : System.IDisposable
    {
        private string _tableName;
        /// <summary>
        /// The handler owns this DbHandler. Dispose disposes it, so a DbHandler shared with other
        /// handlers becomes unusable for them as well.
        /// </summary>
        private DbHandler _db;
        
        /// <summary>
        /// Constructs a TableHandler over a table that is going to be accessed.
        /// </summary>
        /// <param name="db">The database handler.</param>
        /// <param name="table">The table that is going to be accessed.</param>
        public TableHandler(DbHandler db, string table)
        {
            _db = db;
            _tableName = table;
        }
        
        /// <summary>
        /// Creates a brand new table in a database.
        /// </summary>
        /// <param name="db">The database where to create the table.</param>
        /// <param name="tableName">The name of the table to be created.</param>
        /// <param name="columns">Columns to be created.</param>
        public static void CreateTable(DbHandler db, string tableName, TableColumnInfo[] columns)
        {
            // The argument checks run inside the try. An ArgumentException therefore reaches the
            // caller only as the inner exception of the general "Creation of table failed"
            // exception. A null tableName or columns fails on .Length with a
            // NullReferenceException, which is wrapped the same way.
            try
            {
                if (db == null)
                {
                    throw new System.ArgumentException(T.PMC("dbhandler may not be null"), "db");
                }
                else if (tableName.Length == 0)
                {
                    throw new System.ArgumentException(T.PMC("tablename may not be empty"), "tableName");
                }
                else if (columns.Length == 0)
                {
                    throw new System.ArgumentException(T.PMC("columns may not be empty"), "columns");
                }
                else
                {
                    // The string helper comes from the same DbHandler, so the statement is built
                    // for the connected database.
                    CreateTableSqlStatementBuilder builder = new CreateTableSqlStatementBuilder(db.GetSqlStringHelper());
                    builder.SetTable(tableName).AddColumns(columns);

                    System.Data.IDbCommand cmd = db.Connection.CreateCommand();
                    cmd.CommandText = builder.ToString();
                    cmd.ExecuteNonQuery();
                    cmd = null;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(string.Format(T.PMC("Creation of table '{0}' failed."), tableName), ex);
            }
        }
        
        /// <summary>
        /// Create a primary key on a table.
        /// </summary>
        /// <param name="columns">Columns for the primary key.</param>
        public void CreatePrimaryKey(string[] columns)
        {
            try
            {
                // Constraint names are random, so a key cannot be found later by a known name.
                // DropAllKeys queries the table's keys instead.
                System.Guid id = System.Guid.NewGuid();
                string primaryKey = id.ToString();
                // Guid.ToString() gives the 36-character 8-4-4-4-12 form. Cutting to 30 keeps the
                // first four groups and 6 of the last 12 hex digits, e.g. "...-0123456789ab"
                // becomes "...-012345". Math.Min only guards against a shorter string.
                primaryKey = primaryKey.Substring(0, System.Math.Min(primaryKey.Length, 30));

                CreateConstraintSqlStatementBuilder builder = new CreateConstraintSqlStatementBuilder(_db.GetSqlStringHelper());
                builder.SetTable(_tableName).SetId(primaryKey).AddColumns(columns)
                    .AddConstraintOption(CreateConstraintSqlStatementBuilder.ConstraintOption.OnPrimary)
                    .SetConstraintType(CreateConstraintSqlStatementBuilder.ConstraintType.PrimaryKey);

                string sql = builder.ToString();

                System.Data.IDbCommand cmd = _db.Connection.CreateCommand();
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                cmd = null;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(string.Format(T.PMC("Create primary key for columns '{0}' of table '{1}' failed."), string.Join(", ", columns), _tableName), ex);
            }
        }

        /// <summary>
        /// Create an unique constraint on a table.
        /// </summary>
        /// <param name="columns">Columns for the unique constraint.</param>
        public void CreateUniqueConstraint(string[] columns)
        {
            try
            {
                System.Guid id = System.Guid.NewGuid();
                string uniqueKey = id.ToString();
                // Same 30-character cut of a random GUID as for the primary key.
                uniqueKey = uniqueKey.Substring(0, System.Math.Min(uniqueKey.Length, 30));

                CreateConstraintSqlStatementBuilder builder = new CreateConstraintSqlStatementBuilder(_db.GetSqlStringHelper());
                builder.SetTable(_tableName)
                    .SetId(uniqueKey)
                    .AddColumns(columns)
                    .AddConstraintOption(CreateConstraintSqlStatementBuilder.ConstraintOption.OnPrimary)
                    .SetConstraintType(CreateConstraintSqlStatementBuilder.ConstraintType.Unique);

                string sql = builder.ToString();

                System.Data.IDbCommand cmd = _db.Connection.CreateCommand();
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                cmd = null;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(string.Format(T.PMC("Create unique constraint for columns '{0}' of table '{1}' failed."), string.Join(", ", columns), _tableName), ex);
            }
        }
        
        /// <summary>
        /// Creates an index for the current table
        /// </summary>
        /// <param name="columns"></param>
        public void CreateIndex(string[] columns)
        {
            try
            {
                // DatabaseInfo builds the whole statement for the connected database.
                string sql = _db.DatabaseInfo.GetCreateIndexStatement(_tableName, columns);

                System.Data.IDbCommand cmd = _db.Connection.CreateCommand();
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                cmd = null;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(string.Format(T.PMC("Create index for columns '{0}' of table '{1}' failed."), string.Join(", ", columns), _tableName), ex);
            }
        }

        /// <summary>
        /// Create a relation from the current table to another table. This method works only when the connections are made on
        /// the fields that make up the unique or primary key of the parent table.
        /// </summary>
        /// <param name="relatedTable">The name of the other table that forms the relation.</param>
        /// <param name="fields">The fields on the current table that are related to the other table.</param>
        /// <param name="relatedFields">The fields on the other table that the current table is related to.</param>
        /// <param name="useTrigger">Tells whether the relation is to be physically implemented with a trigger. This parameter is ignored in Oracle where all
        /// relations are always implemented with physical constraints.</param>
        /// <param name="cascadeUpdate">Wether to include cascade options or not in the relation. This feature is not supported by all DBMSs.</param>
        public void CreateRelation(string relatedTable, string[] fields, string[] relatedFields, bool useTrigger, bool cascadeUpdate, bool cascadeDelete)
        {
            try
            {
                IDBOperations ops = _db.CreateOperator();
                ops.CreateRelation(_tableName, relatedTable, fields, relatedFields, useTrigger, cascadeUpdate, cascadeDelete);
                ops = null;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(string.Format(T.PMC("Create relation between table '{0}' and table '{1}' failed."), _tableName, relatedTable), ex);
            }
        }


        /// <summary>
        /// Deletes the current table from the database.
        /// </summary>
        public void Delete()
        {
            try
            {
                // Relations, foreign relations and indices are removed before DROP TABLE, so that
                // constraints tying this table to others do not block the drop. Nothing is undone:
                // if a later step fails, what was already removed stays removed. Such a failure
                // arrives wrapped twice, once by the step and once here.
                DropAllRelations();
                DropAllForeignRelations();
                DropAllIndices();

                System.Text.StringBuilder builder = new StringBuilder();
                SqlStringHelper helper = _db.GetSqlStringHelper();

                builder.Append(helper.DROP_TABLE);
                // The helper escapes the table name. The surrounding spaces keep it apart from the
                // keyword.
                builder.Append(" ").Append(helper.EscapeTableName(_tableName)).Append(" ");

                System.Data.IDbCommand cmd = _db.Connection.CreateCommand();
                cmd.CommandText = builder.ToString();
                cmd.ExecuteNonQuery();
                cmd = null;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(string.Format(T.PMC("Dropping of table '{0}' failed."), _tableName), ex);
            }
        }

        /// <summary>
        /// Deletes all indices on the table.
        /// </summary>
        public void DropAllIndices()
        {
            try
            {
                IDBOperations ops = _db.CreateOperator();
                ops.DropIndices(_tableName);
                ops = null;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(string.Format(T.PMC("Drop all indices of table '{0}' failed."), _tableName), ex);
            }
        }

        /// <summary>
        /// Deletes the primary key, unique constraints as well as foreign keys(in the current table)
        /// </summary>
        public void DropAllKeys()
        {

            try
            {
                IDbCommand cmd;
                string sql;

                // All key names are read and the reader is closed inside GetRows before any drop
                // runs. No reader is open on the connection while the DROP statements execute.
                sql = _db.DatabaseInfo.GetSelectAllKeysStatement(_tableName);

                List<string> keys = GetRows(sql, "CONSTRAINT_NAME");

                cmd = _db.Connection.CreateCommand();

                // One command is reused with new text for each key. The loop stops at the first
                // failing drop, and keys dropped before it stay dropped.
                foreach (string key in keys)
                {
                    sql = _db.DatabaseInfo.GetDropConstraintStatement(_tableName, key);
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }

                cmd = null;

            }
            catch (System.Exception ex)
            {
                throw new System.Exception(string.Format(T.PMC("Drop all keys of table '{0}' failed."), _tableName), ex);
            }

        }

        /// <summary>
        /// Deletes all relations on the table.
        /// </summary>
        public void DropAllRelations()
        {
            try
            {
                IDBOperations ops = _db.CreateOperator();
                ops.DropRelations(_tableName);
                ops = null;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(string.Format(T.PMC("Drop all relations of table '{0}' failed."), _tableName), ex);
            }
        }

        /// <summary>
        /// Deletes all the foreign keys on the table
        /// </summary>
        public void DropAllForeignRelations()
        {
            try
            {
                IDBOperations ops = _db.CreateOperator();
                ops.DropForeignRelations(_tableName);
                ops = null;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(string.Format(T.PMC("Drop all foreign relations of table '{0}' failed."), _tableName), ex);
            }
        }
        

        #region Destructor and IDisposible implementation

        /// <summary>
        /// <see cref="System.IDisposable.Dispose"/>
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// <see cref="System.IDisposable.Dispose"/>
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Runs only on an explicit Dispose. From the finalizer the DbHandler may already have
            // been finalized, so it is left alone.
            if (disposing)
            {
                if (_db != null)
                {
                    _db.Dispose();
                    _db = null;
                }
            }
            // No unmanaged resources to be released here

        }


        /// <summary>
        /// <see cref="System.IDisposable.Dispose"/>
        /// </summary>
        ~TableHandler()
        {
            Dispose(false);
        }

        #endregion

        #region Helpers

        private System.Data.IDataReader GetReader(string sql)
        {

            IDbCommand cmd;

            cmd = _db.CreateCommand();
            cmd.CommandText = sql;

            // The reader is returned open, and the caller must close it, as GetRows does.
            return cmd.ExecuteReader();

        }

        private List<string> GetRows(string sql, string column)
        {

            System.Data.IDataReader r = GetReader(sql);

            List<string> rows = new List<string>();

            try
            {
                while (r.Read())
                {
                    IDataRecord rec = r;
                    // A NULL becomes an empty string. Duplicates are kept once in first-seen
                    // order, so each constraint name is dropped only once. A non-string value in
                    // the column throws InvalidCastException.
                    string row = System.DBNull.Value == rec[column] ? string.Empty : (string)rec[column];
                    if (!rows.Contains(row))
                    {
                        rows.Add(row);
                    }
                }
            }
            finally
            {

                // Closed in finally so the reader is released even when reading throws. In that
                // case no list is returned.
                if (!r.IsClosed)
                {
                    r.Close();
                }

            }

            return rows;
        }

        #endregion

    }

}
