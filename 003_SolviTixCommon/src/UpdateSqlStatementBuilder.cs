using System;
using System.Collections.Generic;
using System.Text;

namespace SolviTix.Common
{
    /// <summary>
    /// Builds an UPDATE statement as text. Set and where fragments are buffered in call order and
    /// only joined in ToString, so set and where calls can be mixed freely. Every Add method
    /// returns this so calls can be chained.
    /// </summary>
    public class UpdateSqlStatementBuilder: SqlStatementBuilder
    {
        /// <summary>
        /// Stays null until SetTable is called.
        /// </summary>
        private string _tableName;
        private IList<string> _setClauseBuffer;
        private IList<string> _whereClauseBuffer;

        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="helper">an instance of SqlStringHelper</param>
        public UpdateSqlStatementBuilder(SqlStringHelper helper): base (helper)
        {
            _setClauseBuffer = new List<string>();
            _whereClauseBuffer = new List<string>();
        }

        /// <summary>
        /// Set the name of the table to be updated
        /// </summary>
        /// <param name="tableName">name of a table</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder SetTable(string tableName)
        {
            _tableName = tableName;
            return this;
        }

        /// <summary>
        /// Add column with NULL value to the update set clause
        /// </summary>
        /// <param name="column">column name</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddSetColumnNull(string column)
        {
            StringBuilder clause = new StringBuilder();
            // The helper's NULL text is appended as is, rather than being passed through
            // EscapeColumnValue.
            clause.Append(SqlStringHelper.EscapeColumnName(column)).Append(" = ").Append(SqlStringHelper.NULL);
            _setClauseBuffer.Add(clause.ToString());
            return this;
        }

        /// <summary>
        /// Specify multiple columns and the value for each column
        /// </summary>
        /// <param name="sql">sql string containing column and values</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddSetColumns(string sql)
        {
            // The text is stored verbatim as one set clause, and names and values in it are not
            // escaped. ToString adds the comma after it, so the text should not end with a comma
            // itself.
            _setClauseBuffer.Add(sql);
            return this;
        }


        /// <summary>
        /// Set the columns and their values to be updated
        /// </summary>
        /// <param name="column">column name</param>
        /// <param name="value">value for the column</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddSetColumnValue(string column, object value)
        {
            StringBuilder clause = new StringBuilder();
            clause.Append(SqlStringHelper.EscapeColumnName(column)).Append(" = ").Append(SqlStringHelper.EscapeColumnValue(value).ToString());
            _setClauseBuffer.Add(clause.ToString());
            return this;
        }
        /// <summary>
        /// The value is written through ToString with no escaping, so it must already be valid SQL
        /// text. A null value throws NullReferenceException.
        /// </summary>
        public UpdateSqlStatementBuilder AddSetColumnValueAsItIs(string column, object value)
        {
            StringBuilder clause = new StringBuilder();
            clause.Append(SqlStringHelper.EscapeColumnName(column)).Append(" = ").Append((value).ToString());
            _setClauseBuffer.Add(clause.ToString());
            return this;
        }

        public UpdateSqlStatementBuilder AddSetColumnStringValue(string column, string value)
        {
            StringBuilder clause = new StringBuilder();
            clause.Append(SqlStringHelper.EscapeColumnName(column)).Append(" = ").Append(SqlStringHelper.EscapeColumnValue(value));
            _setClauseBuffer.Add(clause.ToString());
            return this;
        }


        /// <summary>
        /// The sub query text is wrapped in brackets and inserted verbatim.
        /// </summary>
        public UpdateSqlStatementBuilder AddSetColumnSubQuery(string column, string subQuery)
        {
            StringBuilder clause = new StringBuilder();
            clause.Append(SqlStringHelper.EscapeColumnName(column)).Append(" = ").Append(SqlStringHelper.OPEN_BRACKET).Append(subQuery).Append(SqlStringHelper.CLOSED_BRACKET);
            _setClauseBuffer.Add(clause.ToString());
            return this;
        }


        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="column">column</param>
        /// <param name="ex">expressions to combile multiple where clause</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClause(IDataColumn column, SelectSqlStatementBuilder.Expressions ex)
        {
            // The IDataColumn overloads read TableName and Name from the column, so a null column
            // throws NullReferenceException.
            AddWhereClause(column.TableName, column.Name, ex, SelectSqlStatementBuilder.Operators.None);
            return this;
        }

        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="column">column</param>
        /// <param name="ex">expressions to combile multiple where clause</param>
        /// <param name="link">logical operator</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClause(IDataColumn column, SelectSqlStatementBuilder.Expressions ex, SelectSqlStatementBuilder.Operators link)
        {
            AddWhereClause(column.TableName, column.Name, ex, link);
            return this;
        }


        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="column">column name</param>
        /// <param name="ex">comparison operator</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClause(string tableName, string column, SelectSqlStatementBuilder.Expressions ex)
        {
            AddWhereClause(tableName, column, ex, SelectSqlStatementBuilder.Operators.None);
            return this;
        }


        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="column">column name</param>
        /// <param name="ex">comparison operator</param>
        /// <param name="link">logical operator</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClause(string tableName, string column, SelectSqlStatementBuilder.Expressions ex, SelectSqlStatementBuilder.Operators link)
        {
            StringBuilder clause = new StringBuilder();
            // The link operator is only added when an earlier where fragment exists. So the first
            // fragment never starts with AND or OR, even when a link is passed. A later fragment
            // added with None gets no operator at all.
            if (link != SelectSqlStatementBuilder.Operators.None && _whereClauseBuffer.Count > 0)
            {
                clause.Append(SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, link));
            }
            clause.Append(SelectSqlStatementBuilder.GetCriteria(this.SqlStringHelper, tableName, column, ex));
            _whereClauseBuffer.Add(clause.ToString());
            return this;
        }
        
        public UpdateSqlStatementBuilder AddWhereClause(string whereClause)
        {
            // Stored verbatim, with no escaping and no link operator. A fragment that follows
            // others must include its own AND or OR.
            _whereClauseBuffer.Add(whereClause);
            return this;
        }


        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="column">column name</param>
        /// <param name="compareOp">comparison operator</param>
        /// <param name="value">column value</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClauseColumnValue(string column, SelectSqlStatementBuilder.Operators compareOp, object value)
        {
            AddWhereClauseColumnValue(column, compareOp, value, SelectSqlStatementBuilder.Operators.None);
            return this;
        }

        public UpdateSqlStatementBuilder AddWhereClauseColumnValue(string column, SelectSqlStatementBuilder.Operators compareOp, object value, SelectSqlStatementBuilder.Operators link)
        {
            StringBuilder clause = new StringBuilder();
            if (link != SelectSqlStatementBuilder.Operators.None && _whereClauseBuffer.Count > 0)
            {
                clause.Append(SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, link));
            }
            clause.Append(SelectSqlStatementBuilder.GetCriteria(this.SqlStringHelper, column, compareOp, value));
            _whereClauseBuffer.Add(clause.ToString());
            return this;
        }


        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="column">column</param>
        /// <param name="compareOp">comparison operator</param>
        /// <param name="value">value</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClauseColumnValue(IDataColumn column, SelectSqlStatementBuilder.Operators compareOp, object value)
        {
            AddWhereClauseColumnValue(column.TableName, column.Name, compareOp, value);
            return this;
        }

        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="column">column</param>
        /// <param name="compareOp">comparison operator</param>
        /// <param name="value">value</param>
        /// <param name="link">logical operator</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClauseColumnValue(IDataColumn column, SelectSqlStatementBuilder.Operators compareOp, object value, SelectSqlStatementBuilder.Operators link)
        {
            AddWhereClauseColumnValue(column.TableName, column.Name, compareOp, value, link);
            return this;
        }


        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="tableName">table name that database column belongs </param>
        /// <param name="column">column name</param>
        /// <param name="compareOp">comparison operator</param>
        /// <param name="value">column value</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClauseColumnValue(string tableName, string column, SelectSqlStatementBuilder.Operators compareOp, object value)
        {
            // This overload never adds a link operator. It only fits as the first where fragment,
            // or where the caller supplies the joining text some other way. The IDataColumn
            // overload without a link also ends up here.
            _whereClauseBuffer.Add(SelectSqlStatementBuilder.GetCriteria(this.SqlStringHelper, tableName, column, compareOp, value));
            return this;
        }

        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="tableName">table name that database column to be belongs</param>
        /// <param name="column">column name</param>
        /// <param name="compareOp">comparison operator</param>
        /// <param name="value">column to be value</param>
        /// <param name="link">logical operator</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClauseColumnValue(string tableName, string column, SelectSqlStatementBuilder.Operators compareOp, object value, SelectSqlStatementBuilder.Operators link)
        {
            StringBuilder clause = new StringBuilder();
            if (link != SelectSqlStatementBuilder.Operators.None && _whereClauseBuffer.Count > 0)
            {
                clause.Append(SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, link));
            }
            clause.Append(SelectSqlStatementBuilder.GetCriteria(this.SqlStringHelper, tableName, column, compareOp, value));
            _whereClauseBuffer.Add(clause.ToString());
            return this;
        }


        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="column">column name</param>
        /// <param name="compareOp">comparison operator</param>
        /// <param name="compareColumn">column name that target column to be compared</param>
        /// <param name="link">logical operator</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClause(string column, SelectSqlStatementBuilder.Operators compareOp, string compareColumn, SelectSqlStatementBuilder.Operators link)
        {
            StringBuilder clause = new StringBuilder();
            if (link != SelectSqlStatementBuilder.Operators.None && _whereClauseBuffer.Count > 0)
            {
                clause.Append(SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, link));
            }
            clause.Append(SelectSqlStatementBuilder.GetCriteria(this.SqlStringHelper, column, compareOp, compareColumn));
            _whereClauseBuffer.Add(clause.ToString());
            return this;
        }


        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="column">column</param>
        /// <param name="compareOp">comparison operator</param>
        /// <param name="compareColumn">column to be compared</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClause(IDataColumn column, SelectSqlStatementBuilder.Operators compareOp, IDataColumn compareColumn)
        {
            AddWhereClause(column.TableName, column.Name, compareOp, compareColumn.TableName, compareColumn.Name, SelectSqlStatementBuilder.Operators.None);
            return this;
        }


        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="column">column</param>
        /// <param name="compareOp">comparison operator</param>
        /// <param name="compareColumn">column to be compared</param>
        /// <param name="link">logical operator</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClause(IDataColumn column, SelectSqlStatementBuilder.Operators compareOp, IDataColumn compareColumn, SelectSqlStatementBuilder.Operators link)
        {
            AddWhereClause(column.TableName, column.Name, compareOp, compareColumn.TableName, compareColumn.Name, link);
            return this;
        }

        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="column">column name</param>
        /// <param name="compareOp">comparison operator</param>
        /// <param name="compareTableName">table name that column to be compared</param>
        /// <param name="compareColumn">column name</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClause(string tableName, string column, SelectSqlStatementBuilder.Operators compareOp, string compareTableName, string compareColumn)
        {
            AddWhereClause(tableName, column, compareOp, compareTableName, compareColumn, SelectSqlStatementBuilder.Operators.None);
            return this;
        }


        /// <summary>
        /// Add where clause
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="column">column name</param>
        /// <param name="compareOp">comparison operator</param>
        /// <param name="compareTableName">table name that column to be compared</param>
        /// <param name="compareColumn">column name</param>
        /// <param name="link">logical operator</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClause(string tableName, string column, SelectSqlStatementBuilder.Operators compareOp, string compareTableName, string compareColumn, SelectSqlStatementBuilder.Operators link)
        {
            StringBuilder clause = new StringBuilder();
            if (link != SelectSqlStatementBuilder.Operators.None && _whereClauseBuffer.Count > 0)
            {
                clause.Append(SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, link));
            }
            clause.Append(SelectSqlStatementBuilder.GetCriteria(this.SqlStringHelper, tableName, column, compareOp, compareTableName, compareColumn));
            _whereClauseBuffer.Add(clause.ToString());
            return this;
        }


        /// <summary>
        /// Add where clause with sub query
        /// </summary>
        /// <param name="tableName">table name that column belongs</param>
        /// <param name="column">column name</param>
        /// <param name="subQueryOp">comparison operator</param>
        /// <param name="subQuery">sub query</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClauseSubQuery(string tableName, string column, SelectSqlStatementBuilder.Operators subQueryOp, SelectSqlStatementBuilder subQuery)
        {
            AddWhereClauseSubQuery(tableName, column, subQueryOp, subQuery, SelectSqlStatementBuilder.Operators.None);
            return this;
        }


        /// <summary>
        /// Add where clause with sub query
        /// </summary>
        /// <param name="column">column name</param>
        /// <param name="subQueryOp">comparison operator</param>
        /// <param name="subQuery">sub query</param>
        /// <param name="link">logical operator</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClauseSubQuery(string tableName, string column, SelectSqlStatementBuilder.Operators subQueryOp, SelectSqlStatementBuilder subQuery, SelectSqlStatementBuilder.Operators link)
        {
            String op = SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, subQueryOp);
            StringBuilder clause = new StringBuilder();
            if (link != SelectSqlStatementBuilder.Operators.None && _whereClauseBuffer.Count > 0)
            {
                clause.Append(SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, link));
            }
            // subQuery.ToString() renders the nested SELECT at this moment. Changes made to that
            // builder afterwards are not reflected in this fragment.
            clause.Append(this.SqlStringHelper.EscapeColumnName(tableName, column)).Append(op).Append(this.SqlStringHelper.OPEN_BRACKET).Append(subQuery.ToString()).Append(this.SqlStringHelper.CLOSED_BRACKET);
            _whereClauseBuffer.Add(clause.ToString());
            return this;
        }


        /// <summary>
        /// Add where clause with sub query
        /// </summary>
        /// <param name="column">column name</param>
        /// <param name="subQueryOp">comparison operator</param>
        /// <param name="subQuery">sub query</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClauseSubQuery(String column, SelectSqlStatementBuilder.Operators subQueryOp, SelectSqlStatementBuilder subQuery)
        {
            AddWhereClauseSubQuery(column, subQueryOp, subQuery, SelectSqlStatementBuilder.Operators.None);
            return this;
        }

        /// <summary>
        /// Add where clause with sub query
        /// </summary>
        /// <param name="subQueryOp">comparison operator</param>
        /// <param name="subQuery">sub query</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClauseSubQuery(SelectSqlStatementBuilder.Operators subQueryOp, SelectSqlStatementBuilder subQuery)
        {
            AddWhereClauseSubQuery(subQueryOp, subQuery, SelectSqlStatementBuilder.Operators.None);
            return this;
        }

        /// <summary>
        /// Add where clause with sub query
        /// </summary>
        /// <param name="subQueryOp">comparison operator</param>
        /// <param name="subQuery">sub query</param>
        /// <param name="link">logical operator</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClauseSubQuery(SelectSqlStatementBuilder.Operators subQueryOp, SelectSqlStatementBuilder subQuery, SelectSqlStatementBuilder.Operators link)
        {
            // Without a column, only EXISTS and NOT EXISTS form a predicate, and None is also let
            // through. Any other operator throws ArgumentException before anything is buffered.
            if (!((subQueryOp == SelectSqlStatementBuilder.Operators.NotExists) || subQueryOp == SelectSqlStatementBuilder.Operators.Exists || subQueryOp == SelectSqlStatementBuilder.Operators.None))
            {
                throw new ArgumentException("Only Exists and Not Exists can be used without column.");
            }
            String op = SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, subQueryOp);
            StringBuilder clause = new StringBuilder();
            if (link != SelectSqlStatementBuilder.Operators.None && _whereClauseBuffer.Count > 0)
            {
                clause.Append(SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, link));
            }
            clause.Append(op).Append(this.SqlStringHelper.OPEN_BRACKET).Append(subQuery.ToString()).Append(this.SqlStringHelper.CLOSED_BRACKET);
            _whereClauseBuffer.Add(clause.ToString());
            return this;
        }

        /// <summary>
        /// Add where clause with sub query
        /// </summary>
        /// <param name="column">column name</param>
        /// <param name="subQueryOp">comparison operator</param>
        /// <param name="subQuery">sub query</param>
        /// <param name="link">logical operator</param>
        /// <returns>the instance of UpdateSqlStatementBuilder</returns>
        public UpdateSqlStatementBuilder AddWhereClauseSubQuery(String column, SelectSqlStatementBuilder.Operators subQueryOp, SelectSqlStatementBuilder subQuery, SelectSqlStatementBuilder.Operators link)
        {
            // In SQL, EXISTS and NOT EXISTS take no left operand, so they are refused when a
            // column is given. The check runs before the buffer changes.
            if (subQueryOp == SelectSqlStatementBuilder.Operators.NotExists || subQueryOp == SelectSqlStatementBuilder.Operators.Exists)
            {
                throw new ArgumentException("Not Exists and Exists cannot be used with column.");
            }
            String op = SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, subQueryOp);
            StringBuilder clause = new StringBuilder();
            if (link != SelectSqlStatementBuilder.Operators.None && _whereClauseBuffer.Count > 0)
            {
                clause.Append(SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, link));
            }
            clause.Append(this.SqlStringHelper.EscapeColumnName(column)).Append(op).Append(this.SqlStringHelper.OPEN_BRACKET).Append(subQuery.ToString()).Append(this.SqlStringHelper.CLOSED_BRACKET);
            _whereClauseBuffer.Add(clause.ToString());
            return this;
        }

        /// <summary>
        /// escapingFlags are passed unchanged to GetCriteriaDefinedEscaping. Apart from that, this
        /// builds the fragment the same way as the six-argument AddWhereClause.
        /// </summary>
        public UpdateSqlStatementBuilder AddWhereClauseDefinedEscaping(bool[] escapingFlags, string tableName, string column, SelectSqlStatementBuilder.Operators compareOp, string compareTableName, string compareColumn, SelectSqlStatementBuilder.Operators link)
        {
            StringBuilder clause = new StringBuilder();
            if (link != SelectSqlStatementBuilder.Operators.None && _whereClauseBuffer.Count > 0)
            {
                clause.Append(SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, link));
            }
            clause.Append(SelectSqlStatementBuilder.GetCriteriaDefinedEscaping(this.SqlStringHelper, escapingFlags, tableName, column, compareOp, compareTableName, compareColumn));
            _whereClauseBuffer.Add(clause.ToString());
            return this;
        }

        /// <summary>
        /// The condition is appended verbatim after any link operator.
        /// </summary>
        public UpdateSqlStatementBuilder AddWhereClauseCondition(string condition, SelectSqlStatementBuilder.Operators link)
        {
            StringBuilder clause = new StringBuilder();
            if (link != SelectSqlStatementBuilder.Operators.None && _whereClauseBuffer.Count > 0)
            {
                clause.Append(SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, link));
            }
            clause.Append(condition);
            _whereClauseBuffer.Add(clause.ToString());
            return this;
        }

        /// <summary>
        /// The open and close flags are independent, so one bracketed group can span several calls.
        /// For example, "(A = 1" opens it in one call, and a later call with an Or link adds "B =
        /// 2)". The caller keeps the brackets balanced.
        /// </summary>
        public UpdateSqlStatementBuilder AddWhereClauseCondition(string condition, SelectSqlStatementBuilder.Operators link, bool addOpenBracket, bool addCloseBracket)
        {
            StringBuilder clause = new StringBuilder();
            if (link != SelectSqlStatementBuilder.Operators.None && _whereClauseBuffer.Count > 0)
            {
                clause.Append(SelectSqlStatementBuilder.GetOperator(this.SqlStringHelper, link));
            }
            if (addOpenBracket)
            {
                clause.Append(this.SqlStringHelper.OPEN_BRACKET);
            }
            clause.Append(condition);
            if (addCloseBracket)
            {
                clause.Append(this.SqlStringHelper.CLOSED_BRACKET);
            }
            _whereClauseBuffer.Add(clause.ToString());
            return this;
        }

        public override string ToString()
        {
            StringBuilder output = new StringBuilder();
            // No spaces are added here after SET or WHERE, so any space between those keywords and
            // the clauses comes from the SqlStringHelper values.
            output.Append(SqlStringHelper.UPDATE);
            output.Append(" ").Append(SqlStringHelper.EscapeTableName(_tableName)).Append(" ");
            output.Append(SqlStringHelper.SET);
            foreach (String clause in _setClauseBuffer)
            {
                output.AppendFormat("{0},", clause);
            }
            // Drops the comma left after the last set clause. For example, set clauses "A = 1" and
            // "B = 2" are first written as "A = 1,B = 2," and end as "A = 1,B = 2". At least one
            // set clause must be added before this is called.
            output.Remove(output.Length - 1, 1);

            // With no where fragments no WHERE is written, and the UPDATE then applies to every
            // row of the table.
            if (_whereClauseBuffer.Count > 0)
            {
                output.Append(SqlStringHelper.WHERE);
                // Where fragments are joined with nothing between them. Every fragment after the
                // first has to start with its own AND or OR text, and only the overloads given a
                // link other than None add that text.
                foreach(String clause in _whereClauseBuffer)
                {
                    output.Append(clause);
                }
            }
            return output.ToString();
        }
    }
}
