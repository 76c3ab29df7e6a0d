/*
 * Supplies the SQL Server form of the SQL text that the shared SqlStringHelper base produces, by
 * overriding its type names, constraint keywords, identifier brackets and operators. It also
 * builds statements whose syntax is specific to SQL Server: a paged select made of nested TOP
 * queries, SELECT ... INTO copies, a MAX+1 next-key query and a catalog query listing foreign
 * keys. Each SelectSqlStatementBuilder it creates is given this helper, so nested statements are
 * rendered in the same dialect.
 */
using System;
using System.Text;

namespace SolviTix.Common
{
	public class SqlServerSqlStringHelper : SqlStringHelper
	{
		/// <summary>
		/// Constructs a new SqlServerSqlStringHelper.
		/// </summary>
		public SqlServerSqlStringHelper() : base()
		{
		}
		public readonly string INTO = " INTO ";  //FROM is missing in end on purpose
		public readonly string CREATE_TRIGGER = " CREATE TRIGGER ";

		#region Constants

		#region DataTypes

		public override string TYPE_STRING
		{
			get { return "nvarchar"; }
		}

		public override string TYPE_MEMO
		{
			get { return "ntext"; }
		}

		public override string TYPE_DOUBLE
		{
			get { return "float"; }
		}

		public override string TYPE_FLOAT
		{
			get { return "real"; }
		}

		public override string TYPE_INTEGER
		{
			get { return "int"; }
		}

		public override string TYPE_LONG
		{
			get { return "int"; }
		}

		public override string TYPE_BOOLEAN
		{
			get { return "bit"; }
		}

		public override string TYPE_BLOB
		{
			get { return "image"; }
		}

		public override string TYPE_DATE
		{
			get { return "datetime"; }
		}

		public override string TYPE_TIMESTAMP
		{
			get { return "datetime"; }
		}

		public override string TYPE_UNIQUE
		{
			get { return "UniqueIdentifier"; }
		}

		#endregion DataTypes

		#region Delimitter


		public override string TRIGGER_BEFORE	
		{	
			get { return " FOR "; }
		}
	
		public override string CONSTRAINT_OPTION_ON_DELETE_CASCADE	
		{	
			get { return " ON DELETE CASCADE "; }
		}
	
		public override string CONSTRAINT_OPTION_ON_DELETE_NO_ACTION	
		{	
			get { return " ON DELETE NO ACTION "; }
		}

		public override string CONSTRAINT_OPTION_ON_UPDATE_CASCADE	
		{	
			get { return " ON UPDATE CASCADE "; }
		}
	
		public override string CONSTRAINT_OPTION_ON_UPDATE_NO_ACTION	
		{	
			get { return " ON UPDATE NO ACTION "; }
		}

		public override string CONSTRAINT_OPTION_ON_PRIMARY	
		{	
			get { return " ON [PRIMARY] "; }
		}

		public override string CONSTRAINT_OPTION_ENABLE	
		{	
			get { return ""; }
		}
	
		public override string CONSTRAINT_OPTION_DISABLE	
		{	
			get { return ""; }
		} 
		
			
		public override string CONSTRAINT_PRIMARY_KEY	
		{	
			get { return " PRIMARY KEY CLUSTERED "; }
		}
	
		public override string CONSTRAINT_UNIQUE	
		{	
			get { return " UNIQUE NONCLUSTERED "; }
		}
		#endregion Delimitter
		#endregion Constants

		/// <summary>
		/// Builds a statement that lists the foreign key relations of the given column of a table.
		/// </summary>
		/// <param name="table">The name of the referencing table.</param>
		/// <param name="field">The name of the referencing column.</param>
		/// <returns>The sql statement.</returns>
		public static string GetRelations(string table, string field )
		{
			StringBuilder sql = new StringBuilder();
			// The WHERE clause holds {0} and {1} placeholders that String.Format fills with the
			// table and column names. The result is one row per foreign key column, with the
			// referenced table and column resolved by name from sys.foreign_keys and
			// sys.foreign_key_columns.
			sql.Append("SELECT")
				.Append(" f.name AS ForeignKey,")
				.Append(" OBJECT_NAME (f.parent_object_id) TableName,")
				.Append(" COL_NAME	(fc.parent_object_id,fc.parent_column_id) AS ColumnName,")
				.Append(" OBJECT_NAME (f.referenced_object_id) AS ReferenceTableName,")
				.Append(" COL_NAME	(fc.referenced_object_id,fc.referenced_column_id)	AS	ReferenceColumnName")
				.Append(" ")
				.Append("FROM")
				.Append(" sys.foreign_keys AS f")
				.Append(" ")
				.Append(" INNER JOIN sys.foreign_key_columns AS fc")
				.Append(" ON	f.OBJECT_ID		=	fc.constraint_object_id")
				.Append(" INNER JOIN sys.objects AS o")
				.Append(" ON	o.OBJECT_ID		=	fc.referenced_object_id")
				.Append(" WHERE OBJECT_NAME (f.parent_object_id) = '{0}' AND COL_NAME	(fc.parent_object_id,fc.parent_column_id) = '{1}'");
			string fullSQL = String.Format(
						sql.ToString()
						,EscapeLiteral(table)
						,EscapeLiteral(field)
					);
			return fullSQL;

		}

		/// <summary>
		/// Doubles each single quote so the value stays inside its T-SQL string literal; for
		/// example O'Brien becomes O''Brien. A null stays null, and String.Format then inserts it
		/// as an empty string.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}


		#region Methods for strings

		#region Escaping

		/// <summary>
		/// Square brackets delimit identifiers in T-SQL, so a reserved word such as Order can be
		/// used as [Order].
		/// </summary>
		public override string ESCAPE_COLUMNNAME_LEFT_CHARACTER
		{
			get { return "["; }
		}

		public override string ESCAPE_COLUMNNAME_RIGHT_CHARACTER
		{
			get { return "]"; }
		}

		#endregion Escaping

		#region Operators

		public override string OPERATOR_NOT_EQUAL
		{
			get { return "!="; }
		}

		#endregion Operators

		#region Sql-Server specific settings

		public override string DUMMY_TABLE
		{
			get
			{
				return "";
			}
		}

		#endregion Sql-Server specific settings

		#endregion Methods for strings

		#region Methods for sql statements
		/// <summary>
		/// Creates a new select statement object that returns page records from the given sqlBuilder.
		/// </summary>
		/// <param name="sqlBuilder">The sql builder that provides the data to be in the return page.</param>
		/// <param name="columnId">The column name which the result should be order by.</param>
		/// <param name="pageSize">The number of records returned on each page.</param>
		/// <param name="index">The index of the page requested.</param>
		/// <returns>The sql statement to retrieve the page records.</returns>
		public override SelectSqlStatementBuilder GetPagedSql(SelectSqlStatementBuilder sqlBuilder, string columnId, int pageSize, int index, int count)
		{
			SelectSqlStatementBuilder sqlRet = new SelectSqlStatementBuilder(this);
			SelectSqlStatementBuilder subsql = new SelectSqlStatementBuilder(this);
			SelectSqlStatementBuilder subsubsql = new SelectSqlStatementBuilder(this);

			// The innermost query keeps the first (index + 1) * pageSize rows. The middle query
			// takes the tail of those rows in reverse order, and the outer query restores
			// ascending order.
			int numberOfRecords = pageSize * (index + 1);
			int subsubsqlTopNumber; 
			if (index == 0) //1. Seite
			{
				subsubsqlTopNumber = pageSize;
			}
			else
			{
				// count / pageSize is integer division, so Round changes nothing. For example,
				// with count 25 and pageSize 10 this gives 2, so page index 2 is treated as the
				// last page.
				int maxSide = (int)Math.Round(Convert.ToDouble(count / pageSize), 0);
				if (index == maxSide)  //Letzte Seite
				{
					// Continuing the example, the last page takes 25 % 10 = 5 rows, which are rows
					// 21 to 25 of the first 30.
					subsubsqlTopNumber = count % pageSize;
				}
				else
				{
					subsubsqlTopNumber = pageSize;
				}
			}
			subsql.AddWildcard().AddTop(numberOfRecords).AddFromClause(sqlBuilder, "t0").AddOrderByClause("t0", columnId, SelectSqlStatementBuilder.OrderDirection.ASC);
			subsubsql.AddWildcard()
				.AddTop(subsubsqlTopNumber)
				.AddFromClause(subsql, "t1")
				.AddOrderByClause("t1", columnId, SelectSqlStatementBuilder.OrderDirection.DESC);
			sqlRet.AddWildcard().AddFromClause(subsubsql, "t2").AddOrderByClause("t2", columnId);
			return sqlRet;
		}
		#endregion Methods for sql statements

		#region Specific SQL Statements
		public override string CreateAsSelectStatement(string targetTable, string selectPart, string fromPart)
		{
			StringBuilder sql = new StringBuilder();
			// The result is the select part, then INTO and the escaped target table, then
			// fromPart. The caller's fromPart must therefore begin with its own FROM keyword.
			sql.Append(selectPart).Append(INTO);
			sql.Append(EscapeTableName(targetTable));
			sql.Append(" ").Append(fromPart);
			return sql.ToString();
		}
		#endregion Specific SQL Statements



		#region calculated IDs

		public override string GetNextKeyStatement(string tableName, string column)
		{
			StringBuilder sql = new StringBuilder();
			// The ODBC escape {fn IFNULL(...)} returns 1 when the table has no rows, because MAX
			// is then NULL; otherwise it returns the highest value plus one, for example 42 when
			// the maximum is 41.
			sql.Append(SELECT).Append("{fn IFNULL(MAX(").Append(EscapeColumnName(column)).Append(")+1,1)}").Append(FROM).Append(" ").Append(EscapeTableName(tableName));
			return sql.ToString();
		}

		#endregion calculated IDs
	}
}
