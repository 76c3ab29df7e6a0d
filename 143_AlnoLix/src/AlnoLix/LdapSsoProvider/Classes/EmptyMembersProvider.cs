/*
 * Null-object members provider: one shared instance whose three queries return static zero-length
 * arrays, so callers can enumerate the results without checking for null.
 */
using System.Collections.Generic;
using AlnoLix.SsoProvider;

namespace AlnoLix.LdapSsoProvider.Classes
{
	internal class EmptyMembersProvider : IMembersProvider
	{
		public static readonly IMembersProvider Instance = new EmptyMembersProvider();

		private static readonly SsoGroup[] Groups = new SsoGroup[0];
		private static readonly SsoUser[] Users = new SsoUser[0];
		private static readonly SsoMember[]  Members = new SsoMember[0];

		/// <summary>
		/// The private constructor leaves Instance as the only object.
		/// </summary>
		private EmptyMembersProvider() { }

		#region IMembersProvider Members

		public IEnumerable<SsoGroup> GetAllGroups()
		{
			return Groups;
		}

		public IEnumerable<SsoUser> GetAllUsers()
		{
			return Users;
		}

		public IEnumerable<SsoMember> GetAllMembers()
		{
			return Members;
		}

		#endregion
	}
}
