namespace SolviTix.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using Oracle.DataAccess.Client;

    /// <summary>
    /// Implements an <see cref="IDBOperations"/> for Oracle
    /// </summary>
    internal class OracleOperator : IDBOperations
    {
        /// <summary>
        /// Represents a Foreign Key defintion.
        /// </summary>
        private struct ForeignKeyDefinition
        {
            /// <summary>
            /// Holds one foreign key: the referencing table and the referenced (master) table.
            /// </summary>
            public string TableName;
            public string MasterTableName;

            public ForeignKeyDefinition(string tableName, string masterTableName)
            {
                this.TableName = tableName;
                this.MasterTableName = masterTableName;
            }
        }

        /// <summary>
        /// Suffix for a delete trigger
        /// </summary>
        private const string DELETE_TRIGGER_SUFFIX = "Del";

        /// <summary>
        /// Suffix for an update trigger
        /// </summary>
        private const string UPDATE_TRIGGER_SUFFIX = "Upd";

        /// <summary>
        /// Suffix for a foreign value trigger
        /// </summary>
        private const string VALIDFK_TRIGGER_SUFFIX = "Val";

        /// <summary>
        /// Holds a reference to the <see cref="OracleConnection"/>
        /// </summary>
        private OracleConnection _conn;

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleOperator"/> class.
        /// </summary>
        public OracleOperator(OracleConnection conn)
        {
            // Every statement runs on this connection as given. No transaction is opened here, and
            // Oracle commits each DDL statement implicitly.
            this._conn = conn;
        }

        /// <summary>
        /// delete a field for a speficic table
        /// </summary>
        /// <param name="table">the table name</param>
        /// <param name="fieldName">the field name</param>
        public void Delete(string table, string fieldName)
        {
            string sql;

            // Before dropping a columns the indices must be dropped
            try
            {
                // Keys are dropped before indexes because Oracle refuses to drop an index that
                // enforces a primary or unique key. Both steps run even when the column is already
                // gone.
                this.DropAllFieldKeys(table, fieldName);
                this.DropAllFieldIndices(table, fieldName);

                // A missing column is not an error: after the key and index cleanup nothing else
                // happens.
                if (this.ColumnExists(table, fieldName))
                {
                    // drop the column
                    sql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "ALTER TABLE \"{0}\" DROP COLUMN \"{1}\"", table, fieldName);
                    this.ExecuteSqlOnMyConnection(sql);
                }
            }
            catch (Exception e)
            {
                // Every failure is wrapped with the field and table name. Steps that already ran
                // stay done, because Oracle commits each DDL statement implicitly.
                throw new System.Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, m.PMC("Could not drop field {0} in table {1}."), fieldName, table), e);
            }
        }

        /// <summary>
        /// Delete the keys of a field
        /// </summary>
        /// <param name="table">the table</param>
        /// <param name="fieldName">the field name</param>
        public void DropAllFieldKeys(string table, string fieldName)
        {
            // Only primary (P) and unique (U) constraints that include the column are found.
            // Foreign keys and check constraints are left alone. Table and column are compared
            // exactly as passed, so they must be in the case stored in the data dictionary.
            string sqlConstraints =
                    @"SELECT UCC.* 
                      FROM USER_CONS_COLUMNS UCC, 
                           USER_CONSTRAINTS UCA 
                      WHERE UCC.TABLE_NAME = '" + this.EscapeSqlValue(table) + @"' 
                        AND UCC.COLUMN_NAME = '" + this.EscapeSqlValue(fieldName) + @"' 
                        AND UCC.CONSTRAINT_NAME = UCA.CONSTRAINT_NAME 
                        AND UCC.TABLE_NAME = UCA.TABLE_NAME 
                        AND UCA.CONSTRAINT_TYPE IN ('P', 'U')";
            DataSet tablesInfo = this.GetData(sqlConstraints);

            for (int i = 0; i < tablesInfo.Tables[0].Rows.Count; i++)
            {
                // A key spanning several columns is dropped as a whole, even if only one of its
                // columns is being removed.
                string sqlDropConstraint = "ALTER TABLE \"" + table + "\" DROP CONSTRAINT \"" + tablesInfo.Tables[0].Rows[i]["constraint_name"] + "\"";
                this.ExecuteSqlOnMyConnection(sqlDropConstraint);
            }
        }

        /// <summary>
        /// Resize a field for a speficic table
        /// </summary>
        /// <param name="tableName">Table which holds the field to resize</param>
        /// <param name="fieldName">Field which will be resized</param>
        /// <param name="newName">New name for the field which has been resized</param>
        /// <param name="dataType">New data type for the field which as been resized</param>
        /// <param name="keepValues">True if the values of the field should be kept</param>
        /// <param name="allowNulls">True if the field which has been resized allows null valued. Otherwise false</param>
        /// <param name="silentChange">True if the merge operation should just ignore the feature for the customer.False if the merge operation should produce an error message in the log file</param>
        public void Resize(string tableName, string fieldName, string newName, string dataType, bool keepValues, bool allowNulls, bool silentChange)
        {
            try
            {
                // The new type goes into a temporary column first, so the data survives while the
                // original column is dropped and added again. The steps run in this order: copy
                // out, recreate, copy back, set nullability, drop the temporary column.
                this.ReCreateTmpField(tableName, dataType);
                // The values must fit the new type here, or the UPDATE fails. With keepValues
                // false the temporary column is only set to null.
                this.MoveDataToColumn(tableName, fieldName, "temp_resize_field", keepValues);
                // This also drops primary and unique keys on the old column; they are not
                // re-created here.
                this.UpdateColumn(tableName, fieldName, newName, dataType);
                this.MoveDataToColumn(tableName, "temp_resize_field", newName, keepValues);
                // Nullability is set only after the data is back, because NOT NULL cannot be
                // applied while the freshly added column holds nulls.
                this.SetNullable(tableName, newName, dataType, allowNulls);
                this.ExecuteSqlOnMyConnection(string.Format(System.Globalization.CultureInfo.InvariantCulture, "ALTER TABLE \"{0}\" DROP COLUMN \"{1}\"", tableName, "temp_resize_field"));
            }
            catch (Exception e)
            {
                // With silentChange every error is dropped. The table may then still hold
                // temp_resize_field or the column under its new name, since earlier DDL steps are
                // already committed.
                if (!silentChange)
                {
                    throw new System.Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, m.PMC("Could not resize field {0} in table {1}."), fieldName, tableName), e);
                }
            }
        }

        /// <summary>
        /// Delete the indices of a field
        /// </summary>
        /// <param name="table">the table</param>
        /// <param name="fieldName">the field name</param>
        public void DropAllFieldIndices(string table, string fieldName)
        {
            string sql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT index_name FROM user_ind_columns WHERE table_name = '{0}' AND column_name = '{1}'", this.EscapeSqlValue(table), this.EscapeSqlValue(fieldName));
            IDataReader dr = this.GetReader(sql);

            // get all constraints of the table in question
            List<string> indexArray = new List<string>();
            try
            {
                // All names are read and the reader is closed before any DROP runs, so no DDL
                // executes while the reader is open.
                while (dr.Read())
                {
                    var d = dr;
                    // A null index name becomes an empty string.
                    string indName = (DBNull.Value == d["index_name"]) ? string.Empty : (string)d["index_name"];
                    indexArray.Add(indName);
                }
            }
            catch (Exception ex)
            {
                throw new System.Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, m.PMC("Could not load constraints from table {0}."), table), ex);
            }
            finally
            {
                if (dr.IsClosed == false)
                {
                    dr.Close();
                }
            }

            // drop all constraint previously found
            try
            {
                foreach (string row in indexArray)
                {
                    string sqlDrop = "DROP INDEX \"" + row + "\"";
                    this.ExecuteSqlOnMyConnection(sqlDrop);
                }
            }
            catch (Exception ex)
            {
                throw new System.Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, m.PMC("Could not drop constraints from table {0}."), table), ex);
            }
        }

        /// <summary>
        /// Delete all keys in a table
        /// </summary>
        /// <param name="table">the table</param>
        public void DropRelations(string table)
        {
            OracleSqlStringHelper helper = new OracleSqlStringHelper();
            SelectSqlStatementBuilder builder = new SelectSqlStatementBuilder(helper);
            builder.AddTableColumn("UC", "CONSTRAINT_NAME")
                   .AddTableColumn("UC", "TABLE_NAME", "TABLE_NAME")
                   .AddTableColumn("UCT", "TABLE_NAME", "R_TABLE_NAME")
                   .AddFromClause("USER_CONSTRAINTS", "UC")
                   .AddFromClause("USER_CONSTRAINTS", "UCT")
                   .AddWhereClauseColumnValue("UC", "TABLE_NAME", SelectSqlStatementBuilder.Operators.IsEqual, table, SelectSqlStatementBuilder.Operators.AND)
                   .AddWhereClauseColumnValue("UC", "CONSTRAINT_TYPE", SelectSqlStatementBuilder.Operators.IsEqual, "R", SelectSqlStatementBuilder.Operators.AND)
                   .AddWhereClause("UC", "R_CONSTRAINT_NAME", SelectSqlStatementBuilder.Operators.IsEqual, "UCT", "CONSTRAINT_NAME", SelectSqlStatementBuilder.Operators.AND);
            // The struct carries the result column names to read, not values: TABLE_NAME is the
            // referencing table and R_TABLE_NAME the referenced one.
            ForeignKeyDefinition foreignKeyColumns = new ForeignKeyDefinition("TABLE_NAME", "R_TABLE_NAME");
            Dictionary<string, ForeignKeyDefinition> foreignKeys = this.GetForeignKeys(builder.ToString(), "CONSTRAINT_NAME", foreignKeyColumns);

            // The set makes sure the dependent triggers for each master table are dropped only
            // once, even when several constraints point to the same master table.
            HashSet<string> relationMasterTables = new HashSet<string>();
            foreach (KeyValuePair<string, ForeignKeyDefinition> foreignKeyData in foreignKeys)
            {
                try
                {
                    this.ExecuteSqlOnMyConnection(helper.GetDropConstraintStatement(table, foreignKeyData.Key));
                }
                catch (Exception e)
                {
                    throw new System.Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, m.PMC("could not drop all relations, part constraints from table {0}"), table), e);
                }
                // A master table is recorded only after its constraint is dropped, so a failure
                // stops the method before any trigger is touched.
                relationMasterTables.Add(foreignKeyData.Value.MasterTableName);
            }

            foreach (string masterTable in relationMasterTables)
            {
                this.DropAllDependentTriggers(table, masterTable);
            }
        }

        /// <summary>
        /// Delete all relations of a field
        /// </summary>
        /// <param name="table">the table name</param>
        /// <param name="field">the field name</param>
        public void DropAllFieldRelations(string table, string field)
        {
            DataSet dsKeyNames = this.GetColumnsRel(table, field);

            foreach (DataRow dr in dsKeyNames.Tables[0].Rows)
            {
                // Constraint names come from the data dictionary and are quoted as stored.
                string sqlDoop = "ALTER TABLE \"" + table + "\" DROP CONSTRAINT" + "\"" + dr["CONSTRAINT_NAME"] + "\"";
                this.ExecuteSqlOnMyConnection(sqlDoop);

                // find if any triggers relies on this key and eventually delete them; it's ok if this operation fails
                string sqlSelectTriggers =
                         "SELECT UTC.TRIGGER_NAME " +
                         "  FROM USER_TRIGGER_COLS UTC " +
                         " WHERE UTC.TABLE_NAME = " + this.GetSQLString(table) +
                         "   AND UTC.COLUMN_NAME = " + this.GetSQLString(field) +
                         "AND UTC.COLUMN_NAME = " + this.GetSQLString(field);
                DataSet dsTrigNames = new DataSet();
                OracleDataAdapter da2 = new OracleDataAdapter(sqlSelectTriggers, this._conn);
                da2.Fill(dsTrigNames);

                foreach (DataRow dr2 in dsTrigNames.Tables[0].Rows)
                {
                    string triggerName = dr2["TRIGGER_NAME"].ToString();

                    try
                    {
                        // Triggers on the child column are dropped only if their body mentions the
                        // parent table and column. Failures here are ignored.
                        if (this.CheckTriggerDelRelev(dr["TARGET_TABLE"].ToString(), dr["TARGET_COLUMN"].ToString(), triggerName))
                        {
                            this.ExecuteSqlOnMyConnection("DROP TRIGGER \"" + triggerName + "\"");
                        }
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                }

                // Second pass from the parent side: triggers on the referenced column are dropped
                // if their body mentions the child table and field.
                DataSet dsTrigNames2 = new DataSet();
                string sqlSelectTriggers2 =
                         "SELECT UTC.TRIGGER_NAME " +
                         "  FROM USER_TRIGGER_COLS UTC " +
                         " WHERE UTC.TABLE_NAME = '" + this.EscapeSqlValue(dr["TARGET_TABLE"].ToString()) +
                         "'   AND UTC.COLUMN_NAME = '" + this.EscapeSqlValue(dr["TARGET_COLUMN"].ToString()) +
                         "'";
                OracleDataAdapter da3 = new OracleDataAdapter(sqlSelectTriggers2, this._conn);
                da3.Fill(dsTrigNames2);

                foreach (DataRow dr2 in dsTrigNames2.Tables[0].Rows)
                {
                    // Unlike the first pass, a failing DROP here stops the method.
                    if (this.CheckTriggerDelRelev(table, field, dr2["TRIGGER_NAME"].ToString()))
                    {
                        this.ExecuteSqlOnMyConnection("DROP TRIGGER \"" + dr2["TRIGGER_NAME"] + "\"");
                    }
                }
            }
        }

        /// <summary>
        /// Delete all foreign relation from a table: this includes: relation with foreign table, triggers, indices
        /// </summary>
        /// <param name="table">the table</param>
        public void DropForeignRelations(string table)
        {
            // Here the given table is the referenced (master) side. The query returns the foreign
            // keys of other tables that point to it.
            OracleSqlStringHelper helper = new OracleSqlStringHelper();
            SelectSqlStatementBuilder builder = new SelectSqlStatementBuilder(helper);
            builder.AddTableColumn("UC", "CONSTRAINT_NAME")
                   .AddTableColumn("UC", "TABLE_NAME", "TABLE_NAME")
                   .AddTableColumn("UCT", "TABLE_NAME", "R_TABLE_NAME")
                   .AddFromClause("USER_CONSTRAINTS", "UC")
                   .AddFromClause("USER_CONSTRAINTS", "UCT")
                   .AddWhereClauseColumnValue("UCT", "TABLE_NAME", SelectSqlStatementBuilder.Operators.IsEqual, table, SelectSqlStatementBuilder.Operators.AND)
                   .AddWhereClauseColumnValue("UC", "CONSTRAINT_TYPE", SelectSqlStatementBuilder.Operators.IsEqual, "R", SelectSqlStatementBuilder.Operators.AND)
                   .AddWhereClause("UC", "R_CONSTRAINT_NAME", SelectSqlStatementBuilder.Operators.IsEqual, "UCT", "CONSTRAINT_NAME", SelectSqlStatementBuilder.Operators.AND);

            ForeignKeyDefinition foreignKeyColumns = new ForeignKeyDefinition("TABLE_NAME", "R_TABLE_NAME");
            Dictionary<string, ForeignKeyDefinition> foreignKeys = this.GetForeignKeys(builder.ToString(), "CONSTRAINT_NAME", foreignKeyColumns);
  
            HashSet<string> relationMasterTables = new HashSet<string>();
            foreach (KeyValuePair<string, ForeignKeyDefinition> foreignKeyData in foreignKeys)
            {
                try
                {
                    this.ExecuteSqlOnMyConnection(helper.GetDropConstraintStatement(foreignKeyData.Value.TableName, foreignKeyData.Key));
                }
                catch (Exception e)
                {
                    throw new System.Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, m.PMC("could not drop all relations, part constraints from table {0}"), table), e);
                }
                // This set collects the referencing tables. The triggers that depend on both them
                // and the given table are dropped below.
                relationMasterTables.Add(foreignKeyData.Value.TableName);
            }

            foreach (string masterTable in relationMasterTables)
            {
                this.DropAllDependentTriggers(table, masterTable);
            }
        }

        /// <summary>
        /// Creates a new Relation 
        /// </summary>        
        /// <param name="table">Host table of the relation</param>
        /// <param name="relatedTable">Table to add the relation to</param>
        /// <param name="fields">Fields in Host table</param>
        /// <param name="relatedFields">Related fields</param>
        /// <param name="hasTrigger">true if a foreign value trigger should be created</param>
        /// <param name="cascadeUpdate">true if a update trigger should be created</param>
        /// <param name="cascadeDelete">true if a delete trigger should be created</param>
        public void CreateRelation(string table, string relatedTable, string[] fields, string[] relatedFields, bool hasTrigger, bool cascadeUpdate, bool cascadeDelete)
        {
            // fields and related field must not be empty and have the same length

            if (fields.Length == 0)
            {
                throw new ArgumentException(m.PMC("To define a relation you must define related fields."), "fields");
            }

            if (relatedFields.Length == 0)
            {
                throw new ArgumentException(m.PMC("To define a relation you must define related fields."), "relatedFields");
            }

            // Fields and related fields are paired by index, so fields[i] references
            // relatedFields[i].
            if (fields.Length != relatedFields.Length)
            {
                throw new ArgumentException(m.PMC("The number of fields must match."), "fields");
            }

            CreateConstraintSqlStatementBuilder builder = new CreateConstraintSqlStatementBuilder(new OracleSqlStringHelper());
            Guid newGuid = Guid.NewGuid();
            // Guid.ToString() gives 36 characters in the 8-4-4-4-12 form. Taking the first 30
            // keeps the name within Oracle's 30-character identifier limit and drops only the last
            // six hex digits, e.g. "3f2504e0-4f89-11d3-9a0c-0305e8" from
            // "3f2504e0-4f89-11d3-9a0c-0305e82c3301".
            string constraintName = newGuid.ToString().Substring(0, 30);
        
            // set the table name and the id
            builder.SetTable(table).SetId(constraintName).SetConstraintType(CreateConstraintSqlStatementBuilder.ConstraintType.ForeignKey).AddColumns(fields).SetRefTable(relatedTable).AddRefColumns(relatedFields).AddConstraintOption(CreateConstraintSqlStatementBuilder.ConstraintOption.Disable);
            // The constraint is added with the Disable option. A disabled Oracle foreign key is
            // not enforced, so checking values, cascading updates and cascading deletes are
            // offered as separate triggers below. The constraint still appears in USER_CONSTRAINTS
            // with type R, which is where DropRelations, DropForeignRelations and
            // DropAllFieldRelations look for it.
            this.ExecuteSqlOnMyConnection(builder.ToString());

            // The trigger names are independent of one another, so any mix of the three flags
            // works. Each trigger is created only after the constraint succeeded.
            if (hasTrigger)
            {
                this.CreateFKTrigger(table, relatedTable, fields, relatedFields);
            }

            if (cascadeDelete)
            {
                this.CreateDeleteTrigger(table, relatedTable, fields, relatedFields);
            }

            if (cascadeUpdate)
            {
                this.CreateUpdateTrigger(table, relatedTable, fields, relatedFields);
            }
        }

        /// <summary>
        /// Delete all indices of the table
        /// </summary>
        /// <param name="table">the table</param>
        public void DropIndices(string table)
        {
            OracleSqlStringHelper helper = new OracleSqlStringHelper();
            string sql = 
                @"SELECT 
                            ""USER_INDEXES"".""INDEX_NAME"", 
                            CASE  
                                WHEN ""UNIQUENESS"" = 'UNIQUE' THEN 1 
                                ELSE 0 
                            END  AS ""IS_CONSTRAINT"" 
                           FROM ""USER_INDEXES"" 
                           WHERE ""USER_INDEXES"".""TABLE_NAME""=N'{0}'";
            sql = string.Format(System.Globalization.CultureInfo.InvariantCulture, sql, this.EscapeSqlValue(table));

            // UNIQUE indexes get IS_CONSTRAINT 1 and are kept, because they may back a primary or
            // unique key that Oracle would not let go. Only non-unique indexes are dropped.
            Dictionary<string, object> allIndices = this.GetRows(sql, "INDEX_NAME", "IS_CONSTRAINT");
            foreach (KeyValuePair<string, object> indexData in allIndices)
            {
                int isConstraint = int.Parse(indexData.Value.ToString());
                if (isConstraint == 0)
                {
                    sql = helper.GetDropIndexStatement(indexData.Key);
                    try
                    {
                        this.ExecuteSqlOnMyConnection(sql);
                    }
                    catch (Exception e)
                    {
                        throw new System.Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, m.PMC("could not drop all indices from table {0}"), table), e);
                    }
                }
            }
        }

        /// <summary>
        /// Creates string value for SQL Query
        /// </summary>
        /// <param name="field">string value</param>
        /// <returns>string with ticks and parenteces</returns>
        private string GetSQLString(string field)
        {
            // The N prefix makes a national character literal. Single quotes are doubled, e.g.
            // O'Neil becomes N'O''Neil'.
            return "N'" + field.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Escapes a value for use inside a SQL string literal
        /// </summary>
        /// <param name="value">the value</param>
        /// <returns>the value with doubled ticks</returns>
        private string EscapeSqlValue(string value)
        {
            // Doubles single quotes for use inside '...'. A null value is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Gets the columns that are related to this field
        /// </summary>
        /// <param name="table">table name</param>
        /// <param name="field">field name</param>
        /// <returns>DataSet with the related columns</returns>
        private DataSet GetColumnsRel(string table, string field)
        {
            // Pairs the foreign key column with the referenced column at the same POSITION, so in
            // a composite key each source column gets its own target column. Only the row for the
            // given field is returned, one per constraint.
            string sqlSelectKeys =
                   "SELECT UC.CONSTRAINT_NAME, UC.TABLE_NAME AS SOURCE_TABLE,UCC.COLUMN_NAME AS SOURCE_COLUMN, " +
                   "       UCT.TABLE_NAME AS TARGET_TABLE, UCCT.COLUMN_NAME AS TARGET_COLUMN " +
                   "  FROM USER_CONSTRAINTS UC, USER_CONS_COLUMNS UCC, USER_CONSTRAINTS UCT, USER_CONS_COLUMNS UCCT " +
                   " WHERE UC.TABLE_NAME = '" + this.EscapeSqlValue(table) + "'" +
                   "   AND UCC.COLUMN_NAME = '" + this.EscapeSqlValue(field) + "'" +
                   "   AND UC.CONSTRAINT_TYPE = 'R' " +
                   "   AND UC.CONSTRAINT_NAME = UCC.CONSTRAINT_NAME " +
                   "   AND UC.TABLE_NAME = UCC.TABLE_NAME " +
                   "   AND UC.R_CONSTRAINT_NAME = UCT.CONSTRAINT_NAME " +
                   "   AND UCT.CONSTRAINT_NAME = UCCT.CONSTRAINT_NAME " +
                   "   AND UCT.TABLE_NAME = UCCT.TABLE_NAME " +
                   "   AND UCC.POSITION = UCCT.POSITION";

            // execute query to get ALL the keys
            DataSet dsKeyNames = new DataSet();
            OracleDataAdapter da = new OracleDataAdapter(sqlSelectKeys, this._conn);
            da.Fill(dsKeyNames);
            return dsKeyNames;
        }

        /// <summary>
        /// drops all triggers related to a column
        /// </summary>
        /// <param name="table">table</param>
        /// <param name="column">column</param>
        private void DropTrigger(string table, string column)
        {
            OracleSqlStringHelper helper = new OracleSqlStringHelper();
            SelectSqlStatementBuilder builder = new SelectSqlStatementBuilder(helper);
            builder.AddTableColumn("USER_TRIGGER_COLS", "TRIGGER_NAME")
                   .AddFromClause("USER_TRIGGER_COLS")
                   .AddWhereClauseColumnValue("TABLE_NAME", SelectSqlStatementBuilder.Operators.IsEqual, table, SelectSqlStatementBuilder.Operators.AND)
                   .AddWhereClauseColumnValue("COLUMN_NAME", SelectSqlStatementBuilder.Operators.IsEqual, column, SelectSqlStatementBuilder.Operators.AND);
            // Each trigger whose column list includes the column is dropped. The first failure
            // stops the loop.
            Dictionary<string, object> allTriggers = this.GetRows(builder.ToString(), "TRIGGER_NAME", "TRIGGER_NAME");
            
            foreach (string triggerName in allTriggers.Keys)
            {
                try
                {
                    this.ExecuteSqlOnMyConnection(string.Format(System.Globalization.CultureInfo.InvariantCulture, "DROP TRIGGER \"{0}\"", triggerName));
                }
                catch (Exception e)
                {
                    throw new System.Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, m.PMC("could not drop all trigger from table {0}"), table), e);
                }
            }
        }

        /// <summary>
        /// Drops all triggers related to the dependency of table2 on table1
        /// </summary>
        /// <param name="table1">table1</param>
        /// <param name="table2">table2</param>
        private void DropAllDependentTriggers(string table1, string table2)
        {
            OracleSqlStringHelper helper = new OracleSqlStringHelper();
            SelectSqlStatementBuilder builder = new SelectSqlStatementBuilder(helper);
            // USER_DEPENDENCIES has one row per object a trigger references. Joining it to itself
            // on NAME keeps only triggers that reference both tables, which is true of the
            // triggers CreateRelation builds from table and relatedTable. When both names are
            // equal, every trigger depending on that table matches.
            builder.AddTableColumn("UD1", "NAME", "NAME")
                   .AddFromClause("USER_DEPENDENCIES", "UD1")
                   .AddFromClause("USER_DEPENDENCIES", "UD2")
                   .AddWhereClause("UD1", "NAME", SelectSqlStatementBuilder.Operators.IsEqual, "UD2", "NAME", SelectSqlStatementBuilder.Operators.AND)
                   .AddWhereClauseColumnValue("UD1", "REFERENCED_NAME", SelectSqlStatementBuilder.Operators.IsEqual, table1, SelectSqlStatementBuilder.Operators.AND)
                   .AddWhereClauseColumnValue("UD2", "REFERENCED_NAME", SelectSqlStatementBuilder.Operators.IsEqual, table2, SelectSqlStatementBuilder.Operators.AND)
                   .AddWhereClauseColumnValue("UD1", "TYPE", SelectSqlStatementBuilder.Operators.IsEqual, "TRIGGER", SelectSqlStatementBuilder.Operators.AND);
            Dictionary<string, object> allDependentTriggers = this.GetRows(builder.ToString(), "NAME", "NAME");
            
            foreach (string triggerName in allDependentTriggers.Keys)
            {
                try
                {
                    this.ExecuteSqlOnMyConnection(string.Format(System.Globalization.CultureInfo.InvariantCulture, "DROP TRIGGER \"{0}\"", triggerName));
                }
                catch (Exception e)
                {
                    throw new System.Exception(string.Format(System.Globalization.CultureInfo.InvariantCulture, m.PMC("could not drop all trigger from table {0}"), table1), e);
                }
            }
        }


        /// <summary>
        /// Execute a sql on my connection
        /// </summary>
        /// <param name="sql">sql to execute</param>
        private void ExecuteSqlOnMyConnection(string sql)
        {
            using (OracleCommand cmd = new OracleCommand())
            {
                cmd.Connection = this._conn;
                // The templates embed \r\n, which is Environment.NewLine on Windows, so every
                // statement reaches Oracle as a single line. A -- line comment inside any
                // statement would therefore swallow the rest of it; the templates here contain
                // none.
                sql = sql.Replace(Environment.NewLine, " ");
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates the delete trigger
        /// </summary>
        /// <param name="table">Host table of the relation</param>
        /// <param name="relTable">Table to add the relation to</param>
        /// <param name="fields">Fields in Host table</param>
        /// <param name="relFields">Related fields</param>
        private void CreateDeleteTrigger(string table, string relTable, string[] fields, string[] relFields)
        {
            CreateTriggerInfo triggerInfo = new CreateTriggerInfo();
            triggerInfo.SetTable(relTable)
                       .SetTriggerEvent(CreateTriggerInfo.Event.Delete)
                       .SetTriggerExecutionTime(CreateTriggerInfo.TriggerExecutionTime.After);

            string template = this.ReplacePlaceholdersWithValues(this.GetRelationDeleteTriggerActionTemplate(fields.Length), table, relTable, fields, relFields);
            // The trigger sits on the parent table (relTable), but its name is built from the
            // child table, so all triggers of one child share the same prefix.
            this.CreateNextFreeTrigger(table, DELETE_TRIGGER_SUFFIX, triggerInfo, template, 0);
        }

        /// <summary>
        /// Creates the update trigger
        /// </summary>
        /// <param name="table">Host table of the relation</param>
        /// <param name="relTable">Table to add the relation to</param>
        /// <param name="fields">Fields in Host table</param>
        /// <param name="relFields">Related fields</param>
        private void CreateUpdateTrigger(string table, string relTable, string[] fields, string[] relFields)
        {
            CreateTriggerInfo triggerInfo = new CreateTriggerInfo();
            // The update trigger sits on the parent table and fires only when the referenced
            // fields change.
            triggerInfo.SetTable(relTable)
                       .SetFields(relFields)
                       .SetTriggerEvent(CreateTriggerInfo.Event.Update)
                       .SetTriggerExecutionTime(CreateTriggerInfo.TriggerExecutionTime.After);

            string template = this.ReplacePlaceholdersWithValues(this.GetRelationUpdateTriggerActionTemplate(fields.Length), table, relTable, fields, relFields);
            this.CreateNextFreeTrigger(table, UPDATE_TRIGGER_SUFFIX, triggerInfo, template, 0);
        }

        /// <summary>
        /// Create the foreign value trigger
        /// </summary>
        /// <param name="table">the table</param>
        /// <param name="relTable">the related table</param>
        /// <param name="fields">the fields</param>
        /// <param name="relFields">the related fields</param>
        private void CreateFKTrigger(string table, string relTable, string[] fields, string[] relFields)
        {
            CreateTriggerInfo triggerInfo = new CreateTriggerInfo();
            // The Val trigger sits on the child table and fires on insert, and on updates of the
            // key fields only.
            triggerInfo.SetTable(table)
                       .SetFields(fields)
                       .SetTriggerEvent(CreateTriggerInfo.Event.InsertOrUpdate)
                       .SetTriggerExecutionTime(CreateTriggerInfo.TriggerExecutionTime.After);

            string template = this.ReplacePlaceholdersWithValues(this.GetRelationFKTriggerActionTemplate(fields.Length), table, relTable, fields, relFields);
            this.CreateNextFreeTrigger(table, VALIDFK_TRIGGER_SUFFIX, triggerInfo, template, 0);
        }

        /// <summary>
        /// Creates the next free trigger using incremental counter.
        /// </summary>
        /// <param name="table">the name of the table</param>
        /// <param name="suffix">the suffix to use</param>
        /// <param name="triggerInfo">the info about the trigger</param>
        /// <param name="triggerBody">the body code block of the trigger</param>
        /// <param name="counter">the current value for the counter incremented again and again until we find a free space</param>
        private void CreateNextFreeTrigger(string table, string suffix, CreateTriggerInfo triggerInfo, string triggerBody, int counter)
        {
            // The name is the table prefix, the suffix and a counter of at least three digits. For
            // table ORDERS, suffix Del and counter 0 this gives ORDERSDel000. A 40-character table
            // name is cut to 27 - 3 = 24 characters, so the name stays at 30 characters while the
            // counter is below 1000.
            string triggerName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}{2:000}", table.Substring(0, Math.Min(table.Length, 27 - suffix.Length)), suffix, counter);
            triggerInfo.SetName(triggerName);

            // Each attempt builds the full CREATE TRIGGER statement again with the current name.
            try
            {
                string triggerStatement = this.CreateTriggerStatement(triggerInfo, triggerBody);
                this.ExecuteSqlOnMyConnection(triggerStatement);
            }
            catch (Exception)
            {
                // try next one
                if (counter >= 999)
                {
                    throw;
                }

                counter++;
                // Any failure of the CREATE, not only a name already in use, leads to another
                // attempt with the next counter value under the same prefix, until the counter
                // reaches 999.
                this.CreateNextFreeTrigger(table, suffix, triggerInfo, triggerBody, counter);
            }
        }

        /// <summary>
        /// Creates a <see cref="CreateTriggerSQLStatement" /> <see cref="string"/>
        /// </summary>
        /// <param name="triggerInfo">the trigger info</param>
        /// <param name="actionStatement">the trigger body</param>
        /// <returns>the sql statement to create a trgger</returns>
        private string CreateTriggerStatement(CreateTriggerInfo triggerInfo, string actionStatement)
        {
            OracleSqlStringHelper helper = new OracleSqlStringHelper();
            string[] fieldsCopy = triggerInfo.Fields;
            helper.EscapeColumns(ref fieldsCopy);

            StringBuilder result = new StringBuilder();
            result.Append(helper.CREATE_TRIGGER);
            result.Append(helper.EscapeColumnName(triggerInfo.TriggerName));
            result.Append(this.GetTriggerTime(triggerInfo.ExecutionTime));
            result.Append(this.GetTriggerEvent(triggerInfo.TriggerEvent));
            // The OF column list is written only for triggers that were given fields. The delete
            // trigger has none.
            if (triggerInfo.Fields.Length > 0)
            {
                result.Append(helper.OF);
                result.Append(string.Join(", ", fieldsCopy));
            }
            result.Append(helper.ON);
            result.Append(helper.EscapeTableName(triggerInfo.TableName));

            result.Append(actionStatement);
            return result.ToString();
        }

        /// <summary>
        /// gets the sql string for a specified trigger event
        /// </summary>
        /// <param name="triggerEvent">the trigger event</param>
        /// <returns>the sql statement part for the trigger event</returns>
        private string GetTriggerEvent(CreateTriggerInfo.Event triggerEvent)
        {
            OracleSqlStringHelper helper = new OracleSqlStringHelper();
            switch (triggerEvent)
            {
                case CreateTriggerInfo.Event.Delete:
                    return helper.TRIGGER_ON_DELETE;
                case CreateTriggerInfo.Event.Insert:
                    return helper.TRIGGER_ON_INSERT;
                case CreateTriggerInfo.Event.InsertOrUpdate:
                    return helper.TRIGGER_ON_INSERTORUPDATE;
                case CreateTriggerInfo.Event.Update:
                    return helper.TRIGGER_ON_UPDATE;
                default:
                    throw new ArgumentException("invalid function");
            }
        }

        /// <summary>
        /// gets the sql string for a specified trigger time
        /// </summary>
        /// <param name="triggerTime">the trigger time (is it before or after the table event)</param>
        /// <returns>the sql part for the trigger event</returns>
        private string GetTriggerTime(CreateTriggerInfo.TriggerExecutionTime triggerTime)
        {
            OracleSqlStringHelper helper = new OracleSqlStringHelper();
            switch (triggerTime)
            {
                case CreateTriggerInfo.TriggerExecutionTime.After:
                    return helper.TRIGGER_AFTER;
                case CreateTriggerInfo.TriggerExecutionTime.Before:
                    return helper.TRIGGER_BEFORE;
                default:
                    throw new ArgumentException("invalid function");
            }
        }

        /// <summary>
        /// Creates a sql template for a foreign key constraint trigger.
        /// </summary>
        /// <param name="countFields">the max number of fields</param>
        /// <returns>a sql template</returns>
        private string GetRelationFKTriggerActionTemplate(int countFields)
        {
            // Builds the body of the Val trigger on the child table, which looks for a parent row
            // with the same key values. For two fields the condition reads ( new.<FIELD_0> IS NOT
            // NULL  and  new.<FIELD_1> IS NOT NULL ), so a row with any null key part is never
            // checked. Inside WHEN the row is written as new without a colon, as Oracle requires
            // there; the PL/SQL body below must use :new instead.
            StringBuilder result = new StringBuilder();

            // options && trigger condition
            result.Append(" REFERENCING OLD AS old NEW as new\r\n" +
                           "                               for each row when (");

            // concat all "<FIELD_n> IS NOT NULL" with "and"
            result = this.AppendFieldTemplate(result, countFields, " new.<FIELD_{0}> IS NOT NULL ", " and ");
            result.Append(")");

            // trigger code block
            result.Append(" declare pk_not_found EXCEPTION;\r\n" +
                           "                               mutating_table EXCEPTION;\r\n" +
                           "                               PRAGMA EXCEPTION_INIT (mutating_table,-4091);\r\n" +
                           "                               parent_row <RELATEDTABLENAME>%ROWTYPE;\r\n" +
                           "                               cursor c1 (");

            // cursor with arity
            result = this.AppendFieldTemplate(result, countFields, " fkVal{0} VARCHAR2", ", ");
            // The cursor takes one VARCHAR2 parameter per key field (fkVal0, fkVal1, ...). Child
            // values are passed as strings, and Oracle converts them implicitly when it compares
            // them with the parent columns.
            result.Append(")");

            // select statement
            result.Append("  is SELECT * FROM <RELATEDTABLENAME> WHERE ");

            // foreach field / relatedField pair add to where clause
            result = this.AppendFieldTemplate(result, countFields, " <RELATEDFIELD_{0}> = fkVal{0} ", " and ");
            // FOR UPDATE OF locks the matching parent row. Another session then cannot change or
            // delete it until this transaction ends.
            result.Append(" for update of <RELATEDFIELDS>;\r\n" +
                           "                               begin\r\n" +
                           "                                 open c1(");

            // cursor with index
            result = this.AppendFieldTemplate(result, countFields, " :new.<FIELD_{0}> ", ", ");
            // -4091 is Oracle's mutating-table error. A row trigger raises it when it reads a
            // table that the running statement is changing. This happens when parent and child are
            // the same table, or when the cascade update trigger on the parent updates child rows
            // and this trigger then selects from that parent. In those cases the check is skipped
            // instead of failing the statement. A missing parent row raises the user error -20000
            // with 'Invalid FK value'.
            result.Append("   );\r\n" +
                           "                                 fetch c1 into parent_row;\r\n" +
                           "                                 if c1%NOTFOUND then raise pk_not_found; end if;\r\n" +
                           "                                 close c1;\r\n" +
                           "                                 exception\r\n" +
                           "                                   when pk_not_found then close c1; raise_application_error(-20000,'Invalid FK value');\r\n" +
                           "                                   when mutating_table then NULL;\r\n" +
                           "                                   when others then close c1; raise;\r\n" +
                           "                               end;");
            return result.ToString();
        }

        /// <summary>
        /// Creates a sql template for update trigger (i.e. if record change, so should related records).
        /// </summary>
        /// <param name="countFields">countFields the max number of fields</param>
        /// <returns>a sql template</returns>
        private string GetRelationUpdateTriggerActionTemplate(int countFields)
        {
            // For one field this becomes: Update CHILD SET CHILD.PID = :new.ID WHERE CHILD.PID =
            // :old.ID, with names as escaped by the helper. Every child row that held the old
            // parent key gets the new one.
            StringBuilder result = new StringBuilder();

            // options && trigger condition
            result.Append(" REFERENCING OLD AS old NEW AS new\r\n" +
                                "                                FOR EACH ROW \r\n" +
                                "                                begin \r\n" +
                                "                                Update <TABLENAME> SET ");

            // foreach field set table.field = new.fieldRel, separated by ", "
            result = this.AppendFieldTemplate(result, countFields, " <TABLENAME>.<FIELD_{0}> = :new.<RELATEDFIELD_{0}> ", ", ");

            // specify the condition for the update
            result.Append("WHERE ");

            // foreach field / relatedField pair add to where clause
            result = this.AppendFieldTemplate(result, countFields, " <TABLENAME>.<FIELD_{0}> = :old.<RELATEDFIELD_{0}> ", " and ");
            result.Append(";\r\n" +
                              "                              end;");
            return result.ToString();
        }

        /// <summary>
        /// Creates a sql template for delete trigger referential integrity.
        /// </summary>
        /// <param name="countFields">the max number of fields</param>
        /// <returns>a sql template</returns>
        private string GetRelationDeleteTriggerActionTemplate(int countFields)
        {
            // For one field this becomes: DELETE FROM CHILD WHERE CHILD.PID = :old.ID, run after
            // each parent row is deleted. No REFERENCING clause is needed because :old is the
            // default name.
            StringBuilder result = new StringBuilder();

            // specify the condition for the delete
            result.Append(" for each row\r\n" +
                                "                                begin DELETE FROM <TABLENAME> WHERE ");

            // foreach field / relatedField pair add to where clause
            result = this.AppendFieldTemplate(result, countFields, " <TABLENAME>.<FIELD_{0}> = :old.<RELATEDFIELD_{0}> ", " and ");
            result.Append(";\r\n" +
                              "                              end;");
            return result.ToString();
        }

        /// <summary>
        /// Replaces the placeholders in a sql template with the passed values.
        /// </summary>
        /// <param name="template">the template to process</param>
        /// <param name="tableName">the host table</param>
        /// <param name="relTableName">the related table</param>
        /// <param name="fields">the fields</param>
        /// <param name="relFields">the related fields</param>
        /// <returns>the given sql template with the placeholders filled with the defined values.</returns>
        private string ReplacePlaceholdersWithValues(string template, string tableName, string relTableName, string[] fields, string[] relFields)
        {
            // Table and column names are escaped by the helper before they are inserted. The
            // placeholders left in the template are then replaced with these escaped names.
            OracleSqlStringHelper helper = new OracleSqlStringHelper();
            tableName = helper.EscapeTableName(tableName);
            relTableName = helper.EscapeTableName(relTableName);
            helper.EscapeColumns(ref fields);
            helper.EscapeColumns(ref relFields);

            template = template.Replace("<TABLENAME>", tableName);
            template = template.Replace("<RELATEDTABLENAME>", relTableName);
            template = template.Replace("<FIELDS>", string.Join(", ", fields));
            template = template.Replace("<RELATEDFIELDS>", string.Join(", ", relFields));

            // "<FIELD_1>" cannot match inside "<FIELD_10>" because the closing ">" is part of the
            // pattern. "<FIELD_0>" cannot match inside "<RELATEDFIELD_0>" because of the leading
            // "<". This makes the replacement order irrelevant.
            for (int i = 0; i < fields.Length; i++)
            {
                template = template.Replace(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<FIELD_{0}>", i.ToString()), fields[i]);
            }

            for (int i = 0; i < relFields.Length; i++)
            {
                template = template.Replace(string.Format(System.Globalization.CultureInfo.InvariantCulture, "<RELATEDFIELD_{0}>", i.ToString()), relFields[i]);
            }

            return template;
        }

        /// <summary>
        /// Appends a template for each field to the builder.
        /// </summary>
        /// <param name="builder">the builder to append to</param>
        /// <param name="countFields">the number of fields to append</param>
        /// <param name="template">the template to use and append for each field</param>
        /// <param name="separator">the separator to use</param>
        /// <returns>the given builder</returns>
        private StringBuilder AppendFieldTemplate(StringBuilder builder, int countFields, string template, string separator)
        {
            for (int i = 0; i < countFields; i++)
            {
                if (i > 0)
                {
                    builder.Append(separator);
                }

                // The template goes through string.Format, so any literal brace in it must be
                // doubled. For 3 fields, " fkVal{0} VARCHAR2" with ", " gives " fkVal0 VARCHAR2,
                // fkVal1 VARCHAR2,  fkVal2 VARCHAR2". With zero fields nothing is appended, which
                // CreateRelation rules out.
                builder.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, template, i.ToString()));
            }

            return builder;
        }

        /// <summary>
        /// Returns a sql statement as <see cref="IDataReader"/>
        /// </summary>
        /// <param name="sql">the sql statement</param>
        /// <returns>the reader</returns>
        private IDataReader GetReader(string sql)
        {
            OracleCommand cmd = new OracleCommand() { Connection = this._conn, CommandText = sql };
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Returns a sql statement as dictionary of all columns
        /// </summary>
        /// <param name="sql">the sql statement</param>
        /// <param name="keyColumn">the column to use as key</param>
        /// <param name="valueColumn">the column to use as value</param>
        /// <returns>all rows</returns>
        private Dictionary<string, object> GetRows(string sql, string keyColumn, string valueColumn)
        {
            IDataReader dr = this.GetReader(sql);

            Dictionary<string, object> allRows = new Dictionary<string, object>();
            
            try
            {
                while (dr.Read())
                {
                    var d = dr;
                    string row = (DBNull.Value == d[keyColumn]) ? string.Empty : (string)d[keyColumn];
                    object value = (DBNull.Value == d[valueColumn]) ? null : d[valueColumn];

                    // Only the first row for each key is kept. Null keys become an empty string,
                    // so several null keys collapse into one entry.
                    if (!allRows.ContainsKey(row))
                    {
                        allRows.Add(row, value);
                    }
                }            
            }
            finally
            {
                if (dr.IsClosed == false)
                {
                    dr.Close();
                }
            }

            return allRows;
        }

        /// <summary>
        /// Returns all key pairs of foreign keys
        /// </summary>
        /// <param name="sql">the sql statement</param>
        /// <param name="keyColumn">the column to use as key</param>
        /// <param name="foreignKeyColumns">the columns wich are the foreign key definition</param>
        /// <returns>all key pairs of foreign keys</returns>
        private Dictionary<string, ForeignKeyDefinition> GetForeignKeys(string sql, string keyColumn, ForeignKeyDefinition foreignKeyColumns)
         {
            IDataReader dr = this.GetReader(sql);

            Dictionary<string, ForeignKeyDefinition> allRows = new Dictionary<string, ForeignKeyDefinition>();
            
            try
            {
                while (dr.Read())
                {
                    var d = dr;
                    ForeignKeyDefinition value = default(ForeignKeyDefinition);
                    string keyVal = (DBNull.Value == d[keyColumn]) ? string.Empty : (string)d[keyColumn];
                    value.TableName = (DBNull.Value == d[foreignKeyColumns.TableName]) ? string.Empty : (string)d[foreignKeyColumns.TableName];
                    value.MasterTableName = (DBNull.Value == d[foreignKeyColumns.MasterTableName]) ? string.Empty : (string)d[foreignKeyColumns.MasterTableName];

                    // One entry per constraint name; later rows with the same name are ignored.
                    if (!allRows.ContainsKey(keyVal))
                    {
                        allRows.Add(keyVal, value);
                    }
                }
            }
            finally
            {
                if (dr.IsClosed == false)
                {
                    dr.Close();
                }
            }

            return allRows;
        }

        /// <summary>
        /// Returns a sql statement as list of all columns
        /// </summary>
        /// <param name="sql">the sql statement</param>
        /// <returns>all rows</returns>
        private List<IDataRecord> GetRows(string sql)
        {
            IDataReader dr = this.GetReader(sql);

            List<IDataRecord> allRows = new List<IDataRecord>();

            try
            {
                while (dr.Read())
                {
                    var d = dr;
                    allRows.Add(d);
                }
            }
            finally
            {
                if (dr.IsClosed == false)
                {
                    dr.Close();
                }
            }

            return allRows;
        }

        /// <summary>
        /// Gets the data that belongs to the sql statemnt
        /// </summary>
        /// <param name="sql">the sql statement</param>
        /// <returns>all data</returns>
        private DataSet GetData(string sql)
        {
            // The whole result is loaded into memory, so the connection is free again once Fill
            // returns.
            DataSet ds = new DataSet();
            OracleCommand cmd = new OracleCommand();
            cmd.Connection = this._conn;
            cmd.CommandText = sql;

            OracleDataAdapter da = new OracleDataAdapter(cmd);
            da.Fill(ds);
            return ds;
        }

        /// <summary>
        /// Creates a temporary field
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="dataType">data type</param>
        private void ReCreateTmpField(string tableName, string dataType)
        {
            // drop the temp colum if exists
            if (this.ColumnExists(tableName, "temp_resize_field"))
            {
                // A temp_resize_field left from an earlier run is dropped first, so the ADD below
                // cannot clash with it.
                string dropSql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "alter table \"{0}\" drop column \"temp_resize_field\"", tableName);
                this.ExecuteSqlOnMyConnection(dropSql);
            }

            // create the  temp colum
            string createSql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "alter table \"{0}\" add \"temp_resize_field\" {1}", tableName, dataType);
            this.ExecuteSqlOnMyConnection(createSql);
        }

        /// <summary>
        /// Updates column 
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="fieldName">field name</param>
        /// <param name="newFieldName">new field name</param>
        /// <param name="dataType">data type</param>
        private void UpdateColumn(string tableName, string fieldName, string newFieldName, string dataType)
        {
            // drop all keys; the relations will be re-created
            this.DropAllFieldKeys(tableName, fieldName);

            // drop the original column
            string dropSql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "ALTER TABLE \"{0}\" DROP COLUMN \"{1}\"", tableName, fieldName);
            // Oracle requires a table to keep at least one column, so this drop works only on
            // tables that also hold the temporary column or other columns.
            this.ExecuteSqlOnMyConnection(dropSql);

            // create it with the new name, size and type
            string createSql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "ALTER TABLE \"{0}\" ADD (\"{1}\" {2})", tableName, newFieldName, dataType);
            this.ExecuteSqlOnMyConnection(createSql);
        }

        /// <summary>
        /// Moves all data from  one column to another. 
        /// </summary>
        /// <param name="table">table name</param>
        /// <param name="originalColumn">field name</param>
        /// <param name="newColumn">new field name</param>
        /// <param name="keepValues">true if the values should be kept. Otherwise fals</param>
        private void MoveDataToColumn(string table, string originalColumn, string newColumn, bool keepValues)
        {
            if (keepValues)
            {
                this.ExecuteSqlOnMyConnection(string.Format(System.Globalization.CultureInfo.InvariantCulture, "UPDATE \"{0}\" SET \"{2}\"=\"{1}\"", table, originalColumn, newColumn));
            }
            else
            {
                // Without keepValues the target column is emptied. Any NOT NULL setting is applied
                // only afterwards, in SetNullable.
                this.ExecuteSqlOnMyConnection(string.Format(System.Globalization.CultureInfo.InvariantCulture, "UPDATE \"{0}\" SET \"{1}\"=null", table, newColumn));
            }
        }

        /// <summary>
        /// Checks if the nullable state of a column already matches the requested one
        /// </summary>
        /// <param name="table">table name</param>
        /// <param name="fieldName">field name</param>
        /// <param name="nullable">true if the column should allow nulls</param>
        /// <returns>returns true if the column does not have to be updated. Otherwise false</returns>
        private bool RightNullableState(string table, string fieldName, bool nullable)
        {
            // 'true means that the field has the neccessary state and doesn't have to be updated
            // 'false means that the field doesn't have the info this has to be updated
            bool rightNullableState = false;
            string nullableSql = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "select nullable" +
                        "   from user_tab_columns" +
                        "  where table_name = '{0}'" +
                        "  and   column_name = '{1}'", this.EscapeSqlValue(table), this.EscapeSqlValue(fieldName));
            DataSet nullableDataSet = this.GetData(nullableSql);
            // USER_TAB_COLUMNS.NULLABLE holds Y or N. The column must exist, because with no row
            // Rows[0] throws.
            string sqlNullState = nullableDataSet.Tables[0].Rows[0][0].ToString();
            // Returns true when the column already has the wanted state: not nullable and not Y,
            // or nullable and Y.
            if ((!nullable && sqlNullState != "Y") || (nullable && sqlNullState == "Y"))
            {
                rightNullableState = true;
            }

            return rightNullableState;
        }

        /// <summary>
        /// sets the corresponding nullable info   'is it allowed to be empty or NOT
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="fieldName">new field name</param>
        /// <param name="dataType">data type</param>
        /// <param name="allowNuls">true if nuls are allowed. Otherwise false</param>
        private void SetNullable(string tableName, string fieldName, string dataType, bool allowNuls)
        {
            OracleSqlStringHelper helper = new OracleSqlStringHelper();
            SelectSqlStatementBuilder builder = new SelectSqlStatementBuilder(helper);
            string field_not_null = " NULL";
            if (!allowNuls)
            {
                field_not_null = " NOT NULL";
            }

            // Oracle rejects a MODIFY that sets a nullability the column already has, so the
            // statement runs only when the current state differs.
            if (!this.RightNullableState(tableName, fieldName, allowNuls))
            {
                string sql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "ALTER TABLE {0} MODIFY({1}  {2})", helper.EscapeTableName(tableName), helper.EscapeColumnName(fieldName), field_not_null);

                try
                {
                    this.ExecuteSqlOnMyConnection(sql);
                }
                catch(Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Checks if defined trigger refers to the defined table and column.
        /// </summary>
        /// <param name="tableName">the table name</param>
        /// <param name="columnName">the column name.</param>
        /// <param name="triggerName">The trigger name</param>
        /// <returns> Retruns true if the trigger refers to the defined table and column. Otherwise false</returns>
        private bool CheckTriggerDelRelev(string tableName, string columnName, string triggerName)
        {
            try
            {
                // The anonymous block returns normally only when the trigger body contains both
                // the table name and the column name, and raises otherwise. The test is a plain
                // substring match, so a name contained in a longer name also counts.
                this.ExecuteSqlOnMyConnection(
                                      "DECLARE not_relevant EXCEPTION; trig_body long; " +
                                      "     begin select TRIGGER_BODY into trig_body FROM USER_TRIGGERS WHERE TRIGGER_NAME = '" + this.EscapeSqlValue(triggerName) +
                                      "'; IF instr(trig_body,'" + this.EscapeSqlValue(tableName) + "') > 0 AND instr(trig_body,'" + this.EscapeSqlValue(columnName) + "') > 0 then return; end if; RAISE not_relevant; end;");
            }
            catch
            {
                // Every error ends up here, including a trigger that no longer exists, and is
                // reported as not relevant.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if an column exists
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="fieldName">field name</param>
        /// <returns>returns true if the fields exists. Otherwise false</returns>
        private bool ColumnExists(string tableName, string fieldName)
        {
            // Only the number of rows is used.
            bool columnExists = false;
            string checkSql = string.Format(System.Globalization.CultureInfo.InvariantCulture, "SELECT * FROM user_tab_columns WHERE table_name = '{0}' AND column_name = '{1}'", this.EscapeSqlValue(tableName), this.EscapeSqlValue(fieldName));
            List<IDataRecord> rows = this.GetRows(checkSql);
            if (rows.Count > 0)
            {
                columnExists = true;
            }

            return columnExists;
        }
    }
}
