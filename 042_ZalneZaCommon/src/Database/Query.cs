using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database
{
	/// <summary>
	/// Represents a SQL query
	/// </summary>
	public class Query
	{
		/// <summary>
		/// Builds a new query object
		/// </summary>
		public Query(): this(null)
		{
			// The root is a plain statement rather than a criterion, so children added here are
			// joined with spaces and never get AND/OR between them. This replaces the
			// EmptyCriterion set by the chained constructor.
			Statements = new EmptyStatement(this);
		}

		/// <summary>
		/// Builds a new query object
		/// </summary>
		/// <param name="definition">The SQL query text with parameters identified by an @ symbol</param>
		public Query(string definition)
		{
			// A null or empty definition makes Build render the statement tree on its own. A
			// definition with @ markers has each top-level child fill one marker.
			Definition = definition;
			// The root is a criterion, so children added through AddCriterion and the like are
			// joined with their AND/OR conditions.
			Statements = new EmptyCriterion(this);
		}

		/// <summary>
		/// Gets the definition
		/// </summary>
		public string Definition { get; private set; }

		/// <summary>
		/// Gets the query statements
		/// </summary>
		public StatementBase Statements { get; private set; }

		#region Query building building

		/// <summary>
		/// Builds the query string
		/// </summary>
		/// <returns>The query string</returns>
		public virtual string Build(ExecutionContext context)
		{
			// In template mode the definition is split on '@'. Child n goes between token n and
			// token n+1. For example, "SELECT * FROM T WHERE @ ORDER BY X" gives two tokens, and
			// the single child is placed between them. There must be no more children than '@'
			// markers, or indexing tokens fails.
			if (!string.IsNullOrEmpty(Definition))
			{
				int currentStatement = 0;
				StringBuilder result = new StringBuilder();
				string[] tokens = Definition.Split('@');

				// Only the root's own text is skipped here. Each child renders its whole subtree.
				foreach (StatementBase statement in Statements.Children)
				{
					string statementText = statement.GetResult(context);
					result.Append(tokens[currentStatement++]);
					result.Append(statementText);
				}

				// This appends the text after the last filled marker. If there are fewer children
				// than markers, the remaining tokens are still joined without their '@'.
				result.Append(string.Concat(tokens.Skip(currentStatement)));
				return result.ToString();
			}
			else
			{
				return Statements.GetResult(context);
			}
		}

		#region Add criterion

		/// <summary>
		/// Adds a criterion to the query
		/// </summary>
		/// <param name="column">The column name</param>
		/// <param name="criteriaOperator">The operator</param>
		/// <param name="value">The value</param>
		public void AddCriterion(ColumnName column, CriteriaOperator criteriaOperator, object value)
		{
			Statements.Add(new Criterion(this, column, criteriaOperator, value));
		}

		/// <summary>
		/// Adds a criterion to the query representing a BETWEEN condition
		/// </summary>
		/// <param name="column">The column name</param>
		/// <param name="leftValue">The left value</param>
		/// <param name="rightValue">The right value</param>
		public void AddBetweenCriterion(ColumnName column, object leftValue, object rightValue)
		{
			Statements.Add(new BetweenCriterion(this, column, leftValue, rightValue));
		}

		/// <summary>
		/// Adds an "is" to the query
		/// </summary>
		/// <param name="column">The column name</param>
		/// <param name="op">The operator</param>
		public void AddIsCriterion(ColumnName column, IsOperator op)
		{
			// An "is" check is a custom criterion with no values. Its definition is the translated
			// operator, placed after the column.
			Statements.Add(new CustomCriterion(this, column, TranslateEnums.Translate(op)));
		}

		/// <summary>
		/// Adds a criterion in range
		/// </summary>
		/// <param name="column">The column name</param>
		/// <param name="values">The values</param>
		public void AddInRangeCriterion<T>(ColumnName column, params T[] values)
		{
			// The array itself must not be null. Emptiness is checked by the InRangeCriterion
			// constructor.
			ArgumentValidator.IsNotNull("values", values);
			Statements.Add(new InRangeCriterion<T>(this, column, values));
		}

		/// <summary>
		/// Adds a custom criteria to the query
		/// </summary>
		/// <param name="column">The column name</param>
		/// <param name="definition">The custom criteria. Parameters are identified by an @ symbol</param>
		/// <param name="values">The values of the parameters in the definitions.</param>
		public void AddCustomCriterion(ColumnName column, string definition, params object[] values)
		{
			Statements.Add(new CustomCriterion(this, column, definition, values));
		}

		#endregion

		/// <summary>
		/// Creates a builder to writte a Query object
		/// </summary>
		/// <returns>The builder object for the Query</returns>
		public static QueryBuilder Builder()
		{
			return new QueryBuilder();
		}

		#endregion

		/// <summary>
		/// Represents a statement in a query
		/// </summary>
		public abstract class StatementBase
		{
			/// <summary>
			/// Builds a new criterion
			/// </summary>
			/// <param name="query">The query</param>
			protected StatementBase(Query query)
			{
				Query = query;
				Children = new List<StatementBase>();
			}

			/// <summary>
			/// Gets the children statements.
			/// </summary>
			public List<StatementBase> Children { get; private set; }

			/// <summary>
			/// Gets the parent statement
			/// </summary>
			public StatementBase Parent { get; set; }

			/// <summary>
			/// Gets the query
			/// </summary>
			public Query Query { get; private set; }

			/// <summary>
			/// Gets or sets a boolean value indicating if the full column name (including owner) should be used for formatting.
			/// </summary>
			public bool? FullColumnName { get; set; }

			/// <summary>
			/// Gets or sets a boolean indicating if values should be embedded instead of using prepared statements parameters.
			/// </summary>
			public bool? EmbedValues { get; set; }

			/// <summary>
			/// Adds a statement to the query
			/// </summary>
			/// <param name="criterion">The criterion to add</param>
			public void Add(StatementBase criterion)
			{
				// This sets the parent link that CriterionBase.GetResult uses to decide on the
				// extra parentheses and the condition word.
				ArgumentValidator.IsNotNull("criterion", criterion);

				criterion.Parent = this;
				Children.Add(criterion);
			}

			/// <summary>
			/// Gets the result of the statement
			/// </summary>
			/// <returns>The result of the statement</returns>
			public virtual string GetResult(ExecutionContext context)
			{
				// A statement's own text comes first, then each child's text after a single space.
				// Children that render to blank text are dropped, so an empty criterion adds no
				// stray space.
				if (Children.Count == 0)
				{
					return GetStatement(context);
				}

				StringBuilder sb = new StringBuilder();
				string current = GetStatement(context);
				sb.Append(current);

				foreach (string tmp in Children.Select(child => child.GetResult(context))
											   .Where(tmp => !string.IsNullOrWhiteSpace(tmp)))
				{
					sb.Append(' ');
					sb.Append(tmp);
				}

				return sb.ToString();
			}

			/// <summary>
			/// Gets the text of this statement
			/// </summary>
			/// <param name="context">The execution context</param>
			/// <returns>The text of this statement</returns>
			protected abstract string GetStatement(ExecutionContext context);

			/// <summary>
			/// Formats a value
			/// </summary>
			/// <param name="context">The execution context</param>
			/// <param name="column">The column to format</param>
			/// <returns>The column name formatted</returns>
			protected string FormatColumn(ExecutionContext context, ColumnName column)
			{
				ArgumentValidator.IsNotNull("context", context);
				ArgumentValidator.IsNotNull("column", column);

				// An explicit setting on the statement wins over the context. False gives the bare
				// column, and true gives the full name including the owner.
				if (FullColumnName != null)
				{
					return FullColumnName.Value == false ? column.Column : column.ToString();
				}

				return context.FormatColumn(column);
			}
		}

		/// <summary>
		/// Represents a generic statement
		/// </summary>
		public sealed class Statement : StatementBase
		{
			readonly string _statement;

			/// <summary>
			/// Creates a simple statement
			/// </summary>
			/// <param name="query">The root query</param>
			/// <param name="statement">The statement</param>
			public Statement(Query query, string statement)
				: base(query)
			{
				ArgumentValidator.IsNotNullOrWhiteSpace("statement", statement);

				_statement = statement;
			}

			/// <summary>
			/// Gets the statements
			/// </summary>
			/// <param name="context">The execution context</param>
			/// <returns>The statements</returns>
			protected override string GetStatement(ExecutionContext context)
			{
				return _statement;
			}
		}

		/// <summary>
		/// Represents an empty statement
		/// </summary>
		public sealed class EmptyStatement : StatementBase
		{
			/// <summary>
			/// Creates an empty statement
			/// </summary>
			/// <param name="query">The root query</param>
			public EmptyStatement(Query query)
				: base(query)
			{
			}

			/// <summary>
			/// Gets an empty string
			/// </summary>
			/// <param name="context">The execution context</param>
			/// <returns>An empty string</returns>
			protected override string GetStatement(ExecutionContext context)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Represents a criterion for the where clause of the query
		/// </summary>
		public abstract class CriterionBase : StatementBase
		{
			/// <summary>
			/// Builds a new criterion
			/// </summary>
			/// <param name="query">The query</param>
			protected CriterionBase(Query query)
				: base(query)
			{
				// New criteria default to AND. The condition is written before this criterion, and
				// only when it follows a sibling.
				Condition = QueryOperator.And;
			}

			/// <summary>
			/// Gets or sets the condition operator that prefixes this criterion.
			/// </summary>
			public QueryOperator Condition { get; set; }

			/// <summary>
			/// Gets the result of the criterion
			/// </summary>
			/// <returns>The result of the criterion</returns>
			public override string GetResult(ExecutionContext context)
			{
				// A leaf criterion is rendered bare, with no brackets.
				if (Children.Count == 0)
				{
					return GetStatement(context);
				}

				StringBuilder sb = new StringBuilder();
				var current = GetStatement(context);

				// Own text that has children is wrapped as "(own COND children)". The condition
				// word is added only below the root, so a root with text and children has no
				// joining word. For example, a join renders "INNER JOIN T ON (a.x = b.y)" this
				// way.
				if (!string.IsNullOrWhiteSpace(current))
				{
					sb.Append('(');
					sb.Append(current);
					if (Parent != null)
					{
						sb.AppendFormat(" {0} ", TranslateEnums.Translate(Condition));
					}
				}

				// A non-root group with several children is bracketed so that its AND/OR binds
				// before the outer operator. For example, children a, OR b give "(a OR b)".
				if (Children.Count > 1 && Parent != null)
				{
					sb.Append('(');
				}

				for (int i = 0; i < Children.Count; i++)
				{
					string tmp = Children[i].GetResult(context);
					// A blank child is skipped, but the word before the next child is still
					// decided by position. A blank child at the end can therefore leave a trailing
					// operator.
					if (!string.IsNullOrWhiteSpace(tmp))
					{
						sb.Append(tmp);

						// The joining word comes from the next sibling's Condition. A
						// non-criterion sibling gets only a space.
						if (i + 1 < Children.Count)
						{
							string operation = null;

							CriterionBase criterionBase;
							if ((criterionBase = Children[i + 1] as CriterionBase) != null)
							{
								operation = TranslateEnums.Translate(criterionBase.Condition);
							}

							if (string.IsNullOrEmpty(operation))
							{
								sb.Append(" ");
							}
							else
							{
								sb.AppendFormat(" {0} ", operation);
							}
						}
					}
				}

				if (Children.Count > 1 && Parent != null)
				{
					sb.Append(')');
				}

				// This closes the bracket opened for the criterion's own text, so the brackets
				// stay balanced with the opening above.
				if (!string.IsNullOrWhiteSpace(current))
				{
					sb.Append(')');
				}

				return sb.ToString();
			}
		}

		/// <summary>
		/// Represents an abstract criterion with a column name
		/// </summary>
		public abstract class ColumnStatement : CriterionBase
		{
			/// <summary>
			/// Builds a new criterion
			/// </summary>
			/// <param name="query">The query</param>
			/// <param name="column">The column name associated with this criterion</param>
			protected ColumnStatement(Query query, ColumnName column)
				: base(query)
			{
				ArgumentValidator.IsNotNull("column", column);

				Column = column;
			}

			/// <summary>
			/// Gets the column name
			/// </summary>
			public ColumnName Column { get; private set; }

			/// <summary>
			/// Formats the database column name
			/// </summary>
			/// <returns>The formatted column</returns>
			protected string FormatColumn(ExecutionContext context)
			{
				return FormatColumn(context, Column);
			}
		}

		/// <summary>
		/// Represents the SELECT statement
		/// </summary>
		public class SelectStatement : StatementBase
		{
			readonly IEnumerable<ColumnName> _columns;

			/// <summary>
			/// Creates a statement representing a select query
			/// </summary>
			public SelectStatement(Query query, IEnumerable<ColumnName> columns = null)
				: base(query)
			{
				_columns = columns;
			}

			protected override string GetStatement(ExecutionContext context)
			{
				// A null or empty column list selects every column.
				if (_columns == null || !_columns.Any())
				{
					return "SELECT *";
				}

				// Each column is formatted through the statement's FullColumnName setting, or
				// through the context if that is unset.
				return "SELECT " + _columns.Select(c => FormatColumn(context, c)).ToCommaSeparatedList();
			}
		}

		/// <summary>
		/// Represents the FROM statement
		/// </summary>
		public sealed class FromStatement : StatementBase
		{
			readonly IEnumerable<string> _tables;

			/// <summary>
			/// Creates a statement representing the "FROM" of a query
			/// </summary>
			/// <param name="query">The root query</param>
			/// <param name="tables">The tables</param>
			public FromStatement(Query query, IEnumerable<string> tables)
				: base(query)
			{
				// At least one table is required, since "FROM" with nothing after it would be
				// emitted otherwise.
				ArgumentValidator.IsNotNullOrEmpty("tables", tables);

				_tables = tables;
			}
			protected override string GetStatement(ExecutionContext context)
			{
				return "FROM " + _tables.ToCommaSeparatedList();
			}
		}

		/// <summary>
		/// Represents the Order By statement
		/// </summary>
		public class OrderByStatement : StatementBase
		{
			readonly string _property;
			readonly bool _isDescending;

			/// <summary>
			/// Creates a statement representing the Order By statement
			/// </summary>
			/// <param name="query">The query</param>
			/// <param name="property">The property to order by</param>
			/// <param name="isDescending">Flag to include the Descending suffix in ordering</param>
			public OrderByStatement(Query query, string property, bool isDescending)
				: base(query)
			{
				ArgumentValidator.IsNotNullOrEmpty("property", property);
				_property = property;
				_isDescending = isDescending;
			}

			/// <summary>
			/// Gets the result of the statement
			/// </summary>
			/// <returns>The result of the statement</returns>
			protected override string GetStatement(ExecutionContext context)
			{
				// With ascending order the direction slot is left empty, and the database's
				// default order applies.
				return string.Format("ORDER BY {0} {1}", _property, _isDescending ? "DESC" : string.Empty);
			}
		}

		/// <summary>
		/// Represents the statement to join a table
		/// </summary>
		public class JoinStatement : StatementBase
		{
			readonly JoinType _type;
			readonly string _table;

			public JoinStatement(Query query, JoinType type, string table, ColumnName column1, ColumnName column2, CriteriaOperator op)
				: base(query)
			{
				ArgumentValidator.IsNotNullOrEmpty("table", table);
				ArgumentValidator.IsNotNull("column1", column1);
				ArgumentValidator.IsNotNull("column2", column2);

				_type = type;
				_table = table;

				// The ON condition is a single child criterion. It renders as "(a.col op b.col)"
				// after the "... JOIN table ON " text. Full names are forced because the join
				// involves two tables.
				Add(new Criterion(query, column1, op, column2) { FullColumnName = true });
			}

			protected override string GetStatement(ExecutionContext context)
			{
				var sb = new StringBuilder();
				sb.Append(TranslateEnums.Translate(_type) + " JOIN ");
				sb.Append(_table + " ON ");
				return sb.ToString();
			}
		}

		/// <summary>
		/// Insert statement
		/// </summary>
		public class InsertStatement : StatementBase
		{
			readonly string _table;
			readonly IDictionary<ColumnName, object> _values;
			readonly ColumnName _timeStamp;

			/// <summary>
			/// Creates the insert statement
			/// </summary>
			/// <param name="query">The query</param>
			/// <param name="table">The table name</param>
			/// <param name="values">The values to insert</param>
			/// <param name="timeStamp">The time stamp to use automatically</param>
			public InsertStatement(Query query, string table, IDictionary<ColumnName, object> values, ColumnName timeStamp)
				: base(query)
			{
				ArgumentValidator.IsNotNullOrEmpty("table", table);
				ArgumentValidator.IsNotNull("values", values);

				_table = table;
				_values = values;
				_timeStamp = timeStamp;
				// Full names are set for insert, but the column list here is built with
				// ToCommaSeparatedList on ColumnName, not with FormatColumn.
				FullColumnName = true;
			}

			protected override string GetStatement(ExecutionContext context)
			{
				List<string> valuesList = new List<string>();
				List<ColumnName> columnsList = new List<ColumnName>();

				// Columns and values are collected in the same dictionary pass, so position n of
				// each list refers to the same pair.
				foreach (var item in _values)
				{
					// Each value is either embedded as a formatted literal or added as a
					// parameter. The context decides which, per call.
					if (context.EmbedValues)
					{
						valuesList.Add(context.FormatValue(item.Value));
					}
					else
					{
						valuesList.Add(context.AddParameter(item.Key, item.Value, ParameterDirection.Input));
					}
					columnsList.Add(item.Key);
				}

				// The timestamp column is appended last, and its value is the database's own
				// timestamp expression rather than a parameter.
				if (_timeStamp != null)
				{
					columnsList.Add(_timeStamp);
					valuesList.Add(context.DatabaseGlobals.TimestampCommand());
				}

				return string.Format("INSERT INTO {0} ({1}) VALUES ({2})", _table, columnsList.ToCommaSeparatedList(), valuesList.ToCommaSeparatedList());
			}
		}

		/// <summary>
		/// Insert statement
		/// </summary>
		public class InsertManyStatement : StatementBase
		{
			readonly string _table;
			readonly IList<IDictionary<ColumnName, object>> _values;
			readonly ColumnName _timeStamp;

			/// <summary>
			/// Creates the insert statement
			/// </summary>
			/// <param name="query">The query</param>
			/// <param name="table">The table name</param>
			/// <param name="values">The values to insert</param>
			/// <param name="timeStamp">The time stamp to use automatically</param>
			public InsertManyStatement(Query query, string table, IList<IDictionary<ColumnName, object>> values, ColumnName timeStamp)
				: base(query)
			{
				ArgumentValidator.IsNotNullOrEmpty("table", table);
				ArgumentValidator.IsNotNullOrEmpty("values", values);

				_table = table;
				_values = values;
				_timeStamp = timeStamp;
				FullColumnName = true;
			}

			protected override string GetStatement(ExecutionContext context)
			{
				// Oracle does not accept the multi-row VALUES list, so rows are written as one
				// INSERT ALL ... SELECT * FROM DUAL.
				bool isOracle = context.DatabaseAccessFactory.ProviderType == ProviderType.Oracle;

				// The column list comes from the first row only. Every row must hold the same keys
				// in the same enumeration order, or values shift under the wrong columns.
				IList<ColumnName> columnsList = _values.First().Keys.ToList();

				if (_timeStamp != null)
				{
					// The timestamp is added to the columns once, and to every row below, keeping
					// the counts equal.
					columnsList.Add(_timeStamp);
				}

				var columns = columnsList.ToCommaSeparatedList();
				var valuesList = new List<string>();
				
				for (var i = 0; i < _values.Count; i++)
				{
					var currentValues = new List<string>();
					foreach (var item in _values[i])
					{
						// Parameters are added row by row in key order, matching the placeholder
						// order in the text.
						currentValues.Add(context.EmbedValues ? context.FormatValue(item.Value) : context.AddParameter(item.Key, item.Value, ParameterDirection.Input));
					}

					if (_timeStamp != null)
					{
						currentValues.Add(context.DatabaseGlobals.TimestampCommand());
					}
					valuesList.Add(string.Format("({0})", currentValues.ToCommaSeparatedList()));
				}

				if (isOracle)
				{
					var oracleQuery = new StringBuilder();
					// Each row becomes its own "INTO table (cols) VALUES (...)" line. SELECT *
					// FROM DUAL supplies the single source row that INSERT ALL needs. For example,
					// two rows give two INTO lines.
					oracleQuery.AppendLine("INSERT ALL");
					foreach (var value in valuesList)
					{
						oracleQuery.AppendFormat("INTO {0} ({1}) VALUES {2}", _table, columns, value);
						oracleQuery.AppendLine();
					}
					oracleQuery.AppendLine("SELECT * FROM DUAL");
					return oracleQuery.ToString();
				}
				else
				{
					var sb = new StringBuilder();
					// Other providers get one statement of the form "INSERT INTO T (a,b) VALUES
					// (..),(..)".
					sb.AppendFormat("INSERT INTO {0} ({1}) VALUES {2}", _table, columns, valuesList.ToCommaSeparatedList());
					return sb.ToString();
				}
			}
		}

		/// <summary>
		/// Update statement generator
		/// </summary>
		public class UpdateStatement : StatementBase
		{
			readonly string _tableName;
			readonly IDictionary<ColumnName, object> _values;
			readonly ColumnName _timeStamp;

			/// <summary>
			/// Creates an object representng the update statement in a query
			/// </summary>
			/// <param name="query">The query</param>
			/// <param name="tableName">The name of the table</param>
			/// <param name="values">The values to update</param>
			/// <param name="timeStamp">The time stamp to update automatically. Leave null to ignore.</param>
			public UpdateStatement(Query query, string tableName, IDictionary<ColumnName, object> values, ColumnName timeStamp)
				: base(query)
			{
				ArgumentValidator.IsNotNullOrEmpty("tableName", tableName);
				ArgumentValidator.IsNotNull("values", values);

				_tableName = tableName;
				_values = values;
				_timeStamp = timeStamp;
			}
			
			protected override string GetStatement(ExecutionContext context)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("UPDATE ");
				sb.Append(_tableName);
				sb.Append(" SET ");
				// No WHERE is written here. Criteria are added as children and appended after a
				// space by GetResult.
				sb.Append(ConvertValues(context));
				return sb.ToString();
			}

			protected string ConvertValues(ExecutionContext context)
			{
				// Each pair renders as "key=value". The key uses ColumnName's own string form, not
				// FormatColumn.
				List<string> výčetHodnot = _values.Select(p => string.Format("{0}={1}", p.Key, context.EmbedValues ? context.FormatValue(p.Value) : context.AddParameter(p.Key, p.Value, ParameterDirection.Input))).ToList();

				if (_timeStamp != null)
				{
					// The timestamp is set to the database's timestamp expression on every update,
					// after the given columns.
					výčetHodnot.Add(string.Format("{0}={1}", _timeStamp, context.DatabaseGlobals.TimestampCommand()));
				}

				return výčetHodnot.ToCommaSeparatedList();
			}
		}

		/// <summary>
		/// Delete statement generator
		/// </summary>
		public class DeleteStatement : StatementBase
		{
			/// <summary>
			/// Builds a delete statement
			/// </summary>
			/// <param name="query">The query to delete from</param>
			/// <param name="tableName">The name of the table</param>
			public DeleteStatement(Query query, string tableName)
				: base(query)
			{
				ArgumentValidator.IsNotNullOrWhiteSpace("tableName", tableName);
				_tableName = tableName;
			}

			readonly string _tableName;

			protected override string GetStatement(ExecutionContext context)
			{
				// As with UPDATE, any WHERE comes from child criteria appended by GetResult.
				return "DELETE FROM " + _tableName;
			}
		}

		/// <summary>
		/// Empty criterion
		/// </summary>
		public sealed class EmptyCriterion : CriterionBase
		{
			/// <summary>
			/// Creates an empty criterion on the given query
			/// </summary>
			/// <param name="query">The query available</param>
			public EmptyCriterion(Query query)
				: base(query)
			{
			}

			/// <summary>
			/// Gets an empty criterion
			/// </summary>
			/// <returns>An empty criterion</returns>
			protected override string GetStatement(ExecutionContext context)
			{
				// Empty text makes GetResult skip the brackets and joining word for this node, so
				// it can act as a pure grouping root.
				return string.Empty;
			}
		}

		/// <summary>
		/// Represents a criterion in a query
		/// </summary>
		public abstract class ColumnCriterion : CriterionBase
		{
			/// <summary>
			/// Builds a new criterion
			/// </summary>
			/// <param name="query">The query</param>
			/// <param name="column">The column name associated with this criterion</param>
			protected ColumnCriterion(Query query, ColumnName column)
				: base(query)
			{
				ArgumentValidator.IsNotNull("column", column);

				Column = column;
			}

			/// <summary>
			/// Gets the column associated with this criterion
			/// </summary>
			public ColumnName Column { get; set; }

			/// <summary>
			/// Formats the database column name
			/// </summary>
			/// <returns>The formatted column</returns>
			protected string FormatColumn(ExecutionContext context)
			{
				return FormatColumn(context, Column);
			}
		}

		/// <summary>
		/// A criterion for a query
		/// </summary>
		public sealed class Criterion : ColumnCriterion
		{
			readonly object _value;

			/// <summary>
			/// Builds a new criterion
			/// </summary>
			/// <param name="query">The query</param>
			/// <param name="column">The column name associated with this criterion</param>
			/// <param name="op">The criterion operator</param>
			/// <param name="value">The value for the criterion</param>
			public Criterion(Query query, ColumnName column, CriteriaOperator op, object value)
				: base(query, column)
			{
				ArgumentValidator.IsNotNull("column", column);

				_value = value;
				Operator = op;
			}

			/// <summary>
			/// Gets the operator of the criterion
			/// </summary>
			public CriteriaOperator Operator { get; private set; }

			/// <summary>
			/// Gets the criterion
			/// </summary>
			/// <returns>The criterion</returns>
			protected override string GetStatement(ExecutionContext context)
			{
				if (context.EmbedValues)
				{
					return string.Format("{0} {1} {2}", FormatColumn(context), TranslateEnums.Translate(Operator), context.FormatValue(_value));
				}
				// In parameter mode the placeholder string returned by the context is written in
				// place of the value. The parameter is registered under this column.
				return string.Format("{0} {1} {2}", FormatColumn(context), TranslateEnums.Translate(Operator), context.AddParameter(Column, _value, ParameterDirection.Input));
			}
		}

		/// <summary>
		/// Represents a criterion for between values
		/// </summary>
		public class BetweenCriterion : ColumnCriterion
		{
			readonly object _leftValue;
			readonly object _rightValue;

			/// <summary>
			/// Represents a criterion with a between
			/// </summary>
			/// <param name="query">The query to use</param>
			/// <param name="column">The column to apply the BETWEEN to</param>
			/// <param name="leftValue">The left value</param>
			/// <param name="rightvalue">The right value</param>
			public BetweenCriterion(Query query, ColumnName column, object leftValue, object rightvalue)
				: base(query, column)
			{
				ArgumentValidator.IsNotNull("column", column);

				_leftValue = leftValue;
				_rightValue = rightvalue;
				Column = column;
			}

			/// <summary>
			/// Gets the statement to apply the BETWEEN
			/// </summary>
			/// <returns>The statement to apply the BETWEEN operator</returns>
			protected override string GetStatement(ExecutionContext context)
			{
				if (context.EmbedValues)
				{
					return string.Format("{0} BETWEEN {1} AND {2}", FormatColumn(context), context.FormatValue(_leftValue), context.FormatValue(_rightValue));
				}
				// The two parameters are added left then right, and both use the same column.
				string sLeftValue = context.AddParameter(Column, _leftValue, ParameterDirection.Input);
				string sRightValue = context.AddParameter(Column, _rightValue, ParameterDirection.Input);

				return string.Format("{0} BETWEEN {1} AND {2}", FormatColumn(context), sLeftValue, sRightValue);
			}
		}

		/// <summary>
		/// Represents a criterion that is in range.
		/// </summary>
		public class InRangeCriterion<T> : ColumnCriterion
		{
			/// <summary>
			/// Builds an in range criterion
			/// </summary>
			/// <param name="query">The query to use</param>
			/// <param name="column">The column to apply in range</param>
			/// <param name="values">The array of values to use</param>
			public InRangeCriterion(Query query, ColumnName column, T[] values)
				: base(query, column)
			{
				ArgumentValidator.IsNotNull("column", column);
				ArgumentValidator.IsNotNullOrEmpty("values", values);

				Values = values;
				Column = column;
			}

			/// <summary>
			/// Flag indicating if should use a not for the In
			/// </summary>
			public bool UseNot { get; set; }

			/// <summary>
			/// Gets the array of values
			/// </summary>
			public T[] Values { get; private set; }

			/// <summary>
			/// Gets the statement to apply the In or Not In
			/// </summary>
			/// <returns>The statement to apply the In or Not In operator</returns>
			protected override string GetStatement(ExecutionContext context)
			{
				// No values render as empty text, and GetResult then drops this criterion.
				if (Values == null || Values.Length == 0)
				{
					return string.Empty;
				}

				if (context.EmbedValues)
				{
					// A single value is written as = or != instead of IN (...).
					if (Values.Length == 1)
					{
						if (UseNot)
						{
							return string.Format("{0} != {1}", FormatColumn(context), context.FormatValue(Values[0]));
						}
						return string.Format("{0} = {1}", FormatColumn(context), context.FormatValue(Values[0]));
					}
					if (UseNot)
					{
						// Null entries are left out of the list, because a null inside IN/NOT IN
						// never matches.
						return string.Format("{0} NOT IN ({1})", FormatColumn(context), Values.Where(o => !Equals(o, null)).Select(o => context.FormatValue(o)).ToList(","));
					}
					return string.Format("{0} IN ({1})", FormatColumn(context), Values.Where(o => !Equals(o, null)).Select(o => context.FormatValue(o)).ToList(","));
				}

				var valueList = new List<string>();
				// With several values, nulls are filtered before parameters are created, so only
				// non-null values get placeholders. A single value always gets one.
				foreach (T value in Values.Length == 1 ? Values : Values.Where(o => !Equals(o, null)))
				{
					valueList.Add(context.AddParameter(Column, value, ParameterDirection.Input));
				}

				// This branch is chosen by the original array length, before nulls were filtered.
				if (Values.Length == 1)
				{
					if (UseNot)
					{
						return string.Format("{0} != {1}", FormatColumn(context), valueList[0]);
					}
					return string.Format("{0} = {1}", FormatColumn(context), valueList[0]);
				}
				else
				{
					if (UseNot)
					{
						return string.Format("{0} NOT IN ({1})", FormatColumn(context), valueList.ToList(","));
					}
					return string.Format("{0} IN ({1})", FormatColumn(context), valueList.ToList(","));
				}
			}
		}

		/// <summary>
		/// Represents a custom criterion
		/// </summary>
		public class CustomCriterion : ColumnCriterion
		{
			readonly object[] _values;

			/// <summary>
			/// Builds a custom criterion
			/// </summary>
			/// <param name="query">The query</param>
			/// <param name="column">The column to customize</param>
			/// <param name="definition">The definition of the criteria with @ representing values</param>
			/// <param name="values">The values of the items</param>
			public CustomCriterion(Query query, ColumnName column, string definition, object[] values = null)
				: base(query, column)
			{
				ArgumentValidator.IsNotNull("column", column);
				ArgumentValidator.IsNotNullOrWhiteSpace("definition", definition);

				_values = values;
				Column = column;
				Definition = definition;
			}
			
			/// <summary>
			/// Gets the definition
			/// </summary>
			public string Definition { get; private set; }

			protected override string GetStatement(ExecutionContext context)
			{
				var sb = new StringBuilder();
				// The value at index i is inserted right after part i. For example, "BETWEEN @ AND
				// @" with two values splits into three parts, and the last part gets none. Extra
				// values beyond the parts are ignored, and markers without a value stay empty.
				var definitions = Definition.Split('@');

				for (int i = 0; i < definitions.Length; i++)
				{
					var part = definitions[i];
					sb.Append(part);

					if (_values != null && i < _values.Length)
					{
						if (context.EmbedValues)
						{
							sb.Append(context.FormatValue(_values[i]));
						}
						else
						{
							sb.Append(context.AddParameter(Column, _values[i], ParameterDirection.Input));
						}
					}
				}

				// The column is always formatted by the context here, ignoring the FullColumnName
				// setting. The filled definition follows it after a space.
				return string.Format("{0} {1}", context.FormatColumn(Column), sb.ToString());
			}
		}
	}
}
