/*
 * How a user is authenticated, from UserPassword 0 to CustomUserAndGroups 3.
 */
namespace AlnoLix.Tools.SSO
{
	public enum AuthenticationTypeEnum
	{
		UserPassword = 0,
		CustomUser = 1,
		CustomGroups = 2,
		CustomUserAndGroups = 3
	}
}
