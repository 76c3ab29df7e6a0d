using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;
using Xunit;

namespace AlnoLix.Tree.Tests
{
    public class TreeQueryAndValueTests
    {
        [Fact]
        public void NullValuesHashAlikeWhateverTheyHold()
        {
            var ints = new HashSet<IntValue> { new IntValue(5, true) };
            var bools = new HashSet<BoolValue> { new BoolValue(true, true) };

            Assert.Contains(IntValue.NullValue, ints);
            Assert.Contains(BoolValue.NullValue, bools);
            Assert.Equal(new DateTimeValue(new DateTime(2020, 1, 2), true).GetHashCode(), DateTimeValue.NullValue.GetHashCode());
        }

        [Fact]
        public void InFiltersWriteDatesInFixedPatternUnderDayFirstCulture()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                object[] values = { new DateTime(2020, 1, 2, 3, 4, 5) };

                Assert.EndsWith("IN ('2020-01-02 03:04:05')", new SelectionFilterIN("Stamp", values).ToString());
                Assert.EndsWith("NOT IN ('2020-01-02 03:04:05')", new SelectionFilterNotIN("Stamp", values).ToString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void ConnectionPropertiesKeepCommandTimeOutThroughSave()
        {
            var saved = new ProjectDataSourceDriverSpecificPropertiesBase { ServerName = "db1", CommandTimeOut = 90 };
            var loaded = new ProjectDataSourceDriverSpecificPropertiesBase();

            Assert.True(loaded.Deserialize(saved.Serialize()));
            Assert.Equal(90, loaded.CommandTimeOut);
        }

        [Fact]
        public void OrdersSkipLeadingEmptyOrder()
        {
            var orders = new SelectionOrders();
            orders.Add("", true);
            orders.Add("Name", false);

            Assert.Equal(DataObjectBase.WC_PREFIX + "Name DESC", orders.ToString());
        }

        [Fact]
        public void FiltersSkipLeadingEmptyFilter()
        {
            var filters = new SelectionFilters();
            filters.Add("", CompareLogic.Equal, 1);
            filters.Add("Year", CompareLogic.Equal, 2020);

            Assert.Equal(new SelectionFilter("Year", CompareLogic.Equal, 2020).ToString(), filters.ToString());
        }

        [Fact]
        public void FilterKeepsVersionNumberAsText()
        {
            Assert.EndsWith("Version = N'1.2'", new SelectionFilter("Version", CompareLogic.Equal, "1.2").ToString());
        }

        [Fact]
        public void BackgroundHistoryLoadsRowWithoutStream()
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(Guid));
            table.Columns.Add("IDReporting", typeof(Guid));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Description", typeof(string));
            table.Columns.Add("Stream", typeof(byte[]));
            DataRow row = table.Rows.Add(Guid.NewGuid(), Guid.NewGuid(), "Logo", DBNull.Value, DBNull.Value);

            new ReportingPOVAreaBackgroundHistory(null).RefreshMember(row);
        }
    }
}
