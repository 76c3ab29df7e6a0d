using System.Runtime.Serialization;

// ReSharper disable CheckNamespace
namespace ZalneZa.Repository.Common
{
    /// <summary>
    /// Mode of the repository.
    /// </summary>
    [DataContract]
    public enum RepositoryMode
    {
        /// <summary>
        /// Invalid mode.
        /// </summary>
        [EnumMember]
        Invalid,

        /// <summary>
        /// Unknown mode.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Non-SOA mode.
        /// </summary>
        [EnumMember]
        NonSoa,

        /// <summary>
        /// SOA mode.
        /// </summary>
        [EnumMember]
        Soa,

        /// <summary>
        /// SOA in use mode.
        /// </summary>
        [EnumMember]
        SoaInUse
    }
}
