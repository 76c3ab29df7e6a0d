/*
 * Holds the SQL text that statement builders and providers assemble into statements for one
 * database product. Keyword, bracket and separator strings are shared readonly fields, the same
 * for every product. Type names, constraint clauses, escape characters, paging and a few
 * statements are abstract or virtual members that each product's subclass supplies. The escaping
 * methods depend on those product escape characters, so an instance is needed even for plain name
 * quoting.
 */
using System;
using System.Globalization;
using System.Text;

namespace SolviTix.Common
{
	/// <summary>
	/// The SQL syntax of one database product: keywords, separators, escaping of names and values,
	/// data type names and the statements that differ between products. Keywords carry their own
	/// spaces, so builders concatenate them as they are.
	/// </summary>
	public abstract class SqlStringHelper
	{
		protected SqlStringHelper()
		{
		}

		#region Keywords

		/// <summary>
		/// These are fields rather than properties, so subclasses cannot override them; text that
		/// differs by product must be a separate virtual or abstract member, as TRIGGER_BEFORE is.
		/// </summary>
		public readonly string SELECT = "SELECT ";
		public readonly string DISTINCT = " DISTINCT ";
		public readonly string TOP = " TOP ";
		public readonly string FROM = " FROM ";
		public readonly string WHERE = " WHERE ";
		public readonly string GROUP_BY = " GROUP BY ";
		public readonly string ORDER_BY = " ORDER BY ";
		public readonly string HAVING = " HAVING ";
		public readonly string UPDATE = "UPDATE ";
		public readonly string SET = " SET ";
		public readonly string CREATE = "CREATE ";
		public readonly string DROP = "DROP ";
		public readonly string DROP_TABLE = "DROP TABLE ";
		public readonly string TABLE = " TABLE ";
		public readonly string COLUMN = " COLUMN ";
		public readonly string TRIGGER = " TRIGGER ";
		public readonly string FUNCTION = " FUNCTION ";
		public readonly string EXPRESSION = " EXPRESSION ";
		public readonly string OPERATOR = " OPERATOR ";
		public readonly string AS = " AS ";
		public readonly string ON = " ON ";
		public readonly string OF = " OF ";
		public readonly string AND = " AND ";
		public readonly string OR = " OR ";
		public readonly string NOT = " NOT ";
		public readonly string IN = " IN ";
		public readonly string EXISTS = " EXISTS ";
		/// <summary>
		/// NULL carries no spaces because it stands in the place of a value, as EscapeColumnValue
		/// returns it; EXPRESSION_NULL brings its own leading space so it can follow a column name
		/// directly.
		/// </summary>
		public readonly string NULL = "NULL";
		public readonly string CASE = " CASE ";
		public readonly string WHEN = " WHEN ";
		public readonly string THEN = " THEN ";
		public readonly string ELSE = " ELSE ";
		public readonly string END = " END ";
		public readonly string INNER = " INNER ";
		public readonly string LEFT = " LEFT ";
		public readonly string RIGHT = " RIGHT ";
		public readonly string FULL = " FULL ";
		public readonly string INNER_JOIN = " INNER JOIN ";
		public readonly string LEFT_OUTER_JOIN = " LEFT OUTER JOIN ";
		public readonly string RIGHT_OUTER_JOIN = " RIGHT OUTER JOIN ";
		public readonly string FULL_OUTER_JOIN = " FULL OUTER JOIN ";
		public readonly string ORDER_DIRECTION_ASC = " ASC";
		public readonly string ORDER_DIRECTION_DESC = " DESC";
		public readonly string FUNCTION_COUNT = "COUNT";
		public readonly string FUNCTION_COALESCE = "COALESCE";
		public readonly string FUNCTION_MAX = "MAX";
		public readonly string EXPRESSION_NULL = " IS NULL";
		public readonly string EXPRESSION_NOT_NULL = " IS NOT NULL";
		public readonly string OPEN_BRACKET = "(";
		public readonly string CLOSED_BRACKET = ")";
		public readonly string COLUMN_SEPARATOR = ", ";
		public readonly string TABLE_SEPARATOR = ", ";
		public readonly string TABLE_COLUMN_SEPARATOR = ".";
		public readonly string COLUMN_WILDCARD = "*";
		public readonly string TRIGGER_AFTER = " AFTER ";
		public readonly string TRIGGER_ON_INSERT = " INSERT ";
		public readonly string TRIGGER_ON_UPDATE = " UPDATE ";
		public readonly string TRIGGER_ON_DELETE = " DELETE ";
		public readonly string TRIGGER_ON_INSERTORUPDATE = " INSERT, UPDATE ";

		#endregion Keywords

		#region Operators

		/// <summary>
		/// These are virtual with defaults, so a product overrides only the operators whose
		/// spelling differs.
		/// </summary>
		public virtual string OPERATOR_EQUAL { get { return "="; } }
		public virtual string OPERATOR_NOT_EQUAL { get { return "<>"; } }
		public virtual string OPERATOR_GREATER_THAN { get { return ">"; } }
		public virtual string OPERATOR_GREATER_EQUAL { get { return ">="; } }
		public virtual string OPERATOR_LESS_THAN { get { return "<"; } }
		public virtual string OPERATOR_LESS_EQUAL { get { return "<="; } }

		#endregion Operators

		#region Product specific

		public abstract string TYPE_STRING { get; }
		public abstract string TYPE_MEMO { get; }
		public abstract string TYPE_DOUBLE { get; }
		public abstract string TYPE_FLOAT { get; }
		public abstract string TYPE_INTEGER { get; }
		public abstract string TYPE_LONG { get; }
		public abstract string TYPE_BOOLEAN { get; }
		public abstract string TYPE_BLOB { get; }
		public abstract string TYPE_DATE { get; }
		public abstract string TYPE_TIMESTAMP { get; }
		public abstract string TYPE_UNIQUE { get; }

		public abstract string TRIGGER_BEFORE { get; }
		public abstract string CONSTRAINT_OPTION_ON_DELETE_CASCADE { get; }
		public abstract string CONSTRAINT_OPTION_ON_DELETE_NO_ACTION { get; }
		public abstract string CONSTRAINT_OPTION_ON_UPDATE_CASCADE { get; }
		public abstract string CONSTRAINT_OPTION_ON_UPDATE_NO_ACTION { get; }
		public abstract string CONSTRAINT_OPTION_ON_PRIMARY { get; }
		public abstract string CONSTRAINT_OPTION_ENABLE { get; }
		public abstract string CONSTRAINT_OPTION_DISABLE { get; }
		public abstract string CONSTRAINT_PRIMARY_KEY { get; }
		public abstract string CONSTRAINT_UNIQUE { get; }

		public abstract string ESCAPE_COLUMNNAME_LEFT_CHARACTER { get; }
		public abstract string ESCAPE_COLUMNNAME_RIGHT_CHARACTER { get; }

		/// <summary>The table a select without a table reads from ("" where FROM may be left out).</summary>
		public abstract string DUMMY_TABLE { get; }

		public abstract SelectSqlStatementBuilder GetPagedSql(SelectSqlStatementBuilder sqlBuilder, string columnId, int pageSize, int index, int count);

		public abstract string CreateAsSelectStatement(string targetTable, string selectPart, string fromPart);

		public abstract string GetNextKeyStatement(string tableName, string column);

		#endregion Product specific

		#region Escaping

		/// <summary>Encloses a name in the escape characters, unless it is enclosed already or empty.</summary>
		public string EscapeColumnName(string column)
		{
			// Null and empty names are returned unchanged. Each side is checked on its own, so a
			// name that already carries only the left character gets just the right one added.
			// With the Oracle helper, ID becomes "ID", and "ID" stays as it is.
			if (string.IsNullOrEmpty(column))
				return column;
			if (!column.StartsWith(ESCAPE_COLUMNNAME_LEFT_CHARACTER))
				column = ESCAPE_COLUMNNAME_LEFT_CHARACTER + column;
			if (!column.EndsWith(ESCAPE_COLUMNNAME_RIGHT_CHARACTER))
				column = column + ESCAPE_COLUMNNAME_RIGHT_CHARACTER;
			return column;
		}

		/// <summary>table.column with both names escaped; without a table, the column alone.</summary>
		public string EscapeColumnName(string tableName, string column)
		{
			return ConditionalEscapeColumnName(tableName, true, column, true);
		}

		/// <summary>The column's table and name, both escaped.</summary>
		public string EscapeColumnName(IDataColumn column)
		{
			return EscapeColumnName(column.TableName, column.Name);
		}

		public string EscapeTableName(string tableName)
		{
			// Table names use the same escape characters as column names.
			return EscapeColumnName(tableName);
		}

		/// <summary>table.column, each name escaped only where its flag asks for it.</summary>
		public string ConditionalEscapeColumnName(string tableName, bool escapeTable, string column, bool escapeColumn)
		{
			// With tableName t0, column ID and both flags true, the Oracle helper gives "t0"."ID";
			// a null or empty table returns the column part alone, escaped or not according to its
			// flag.
			string columnPart = escapeColumn ? EscapeColumnName(column) : column;
			if (string.IsNullOrEmpty(tableName))
				return columnPart;
			return (escapeTable ? EscapeTableName(tableName) : tableName) + TABLE_COLUMN_SEPARATOR + columnPart;
		}

		/// <summary>Escapes each of the names in place.</summary>
		public void EscapeColumns(ref string[] columns)
		{
			// Overwrites the caller's array elements directly; a null element stays null through
			// EscapeColumnName.
			for (int i = 0; i < columns.Length; i++)
				columns[i] = EscapeColumnName(columns[i]);
		}

		/// <summary>A value as an SQL literal: strings quoted (quotes doubled), numbers invariant, null as NULL.</summary>
		public string EscapeColumnValue(object value)
		{
			// Null and DBNull are tested first, so they never reach the quoting branch.
			if (value == null || value == DBNull.Value)
				return NULL;
			if (value is bool)
				return (bool)value ? "1" : "0";
			if (value is DateTime)
				return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
			// Numbers and other IFormattable values are written unquoted with invariant culture,
			// so 1.5 stays 1.5 even under a culture that uses a decimal comma. Guid is also
			// IFormattable but is excluded, so it falls through to the quoted branch.
			if (value is IFormattable && !(value is Guid))
				return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
			// Everything else is quoted, with embedded single quotes doubled, so O'Hara becomes
			// 'O''Hara'.
			return "'" + value.ToString().Replace("'", "''") + "'";
		}

		#endregion Escaping

		#region Statements

		public virtual string GetDropConstraintStatement(string table, string constraint)
		{
			// The constraint name is escaped like a column name, matching how
			// CreateConstraintSqlStatementBuilder writes it.
			return "ALTER TABLE " + EscapeTableName(table) + " DROP CONSTRAINT " + EscapeColumnName(constraint);
		}

		public virtual string GetDropIndexStatement(string index)
		{
			// Takes only the index name; a product that needs another form overrides this virtual
			// method.
			return DROP + "INDEX " + EscapeColumnName(index);
		}

		public virtual string GetDropTriggerStatement(string trigger)
		{
			return DROP + "TRIGGER " + EscapeColumnName(trigger);
		}

		#endregion Statements
	}
}
