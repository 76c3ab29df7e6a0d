/*
 * Implements the members-provider interface with bodies that return null from all three queries;
 * being abstract, it cannot be instantiated directly.
 */
using System.Collections.Generic;
using AlnoLix.SsoProvider;

namespace AlnoLix.LdapSsoProvider.Classes
{
	internal abstract class IMembersProviderContractClass : IMembersProvider
	{
		#region IMembersProvider Members

		public IEnumerable<SsoGroup> GetAllGroups()
		{
			return null;
		}

		public IEnumerable<SsoUser> GetAllUsers()
		{
			return null;
		}

		public IEnumerable<SsoMember> GetAllMembers()
		{
			return null;
		}
		#endregion
	}
}
