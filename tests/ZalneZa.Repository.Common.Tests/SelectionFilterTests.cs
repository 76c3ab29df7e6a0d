/*
 * Checks how SelectionFilter turns conditions on descriptor properties into the text of a where
 * clause. It covers how values are quoted, how And, Or and AndIn combine filters,
 * culture-independent literals, comparisons between two properties, and rejection of an undefined
 * CompareLogic.
 */
namespace ZalneZa.Repository.Common.Tests
{
    // Inside the namespace, so that the metadata classes come before the older ones of ZalneZa.Repository.Common.
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using Xunit;

    public class SelectionFilterTests
    {
        [Fact]
        public void FilterOnDescriptorPropertiesGivesTheWhereClauseWithValuesQuoted()
        {
            var role = ObjectDescriptors.SsoRole.Properties;
            var id = new ObjectId("5fb60d8b-15f3-41c6-9d6c-c08a654287b7");

            // String values get an N prefix and their quote doubled, a nested Or is put in
            // parentheses, and in the IN list an ObjectId is quoted, 7 stays bare and true becomes
            // '1'.
            var filter = new SelectionFilter(role.Name, CompareLogic.Like, "O'Brien%")
                .And(new SelectionFilter(role.Description, NullCompareLogic.IsNull)
                    .Or(role.Id, CompareLogic.Equal, id))
                .AndIn(role.Id, new object[] { id, 7, true });

            Assert.Equal(
                "@@Name LIKE N'O''Brien%' AND (@@Description IS NULL OR @@Id = '" + id + "') AND @@Id IN ('" + id + "',7,'1')",
                filter.ToString());
        }

        [Fact]
        public void DatesAndDecimalsAreSqlLiteralsWhateverTheCulture()
        {
            var role = ObjectDescriptors.SsoRole.Properties;
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE would write 1,5 and a day-first date, so the expected text shows the literals
            // ignore the thread culture; the old culture is restored in finally.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var filter = new SelectionFilter(role.Name, CompareLogic.GreaterOrEqual, new System.DateTime(2020, 1, 31, 13, 5, 0))
                    .AndIn(role.Id, new object[] { 1.5m, 2.25 });

                Assert.Equal("@@Name >= '2020-01-31 13:05:00' AND @@Id IN (1.5,2.25)", filter.ToString());
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void FilterBetweenTwoPropertiesNamesTheOwnerOfEachSide()
        {
            var permission = ObjectDescriptors.SsoRolePermission.Properties;

            // When the value is another property, each side is qualified by its owning descriptor
            // as #Name#, and the following And term keeps that qualification too.
            var filter = new SelectionFilter(permission.IDRole, CompareLogic.Equal, ObjectDescriptors.SsoRole.Properties.Id)
                .And(permission.IDRole, CompareLogic.NotEqual, "x");

            Assert.Equal("#SsoRolePermission#.@@IDRole = #SsoRole#.@@Id AND #SsoRolePermission#.@@IDRole != N'x'", filter.ToString());
        }

        [Fact]
        public void UnknownCompareLogicIsRefused()
        {
            // 42 is not a defined CompareLogic, so the constructor must throw RepositoryException.
            Assert.Throws<ZalneZa.Repository.Common.Exceptions.RepositoryException>(
                () => new SelectionFilter(ObjectDescriptors.SsoRole.Properties.Name, (CompareLogic)42, "a"));
        }
    }
}
