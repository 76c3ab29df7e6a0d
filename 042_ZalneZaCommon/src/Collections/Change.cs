using System.Runtime.Serialization;

namespace ZalneZa.Common.Collections
{
    /// <summary>
    /// Member names are part of the data contract, so renaming them breaks serialized data.
    /// </summary>
    [DataContract]
    public enum CollectionChangeType
    {
        [EnumMember]
        New,
        [EnumMember]
        Change,
        [EnumMember]
        Remove,
        [EnumMember]
        Unknown,
        /// <summary>
        /// The whole collection was reset.
        /// </summary>
        [EnumMember]
        Reset
    }

    /// <summary>
    ///   Event handler for distributing collection elements changes.
    /// </summary>
    /// <typeparam name = "T">The type of object being distributed.</typeparam>
    /// <param name = "type">Collection change type.</param>
    /// <param name = "obj">The object being distributed.</param>
    public delegate void CollectionChangeHandler<in T>(CollectionChangeType type, T obj);
}
