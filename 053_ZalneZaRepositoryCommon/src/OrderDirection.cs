using System.Runtime.Serialization;

// ReSharper disable CheckNamespace
namespace ZalneZa.Repository.Common
{
    /// <summary>
    /// This enum describes order direction.
    /// </summary>
    [DataContract]
    public enum OrderDirection
    {
        /// <summary>
        /// Ascending order.
        /// </summary>
        [EnumMember]
        Ascending,

        /// <summary>
        /// Descending order.
        /// </summary>
        [EnumMember]
        Descending
    }
}
