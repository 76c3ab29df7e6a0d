/*
 * Declares a single internal enum listing named object kinds; it holds no logic of its own.
 */
namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// The members have no explicit values, so they number from 0 in declaration order:
    /// SsoManualUser is 0 and ApplicationBookingStore is 30.
    /// </summary>
    enum CopyObjectNames
    {
        SsoManualUser,
        SsoManualGroup,
        SsoCustomUser,
        SsoCustomGroup,
        SsoRole,
        SsoPermission,
        SsoRoleAuthenticationObj,
        SsoManualUserManualGroup,
        SsoCustomUserManualGroup,
        SsoCustomGroupManualGroup,
        SsoPropertyDefinitionSet,
        SsoPropertyDefinition,
        SsoPropertyValue,
        SsoManualUserToRole,
        SsoCustomUserToRole,
        SsoManualGroupToRole,
        SsoCustomGroupToRole,
        SsoRolePermission,
        AuthorizationObject,
        Permission,
        RegisterredApplication,
        AuthorizationObjectRepositoryRole,
        RepositoryRole,
        RepositoryRolePermission,
        RegisterredRolePermission,
        Alea,
        ModelRoleAuthorizationObject,
        ProjectOrModelRole,
        ProjectOrModelRolePermission,
        RegisterredModelRolePermission,
        /// <summary>
        /// Adding members after this one keeps existing numeric values, but inserting or reordering
        /// members shifts every value after that point.
        /// </summary>
        ApplicationBookingStore,
    }
}
