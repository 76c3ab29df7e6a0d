using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuateTo.Tools;
using EltaNor.Common;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;
#if ELTANOR_OBJECTMODEL
using EltaNor.ObjectModel;
#endif
using EltaNor.CommonObjectModel;

namespace EltaNor.SecurityObjectModel
{
	#region ProjectPermissions

/// <summary>
/// Project permissions: role grants live under each project role, and user grants in the project's
/// own user permission list.
/// </summary>
internal class ProjectPermissions : ObjectPermissions<Project, ProjectRolePermission, ProjectUserPermission>
{
	#region construction

	public ProjectPermissions(ISecuritySubSystem security, Project project) : base(security, project)
	{
	}

	#endregion

	#region overrides

	public override SecurityObject Type
	{
		get { return SecurityObject.Project; }
	}
	protected override DataCollectionBase UserPermissionsData
	{
		get { return parent.ProjectUserPermissions; }
	}
	protected override DataCollectionBase UserPermissionsTrash
	{
		get { return parent.ProjectUserPermissions.RummageTrashcan(); }
	}
	internal override IRole GetEntity(ProjectRolePermission combination)
	{
		return combination.ProjectRole as IRole;
	}
	internal override IUser GetEntity(ProjectUserPermission combination)
	{
		return combination.AuthorizationObject as IUser;
	}
	internal override IPermission GetPermission(ProjectRolePermission combination)
	{
		return combination.Permission as IPermission;
	}
	internal override IPermission GetPermission(ProjectUserPermission combination)
	{
		return combination.Permission as IPermission;
	}
	protected override string[] PreclaimList
	{
		// The object names of both permission kinds this class handles.
		get { return new string[] { ProjectRolePermission.ObjectName(), ProjectUserPermission.ObjectName() }; }
	}
	protected override IEnumerable<ProjectRolePermission> RolePerms
	{
		// Flattens the permission lists of every project role into one sequence.
		get { return parent.ProjectRoles.Values<ProjectRole>().SelectMany(role => role.ProjectRolePermissions.Values<ProjectRolePermission>()); }
	}
	protected override IEnumerable<ProjectRolePermission> RolePermsTrash
	{
		get
		{
			// A role's trash can be null, so that role adds nothing here; the rest of the roles
			// are still listed.
			return parent.ProjectRoles.Values<ProjectRole>().SelectMany(
				role => role.ProjectRolePermissions.RummageTrashcan() == null ? Enumerable.Empty<ProjectRolePermission>() : role.ProjectRolePermissions.RummageTrashcan().Values<ProjectRolePermission>());
		}
	}
	/// <summary>
	/// Each role's permission list is reloaded first, then the project-wide user permissions.
	/// </summary>
	protected override void RefreshInternal()
	{
		foreach (ProjectRole role in parent.ProjectRoles)
			role.ProjectRolePermissions.Refresh(true);

		parent.ProjectUserPermissions.Refresh(true);
	}
	protected override void CreateCombination<TEntity>(TEntity entity, Permission permission)
	{
		// An IRole entity is looked up among this project's roles by ID. Any other entity is
		// stored as a user permission.
		if (entity is IRole)
			parent.ProjectRoles[entity.ID].ProjectRolePermissions.Add().Permission = permission;
		else
		{
			ProjectUserPermission pup = parent.ProjectUserPermissions.Add();
			pup.AuthorizationObject = entity as AuthorizationObject;
			pup.Permission = permission;
		}
	}
	protected override Permissions GetEffective(IRole role)
	{
		return parent.GetEffectivePermissions(role as ProjectRole, true);
	}
	protected override Permissions GetEffective(IGroup group)
	{
		// Groups and users both resolve through the AuthorizationObject overload.
		return parent.GetEffectivePermissions(group as AuthorizationObject, true);
	}
	protected override Permissions GetEffective(IUser user)
	{
		return parent.GetEffectivePermissions(user as AuthorizationObject, true);
	}

	#endregion
}
	#endregion

	#region RoleEx classes

/// <summary>
/// Wraps a repository role so it can act as a role and security entity. Other role kinds follow the
/// same pattern below.
/// </summary>
internal class RepositoryRoleEx : RepositoryRole, IRole, ISecurityEntity, IRepositoryObjectServiceProvider
{
	public RepositoryRoleEx(DataCollectionBase parent, bool readOnly)
		: base(parent, readOnly)
	{
	}
	public SecurityEntityType Type
	{
		get { return SecurityEntityType.Role; }
	}
	public RoleType RoleType
	{
		get { return RoleType.Repository; }
	}
	public T Service<T>() where T : class
	{
		// Services are resolved against the base type, not this wrapper type.
		return this.StandardServices<T>(typeof(RepositoryRole));
	}
	public override string ToString()
	{
		return Name;
	}
	#region ISecurityEntity.ID

	/// <summary>
	/// Explicit implementation returning the base role's values, so ISecurityEntity callers see the
	/// stored ID, name and description.
	/// </summary>
	System.Guid ISecurityEntity.ID
	{
		get { return base.ID; }
	}

	#endregion

	#region ISecurityEntity.Name

	string ISecurityEntity.Name
	{
		get { return base.Name; }
	}

	#endregion

	#region ISecurityEntity.Description

	string ISecurityEntity.Description
	{
		get { return base.Description; }
	}
	#endregion
}

internal class ProjectRoleEx : ProjectRole, IRole, ISecurityEntity, IRepositoryObjectServiceProvider
{
	public ProjectRoleEx(DataCollectionBase parent, bool readOnly)
		: base(parent, readOnly)
	{
	}
	public SecurityEntityType Type
	{
		get { return SecurityEntityType.Role; }
	}
	public RoleType RoleType
	{
		get { return RoleType.Project; }
	}
	public T Service<T>() where T : class
	{
		return this.StandardServices<T>(typeof(ProjectRole));
	}
	public override string ToString()
	{
		return Name;
	}
	#region ISecurityEntity.ID

	System.Guid ISecurityEntity.ID
	{
		get { return base.ID; }
	}

	#endregion

	#region ISecurityEntity.Name

	string ISecurityEntity.Name
	{
		get { return base.Name; }
	}

	#endregion

	#region ISecurityEntity.Description

	string ISecurityEntity.Description
	{
		get { return base.Description; }
	}
	#endregion
}

internal class ReportingRoleEx : ReportingRole, IRole, ISecurityEntity, IRepositoryObjectServiceProvider
{
	public ReportingRoleEx(DataCollectionBase parent, bool readOnly)
		: base(parent, readOnly)
	{
	}
	public SecurityEntityType Type
	{
		get { return SecurityEntityType.Role; }
	}
	public RoleType RoleType
	{
		get { return RoleType.Reporting; }
	}
	public T Service<T>() where T : class
	{
		return this.StandardServices<T>(typeof(ReportingRole));
	}
	public override string ToString()
	{
		return Name;
	}
	#region ISecurityEntity.ID

	System.Guid ISecurityEntity.ID
	{
		get { return base.ID; }
	}

	#endregion

	#region ISecurityEntity.Name

	string ISecurityEntity.Name
	{
		get { return base.Name; }
	}

	#endregion

	#region ISecurityEntity.Description

	string ISecurityEntity.Description
	{
		get { return base.Description; }
	}
	#endregion
}

	#endregion
}
