/*
 * Audit record kinds, with Login as 0 and Logout as 1.
 */
namespace AlnoLix.ServerLibrary
{
	internal enum AuditType
	{
		Login = 0,
		Logout = 1
	}
}
