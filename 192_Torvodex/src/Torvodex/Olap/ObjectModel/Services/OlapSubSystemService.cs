using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;

namespace Torvodex.Olap.ObjectModel.Services
{
    /// <summary>
    /// The list calculation service the OLAP subsystem hands out: executors by list type and
    /// parent, and the hierarchy a server list is defined on.
    /// </summary>
    internal sealed class OlapSubSystemService : IListCalculationService
    {
        private OlapSubSystem subSystem;

        public OlapSubSystemService(OlapSubSystem _subSystem)
        {
            subSystem = _subSystem;
        }

        public IListExecutor GetListExecutor(ListType type, string parentName)
        {
            return subSystem.GetListExecutor(type, parentName);
        }

        /// <summary>
        /// Walks alias, cube, dimension (or measures) and hierarchy as the model names them; null
        /// where one of them is not found.
        /// </summary>
        public IHierarchy GetHierarchy(ServerListModel model)
        {
            HierarchyResolver resolved = new HierarchyResolver(model, null, subSystem.ObjectModelRoot.FormulaEvaluator, false);
            IOlapDatabaseAlias alias = subSystem.DatabaseAliases[resolved.AliasName] as IOlapDatabaseAlias;
            ICube cube = (alias == null || alias.Cubes == null) ? null : alias.Cubes[resolved.CubeName];
            if (cube == null)
                return null;
            IDimension dimension = cube.Dimensions[resolved.DimensionName];
            if (dimension == null && cube.Measures != null)
                dimension = cube.Measures[resolved.DimensionName];
            return dimension == null ? null : dimension.Hierarchies[resolved.HierarchyName];
        }
    }
}
