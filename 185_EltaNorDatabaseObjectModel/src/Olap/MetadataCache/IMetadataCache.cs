/*
 * Internal metadata lookup addressed by names: cubes first, then per cube its dimensions and
 * measures, then hierarchies, levels, named sets and properties narrowed by dimension, hierarchy
 * and level.
 */
using System;

namespace EltaNor.DatabaseObjectModel.Olap.MetadataCache
{
    internal interface IMetadataCache
    {
        ICubes GetCubes();
        IDimensions GetDimensions(string cube);
        IDimensions GetMeasures(string cube);
        ILevels GetLevels(string cube, string dimension, string hierarchy);
        IHierarchies GetHierarchies(string cube, string dimension);
        /// <summary>
        /// Named sets can be asked for at dimension level or, with the next overload, narrowed to
        /// one hierarchy.
        /// </summary>
        INamedSets GetNamedSets(string cube, string dimension);
        INamedSets GetNamedSets(string cube, string dimension, string hierarchy);
        IMemberProperties GetLevelProperties(string cube, string dimension, string hierarchy, string level);
        IHierarchyProperties GetHierarchyProperties(string cube, string dimension, string hierarchy);
        /// <summary>
        /// Update times are read per cube, like ICube's LastSchemaUpdate and LastDataUpdate.
        /// </summary>
        DateTime GetSchemaUpdate(string cube);
        DateTime GetDataUpdate(string cube);
        void ValidateCaches();
    }
}
