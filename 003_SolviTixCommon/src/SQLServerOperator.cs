using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace SolviTix.Common
{
	/// <summary>
	/// SQL Server implementation of the database schema operations.
	/// </summary>
	internal class SQLServerOperator : IDBOperations, IDisposable
	{
		#region Support structures
		/// <summary>
		/// In DropAllFieldRelations, the key entries hold the referencing table and then the
		/// foreign-key name, while the trigger entries hold the trigger name and then the parent
		/// table.
		/// </summary>
		private struct Couple
		{
			public string name;
			public string value;
		}

		/// <summary>
		/// is_unique holds is_unique_constraint, meaning the index backs a UNIQUE constraint. It
		/// does not say whether a plain index is unique.
		/// </summary>
		private struct Index
		{
			public string indexName;
			public string tableName;
			public string schemaName;
			public bool is_unique;
		}

		private struct Key
		{
			public string table;
			public string column;
			public string name;
		}
		#endregion Support structures

		#region Privaye fields
		private SqlConnection _conn;
		#endregion Privaye fields

		#region IDisposable
		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Dispose(false), called from the finalizer, releases nothing; only an explicit
			// Dispose disposes the connection.
			if (disposing && (_conn != null))
			{
				_conn.Dispose();
				GC.SuppressFinalize(this);
			}
		}

		~SQLServerOperator()
		{
			Dispose(false);
		}
		#endregion

		#region Constructors
		/// <summary>
		/// The connection must already be open, since nothing here opens it. It is also disposed
		/// together with this object.
		/// </summary>
		public SQLServerOperator(SqlConnection conn)
		{
			_conn = conn;
		}
		#endregion Constructors

		#region Public IDBOperations implementation
		public void Resize(string tablename, string fieldName,
			string newName, string dataType, bool keepValues, bool allowNull, bool silentChange)
		{
			// This must stay equal to the literal temp_resize_field that ReCreateTMPField writes
			// into its ALTER statements; the name passed there only drives the existence check.
			string tempfieldName = "temp_resize_field";
			bool fieldAdded = false;

			try
			{
				// While fieldAdded is true, a failure drops temp_resize_field. It is cleared from
				// the point where the original column may already be deleted until the values are
				// copied back, so a failure in that window keeps the temporary column as the only
				// copy of the data.
				ReCreateTMPField(dataType, tablename, tempfieldName); // create field with new attributes

				fieldAdded = true;

				// With keepValues true, SQL Server converts each value to dataType during the
				// UPDATE, and a value that cannot be converted fails the whole statement. With
				// false, both moves write null, so the column ends up empty.
				MoveDataToColumn(tablename, fieldName, tempfieldName, keepValues); // move data logically to new attributed field

				fieldAdded = false;

				// The Delete inside UpdateColumn drops the relations, indexes, keys and default of
				// the old column, and none of them are recreated on newName.
				UpdateColumn(tablename, fieldName, newName, dataType, allowNull); // create the field with new attributes (for later rename)

				MoveDataToColumn(tablename, tempfieldName, newName, keepValues); // move data logically from new attributed field to final location

				fieldAdded = true;

				// Nullability is applied only after the values are back, because SQL Server
				// rejects adding a NOT NULL column without a default to a table that has rows.
				SetNullable(tablename, newName, dataType, allowNull);

				ExecuteSqlOnMyConnection( //and now drop the temporary field
					string.Format("ALTER TABLE {0} DROP COLUMN {1}", tablename, tempfieldName));
			}
			catch (Exception ex)
			{
				DropTmpFieldOnFail(tablename, tempfieldName, fieldAdded); // kill tmp field on error when needed

				// With silentChange true, the error is swallowed after cleanup and the caller gets
				// no signal. The table may then lack the original column or still hold
				// temp_resize_field.
				if (silentChange == false)
				{
					throw new Exception(
						string.Format(
						T.PMC("Could not resize field {0} on table {1}.")
						, fieldName, tablename), ex);
				}
			}
		}

		public void Delete(string table, string mstrId)
		{
			try
			{
				// Dependents are dropped first because SQL Server refuses to drop a column that is
				// still used by a foreign key, index, constraint or default.
				DropAllFieldRelations(table, mstrId);

				DropAllFieldIndices(table, mstrId);

				DropAllFieldKeys(table, mstrId);

				DropDefaults(table, mstrId);

				// IF EXISTS turns the delete of a column that is not there into a no-op. The match
				// is on table and column name only, not on schema.
				string sqlCommand =
					"IF EXISTS( SELECT * FROM INFORMATION_SCHEMA.COLUMNS" +
					" WHERE TABLE_NAME = '{2}' AND " +
					" COLUMN_NAME = '{3}') " +
					"  ALTER TABLE [{0}] DROP COLUMN [{1}]";
				sqlCommand = string.Format(sqlCommand, table, mstrId, EscapeLiteral(table), EscapeLiteral(mstrId));

				ExecuteSqlOnMyConnection(sqlCommand);

			}
			catch (Exception ex)
			{
				throw new Exception(
					string.Format(T.PMC("Could not delete field {0} in table {1}.")
					, mstrId, table), ex);
			}
		}

		private void DropDefaults(string table, string mstrId)
		{
			string sqlCommand2 =
				" select	"				+
				"so.name" +
				" from	"				+
				"sysobjects	so, "		+
				"sysobjects so1," +
				"sysconstraints	sc,"	+
				"syscolumns syscol "	+
				" where	"				+
				"so.parent_obj = syscol.id AND " +
				" so.parent_obj = so1.id " +
				"  AND	" +
				"	so.type			=	'D'"	+//default contraint	
				"  AND	" +
				"	so.id			=	sc.constid " +
				"  AND	" +
				"	sc.id			=	syscol.id	" +
				"  AND	" +
				"	sc.colid		=	syscol.colid " +
				"  AND	" +
				"	so1.name		=	'" + EscapeLiteral(table) + "'" +
				" AND	" +
				"	syscol.name		=	'" + EscapeLiteral(mstrId) + "'";

			List<string> defaults = GetRows(sqlCommand2, "name");

			// A column can carry at most one DEFAULT constraint, so the first row is enough.
			if (defaults.Count > 0)
			{
				string defaultName = defaults[0].ToString();

				string execCommand = "ALTER TABLE [" + table + "] DROP CONSTRAINT [" +
					defaultName + "]";

				ExecuteSqlOnMyConnection(execCommand);
			}
		}

		//deletes all the keys associated with the actual field
		public void DropAllFieldRelations(string table, string fieldName)
		{
			List<Couple> keys = new List<Couple>();
			List<Couple> triggers = new List<Couple>();

			string sqlRelationQuery = SqlServerSqlStringHelper.GetRelations(table, fieldName);

			DataSet ds = new DataSet();
			SqlDataAdapter adap = new SqlDataAdapter(sqlRelationQuery, _conn);
			adap.Fill(ds);

			//foreach fk, retrieve the triggres and the constraints
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				string keyName = dr["ForeignKey"].ToString();
				Couple column;
				column.name = dr["tableName"].ToString(); //the table and the name of the fk
				column.value = keyName;

				keys.Add(column);

				//search all the triggers associated with "referenceTableName" 
				List<string> triggersName = GetRows("sp_helptrigger '" +
					EscapeLiteral(dr["referenceTableName"].ToString()) +
					"'"
					, "trigger_name");

				// for all the triggered, search the dependency table, looking for the either one of the fks.
				foreach (string trName in triggersName)
				{
					// GetRows keeps only the first row for each object name, so each object listed
					// by sp_depends is compared on one of its columns. The comparison also
					// requires the dbo. prefix.
					Dictionary<string, object> tables = GetRows("sp_depends '" + EscapeLiteral(trName) + "'"
						, "name", "column");
					foreach (KeyValuePair<string, object> pair in tables)
					{
						if (pair.Key == ("dbo." + table) && pair.Value.ToString() == fieldName)
						{
							Couple couple;
							couple.name = trName;
							couple.value = dr["referenceTableName"].ToString(); //parent table
							triggers.Add(couple);
						}
					}
				}
			}
			// Constraints are dropped before triggers. A trigger reached through several foreign
			// keys can be queued more than once, and the IF EXISTS in DeleteTriggers turns the
			// repeats into no-ops.
			DeleteKeys(keys);
			DeleteTriggers(triggers);
		}

		private void DeleteKeys(List<Couple> keys)
		{
			foreach (Couple key in keys)
			{
				// T-SQL accepts DROP without the CONSTRAINT keyword. key.name is the referencing
				// table returned by the relation query.
				string sql = "ALTER TABLE " + key.name +
					" DROP [" + key.value + "]";

				ExecuteSqlOnMyConnection(sql);
			}
		}

		private void DeleteTriggers(List<Couple> triggers)
		{
			foreach (Couple trigger in triggers)
			{
				string sql = " IF EXISTS (SELECT name FROM sysobjects " +
					" WHERE name = '" + EscapeLiteral(trigger.name) + "' AND type = 'TR') " +
					" DROP TRIGGER " + trigger.name;

				ExecuteSqlOnMyConnection(sql);
			}
		}

		public void DropRelations(string table)
		{
			SqlStringHelper helper = new SqlServerSqlStringHelper();

			string sqlCommand = string.Format("sp_fkeys @fktable_name  = N'{0}'", EscapeLiteral(table));

			// sp_fkeys returns one row per column of a multi-column key. Keying the rows by
			// FK_NAME drops each constraint only once.
			var fks = GetRows(sqlCommand, "FK_NAME", "PKTable_NAME");

			foreach (KeyValuePair<string, object> pair in fks)
			{
				string fkName = pair.Key;
				string refTable = (string)pair.Value;
				// The cascade triggers made by CreateRelation live on the referenced table, so the
				// ones that depend on this table are dropped before the key.
				DropTriggers(refTable, table);

				sqlCommand = helper.GetDropConstraintStatement(table, fkName);

				try
				{
					ExecuteSqlOnMyConnection(sqlCommand);
				}
				catch (Exception ex)
				{
					throw new Exception(
						string.Format(
						T.PMC("Could not drop constraints from table {0}.")
						, table), ex);
				}
			}

		}

		public void DropForeignRelations(string table)
		{
			SqlStringHelper helper = new SqlServerSqlStringHelper();

			string sqlCommand = string.Format("sp_fkeys @pktable_name  = N'{0}'", EscapeLiteral(table));

			var fks = GetRows(sqlCommand, "FK_NAME", "FKTable_NAME");

			foreach (KeyValuePair<string, object> pair in fks)
			{
				string fkName = pair.Key;
				string refTable = (string)pair.Value;
				// Here table is the referenced side. Its triggers that depend on the referencing
				// table are dropped, and the constraint is dropped on the referencing table.
				DropTriggers(table, refTable);

				sqlCommand = helper.GetDropConstraintStatement(refTable, fkName);

				try
				{
					ExecuteSqlOnMyConnection(sqlCommand);
				}
				catch (Exception ex)
				{
					throw new Exception(
						string.Format(
						T.PMC("Could not drop constraints from table {0}.")
						, table), ex);
				}
			}
		}

		public void CreateRelation(string table, string relatedTable, string[] fields, string[] relatedFields,
			bool hasTrigger, bool cascadeUpdate, bool cascadeDelete)
		{
			if (fields.Length == 0)
			{
				throw new ArgumentException(T.PMC("To define a relation you must define related fields."), "fields");
			}

			if (relatedFields.Length == 0)
			{
				throw new ArgumentException(T.PMC("To define a relation you must define related fields."), "relatedFields");
			}

			if (fields.Length != relatedFields.Length)
			{
				throw new ArgumentException(T.PMC("The number of fields must match."), "fields");
			}

			// Trigger names depend only on the two tables, so at most one triggered relation per
			// pair of tables can exist at a time.
			string triggerDeleteName = table + "_" + relatedTable + "_Delete";
			string triggerUpdateName = table + "_" + relatedTable + "_Update";

			System.Guid guid = System.Guid.NewGuid();
			// A fresh GUID as constraint id keeps several relations between the same two tables
			// from clashing. The same id is reused below for NOCHECK.
			string constraintName = guid.ToString();

			SqlServerSqlStringHelper helper = new SqlServerSqlStringHelper();
			CreateConstraintSqlStatementBuilder builder = new CreateConstraintSqlStatementBuilder(helper);

			builder
				.SetTable(table)
				.SetId(constraintName) // set the id, not the name. name is null in this case,
				.SetConstraintType(CreateConstraintSqlStatementBuilder.ConstraintType.ForeignKey)
				.AddColumns(fields)
				.SetRefTable(relatedTable)
				.AddRefColumns(relatedFields);

			// With triggers, the key gets NO ACTION and is disabled below, so the triggers carry
			// out the cascade. Without triggers, the engine's own cascade options are used.
			if (hasTrigger)
			{
				builder.AddConstraintOption(CreateConstraintSqlStatementBuilder.ConstraintOption.OnDeleteNoAction);
				builder.AddConstraintOption(CreateConstraintSqlStatementBuilder.ConstraintOption.OnUpdateNoAction);
			}
			else
			{
				if (cascadeDelete)
				{
					builder.AddConstraintOption(CreateConstraintSqlStatementBuilder.ConstraintOption.OnDeleteCascade);
				}
				if (cascadeUpdate)
				{
					builder.AddConstraintOption(CreateConstraintSqlStatementBuilder.ConstraintOption.OnUpdateCascade);
				}
			}

			ExecuteSqlOnMyConnection(builder.ToString());

			if (!hasTrigger)
			{
				return;
			}

			CreateTriggerInfo triggerInfo = new CreateTriggerInfo();

			// NOCHECK stops SQL Server from enforcing the key, so changes to the referenced rows
			// are not rejected and the triggers can carry out the cascade. If neither cascade flag
			// is set, the relation stays disabled and no trigger is created.
			string noCheck = string.Format("ALTER TABLE {0} NOCHECK CONSTRAINT {1}", helper.EscapeTableName(table), helper.EscapeColumnName(constraintName));

			ExecuteSqlOnMyConnection(noCheck);

			if (!cascadeDelete && !cascadeUpdate)
			{
				return;
			}

			if (cascadeDelete)
			{
				//cascade on delete
				triggerInfo.SetName(triggerDeleteName)
					.SetTable(relatedTable)
					.SetFields(relatedFields)
					.SetTriggerEvent(CreateTriggerInfo.Event.Delete)
					.SetTriggerExecutionTime(CreateTriggerInfo.TriggerExecutionTime.Before);

				// For example, deleting referenced rows whose key is 5 or 9 deletes every row of
				// table whose first field is 5 or 9.
				string triggerDeleteAction =
					ReplacePlaceholdersWithValues(GetRelationDeleteTriggerActionTemplate()
					, table
					, fields[0]
					, relatedTable
					, relatedFields[0]);

				ExecuteSqlOnMyConnection(CreateTriggerStatement(triggerInfo, triggerDeleteAction));
			}

			if (cascadeUpdate)
			{
				//cascade only on one field.
				triggerInfo.SetName(triggerUpdateName)
					.SetTable(relatedTable)
					.SetFields(relatedFields)
					.SetTriggerEvent(CreateTriggerInfo.Event.Update)
					.SetTriggerExecutionTime(CreateTriggerInfo.TriggerExecutionTime.Before);

				string triggerUpdateAction = ReplacePlaceholdersWithValues(GetRelationUpdateTriggerActionTemplate()
					, table
					, fields[0] // cascade only on one field.
					, relatedTable
					, relatedFields[0]);//cascade only on one field

				ExecuteSqlOnMyConnection(CreateTriggerStatement(triggerInfo, triggerUpdateAction));
			}
		}

		//deletes all the indies associated with the actual field
		public void DropAllFieldIndices(string table, string fieldName)
		{
			//considers indices with more than one key, for example:
			//index on field1, field 2 would be stored two times in the system table, 
			//resulting in two rows: in the first one column_id would be 1, and in the second one, one
			//so we'll have to add all the stream, and store result in a class(index)
			string query = string.Format(
							 @" SELECT DISTINCT
																s.name AS 'SchemaName',
																t.name AS 'tableName', 
																i.name AS 'indexName', 
																c.name as 'ColumnName',
																i.is_unique_constraint
													FROM
														sys.tables t 
													INNER JOIN sys.schemas s
														ON	t.schema_id		=	s.schema_id
													INNER JOIN sys.indexes i
														ON	i.object_id		=	t.object_id
													INNER JOIN sys.index_columns ic
														ON	ic.object_id		=	t.object_id 
																					AND
																					ic.index_id =	i.index_id
													INNER JOIN sys.columns c
														ON	c.object_id		=	t.object_id 
																					AND
																					ic.column_id =	c.column_id
													WHERE 	i.index_id		>	0 
															AND 
															i.type				in	(1, 2)
															AND 
															i.is_primary_key	=	0
															AND 
															i.is_disabled		=	0
															AND 
															i.is_hypothetical	=	0
															AND 
															ic.key_ordinal		>	0
													AND
															t.name				=	'{0}' ",
															EscapeLiteral(table));

			// The query keeps only clustered and nonclustered indexes (types 1 and 2) and leaves
			// out primary keys, disabled and hypothetical indexes. key_ordinal > 0 skips included
			// columns, so only indexes that use the field as a key column are found.
			IDataReader reader = GetReader(query);
			List<Index> indices = new List<Index>();

			try
			{
				//the object is combined of: tableName - indexName - columns. Each table can have 
				//more than one column with the same field index ! (same field name id, for example)

				List<string> deleted = new List<string>();
				while (reader.Read())
				{
					IDataRecord rec = reader;
					// Names already collected are skipped, so each index is dropped only once.
					if ((rec["ColumnName"].ToString() == fieldName) &&
																(!FindInDeleted(rec["indexName"].ToString(), ref deleted)))
					{
						Index index;
						index.indexName = rec["indexName"].ToString();
						index.schemaName = rec["schemaName"].ToString();
						index.tableName = rec["tableName"].ToString();
						index.is_unique = bool.Parse(rec["is_unique_constraint"].ToString());
						indices.Add(index);
						deleted.Add(rec["indexName"].ToString());
					}
				}
				// The reader is closed before any DROP runs, because SqlClient does not allow
				// another command on the connection while a reader is open unless MARS is enabled.
				reader.Close();



				foreach (Index index in indices)
				{
					// An index that backs a UNIQUE constraint can only be dropped through ALTER
					// TABLE DROP CONSTRAINT, so only plain indexes go through DROP INDEX.
					if (!index.is_unique)
					{
						ExecuteSqlOnMyConnection(
							string.Format("DROP INDEX {0}.{1}.{2}", index.schemaName, index.tableName, index.indexName));
					}
					else
					{
						ExecuteSqlOnMyConnection(
							string.Format("alter table [{0}] drop constraint [{1}]", table, index.indexName));
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(
					string.Format(
					T.PMC("Could not drop indieces from table {0} field {1}.")
					, table, fieldName), ex);
			}
			finally
			{
				if (!reader.IsClosed)
				{
					reader.Close();
				}
			}
		}

		private static bool FindInDeleted(string currentIndex, ref List<string> deleted)
		{
			bool found = false;
			foreach (string ind in deleted)
			{
				if (ind == currentIndex)
				{
					found = true;
				}
			}
			return found;
		}

		//deletes all the keys associated with the actual field
		public void DropAllFieldKeys(string table, string fieldName)
		{
			try
			{
				// This finds every constraint that uses the column: primary key, unique, foreign
				// key and check.
				string query = @"SELECT	CCU.CONSTRAINT_NAME,
                                        CCU.COLUMN_NAME,
                                        TC.constraint_type
                                FROM	INFORMATION_SCHEMA.TABLE_CONSTRAINTS as TC
                                INNER JOIN INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE as CCU
                                    ON TC.CONSTRAINT_CATALOG = CCU.CONSTRAINT_CATALOG
                                    and TC.CONSTRAINT_SCHEMA = CCU.CONSTRAINT_SCHEMA
                                    and TC.CONSTRAINT_NAME = CCU.CONSTRAINT_NAME
                                WHERE	TC.TABLE_NAME = '" + EscapeLiteral(table) + @"'
                                AND		CCU.column_name = '" + EscapeLiteral(fieldName) + "'";

				List<Key> keys = new List<Key>();
				IDataReader reader = GetReader(query);

				while (reader.Read())
				{
					IDataRecord rec = reader;

					Key key;

					key.column = rec["column_name"] == DBNull.Value ? string.Empty : (string)rec["column_name"];

					key.table = table;

					key.name = rec["constraint_name"] == DBNull.Value ? string.Empty : (string)rec["constraint_name"];

					keys.Add(key);
				}
				// As with the index reader, this must be closed before the drops run on the same
				// connection.
				reader.Close();


				foreach (Key toRemove in keys)
				{
					IDbCommand cmd = _conn.CreateCommand();

					try
					{
						string sqlCommand = string.Format("ALTER TABLE {0} DROP CONSTRAINT  [{1}]",
							toRemove.table, toRemove.name);

						cmd.CommandText = sqlCommand;
						cmd.ExecuteNonQuery();
					}
					catch //an exception may be thrown from an unique constraint. 
					{
						// If ALTER TABLE DROP CONSTRAINT fails, the name is retried as an index.
						// If that also fails, the method ends with the wrapped error.
						string command = string.Format("DROP INDEX {0}.{1}",
							toRemove.table, toRemove.name);

						cmd.CommandText = command;

						cmd.ExecuteNonQuery();
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(
					string.Format(T.PMC("Drop all keys of table '{0}' failed."), table), ex);
			}
		}

		public void DropIndices(string table)
		{
			string query = @"SELECT 
                              'IndexName' = i.name, 
                              'IsPrimaryKey' = case when (i.status & 2048)<>0 then 1 when (i.status & 4096)<>0 then 2 else 0 end
                            FROM 
                                sysindexes i, 
                                sysobjects o
                            WHERE 
                                i.id = o.id and 
                                i.indid > 0 and
                                i.indid < 255 and --all the clustered (=1), non clusterd (>1 and <251), and text or image (=255) 
                                o.type = 'U' and --user table
                                (i.status & 64) = 0 and
                                (i.status & 8388608) = 0 and 
                                (i.status & 16777216)= 0 and 
                                o.name ='{0}'";

			query = string.Format(query, EscapeLiteral(table));
			var rows = GetRows(query, "IndexName", "IsPrimaryKey");

			foreach (KeyValuePair<string, object> pair in rows)
			{
				string key = pair.Key;
				int val = int.Parse(pair.Value.ToString());
				try
				{
					// Only values 2 and 0 lead to a drop. Value 2 goes through DROP CONSTRAINT,
					// value 0 through DROP INDEX, and rows mapped to 1 are left in place.
					bool isPrimaryKey = (val == 2);

					if (isPrimaryKey)
					{
						query = string.Format("alter table [{0}] drop constraint [{1}]", table, key);
						ExecuteSqlOnMyConnection(query);
					}
					else if (val == 0)
					{
						query = string.Format("drop index [{0}].[{1}]", table, key);
						ExecuteSqlOnMyConnection(query);
					}
				}
				catch (Exception ex)
				{
					throw new Exception(
						string.Format(T.PMC("Could not drop indices from table {0}."), table), ex);
				}
			}
		}
		#endregion Public IDBOperations implementation

		#region Private functions
		/// <summary>
		/// Executes the given sql string on the sql connection.
		/// </summary>
		/// <param name="sql"></param>
		private void ExecuteSqlOnMyConnection(string sql)
		{
			// Each statement runs on its own and no transaction is set here, so a failure partway
			// through a multi-step method leaves the earlier steps applied.
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = _conn;
				cmd.CommandText = sql;
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Escapes a value so that it can be placed inside a quoted sql string literal.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		private static string EscapeLiteral(string value)
		{
			// This applies only to values inside quoted literals; names placed in brackets or bare
			// are passed as given. Null stays null.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		///	Sets the trigger entire body with the var with action statement.(for
		///	instance, deleting cascade).
		/// </summary>
		/// <param name="triggerInfo">The trigger info.</param>
		/// <param name="actionStatement">Trigger body.</param>
		/// <returns></returns>
		private string CreateTriggerStatement(CreateTriggerInfo triggerInfo, string actionStatement)
		{
			SqlServerSqlStringHelper strHelper = new SqlServerSqlStringHelper();

			StringBuilder sb = new StringBuilder();

			sb.Append(strHelper.CREATE_TRIGGER);
			sb.Append(strHelper.EscapeColumnName(triggerInfo.TriggerName));
			sb.Append(strHelper.ON);
			sb.Append(strHelper.EscapeTableName(triggerInfo.TableName));
			sb.Append(GetTriggerTime(triggerInfo.ExecutionTime));
			sb.Append(GetTriggerEvent(triggerInfo.TriggerEvent));
			sb.Append(strHelper.AS);
			sb.Append(actionStatement);

			return sb.ToString();
		}

		/// <summary>
		/// Gets the trigger time.
		/// </summary>
		/// <param name="triggerTime">The trigger time.</param>
		/// <returns></returns>
		private string GetTriggerTime(CreateTriggerInfo.TriggerExecutionTime triggerTime)
		{
			SqlServerSqlStringHelper strHelper = new SqlServerSqlStringHelper();
			switch (triggerTime)
			{
				case CreateTriggerInfo.TriggerExecutionTime.After:
					return strHelper.TRIGGER_AFTER;
				case CreateTriggerInfo.TriggerExecutionTime.Before:
					return strHelper.TRIGGER_BEFORE;
			}

			// Any enum value not listed here ends up as an ArgumentException.
			throw new ArgumentException("invalid function");
		}

		/// <summary>
		/// Gets the trigger event.
		/// </summary>
		/// <param name="triggerEvent">The trigger event.</param>
		/// <returns></returns>
		private string GetTriggerEvent(CreateTriggerInfo.Event triggerEvent)
		{
			SqlServerSqlStringHelper strHelper = new SqlServerSqlStringHelper();
			switch (triggerEvent)
			{
				case CreateTriggerInfo.Event.Delete:
					return strHelper.TRIGGER_ON_DELETE;
				case CreateTriggerInfo.Event.Insert:
					return strHelper.TRIGGER_ON_INSERT;
				case CreateTriggerInfo.Event.Update:
					return strHelper.TRIGGER_ON_UPDATE;
			}

			throw new ArgumentException("invalid function");
		}

		/// <summary>
		/// Gets the return the sql server's relation trigger body for updating table's values 
		/// returns with place holders in order for parameters to be substituted
		/// NOTE: if more than one row is being updated, executes a rollback, and raises an error
		/// </summary>
		/// <value>The relation update trigger action template.</value>
		private string GetRelationUpdateTriggerActionTemplate()
		{
			// For example, changing one referenced key from 5 to 7 sets every matching row of the
			// table from 5 to 7. When no row is updated, the join finds nothing and nothing
			// changes.
			string updateTrigger = @"SET NOCOUNT ON 
                                IF UPDATE(<RELATEDFIELD>)
                                    BEGIN  
                                        IF (SELECT COUNT(*) FROM inserted) <= 1 
                                            UPDATE <TABLENAME> 
                                                SET <TABLENAME>.<FIELD> = inserted.<RELATEDFIELD> FROM <TABLENAME>, deleted, inserted WHERE deleted.<RELATEDFIELD>=<TABLENAME>.<FIELD>  
                                        ELSE   
                                            BEGIN    
                                                ROLLBACK TRANSACTION    
                                                RAISERROR ('Multi-row update on table <RELATEDTABLENAME> not allowed.', 16, 1)   
                                            END  
                                    END";

			return updateTrigger;
		}

		/// <summary>
		/// Gets the return the sql server's relation trigger body for deleting table's values 
		/// returns with place holders in order for parameters to be substituted
		/// </summary>
		/// <value>The relation delete trigger action template.</value>
		private string GetRelationDeleteTriggerActionTemplate()
		{
			string deleteTrigger = " DELETE FROM <TABLENAME> WHERE <FIELD> IN (SELECT <RELATEDFIELD> FROM deleted) ";

			return deleteTrigger;
		}

		/// <summary>
		/// Replaces the place holders with values.
		/// </summary>
		/// <param name="template">The template.</param>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="field">The field.</param>
		/// <param name="relatedTable">The related table.</param>
		/// <param name="relatedField">The related field.</param>
		/// <returns></returns>
		private string ReplacePlaceholdersWithValues(string template, string tableName, string field,
			string relatedTable, string relatedField)
		{
			SqlServerSqlStringHelper strHelper = new SqlServerSqlStringHelper();
			tableName = strHelper.EscapeTableName(tableName);
			relatedTable = strHelper.EscapeTableName(relatedTable);
			field = strHelper.EscapeColumnName(field);
			relatedField = strHelper.EscapeColumnName(relatedField);

			// Values are bracket-escaped before substitution. "<FIELD>" does not occur inside
			// "<RELATEDFIELD>", so the order of the replacements does not matter.
			template = template.Replace("<TABLENAME>", tableName);
			template = template.Replace("<RELATEDTABLENAME>", relatedTable);
			template = template.Replace("<FIELD>", field);
			template = template.Replace("<RELATEDFIELD>", relatedField);

			return template;
		}

		/// <summary>
		/// Drops the triggers of the table.
		/// </summary>
		/// <param name="table">The table.</param>
		private void DropTriggers(string table)
		{
			DropTriggers(table, "");
		}

		/// <summary>
		/// Drops the triggers.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <param name="relatedTable">The related table.</param>
		private void DropTriggers(string table, string relatedTable)
		{
			SqlStringHelper helper = new SqlServerSqlStringHelper();

			string sqlCommand = string.Format("sp_helptrigger N'{0}'", EscapeLiteral(table));

			// trigger_name serves as both key and value, so the dictionary only collects distinct
			// names.
			var triggerPair = GetRows(sqlCommand, "trigger_name", "trigger_name");

			foreach (string trigger in triggerPair.Keys)
			{
				if (IsTriggerRelated(trigger, relatedTable))
				{
					sqlCommand = helper.GetDropTriggerStatement(trigger);

					try
					{
						ExecuteSqlOnMyConnection(sqlCommand);
					}
					catch (Exception ex)
					{
						throw new Exception(string.Format(T.PMC("Could not drop relations, trigger part from table {0}."), table), ex);
					}
				}
			}
		}

		/// <summary>
		/// Determines whether [is trigger related] [the specified trigger].
		/// </summary>
		/// <param name="trigger">The trigger.</param>
		/// <param name="relatedTable">The related table.</param>
		/// <returns>
		/// 	<c>true</c> if [is trigger related] [the specified trigger]; otherwise, <c>false</c>.
		/// </returns>
		private bool IsTriggerRelated(string trigger, string relatedTable)
		{
			// An empty relatedTable matches every trigger, which is how DropTriggers(table) drops
			// all triggers of a table.
			if (relatedTable.Length == 0)
			{
				return true;
			}

			// The trigger name is bracket-quoted with ] doubled, so names with spaces or brackets
			// reach sp_depends intact.
			string sqlCommand = string.Format("sp_depends [{0}]", trigger.Replace("]", "]]"));

			string[] tables = GetArray(sqlCommand, "name");

			foreach (string table in tables)
			{
				string tmp = table;
				// sp_depends reports names with the schema prefix, so dbo. is removed before the
				// case-insensitive comparison.
				if (tmp.IndexOf("dbo.") != -1)
				{
					tmp = tmp.Substring(4);
				}

				if (tmp.ToLower() == relatedTable.ToLower())
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets one single reader.
		/// 
		/// realize that returning a reader is dangerous
		/// due to unclosed readers here --> always remember
		/// to close the readers you retrieve
		/// </summary>
		/// <param name="sql">The SQL.</param>
		/// <returns></returns>
		private IDataReader GetReader(string sql)
		{
			// The caller must close the reader, since the connection cannot run other commands
			// while it is open.
			IDbCommand cmd = new SqlCommand();
			cmd.Connection = _conn;
			cmd.CommandText = sql;
			return cmd.ExecuteReader();
		}

		/// <summary>
		/// Gets the rows given from an sql command, using key column and value column, and 
		/// returns a dictionary.
		/// </summary>
		/// <param name="sql">The SQL.</param>
		/// <param name="keyColumn">The key column.</param>
		/// <param name="valueColumn">The value column.</param>
		/// <returns></returns>
		private Dictionary<string, object> GetRows(string sql, string keyColumn, string valueColumn)
		{
			var reader = GetReader(sql);
			var columns = new Dictionary<string, object>();

			try
			{
				while (reader.Read())
				{
					IDataRecord rec = reader;

					// The first row wins for a repeated key. A NULL key becomes an empty string
					// and a NULL value becomes null. The cast requires the key column to hold
					// character data.
					string key = rec[keyColumn] == DBNull.Value ? string.Empty : (string)rec[keyColumn];

					object value = rec[valueColumn] == DBNull.Value ? null : rec[valueColumn];

					if (!columns.ContainsKey(key))
					{
						columns.Add(key, value);
					}
				}
			}
			finally
			{
				if (!reader.IsClosed)
				{
					reader.Close();
				}
			}
			return columns;
		}

		/// <summary>
		/// Gets the rows given from an sql command, using key column and returns an array.
		/// </summary>
		/// <param name="sql">The SQL.</param>
		/// <param name="keyColumn">The key column.</param>
		/// <returns></returns>
		private List<string> GetRows(string sql, string keyColumn)
		{
			var reader = GetReader(sql);
			var columns = new List<string>();

			try
			{
				while (reader.Read())
				{
					IDataRecord rec = reader;

					// Duplicates are kept, and NULL becomes an empty string.
					string key = rec[keyColumn] == DBNull.Value ? string.Empty : (string)rec[keyColumn];

					columns.Add(key);
				}
			}
			finally
			{
				if (!reader.IsClosed)
				{
					reader.Close();
				}
			}
			return columns;
		}

		/// <summary>
		/// Gets the array given from an sql command and a column.
		/// </summary>
		/// <param name="sql">The SQL.</param>
		/// <param name="column">The column.</param>
		/// <returns></returns>
		private string[] GetArray(string sql, string column)
		{
			var reader = GetReader(sql);
			var arr = new List<string>();

			try
			{
				while (reader.Read())
				{
					IDataRecord rec = reader;

					// NULL values are skipped, so the array can be shorter than the row count.
					if (rec[column] != DBNull.Value)
					{
						arr.Add((string)rec[column]);
					}
				}
			}
			finally
			{
				if (!reader.IsClosed)
				{
					reader.Close();
				}
			}
			return arr.ToArray();
		}

		/// <summary>
		/// Creates the TMP field, temporal field, during the redefinition process.
		/// </summary>
		/// <param name="dataType">Type of the data.</param>
		/// <param name="table">The table.</param>
		/// <param name="tmpField">The TMP field.</param>
		private void ReCreateTMPField(string dataType, string table, string tmpField)
		{
			try
			{
				List<string> columns = GetRows(string.Format("select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME = '{0}' and COLUMN_NAME = '{1}'", EscapeLiteral(table), EscapeLiteral(tmpField)), "column_name");

				// A failed earlier resize can leave temp_resize_field behind as the only copy of a
				// column's data, so it is kept and the resize stops.
				if (columns.Count > 0)
				{
					throw new Exception(string.Format(T.PMC("Column temp_resize_field already exists on table {0}."), table));
				}

				ExecuteSqlOnMyConnection(string.Format("ALTER TABLE {0} ADD temp_resize_field {1}", table, dataType));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		/// <param name="dataType">Type of the data.</param>
		/// <param name="newSize">The new size.</param>
		/// <returns></returns>
		private string GetDataType(int dataType, long newSize)
		{
			string strDataType = "";

			// Codes outside 0 to 8 give an empty string.
			switch (dataType)
			{
				case 0:
					strDataType = "long";
					break;
				case 1:
					strDataType = "INT";
					break;
				case 2:
					strDataType = "NTEXT";
					break;
				case 3:
					strDataType = "Bit";
					break;
				case 4:
					strDataType = "single";
					break;
				case 5:
					strDataType = "Double";
					break;
				case 6:
					strDataType = "OleObject";
					break;
				case 7:
					strDataType = "Memo";
					break;
				case 8:
					strDataType = "Date";
					break;
				default:
					break;
			}

			return strDataType;
		}

		/// <summary>
		/// Moves the data to column.
		/// </summary>
		/// <param name="table">The table.</param>
		/// <param name="originalColumn">The original column.</param>
		/// <param name="newColumn">The new column.</param>
		/// <param name="keepValues">if set to <c>true</c> [keep values].</param>
		private void MoveDataToColumn(string table, string originalColumn, string newColumn, bool keepValues)
		{
			if (keepValues)
			{
				ExecuteSqlOnMyConnection(string.Format("UPDATE [{0}] SET [{2}]=[{1}]", table, originalColumn, newColumn));
			}
			else
			{
				ExecuteSqlOnMyConnection(string.Format("UPDATE [{0}] SET [{1}]=null", table, newColumn));
			}
		}

		/// <summary>
		/// Updates the column.
		/// </summary>
		/// <param name="table">The table column.</param>
		/// <param name="oldColumnName">Name of the old column.</param>
		/// <param name="newColumnName">Name of the new column.</param>
		/// <param name="dataType">Type of the data.</param>
		private void UpdateColumn(string table, string oldColumnName, string newColumnName, string dataType, bool allowNull)
		{
			Delete(table, oldColumnName);
			// The column is added without a NULL clause; SetNullable sets its nullability once the
			// data is back.
			ExecuteSqlOnMyConnection(string.Format("ALTER TABLE {0} ADD [{1}] {2}", table, newColumnName, dataType));
		}

		/// <summary>
		/// Drops the TMP field on fail.
		/// </summary>
		/// <param name="tableName">Name of the table.</param>
		/// <param name="tmpField">The TMP field.</param>
		/// <param name="canDropTmp">if set to <c>true</c> [can drop TMP].</param>
		private void DropTmpFieldOnFail(string tableName, string tmpField, bool canDropTmp)
		{
			if (canDropTmp)
			{
				// Errors are swallowed so Resize reports its original failure and not this
				// cleanup. IF EXISTS covers failures that happened before the column was added.
				try
				{
					string field = string.Format(@"IF EXISTS(SELECT * FROM sys.columns WHERE Name = N'{3}'  
                    AND Object_ID = Object_ID(N'{2}'))
                    BEGIN
                    ALTER TABLE {0} DROP COLUMN {1}
                    END", tableName, tmpField, EscapeLiteral(tableName), EscapeLiteral(tmpField));

					ExecuteSqlOnMyConnection(field);
				}
				catch { }
			}
		}

		private string GetNullable(bool allowNull)
		{
			string nullable = "NULL";

			if (!allowNull)
			{
				nullable = "NOT NULL";
			}
			return nullable;
		}

		private void SetNullable(string table, string columnName, string dataType, bool allowNull)
		{
			// ALTER COLUMN redefines the whole column, so the full type is repeated. For example,
			// "nvarchar(50)" with allowNull false gives ALTER COLUMN [x] nvarchar(50) NOT NULL.
			string sqlCommand = string.Format("ALTER TABLE {0} ALTER COLUMN [{1}] {2} {3}", table, columnName, dataType, GetNullable(allowNull));
			ExecuteSqlOnMyConnection(sqlCommand);
		}
		#endregion Private functions
	}
}
