using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Querying;
using Xunit;

namespace ZalneZa.Common.Database.Tests
{
    public class QueryTests
    {
        private sealed class Users : Table
        {
            public Users() : base("users")
            {
                Id = AddColumn("id");
                Name = AddColumn("name");
                Age = AddColumn("age");
            }

            public ColumnName Id { get; private set; }
            public ColumnName Name { get; private set; }
            public ColumnName Age { get; private set; }
        }

        /// <summary>
        /// Rows given as ready-made column-value maps.
        /// </summary>
        private sealed class UserRows : Table<IDictionary<ColumnName, object>>
        {
            public UserRows() : base("users")
            {
                Id = AddColumn("id");
                Name = AddColumn("name");
            }

            public ColumnName Id { get; private set; }
            public ColumnName Name { get; private set; }

            public override IDictionary<ColumnName, object> CreateObject(System.Data.IDataRecord rawData)
            {
                throw new System.NotSupportedException();
            }

            public override IDictionary<ColumnName, object> GetValues(IDictionary<ColumnName, object> obj, bool forUpdate)
            {
                return obj;
            }
        }

        private readonly SqlTextFactory _factory = new SqlTextFactory();
        private readonly Users _users = new Users();

        /// <summary>
        /// The statements are joined with spaces, which may lead or double; they are evened out.
        /// </summary>
        private static string Even(string sql)
        {
            return Regex.Replace(sql.Trim(), @"\s+", " ");
        }

        private string Build(QueryBuilder builder, out ExecutionContext context)
        {
            context = new ExecutionContext(_factory);
            return Even(builder.Result().Build(context));
        }

        private static object Value(ExecutionContext context, string name)
        {
            return context.GetParameter(name).Value;
        }

        [Fact]
        public void SelectWithCriteriaBindsEveryValueAsAParameter()
        {
            var builder = Query.Builder()
                .Select(_users.Id, _users.Name).From("users")
                .Where().Equal(_users.Name, "ann").Or().Begin().BiggerThan(_users.Age, 30).And().LesserThan(_users.Age, 40).End()
                .OrderBy("name", true);

            ExecutionContext context;
            var sql = Build(builder, out context);

            Assert.Equal("SELECT users.id,users.name FROM users WHERE (users.name = :BI_name OR (users.age > :BI_age AND users.age < :BI_age0)) ORDER BY name DESC", sql);
            Assert.Equal("ann", Value(context, "BI_name"));
            Assert.Equal(30, Value(context, "BI_age"));
            Assert.Equal(40, Value(context, "BI_age0"));
        }

        [Fact]
        public void InsertWritesBareColumnsAndTheTimestampExpression()
        {
            _users.TimeStamp = new ColumnName("users", "changed");
            var values = new Dictionary<ColumnName, object> { { _users.Id, 7 }, { _users.Name, "bob" } };

            ExecutionContext context;
            var sql = Build(Query.Builder().Insert(_users, values), out context);

            Assert.Equal("INSERT INTO users (id,name,changed) VALUES (:BI_id,:BI_name,now())", sql);
            Assert.Equal(2, context.Parameters.Count);
            Assert.True(context.FullColumnName);
        }

        [Fact]
        public void InsertManyWritesEveryValueUnderItsOwnColumn()
        {
            var rows = new UserRows();
            var first = new Dictionary<ColumnName, object> { { rows.Id, 1 }, { rows.Name, "ann" } };
            var second = new Dictionary<ColumnName, object> { { rows.Name, "bob" }, { rows.Id, 2 } };
            var context = new ExecutionContext(_factory) { EmbedValues = true };

            var sql = Even(Query.Builder().InsertMany(rows, new IDictionary<ColumnName, object>[] { first, second }).Result().Build(context));

            Assert.Equal("INSERT INTO users (id,name) VALUES (1,'ann'),(2,'bob')", sql);
        }

        [Fact]
        public void JoinsAndRangesKeepTheirColumnsAndOperatorsInParameterMode()
        {
            var builder = Query.Builder()
                .Select(_users.Name).From("users").InnerJoin("groups", _users.Id, new ColumnName("groups", "user_id"))
                .Where().Equal(_users.Name, "ann").Or().InRange(_users.Age, new[] { 30, 40 }).Or().NotInRange(_users.Id, new[] { 1, 2 });
            var single = Query.Builder().SelectAll().From("users").Where().InRange(_users.Age, new int?[] { null });

            ExecutionContext context;
            var sql = Build(builder, out context);
            var singleSql = Build(single, out context);

            Assert.Equal("SELECT users.name FROM users INNER JOIN groups ON users.id = groups.user_id WHERE (users.name = :BI_name OR users.age IN (:BI_age,:BI_age0) OR users.id NOT IN (:BI_id,:BI_id0))", sql);
            Assert.Equal("SELECT * FROM users WHERE users.age = :BI_age", singleSql);
        }

        [Fact]
        public void UpdateAndDeleteTakeTheirWhereClause()
        {
            var update = Query.Builder().Update(_users, new Dictionary<ColumnName, object> { { _users.Age, 41 } })
                .Where().Equal(_users.Id, 7);
            var delete = Query.Builder().DeleteFrom(_users)
                .Where().InRange(_users.Id, new[] { 1, 2 });

            ExecutionContext context;
            Assert.Equal("UPDATE users SET age=:BI_age WHERE users.id = :BI_id", Build(update, out context));
            Assert.Equal("DELETE FROM users WHERE users.id IN (:BI_id,:BI_id0)", Build(delete, out context));
        }

        [Fact]
        public void EmbeddedValuesAreWrittenAsLiterals()
        {
            var builder = Query.Builder().SelectAll().From("users").Where().Between(_users.Age, 20, 30).And().Like(_users.Name, "a%");
            var context = new ExecutionContext(_factory) { EmbedValues = true };

            var sql = Even(builder.Result().Build(context));

            Assert.Equal("SELECT * FROM users WHERE (users.age BETWEEN 20 AND 30 AND users.name LIKE 'a%')", sql);
            Assert.Empty(context.Parameters);
        }

        [Fact]
        public void EnumsAreWrittenAsIntegersUnderTheirOwnFlag()
        {
            var context = new ExecutionContext(_factory);

            Assert.Equal("2", context.FormatValue(System.DayOfWeek.Tuesday, FormattingOptions.EnumsAsIntegers));
        }

        [Fact]
        public void NaturalAndCrossJoinsTakeNoOnCondition()
        {
            var cross = new Join(JoinType.Cross, "groups", _users.Id, new ColumnName("groups", "user_id"), CriteriaOperator.Equal);
            var natural = Query.Builder().Select(_users.Name).From("users").Join(JoinType.Natural, "groups", _users.Id, new ColumnName("groups", "user_id"), CriteriaOperator.Equal);

            ExecutionContext context;
            Assert.Equal("CROSS JOIN groups", cross.GetQuery(new ExecutionContext(_factory)));
            Assert.Equal("SELECT users.name FROM users NATURAL JOIN groups", Build(natural, out context));
        }

        [Fact]
        public void CommandsBuildTheirStatementWithBoundParameters()
        {
            var where = Query.Builder().Equal(_users.Id, 5).Result();

            var select = _factory.CreateSelectCommand("users");
            select.AddResultColumns(_users.Name);
            select.AddJoin(new Join(JoinType.Left, "groups", _users.Id, new ColumnName("groups", "user_id"), CriteriaOperator.Equal));
            select.Where = where;
            select.OrderBy = new OrderByClause("users.name", false);

            var insert = _factory.CreateInsertCommand();
            insert.AddParameter(_users.Id, 5);
            insert.AddParameter(_users.Name, "eve");

            var update = _factory.CreateUpdateCommand(where);
            update.AddParameter(_users.Name, "eve");

            var delete = _factory.CreateDeleteCommand("users");
            delete.Where = where;

            Assert.Equal("SELECT users.name FROM users LEFT JOIN groups ON users.id=groups.user_id WHERE users.id = :BI_id ORDER BY users.name", Even(select.ToString()));
            Assert.Equal("INSERT INTO users (id,name) VALUES (:BI_id,:BI_name)", Even(insert.ToString()));
            Assert.Equal("UPDATE users SET name = :BI_name WHERE users.id = :BI_id", Even(update.ToString()));
            Assert.Equal("DELETE FROM users WHERE users.id = :BI_id", Even(delete.ToString()));
        }
    }
}
