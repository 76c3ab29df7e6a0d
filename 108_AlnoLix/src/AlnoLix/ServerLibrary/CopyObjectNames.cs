/*
 * Kinds of object a copy or transfer step can handle. None has an explicit value, so each member's
 * number is its position: SsoManualUser is 0 and ApplicationBookingStore is 30. Inserting a member
 * renumbers every member after it.
 */
namespace AlnoLix.ServerLibrary
{
	public enum CopyObjectNames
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
    ApplicationBookingStore
	}

}
