using System;



namespace EltaNor.DatabaseObjectModel
{
    /// <summary>
    /// Member types.
    /// </summary>
    public enum MemberType
    {
        /// <summary>
        /// The Reserve entries keep the numbering stable.
        /// </summary>
        Unknown,
        Regular,
        All,
        Measure,
        Formula,
        Reserve1,
        Reserve2,
        Reserve3,
        Reserve4,
        // The names the client forms (186) use.
        None = 9,
    }

    /// <summary>
    /// Hierarchy origin.
    /// </summary>
    public enum HierarchyOrigin
    {
        /// <summary>
        /// Where the hierarchy comes from in the cube model.
        /// </summary>
        UserHierarchy,
        ParentChildHierarchy,
        AttributeHierarchy
    }

    /// <summary>
    /// Member property value type.
    /// </summary>
    public enum MemberPropertyValueType
    {
        /// <summary>
        /// Null means that no value is present.
        /// </summary>
        Null,
        String,
        Number,
        Date,
        Bool,
        Currency,
        Unknown
    }

    /// <summary>
    /// Hierarchy type.
    /// </summary>
    public enum HierarchyType
    {
        /// <summary>
        /// Shape of the hierarchy's levels.
        /// </summary>
        FullBalanced,
        RaggedBalanced,
        Unbalanced,
        Network,
        Unknown
    }
}
