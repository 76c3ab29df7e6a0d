#region Using

using System.Runtime.Serialization;

#endregion

namespace ZalneZa.Repository.Contracts.DataContracts
{
    /// <summary>
    /// The SSO provider change type
    /// </summary>
    [DataContract]
    public enum SsoProviderChangeType
    {
        /// <summary>
        /// SSO provider register.
        /// </summary>
        [EnumMember]
        Register,

        /// <summary>
        /// SSO provider register and custom implementation.
        /// </summary>
        [EnumMember]
        RegisterCustom,

        /// <summary>
        /// SSO provider update.
        /// </summary>
        [EnumMember]
        Update,

        /// <summary>
        /// SSO provider unregister.
        /// </summary>
        [EnumMember]
        Unregister
    }
}
