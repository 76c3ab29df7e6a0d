#region Using

using System.Runtime.Serialization;

#endregion

namespace ZalneZa.Repository.Contracts.DataContracts
{
    /// <summary>
    /// Defines the order directions
    /// </summary>
    [DataContract]
    public enum OrderDirection
    {
        /// <summary>
        /// Ascending order direction
        /// </summary>
        [EnumMember]
        Ascending,

        /// <summary>
        /// Descending order direction
        /// </summary>
        [EnumMember]
        Descending
    }
}
