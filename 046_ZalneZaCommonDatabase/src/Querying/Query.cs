/*
 * Builds SQL text from a tree of statement nodes owned by a Query. Each node writes its own
 * fragment in GetStatement, and GetResult walks the tree, appending non-blank child results after
 * the node's own text. Criterion nodes instead join their children with each next child's
 * Condition and wrap nested groups in parentheses. Values either go into the text through
 * ExecutionContext.FormatValue or are registered through ExecutionContext.AddParameter, chosen per
 * call by context.EmbedValues. Query.Build either renders the whole tree or, when a Definition is
 * set, fills the '@' gaps of that template with the top-level children's results in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Querying {

	/// <summary>
	/// Represents a SQL query.
	/// </summary>
	public class Query {

        /// <summary>
        /// Initializes a new instance of the <see cref="Query"></see> class.
        /// </summary>
        public Query()
            : this(null) {
            // This runs after this(null) has already set an EmptyCriterion root and replaces it. A
            // query built without a definition therefore has an EmptyStatement root, whose
            // children are joined by single spaces rather than by Condition connectors.
            Statements = new EmptyStatement(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Query"></see> class.
        /// </summary>
        public Query(string definition) {
            Definition = definition;
            // The root is an EmptyCriterion here. Build renders it as a whole only when the
            // definition is null or empty. In that case its children are joined by their Condition
            // connectors with no outer parentheses, since the root has no parent.
            Statements = new EmptyCriterion(this);
        }

        /// <summary>
        /// Gets the definition.
        /// </summary>
		public string Definition { get; private set; }

        /// <summary>
        /// Gets the statements.
        /// </summary>
		public StatementBase Statements { get; private set; }
        
        /// <summary>
        /// Builds the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>System.String.</returns>
        public virtual string Build(ExecutionContext context) {
            if (!String.IsNullOrEmpty(Definition)) {
                var index = 0;
                var sb = new StringBuilder();
                // The template is split at every '@', so N markers give N+1 pieces and each child
                // result fills one gap in order. The child count must not exceed the marker count,
                // or stuffs[index++] runs past the end of the array.
                var stuffs = Definition.Split(new[] { '@' });
                foreach (var s in Statements.Children) {
                    var res = s.GetResult(context);
                    // Example: the definition "SELECT * FROM T WHERE @ ORDER BY X" with one child
                    // gives the pieces "SELECT * FROM T WHERE " and " ORDER BY X". The loop writes
                    // the first piece and the child's result, and the line after the loop writes
                    // the second.
                    sb.Append(stuffs[index++]);
                    sb.Append(res);
                }
                // index now equals the child count, so this appends the piece that follows the
                // last filled gap. With no children it is the text before the first '@', or the
                // whole definition if it has none.
                sb.Append(stuffs[index]);
                return sb.ToString();
            }
            // Without a template the root renders its entire subtree, so the clause order is the
            // order in which statements were added.
            return Statements.GetResult(context);
        }

        /// <summary>
        /// Adds a criterion comparing a column with a value.
        /// </summary>
        public void AddCriterion(ColumnName column, CriteriaOperator criteriaOperator, object value) {
            Statements.Add(new Criterion(this, column, criteriaOperator, value));
        }

        /// <summary>
        /// Adds a BETWEEN criterion.
        /// </summary>
        public void AddBetweenCriterion(ColumnName column, object leftValue, object rightValue) {
            Statements.Add(new BetweenCriterion(this, column, leftValue, rightValue));
        }

        /// <summary>
        /// Adds an IS criterion.
        /// </summary>
        public void AddIsCriterion(ColumnName column, IsOperator op) {
            // The IS form is stored as a CustomCriterion whose definition is the translated
            // IsOperator text and which has no values. It renders as the formatted column followed
            // by that text.
            Statements.Add(new CustomCriterion(this, column, TranslateEnums.Translate(op), null));
        }

        /// <summary>
        /// Adds an IN criterion.
        /// </summary>
        public void AddInRangeCriterion<T>(ColumnName column, params T[] values) {
            // Only the array reference is checked here; InRangeCriterion's constructor applies its
            // own IsNotNullOrEmpty check to the same array.
            ArgumentValidator.IsNotNull("values", values, null);
            Statements.Add(new InRangeCriterion<T>(this, column, values));
        }

        /// <summary>
        /// Adds a custom criterion.
        /// </summary>
        public void AddCustomCriterion(ColumnName column, string definition, params object[] values) {
            Statements.Add(new CustomCriterion(this, column, definition, values));
        }

        /// <summary>
        /// Creates a new query builder.
        /// </summary>
        public static QueryBuilder Builder() {
            return new QueryBuilder(null);
        }
        
        /// <summary>
        /// The statement base class.
        /// </summary>
		public abstract class StatementBase {

			/// <summary>
            /// Initializes a new instance of the <see cref="StatementBase"></see> class.
			/// </summary>
			protected StatementBase(Query query) {
				Query = query;
			    // Children start empty, and a node with no children renders only its own
			    // GetStatement text.
			    Children = new List<StatementBase>();
			}

            /// <summary>
            /// Gets the query.
            /// </summary>
			public Query Query { get; private set; }

            /// <summary>
            /// Gets or sets the parent.
            /// </summary>
			public StatementBase Parent { get; set; }

			/// <summary>
			/// Child nodes are kept in insertion order. GetResult renders them in this order after
			/// the node's own text, so a child added later appears later in the SQL.
			/// </summary>
			public List<StatementBase> Children { get; private set; }

            /// <summary>
            /// FormatColumn reads this as three states: null leaves qualification to the context's
            /// default, true asks the context for a qualified name, and false writes the bare
            /// column.Column text.
            /// </summary>
            public bool? FullColumnName { get; set; }

            public bool? EmbedValues { get; set; }

			/// <summary>
            /// Adds the specified criterion.
			/// </summary>
			/// <param name="criterion">The criterion.</param>
            /// <exception cref="System.ArgumentNullException">criterion</exception>
            public void Add(StatementBase criterion) {
				ArgumentValidator.IsNotNull("criterion", criterion, null);
				// Parent is what CriterionBase.GetResult checks when deciding on connectors and
				// parentheses, so a node has to be attached through Add rather than by adding it
				// to Children directly. The same node added twice is rendered twice.
				criterion.Parent = this;
			    Children.Add(criterion);
			}

            /// <summary>
            /// Gets the result.
            /// </summary>
            /// <returns>System.String.</returns>
			public virtual string GetResult(ExecutionContext context) {
                // A leaf returns its own text unchanged, even when it is blank; CriterionBase and
                // the loop below skip blank results.
                if (Children.Count == 0)
                    return GetStatement(context);
                var sb = new StringBuilder();
                var tmp = GetStatement(context);
                sb.Append(tmp);

                // Each child's whole subtree is rendered, and blank results such as an empty
                // criterion's are dropped. The rest follow the node's own text one space apart.
                // Example: a SelectStatement with a FromStatement child gives "SELECT *", a space,
                // then "FROM T".
                foreach (var s in Children.Select(c => c.GetResult(context)).Where(result => !string.IsNullOrWhiteSpace(result)))
                {
                    sb.Append(' ');
                    sb.Append(s);
                }

                return sb.ToString();
            }

            /// <summary>
            /// Gets the statement.
            /// </summary>
            /// <returns>System.String.</returns>
            protected abstract string GetStatement(ExecutionContext context);

            protected string FormatColumn(ExecutionContext context, ColumnName column)
            {
                ArgumentValidator.IsNotNull("context", context, null);
                ArgumentValidator.IsNotNull("column", column, null);
                // The node's own FullColumnName overrides the context only when it is set.
                // JoinStatement sets it on its ON criterion, and the insert statements set it on
                // themselves.
                if (FullColumnName == null)
                    return context.FormatColumn(column);

                return FullColumnName.Value ? context.FormatColumn(column, true) : column.Column;
            }
        }

        /// <summary>
        /// A leaf holding fixed SQL text, checked as non-blank and written verbatim.
        /// </summary>
        public sealed class Statement : StatementBase {

			private readonly string _statement;

			public Statement(Query query, string statement) : base(query) {
				ArgumentValidator.IsNotNullOrWhiteSpace("statement", statement, null);
				_statement = statement;
			}

			protected override string GetStatement(ExecutionContext context) {
				return _statement;
			}
		}

        /// <summary>
        /// Writes no text of its own, so it contributes only its children. It serves as the root of
        /// a query built without a definition.
        /// </summary>
        public sealed class EmptyStatement : StatementBase
        {
            public EmptyStatement(Query query)
                : base(query) { }

            protected override string GetStatement(ExecutionContext context) {
                return string.Empty;
            }
        }

        /// <summary>
        /// Base for nodes that combine with their siblings through a Condition. Its GetResult joins
        /// children with each next child's translated Condition and adds parentheses only for
        /// nested groups.
        /// </summary>
        public abstract class CriterionBase : StatementBase
        {
            protected CriterionBase(Query query) : base(query) {
                // And is the default connector, so criteria combine conjunctively unless a caller
                // sets Condition.
                Condition = QueryOperator.And;
            }

            public QueryOperator Condition { get; set; }

            /// <summary>
            /// Gets the result.
            /// </summary>
            /// <returns>System.String.</returns>
            public override string GetResult(ExecutionContext context) {
                if (Children.Count == 0)
                    return GetStatement(context);
                var sb = new StringBuilder();
                var tmp = GetStatement(context);
                // When the node has text of its own, the whole group is wrapped in parentheses.
                // The node's own Condition is written after that text only when it has a parent,
                // linking the text to the children that follow.
                if (!string.IsNullOrWhiteSpace(tmp))
                {
                    sb.Append('(');
                    sb.Append(tmp);
                    if (Parent != null)
                        sb.AppendFormat(" {0} ", TranslateEnums.Translate(Condition));
                }

                // Two or more children under a node with a parent are grouped in an inner pair of
                // parentheses, so a nested group keeps its precedence. The root has no parent and
                // gets no such group.
                if (Children.Count > 1 && Parent != null)
                    sb.Append('(');

                for (var i = 0; i < Children.Count; i++)
                {
                    var res = Children[i].GetResult(context);
                    if (string.IsNullOrWhiteSpace(res))
                        continue;
                    sb.Append(res);
                    if (i + 1 < Children.Count)
                    {
                        string next = null;
                        // The connector placed before a child is that child's own Condition, so
                        // the first child's Condition is never written by this loop. A next child
                        // that is not a CriterionBase is preceded by a single space. Example: root
                        // children A and B, with B.Condition set to Or, render as A, the
                        // translated Or, then B.
                        var cr = Children[i + 1] as CriterionBase;
                        if (cr != null)
                            next = TranslateEnums.Translate(cr.Condition);
                        if (string.IsNullOrEmpty(next))
                            sb.Append(" ");
                        else
                            sb.AppendFormat(" {0} ", next);
                    }
                }

                if (Children.Count > 1 && Parent != null)
                    sb.Append(')');

                if (!string.IsNullOrWhiteSpace(tmp))
                    sb.Append(')');

                return sb.ToString();
            }
        }

        /// <summary>
        /// A criterion bound to one column, whose FormatColumn overload applies the node's
        /// FullColumnName rule to that column.
        /// </summary>
        public abstract class ColumnStatement : CriterionBase
        {
			protected ColumnStatement(Query query, ColumnName column) : base(query) {
				ArgumentValidator.IsNotNull("column", column, null);
				Column = column;
		    }

			public ColumnName Column { get; private set; }

		    protected string FormatColumn(ExecutionContext context)
		    {
		        return FormatColumn(context, Column);
		    }
        }

		public class SelectStatement : StatementBase {

			private readonly IEnumerable<ColumnName> _columns;

			public SelectStatement(Query query, 
				IEnumerable<ColumnName> columns = null) : base(query) {
				_columns = columns;
			}

			protected override string GetStatement(ExecutionContext context) {
				// A null or empty column sequence selects every column. Otherwise each column goes
				// through the FullColumnName-aware FormatColumn, and the results are joined by
				// ToCommaSeparatedList.
				if( _columns == null || !_columns.Any() ) 
					return "SELECT *";
                return "SELECT " + _columns.Select(c => FormatColumn(context, c)).ToCommaSeparatedList();
            }
		}

		public sealed class FromStatement : StatementBase {

			private readonly IEnumerable<string> _tables;

			public FromStatement(Query query, 
				IEnumerable<string> tables) : base(query) {
				ArgumentValidator.IsNotNullOrEmpty("tables", tables, null);
				_tables = tables;
			}

			protected override string GetStatement(ExecutionContext context) {
				// Table names are written verbatim, without column formatting, after the
				// constructor has rejected a null or empty table list.
				return "FROM " + _tables.ToCommaSeparatedList();
			}
		}

		public class OrderByStatement : StatementBase {
			
			private readonly string _property;
			private readonly bool _isDescending;

            public OrderByStatement(Query query, string property, bool isDescending) : base(query)
            {
				ArgumentValidator.IsNotNullOrEmpty("property", property, null);
				_property = property;
				_isDescending = isDescending;
			}

			protected override string GetStatement(ExecutionContext context) {
                // The property text is inserted verbatim. DESC is added only for a descending
                // sort; otherwise the second slot is empty and the default ascending order of SQL
                // applies.
                return string.Format("ORDER BY {0} {1}", _property, _isDescending ? "DESC" : string.Empty);
			}
		}

		public class JoinStatement : StatementBase {

			/// <summary>
			/// The join type is translated into the keyword before JOIN, and it also decides
			/// whether an ON clause is written.
			/// </summary>
			private readonly JoinType _type;
			private readonly string _table;

			public JoinStatement(Query query, 
				JoinType type, string table, ColumnName column1, ColumnName column2,
                CriteriaOperator op) : base(query) {
				ArgumentValidator.IsNotNullOrEmpty("table", table, null);
				ArgumentValidator.IsNotNull("column1", column1, null);
				ArgumentValidator.IsNotNull("column2", column2, null);
				_type = type;
				_table = table;
				// The ON condition is a child criterion. Both sides are ColumnName values, and
				// FullColumnName forces both to be qualified with their tables. NATURAL and CROSS
				// joins take no ON condition.
				if (type != JoinType.Natural && type != JoinType.Cross)
					Add(new Criterion(query, column1, op, column2) { FullColumnName = true });
			}

			protected override string GetStatement(ExecutionContext context) {
                var sb = new StringBuilder();
                // GetStatement ends with "ON ", and GetResult appends the child criterion after a
                // space; a NATURAL or CROSS join has no criterion and ends with the table.
                sb.Append(TranslateEnums.Translate(_type) + " JOIN ");
                sb.Append(_table + (_type == JoinType.Natural || _type == JoinType.Cross ? string.Empty : " ON "));
				return sb.ToString();
			}
		}

		public class InsertStatement : StatementBase {

			private readonly string _table;
		    private readonly IDictionary<ColumnName, object> _values;
		    private readonly ColumnName _timeStamp;

			public InsertStatement(Query query, 
				string table, IDictionary<ColumnName, object> values, ColumnName timeStamp) : base(query) {
				ArgumentValidator.IsNotNullOrEmpty("table", table, null);
				ArgumentValidator.IsNotNull("values", values, null);
				_table = table;
				_values = values;
				_timeStamp = timeStamp;
                FullColumnName = true;
			}

			protected override string GetStatement(ExecutionContext context) {
			    List<string> resultValues = new List<string>();
                List<ColumnName> resultColumns = new List<ColumnName>();

			    // Columns and values are collected as two parallel lists in the dictionary's
			    // enumeration order, so the Nth column pairs with the Nth value. In parameter mode
			    // each value is registered under its column, and the name AddParameter returns is
			    // written in place of the value.
			    foreach (KeyValuePair<ColumnName, object> keyValuePair in _values)
			    {
                    if (context.EmbedValues)
                    {
                        resultValues.Add(context.FormatValue(keyValuePair.Value));
                    }
                    else
                    {
			            string newParameterName = context.AddParameter(keyValuePair.Key, keyValuePair.Value);
			            resultValues.Add(newParameterName);
			        }

			        resultColumns.Add(keyValuePair.Key);
			    }

                // A timestamp column, when given, is appended last and gets the database's
                // timestamp command text instead of a value or a parameter.
                if (_timeStamp != null)
                {
                    resultColumns.Add(_timeStamp);
                    resultValues.Add(context.DatabaseGlobals.TimestampCommand());
                }

                // Columns are formatted inside an ExecutionContextForInsertOrUpdate scope, which
                // is disposed only after this return expression has built the whole string.
                // Example in parameter mode, with values {A: 1, B: 2} and timestamp column T:
                // INSERT INTO tbl (formatted A, B, T) VALUES (pA, pB, ts), where pA and pB are the
                // names AddParameter returned.
                using (new ExecutionContextForInsertOrUpdate(context))
                    return string.Format("INSERT INTO {0} ({1}) VALUES ({2})", _table, resultColumns.Select(context.FormatColumn).ToCommaSeparatedList(), resultValues.ToCommaSeparatedList());
			}
		}

		public class InsertManyStatement : StatementBase
		{
		    private readonly string _table;
		    private readonly IList<IDictionary<ColumnName, object>> _values;
		    private readonly ColumnName _timeStamp;

            public InsertManyStatement(Query query,
		        string table, IList<IDictionary<ColumnName, object>> values, ColumnName timeStamp) : base(query)
		    {
		        ArgumentValidator.IsNotNullOrEmpty("table", table, null);
                ArgumentValidator.IsNotNullOrEmpty("values", values, null);
		        _table = table;
		        _values = values;
		        _timeStamp = timeStamp;
                FullColumnName = true;
		    }

		    protected override string GetStatement(ExecutionContext context)
		    {
                // The provider type chooses between Oracle's INSERT ALL form and a single
                // multi-row VALUES list.
                bool isOracle = context.DatabaseAccessFactory.ProviderType == ProviderType.Oracle;

                // The column list comes only from the first row's keys. Every row must have the
                // same keys; each row's values are read in the first row's key order.
                IList<ColumnName> resultColumns = _values.First().Keys.ToList();

                // ToList produced a new list, so appending the timestamp column here leaves the
                // first row's dictionary unchanged.
                if (_timeStamp != null)
                {
                    resultColumns.Add(_timeStamp);
                }

                string commaSeparatedColumns;
                // Only the column list is built inside the insert scope. The values and parameters
                // below are produced after that scope has been disposed.
                using (new ExecutionContextForInsertOrUpdate(context))
                    commaSeparatedColumns = resultColumns.Select(context.FormatColumn).ToCommaSeparatedList();

                var resultValues = new List<string>();
                for (int i = 0, itemCount = _values.Count; i < itemCount; i++)
                {
                    var tmp = new List<string>();
                    foreach (ColumnName column in _values[0].Keys)
                    {
                        // A row that lacks one of the first row's keys makes this dictionary
                        // lookup throw, while extra keys in later rows are ignored. Parameters are
                        // added row by row, in the first row's key order.
                        var cellValue = _values[i][column];
                        tmp.Add(context.EmbedValues ? context.FormatValue(cellValue) : context.AddParameter(column, cellValue));
                    }

                    if (_timeStamp != null)
                    {
                        tmp.Add(context.DatabaseGlobals.TimestampCommand());
                    }

                    // Each row becomes one parenthesised group, with the timestamp command as its
                    // last entry when a timestamp column is set.
                    resultValues.Add(String.Format("({0})", tmp.ToCommaSeparatedList()));
                }

                if (isOracle)
                {
                    var x = new StringBuilder();
                    x.AppendLine("INSERT ALL");
                    foreach (string finalValue in resultValues)
                    {
                        // Oracle takes one INTO line per row, all sharing the same column list.
                        // Example with two rows: INSERT ALL, INTO t (a, b) VALUES (x1, y1), INTO t
                        // (a, b) VALUES (x2, y2), then SELECT * FROM DUAL, each on its own line.
                        x.AppendFormat("INTO {0} ({1}) VALUES {2}", _table, commaSeparatedColumns, finalValue);
                        x.AppendLine();
                    }
                    x.AppendLine("SELECT * FROM DUAL");
                    return x.ToString();
                }

                {
                    var x = new StringBuilder();
                    // Other providers get one statement, with the row groups joined by
                    // ToCommaSeparatedList after VALUES.
                    x.AppendFormat("INSERT INTO {0} ({1}) VALUES {2}", _table, commaSeparatedColumns, resultValues.ToCommaSeparatedList());
                    return x.ToString();
                }
		    }
		}

		public class UpdateStatement : StatementBase
		{

			private readonly string _tableName;
            private readonly IDictionary<ColumnName, object> _values;
		    private readonly ColumnName _timeStamp;

            public UpdateStatement(Query query, string tableName, IDictionary<ColumnName, object> values, ColumnName timeStamp)
                : base(query) {
                ArgumentValidator.IsNotNullOrEmpty("tableName", tableName, null);
                ArgumentValidator.IsNotNull("values", values, null);
				_tableName = tableName;
                _values = values;
			    _timeStamp = timeStamp;
			}

			/// <summary>
			/// Only the UPDATE ... SET part is built here. A WHERE clause has to come from
			/// children, which GetResult appends after a space.
			/// </summary>
			protected override string GetStatement(ExecutionContext context) {
				var sb = new StringBuilder();
				sb.Append("UPDATE ");
				sb.Append(_tableName);
				sb.Append(" SET ");
				sb.Append(ConvertValues(context));
				return sb.ToString();
			}

            protected string ConvertValues(ExecutionContext context)
            {
                using (new ExecutionContextForInsertOrUpdate(context))
                {
                    // ToList forces the lazy Select to run here, inside the insert-or-update
                    // scope, so every column is formatted and every parameter is added before the
                    // scope is disposed. Each pair renders as column=value with no spaces, and the
                    // timestamp pair, when set, goes last. Example: {Name: "x"} with timestamp T
                    // gives formatted Name=p, T=ts.
                    var tmp = _values.Select(p => string.Format("{0}={1}", context.FormatColumn(p.Key), context.EmbedValues ? context.FormatValue(p.Value) : context.AddParameter(p.Key, p.Value))).ToList();
                    if (_timeStamp != null)
                    {
                        tmp.Add(string.Format("{0}={1}", context.FormatColumn(_timeStamp), context.DatabaseGlobals.TimestampCommand()));
                    }
                    return tmp.ToCommaSeparatedList();
                }
			}
		}

		public class DeleteStatement : StatementBase {

			private readonly string _tableName;

			public DeleteStatement(Query query, string tableName) : base(query) {
				ArgumentValidator.IsNotNullOrWhiteSpace("tableName", tableName, null);
                _tableName = tableName;
			}

			protected override string GetStatement(ExecutionContext context) {
			    // The table name is written verbatim. Which rows are affected depends only on
			    // criteria added as children.
			    return "DELETE FROM " + _tableName;
			}
		}

		/// <summary>
		/// A blank criterion that serves as the root of a query built with a definition. As a root
		/// it has no parent, so it adds no text and no parentheses and only joins its children.
		/// </summary>
		public sealed class EmptyCriterion : CriterionBase {
			public EmptyCriterion(Query query) : base(query) {}

			protected override string GetStatement(ExecutionContext context) {
				return string.Empty;
			}
		}
        
        public abstract class ColumnCriterion : CriterionBase {
            protected ColumnCriterion(Query query, ColumnName column)
				: base(query) {
				ArgumentValidator.IsNotNull("column", column, null);
				Column = column;
		    }

			/// <summary>
			/// This setter is public, and the subclass constructors assign Column again after the
			/// base constructor has already done so.
			/// </summary>
			public ColumnName Column { get; set; }

			protected string FormatColumn(ExecutionContext context)
			{
				return FormatColumn(context, Column);
			}
        }

        public sealed class Criterion : ColumnCriterion
        {
			private readonly object _value;
			
			public Criterion(Query query,
				ColumnName column, CriteriaOperator op, object value) : base(query, column) {
				ArgumentValidator.IsNotNull("column", column, null);
				_value = value;
				Operator = op;
			}

            public CriteriaOperator Operator { get; private set; }

			protected override string GetStatement(ExecutionContext context) {
			    // In embedded mode the value, whatever its type, goes through context.FormatValue;
			    // only parameter mode checks for a ColumnName.
			    if (context.EmbedValues)
			        return string.Format("{0} {1} {2}", FormatColumn(context), TranslateEnums.Translate(Operator), context.FormatValue(_value));
                // In parameter mode the value becomes a parameter, except a ColumnName value,
                // like the join's second column, which is formatted as a column.
                var valueColumn = _value as ColumnName;
                if (valueColumn != null)
                    return string.Format("{0} {1} {2}", FormatColumn(context), TranslateEnums.Translate(Operator), FormatColumn(context, valueColumn));
                // Otherwise the value is registered under this criterion's column, and the
                // returned name stands in the SQL. Example: column Age with value 30 renders as
                // the formatted Age, the translated operator, then the parameter name.
                return string.Format("{0} {1} {2}", FormatColumn(context), TranslateEnums.Translate(Operator), context.AddParameter(Column, _value));
			}
        }

		public class BetweenCriterion : ColumnCriterion {
        
			private readonly object _leftValue;
			private readonly object _rightValue;
			
			public BetweenCriterion(Query query,
				ColumnName column, object leftValue, object rightvalue) : base(query, column) {
				ArgumentValidator.IsNotNull("column", column, null);
				_leftValue = leftValue;
				_rightValue = rightvalue;
				Column = column;
			}

			protected override string GetStatement(ExecutionContext context) {
			    if (context.EmbedValues)
			    {
                    return string.Format("{0} BETWEEN {1} AND {2}", FormatColumn(context), context.FormatValue(_leftValue), context.FormatValue(_rightValue));
			    }
			    // The left bound is registered before the right, both under the same column, so
			    // the parameter order matches the order of the BETWEEN operands.
			    var left = context.AddParameter(Column, _leftValue);
			    var right = context.AddParameter(Column, _rightValue);
                return string.Format("{0} BETWEEN {1} AND {2}", FormatColumn(context), left, right);
			}
        }

        public class InRangeCriterion<T> : ColumnCriterion {
			public InRangeCriterion(Query query,
            	ColumnName column, T[] values) : base(query, column) {
            	ArgumentValidator.IsNotNull("column", column, null);
            	ArgumentValidator.IsNotNullOrEmpty("values", values, null);
            	Values = values;
				Column = column;
			}

			/// <summary>
			/// Negate turns = into != and IN into NOT IN. It can only be set after construction,
			/// and AddInRangeCriterion does not set it.
			/// </summary>
			public bool Negate { get; set; }
            
            public T[] Values { get; private set; }

			protected override string GetStatement(ExecutionContext context) {
			    // A blank result is skipped by CriterionBase.GetResult, so no values would drop
			    // the criterion instead of producing an empty IN list.
			    if (Values == null || Values.Length == 0)
			    {
			        return string.Empty;
			    }

                if (context.EmbedValues)
                {
                    // A single value renders as a plain comparison, even a null one passed to
                    // FormatValue. With several values, nulls are removed before the IN list is
                    // built. Example: embedded [1, null, 3] gives the formatted column followed by
                    // IN with the two formatted values, 1 and 3.
                    if (Values.Length == 1)
                    {
                        if (Negate)
                            return String.Format("{0} != {1}", FormatColumn(context), context.FormatValue(Values[0]));
                        return String.Format("{0} = {1}", FormatColumn(context), context.FormatValue(Values[0]));
                    }
                    if (Negate)
                        return String.Format("{0} NOT IN ({1})", FormatColumn(context), Values.Where(o => !Equals(o, null)).Select(o => context.FormatValue(o)).ToList(","));
                    return String.Format("{0} IN ({1})", FormatColumn(context), Values.Where(o => !Equals(o, null)).Select(o => context.FormatValue(o)).ToList(","));
                }

			    var arguments = new List<string>();
			    // This filter matches the embedded branch: it keeps every value when there is only
			    // one and otherwise drops nulls. Each kept value gets exactly one parameter, in
			    // array order.
			    foreach (T value in Values.Where(o => Values.Length == 1 || !Equals(o, null)))
			    {
			        arguments.Add(context.AddParameter(Column, value));
			    }

			    // The single-value branch checks Values.Length. A single value is kept even when
			    // null, as in the embedded branch, so arguments[0] exists.
			    if (Values.Length == 1)
                {
                    if (Negate)
						return String.Format("{0} != {1}", FormatColumn(context), arguments[0]);
                    return String.Format("{0} = {1}", FormatColumn(context), arguments[0]);
                }
                if (Negate)
					return String.Format("{0} NOT IN ({1})", FormatColumn(context), arguments.ToList(","));
                return String.Format("{0} IN ({1})", FormatColumn(context), arguments.ToList(","));
			}
		}

		public class CustomCriterion : ColumnCriterion {
			
			private readonly object[] _values;
			
			public CustomCriterion(Query query,
				ColumnName column, 
				string definition, 
				object[] values = null) : base(query, column) {
				ArgumentValidator.IsNotNull("column", column, null);
				ArgumentValidator.IsNotNullOrWhiteSpace("definition", definition, null);
				_values = values;
				Column = column;
                Definition = definition;
			}

            public string Definition { get; private set; }
            
			protected override string GetStatement(ExecutionContext context) {
                var sb = new StringBuilder();
                // The definition is split at every '@', and after each piece the value with the
                // same index is written, so value i fills the gap after piece i. Example: "BETWEEN
                // @ AND @" gives the pieces "BETWEEN ", " AND " and "", and values [1, 5] render
                // as BETWEEN v1 AND v5.
                var stuff = Definition.Split(new [] { '@' });
                for(var i = 0; i < stuff.Length; i++) {
                    var x = stuff[i];
                    sb.Append(x);
                    // Values beyond the number of pieces are never written. A null array, as for
                    // IS criteria, writes the pieces only.
                    if(_values != null && i < _values.Length) {
                        if (context.EmbedValues)
                        {
                            sb.Append(context.FormatValue(_values[i]));
                        } 
                        else
                        {
                            sb.Append(context.AddParameter(Column, _values[i]));
                        }
                    }
                }
                // The rendered definition follows the column, which is formatted by the context,
                // after a single space.
                return string.Format("{0} {1}", context.FormatColumn(Column), sb);
            }
		}
	}
}
