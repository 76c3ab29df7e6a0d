// Stands in for the BIS data provider's service library (Dorveren.Reporting.DataProvider): the
// export-service groups, parameter values and lookup hierarchies the OLAP object model (192)
// wraps, written from its calls. No BIS server answers, so none of them is ever handed out here.
using System;
using System.Collections.Generic;

namespace Dorveren.Reporting.DataProvider
{
    public enum DataType
    {
        BINARY,
        BOOLEAN,
        DATETIME,
        CURRENCY,
        DOUBLE,
        INTEGER,
        Set,
        STRING
    }

    public enum ParameterCondition
    {
        Eq,
        Ne,
        IsNull,
        IsNotNull,
        IsTrue,
        LessThan,
        LessThanOrEqual,
        GreaterThan,
        GreaterThanOrEqual,
        Between,
        BetweenNotInclusive,
        NotBetween,
        NotBetweenNotInclusive,
        InList,
        NotInList,
        Like,
        StartsWith,
        EndsWith,
        Includes
    }

    public enum LookupValueSource
    {
        ExportService,
        ShortcutResolver
    }

    /// <summary>
    /// Thrown when a provider object was deleted on the server.
    /// </summary>
    public class ObjectDeletedException : Exception
    {
        public ObjectDeletedException(string message) : base(message) { }
    }

    public interface IExportServiceGroup
    {
        string UniqueName { get; }
        string DisplayName { get; }
        string Description { get; }
        IEnumerable<IExportServiceGroup> Groups { get; }
        IEnumerable<IExportService> Services { get; }
        void Refresh();
    }

    public interface ITypedValue
    {
        int IntValue { get; }
        decimal DecimalValue { get; }
        string TextValue { get; }
        bool BooleanValue { get; }
        DateTime DateTimeValue { get; }
        IHierarchyNode LookupValue { get; }
    }

    public interface IParameterValue : ITypedValue
    {
        ITypedValue MinimumValue { get; }
        ITypedValue MaximumValue { get; }
        IEnumerable<ITypedValue> Values { get; }
    }

    public interface IShortcut : ITypedValue
    {
        string UniqueName { get; }
        string Description { get; }
    }

    public interface ILookupValues : IEnumerable<ITypedValue>
    {
        LookupValueSource SourceType { get; }
        string SourceName { get; }
    }

    public interface IDimension
    {
        string UniqueName { get; }
        string DisplayName { get; }
        string Description { get; }
        bool IsFlatList { get; }
        IEnumerable<IHierarchy> Hierarchies { get; }
    }

    public interface IHierarchy
    {
        string UniqueName { get; }
        string DisplayName { get; }
        string Description { get; }
        IHierarchyNodes Nodes { get; }
        IHierarchyNode FindNode(string uniqueName);
    }

    public interface IHierarchyNode
    {
        string UniqueName { get; }
        string DisplayName { get; }
        string Description { get; }
        IHierarchy Hierarchy { get; }
        IHierarchyNode Parent { get; }
        IHierarchyNodes Nodes { get; }
    }

    public interface IHierarchyNodes : IEnumerable<IHierarchyNode>
    {
    }
}
