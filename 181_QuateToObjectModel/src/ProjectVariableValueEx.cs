/*
 * Wraps one user-owned project variable value as an IVariableValue repository object. Writing
 * Value checks the record out, stores the text in Content and then tells the owning
 * ProjectVariableEx through OnValueSet. Refresh, Update and Delete finish their work before
 * raising their events.
 */
using System;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.CommonObjectModel;

namespace QuateTo.ObjectModel
{
	internal sealed class ProjectVariableValueEx : ProjectVariableValue, IVariableValue, IRepositoryObject, IRepositoryObjectServiceProvider
	{
		#region Constructor
		public ProjectVariableValueEx(DataCollectionBase parent)
			: base(parent, false)
		{
		}
		#endregion
		#region IVariableValue

		/// <summary>
		/// Access rights come from the project of the owning variable, not from the value itself.
		/// </summary>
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
			// Gives null when the authorization object is not an ISecurityEntity.
			get { return AuthorizationObject as ISecurityEntity; }
		}

		public string Value
		{
			get { return Content; }
			// Content is set before OnValueSet, so the owning variable sees the new text; the
			// owner is cast to ProjectVariableEx.
			set
			{
				DWCoreObjectUpdater.CheckOut(this);
				Content = value;
				(ProjectVariable as ProjectVariableEx).OnValueSet(this);
			}
		}
		/// <summary>
		/// User values are never reported as the default.
		/// </summary>
		public bool IsDefault
		{
			get { return false; }
		}

		#region Events

		public bool Refresh()
		{
			Refresh(true);
			if (Refreshed != null)
				Refreshed(this, EventArgs.Empty);
			return true;
		}

		public bool Update()
		{
			AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(this);
			if (Updated != null)
				Updated(this, EventArgs.Empty);
			return true;
		}

		public bool Delete()
		{
			AlnoLix.ObjectModel.DWCoreObjectUpdater.Delete(this, new String[] { ObjectName() });
			if (Deleted != null)
				Deleted(this, EventArgs.Empty);
			return true;
		}

		/// <summary>
		/// Occurs when variable value is refreshed.
		/// </summary>
		public event EventHandler<EventArgs> Refreshed;

		/// <summary>
		/// Occurs when variable value is updated.
		/// </summary>
		public event EventHandler<EventArgs> Updated;

		/// <summary>
		/// Occurs when variable value is deleted.
		/// </summary>
		public event EventHandler<EventArgs> Deleted;

		#endregion
		#region IRepositoryObject Members

		Guid IRepositoryObject.ID
		{
			get { return this.ID; }
		}

		#endregion

		#region IRepositoryObjectServiceProvider Members

		/// <summary>
		/// No special services here; every request goes to the standard services of
		/// ProjectVariableValue.
		/// </summary>
		public T Service<T>() where T : class
		{
			return this.StandardServices<T>(typeof(ProjectVariableValue));
		}

		#endregion

		#endregion
	}
}
