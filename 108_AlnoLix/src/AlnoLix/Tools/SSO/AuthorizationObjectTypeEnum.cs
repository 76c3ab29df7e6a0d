/*
 * Kinds of authorization object: manual or Windows user, and group.
 */
namespace AlnoLix.Tools.SSO
{
	public enum AuthorizationObjectTypeEnum
	{
		ManualUser = 0,
		WindowsUser = 1,
		WindowsGroup = 2,
		ManualGroup = 3
	}
}
