/*
 * Two internal factories replace the object types that the AlnoLix.Tree base factories create: one
 * covers lists and calculations, the other data sources, cube and dimension attributes and
 * database provider types. Every override builds its object from the parent alone, ignoring the
 * readOnly flag and any type Guid passed in.
 */
using System;
using AlnoLix.Tree;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Supplies this program's list and calculation types; each new object is tied only to the
    /// given parent.
    /// </summary>
    internal sealed class ClassFactoryListEx : AlnoLix.Tree.ClassFactoryList
    {
        protected override AlnoLix.Tree.ProjectLists CreateProjectLists(AlnoLix.Tree.DataObjectBase parent, bool readOnly)
        {
            return new ProjectListsEx(parent);
        }

        /// <summary>
        /// The list type Guid is not used, so every list type yields the same ProjectListEx class.
        /// </summary>
        protected override AlnoLix.Tree.ProjectList CreateProjectList(AlnoLix.Tree.DataCollectionBase parent, Guid idIDProjectListType, bool readOnly)
        {
            return new ProjectListEx(parent);
        }

        protected override AlnoLix.Tree.ProjectCalculations CreateProjectCalculations(AlnoLix.Tree.DataObjectBase parent, bool readOnly)
        {
            return new ProjectCalculationsEx(parent);
        }

        protected override AlnoLix.Tree.ProjectCalculation CreateProjectCalculation(AlnoLix.Tree.DataCollectionBase parent, bool readOnly)
        {
            return new ProjectCalculationEx(parent);
        }
    }

    /// <summary>
    /// Data sources become DatabaseAliases and DatabaseAlias objects, and cube and dimension
    /// attributes become EltaNor settings collections and items, so trees built through this
    /// factory hold those types.
    /// </summary>
    internal sealed class ClassFactoryDatabaseSourceEx : AlnoLix.Tree.ClassFactoryDatabaseSource
    {
        protected override AlnoLix.Tree.ProjectDataSources CreateProjectDataSources(AlnoLix.Tree.DataObjectBase parent, bool readOnly)
        {
            return new DatabaseAliases(parent);
        }

        /// <summary>
        /// The provider Guid is ignored, so every data source, whatever its provider, is created as
        /// a DatabaseAlias.
        /// </summary>
        protected override AlnoLix.Tree.ProjectDataSource CreateProjectDataSource(AlnoLix.Tree.DataCollectionBase parent, Guid idIDDatabaseProvider, bool readOnly)
        {
            return new DatabaseAlias(parent);
        }

        protected override AlnoLix.Tree.ProjectCubeAttributes CreateProjectCubeAttributes(AlnoLix.Tree.DataObjectBase parent, bool readOnly)
        {
            return new EltaNor.OlapObjectModel.CubeSettingsCollection(parent);
        }

        protected override AlnoLix.Tree.ProjectCubeAttribute CreateProjectCubeAttribute(AlnoLix.Tree.DataCollectionBase parent, bool readOnly)
        {
            return new EltaNor.OlapObjectModel.CubeSettings(parent);
        }

        protected override AlnoLix.Tree.ProjectDimensionAttributes CreateProjectDimensionAttributes(AlnoLix.Tree.DataObjectBase parent, bool readOnly)
        {
            return new EltaNor.OlapObjectModel.DimensionSettingsCollection(parent);
        }

        protected override AlnoLix.Tree.ProjectDimensionAttribute CreateProjectDimensionAttribute(AlnoLix.Tree.DataCollectionBase parent, bool readOnly)
        {
            return new DimensionSettings(parent);
        }

        protected override AlnoLix.Tree.DatabaseProviderTypes CreateDatabaseProviderTypes(AlnoLix.Tree.DataObjectBase parent, bool readOnly)
        {
            return new DatabaseProviderTypesEx(parent);
        }

        protected override AlnoLix.Tree.DatabaseProviderType CreateDatabaseProviderType(AlnoLix.Tree.DataCollectionBase parent, bool readOnly)
        {
            return new DatabaseProviderTypeEx(parent);
        }
    }
}
