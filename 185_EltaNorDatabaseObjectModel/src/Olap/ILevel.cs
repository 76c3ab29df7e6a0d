using System;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// A level of a hierarchy, with its type, depth, cardinality and members.
    /// </summary>
    public interface ILevel : IOlapObject
    {
        /// <summary>
        /// Identity of the level.
        /// </summary>
        Guid ID
        {
            get;
        }

        /// <summary>
        /// Kind of level, such as All, Calculated or a time granularity.
        /// </summary>
        LevelType LevelType
        {
            get;
        }
        ///<summary>
        /// Contains level number according to SSAS ("The distance of the level from the root
        /// of the hierarchy. The root level is zero.")
        ///</summary>
        ///<remarks>
        /// Though SSAS specification says nothing about negative level numbers, SSAS
        /// may assign negative level numbers to levels that cannot be reached downwards
        /// (ex. not including [All] or null member, on the top level of non-time hierarchies).
        /// That's why the return data type has been changed to "long".
        ///</remarks>
        long Number
        {
            get;
        }
        /// <summary>
        /// Number of members on this level.
        /// </summary>
        long Cardinality
        {
            get;
        }
        /// <summary>
        /// Member properties available on this level.
        /// </summary>
        IMemberProperties MemberProperties
        {
            get;
        }
        /// <summary>
        /// Gets members on this level. This member doesn't populate the MemberCaption property
        /// </summary>
        IMemberDataReader Members
        {
            get;
        }
        /// <summary>
        /// 1 = custom rollup columns contain attribute information 
        /// 0 = custom rollup columns contain mdx expression 
        /// </summary>
        int CustomRollupSettings
        {
            get;
        }
        /// <summary>
        /// Flag indicating whether this Level has unary operators for its members (+,-,~,*,/ and others SSAS related)
        /// </summary>
        bool HasUnaryOperator
        {
            get;
        }
    }
}
