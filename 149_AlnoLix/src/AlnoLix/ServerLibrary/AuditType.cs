/*
 * Enumerates the two audited event kinds, login and logout.
 */
namespace AlnoLix.ServerLibrary
{
	internal enum AuditType
	{
		Login,
		Logout
	}
}
