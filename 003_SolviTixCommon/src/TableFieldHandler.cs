using System.Collections.Generic;
using System.Data;

namespace SolviTix.Common
{
    /// <summary>
    /// Class for managing the fields of a table. 
    /// </summary>
    public class TableFieldHandler : System.IDisposable
    {
        private string _tableName;
        private string _fieldName;
        /// <summary>
        /// The handler owns this DbHandler. Dispose disposes it, so a DbHandler shared with other
        /// handlers becomes unusable for them as well.
        /// </summary>
        private DbHandler _db;

        /// <summary>
        /// Constructs a TableFieldHandler over a table and field that is going to be accessed.
        /// </summary>
        /// <param name="db">An database connection.</param>
        /// <param name="table">The name of the table whose fields are going to be accessed.</param>
        /// <param name="field">The name of the field that is going to be accessed.</param>
        public TableFieldHandler(DbHandler db, string table, string field)
        {
            _db = db;
            _tableName = table;
            _fieldName = field;
        }

        /// <summary>
        /// Deletes the field from the table.
        /// </summary>
        public void Delete()
        {
            // Each call gets a fresh operator from the DbHandler. No operator is kept between
            // calls.
            IDBOperations ops = _db.CreateOperator();
            ops.Delete(_tableName, _fieldName);
        }

        /// <summary>
        /// Deletes all field keys (both on and foreign)
        /// </summary>
        public void DropAllFieldKeys()
        {
            IDBOperations ops = _db.CreateOperator();
            ops.DropAllFieldKeys(_tableName, _fieldName);
        }

        /// <summary>
        /// Resizes the the current field and optionally renames it.
        /// </summary>
        /// <param name="newName">The new name.</param>
        /// <param name="dataType">The new data type.</param>
        /// <param name="keepValues">Tells whether the values stored in the field will be left intact (if possible).</param>
        /// <param name="silentChange">For Microsoft SQL Server, this parameter tells whether silent change
        /// is turned on or off. If silent change is on, values are truncated to fit the size of the field,
        /// if off it is an error to set the size too low. This parameter is ignored for Oracle.</param>
        /// <param name="allowNull">whether to allow null</param>
        public void Resize(string newName, string dataType, bool keepValues, bool silentChange, bool allowNull)
        {
            IDBOperations ops = _db.CreateOperator();
            // IDBOperations.Resize takes allowNull before silentChange, the reverse of this
            // method's parameter order.
            ops.Resize(_tableName, _fieldName, newName, dataType, keepValues, allowNull, silentChange);
            // Updated only after the resize returns, so a failed call leaves the handler on the
            // old name. Later calls act on the new name.
            _fieldName = newName;
        }

        /// <summary>
        /// Deletes all field indices.
        /// </summary>
        public void DropAllFieldIndices()
        {
            IDBOperations ops = _db.CreateOperator();
            ops.DropAllFieldIndices(_tableName, _fieldName);
        }

        /// <summary>
        /// Deletes all field relations (both 
        /// parent and child).
        /// </summary>
        public void DropAllFieldRelations()
        {
            try
            {
                IDBOperations ops = _db.CreateOperator();
                ops.DropAllFieldRelations(_tableName, _fieldName);
                ops = null;
            }
            catch (System.Exception ex)
            {
                // Wraps the failure with the table name only. The original exception is kept as
                // the inner exception.
                throw new System.Exception(string.Format(T.PMC("Drop all relations of table '{0}' failed."), _tableName), ex);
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
        public virtual void Dispose(bool disposing)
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
        ~TableFieldHandler()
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
                    string row = System.DBNull.Value == rec[column] ? string.Empty : (string)rec[column];
                    if (!rows.Contains(row))
                    {
                        rows.Add(row);
                    }
                }
            }
            finally
            {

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
