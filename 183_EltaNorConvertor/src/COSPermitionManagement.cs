/*
 * Grants the logged-on user the repository role identified by SupremeAdministratorRoleID, or
 * removes that grant. Each call logs in afresh with the given credentials through the connection's
 * repository registration. FindAssignment links both operations by looking for an existing
 * assignment of that role to the logged-on user.
 */
using System;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace EltaNor.Convertor
{
	/// <summary>
	/// Gives the logged-on user the repository's supreme administrator role, and takes it back.
	/// </summary>
	internal static class COSPermitionManagement
	{
		private static readonly Guid SupremeAdministratorRoleID = new Guid("3953A654-7DD2-4187-9ED0-83DFE731EE2C");

		public static void AssignSupremeAdministrator(ICOSConnection cos, string userName, string password)
		{
			Root root = Login(cos, userName, password);
			// An assignment is added only when none exists, so repeated calls do not create
			// duplicates.
			if (FindAssignment(root) == null)
			{
				AuthorizationObjectRepositoryRole assignment = root.RepositoryRoles[SupremeAdministratorRoleID].AuthorizationObjectRepositoryRoles.Add();
				assignment.AuthorizationObject = root.User();
				assignment.Checkin(true);
			}
		}

		public static void UnassignSupremeAdministrator(ICOSConnection cos, string userName, string password)
		{
			Root root = Login(cos, userName, password);
			AuthorizationObjectRepositoryRole assignment = FindAssignment(root);
			// Nothing happens when the user has no such assignment.
			if (assignment != null)
				assignment.Delete(true);
		}

		private static Root Login(ICOSConnection cos, string userName, string password)
		{
			Root root = new Root();
			root.Login(cos.Parent.Service<AlnoLix.Tools.Configuration.IRepositoryRegistration>(), userName, password);
			return root;
		}

		private static AuthorizationObjectRepositoryRole FindAssignment(Root root)
		{
			// Matches the assignment whose authorization object is the logged-on user.
			foreach (AuthorizationObjectRepositoryRole assignment in root.RepositoryRoles[SupremeAdministratorRoleID].AuthorizationObjectRepositoryRoles)
				if (assignment.AuthorizationObjectID == root.UserObjectID)
					return assignment;
			return null;
		}
	}
}
