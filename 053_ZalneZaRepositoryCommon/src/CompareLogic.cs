// ReSharper disable CheckNamespace
namespace ZalneZa.Repository.Common
{
    /// <summary>
    /// This enum determine comparison function between given object and a value of a given criteria.
    /// </summary>
    public enum CompareLogic
    {
        /// <summary>
        /// Compare logic <, <![CDATA[<]]>, &lt;.
        /// </summary>
        Less,

        /// <summary>
        /// Compare logic <=, <![CDATA[<=]]>, &lt;=.
        /// </summary>
        LessOrEqual,

        /// <summary>
        /// Compare logic =, =, =.
        /// </summary>
        Equal,
        
        /// <summary>
        /// Compare logic >=, >=, &gt;=.
        /// </summary>
        GreaterOrEqual,

        /// <summary>
        /// Compare logic >, >, &gt;.
        /// </summary>
        Greater,

        /// <summary>
        /// Compare logic <![CDATA[<>]]>, <![CDATA[!=]]>, &lt;&gt;.
        /// </summary>
        NotEqual,

        /// <summary>
        /// Compare logic LIKE, LIKE, LIKE.
        /// </summary>
        Like,

        /// <summary>
        /// Compare logic NOT LIKE, NOT LIKE, NOT LIKE.
        /// </summary>
        NotLike
    }

    /// <summary>
    /// This enum determine caparison function between given object and a collection value.
    /// </summary>
    public enum ListCompareLogic
    {
        /// <summary>
        /// Is in the list of the values.
        /// </summary>
        In,

        /// <summary>
        /// Is not in the list of the values.
        /// </summary>
        NotIn
    }

    /// <summary>
    /// This enum determine caparison function between given object and a collection value.
    /// </summary>
    public enum NullCompareLogic
    {
        /// <summary>
        /// Is NULL compare function.
        /// </summary>
        IsNull,

        /// <summary>
        /// Is not NULL compare function.
        /// </summary>
        IsNotNull
    }
}
