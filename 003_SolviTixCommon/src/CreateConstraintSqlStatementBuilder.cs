/*
 * Turns fluent setter calls into DDL and DML text for one SQL product. Each builder collects table
 * names, columns, values or options in its fields and writes the statement only when ToString is
 * called, so setters may come in any order and repeated ToString calls give the same text. Every
 * keyword, type name, escape character and value literal comes from the SqlStringHelper handed to
 * the constructor, so the same builder calls produce Oracle or other syntax depending on that
 * helper. Names are escaped either as they are added (insert, delete) or while the statement is
 * written (constraint, create table), and nothing is sent to a database here.
 */
using System.Collections.Generic;
using System.Text;

namespace SolviTix.Common
{
	/// <summary>
	/// Builds ALTER TABLE ... ADD CONSTRAINT for a primary key, unique constraint or foreign key.
	/// </summary>
	public class CreateConstraintSqlStatementBuilder : SqlStatementBuilder
	{
		/// <summary>
		/// Chooses the body that ToString writes after the constraint name; a builder whose type is
		/// never set writes a primary key, because PrimaryKey is the enum's default value.
		/// </summary>
		public enum ConstraintType
		{
			PrimaryKey,
			Unique,
			ForeignKey
		}

		/// <summary>
		/// Each option appends the helper's text for it after the body, in the order added; options
		/// whose helper text is empty, as several are for Oracle, add nothing to the statement.
		/// </summary>
		public enum ConstraintOption
		{
			OnPrimary,
			OnDeleteCascade,
			OnDeleteNoAction,
			OnUpdateCascade,
			OnUpdateNoAction,
			Enable,
			Disable
		}

		private string _table;
		private string _id;
		private string _refTable;
		private ConstraintType _type;
		/// <summary>
		/// Key columns are kept raw and escaped only in ToString; AddColumns appends, so calling it
		/// twice widens the key rather than replacing it.
		/// </summary>
		private readonly List<string> _columns = new List<string>();
		private readonly List<string> _refColumns = new List<string>();
		private readonly List<ConstraintOption> _options = new List<ConstraintOption>();

		public CreateConstraintSqlStatementBuilder(SqlStringHelper helper) : base(helper)
		{
		}

		public CreateConstraintSqlStatementBuilder SetTable(string table)
		{
			_table = table;
			return this;
		}

		/// <summary>The name the constraint gets in the database.</summary>
		public CreateConstraintSqlStatementBuilder SetId(string id)
		{
			_id = id;
			return this;
		}

		public CreateConstraintSqlStatementBuilder SetConstraintType(ConstraintType type)
		{
			_type = type;
			return this;
		}

		public CreateConstraintSqlStatementBuilder AddColumns(string[] columns)
		{
			_columns.AddRange(columns);
			return this;
		}

		public CreateConstraintSqlStatementBuilder SetRefTable(string refTable)
		{
			_refTable = refTable;
			return this;
		}

		public CreateConstraintSqlStatementBuilder AddRefColumns(string[] columns)
		{
			_refColumns.AddRange(columns);
			return this;
		}

		public CreateConstraintSqlStatementBuilder AddConstraintOption(ConstraintOption option)
		{
			_options.Add(option);
			return this;
		}

		/// <summary>
		/// Writes the columns as a bracketed list passed through AppendList with the column
		/// separator, each name escaped by the helper; with the Oracle helper a single column ID
		/// becomes ("ID").
		/// </summary>
		private string ColumnList(List<string> columns)
		{
			StringBuilder sql = new StringBuilder(SqlStringHelper.OPEN_BRACKET);
			List<string> escaped = columns.ConvertAll(c => SqlStringHelper.EscapeColumnName(c));
			AppendList(sql, escaped, SqlStringHelper.COLUMN_SEPARATOR);
			return sql.Append(SqlStringHelper.CLOSED_BRACKET).ToString();
		}

		/// <summary>
		/// Maps an option to the helper's clause text; Disable and any value outside the enum fall
		/// to the default branch and write the disable clause.
		/// </summary>
		private string Option(ConstraintOption option)
		{
			switch (option)
			{
				case ConstraintOption.OnPrimary: return SqlStringHelper.CONSTRAINT_OPTION_ON_PRIMARY;
				case ConstraintOption.OnDeleteCascade: return SqlStringHelper.CONSTRAINT_OPTION_ON_DELETE_CASCADE;
				case ConstraintOption.OnDeleteNoAction: return SqlStringHelper.CONSTRAINT_OPTION_ON_DELETE_NO_ACTION;
				case ConstraintOption.OnUpdateCascade: return SqlStringHelper.CONSTRAINT_OPTION_ON_UPDATE_CASCADE;
				case ConstraintOption.OnUpdateNoAction: return SqlStringHelper.CONSTRAINT_OPTION_ON_UPDATE_NO_ACTION;
				case ConstraintOption.Enable: return SqlStringHelper.CONSTRAINT_OPTION_ENABLE;
				default: return SqlStringHelper.CONSTRAINT_OPTION_DISABLE;
			}
		}

		public override string ToString()
		{
			// The constraint name goes through the column escaper, so it gets the same quote
			// characters as a column. With the Oracle helper, table T, id PK_T, type PrimaryKey
			// and column ID give ALTER TABLE "T" ADD CONSTRAINT "PK_T" PRIMARY KEY ("ID").
			StringBuilder sql = new StringBuilder("ALTER TABLE ");
			sql.Append(SqlStringHelper.EscapeTableName(_table)).Append(" ADD CONSTRAINT ").Append(SqlStringHelper.EscapeColumnName(_id));
			switch (_type)
			{
				case ConstraintType.PrimaryKey:
					sql.Append(SqlStringHelper.CONSTRAINT_PRIMARY_KEY).Append(ColumnList(_columns));
					break;
				case ConstraintType.Unique:
					sql.Append(SqlStringHelper.CONSTRAINT_UNIQUE).Append(ColumnList(_columns));
					break;
				case ConstraintType.ForeignKey:
					// The FOREIGN KEY keyword is written directly rather than taken from the
					// helper, and the reference table and columns are read only in this branch, so
					// SetRefTable and AddRefColumns matter only for foreign keys.
					sql.Append(" FOREIGN KEY ").Append(ColumnList(_columns)).Append(" REFERENCES ")
						.Append(SqlStringHelper.EscapeTableName(_refTable)).Append(ColumnList(_refColumns));
					break;
			}
			// Every added option is written, duplicates included, in the order it was added.
			foreach (ConstraintOption option in _options)
			{
				// The ON [PRIMARY] file group belongs to keys and unique constraints only.
				if (option == ConstraintOption.OnPrimary && _type == ConstraintType.ForeignKey)
					continue;
				sql.Append(Option(option));
			}
			return sql.ToString();
		}
	}

	/// <summary>
	/// Builds INSERT INTO table (columns) VALUES (values).
	/// </summary>
	public class InsertSqlStatementBuilder : SqlStatementBuilder
	{
		private string _tableName;
		private readonly List<string> _columns = new List<string>();
		private readonly List<string> _values = new List<string>();

		public InsertSqlStatementBuilder(SqlStringHelper helper) : base(helper)
		{
		}

		public InsertSqlStatementBuilder SetTable(string tableName)
		{
			_tableName = tableName;
			return this;
		}

		/// <summary>
		/// Column and value are escaped and stored together, so the two lists always keep the same
		/// length and pairing; a null or DBNull value becomes the helper's NULL literal.
		/// </summary>
		public InsertSqlStatementBuilder AddColumnValue(string column, object value)
		{
			_columns.Add(SqlStringHelper.EscapeColumnName(column));
			_values.Add(SqlStringHelper.EscapeColumnValue(value));
			return this;
		}

		public override string ToString()
		{
			// With the Oracle helper, AddColumnValue("NAME", "O'Hara") puts "NAME" in the
			// bracketed column list and 'O''Hara' in the bracketed value list at the same
			// position.
			StringBuilder sql = new StringBuilder("INSERT INTO ");
			sql.Append(SqlStringHelper.EscapeTableName(_tableName)).Append(" ").Append(SqlStringHelper.OPEN_BRACKET);
			AppendList(sql, _columns, SqlStringHelper.COLUMN_SEPARATOR);
			sql.Append(SqlStringHelper.CLOSED_BRACKET).Append(" VALUES ").Append(SqlStringHelper.OPEN_BRACKET);
			AppendList(sql, _values, SqlStringHelper.COLUMN_SEPARATOR);
			return sql.Append(SqlStringHelper.CLOSED_BRACKET).ToString();
		}
	}

	/// <summary>
	/// Builds DELETE FROM table [WHERE ...]; where clauses are joined by the link each names.
	/// </summary>
	public class DeleteSqlStatementBuilder : SqlStatementBuilder
	{
		private string _tableName;
		private readonly List<string> _whereClauseBuffer = new List<string>();

		public DeleteSqlStatementBuilder(SqlStringHelper helper) : base(helper)
		{
		}

		public DeleteSqlStatementBuilder SetTable(string tableName)
		{
			_tableName = tableName;
			return this;
		}

		public DeleteSqlStatementBuilder AddWhereClauseColumnValue(string column, SelectSqlStatementBuilder.Operators compareOp, object value, SelectSqlStatementBuilder.Operators link)
		{
			StringBuilder clause = new StringBuilder();
			// The link operator is written only before the second and later clauses, so the first
			// clause never starts with a link.
			if (_whereClauseBuffer.Count > 0 && link != SelectSqlStatementBuilder.Operators.None)
				clause.Append(SelectSqlStatementBuilder.GetOperator(SqlStringHelper, link));
			clause.Append(SqlStringHelper.EscapeColumnName(column));
			// A null or DBNull value writes IS NULL after the column and ignores compareOp
			// entirely.
			if (value == null || value == System.DBNull.Value)
				clause.Append(SqlStringHelper.EXPRESSION_NULL);
			else
				clause.Append(SelectSqlStatementBuilder.GetOperator(SqlStringHelper, compareOp)).Append(SqlStringHelper.EscapeColumnValue(value));
			_whereClauseBuffer.Add(clause.ToString());
			return this;
		}

		public override string ToString()
		{
			// Clauses are appended one after another after WHERE, relying on each clause's own
			// link text for separation; with no clauses the statement carries no condition and
			// applies to the whole table.
			StringBuilder sql = new StringBuilder("DELETE");
			sql.Append(SqlStringHelper.FROM).Append(SqlStringHelper.EscapeTableName(_tableName));
			if (_whereClauseBuffer.Count > 0)
			{
				sql.Append(SqlStringHelper.WHERE);
				foreach (string clause in _whereClauseBuffer)
					sql.Append(clause);
			}
			return sql.ToString();
		}
	}

	/// <summary>
	/// Builds CREATE TABLE table (column type [NOT] NULL, ...) from TableColumnInfo descriptions.
	/// </summary>
	public class CreateTableSqlStatementBuilder : SqlStatementBuilder
	{
		private string _tableName;
		private readonly List<TableColumnInfo> _columns = new List<TableColumnInfo>();

		public CreateTableSqlStatementBuilder(SqlStringHelper helper) : base(helper)
		{
		}

		public CreateTableSqlStatementBuilder SetTable(string tableName)
		{
			_tableName = tableName;
			return this;
		}

		public CreateTableSqlStatementBuilder AddColumns(TableColumnInfo[] columns)
		{
			_columns.AddRange(columns);
			return this;
		}

		/// <summary>
		/// Returns the helper's type name for the column. Any data type not listed falls to the
		/// string type with a length: Size when positive and 255 otherwise, so on Oracle Size 0
		/// gives nvarchar2(255) and Size 40 gives nvarchar2(40).
		/// </summary>
		private string TypeName(TableColumnInfo column)
		{
			switch (column.DataType)
			{
				case TableColumnInfo.ColumnDataType.DBLong: return SqlStringHelper.TYPE_LONG;
				case TableColumnInfo.ColumnDataType.DBInteger: return SqlStringHelper.TYPE_INTEGER;
				case TableColumnInfo.ColumnDataType.DBBoolean: return SqlStringHelper.TYPE_BOOLEAN;
				case TableColumnInfo.ColumnDataType.DBFloat: return SqlStringHelper.TYPE_FLOAT;
				case TableColumnInfo.ColumnDataType.DBDouble: return SqlStringHelper.TYPE_DOUBLE;
				case TableColumnInfo.ColumnDataType.DBBlob: return SqlStringHelper.TYPE_BLOB;
				case TableColumnInfo.ColumnDataType.DBMemo: return SqlStringHelper.TYPE_MEMO;
				case TableColumnInfo.ColumnDataType.DBDate: return SqlStringHelper.TYPE_DATE;
				case TableColumnInfo.ColumnDataType.DBUnique: return SqlStringHelper.TYPE_UNIQUE;
				case TableColumnInfo.ColumnDataType.DbTimestamp: return SqlStringHelper.TYPE_TIMESTAMP;
				default:
					return SqlStringHelper.TYPE_STRING + SqlStringHelper.OPEN_BRACKET + (column.Size > 0 ? column.Size : 255) + SqlStringHelper.CLOSED_BRACKET;
			}
		}

		public override string ToString()
		{
			// Each column becomes its escaped name, its type and NULL or NOT NULL from AllowNull;
			// with the Oracle helper an integer column ID without nulls gives "ID" number(10) NOT
			// NULL.
			List<string> definitions = _columns.ConvertAll(c => SqlStringHelper.EscapeColumnName(c.Id) + " " + TypeName(c) + (c.AllowNull ? " NULL" : " NOT NULL"));
			StringBuilder sql = new StringBuilder("CREATE TABLE ");
			sql.Append(SqlStringHelper.EscapeTableName(_tableName)).Append(" ").Append(SqlStringHelper.OPEN_BRACKET);
			AppendList(sql, definitions, SqlStringHelper.COLUMN_SEPARATOR);
			return sql.Append(SqlStringHelper.CLOSED_BRACKET).ToString();
		}
	}
}
