/*
 * Fills in the Oracle side of SqlStringHelper: type names, double-quote escaping, constraint
 * clause texts, DUAL as the dummy table, and the three statements whose form differs by product.
 * Builders and providers that receive this helper write Oracle syntax without any product checks
 * of their own.
 */
using System;
using System.Text;

namespace SolviTix.Common
{
	/// <summary>
	/// Oracle's SQL syntax (see SqlServerSqlStringHelper for SQL Server's).
	/// </summary>
	public class OracleSqlStringHelper : SqlStringHelper
	{
		public readonly string CREATE_TRIGGER = " CREATE OR REPLACE TRIGGER ";

		public OracleSqlStringHelper() : base()
		{
		}

		public override string TYPE_STRING { get { return "nvarchar2"; } }
		public override string TYPE_MEMO { get { return "nclob"; } }
		public override string TYPE_DOUBLE { get { return "binary_double"; } }
		public override string TYPE_FLOAT { get { return "binary_float"; } }
		/// <summary>
		/// Integer and long both map to number(10), and boolean maps to number(1), which matches
		/// the 1 and 0 that EscapeColumnValue writes for bools.
		/// </summary>
		public override string TYPE_INTEGER { get { return "number(10)"; } }
		public override string TYPE_LONG { get { return "number(10)"; } }
		public override string TYPE_BOOLEAN { get { return "number(1)"; } }
		public override string TYPE_BLOB { get { return "blob"; } }
		public override string TYPE_DATE { get { return "date"; } }
		public override string TYPE_TIMESTAMP { get { return "timestamp"; } }
		/// <summary>
		/// raw(16) holds the 16 bytes of a GUID.
		/// </summary>
		public override string TYPE_UNIQUE { get { return "raw(16)"; } }

		public override string TRIGGER_BEFORE { get { return " BEFORE "; } }
		public override string CONSTRAINT_OPTION_ON_DELETE_CASCADE { get { return " ON DELETE CASCADE "; } }
		// Oracle has no ON DELETE NO ACTION clause and no ON UPDATE clause: no action is its default.
		public override string CONSTRAINT_OPTION_ON_DELETE_NO_ACTION { get { return ""; } }
		public override string CONSTRAINT_OPTION_ON_UPDATE_CASCADE { get { return ""; } }
		public override string CONSTRAINT_OPTION_ON_UPDATE_NO_ACTION { get { return ""; } }
		/// <summary>
		/// Empty, so the ON PRIMARY option adds nothing to an Oracle constraint.
		/// </summary>
		public override string CONSTRAINT_OPTION_ON_PRIMARY { get { return ""; } }
		public override string CONSTRAINT_OPTION_ENABLE { get { return " ENABLE "; } }
		public override string CONSTRAINT_OPTION_DISABLE { get { return " DISABLE "; } }
		public override string CONSTRAINT_PRIMARY_KEY { get { return " PRIMARY KEY "; } }
		public override string CONSTRAINT_UNIQUE { get { return " UNIQUE "; } }

		public override string ESCAPE_COLUMNNAME_LEFT_CHARACTER { get { return "\""; } }
		public override string ESCAPE_COLUMNNAME_RIGHT_CHARACTER { get { return "\""; } }

		public override string DUMMY_TABLE { get { return "DUAL"; } }

		/// <summary>The rows index*pageSize+1 .. (index+1)*pageSize of the select, ordered by the id column.</summary>
		public override SelectSqlStatementBuilder GetPagedSql(SelectSqlStatementBuilder sqlBuilder, string columnId, int pageSize, int index, int count)
		{
			// Ordering, numbering and filtering are nested in three selects because Oracle assigns
			// ROWNUM as rows are returned. A ROWNUM beside the ORDER BY would number rows before
			// sorting, and a lower bound at the numbering level would return nothing. For pageSize
			// 20 and index 2, the outer filter keeps rn > 40 and rn <= 60, which are rows 41 to
			// 60.
			SelectSqlStatementBuilder ordered = new SelectSqlStatementBuilder(this);
			ordered.AddWildcard().AddFromClause(sqlBuilder, "t0").AddOrderByClause("t0", columnId, SelectSqlStatementBuilder.OrderDirection.ASC);
			SelectSqlStatementBuilder numbered = new SelectSqlStatementBuilder(this);
			numbered.AddWildcard("t1").AddValueColumn("ROWNUM", "rn").AddFromClause(ordered, "t1");
			SelectSqlStatementBuilder sqlRet = new SelectSqlStatementBuilder(this);
			sqlRet.AddWildcard().AddFromClause(numbered, "t2")
				.AddWhereClauseColumnValue("t2", "rn", SelectSqlStatementBuilder.Operators.GreaterThan, pageSize * index, SelectSqlStatementBuilder.Operators.AND)
				.AddWhereClauseColumnValue("t2", "rn", SelectSqlStatementBuilder.Operators.LessEqual, pageSize * (index + 1), SelectSqlStatementBuilder.Operators.AND);
			return sqlRet;
		}

		public override string CreateAsSelectStatement(string targetTable, string selectPart, string fromPart)
		{
			StringBuilder sql = new StringBuilder();
			// Writes CREATE TABLE name AS, then the select and from parts joined by a single
			// space, so the two parts must together form a complete query.
			sql.Append(CREATE).Append("TABLE ").Append(EscapeTableName(targetTable)).Append(AS);
			sql.Append(selectPart).Append(" ").Append(fromPart);
			return sql.ToString();
		}

		public override string GetNextKeyStatement(string tableName, string column)
		{
			StringBuilder sql = new StringBuilder();
			// NVL turns the MAX of an empty table, which is NULL, into 1; otherwise the next key
			// is the largest plus one, so a table T whose largest ID is 7 gets SELECT
			// NVL(MAX("ID")+1,1) FROM "T", returning 8.
			sql.Append(SELECT).Append("NVL(MAX(").Append(EscapeColumnName(column)).Append(")+1,1)").Append(FROM).Append(EscapeTableName(tableName));
			return sql.ToString();
		}
	}
}
