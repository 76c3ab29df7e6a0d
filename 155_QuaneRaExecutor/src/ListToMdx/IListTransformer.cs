using System.Collections.Generic;
using System.Data;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel.Olap;
using EltaNor.Common;


namespace QuaneRa.Executor.ListToMdx
{
    /// <summary>
    /// Interface for ListTransformers - specific to every type of OLP server
    /// </summary>
    public interface IListTransformer
    {
        /// <summary>
        /// Builds MDX text for a list on one kind of OLAP server; call Transform before reading the
        /// set properties.
        /// </summary>
        string PartOfSetName { get; }

        /// <summary>
        /// Gets or sets value indicating dynamic axis with ordered set - no other set can be defined on any dynamic axis
        /// </summary>
        bool DynamicMode { get; set; }

        /// <summary>
        /// Use only in DynamicMode = true. Returns the last modified dynamic set name.
        /// </summary>
        string LastDynamicSet { get; }

        /// <summary>
        /// Set with named Sets definitions
        /// </summary>
        string NamedSets { get; }

        /// <summary>
        /// Used for debugging. Returns all the Named Sets separately without the need of parsing Set
        /// </summary>
        List<string> ListNamedSets { get; }

        /// <summary>
        /// MDX query part defining set of members
        /// </summary>
        string Set { get; }

        /// <summary>
        /// For set of dimension properties
        /// </summary>
        string DimensionProperties { get; }

        /// <summary>
        /// List of properties
        /// </summary>
        DataTable Properties { get; }
        List<List<string>> PropertiesAndLevels { get; }

        /// <summary>
        /// Read and written by the caller alongside the other query options.
        /// </summary>
        bool BreakHierarchy { get; set; }

        /// <summary>
        /// Cube name, which the query applies on and additional set information
        /// </summary>
        string CubeName { get; }

        /// <summary>
        /// Indicates whether to denied empty coluimns and rows in MDX query
        /// </summary>
        bool DependsOnData { get; set; }

        /// <summary>
        /// Database the transformer queries.
        /// </summary>
        IOlapDatabase Database { get; set; }

        bool CanAddCalculatedMembers { get; }

        bool UsesFormula { get; set; }
        string MeasureDimension { get; }

        /// <summary>
        /// Transform list to OLAP structures (set, membersSet)
        /// </summary>
        /// <param name="list"></param>
        /// <param name="parameters"></param>
        /// <param name="descriptor"></param>
        void Transform(
            ServerListModel list,
            CalculationParameters parameters,
            DatabaseDescriptor descriptor);

        /// <summary>
        /// Gets MDX statement
        /// </summary>
        /// <param name="list"></param>
        /// <param name="format">
        /// If Complete, it will return SELECT...
        /// If SetsOnly, it will return WITH + data axis creation
        /// If Set, it will return Set definition
        /// If DimensionProperties, it will return dimension property list
        /// If CubeName, it will return cube name, with dataspace!!!
        /// </param>
        /// <param name="descriptor"></param>
        /// <returns></returns>
        string GetMDXStatement(ServerListModel list, MdxFormat format, DatabaseDescriptor descriptor);


        /// <summary>
        /// Gets MDX statement
        /// </summary>
        /// <param name="list"></param>
        /// <param name="format">
        /// If Complete, it will return SELECT...
        /// If SetsOnly, it will return WITH + data axis creation
        /// If Set, it will return Set definition
        /// If DimensionProperties, it will return dimension property list
        /// If CubeName, it will return cube name, with dataspace!!!
        /// </param>
        /// <param name="descriptor"></param>
        /// <returns></returns>
        string GetMDXStatement(ServerListModel list, MdxFormat format, DatabaseDescriptor descriptor, IContextObject context);

        /// <summary>
        /// Reports which filter form this server type accepts.
        /// </summary>
        FilterFunctionSupport IsNewFilterFunctionSupported();
    }
}
