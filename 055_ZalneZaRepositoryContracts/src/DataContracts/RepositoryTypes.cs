using System;
using System.Runtime.Serialization;

namespace ZalneZa.Repository.Contracts.DataContracts
{
    /// <summary>
    /// Represents types of data to be returned.
    /// </summary>
    [DataContract]
    public enum DataReturnType
    {
        /// <summary>
        /// Public data, used when outside of the repository.
        /// </summary>
        [EnumMember]
        Public = 1,

        /// <summary>
        /// Private data, used internally in the repository.
        /// </summary>
        [EnumMember]
        Private = 2,

        /// <summary>
        /// Single value that is part of public data.
        /// </summary>
        [EnumMember]
        Single = 3
    }

    /// <summary>
    /// Represents lazy data loading values.
    /// </summary>
    [DataContract]
    public enum DataLoadingType
    {
        /// <summary>
        /// Non lazy data only.
        /// </summary>
        [EnumMember]
        NotLazyOnly = 0,

        /// <summary>
        /// Lazy data only.
        /// </summary>
        [EnumMember]
        LazyOnly = 1,

        /// <summary>
        /// Both lazy and non lazy data.
        /// </summary>
        [EnumMember]
        Both = 2
    }
}
