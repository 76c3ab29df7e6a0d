using System;
using AlnoLix.Tools;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// A dimension of a cube, holding its hierarchies, default member and hierarchy, and named
    /// sets.
    /// </summary>
    public interface IDimension : IOlapObject
    {
        IHierarchies Hierarchies
        {
            get;
        }

        /// <summary>
        /// Specifies type of dimension
        /// </summary>
        DimensionType DimensionType
        {
            get;
        }
        /// <summary>
        /// Specifies unique name of default member of this dimension
        /// </summary>
        string DefaultMemberUniqueName
        {
            get;
        }
        /// <summary>
        /// Specifies caption of default member of this dimension
        /// </summary>
        string DefaultMemberCaption
        {
            get;
        }
        /// <summary>
        /// Ordinal position of the dimension within the cube and its number of members.
        /// </summary>
        long DimensionOrdinal
        {
            get;
        }
        long DimensionCardinality 
        { 
            get;
        }
        /// <summary>
        /// Specifies unique name of default hierarchy of this dimension
        /// </summary>
        string DefaultHierarchyUniqueName
        {
            get;
        }
        /// <summary>
        /// Specifies caption of default hierarchy of this dimension
        /// </summary>
        string DefaultHierarchyCaption
        {
            get;
        }
        /// <summary>
        /// Identity and free-form annotations of the dimension.
        /// </summary>
        Guid DimensionGuid
        {
            get;
        }
        string Annotations
        {
            get;
        }
        /// <summary>
        /// Gets whether this dimension is just a container for
        /// hierarchies or is this Display folder
        /// </summary>
        bool IsVirtual
        {
            get;
        }

        /// <summary>
        /// Sets for that dimenstion
        /// </summary>
        INamedSets NamedSets
        {
            get;
        }
        /// <summary>
        /// Reads a named dimension property as a string.
        /// </summary>
        string GetDimensionProperty(string propertyName);
    }
}
