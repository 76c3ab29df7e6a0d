using System.Runtime.Serialization;

namespace ZalneZa.Common.Collections
{
    /// <summary>
    /// Member names are serialized, and None is the default value.
    /// </summary>
    [DataContract]
    public enum SortOrder
    {
        /// <summary>
        ///   Not specified sort order.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        ///   Sort in ascending direction.
        /// </summary>
        [EnumMember]
        Ascending,

        /// <summary>
        ///   Sort in descending direction.
        /// </summary>
        [EnumMember]
        Descending
    }
}
