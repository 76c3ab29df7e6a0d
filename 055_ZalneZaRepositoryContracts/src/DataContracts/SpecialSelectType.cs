#region Using

using System.Runtime.Serialization;

#endregion

namespace ZalneZa.Repository.Contracts.DataContracts
{
    /// <summary>
    /// Special select type
    /// </summary>
    [DataContract]
    public enum SpecialSelectType
    {
        /// <summary>
        /// SSO manual group roles.
        /// </summary>
        [EnumMember]
        SsoManualGroupRoles,

        /// <summary>
        /// SSO custom group roles.
        /// </summary>
        [EnumMember]
        SsoCustomGroupRoles,

        /// <summary>
        /// SSO manual user roles.
        /// </summary>
        [EnumMember]
        SsoManualUserRoles,

        /// <summary>
        /// SSO custom user roles.
        /// </summary>
        [EnumMember]
        SsoCustomUserRoles,

        /// <summary>
        /// Project shared string values.
        /// </summary>
        [EnumMember]
        ProjectSharedStringValues,

        // Other names the engine (056) gives the same values.
        Standard = SsoManualGroupRoles,
        Administrative = SsoCustomGroupRoles,
        Explicit = SsoManualUserRoles,
        Implicit = SsoCustomUserRoles,
        ImplicitStrongReferencesAppSecurity = ProjectSharedStringValues
    }
}
