/*
 * Builds SQL SELECT statements step by step. Each Add method formats one fragment through the
 * shared SqlStringHelper, appends it to one of seven string lists (columns, FROM, joins, WHERE,
 * GROUP BY, HAVING, ORDER BY) and returns the builder, so calls can be chained. Nothing is
 * assembled until ToString, which joins SelectPart and FromPart in a fixed clause order, so Add
 * calls for different clauses may come in any order, while entries in one list keep their call
 * order. Keywords, operators, brackets, separators and escaping all come from the helper, which
 * therefore sets the dialect and the spacing of the output. Subqueries are embedded as the text
 * another builder's ToString returns at the moment of the call. The static Get methods map the
 * enums to helper strings and build criteria strings that callers can pass back in through the
 * raw-condition methods.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace SolviTix.Common
{
  /// <summary>
  /// Accumulates escaped fragments per clause and renders them on ToString; the helper handed to
  /// the base constructor supplies every keyword and escape rule used below.
  /// </summary>
  public class SelectSqlStatementBuilder : SqlStatementBuilder
  {
    /// <summary>
    /// Covers two roles: comparison and subquery operators (In through LessEqual) that sit between
    /// a column and its operand, and link operators (AND, OR, AND_NOT) that are prepended to a
    /// WHERE, GROUP BY or HAVING fragment. None means "no link"; GetOperator has no case for it and
    /// throws, so the Add methods test for None before calling GetOperator.
    /// </summary>
    public enum Operators
    {
      None = 0,
      In = 1,
      NotIn = 2,
      Exists = 3,
      NotExists = 4,
      IsEqual = 5,
      NotEqual = 6,
      GreaterThan = 7,
      GreaterEqual = 8,
      LessThan = 9,
      LessEqual = 10,
      AND = 11,
      OR = 12,
      AND_NOT =13
    }

    /// <summary>
    /// Mapped to helper function names by GetFunction; any other value makes GetFunction throw.
    /// </summary>
    public enum Functions
    {
      Count = 0,
      Coalesce = 1,
      Max = 2
    }

    /// <summary>
    /// Rendered by GetExpression and appended directly after a column or criteria text.
    /// </summary>
    public enum Expressions
    {
      NotIsNull = 0,
      IsNull = 1
    }

    /// <summary>
    /// GetJoinType has no case for None, so passing it to any AddJoin overload throws an
    /// ArgumentException.
    /// </summary>
    public enum JoinType
    {
      None =-666,
      InnerJoin =0,
      FullJoin = 4,
      LeftOuterJoin = 1,
      RightOuterJoin = 2
    }

    /// <summary>
    /// Turned into the helper's direction keyword by GetOrderDirection and appended after the ORDER
    /// BY column.
    /// </summary>
    public enum OrderDirection
    {
      ASC = 0,
      DESC = 1
    }

    /// <summary>
    /// Select-list entries, already escaped and aliased; SelectPart joins them with
    /// COLUMN_SEPARATOR.
    /// </summary>
    private IList<string> _columnList;
    /// <summary>
    /// Join headers, single ON conditions and AND connectors are stored as separate entries and
    /// concatenated with no separator, so the spacing between them comes only from the helper
    /// strings inside each entry.
    /// </summary>
    private IList<string> _joinClauseBuffer;
    /// <summary>
    /// Entries are concatenated without separators; the link operator that an Add method prepends
    /// is the only connector between two conditions.
    /// </summary>
    private IList<string> _whereClauseBuffer;
    /// <summary>
    /// Table, aliased table or bracketed subquery entries, joined with TABLE_SEPARATOR after the
    /// FROM keyword.
    /// </summary>
    private IList<string> _fromClauseBuffer;
    /// <summary>
    /// Rendered after GROUP BY, joined with COLUMN_SEPARATOR like the group-by and order-by lists.
    /// </summary>
    private IList<string> _havingClause;
    private IList<string> _orderByClause;
    private IList<string> _groupByClause;
    /// <summary>
    /// Zero means no TOP clause; any other value is written after the TOP keyword as-is.
    /// </summary>
    private int _top;
    /// <summary>
    /// Once set by AddDistinct, no method clears it again.
    /// </summary>
    private bool _distinct;

    /// <summary>
    /// Starts with every list empty, no TOP and no DISTINCT.
    /// </summary>
    public SelectSqlStatementBuilder(SqlStringHelper helper)
      : base(helper)
    {
      this._columnList = new List<string>();
      this._joinClauseBuffer = new List<string>();
      this._whereClauseBuffer = new List<string>();
      this._fromClauseBuffer = new List<string>();
      this._havingClause = new List<string>();
      this._orderByClause = new List<string>();
      this._groupByClause = new List<string>();
    }

    /// <summary>
    /// Copies each list into a new List holding the same fragment strings, so conditions or columns
    /// added to the copy do not appear in the source builder; the helper itself is shared.
    /// </summary>
    public SelectSqlStatementBuilder(SelectSqlStatementBuilder select) :
            base(select.SqlStringHelper)
    {
      this._columnList = new List<string>(select._columnList);
      this._joinClauseBuffer = new List<string>(select._joinClauseBuffer);
      this._whereClauseBuffer = new List<string>(select._whereClauseBuffer);
      this._fromClauseBuffer = new List<string>(select._fromClauseBuffer);
      this._havingClause = new List<string>(select._havingClause);
      this._orderByClause = new List<string>(select._orderByClause);
      this._groupByClause = new List<string>(select._groupByClause);
      this._top = select._top;
      this._distinct = select._distinct;

    }

    /// <summary>
    /// Makes SelectPart emit DISTINCT right after SELECT.
    /// </summary>
    public SelectSqlStatementBuilder AddDistinct()
    {
      this._distinct = true;
      return this;
    }
    /// <summary>
    /// Passing 0 switches TOP off again; negative values are not rejected and are emitted
    /// unchanged.
    /// </summary>
    public SelectSqlStatementBuilder AddTop(int number)
    {
      this._top = number;
      return this;
    }
    /// <summary>
    /// Uses only column.Name, not its table name, unlike AddColumn(IDataColumn). The space is
    /// appended before the alias check, so an empty alias leaves a trailing space on the entry.
    /// </summary>
    public SelectSqlStatementBuilder AddColumn(IDataColumn column, string alias)
    {
      StringBuilder columnSql = new StringBuilder();
      columnSql.Append(this.SqlStringHelper.EscapeColumnName(column.Name)).Append(" ");
      if (!string.IsNullOrEmpty(alias))
      {
        columnSql.Append(this.SqlStringHelper.EscapeColumnName(alias));
      }
      _columnList.Add(columnSql.ToString());
      return this;
    }

    /// <summary>
    /// Delegates to the table-qualified overload with an empty alias, so no alias is written.
    /// </summary>
    public SelectSqlStatementBuilder AddFunction(IDataColumn column, Functions function)
    {
      this.AddFunction(column.TableName, column.Name, function, string.Empty);
      return this;
    }
    public SelectSqlStatementBuilder AddFunction(IDataColumn column, Functions function, string alias)
    {
      this.AddFunction(column.TableName, column.Name, function, alias);
      return this;
    }
    /// <summary>
    /// Binds to the (string, Functions, string) overload rather than the table-qualified one,
    /// because the second argument is a Functions value; the column therefore stays unqualified.
    /// </summary>
    public SelectSqlStatementBuilder AddFunction(string column, Functions function)
    {
      this.AddFunction(column, function, string.Empty);
      return this;
    }
    public SelectSqlStatementBuilder AddFunction(string tableName, string column, Functions function)
    {
      this.AddFunction(tableName, column, function, string.Empty);
      return this;
    }
    /// <summary>
    /// Writes function name, bracketed qualified column and then the escaped alias, with no space
    /// added here between the closing bracket and the alias. For Count, "Orders", "Id" and alias
    /// "n" the entry is FUNCTION_COUNT, OPEN_BRACKET, escaped Orders.Id, CLOSED_BRACKET, escaped n.
    /// </summary>
    public SelectSqlStatementBuilder AddFunction(string tableName, string column, Functions function, string alias)
    {
      StringBuilder columnSql = new StringBuilder();
      string functionString = GetFunction(this.SqlStringHelper, function);
      columnSql.Append(functionString);
      columnSql.Append(this.SqlStringHelper.OPEN_BRACKET).Append(this.SqlStringHelper.EscapeColumnName(tableName, column)).Append(this.SqlStringHelper.CLOSED_BRACKET);
      if (!string.IsNullOrEmpty(alias))
      {
        columnSql.Append(this.SqlStringHelper.EscapeColumnName((alias)));
      }
      _columnList.Add(columnSql.ToString());
      return this;
    }
    /// <summary>
    /// Same shape as the table-qualified overload, but the column is escaped without a table
    /// prefix.
    /// </summary>
    public SelectSqlStatementBuilder AddFunction(string column, Functions function, string alias)
    {
      StringBuilder columnSql = new StringBuilder();
      string functionString = GetFunction(this.SqlStringHelper, function);
      columnSql.Append(functionString);
      columnSql.Append(this.SqlStringHelper.OPEN_BRACKET).Append(this.SqlStringHelper.EscapeColumnName(column)).Append(this.SqlStringHelper.CLOSED_BRACKET);
      if (!string.IsNullOrEmpty(alias))
      {
        columnSql.Append(this.SqlStringHelper.EscapeColumnName(alias));
      }
      _columnList.Add(columnSql.ToString());
      return this;
    }

    /// <summary>
    /// Adds one entry per column, each qualified with its own table name; an empty array adds
    /// nothing.
    /// </summary>
    public SelectSqlStatementBuilder AddColumn(IDataColumn[] columns)
    {
      foreach (IDataColumn column in columns)
      {
        _columnList.Add(this.SqlStringHelper.EscapeColumnName(column.TableName, column.Name));
      }
      return this;
    }
    /// <summary>
    /// The wildcard is added unescaped, selecting every column of every source.
    /// </summary>
    public SelectSqlStatementBuilder AddWildcard()
    {
      _columnList.Add(this.SqlStringHelper.COLUMN_WILDCARD);
      return this;
    }
    /// <summary>
    /// Produces escaped table name, TABLE_COLUMN_SEPARATOR and wildcard, limiting the wildcard to
    /// one table or alias.
    /// </summary>
    public SelectSqlStatementBuilder AddWildcard(string tableName)
    {
      StringBuilder columnSql = new StringBuilder();
      columnSql.Append(this.SqlStringHelper.EscapeTableName(tableName)).Append(this.SqlStringHelper.TABLE_COLUMN_SEPARATOR).Append(this.SqlStringHelper.COLUMN_WILDCARD);
      _columnList.Add(columnSql.ToString());
      return this;
    }
    /// <summary>
    /// Wraps the wildcard in the chosen function; with Functions.Count this yields a row-count
    /// column.
    /// </summary>
    public SelectSqlStatementBuilder AddWildcardFunction(Functions function)
    {
      StringBuilder columnSql = new StringBuilder();
      string functionString = GetFunction(this.SqlStringHelper, function);
      columnSql.Append(functionString);
      columnSql.Append(this.SqlStringHelper.OPEN_BRACKET).Append(this.SqlStringHelper.COLUMN_WILDCARD).Append(this.SqlStringHelper.CLOSED_BRACKET);
      _columnList.Add(columnSql.ToString());
      return this;

    }

    /// <summary>
    /// Escapes the name without a table prefix, so it must be unambiguous across the joined
    /// sources.
    /// </summary>
    public SelectSqlStatementBuilder AddColumn(string column)
    {
      _columnList.Add(this.SqlStringHelper.EscapeColumnName(column));
      return this;
    }


    /// <summary>
    /// Same as the IDataColumn alias overload: an empty alias still leaves the trailing space.
    /// </summary>
    public SelectSqlStatementBuilder AddColumn(string column, string alias)
    {
      StringBuilder columnSql = new StringBuilder();
      columnSql.Append(this.SqlStringHelper.EscapeColumnName(column)).Append(" ");
      if (!string.IsNullOrEmpty(alias))
      {
        columnSql.Append(this.SqlStringHelper.EscapeColumnName(alias));
      }
      _columnList.Add(columnSql.ToString());
      return this;
    }
    /// <summary>
    /// Escapes table and column together through the two-argument EscapeColumnName.
    /// </summary>
    public SelectSqlStatementBuilder AddTableColumn(string tableName, string column)
    {
      _columnList.Add(this.SqlStringHelper.EscapeColumnName(tableName, column));
      return this;
    }
    /// <summary>
    /// Qualified variant of the aliased column; the alias is only written when non-empty.
    /// </summary>
    public SelectSqlStatementBuilder AddTableColumn(string tableName, string column, string alias)
    {
      StringBuilder columnSql = new StringBuilder();
      columnSql.Append(this.SqlStringHelper.EscapeColumnName(tableName, column)).Append(" ");
      if (!string.IsNullOrEmpty(alias))
      {
        columnSql.Append(this.SqlStringHelper.EscapeColumnName(alias));
      }
      _columnList.Add(columnSql.ToString());
      return this;
    }
    /// <summary>
    /// Unlike AddColumn(IDataColumn, string), this form qualifies the column with its table name.
    /// </summary>
    public SelectSqlStatementBuilder AddColumn(IDataColumn column)
    {
      this.AddTableColumn(column.TableName, column.Name);
      return this;
    }
    /// <summary>
    /// The value is escaped as a literal through EscapeColumnValue, so it is selected as a
    /// constant; the alias is always appended, with no empty check.
    /// </summary>
    public SelectSqlStatementBuilder AddStringValueColumn(string value, string alias)
    {
      StringBuilder columnSql = new StringBuilder();
      columnSql.Append(this.SqlStringHelper.EscapeColumnValue(value)).Append(" ").Append(this.SqlStringHelper.EscapeColumnName(alias));
      _columnList.Add(columnSql.ToString());
      return this;
    }

    /// <summary>
    /// The value goes in verbatim, with no escaping, so it must already be a valid SQL expression.
    /// </summary>
    public SelectSqlStatementBuilder AddValueColumn(string value)
    {
      StringBuilder columnSql = new StringBuilder();
      columnSql.Append(value).Append(" ");
      _columnList.Add(columnSql.ToString());
      return this;
    }

    /// <summary>
    /// Value stays verbatim; the alias is always escaped and appended.
    /// </summary>
    public SelectSqlStatementBuilder AddValueColumn(string value, string alias)
    {
      StringBuilder columnSql = new StringBuilder();
      columnSql.Append(value).Append(" ").Append(this.SqlStringHelper.EscapeColumnName(alias));
      _columnList.Add(columnSql.ToString());
      return this;
    }
    /// <summary>
    /// Builds CASE WHEN ... THEN ... [ELSE ...] END followed by the escaped column name as alias.
    /// caseThen is indexed by the positions of caseWhen, so it needs at least as many entries, and
    /// both arrays are inserted unescaped. With caseWhen {"a=1","a=2"}, caseThen {"'x'","'y'"} and
    /// caseElse "'z'" the entry reads CASE WHEN a=1 THEN 'x' WHEN a=2 THEN 'y' ELSE 'z' END plus
    /// alias, spaced by the helper strings.
    /// </summary>
    public SelectSqlStatementBuilder AddCalculatedColumn(string column, string[] caseWhen, string[] caseThen, string caseElse)
    {
      StringBuilder columnSql = new StringBuilder();
      columnSql.Append(this.SqlStringHelper.CASE);
      for (int i = 0; i < caseWhen.Length; i++)
      {
        columnSql.Append(this.SqlStringHelper.WHEN).Append(caseWhen[i]).Append(this.SqlStringHelper.THEN).Append(caseThen[i]);
      }
      // A null or empty caseElse omits the ELSE branch, leaving unmatched rows to the database's
      // default result.
      if (!string.IsNullOrEmpty(caseElse))
      {
        columnSql.Append(this.SqlStringHelper.ELSE).Append(caseElse);
      }
      columnSql.Append(this.SqlStringHelper.END);
      columnSql.Append(" ").Append(this.SqlStringHelper.EscapeColumnName(column));
      _columnList.Add(columnSql.ToString());
      return this;
    }


  /// <summary>
  /// Added exactly as given, with no escaping.
  /// </summary>
  public SelectSqlStatementBuilder AddRawColumn(string column)
    {
      _columnList.Add(column);
      return this;
    }

    /// <summary>
    /// Column text stays raw; only the alias is escaped, and only when non-empty.
    /// </summary>
    public SelectSqlStatementBuilder AddRawColumn(string column, string alias)
    {
      StringBuilder columnSql = new StringBuilder();
      columnSql.Append(column).Append(" ");
      if (!string.IsNullOrEmpty(alias))
      {
        columnSql.Append(this.SqlStringHelper.EscapeColumnName(alias));
      }
      _columnList.Add(columnSql.ToString());
      return this;
    }

    /// <summary>
    /// Null or empty names are skipped, which lets callers pass optional columns without their own
    /// check.
    /// </summary>
    public SelectSqlStatementBuilder AddColumnIfNonEmpty(string column)
    {
      if (!string.IsNullOrEmpty(column))
      {
        return AddColumn(column);
      }
      else
      {
        return this;
      }
    }

    /// <summary>
    /// Each call adds one FROM entry; several entries are joined with TABLE_SEPARATOR.
    /// </summary>
    public SelectSqlStatementBuilder AddFromClause(string tableName)
    {
      _fromClauseBuffer.Add(this.SqlStringHelper.EscapeTableName(tableName));
      return this;
    }

    /// <summary>
    /// Added without escaping, for table expressions the escaper cannot handle.
    /// </summary>
    public SelectSqlStatementBuilder AddRawFromClause(string tableName)
    {
      _fromClauseBuffer.Add(tableName);
      return this;
    }
    /// <summary>
    /// The alias is escaped with EscapeColumnName, not EscapeTableName.
    /// </summary>
    public SelectSqlStatementBuilder AddFromClause(string tableName, string alias)
    {
      StringBuilder tn = new StringBuilder();
      tn.Append(this.SqlStringHelper.EscapeTableName(tableName)).Append(" ").Append(this.SqlStringHelper.EscapeColumnName(alias));
      _fromClauseBuffer.Add(tn.ToString());
      return this;
    }
    /// <summary>
    /// The subquery is rendered now; changes made to sqlStatementBuilder after this call do not
    /// reach this statement.
    /// </summary>
    public SelectSqlStatementBuilder AddFromClause(SelectSqlStatementBuilder sqlStatementBuilder)
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(this.SqlStringHelper.OPEN_BRACKET).Append(sqlStatementBuilder.ToString()).Append(this.SqlStringHelper.CLOSED_BRACKET);
      _fromClauseBuffer.Add(sb.ToString());
      return this;
    }
    /// <summary>
    /// Same as the unaliased form plus a space and the escaped alias after the closing bracket.
    /// </summary>
    public SelectSqlStatementBuilder AddFromClause(SelectSqlStatementBuilder sqlStatementBuilder, string alias)
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(this.SqlStringHelper.OPEN_BRACKET).Append(sqlStatementBuilder.ToString()).Append(this.SqlStringHelper.CLOSED_BRACKET).Append(" ").Append(this.SqlStringHelper.EscapeColumnName(alias));
      _fromClauseBuffer.Add(sb.ToString());
      return this;
    }

    /// <summary>
    /// Only adds a FROM entry when the dialect defines a non-empty dummy table; otherwise the
    /// statement has no FROM clause.
    /// </summary>
    public SelectSqlStatementBuilder AddFromDummy()
    {
      string table = this.SqlStringHelper.DUMMY_TABLE;
      if (!string.IsNullOrEmpty(table))
      {
        _fromClauseBuffer.Add(table);
      }
      return this;
    }

    /// <summary>
    /// Writes the header entry (join keyword, escaped table, space, escaped alias or nothing, ON),
    /// then one "fk = pk" entry per pair with AND entries between pairs but not after the last. The
    /// column strings are used verbatim, so they must already be escaped and qualified; the
    /// IDataColumn overload below prepares them this way. pkColumns needs at least as many entries
    /// as fkColumns.
    /// </summary>
    public SelectSqlStatementBuilder AddJoin(string tableName, string alias, string[] fkColumns, string[] pkColumns, JoinType joinType)
    {
      string joinTypeString = GetJoinType(joinType, this.SqlStringHelper);
      string aliasString = String.IsNullOrEmpty(alias) ? "" : this.SqlStringHelper.EscapeTableName(alias);
      StringBuilder c = new StringBuilder();
      c.Append(joinTypeString).Append(this.SqlStringHelper.EscapeTableName(tableName)).Append(" ").Append(aliasString).Append(this.SqlStringHelper.ON);
      _joinClauseBuffer.Add(c.ToString());
      for (int i = 0; i < fkColumns.Length; i++)
      {
        // IndexOf returns -1 when the separator is missing and 0 when it is the first character;
        // both are below 1, so each fk column must carry a table or alias prefix before the
        // separator.
        if (fkColumns[i].IndexOf(this.SqlStringHelper.TABLE_COLUMN_SEPARATOR) < 1)
        {
          throw new ArgumentException("missing alias");
        }
        c = new StringBuilder();
        c.Append(fkColumns[i]).Append(GetOperator(this.SqlStringHelper, Operators.IsEqual)).Append(pkColumns[i]);
        _joinClauseBuffer.Add(c.ToString());

        // With two pairs the buffer gains header, "fk0 = pk0", AND, "fk1 = pk1".
        if (i < fkColumns.Length - 1)
        {
          _joinClauseBuffer.Add(this.SqlStringHelper.AND);
        }
      }
      return this;
    }

    /// <summary>
    /// Joins a bracketed subquery. fk columns are qualified with foreignTableOrAlias and pk columns
    /// with alias, so the subquery's columns are addressed through its alias.
    /// </summary>
    public SelectSqlStatementBuilder AddJoin(SelectSqlStatementBuilder sql, string alias, string foreignTableOrAlias, string[] fkColumns, string[] pkColumns, JoinType joinType)
    {
      StringBuilder temp = new StringBuilder();
      temp.Append(this.SqlStringHelper.OPEN_BRACKET).Append(sql.ToString()).Append(this.SqlStringHelper.CLOSED_BRACKET);
      string brackedSql = temp.ToString();
      string joinTypeString = GetJoinType(joinType, this.SqlStringHelper);
      string tableOrAlias = string.IsNullOrEmpty(alias) ? brackedSql : alias;
      string aliasString = String.IsNullOrEmpty(alias) ? "" : this.SqlStringHelper.EscapeTableName(alias);

      StringBuilder c = new StringBuilder();
      c.Append(joinTypeString).Append(brackedSql).Append(" ").Append(aliasString).Append(this.SqlStringHelper.ON);
      _joinClauseBuffer.Add(c.ToString());
      for (int i = 0; i < fkColumns.Length; i++)
      {
        c = new StringBuilder();
        c.Append(this.SqlStringHelper.EscapeColumnName(foreignTableOrAlias, fkColumns[i])).Append(GetOperator(this.SqlStringHelper, Operators.IsEqual)).Append(this.SqlStringHelper.EscapeColumnName(tableOrAlias, pkColumns[i]));
        _joinClauseBuffer.Add(c.ToString());

        if (i < fkColumns.Length - 1)
        {
          _joinClauseBuffer.Add(this.SqlStringHelper.AND);
        }
      }
      return this;
    }
    /// <summary>
    /// Conditions are raw strings joined by AND entries; an empty array leaves the header ending in
    /// ON with nothing after it.
    /// </summary>
    public SelectSqlStatementBuilder AddJoin(SelectSqlStatementBuilder sql, string alias, string[] conditions, JoinType joinType)
    {
      StringBuilder temp = new StringBuilder();
      temp.Append(this.SqlStringHelper.OPEN_BRACKET).Append(sql.ToString()).Append(this.SqlStringHelper.CLOSED_BRACKET);
      string brackedSql = temp.ToString();
      string joinTypeString = GetJoinType(joinType, this.SqlStringHelper);
      string aliasString = String.IsNullOrEmpty(alias) ? "" : this.SqlStringHelper.EscapeTableName(alias);

      StringBuilder c = new StringBuilder();
      c.Append(joinTypeString).Append(brackedSql).Append(" ").Append(aliasString).Append(this.SqlStringHelper.ON);
      _joinClauseBuffer.Add(c.ToString());
      bool first = true;
      for (int i = 0; i < conditions.Length; i++)
      {
        if (!first)
        {
          _joinClauseBuffer.Add(this.SqlStringHelper.AND);
        }
        _joinClauseBuffer.Add(conditions[i]);
        first = false;
      }
      return this;
    }

    /// <summary>
    /// Same as the subquery conditions overload, but joins an escaped table instead of a bracketed
    /// subquery.
    /// </summary>
    public SelectSqlStatementBuilder AddJoin(string tableName, string alias, string[] conditions, JoinType joinType)
    {
      string joinTypeString = SelectSqlStatementBuilder.GetJoinType(joinType, this.SqlStringHelper);
      string aliasString = String.IsNullOrEmpty(alias) ? "" : this.SqlStringHelper.EscapeTableName(alias);

      StringBuilder c = new StringBuilder();
      c.Append(joinTypeString).Append(this.SqlStringHelper.EscapeTableName(tableName)).Append(" ").Append(aliasString).Append(this.SqlStringHelper.ON);
      _joinClauseBuffer.Add(c.ToString());
      bool first = true;
      for (int i = 0; i < conditions.Length; i++)
      {
        if (!first)
        {
          _joinClauseBuffer.Add(this.SqlStringHelper.AND);
        }
        _joinClauseBuffer.Add(conditions[i]);
        first = false;
      }
      return this;
    }

    /// <summary>
    /// fk columns are qualified with foreignTableOrAlias, pk columns with the alias, or with the
    /// table name when no alias is given. For ("Customer", "c", "o", {"CustomerId"}, {"Id"},
    /// LeftOuterJoin) the entries are the LEFT_OUTER_JOIN keyword with escaped Customer, c and ON,
    /// then escaped o.CustomerId = escaped c.Id.
    /// </summary>
    public SelectSqlStatementBuilder AddJoin(string tableName, string alias, string foreignTableOrAlias, string[] fkColumns, string[] pkColumns, JoinType joinType)
    {
      string joinTypeString = GetJoinType(joinType, this.SqlStringHelper);
      string tableOrAlias = string.IsNullOrEmpty(alias) ? tableName : alias;
      string aliasString = String.IsNullOrEmpty(alias) ? "" : this.SqlStringHelper.EscapeTableName(alias);

      StringBuilder c = new StringBuilder();
      c.Append(joinTypeString).Append(this.SqlStringHelper.EscapeTableName(tableName)).Append(" ").Append(aliasString).Append(this.SqlStringHelper.ON);
      _joinClauseBuffer.Add(c.ToString());
      for (int i = 0; i < fkColumns.Length; i++)
      {
        c = new StringBuilder();
        c.Append(this.SqlStringHelper.EscapeColumnName(foreignTableOrAlias, fkColumns[i])).Append(GetOperator(this.SqlStringHelper, Operators.IsEqual)).Append(this.SqlStringHelper.EscapeColumnName(tableOrAlias, pkColumns[i]));
        _joinClauseBuffer.Add(c.ToString());

        if (i < fkColumns.Length - 1)
        {
          _joinClauseBuffer.Add(this.SqlStringHelper.AND);
        }
      }
      return this;
    }

    /// <summary>
    /// Checks arity and names, escapes both sides, then hands the strings to the string-array
    /// overload, which also checks that each fk string is qualified.
    /// </summary>
    public SelectSqlStatementBuilder AddJoin(string tableName, string alias, IDataColumn[] fkColumns, IDataColumn[] pkColumns, JoinType joinType)
    {
      if (fkColumns.Length != pkColumns.Length)
      {
        throw new ArgumentException("Source column count and join column count have to match in join condition!");
      }
      if (string.IsNullOrEmpty(tableName))
      {
        throw new ArgumentException("Name of the join table is required.");
      }
      string[] s = new string[fkColumns.Length];
      string[] p = new string[pkColumns.Length];
      // pk columns without a table name are qualified by this name, so the ON condition targets
      // the joined table.
      string tableOrAlias = string.IsNullOrEmpty(alias) ? tableName : alias;
      for (int i = 0; i < fkColumns.Length; i++)
      {
        if (string.IsNullOrEmpty(fkColumns[i].TableName))
        {
          throw new ArgumentException("Tablename required for source table columns");
        }
        s[i] = this.SqlStringHelper.EscapeColumnName(fkColumns[i]);
        // fk columns must carry their own table, enforced above, while pk columns fall back to the
        // joined table or alias.
        if (string.IsNullOrEmpty(pkColumns[i].TableName))
        {
          p[i] = this.SqlStringHelper.EscapeColumnName(tableOrAlias, pkColumns[i].Name);
        }
        else
        {
          p[i] = this.SqlStringHelper.EscapeColumnName(pkColumns[i]);
        }
      }
      AddJoin(tableName, alias, s, p, joinType);
      return this;

    }


    /// <summary>
    /// Passes Operators.None as link, so no connector is prepended even when earlier conditions
    /// exist.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClause(IDataColumn column, Expressions ex)
    {
      this.AddWhereClause(column.TableName, column.Name, ex, Operators.None);
      return this;
    }

    public SelectSqlStatementBuilder AddWhereClause(IDataColumn column, Expressions ex, Operators link)
    {
      this.AddWhereClause(column.TableName, column.Name, ex, link);
      return this;
    }

    public SelectSqlStatementBuilder AddWhereClause(string tableName, string column, Expressions ex)
    {
      this.AddWhereClause(tableName, column, ex, Operators.None);
      return this;
    }

    /// <summary>
    /// The link is skipped when the WHERE list is empty, so the first condition never starts with
    /// AND or OR. Calling with link AND on an empty list and then link OR adds "col IS NULL" and
    /// then OR followed by the second condition.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClause(string tableName, string column, Expressions ex, Operators link)
    {
      StringBuilder where = new StringBuilder();
      if (link != Operators.None && _whereClauseBuffer.Count > 0)
      {
        where.Append(GetOperator(this.SqlStringHelper, link));
      }
      where.Append(GetCriteria(this.SqlStringHelper, tableName, column, ex));
      _whereClauseBuffer.Add(where.ToString());
      return this;
    }

    /// <summary>
    /// The text is stored verbatim with no link; when it is not the first condition it must carry
    /// its own connector.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClause(string whereClause)
    {
      _whereClauseBuffer.Add(whereClause);
      return this;
    }

    /// <summary>
    /// Passes no link; a null or empty value turns the condition into IS NULL.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseColumnValue(string column, Operators compareOp, object value)
    {
      this.AddWhereClauseColumnValue(column, compareOp, value, Operators.None);
      return this;
    }

    /// <summary>
    /// value is typed object, so GetCriteria's object overload runs and the value is escaped as a
    /// literal; a null or empty value yields IS NULL and compareOp is ignored.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseColumnValue(string column, Operators compareOp, object value, Operators link)
    {
      StringBuilder where = new StringBuilder();
      if (link != Operators.None && this._whereClauseBuffer.Count > 0)
      {
        where.Append(GetOperator(this.SqlStringHelper, link));
      }
      where.Append(GetCriteria(this.SqlStringHelper, column, compareOp, value));
      _whereClauseBuffer.Add(where.ToString());
      return this;
    }

    /// <summary>
    /// Delegates to the four-argument table overload, which prepends no link.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseColumnValue(IDataColumn column, Operators compareOp, object value)
    {
      this.AddWhereClauseColumnValue(column.TableName, column.Name, compareOp, value);
      return this;
    }

    public SelectSqlStatementBuilder AddWhereClauseColumnValue(IDataColumn column, Operators compareOp, object value, Operators link)
    {
      this.AddWhereClauseColumnValue(column.TableName, column.Name, compareOp, value, link);
      return this;
    }

    /// <summary>
    /// Adds the criteria without any link prefix, even when the WHERE list already has entries.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseColumnValue(string tableName, string column, Operators compareOp, object value)
    {
      this._whereClauseBuffer.Add(GetCriteria(this.SqlStringHelper, tableName, column, compareOp, value));
      return this;
    }

    /// <summary>
    /// Link-aware table-qualified form; the value handling matches the object overload of
    /// GetCriteria.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseColumnValue(string tableName, string column, Operators compareOp, object value, Operators link)
    {
      StringBuilder where = new StringBuilder();
      if (link != Operators.None && this._whereClauseBuffer.Count > 0)
      {
        where.Append(GetOperator(this.SqlStringHelper, link));
      }
      where.Append(GetCriteria(this.SqlStringHelper, tableName, column, compareOp, value));
      _whereClauseBuffer.Add(where.ToString());
      return this;
    }

    /// <summary>
    /// Compares two columns; both sides are escaped as names, not values.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClause(string column, Operators compareOp, string compareColumn, Operators link)
    {
      StringBuilder where = new StringBuilder();
      if (link != Operators.None && _whereClauseBuffer.Count > 0)
      {
        where.Append(GetOperator(this.SqlStringHelper, link));
      }
      where.Append(GetCriteria(this.SqlStringHelper, column, compareOp, compareColumn));
      _whereClauseBuffer.Add(where.ToString());
      return this;
    }

    /// <summary>
    /// Uses both columns' table names for qualification and no link.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClause(IDataColumn column, Operators compareOp, IDataColumn compareColumn)
    {
      this.AddWhereClause(column.TableName, column.Name, compareOp, compareColumn.TableName, compareColumn.Name, Operators.None);
      return this;
    }
    /// <summary>
    /// Table-qualified column-to-column comparison with an optional link.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClause(IDataColumn column, Operators compareOp, IDataColumn compareColumn, Operators link)
    {
      this.AddWhereClause(column.TableName, column.Name, compareOp, compareColumn.TableName, compareColumn.Name, link);
      return this;
    }

    /// <summary>
    /// Delegates with Operators.None, so no connector is added.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClause(string tableName, string column, Operators compareOp, string compareTableName, string compareColumn)
    {
      this.AddWhereClause(tableName, column, compareOp, compareTableName, compareColumn, Operators.None);
      return this;
    }
    /// <summary>
    /// Both sides are escaped as qualified column names through GetCriteria.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClause(string tableName, string column, Operators compareOp, string compareTableName, string compareColumn, Operators link)
    {
      StringBuilder where = new StringBuilder();
      if (link != Operators.None && _whereClauseBuffer.Count > 0)
      {
        where.Append(GetOperator(this.SqlStringHelper, link));
      }
      where.Append(GetCriteria(this.SqlStringHelper, tableName, column, compareOp, compareTableName, compareColumn));
      _whereClauseBuffer.Add(where.ToString());
      return this;
    }

    /// <summary>
    /// Link-less form of the table-qualified subquery condition.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseSubQuery(string tableName, string column, Operators subQueryOp, SelectSqlStatementBuilder subQuery)
    {
      this.AddWhereClauseSubQuery(tableName, column, subQueryOp, subQuery, Operators.None);
      return this;
    }

    /// <summary>
    /// The operator is not checked here; the subquery text is captured now and wrapped in brackets
    /// after the qualified column and operator.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseSubQuery(string tableName, string column, Operators subQueryOp, SelectSqlStatementBuilder subQuery, Operators link)
    {

      string opS = GetOperator(this.SqlStringHelper, subQueryOp);
      StringBuilder where = new StringBuilder();
      if (link != Operators.None && _whereClauseBuffer.Count > 0)
      {
        where.Append(GetOperator(this.SqlStringHelper, link));
      }
      where.Append(this.SqlStringHelper.EscapeColumnName(tableName, column)).Append(opS).Append(this.SqlStringHelper.OPEN_BRACKET).Append(subQuery.ToString()).Append(this.SqlStringHelper.CLOSED_BRACKET);
      _whereClauseBuffer.Add(where.ToString());
      return this;
    }
    /// <summary>
    /// Delegates with no link.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseSubQuery(string column, Operators subQueryOp, SelectSqlStatementBuilder subQuery)
    {
      this.AddWhereClauseSubQuery(column, subQueryOp, subQuery, Operators.None);
      return this;
    }

    /// <summary>
    /// Delegates with no link; only EXISTS-style operators are accepted by the target.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseSubQuery(Operators subQueryOp, SelectSqlStatementBuilder subQuery)
    {
      this.AddWhereClauseSubQuery(subQueryOp, subQuery, Operators.None);
      return this;
    }

    /// <summary>
    /// Any operator other than Exists, NotExists or None is rejected, since only those can stand
    /// before a bracketed subquery without a column.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseSubQuery(Operators subQueryOp, SelectSqlStatementBuilder subQuery, Operators link)
    {
      if (subQueryOp != Operators.NotExists && subQueryOp != Operators.Exists && subQueryOp != Operators.None)
      {
        throw new ArgumentException("Only Exists and Not Exists can be used without column.");
      }

      string opS = GetOperator(this.SqlStringHelper, subQueryOp);
      StringBuilder where = new StringBuilder();
      if (link != Operators.None && _whereClauseBuffer.Count > 0)
      {
        where.Append(GetOperator(this.SqlStringHelper, link));
      }
      where.Append(opS).Append(this.SqlStringHelper.OPEN_BRACKET).Append(subQuery.ToString()).Append(this.SqlStringHelper.CLOSED_BRACKET);
      _whereClauseBuffer.Add(where.ToString());
      return this;
    }
    /// <summary>
    /// Exists and NotExists take no left-hand column, so they are rejected here; the column is
    /// escaped without a table prefix.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseSubQuery(string column, Operators subQueryOp, SelectSqlStatementBuilder subQuery, Operators link)
    {
      if (subQueryOp == Operators.NotExists || subQueryOp == Operators.Exists)
      {
        throw new ArgumentException("Not Exists and Exists cannot be used with column.");

      }
      string opS = GetOperator(this.SqlStringHelper, subQueryOp);
      StringBuilder where = new StringBuilder();
      if (link != Operators.None && _whereClauseBuffer.Count > 0)
      {
        where.Append(GetOperator(this.SqlStringHelper, link));
      }
      where.Append(this.SqlStringHelper.EscapeColumnName(column)).Append(opS).Append(this.SqlStringHelper.OPEN_BRACKET).Append(subQuery.ToString()).Append(this.SqlStringHelper.CLOSED_BRACKET);
      _whereClauseBuffer.Add(where.ToString());
      return this;
    }

    /// <summary>
    /// Lets the caller choose per name part whether it is escaped; see GetCriteriaDefinedEscaping
    /// for the flag order.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseDefinedEscaping(bool[] escapingFlags, string tableName, string column, Operators compareOp, string compareTableName, string compareColumn, Operators link)
    {
      StringBuilder where = new StringBuilder();
      if (link != Operators.None && _whereClauseBuffer.Count > 0)
      {
        where.Append(GetOperator(this.SqlStringHelper, link));
      }
      where.Append(GetCriteriaDefinedEscaping(this.SqlStringHelper, escapingFlags, tableName, column, compareOp, compareTableName, compareColumn));
      _whereClauseBuffer.Add(where.ToString());
      return this;
    }

    /// <summary>
    /// The condition text is inserted raw after the optional link.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseCondition(string condition, Operators link)
    {
      StringBuilder where = new StringBuilder();
      if (link != Operators.None && _whereClauseBuffer.Count > 0)
      {
        where.Append(GetOperator(this.SqlStringHelper, link));
      }
      where.Append(condition);
      _whereClauseBuffer.Add(where.ToString());
      return this;
    }

    /// <summary>
    /// The bracket flags let one group span several calls: ("a=1", AND, true, false) then ("b=2",
    /// OR, false, true) yields AND ( a=1 OR b=2 ) when earlier conditions exist. The caller must
    /// balance the brackets.
    /// </summary>
    public SelectSqlStatementBuilder AddWhereClauseCondition(string condition, Operators link, bool addOpenBracket, bool addCloseBracket)
    {
      StringBuilder where = new StringBuilder();
      if (link != Operators.None && _whereClauseBuffer.Count > 0)
      {
        where.Append(GetOperator(this.SqlStringHelper, link));
      }
      if (addOpenBracket)
      {
        where.Append(this.SqlStringHelper.OPEN_BRACKET);
      }
      where.Append(condition);
      if (addCloseBracket)
      {
        where.Append(this.SqlStringHelper.CLOSED_BRACKET);
      }
      _whereClauseBuffer.Add(where.ToString());
      return this;
    }

    /// <summary>
    /// Escaped without a table prefix.
    /// </summary>
    public SelectSqlStatementBuilder AddGroupByClause(string column)
    {
      _groupByClause.Add(this.SqlStringHelper.EscapeColumnName(column));
      return this;
    }
    /// <summary>
    /// Qualifies the column with its own table name.
    /// </summary>
    public SelectSqlStatementBuilder AddGroupByClause(IDataColumn column)
    {
      this.AddGroupByClause(column.TableName, column.Name);
      return this;
    }
    /// <summary>
    /// Qualified group-by entry without a link.
    /// </summary>
    public SelectSqlStatementBuilder AddGroupByClause(string tableName, string column)
    {
      _groupByClause.Add(this.SqlStringHelper.EscapeColumnName(tableName, column));
      return this;
    }

    /// <summary>
    /// The link is prepended only when the list already has entries, but entries are still joined
    /// with COLUMN_SEPARATOR, so the link follows that separator.
    /// </summary>
    public SelectSqlStatementBuilder AddGroupByClause(string tableName, string column, Operators link)
    {
      StringBuilder gb = new StringBuilder();
      if (link != Operators.None && _groupByClause.Count > 0)
      {
        gb.Append(GetOperator(this.SqlStringHelper, link));
      }
      gb.Append(this.SqlStringHelper.EscapeColumnName(tableName, column));
      _groupByClause.Add(gb.ToString());
      return this;
    }

    /// <summary>
    /// Adds no direction, so the database's default order applies.
    /// </summary>
    public SelectSqlStatementBuilder AddOrderByClause(string column)
    {
      _orderByClause.Add(this.SqlStringHelper.EscapeColumnName(column));
      return this;
    }

    /// <summary>
    /// Qualified form without a direction.
    /// </summary>
    public SelectSqlStatementBuilder AddOrderByClause(string tableName, string column)
    {
      _orderByClause.Add(this.SqlStringHelper.EscapeColumnName(tableName, column));
      return this;
    }

    /// <summary>
    /// The direction keyword from GetOrderDirection is appended directly after the escaped column.
    /// </summary>
    public SelectSqlStatementBuilder AddOrderByClause(string column, OrderDirection direction)
    {
      StringBuilder order = new StringBuilder();
      order.Append(this.SqlStringHelper.EscapeColumnName(column)).Append(GetOrderDirection(this.SqlStringHelper, direction));
      _orderByClause.Add(order.ToString());
      return this;
    }

    /// <summary>
    /// Qualified column plus direction keyword.
    /// </summary>
    public SelectSqlStatementBuilder AddOrderByClause(string tableName, string column, OrderDirection direction)
    {
      StringBuilder order = new StringBuilder();
      order.Append(this.SqlStringHelper.EscapeColumnName(tableName, column)).Append(GetOrderDirection(this.SqlStringHelper, direction));
      _orderByClause.Add(order.ToString());
      return this;
    }

    /// <summary>
    /// Stores only the escaped column name; HAVING entries are joined with COLUMN_SEPARATOR.
    /// </summary>
    public SelectSqlStatementBuilder AddHavingClause(string column)
    {
      _havingClause.Add(this.SqlStringHelper.EscapeColumnName(column));
      return this;
    }
    /// <summary>
    /// Delegates with Operators.None, so no link is prepended.
    /// </summary>
    public SelectSqlStatementBuilder AddHavingClause(string tableName, string column)
    {
      this.AddHavingClause(tableName, column, Operators.None);
      return this;
    }

    /// <summary>
    /// Like the linked group-by form, the link is skipped on the first entry.
    /// </summary>
    public SelectSqlStatementBuilder AddHavingClause(string tableName, string column, Operators link)
    {
      StringBuilder hv = new StringBuilder();
      if (link != Operators.None && _havingClause.Count > 0)
      {
        hv.Append(GetOperator(this.SqlStringHelper, link));
      }
      hv.Append(this.SqlStringHelper.EscapeColumnName(tableName, column));
      _havingClause.Add(hv.ToString());
      return this;
    }

    /// <summary>
    /// Renders the full statement each time it is called; the subquery methods call it to embed
    /// another builder's current text.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sql = new StringBuilder();
      sql.Append(this.SelectPart());
      sql.Append(this.FromPart());
      return sql.ToString();
    }

    /// <summary>
    /// Emits SELECT, then DISTINCT, then TOP, then the columns. With _distinct true, _top 10 and
    /// columns a and b it yields SELECT, DISTINCT, TOP, "10", a space, then a and b joined by
    /// COLUMN_SEPARATOR; with no columns only the keywords remain.
    /// </summary>
    protected string SelectPart()
    {
      StringBuilder sql = new StringBuilder();
      sql.Append(this.SqlStringHelper.SELECT);
      if (this._distinct)
      {
        sql.Append(this.SqlStringHelper.DISTINCT);
      }
      if (this._top != 0)
      {
        sql.Append(this.SqlStringHelper.TOP).Append(_top).Append(" ");
      }
      sql = this.AppendList(sql, _columnList, this.SqlStringHelper.COLUMN_SEPARATOR);
      return sql.ToString();
    }
    /// <summary>
    /// Parts are emitted in this order: FROM list, joins, WHERE, GROUP BY, HAVING, ORDER BY. Join
    /// fragments are emitted even when no FROM entry exists.
    /// </summary>
    protected string FromPart()
    {
      StringBuilder sql = new StringBuilder();
      // The FROM keyword is written only when there is at least one FROM entry.
      if (_fromClauseBuffer.Count > 0)
      {
        sql.Append(this.SqlStringHelper.FROM);
        sql = this.AppendList(sql, _fromClauseBuffer, this.SqlStringHelper.TABLE_SEPARATOR);
      }
      // Join entries carry their own keywords and ON and AND strings, so they are appended back to
      // back.
      foreach (string s in _joinClauseBuffer)
      {
        sql.Append(s);
      }
      // WHERE is written only for a non-empty list; the stored links supply the connectors.
      if (_whereClauseBuffer.Count > 0)
      {
        sql.Append(this.SqlStringHelper.WHERE);
        foreach (string s in _whereClauseBuffer)
        {
          sql.Append(s);
        }
      }
      // GROUP BY, HAVING and ORDER BY are each skipped when their list is empty.
      if (_groupByClause.Count > 0)
      {
        sql.Append(this.SqlStringHelper.GROUP_BY);
        sql = this.AppendList(sql, _groupByClause, this.SqlStringHelper.COLUMN_SEPARATOR);
      }

      if (_havingClause.Count > 0)
      {
        sql.Append(this.SqlStringHelper.HAVING);
        sql = this.AppendList(sql, _havingClause, this.SqlStringHelper.COLUMN_SEPARATOR);
      }
      if (_orderByClause.Count > 0)
      {
        sql.Append(this.SqlStringHelper.ORDER_BY);
        sql = this.AppendList(sql, _orderByClause, this.SqlStringHelper.COLUMN_SEPARATOR);
      }
      return sql.ToString();
    }

    /// <summary>
    /// Paging syntax depends on the dialect, so the helper builds the paged statement from this
    /// builder.
    /// </summary>
    public static SelectSqlStatementBuilder AddPaging(SqlStringHelper helper, SelectSqlStatementBuilder sqlBuilder, string columnId, int pageSize, int index, int count)
    {
      return helper.GetPagedSql(sqlBuilder, columnId, pageSize, index, count);
    }

    /// <summary>
    /// Maps each join type to the helper's keyword; JoinType.None and undefined values throw.
    /// </summary>
    public static string GetJoinType(JoinType joinType, SqlStringHelper helper)
    {
      switch (joinType)
      {
        case JoinType.InnerJoin:
          return helper.INNER_JOIN;
        case JoinType.LeftOuterJoin:
          return helper.LEFT_OUTER_JOIN;
        case JoinType.RightOuterJoin:
          return helper.RIGHT_OUTER_JOIN;
        case JoinType.FullJoin:
          return helper.FULL_OUTER_JOIN;
        default:
          throw new ArgumentException("undefined join type");
      }
    }

    /// <summary>
    /// Composite operators are built by plain concatenation: NotIn is NOT followed by IN, NotExists
    /// is NOT followed by EXISTS, and AND_NOT is AND followed by NOT. Operators.None reaches the
    /// default case and throws.
    /// </summary>
    public static string GetOperator(SqlStringHelper helper, Operators op)
    {
      switch (op)
      {
        case Operators.NotIn:
          {
            return helper.NOT + helper.IN;
          }
        case Operators.Exists:
          {
            return helper.EXISTS;
          }
        case Operators.NotExists:
          {
            return helper.NOT + helper.EXISTS;
          }
        case Operators.NotEqual:
          {
            return helper.OPERATOR_NOT_EQUAL;
          }
        case Operators.In:
          {
            return helper.IN;
          }
        case Operators.GreaterThan:
          {
            return helper.OPERATOR_GREATER_THAN;
          }
        case Operators.GreaterEqual:
          {
            return helper.OPERATOR_GREATER_EQUAL;
          }
        case Operators.LessEqual:
          {
            return helper.OPERATOR_LESS_EQUAL;
          }
        case Operators.LessThan:
          {
            return helper.OPERATOR_LESS_THAN;
          }
        case Operators.IsEqual:
          {
            return helper.OPERATOR_EQUAL;
          }
        case Operators.AND:
          {
            return helper.AND;
          }
        case Operators.OR:
          {
            return helper.OR;
          }
        case Operators.AND_NOT:
          {
            return helper.AND + helper.NOT;
          }
        default:
          {
            throw new ArgumentException("invalid operator");
          }
      }




    }

    /// <summary>
    /// Returns the helper's function name only; callers add the brackets and the argument.
    /// </summary>
    public static string GetFunction(SqlStringHelper helper, Functions function)
    {
      switch (function)
      {
        case Functions.Count:
          {
            return helper.FUNCTION_COUNT;
          }
        case Functions.Coalesce:
          {
            return helper.FUNCTION_COALESCE;
          }
        case Functions.Max:
          {
            return helper.FUNCTION_MAX;
          }
        default:
          {
            throw new ArgumentException("invalid function");
          }
      }


    }

    /// <summary>
    /// Returns the null-test text that is appended right after a column.
    /// </summary>
    public static string GetExpression(SqlStringHelper helper, Expressions expression)
    {
      switch (expression)
      {
        case Expressions.NotIsNull:
          {
            return helper.EXPRESSION_NOT_NULL;
          }
        case Expressions.IsNull:
          {
            return helper.EXPRESSION_NULL;
          }
        default:
          {
            throw new System.ArgumentException("invalid expression");
          }
      }




    }
    /// <summary>
    /// Only ASC and DESC are mapped; any other value throws.
    /// </summary>
    public static string GetOrderDirection(SqlStringHelper helper, OrderDirection direction)
    {
      switch (direction)
      {
        case OrderDirection.ASC:
          {
            return helper.ORDER_DIRECTION_ASC;
          }
        case OrderDirection.DESC:
          {
            return helper.ORDER_DIRECTION_DESC;
          }
        default:
          {
            throw new System.ArgumentException("invalid order direction");
          }
      }


    }
    /// <summary>
    /// Qualifies the column with its table name and defers to the table-qualified value overload.
    /// </summary>
    public static string GetCriteria(SqlStringHelper helper, IDataColumn column, Operators op, object value)
    {
      return GetCriteria(helper, column.TableName, column.Name, op, value);
    }
    /// <summary>
    /// A null or empty value yields "column IS NULL" and ignores op: value "" with NotEqual still
    /// produces the IS NULL form. Other values are escaped as literals.
    /// </summary>
    public static string GetCriteria(SqlStringHelper helper, string column, Operators op, object value)
    {
      if (ValueIsNullOrEmpty(value))
      {
        return GetCriteria(helper, column, Expressions.IsNull);
      }

      StringBuilder criteria = new StringBuilder();
      criteria.Append(helper.EscapeColumnName(column)).Append(GetOperator(helper, op)).Append(helper.EscapeColumnValue(value));
      return criteria.ToString();

    }

    /// <summary>
    /// Same null handling as the unqualified overload, but the column is qualified with tableName.
    /// </summary>
    public static string GetCriteria(SqlStringHelper helper, string tableName, string column, Operators op, object value)
    {
      if (ValueIsNullOrEmpty(value))
      {
        return GetCriteria(helper, tableName, column, Expressions.IsNull);
      }

      StringBuilder criteria = new StringBuilder();
      criteria.Append(helper.EscapeColumnName(tableName, column)).Append(GetOperator(helper, op)).Append(helper.EscapeColumnValue(value));
      return criteria.ToString();

    }

    /// <summary>
    /// True for null and for any value whose ToString is empty, such as string.Empty; the number 0
    /// renders as "0" and is not empty.
    /// </summary>
    private static bool ValueIsNullOrEmpty(object value)
    {
      if (value == null)
      {
        return true;
      }
      if (value.ToString().Length == 0)
      {
        return true;
      }
      return false;
    }


    /// <summary>
    /// A string passed as the fourth argument binds to this overload rather than the object one, so
    /// it is escaped as a column name; a literal value must be typed object to reach the value
    /// overload.
    /// </summary>
    public static string GetCriteria(SqlStringHelper helper, string column, Operators op, string compareColumn)
    {
      StringBuilder criteria = new StringBuilder();
      criteria.Append(helper.EscapeColumnName(column)).Append(GetOperator(helper, op)).Append(helper.EscapeColumnName(compareColumn));
      return criteria.ToString();

    }

    /// <summary>
    /// Both sides are qualified and escaped as column names.
    /// </summary>
    public static string GetCriteria(SqlStringHelper helper, string tableName, string column, Operators op, string compareTableName, string compareColumn)
    {
      StringBuilder criteria = new StringBuilder();
      criteria.Append(helper.EscapeColumnName(tableName, column)).Append(GetOperator(helper, op)).Append(helper.EscapeColumnName(compareTableName, compareColumn));
      return criteria.ToString();

    }

    /// <summary>
    /// Flag order is table, column, compare table, compare column; each flag says whether that part
    /// is escaped, and any count other than four throws.
    /// </summary>
    public static string GetCriteriaDefinedEscaping(SqlStringHelper helper, bool[] escapingFlags, string tableName, string column, Operators op, string compareTableName, string compareColumn)
    {
      if (escapingFlags.Length != 4)
      {
        throw new ArgumentException(T.PMC("You have to specify exactly four escaping flags for this method"));
      }
      StringBuilder criteria = new StringBuilder();
      criteria.Append(helper.ConditionalEscapeColumnName(tableName, escapingFlags[0], column, escapingFlags[1])).Append(GetOperator(helper, op)).Append(helper.ConditionalEscapeColumnName(compareTableName, escapingFlags[2], compareColumn, escapingFlags[3]));
      return criteria.ToString();
    }

    /// <summary>
    /// Unpacks both columns into the table-qualified column comparison.
    /// </summary>
    public static string GetCriteria(SqlStringHelper helper, IDataColumn column, Operators op, IDataColumn compareColumn)
    {
      return GetCriteria(helper, column.TableName, column.Name, op, compareColumn.TableName, compareColumn.Name);
    }

    /// <summary>
    /// Appends the null-test expression to the escaped, unqualified column.
    /// </summary>
    public static string GetCriteria(SqlStringHelper helper, string column, Expressions ex)
    {
      StringBuilder criteria = new StringBuilder();
      criteria.Append(helper.EscapeColumnName(column)).Append(GetExpression(helper, ex));
      return criteria.ToString();
    }

    /// <summary>
    /// The criteria text is used raw, so it can be any expression.
    /// </summary>
    public static string GetCriteriaExpression(SqlStringHelper helper, string criteria, Expressions ex)
    {
      StringBuilder res = new StringBuilder();
      res.Append(criteria).Append(GetExpression(helper, ex));
      return res.ToString();
    }

    /// <summary>
    /// Qualified column followed by the null-test expression.
    /// </summary>
    public static string GetCriteria(SqlStringHelper helper, string tableName, string column, Expressions ex)
    {
      StringBuilder criteria = new StringBuilder();
      criteria.Append(helper.EscapeColumnName(tableName, column)).Append(GetExpression(helper, ex));
      return criteria.ToString();
    }

    /// <summary>
    /// Integers are written with the invariant culture and are not escaped; {3, 7} gives escaped
    /// column, IN, OPEN_BRACKET, 3, COLUMN_SEPARATOR, 7, CLOSED_BRACKET. An empty array gives empty
    /// brackets.
    /// </summary>
    public static string GetCriteriaValueList(SqlStringHelper helper, IDataColumn column, int[] valueList)
    {
      StringBuilder sb = new StringBuilder();
      string[] valueStrings = new string[valueList.GetLength(0)];
      for (int i = 0; i < valueList.Length; i++)
      {
        valueStrings[i] = valueList[i].ToString(CultureInfo.InvariantCulture);
      }

      sb.Append(helper.EscapeColumnName(column)).Append(GetOperator(helper, Operators.In)).Append(helper.OPEN_BRACKET)
          .Append(string.Join(helper.COLUMN_SEPARATOR, valueStrings))
          .Append(helper.CLOSED_BRACKET);
      return sb.ToString();
    }


    /// <summary>
    /// Each entry is escaped as a literal value and separated by COLUMN_SEPARATOR.
    /// </summary>
    public static string GetCriteriaValueList(SqlStringHelper helper, IDataColumn column, string[] valueList)
    {
      StringBuilder sb = new StringBuilder();
      sb.Append(helper.EscapeColumnName(column)).Append(GetOperator(helper, Operators.In)).Append(helper.OPEN_BRACKET);
      bool first = true;
      foreach (string s in valueList)
      {
        if (!first)
        {
          sb.Append(helper.COLUMN_SEPARATOR);
        }
        sb.Append(helper.EscapeColumnValue(s));
        first = false;
      }
      sb.Append(helper.CLOSED_BRACKET);
      return sb.ToString();
    }

    /// <summary>
    /// Qualifies with the column's table name through the table-qualified expression overload.
    /// </summary>
    public static string GetCriteria(SqlStringHelper helper, IDataColumn column, Expressions ex)
    {
      return GetCriteria(helper, column.TableName, column.Name, ex);
    }

    /// <summary>
    /// Lists the escaped columns inside the coalesce call; the alias follows the closing bracket
    /// directly and is skipped when empty, and an empty array gives empty brackets.
    /// </summary>
    public static string GetFunctionCoalesce(SqlStringHelper helper, string alias, IDataColumn[] columns)
    {
      StringBuilder sb = new StringBuilder();
      string func = GetFunction(helper, Functions.Coalesce);
      sb.Append(func).Append(helper.OPEN_BRACKET);
      bool first = true;
      foreach (IDataColumn c in columns)
      {
        if (!first)
        {
          sb.Append(helper.COLUMN_SEPARATOR);
        }
        sb.Append(helper.EscapeColumnName(c));
        first = false;
      }
      sb.Append(helper.CLOSED_BRACKET);
      if (!string.IsNullOrEmpty(alias))
      {
        sb.Append(helper.EscapeColumnName(alias));
      }
      return sb.ToString();


    }
  }



}
