/*
 * Presents a project variable's user values and role values as one IVariableValues list. User
 * values always come first and role values follow, both in the integer indexer and in enumeration.
 * Lookups by Guid or by owner search the two collections. Add builds a new row inside a
 * transaction that covers both object types. The wrapper holds no values of its own, so every call
 * reads the variable's current collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;
using EltaNor.CommonObjectModel;
using QuateTo.Tools;
using EltaNor.Common;

namespace QuateTo.ObjectModel
{
    internal sealed class ProjectVariableValuesEx : IVariableValues
    {
        public ProjectVariableValuesEx(ProjectVariable variable)
        {
            this.parent = variable;
        }

        /// <summary>
        /// The count is the two collections added together, for example 3 user values plus 2 role
        /// values gives 5.
        /// </summary>
        public int Count
        {
            get { return this.parent.ProjectVariableValues.Count + this.parent.ProjectVariableRoleValues.Count; }
        }

        public CollectionPermissionAccess Permission
        {
            get { return this.parent.Project.GetChildrenPermissions(); }
        }

        public IVariableValue this[int index]
        {
            get
            {
                // With 3 user values and 2 role values, index 1 gives user value 1, index 4 gives
                // role value 1, and index 5 or more gives null.
                if (index < this.parent.ProjectVariableValues.Count)
                    return this.parent.ProjectVariableValues[index] as IVariableValue;
                else if (index < this.Count)
                    return this.parent.ProjectVariableRoleValues[index - this.parent.ProjectVariableValues.Count] as IVariableValue;
                return null;
            }
        }
        public IVariableValue this[Guid guid]
        {
            get
            {
                // The user collection is searched first; the role collection is tried only when
                // that gives null.
                return this.parent.ProjectVariableValues[guid] as IVariableValue ??
                    this.parent.ProjectVariableRoleValues[guid] as IVariableValue;
            }
        }
        public IVariableValue this[ISecurityEntity owner]
        {
            get
            {
                // Role owners match on ProjectOrModelRoleID and user owners match on
                // AuthorizationObjectID. Any other owner type gives null.
                if (owner.Type == SecurityEntityType.Role)
                    return this.parent.ProjectVariableRoleValues.Values<ProjectVariableRoleValueEx>().
                        FirstOrDefault(v => v.ProjectOrModelRoleID == owner.ID);

                else if (owner.Type == SecurityEntityType.User)
                    return this.parent.ProjectVariableValues.Values<ProjectVariableValueEx>().
                        FirstOrDefault(v => v.AuthorizationObjectID == owner.ID);

                return null;
            }
        }
        /// <summary>
        /// Both collections are reloaded before Refreshed is raised.
        /// </summary>
        public bool Refresh()
        {
            this.parent.ProjectVariableValues.Refresh(true);
            this.parent.ProjectVariableRoleValues.Refresh(true);

            if (this.Refreshed != null)
                this.Refreshed(this, new EventArgs());
            return true;
        }

        public event EventHandler<EventArgs> Refreshed;

        /// <summary>
        /// Gives null when the owner is null or is neither a user nor a role.
        /// </summary>
        public IVariableValue Add(ISecurityEntity owner, string value)
        {
            if(owner == null)
                return null;
            if (owner.Type != SecurityEntityType.User && owner.Type != SecurityEntityType.Role)
                return null;
                return AddInternal(owner, value);
        }

        
		private IVariableValue AddInternal(ISecurityEntity owner, string value)
		{
			try
			{
				// The transaction names both object types, so either kind of row can be written
				// inside it.
				parent.Root().BeginTransaction(ProjectVariableRoleValue.ObjectName(), ProjectVariableValue.ObjectName());
				DataObjectBase row;
				if (owner.Type == SecurityEntityType.User)
				{
					var variableValue = parent.ProjectVariableValues.Add();
					// User values link to the owner's AuthorizationObject service, while role
					// values below link to its ReportingRole service.
					variableValue.AuthorizationObject = owner.Service<AuthorizationObject>();
					variableValue.Content = value;
					row = variableValue;
				}
				else if (owner.Type == SecurityEntityType.Role)
				{
					var variableRoleValue = parent.ProjectVariableRoleValues.Add();
					variableRoleValue.ProjectOrModelRole = owner.Service<ReportingRole>();
					variableRoleValue.Content = value;
					row = variableRoleValue;
				}
				else
					return null;

				// The new row is written before the commit. Any exception rolls the transaction
				// back, and Add then gives null.
				DWCoreObjectUpdater.Update(row);
				parent.Root().CommitTransaction();
				return row as IVariableValue;
			}
			catch (Exception)
			{
				parent.Root().RollbackTransaction();
			}
			return null;
		}

        /// <summary>
        /// Yields user values first, then role values, in the same order as the integer indexer.
        /// </summary>
        public IEnumerator<IVariableValue> GetEnumerator()
        {
            foreach (IVariableValue value in this.parent.ProjectVariableValues.Values<IVariableValue>())
                yield return value;
            foreach (IVariableValue value in this.parent.ProjectVariableRoleValues.Values<IVariableValue>())
                yield return value;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #region Fields
        private ProjectVariable parent;

        #endregion
    }
}
