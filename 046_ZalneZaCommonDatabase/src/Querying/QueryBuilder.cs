/*
 * Builds a SQL query as a tree of Query statements through chained calls, then runs it through a
 * QueryCommand. Every statement goes through Add. Add appends it to the innermost group opened by
 * Begin if there is one, otherwise to _currentCriterion. Where makes its own empty criterion the
 * current target, so later conditions nest under WHERE, and OrderBy moves the target back to the
 * root. Conditions take the sticky LastCondition set by And or Or. IgnoreNulls turns null or empty
 * arguments from validation errors into silently skipped conditions, and because statements are
 * appended in call order, the order of calls shapes the query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Querying
{
    public class QueryBuilder
    {
        private readonly IDatabaseAccessFactory _databaseAccessFactory;
        private readonly Query _query;
        /// <summary>
        /// Stack of groups opened by Begin and not yet closed. A group joins the tree only when End
        /// pops it, so while any group is open every added statement goes into the last one.
        /// </summary>
        private readonly List<Query.EmptyCriterion> _groups = new List<Query.EmptyCriterion>();
        /// <summary>
        /// Columns passed to Select, in call order. SelectAll and SelectCount add nothing here.
        /// </summary>
        private readonly List<ColumnName> _selectionResult = new List<ColumnName>(); 

        /// <summary>
        /// Node that receives statements when no group is open. It starts as the root Statements,
        /// is replaced by Add when select is true, and is reset by OrderBy.
        /// </summary>
        private Query.StatementBase _currentCriterion;
        /// <summary>
        /// Set by IgnoreNulls and never cleared. It switches the condition methods from throwing on
        /// null values to skipping the condition.
        /// </summary>
        private bool _ignoreNull;

        /// <summary>
        /// The factory may be omitted when only building or reading Result. The Execute methods and
        /// GetCommand read its DatabaseGlobals, so they need one.
        /// </summary>
        public QueryBuilder(IDatabaseAccessFactory databaseAccessFactory = null)
        {
            _databaseAccessFactory = databaseAccessFactory;
            _query = new Query();
            _currentCriterion = _query.Statements;
        }

        public QueryBuilder IgnoreNulls()
        {
            _ignoreNull = true;
            return this;
        }

        public QueryBuilder From(params string[] tables)
        {
            ArgumentValidator.IsNotNullOrEmpty("tables", tables);

            Add(new Query.FromStatement(_query, tables));

            return this;
        }

        public QueryBuilder SelectAll()
        {
            // A null column list with FullColumnName selects every column. _selectionResult is
            // left unchanged.
            Add(new Query.SelectStatement(_query, null) { FullColumnName = true });
            return this;
        }

        public QueryBuilder SelectCount()
        {
            Add(new Query.Statement(_query, "SELECT COUNT(*)"));
            return this;
        }

        public QueryBuilder Select(params ColumnName[] columns)
        {
            ArgumentValidator.IsNotNullOrEmpty("columns", columns);

            _selectionResult.AddRange(columns);
            Add(new Query.SelectStatement(_query, columns) { FullColumnName = true });

            return this;
        }

        public List<ColumnName> GetSelectionResult()
        {
            // Returns a new list, so callers can modify it without affecting the builder.
            return _selectionResult.ToList();
        }


        public QueryBuilder InsertMany<T>(Table<T> table, IEnumerable<T> items)
        {
            ArgumentValidator.IsNotNullOrEmpty("table", table);
            ArgumentValidator.IsNotNullOrEmpty("items", items);

            // Each item becomes a column/value map with the same false flag Insert uses. ToList
            // builds all maps at call time, so later changes to items are not seen.
            Add(new Query.InsertManyStatement(_query, table.TableName, items.Select(item => table.GetValues(item, false)).ToList(), table.TimeStamp));
            return this;
        }

        public QueryBuilder Insert<T>(Table<T> table, T obj)
        {
            ArgumentValidator.IsNotNullOrEmpty("table", table);
            ArgumentValidator.IsNotNull("obj", obj);

            Add(new Query.InsertStatement(_query, table.TableName, table.GetValues(obj, false), table.TimeStamp));
            return this;
        }

        public QueryBuilder Insert(Table table, IDictionary<ColumnName, object> values)
        {
            ArgumentValidator.IsNotNullOrEmpty("table", table);
            ArgumentValidator.IsNotNull("values", values);

            Add(new Query.InsertStatement(_query, table.TableName, values, table.TimeStamp));
            return this;
        }


        public QueryBuilder Update(Table table, IDictionary<ColumnName, object> values)
        {
            ArgumentValidator.IsNotNullOrEmpty("table", table);
            ArgumentValidator.IsNotNull("values", values);

            Add(new Query.UpdateStatement(_query, table.TableName, values, table.TimeStamp));
            return this;
        }


        public QueryBuilder DeleteFrom(Table table)
        {
            ArgumentValidator.IsNotNull("table", table);

            Add(new Query.DeleteStatement(_query, table.TableName));
            return this;
        }

        public QueryBuilder Update<T>(Table<T> table, T obj)
        {
            ArgumentValidator.IsNotNull("table", table);
            ArgumentValidator.IsNotNull("obj", obj);

            // Unlike the insert methods, GetValues is called with true here.
            Add(new Query.UpdateStatement(_query, table.TableName, table.GetValues(obj, true) ,table.TimeStamp));
            return this;
        }

        public QueryBuilder Join(JoinType joinType, string table, ColumnName column1, ColumnName column2, CriteriaOperator op)
        {
            ArgumentValidator.IsNotNull("table", table);
            ArgumentValidator.IsNotNull("column1", column1);
            ArgumentValidator.IsNotNull("column2", column2);

            Add(new Query.JoinStatement(_query, joinType, table, column1, column2, op));
            return this;
        }

        public QueryBuilder InnerJoin(string table, ColumnName column1, ColumnName column2)
        {
            return Join(JoinType.Inner, table, column1, column2, CriteriaOperator.Equal);
        } 
        
        public QueryBuilder Merge(QueryBuilder other)
        {
            // A null builder or query is ignored rather than rejected.
            if (other == null)
            {
                return this;
            }
            return Merge(other._query);
        }

        public QueryBuilder Merge(Query query)
        {
            if (query == null)
            {
                return this;
            }
            // The other query's top-level statements are re-added one by one through Add. They
            // land in the currently open group or current target, not at this query's root.
            foreach (Query.StatementBase statement in query.Statements.Children)
            {
                Add(statement);
            }
            return this;
        }

        /// <summary>
        /// Make order by.
        /// WARNING: Properties in order by must be also in select statemets (of course you can use asterisk *).
        /// </summary>
        /// <param name="proeprty">Select property to order by it.</param>
        /// <param name="descending">If you wish to make a descending order, this should be true.</param>
        /// <returns>An instance of query builder.</returns>
        /// <example>
        /// <code>
        /// var query = new QueryBuilder();
        /// query.SelectAll()
        ///      .From("Users")
        ///      .OrderBy("Name", true);
        /// </code>
        /// </example>
        public QueryBuilder OrderBy(string proeprty, bool descending = false)
        {
            // Moves the insertion target back to the root so ORDER BY follows the WHERE criterion
            // instead of nesting inside it. A group still open from Begin takes precedence in Add.
            _currentCriterion = _query.Statements;
            Add(new Query.OrderByStatement(_query, proeprty, descending));

            return this;
        }

        public QueryBuilder Where()
        {
            // WHERE is a plain statement at the current target. The empty criterion after it
            // becomes the new target, so every later condition is its child. A second Where call
            // therefore nests inside the first criterion.
            Add(new Query.Statement(_query, "WHERE"));
            Add(new Query.EmptyCriterion(_query), true);
            return this;
        }

        /// <summary>
        /// Not reset after use: each later condition and group copies it until And or Or changes it
        /// again.
        /// </summary>
        public QueryOperator LastCondition { get; private set; }

        public QueryBuilder Or()
        {
            LastCondition = QueryOperator.Or;
            return this;
        }

        public QueryBuilder And()
        {
            LastCondition = QueryOperator.And;
            return this;
        }

        public QueryBuilder Begin()
        {
            // The group stores the LastCondition in effect when it opens as its own connector. It
            // is not placed in the tree until End.
            _groups.Add(new Query.EmptyCriterion(_query) { Condition = LastCondition });
            return this;
        }

        public QueryBuilder End()
        {
            // End with no open group throws InvalidOperationException from Last().
            var group = _groups.Last();
            _groups.Remove(group);
            // An empty group is dropped, so a Begin/End pair whose conditions were all skipped by
            // IgnoreNulls leaves nothing in the query.
            if (group.Children.Count == 0)
            {
                return this;
            }
            // The closed group goes through Add, which attaches it to the enclosing open group or,
            // if none remains, to the current target. Nested groups are thus built from the inside
            // out.
            Add(group);

            return this;
        }

        public QueryBuilder Between<T>(ColumnName column, T left, T right)
        {
            ArgumentValidator.IsNotNull("column", column);
            // Without IgnoreNulls, null bounds pass through unchecked. With it, one null bound
            // drops the whole BETWEEN.
            if (_ignoreNull)
            {
                if (Equals(left, null) || Equals(right, null))
                {
                    return this;
                }
            }

            Add(new Query.BetweenCriterion(_query, column, left, right) { Condition = LastCondition });
            return this;
        }

        public QueryBuilder InRange<T>(ColumnName column, IEnumerable<T> values)
        {
            ArgumentValidator.IsNotNull("column", column);
            // Without IgnoreNulls, a null or empty list fails validation. With it, such a list
            // adds nothing through the check below.
            if (!_ignoreNull)
            {
                ArgumentValidator.IsNotNullOrEmpty("values", values);
            }
            if (values == null || !values.Any())
            {
                return this;
            }

            // InRange criteria get their Condition here, like other criteria, so LastCondition is
            // applied to them.
            Add(new Query.InRangeCriterion<T>(_query, column, values.ToArray()) { Condition = LastCondition });
            return this;
        }

        public QueryBuilder NotInRange<T>(ColumnName column, IEnumerable<T> values)
        {
            ArgumentValidator.IsNotNull("column", column);
            if (!_ignoreNull)
            {
                ArgumentValidator.IsNotNullOrEmpty("values", values);
            }
            if (values == null || !values.Any())
            {
                return this;
            }

            // Builds the same criterion type as InRange but with Negate set. Empty or null lists
            // are handled exactly as in InRange.
            Add(new Query.InRangeCriterion<T>(_query, column, values.ToArray()) { Negate = true, Condition = LastCondition });
            return this;
        }

        // this statement addes a condition with custom operator
        public QueryBuilder Custom(ColumnName column, string definition, params object[] values)
        {
            ArgumentValidator.IsNotNull("column", column);
            // With IgnoreNulls, a null or blank definition skips the condition. The values array
            // is not checked in either mode.
            if (_ignoreNull)
            {
                if (string.IsNullOrWhiteSpace(definition))
                {
                    return this;
                }
            }

            Add(new Query.CustomCriterion(_query, column, definition, values) { Condition = LastCondition });
            return this;
        }

        public QueryBuilder LesserThan<T>(ColumnName column, T value)
        {
            return AddWithOperator(column, CriteriaOperator.LesserThan, value);
        }

        public QueryBuilder BiggerThan<T>(ColumnName column, T value)
        {
            return AddWithOperator(column, CriteriaOperator.BiggerThan, value);
        }

        public QueryBuilder BiggerThanOrEqual<T>(ColumnName column, T value)
        {
            return AddWithOperator(column, CriteriaOperator.BiggerThanOrEqual, value);
        }

        public QueryBuilder Equal<T>(ColumnName column, T value)
        {
            return AddWithOperator(column, CriteriaOperator.Equal, value);
        }

        public QueryBuilder LesserThanOrEqual<T>(ColumnName column, T value)
        {
            return AddWithOperator(column, CriteriaOperator.LesserThanOrEqual, value);
        }

        public QueryBuilder Like(ColumnName column, string value)
        {
            return AddWithOperator(column, CriteriaOperator.Like, value);
        }

        public QueryBuilder NotLike(ColumnName column, string value)
        {
            return AddWithOperator(column, CriteriaOperator.NotLike, value);
        }

        public QueryBuilder NotEqual<T>(ColumnName column, T value)
        {
            return AddWithOperator(column, CriteriaOperator.NotEqual, value);
        }

        public QueryBuilder IsNull(ColumnName column)
        {
            ArgumentValidator.IsNotNull("column", column);
            // The operator text comes from TranslateEnums and is used as a custom definition with
            // no values, taking the current LastCondition.
            var criterion = new Query.CustomCriterion(_query, column, TranslateEnums.Translate(IsOperator.IsNull), null)
            {
                Condition = LastCondition
            };
            Add(criterion);
            return this;
        }

        public QueryBuilder IsNotNull(ColumnName column)
        {
            ArgumentValidator.IsNotNull("column", column);
            var criterion = new Query.CustomCriterion(_query, column, TranslateEnums.Translate(IsOperator.IsNotNull), null)
            {
                Condition = LastCondition
            };
            Add(criterion);
            return this;
        }

        /// <summary>
        /// This function wright query from selection.
        /// This must be used always for selection because you may check NULL options too.
        /// If you wish to use not null (if is not equal) or null (if it is eqal) just set them as filter.
        /// </summary>
        /// <param name="column">The column you wish to filter.</param>
        /// <param name="selection">Yout selection.</param>
        /// <returns></returns>
        public QueryBuilder Selection<T>(ColumnName column, Selection<T> selection) where T : IComparable<T>
        {
            ArgumentValidator.IsNotNull("column", column);
            
            // Without IgnoreNulls, a null selection throws. An empty selection is skipped in both
            // modes.
            if (!_ignoreNull)
            {
                ArgumentValidator.IsNotNull("value", selection);
            }

            if (selection == null || selection.IsEmpty)
            {
                return this;
            }

            // Saved because the Or calls below change LastCondition. It is restored after both
            // groups close, so the caller's next condition keeps its connector.
            var last = LastCondition;
            // Example: with And in effect, Items {1, 2} and one range 5..9 give an outer group
            // marked And. That group holds the IN (1, 2) criterion and an inner group marked Or,
            // which holds BETWEEN 5 AND 9. The column must match a listed item or fall in a range.
            Begin();
            if (selection.Items != null && selection.Items.Count > 0)
            {
                InRange(column, selection.Items.ToArray());
            }
            if (selection.Ranges != null && selection.Ranges.Count > 0)
            {
                // Ranges get their own Or group, so several ranges combine with each other by OR
                // before joining the item list.
                Or().Begin();
                foreach (var range in selection.Ranges)
                {
                    Or().Between(column, range.From, range.To);
                }
                End();
            }
            // Closes the outer group after the range group. Add then attaches it where Selection
            // was called.
            End();
            LastCondition = last;

            return this;
        }

        private QueryBuilder AddWithOperator<T>(ColumnName column, CriteriaOperator op, T value)
        {
            ArgumentValidator.IsNotNull("column", column);
            if (!_ignoreNull)
            {
                // Without IgnoreNulls, a null value throws. With it, null and the empty string
                // skip the condition, while whitespace-only strings are kept.
                ArgumentValidator.IsNotNull("value", value);
            }
            if (_ignoreNull)
            {
                if (Equals(value, null))
                {
                    return this;
                }
                var str = value as string;
                if (str != null && string.IsNullOrEmpty(str))
                {
                    return this;
                }
            }

            // The criterion takes the current LastCondition as its connector.
            Add(new Query.Criterion(_query, column, op, value) { Condition = LastCondition });
            return this;
        }

        public void ExecuteNonQuery(string connectionString, ExecutionContext context = null)
        {
            // Each execution builds a new QueryCommand from the current _query, so conditions
            // added after one execution appear in the next.
            var queryCommand = new QueryCommand(_query, _databaseAccessFactory, _databaseAccessFactory.DatabaseGlobals);
            queryCommand.ExecuteNonQuery(connectionString, context, CommandType.Text);
        }

        public void ExecuteNonQuery(DatabaseConnector connector, ExecutionContext context = null)
        {
            var queryCommand = new QueryCommand(_query, _databaseAccessFactory, _databaseAccessFactory.DatabaseGlobals);
            queryCommand.ExecuteNonQuery(connector, context, CommandType.Text);
        }

        public object ExecuteScalar(DatabaseConnector connector, ExecutionContext context = null)
        {
            var queryCommand = new QueryCommand(_query, _databaseAccessFactory, _databaseAccessFactory.DatabaseGlobals);
            return queryCommand.ExecuteScalar(connector, context, CommandType.Text);
        }

        public object ExecuteScalar(string connectionString, ExecutionContext context = null)
        {
            var queryCommand = new QueryCommand(_query, _databaseAccessFactory, _databaseAccessFactory.DatabaseGlobals);
            return queryCommand.ExecuteScalar(connectionString, context, CommandType.Text);
        }

        public IEnumerable<T> Execute<T>(DatabaseConnector connector, Func<IDataRecord, T> mapping, ExecutionContext context = null)
        {
            var queryCommand = new QueryCommand(_query, _databaseAccessFactory, _databaseAccessFactory.DatabaseGlobals);
            return queryCommand.Execute(connector, mapping, context, CommandType.Text);
        }

        public IEnumerable<T> Execute<T>(string connectionString, Func<IDataRecord, T> mapping, ExecutionContext context = null)
        {
            var queryCommand = new QueryCommand(_query, _databaseAccessFactory, _databaseAccessFactory.DatabaseGlobals);
            return queryCommand.Execute(connectionString, mapping, context, CommandType.Text);
        }

        public IEnumerable<T> Execute<T>(string connectionString, Table<T> table, ExecutionContext context = null)
        {
            var queryCommand = new QueryCommand(_query, _databaseAccessFactory, _databaseAccessFactory.DatabaseGlobals);
            return queryCommand.Execute(connectionString, table, context, CommandType.Text);
        }

        /// <summary>
        /// Returns instance of query.
        /// </summary>
        /// <returns></returns>
        public Query Result()
        {
            // Returns the builder's own Query instance, so later builder calls keep changing what
            // the caller holds.
            return _query;
        }

        #region Extenstions

        /// <summary>
        /// If you wish to add a criterion, you may use this method.
        /// </summary>
        /// <param name="criterion">Instance of criterion to add.</param>
        /// <returns></returns>
        public void Add(Query.StatementBase criterion, bool select = false)
        {
            ArgumentValidator.IsNotNull("criterion", criterion);
            // An open group takes precedence over _currentCriterion.
            if (_groups.Count > 0)
            {
                _groups.Last().Add(criterion);
            }
            else
            {
                _currentCriterion.Add(criterion);
            }
            // With select true, the statement becomes the target for later statements, even when
            // it was placed inside an open group.
            if (select)
            {
                _currentCriterion = criterion;
            }
        }

        #endregion

        public QueryCommand GetCommand()
        {
            // Same command the Execute methods build, returned without running it.
            return new QueryCommand(_query, _databaseAccessFactory, _databaseAccessFactory.DatabaseGlobals);
        }
    }
}
