#region Using

using System;
using System.Runtime.Serialization;

#endregion

namespace ZalneZa.Repository.Contracts.DataContracts
{
    /// <summary>
    /// The user specific objects.
    /// </summary>
    /// <remarks>Important: Please don't change the bit enumeration values!</remarks>
    [DataContract]
    [Flags]
    public enum UserSpecificObjects
    {
        /// <summary>
        /// None user specific objects.
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// The authorization object.
        /// </summary>
        [EnumMember]
        AuthorizationObject = 1,

        /// <summary>
        /// The repository roles.
        /// </summary>
        [EnumMember]
        RepositoryRoles = 2,

        /// <summary>
        /// The roles.
        /// </summary>
        [EnumMember]
        Roles = 4,

        /// <summary>
        /// The preferred model roles.
        /// </summary>
        [EnumMember]
        ModelPreferredRoles = 8,

        /// <summary>
        /// The model settings.
        /// </summary>
        [EnumMember]
        ModelSettings = 16,

        /// <summary>
        /// The project variable values.
        /// </summary>
        [EnumMember]
        ProjectVariableValues = 32,

        /// <summary>
        /// The project alias settings.
        /// </summary>
        [EnumMember]
        ProjectAliasSettings = 64,

        /// <summary>
        /// The project connection settings.
        /// </summary>
        [EnumMember]
        ProjectConnectionSettings = 128,

        /// <summary>
        /// The reporting permissions.
        /// </summary>
        [EnumMember]
        ReportingPermissions = 256,

        /// <summary>
        /// The reporting settings.
        /// </summary>
        [EnumMember]
        ReportingSettings = 512,

        /// <summary>
        /// The reporting variable values.
        /// </summary>
        [EnumMember]
        ReportingVariableValues = 1024,

        // Other names the engine (056) gives the same objects.
        AuthorizationObjectRoles = RepositoryRoles,
        ProjectOrModelRoleAuthorizationObject = Roles,
        PreferredModelRoleAuthorizationObject = ModelPreferredRoles,
        Project_Settings = ModelSettings,
        Variable_Values = ProjectVariableValues,
        QueryDataSource_Settings = ProjectAliasSettings,
        ContentConnection_Settings = ProjectConnectionSettings,
        ReportSecuritySetting = ReportingPermissions,
        ReportingAccessSetting = ReportingSettings,
        ReportingVariableValue = ReportingVariableValues
    }
}
