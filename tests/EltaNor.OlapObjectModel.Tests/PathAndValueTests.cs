/*
 * Checks object-model value types against hand-written provider fakes. It covers the dash-joined
 * hierarchy owner id, the captions ExportServiceParameter builds for range, list and single
 * values, refresh of groups and services the provider reports as deleted, and identity equality of
 * local lists. The nested classes implement the provider interfaces with fixed names and empty
 * children, so only the values each test sets can vary.
 */
using System;
using System.Collections.Generic;
using Torvodex.Olap.ObjectModel;
using Xunit;
using DP = Dorveren.Reporting.DataProvider;

namespace EltaNor.OlapObjectModel.Tests
{
    public class PathAndValueTests
    {
        [Fact]
        public void HierarchyPathPrintsAsOwnerIdAndParsesBack()
        {
            // The owner id a calculation or list keeps, as ProjectCalculationEx writes it and ProjectListEx reads it.
            string owner = new HierarchyUniquePath("Sales", "Adventure Works", "[Product]", "[Product].[Category]").ToString();
            // The four parts are joined with "-" in the order alias, cube, dimension, hierarchy.
            Assert.Equal("Sales-Adventure Works-[Product]-[Product].[Category]", owner);

            // The string constructor splits the id back into the same four parts.
            HierarchyUniquePath path = new HierarchyUniquePath(owner);
            Assert.Equal("Sales", path.AliasUniqueName);
            Assert.Equal("Adventure Works", path.CubeUniqueName);
            Assert.Equal("[Product]", path.DimensionUniqueName);
            Assert.Equal("[Product].[Category]", path.HierarchyUniqueName);

            // An older, shorter owner id leaves the missing parts empty (ProjectListEx then takes them from the model).
            path = new HierarchyUniquePath("Sales");
            // A one-part id fills only the alias; the other parts are empty strings, not null.
            Assert.Equal("Sales", path.AliasUniqueName);
            Assert.Equal("", path.CubeUniqueName);
            Assert.Equal("", path.HierarchyUniqueName);
        }

        [Fact]
        public void ParameterValuesPrintInTheParametersType()
        {
            // A range of integers prints "min - max".
            var range = new Parameter(DP.DataType.INTEGER) { HasRangeValue = true, Value = new Value { MinimumValue = new Value { IntValue = 1 }, MaximumValue = new Value { IntValue = 5 } } };
            // Range captions come from MinimumValue and MaximumValue, read by the parameter's
            // INTEGER type: 1 and 5 give "1 - 5".
            Assert.Equal("1 - 5", new ExportServiceParameter(null, range).DefaultValue.Caption);

            // A list of booleans prints each value's caption from the part's texts.
            var list = new Parameter(DP.DataType.BOOLEAN) { HasListValue = true, Value = new Value { Values = new[] { new Value { BooleanValue = true }, new Value { BooleanValue = false } } } };
            // List captions join each value's caption with ", ", keeping order: true, false gives
            // "True, False".
            Assert.Equal("True, False", new ExportServiceParameter(null, list).DefaultValue.Caption);

            // A single text value prints as it is; a parameter with no value has none.
            var text = new Parameter(DP.DataType.STRING) { Value = new Value { TextValue = "EUR" } };
            // A single STRING value's caption is its TextValue unchanged.
            Assert.Equal("EUR", new ExportServiceParameter(null, text).DefaultValue.Caption);
            // With no Value set on the parameter, DefaultValue itself is null rather than an empty
            // caption.
            Assert.Null(new ExportServiceParameter(null, new Parameter(DP.DataType.STRING)).DefaultValue);
        }

        [Fact]
        public void RefreshOfADeletedGroupOrServiceAgainReturnsFalse()
        {
            // The provider reports the group and the service as deleted; the first Refresh marks them so.
            var group = new ExportServiceGroup(null, null, new DeletedGroup());
            // The provider's ObjectDeletedException becomes a false result and marks the group as
            // deleted.
            Assert.False(group.Refresh());
            Assert.True(group.IsDeleted);
            // A second Refresh of the same group also returns false.
            Assert.False(group.Refresh());

            // The service's provider throws the same exception, and both of its Refresh calls
            // return false as well.
            var service = new ExportService(group, new DeletedService());
            Assert.False(service.Refresh());
            Assert.False(service.Refresh());
        }

        [Fact]
        public void ALocalListEqualsOnlyItself()
        {
            // Two report lists of one model: each is equal to itself only.
            var a = new ProjectLocalStringList(null, null, "A", new QuaneRa.Executor.ListObjectModel.StringListModel(), false);
            var b = new ProjectLocalStringList(null, null, "B", new QuaneRa.Executor.ListObjectModel.StringListModel(), false);
            // Both lists wrap equal new models; Equals is true only for the same instance,
            // whatever the names.
            Assert.True(a.Equals(a));
            Assert.False(a.Equals(b));
        }

        // The provider's parameter and values, as the BIS provider hands them over.
        private sealed class Parameter : DP.IExportServiceParameter
        {
            /// <summary>
            /// Name, description and flags are fixed; only Type, the range and list flags and Value
            /// are set by the tests.
            /// </summary>
            public Parameter(DP.DataType type) { Type = type; }
            public string UniqueName { get { return "P"; } }
            public bool IsMandatory { get { return false; } }
            public bool HasRangeValue { get; set; }
            public bool HasListValue { get; set; }
            public string DisplayName { get { return "P"; } }
            public string Description { get { return ""; } }
            public DP.DataType Type { get; private set; }
            public DP.ParameterCondition Condition { get { return default(DP.ParameterCondition); } }
            public bool IsFixed { get { return false; } }
            public bool HasLookups { get { return false; } }
            public bool HasShortcutValue { get { return false; } }
            public DP.IDimension LookupDimension { get { return null; } }
            public DP.ILookupValues LookupValues { get { return null; } }
            public DP.IParameterValue Value { get; set; }
            public DP.IExportServiceParameters Parameters { get { return null; } }
        }

        /// <summary>
        /// One object carries every typed slot; the tests fill only the slot that matches the
        /// parameter's type, and the range bounds and list items are themselves Value instances.
        /// </summary>
        private sealed class Value : DP.IParameterValue
        {
            public int IntValue { get; set; }
            public decimal DecimalValue { get; set; }
            public string TextValue { get; set; }
            public bool BooleanValue { get; set; }
            public DateTime DateTimeValue { get; set; }
            public DP.IHierarchyNode LookupValue { get { return null; } }
            public DP.ITypedValue MinimumValue { get; set; }
            public DP.ITypedValue MaximumValue { get; set; }
            public IEnumerable<DP.ITypedValue> Values { get; set; }
        }

        /// <summary>
        /// Has no child groups or services, and every Refresh throws ObjectDeletedException.
        /// </summary>
        private sealed class DeletedGroup : DP.IExportServiceGroup
        {
            public string UniqueName { get { return "G"; } }
            public string DisplayName { get { return "G"; } }
            public string Description { get { return ""; } }
            public IEnumerable<DP.IExportServiceGroup> Groups { get { return new DP.IExportServiceGroup[0]; } }
            public IEnumerable<DP.IExportService> Services { get { return new DP.IExportService[0]; } }
            public void Refresh() { throw new DP.ObjectDeletedException("G"); }
        }

        /// <summary>
        /// Has no columns, parameters or executor, and every Refresh throws ObjectDeletedException.
        /// </summary>
        private sealed class DeletedService : DP.IExportService
        {
            public string UniqueName { get { return "S"; } }
            public string DisplayName { get { return "S"; } }
            public string Description { get { return ""; } }
            public void Refresh() { throw new DP.ObjectDeletedException("S"); }
            public IEnumerable<DP.IOutputColumn> Columns { get { return new DP.IOutputColumn[0]; } }
            public DP.IExportServiceParameters Parameters { get { return null; } }
            public DP.IExportServiceExecutor GetExecutor() { return null; }
        }
    }
}
