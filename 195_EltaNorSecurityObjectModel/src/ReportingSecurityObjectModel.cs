using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using AlnoLix;
using AlnoLix.Tree;
using System.Security.Cryptography;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.CommonObjectModel;
#if ELTANOR_OBJECTMODEL
using EltaNor.ObjectModel;
#endif

namespace EltaNor.SecurityObjectModel
{
	/// <summary>
	/// Permissions on the catalog root. Its role grants are held by each role rather than by the
	/// catalog, so it supplies RolePerms and RolePermsTrash instead of RolePermissionsData and
	/// RolePermissionsTrash.
	/// </summary>
	class CatalogPermissions : ObjectPermissions<AlnoLix.Tree.Reporting, ReportingRolePermission, ReportingUserPermission>
	{
		public CatalogPermissions(ISecuritySubSystem security, AlnoLix.Tree.Reporting catalog)
			: base(security, catalog) { }

		public override SecurityObject Type
		{
			get { return SecurityObject.Catalog; }
		}

		protected override DataCollectionBase UserPermissionsData
		{
			get { return this.parent.ReportingUserPermissions; }
		}

		protected override DataCollectionBase UserPermissionsTrash
		{
			get { return this.parent.ReportingUserPermissions.RummageTrashcan(); }
		}

		internal override IRole GetEntity(ReportingRolePermission combination)
		{
			// Returns null when the grant's role does not implement IRole.
			return combination.ReportingRole as IRole;
		}

		internal override IUser GetEntity(ReportingUserPermission combination)
		{
			// Returns null when the grant's AuthorizationObject does not implement IUser, so
			// callers must allow for null.
			return combination.AuthorizationObject as IUser;
		}

		internal override IPermission GetPermission(ReportingRolePermission combination)
		{
			return combination.Permission as IPermission;
		}

		internal override IPermission GetPermission(ReportingUserPermission combination)
		{
			return combination.Permission as IPermission;
		}

		protected override string[] PreclaimList
		{
			get
			{
				// Names both grant types stored for this object, role grants first.
				return new string[] { 
					ReportingRolePermission.ObjectName(), 
					ReportingUserPermission.ObjectName() };
			}
		}

		protected override AlnoLix.Tree.Reporting Catalog
		{
			// For the catalog, the owning catalog is the object itself.
			get { return this.parent; }
		}

		protected override IEnumerable<ReportingRolePermission> RolePerms
		{
			get
			{
				// The catalog has no role-grant collection of its own. Grants are read from every
				// role and flattened into one sequence, and a role without grants contributes
				// nothing.
				return this.parent.ReportingRoles.Values<ReportingRole>().Select(role => role.ReportingRolePermissions.Values<ReportingRolePermission>()).SelectMany(x => x);
			}
		}

		protected override IEnumerable<ReportingRolePermission> RolePermsTrash
		{
			get
			{
				// Deleted role grants are gathered from each role's trashcan. A role whose
				// trashcan comes back null contributes an empty sequence, so one role without a
				// trashcan does not break the whole listing.
				return this.parent.ReportingRoles.Values<ReportingRole>().Select(role => role.ReportingRolePermissions.RummageTrashcan() == null ? Enumerable.Empty<ReportingRolePermission>() : role.ReportingRolePermissions.RummageTrashcan().Values<ReportingRolePermission>()).SelectMany(x => x);
			}
		}

		protected override void RefreshInternal()
		{
			// Every role is refreshed because the catalog's role grants live in the roles' own
			// collections. User grants sit on the catalog and are refreshed after.
			foreach (ReportingRole role in this.parent.ReportingRoles)
			{
				role.ReportingRolePermissions.Refresh(true);
			}

			this.parent.ReportingUserPermissions.Refresh(true);
		}

		protected override void CreateCombination<TEntity>(TEntity entity, Permission permission)
		{
			// Anything that is not a role, groups included, is stored as a user grant.
			if (entity is IRole)
			{
				// The grant is added to the role's own collection, found by ID among the catalog's
				// roles. For that reason no role link is assigned here, unlike the other objects.
				this.parent.ReportingRoles[entity.ID].ReportingRolePermissions.Add().Permission = permission;
			}
			else
			{
				ReportingUserPermission userPerm = this.parent.ReportingUserPermissions.Add();
				// The cast leaves AuthorizationObject null when the entity is not an
				// AuthorizationObject.
				userPerm.AuthorizationObject = entity as AuthorizationObject;
				userPerm.Permission = permission;
			}
		}

		protected override Permissions GetEffective(IRole role)
		{
			// A role that is not a ReportingRole reaches GetEffectivePermissions as null. The same
			// holds for groups and users that are not AuthorizationObjects, here and in the
			// classes below.
			return this.parent.GetEffectivePermissions(role as ReportingRole, true);
		}

		protected override Permissions GetEffective(IGroup group)
		{
			return this.parent.GetEffectivePermissions(group as AuthorizationObject, true);
		}

		protected override Permissions GetEffective(IUser user)
		{
			return this.parent.GetEffectivePermissions(user as AuthorizationObject, true);
		}
	}

	/// <summary>
	/// Permissions on a folder. Both role and user grants are stored on the folder itself, each
	/// with its own trashcan.
	/// </summary>
	class FolderPermissions : ObjectPermissions<ReportingFolder, ReportingFolderRolePermission, ReportingFolderUserPermission>
	{
		public FolderPermissions(ISecuritySubSystem security, ReportingFolder folder)
			: base(security, folder) { }

		public override SecurityObject Type
		{
			get { return SecurityObject.Folder; }
		}

		protected override DataCollectionBase RolePermissionsData
		{
			get { return this.parent.ReportingFolderRolePermissions; }
		}

		protected override DataCollectionBase UserPermissionsData
		{
			get { return this.parent.ReportingFolderUserPermissions; }
		}

		protected override DataCollectionBase RolePermissionsTrash
		{
			get { return this.parent.ReportingFolderRolePermissions.RummageTrashcan(); }
		}

		protected override DataCollectionBase UserPermissionsTrash
		{
			get { return this.parent.ReportingFolderUserPermissions.RummageTrashcan(); }
		}

		internal override IRole GetEntity(ReportingFolderRolePermission combination)
		{
			return combination.ReportingRole as IRole;
		}

		internal override IUser GetEntity(ReportingFolderUserPermission combination)
		{
			return combination.AuthorizationObject as IUser;
		}

		internal override IPermission GetPermission(ReportingFolderRolePermission combination)
		{
			return combination.Permission as IPermission;
		}

		internal override IPermission GetPermission(ReportingFolderUserPermission combination)
		{
			return combination.Permission as IPermission;
		}

		protected override string[] PreclaimList
		{
			get
			{
				return new string[] { 
					ReportingFolderRolePermission.ObjectName(), 
					ReportingFolderUserPermission.ObjectName() };
			}
		}

		protected override AlnoLix.Tree.Reporting Catalog
		{
			// A folder reaches its catalog directly through Reporting.
			get { return this.parent.Reporting; }
		}

        protected override void CreateCombination<TEntity>(TEntity entity, Permission permission)
        {
            // Anything that is not a role, groups included, is stored as a user grant.
            if (entity is IRole)
            {
                ReportingFolderRolePermission rolePerm = this.parent.ReportingFolderRolePermissions.Add();
                // Folder role grants carry the role link themselves, so it is set right after Add.
                // A role that is not a ReportingRole leaves the link null.
                rolePerm.ReportingRole = entity as ReportingRole;
                rolePerm.Permission = permission;
            }
            else
            {
                ReportingFolderUserPermission userPerm = this.parent.ReportingFolderUserPermissions.Add();
                // The cast leaves AuthorizationObject null when the entity is not an
                // AuthorizationObject.
                userPerm.AuthorizationObject = entity as AuthorizationObject;
                userPerm.Permission = permission;
            }
        }

		protected override Permissions GetEffective(IRole role)
		{
            return parent.GetEffectivePermissions(role as ReportingRole, true);
		}

		protected override Permissions GetEffective(IGroup group)
		{
			return this.parent.GetEffectivePermissions(group as AuthorizationObject, true);
		}

		protected override Permissions GetEffective(IUser user)
		{
			return this.parent.GetEffectivePermissions(user as AuthorizationObject, true);
		}
	}

	/// <summary>
	/// Permissions on a report, with role and user grants stored on the report the same way as for
	/// folders.
	/// </summary>
	class ReportPermissions : ObjectPermissions<ReportingReport, ReportingReportRolePermission, ReportingReportUserPermission>
	{
		public ReportPermissions(ISecuritySubSystem security, ReportingReport report)
			: base(security, report) { }

		public override SecurityObject Type
		{
			get { return SecurityObject.Report; }
		}

		protected override DataCollectionBase RolePermissionsData
		{
			get { return this.parent.ReportingReportRolePermissions; }
		}

		protected override DataCollectionBase UserPermissionsData
		{
			get { return this.parent.ReportingReportUserPermissions; }
		}

		protected override DataCollectionBase RolePermissionsTrash
		{
			get { return this.parent.ReportingReportRolePermissions.RummageTrashcan(); }
		}

		protected override DataCollectionBase UserPermissionsTrash
		{
			get { return this.parent.ReportingReportUserPermissions.RummageTrashcan(); }
		}

		internal override IRole GetEntity(ReportingReportRolePermission combination)
		{
			return combination.ReportingRole as IRole;
		}

		internal override IUser GetEntity(ReportingReportUserPermission combination)
		{
			return combination.AuthorizationObject as IUser;
		}

		internal override IPermission GetPermission(ReportingReportRolePermission combination)
		{
			return combination.Permission as IPermission;
		}

		internal override IPermission GetPermission(ReportingReportUserPermission combination)
		{
			return combination.Permission as IPermission;
		}

		protected override string[] PreclaimList
		{
			get
			{
				return new string[] { 
					ReportingReportRolePermission.ObjectName(), 
					ReportingReportUserPermission.ObjectName() };
			}
		}

		protected override AlnoLix.Tree.Reporting Catalog
		{
			// A report reaches its catalog through its parent folder. This getter depends on
			// ReportingParentFolder being set.
			get { return this.parent.ReportingParentFolder.Reporting; }
		}

        protected override void CreateCombination<TEntity>(TEntity entity, Permission permission)
        {
            if (entity is IRole)
            {
                ReportingReportRolePermission rolePerm = this.parent.ReportingReportRolePermissions.Add();
                // Report role grants carry the role link themselves. A role that is not a
                // ReportingRole leaves it null.
                rolePerm.ReportingRole = entity as ReportingRole;
                rolePerm.Permission = permission;
            }
            else
            {
                ReportingReportUserPermission userPerm = this.parent.ReportingReportUserPermissions.Add();
                userPerm.AuthorizationObject = entity as AuthorizationObject;
                userPerm.Permission = permission;
            }
        }

		protected override Permissions GetEffective(IRole role)
		{
            return parent.GetEffectivePermissions(role as ReportingRole, true);
		}

		protected override Permissions GetEffective(IGroup group)
		{
			return this.parent.GetEffectivePermissions(group as AuthorizationObject, true);
		}

		protected override Permissions GetEffective(IUser user)
		{
			return this.parent.GetEffectivePermissions(user as AuthorizationObject, true);
		}
	}


    /// <summary>
    /// Permissions on a book folder, with role and user grants stored on the book folder itself.
    /// </summary>
    class BookFolderPermissions : ObjectPermissions<ReportingBookFolder, ReportingBookFolderRolePermission, ReportingBookFolderUserPermission>
	{
        public BookFolderPermissions(ISecuritySubSystem security, ReportingBookFolder folder)
			: base(security, folder) { }

		public override SecurityObject Type
		{
			get { return SecurityObject.BookFolder; }
		}

		protected override DataCollectionBase RolePermissionsData
		{
            get { return this.parent.ReportingBookFolderRolePermissions; }
		}

		protected override DataCollectionBase UserPermissionsData
		{
            get { return this.parent.ReportingBookFolderUserPermissions; }
		}

		protected override DataCollectionBase RolePermissionsTrash
		{
            get { return this.parent.ReportingBookFolderRolePermissions.RummageTrashcan(); }
		}

		protected override DataCollectionBase UserPermissionsTrash
		{
            get { return this.parent.ReportingBookFolderUserPermissions.RummageTrashcan(); }
		}

        internal override IRole GetEntity(ReportingBookFolderRolePermission combination)
		{
			return combination.ReportingRole as IRole;
		}

        internal override IUser GetEntity(ReportingBookFolderUserPermission combination)
		{
			return combination.AuthorizationObject as IUser;
		}

        internal override IPermission GetPermission(ReportingBookFolderRolePermission combination)
		{
			return combination.Permission as IPermission;
		}

        internal override IPermission GetPermission(ReportingBookFolderUserPermission combination)
		{
			return combination.Permission as IPermission;
		}

		protected override string[] PreclaimList
		{
			get
			{
				return new string[] { 
					ReportingBookFolderRolePermission.ObjectName(), 
					ReportingBookFolderUserPermission.ObjectName() };
			}
		}

		protected override AlnoLix.Tree.Reporting Catalog
		{
			// A book folder reaches its catalog directly through Reporting.
			get { return this.parent.Reporting; }
		}

        protected override void CreateCombination<TEntity>(TEntity entity, Permission permission)
        {
            if (entity is IRole)
            {
                ReportingBookFolderRolePermission rolePerm = this.parent.ReportingBookFolderRolePermissions.Add();
                // Book folder role grants carry the role link themselves. A role that is not a
                // ReportingRole leaves it null.
                rolePerm.ReportingRole = entity as ReportingRole;
                rolePerm.Permission = permission;
            }
            else
            {
                ReportingBookFolderUserPermission userPerm = this.parent.ReportingBookFolderUserPermissions.Add();
                userPerm.AuthorizationObject = entity as AuthorizationObject;
                userPerm.Permission = permission;
            }
        }

		protected override Permissions GetEffective(IRole role)
		{
            return parent.GetEffectivePermissions(role as ReportingRole, true);
		}

		protected override Permissions GetEffective(IGroup group)
		{
			return this.parent.GetEffectivePermissions(group as AuthorizationObject, true);
		}

		protected override Permissions GetEffective(IUser user)
		{
			return this.parent.GetEffectivePermissions(user as AuthorizationObject, true);
		}
	}

	/// <summary>
	/// Permissions on a book, with role and user grants stored on the book itself.
	/// </summary>
	class BookPermissions : ObjectPermissions<ReportingBook, ReportingBookRolePermission, ReportingBookUserPermission>
	{
		public BookPermissions(ISecuritySubSystem security, ReportingBook book)
			: base(security, book) { }

		public override SecurityObject Type
		{
			get { return SecurityObject.Book; }
		}

		protected override DataCollectionBase RolePermissionsData
		{
			get { return this.parent.ReportingBookRolePermissions; }
		}

		protected override DataCollectionBase UserPermissionsData
		{
			get { return this.parent.ReportingBookUserPermissions; }
		}

		protected override DataCollectionBase RolePermissionsTrash
		{
			get { return this.parent.ReportingBookRolePermissions.RummageTrashcan(); }
		}

		protected override DataCollectionBase UserPermissionsTrash
		{
			get { return this.parent.ReportingBookUserPermissions.RummageTrashcan(); }
		}

		internal override IRole GetEntity(ReportingBookRolePermission combination)
		{
			return combination.ReportingRole as IRole;
		}

		internal override IUser GetEntity(ReportingBookUserPermission combination)
		{
			return combination.AuthorizationObject as IUser;
		}

		internal override IPermission GetPermission(ReportingBookRolePermission combination)
		{
			return combination.Permission as IPermission;
		}

		internal override IPermission GetPermission(ReportingBookUserPermission combination)
		{
			return combination.Permission as IPermission;
		}

		protected override string[] PreclaimList
		{
			get
			{
				return new string[] { 
					ReportingBookRolePermission.ObjectName(), 
					ReportingBookUserPermission.ObjectName() };
			}
		}

		protected override AlnoLix.Tree.Reporting Catalog
		{
			// A book reaches its catalog through its parent book folder. This getter depends on
			// ReportingParentBookFolder being set.
			get { return this.parent.ReportingParentBookFolder.Reporting; }
		}

        protected override void CreateCombination<TEntity>(TEntity entity, Permission permission)
        {
            if (entity is IRole)
            {
                ReportingBookRolePermission rolePerm = this.parent.ReportingBookRolePermissions.Add();
                // Book role grants carry the role link themselves. A role that is not a
                // ReportingRole leaves it null.
                rolePerm.ReportingRole = entity as ReportingRole;
                rolePerm.Permission = permission;
            }
            else
            {
                ReportingBookUserPermission userPerm = this.parent.ReportingBookUserPermissions.Add();
                userPerm.AuthorizationObject = entity as AuthorizationObject;
                userPerm.Permission = permission;
            }
        }

		protected override Permissions GetEffective(IRole role)
		{
            return parent.GetEffectivePermissions(role as ReportingRole, true);
		}

		protected override Permissions GetEffective(IGroup group)
		{
			return this.parent.GetEffectivePermissions(group as AuthorizationObject, true);
		}

		protected override Permissions GetEffective(IUser user)
		{
			return this.parent.GetEffectivePermissions(user as AuthorizationObject, true);
		}
	}
}
