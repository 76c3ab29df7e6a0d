/*
 * An SSO member is either a user (1) or a group (2); no member is 0.
 */
using System.Runtime.InteropServices;

namespace AlnoLix.SsoProvider
{
	[ComVisible(false)]
	public enum SsoMemberType
	{
		User = 1,
		Group = 2
	}
}
