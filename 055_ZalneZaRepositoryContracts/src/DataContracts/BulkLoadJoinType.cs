#region Using

using System.Runtime.Serialization;

#endregion

namespace ZalneZa.Repository.Contracts.DataContracts
{
    /// <summary>
    /// Defines the join types of a bulk load
    /// </summary>
    [DataContract]
    public enum BulkLoadJoinType
    {
        /// <summary>
        /// Unknown join type
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Inner join
        /// </summary>
        [EnumMember]
        Join = 1,

        /// <summary>
        /// Left join
        /// </summary>
        [EnumMember]
        LeftJoin = 2,

        /// <summary>
        /// Right join
        /// </summary>
        [EnumMember]
        RightJoin = 3,

        /// <summary>
        /// Cross join
        /// </summary>
        [EnumMember]
        CrossJoin = 4,

        /// <summary>
        /// Natural join
        /// </summary>
        [EnumMember]
        NaturalJoin = 5
    }
}
