using System;
using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
  /// <summary>
  /// Contains the errors that can prevent the soa mode.
  /// </summary>
  [DataContract]
  [Flags]
  public enum CompatibilityErrorType
  {
    /// <summary>
    /// No error.
    /// </summary>
    [EnumMember]
    None = 0,
    /// <summary>
    /// There has to be no link between user and user management.
    /// </summary>
    [EnumMember]
    UserManagementLinkExists = 1,
    /// <summary>
    /// There has to be no SupremeAdministrator role assigned to a group.
    /// </summary>
    [EnumMember]
    GroupWithSupremeAdministratorRoleExists = 2,

    /// <summary>
    /// A soa role is missing.
    /// </summary>
    [EnumMember]
    MissingRepositoryOrSsoRole = 4,
    /// <summary>
    /// A user assignment for an SSO role is missing.
    /// </summary>
    [EnumMember]
    MissingRepositoryOrSsoRoleUserAssignment = 8,

    /// <summary>
    /// No model can use reporting objects.
    /// </summary>
    [EnumMember]
    TooManyModelsInProject = 16,
    /// <summary>
    /// A Model should be deleted to continue the migration.
    /// </summary>
    [EnumMember]
    UnsupportedModel = 32,
    /// <summary>
    /// The catalog reference in a dashboard roles is invalid.
    /// </summary>
    [EnumMember]
    DasboardCatalogNotExists = 64,

    /// <summary>
    /// A Model or Project role is missing.
    /// </summary>
    [EnumMember]
    MissingProjectOrModelRole = 128,
    /// <summary>
    /// A User assignment for a Model or Project role is missing.
    /// </summary>
    [EnumMember]
    MissingProjectOrModelRoleAssignment = 256,
    /// <summary>
    /// A soa role is missing edit or delete permission for roles.
    /// </summary>
    [EnumMember]
    MissingEditOrDeletePermissionOnRole = 512,

    /// <summary>
    /// A Model or Project role is missing administer permission.
    /// </summary>
    [EnumMember]
    MissingAdministerPermissionOnModelRole = 1024,
    /// <summary>
    /// A role has been created with too many permissions.
    /// </summary>
    [EnumMember]
    RoleWithTotalControlExists = 2048,

    /// <summary>
    /// An interface is turned on.
    /// </summary>
    [EnumMember]
    UnsupportedInterfaceEnabled = 4096,
    /// <summary>
    /// The SupremeAdministrator role is not defined.
    /// </summary>
    [EnumMember]
    SupremeAdministratorRoleNotExists = 8192,
    /// <summary>
    /// Too many Default Languages defined in the Project.
    /// </summary>
    [EnumMember]
    TooManyDefaultLanguagesInProject = 16384,
  }
}
