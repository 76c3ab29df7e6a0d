using System;
using System.Runtime.Serialization;

// ReSharper disable CheckNamespace
namespace ZalneZa.Repository.Common
{
    /// <summary>
    /// This enum contains types of compatibility errors.
    /// </summary>
    [DataContract]
    [Flags]
    public enum CompatibilityErrorType : int
    {
        /// <summary>
        /// No error found.
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// There still exists a link between a user management and a user (or a group) in 9.2 repository.
        /// </summary>
        [EnumMember]
        UserManagementLinkExists = 1,

        /// <summary>
        /// There exists a group with a Supreme administrator role.
        /// </summary>
        [EnumMember]
        GroupWithSupremeAdministratorRoleExists = 2,

        /// <summary>
        /// Repository of role or SSO role is missing in 9.2 repository.
        /// </summary>
        [EnumMember]
        MissingRepositoryOrSsoRole = 4,

        /// <summary>
        /// Repository or SSO role has a user assignment in 9.2 repository.
        /// </summary>
        [EnumMember]
        MissingRepositoryOrSsoRoleUserAssignment = 8,

        /// <summary>
        /// There exists a project with too many model.
        /// </summary>
        [EnumMember]
        TooManyModelsInProject = 16,

        /// <summary>
        /// There still exists a model 8.2 in 9.2 repository.
        /// </summary>
        [EnumMember]
        UnsupportedModel = 32,

        /// <summary>
        /// There still exists a catalog without a dashboard catalog in 9.2 repository.
        /// </summary>
        [EnumMember]
        DasboardCatalogNotExists = 64,

        /// <summary>
        /// Project or model role is missing in 9.2 repository.
        /// </summary>
        [EnumMember]
        MissingProjectOrModelRole = 128,

        /// <summary>
        /// Project or model role has a user assignment in 9.2 repository.
        /// </summary>
        [EnumMember]
        MissingProjectOrModelRoleAssignment = 256,

        /// <summary>
        /// Edit or delete permission is missing in a view role in 9.2 repository.
        /// </summary>
        [EnumMember]
        MissingEditOrDeletePermissionOnRole = 512,

        /// <summary>
        /// Administer permission is missing on a model role in 9.2 repository.
        /// </summary>
        [EnumMember]
        MissingAdministerPermissionOnModelRole = 1024,

        /// <summary>
        /// There exists a role with total control permission.
        /// </summary>
        [EnumMember]
        RoleWithTotalControlExists = 2048,

        /// <summary>
        /// There exists an enabled interface which is not supported in 9.2 repository.
        /// </summary>
        [EnumMember]
        UnsupportedInterfaceEnabled = 4096,

        /// <summary>
        /// There exists no Supreme Administrator role in 9.2 repository.
        /// </summary>
        [EnumMember]
        SupremeAdministratorRoleNotExists = 8192,
    }
}
