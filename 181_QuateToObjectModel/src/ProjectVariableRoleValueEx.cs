/*
 * Wraps one role-specific value of a project variable as a repository object. The value is the
 * stored Content, the owner is the project role, and permissions come from the variable's project.
 */
using System;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace QuateTo.ObjectModel
{
	/// <summary>
	/// A variable value set for a project role; the value without a role is the variable's global
	/// (default) value.
	/// </summary>
	internal sealed class ProjectVariableRoleValueEx : ProjectVariableRoleValue, IVariableValue, IRepositoryObject, IRepositoryObjectServiceProvider
	{
		public ProjectVariableRoleValueEx(DataCollectionBase parent)
			: base(parent, false)
		{
		}

		public ObjectPermissionAccess Permission
		{
			get { return ProjectVariable.Project.GetChildPermissions(); }
		}

		public bool IsDeleted
		{
			get { return DWCoreObjectUpdater.IsDeleted(this); }
		}

		public ISecurityEntity Owner
		{
			// Null when no role is set or when the role is not an ISecurityEntity.
			get { return ProjectRole as ISecurityEntity; }
		}

		public string Value
		{
			get { return Content; }
			set
			{
				// Checks the object out before the content changes, then tells the owning variable
				// that this value was set.
				DWCoreObjectUpdater.CheckOut(this);
				Content = value;
				(ProjectVariable as ProjectVariableEx).OnValueSet(this);
			}
		}

		public bool Refresh()
		{
			Refresh(true);
			if (Refreshed != null)
				Refreshed(this, EventArgs.Empty);
			return true;
		}

		public bool Update()
		{
			DWCoreObjectUpdater.Update(this);
			if (Updated != null)
				Updated(this, EventArgs.Empty);
			return true;
		}

		public bool Delete()
		{
			// Only this object's own kind is named for the delete.
			DWCoreObjectUpdater.Delete(this, new String[] { ObjectName() });
			if (Deleted != null)
				Deleted(this, EventArgs.Empty);
			return true;
		}

		public event EventHandler<EventArgs> Refreshed;

		public event EventHandler<EventArgs> Updated;

		public event EventHandler<EventArgs> Deleted;

		Guid IRepositoryObject.ID
		{
			get { return this.ID; }
		}

		public T Service<T>() where T : class
		{
			return this.StandardServices<T>(typeof(ProjectVariableRoleValue));
		}
	}
}
