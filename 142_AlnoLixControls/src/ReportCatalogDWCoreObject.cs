using System;
using System.Collections;
using System.Collections.Generic;

using QuateTo.Tools;
using QuateTo.Resources;
using AlnoLix.Tree;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Controls
{
    /// <summary>
    /// The representation of a report catalog object in DWCoreControls (View/Object Permission).
    /// </summary>
    public sealed class ReportCatalogDWCoreObject : DWCoreObject
    {
        private Reporting m_refReporting = null;

        public ReportCatalogDWCoreObject(Reporting reporting)
            : base(reporting.Root())
        {
            m_refReporting = reporting;
        }

        /// <summary>
        /// Gets the registered applications assigned to the specified permission of the role.
        /// </summary>
        public override ArrayList GetPermissionAssignedApplications(object objrole, Permission p)
        {
            ArrayList applications = new ArrayList();
            ReportingRole objRole = (ReportingRole)objrole;
            ReportingRolePermission rolePermission = null;

            foreach (ReportingRolePermission aRolePermission in objRole.ReportingRolePermissions)
            {
                if (aRolePermission.PermissionID == p.ID)
                {
                    rolePermission = aRolePermission;
                    break;
                }
            }

            // A role that does not hold the permission yields an empty list, not null.
            if (rolePermission != null)
            {
                foreach (ReportingRegisterredRolePermission registerredRolePermission in rolePermission.ReportingRoleRegisterredRolePermissions)
                {
                    RegisterredApplication application = registerredRolePermission.RegisterredApplication;
                    if (!applications.Contains(application))
                        applications.Add(application);
                }
            }

            return applications;
        }

        /// <summary>
        /// Sets the registered applications assigned to the specified permission of the role.
        /// </summary>
        /// <returns>False if the changes were rolled back.</returns>
        public override bool SetPermissionAssignedApplications(object objrole, Permission p, ArrayList selectedObjects)
        {
            bool success = true;
            // applicationsToAdd is the caller's list itself, not a copy; the matching entries
            // removed below are gone from selectedObjects when this method returns.
            ArrayList applicationsToAdd = selectedObjects;
            ReportingRole objRole = (ReportingRole)objrole;
            ReportingRolePermission rolePermission = null;

            foreach (ReportingRolePermission aRolePermission in objRole.ReportingRolePermissions)
            {
                if (aRolePermission.PermissionID == p.ID)
                {
                    rolePermission = aRolePermission;
                    break;
                }
            }

            // If the role does not hold the permission nothing is changed and true is returned.
            if (rolePermission != null)
            {
                m_refDWCoreRoot.BeginTransaction();
                try
                {
                    // The assignments are copied out first because deleting while enumerating the
                    // live collection would change it under the loop.
                    List<ReportingRegisterredRolePermission> existingPermissions = new List<ReportingRegisterredRolePermission>();
                    foreach (ReportingRegisterredRolePermission registerredRolePermission in rolePermission.ReportingRoleRegisterredRolePermissions)
                    {
                        existingPermissions.Add(registerredRolePermission);
                    }

                    // Applications already assigned and still selected are dropped from the add
                    // list, so only new selections are created and only deselected ones are
                    // deleted.
                    foreach (ReportingRegisterredRolePermission registerredRolePermission in existingPermissions)
                    {
                        RegisterredApplication application = registerredRolePermission.RegisterredApplication;
                        if (applicationsToAdd.Contains(application))
                        {
                            applicationsToAdd.Remove(application);
                        }
                        else
                        {
                            registerredRolePermission.Checkout(true);
                            registerredRolePermission.Delete(true);
                            registerredRolePermission.Checkin(true);
                        }
                    }

                    foreach (RegisterredApplication application in applicationsToAdd)
                    {
                        ReportingRegisterredRolePermission newRolePermission = rolePermission.ReportingRoleRegisterredRolePermissions.Add();
                        newRolePermission.RegisterredApplication = application;
                        newRolePermission.Checkin(true);
                    }

                    // After the edit, the change is kept only if the current user still has both
                    // View and Administer on this reporting; otherwise the whole transaction is
                    // undone and false is returned.
                    if (m_refReporting.GetInheritedPermission(PermissionID.ObjectPermission.View) &&
                        m_refReporting.GetInheritedPermission(PermissionID.ObjectPermission.Administer))
                    {
                        m_refDWCoreRoot.CommitTransaction();
                    }
                    else
                    {
                        success = false;
                        m_refDWCoreRoot.RollbackTransaction();
                    }
                }
                catch (Exception ex)
                {
                    success = false;
                    m_refDWCoreRoot.RollbackTransaction();
                    // Rethrowing with "throw ex" resets the stack trace to this line.
                    throw ex;
                }
            }

            return success;
        }


        //---------------------------------------------------------------------
        // Permission viewer support
        //---------------------------------------------------------------------

        /// <summary>
        /// Gets a display name for the reporting (used in permission browser).
        /// </summary>
        public override string GetHeaderDisplayText()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Header_ReportCatalog");
        }

        /// <summary>
		/// Activates fast load for permission management.
		/// </summary>
        public override void ActivateFastLoad()
        {
            IDWCoreFastLoad Loader = m_refDWCoreRoot.ActivateFastLoad();
            if (Loader != null)
            {
                // Shared tables are loaded in full first; the reporting and its role children are
                // then loaded only for this reporting's ID.
                string[] DTentities = { AuthorizationObject.ObjectName(), AuthorizationObjectType.ObjectName(), 
                                        Permission.ObjectName(), RegisterredApplication.ObjectName() };
                Loader.Load(false, DTentities);

                // now load the reporting
                IDWCoreFastLoadDirectives[] Directives = new IDWCoreFastLoadDirectives[1];
                Directives[0] = Loader.CreateDirectives();
                Directives[0].ObjectType = Reporting.ObjectName();
                // The ID is upper-cased for the where clause, for example a GUID "ab12..." becomes
                // 'AB12...'.
                Directives[0].WhereClause = string.Format("@@ID='{0}'", m_refReporting.ID.ToString().ToUpper());

                // now add a list of children to load
                Directives[0].ChildTypes = new IDWCoreFastLoadChild[4];
                Directives[0].ChildTypes[0] = Loader.CreateChild(ReportingRole.ObjectName(), string.Empty);
                Directives[0].ChildTypes[1] = Loader.CreateChild(ReportingRolePermission.ObjectName(), string.Empty);
                Directives[0].ChildTypes[2] = Loader.CreateChild(ReportingRoleAuthorizationObject.ObjectName(), string.Empty);
                Directives[0].ChildTypes[3] = Loader.CreateChild(ReportingRegisterredRolePermission.ObjectName(), string.Empty);

                // do the fast load
                Loader.LoadPartial(Directives);

                // load data for StaticInitial option (for reporting roles)
                string[] tables = { "sObjStatic", "sObjInitial" };
                // These tables feed the static and initial flags that the roles filter reads in
                // GetRoles.
                Loader.LoadTables(tables);
            }
        }
        
        /// <summary>
        /// Gets the ID of the specified role.
        /// </summary>
        public override Guid GetRoleID(object role)
        {
            return (role as ReportingRole).ID;
        }

		/// <summary>
		/// Deletes the specified role.
		/// </summary>
		/// <remarks>
		/// When an exception occurs during the deletion operation the application is 
		/// responsible to get back listed to the original collection and possibly use 
		/// "Refresh" (Torvodex.Tree.DataObjectBase.Refresh) if desired. 
		/// </remarks>
		/// <exception cref="System.Exception">See method Checkout, Delete for possible 
		/// exceptions.</exception>
		public override void DeleteRole(object role)
		{
			ReportingRole objRole = role as ReportingRole;

			m_refDWCoreRoot.BeginTransaction();
			try
			{
				// Always takes index 0 because each delete removes the entry from the collection;
				// the loop ends when the collection is empty.
				while (objRole.ReportingRolePermissions.Count > 0)
				{
					ReportingRolePermission roleGroupPermission = objRole.ReportingRolePermissions[0];

					roleGroupPermission.Checkout(true);
					roleGroupPermission.Delete(true);
					roleGroupPermission.Checkin(true);
				}

				// Member assignments are removed separately before the role itself, inside the
				// same transaction, so a failure leaves nothing half deleted.
				while (objRole.ReportingRoleAuthorizationObjects.Count > 0)
				{
					ReportingRoleAuthorizationObject roleAuthorizationObject = objRole.ReportingRoleAuthorizationObjects[0];

					roleAuthorizationObject.Checkout(true);
					roleAuthorizationObject.Delete(true);
					roleAuthorizationObject.Checkin(true);
				}

				// The role and its children are checked out, deleted and checked in recursively as
				// the last step of the transaction.
				objRole.CheckoutRecursive(false, true);
				objRole.DeleteRecursive(true);
				objRole.CheckinRecursive(true);

				m_refDWCoreRoot.CommitTransaction();
			}
			catch (Exception ex)
			{
				m_refDWCoreRoot.RollbackTransaction();
				throw ex;
			}
		}

		/// <summary>
		/// Removes the specified permission from the role object.
		/// </summary>
		public override void UnassignPermissionFromRole(Permission permission, object role)
		{
			ReportingRole objRole = role as ReportingRole;

			foreach (ReportingRolePermission rolePermission in objRole.ReportingRolePermissions)
			{
				if (rolePermission.PermissionID == permission.ID)
				{
					try
					{
						rolePermission.Checkout(true);
						rolePermission.Delete(true);
						rolePermission.Checkin(true);
					}
					catch (Exception ex)
					{
						rolePermission.UndoCheckout(false);
						throw ex;
					}

					// Only the first matching assignment is removed; returning here also avoids
					// enumerating a collection that the delete has just changed.
					return;
				}
			}
		}

		/// <summary>
		/// Unassigns the specified authorization object from the role object.
		/// </summary>
		public override void UnassignAuthorizationObjectFromRole(AuthorizationObject authorizationObject, object role)
		{
			ReportingRole objRole = role as ReportingRole;

			foreach (ReportingRoleAuthorizationObject roleAuthorizationObject in objRole.ReportingRoleAuthorizationObjects)
			{
				if (roleAuthorizationObject.AuthorizationObjectID == authorizationObject.ID)
				{
					try
					{
						roleAuthorizationObject.Checkout(true);
						roleAuthorizationObject.Delete(true);
						roleAuthorizationObject.Checkin(true);
					}
					catch (Exception ex)
					{
						roleAuthorizationObject.UndoCheckout(false);
						throw ex;
					}

					// Only the first matching member is removed; returning avoids continuing over
					// the changed collection.
					return;
				}
			}
		}

		/// <summary>
		/// Gets unassigned roles assigned to the specified permission. 
		/// </summary>
		/// <returns>Empty ArrayList if all roles are assigned to the specified permission.</returns>
		public override ArrayList GetPermissionUnassignedRoles(Permission p)
		{
			ArrayList assignedRoles = GetPermissionRoles(p);
			ArrayList unassignedRoles = new ArrayList();
			// Roles are refreshed so roles added by others since the last load are offered too.
			m_refReporting.ReportingRoles.Refresh(true);

			foreach (ReportingRole role in m_refReporting.ReportingRoles)
			{
				if (!assignedRoles.Contains(role))
					unassignedRoles.Add(role);
			}

			return unassignedRoles;
		}

		/// <summary>
		/// Gets a bool to indicate whether the specified permission is assigned to the specified role.
		/// </summary>
		public override bool IsPermissionAssignedToRole(Permission p, object role)
		{
			ReportingRole objRole = role as ReportingRole;

			foreach (ReportingRolePermission rolePermission in objRole.ReportingRolePermissions)
			{
				if (rolePermission.PermissionID == p.ID)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the unassigned authorization objects of the specified role object.
		/// </summary>
		public override ArrayList GetRoleUnassignedAuthorizationObjects(object role)
		{
			ArrayList assignedAuthorizationObjects = GetRoleAuthorizationObjects(role);
			ArrayList unassignedAuthorizationObjects = new ArrayList();
			m_refDWCoreRoot.AuthorizationObjects.Refresh(true);

			foreach (AuthorizationObject authorizationObject in m_refDWCoreRoot.AuthorizationObjects)
			{
				// Inactive authorization objects are never offered for assignment.
				if (!assignedAuthorizationObjects.Contains(authorizationObject) && authorizationObject.Active)
					unassignedAuthorizationObjects.Add(authorizationObject);
			}

			return unassignedAuthorizationObjects;
		}

		/// <summary>
		/// Gets the dialog title text of the assign permission dialog
		/// </summary>
		public override string GetDisplayName_AssignPermissionDialog_Title()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Title_AssignReportCatalogPermissions");
		}

		/// <summary>
		/// Gets the label text of the available objects list in the assign permission dialog
		/// </summary>
		public override string GetDisplayName_AssignPermissionDialog_AvailableObjects()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Label_AvailableReportCatalogPermissions");
		}

		/// <summary>
		/// Gets the label text of the selected objects list in the assign permission dialog
		/// </summary>
		public override string GetDisplayName_AssignPermissionDialog_SelectedObjects()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Label_SelectedReportCatalogPermissions");
		}

		/// <summary>
		/// Assigns the permissions to the roles.
		/// </summary>
		public override void AssignPermissionsToRoles(ArrayList permissions, ArrayList roles)
		{
			foreach (ReportingRole role in roles)
			{
				foreach (Permission permission in permissions)
				{
					// Pairs that already exist are skipped, so repeating the call adds no
					// duplicates.
					if (!IsPermissionAssignedToRole(permission, role))
					{
						ReportingRolePermission rolePermission = null;

						try
						{
							rolePermission = role.ReportingRolePermissions.Add();
						}
						catch (Exception ex)
						{
							throw ex;
						}

						rolePermission.ReportingRole = role;
						rolePermission.Permission = permission;

						try
						{
							rolePermission.Checkin(true);
						}
						catch (DWCoreDatabaseException ex)
						{
							// If the database reports the pair already exists, the new local entry
							// is discarded and the loop moves on instead of failing.
							if (ex.ErrorType == DWCoreDatabaseExceptionType.DWCORE_ERROR_ALREADY_EXISTS)
							{
								// ignore this object
								rolePermission.Delete(false);
								rolePermission.Checkin(false);
								continue;
							}

							rolePermission.UndoCheckout(false);
							throw ex;
						}
						catch (Exception ex)
						{
							rolePermission.UndoCheckout(false);
							throw ex;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the unassigned permissions of the specified role.
		/// </summary>
		public override ArrayList GetRoleUnassignedPermissions(object role)
		{
			ArrayList assignedPermissions = GetRolePermissions(role);
			ArrayList unassignedPermissions = new ArrayList();
			ArrayList permissions = GetPermissions();

			foreach (Permission permission in permissions)
			{
				if (!assignedPermissions.Contains(permission))
					unassignedPermissions.Add(permission);
			}

			return unassignedPermissions;
		}

		/// <summary>
		/// Gets a value indicating whether the specified object is a role.
		/// </summary>
		public override bool IsRole(object role)
		{
			return (role is ReportingRole);
		}

		/// <summary>
		/// Discards a check out operation of the role.
		/// </summary>
		public override void UndoeCheckoutRole(object role, bool throwException)
		{
			(role as ReportingRole).UndoCheckout(throwException);
		}

		/// <summary>
		/// Sets the name and the description of the role object in the tree. 
		/// </summary>
		/// <param name="name">Name to set for role.</param>
		/// <param name="description">Description to set for role.</param>
		public override void SetRoleNameDescription(object role, string name, string description)
		{
			(role as ReportingRole).Name = name;
			(role as ReportingRole).Description = description;
		}

		/// <summary>
		/// Sets the ranking property of the role object.
		/// </summary>
		public override void SetRoleRanking(object role, string ranking)
		{
			if ((ranking != null) && (ranking.Length > 0))
				(role as ReportingRole).ChildOrder = new DoubleValue(Convert.ToDouble(ranking),false);
			else
				(role as ReportingRole).ChildOrder = DoubleValue.NullValue;
		}

		/// <summary>
		/// Check in role object.
		/// </summary>
		/// <exception cref="System.Exception">See method Checkin for possible exceptions.</exception>
		public override void CheckinRole(object role)
		{
			(role as ReportingRole).Checkin(true);
		}

		/// <summary>
		/// Gets the title text of the role dialog
		/// </summary>
		public override string GetDialogTitleText_RoleProperties()
		{
			return AlnoLix.Resource.StringResource.Singleton.GetString("PermissionManagement_Title_ReportCatalogRoleProperties");
		}

		/// <summary>
		/// Check out role object.
		/// </summary>
		/// <exception cref="System.Exception">See method Checkout for possible exceptions.</exception>
		public override void CheckoutRole(object role)
		{
			(role as ReportingRole).Checkout(true);
		}

		/// <summary>
		/// Create new role on the database, return new role object.
		/// </summary>
		/// <exception cref="System.Exception">See method Add and Checkin for possible exceptions.</exception>
		public override object NewRole(string name, string description)
		{
			ReportingRole newRole = m_refReporting.ReportingRoles.Add();
			newRole.Name = name;
			newRole.Description = description;

			newRole.Checkin(true);

			return newRole;
		}

		/// <summary>
		/// Gets the maximum length of the role name property.
		/// </summary>
		public override int GetRolePropertyNameMaximumLength()
		{
			return DWCorePropertyAttributes.GetPropertyLength(ReportingRole.ObjectName(), "Name");
		}

		/// <summary>
		/// Gets the maximum length of the role description property.
		/// </summary> 
		public override int GetRolePropertyDescriptionMaximumLength()
		{
			return DWCorePropertyAttributes.GetPropertyLength(ReportingRole.ObjectName(), "Description");
		}

		/// <summary>
		/// Gets the dialog title text of the new role dialog
		/// </summary>
		public override string GetDialogTitleText_NewRole()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Title_NewReportCatalogRole");
		}

		/// <summary>
		/// Returns a list of all currently available Names of RoleMembers.
		/// </summary>
		public override ArrayList GetAvailableRoleNames(string NameNotInList)
		{
			ArrayList rolenames = new ArrayList();
			bool CheckNameNotInList;

			foreach (ReportingRole aRole in m_refReporting.ReportingRoles)
			{
				CheckNameNotInList = true;
				if(NameNotInList != null)
				{
					// Only a role whose name equals NameNotInList exactly is left out; null leaves
					// every name in.
					CheckNameNotInList = !(NameNotInList == aRole.Name);
				}
				if (CheckNameNotInList)
				{
					rolenames.Add(aRole.Name);
				}
			}

			return rolenames;
		}

		/// <summary>
		/// Gets a bool to indicate whether the specified authorization object is assigned to the
		/// specified role.
		/// </summary>
		public override bool IsAuthorizationObjectAssignedToRole(AuthorizationObject authorizationObject, object role)
		{
			ReportingRole objRole = role as ReportingRole;

			foreach (ReportingRoleAuthorizationObject roleAuthorizationObject in objRole.ReportingRoleAuthorizationObjects)
			{
				if (roleAuthorizationObject.AuthorizationObjectID == authorizationObject.ID)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the dialog title text of the assign reporting object dialog
		/// </summary>
		public override string GetDisplayName_AssignRoleDialog_Title()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Title_AssignReportCatalogRoles");
		}

		/// <summary>
		/// Gets the label text of the available objects list in the assign role dialog
		/// </summary>
		public override string GetDisplayName_AssignRoleDialog_AvailableObjects()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Label_AvailableReportCatalogRoles");
		}

		/// <summary>
		/// Gets the label text of the selected objects list in the assign role dialog
		/// </summary>
		public override string GetDisplayName_AssignRoleDialog_SelectedObjects()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Label_SelectedReportCatalogRoles");
		}

		/// <summary>
		/// Assigns the authorization objects to the roles.
		/// </summary>
		public override void AssignAuthorizationObjectsToRoles(ArrayList authorizationObjects, ArrayList roles)
		{
			foreach (ReportingRole role in roles)
			{
				foreach (AuthorizationObject authorizationObject in authorizationObjects)
				{
					if (!IsAuthorizationObjectAssignedToRole(authorizationObject, role))
					{
						ReportingRoleAuthorizationObject roleAuthorizationObject = null;

						try
						{
							roleAuthorizationObject = role.ReportingRoleAuthorizationObjects.Add();
						}
						catch (Exception ex)
						{
							throw ex;
						}

						roleAuthorizationObject.ReportingRole = role;
						roleAuthorizationObject.AuthorizationObject = authorizationObject;

						try
						{
							roleAuthorizationObject.Checkin(true);
						}
						catch (DWCoreDatabaseException ex)
						{
							if (ex.ErrorType == DWCoreDatabaseExceptionType.DWCORE_ERROR_ALREADY_EXISTS)
							{
								// ignore this object
								roleAuthorizationObject.Delete(false);
								roleAuthorizationObject.Checkin(false);
								continue;
							}

							roleAuthorizationObject.UndoCheckout(false);
							throw ex;
						}
						catch (Exception ex)
						{
							roleAuthorizationObject.UndoCheckout(false);
							throw ex;
						}

					}
				}
			}
		}

		/// <summary>
		/// Gets the roles the specified authorization object isn't assigned to.
		/// </summary>
		public override System.Collections.ArrayList GetAuthorizationObjectUnassignedRoles(AuthorizationObject ao)
		{
			ArrayList assignedRoles = GetAuthorizationObjectRoles(ao);
			ArrayList unassignedRoles = new ArrayList();
			m_refReporting.ReportingRoles.Refresh(true);

			foreach (ReportingRole role in m_refReporting.ReportingRoles)
			{
				if (!assignedRoles.Contains(role))
					unassignedRoles.Add(role);
			}

			return unassignedRoles;
		}

		/// <summary>
		/// Gets a value indicating whether the current user is administrator with respect to
		/// this project.
		/// </summary>
		public override bool IsAdministrator()
		{
			// The administrator check looks the reporting up again by ID through all projects and
			// asks it for the inherited Administer permission; if it is not found the answer is
			// false.
			Permission adminPermission = m_refDWCoreRoot.Permissions[PermissionID.ObjectPermission.Administer];

			foreach (Project aProject in m_refDWCoreRoot.Projects)
			{
				foreach (Reporting aReporting in aProject.Reportings)
				{
					if (aReporting.ID == m_refReporting.ID)
						return aReporting.GetInheritedPermission(adminPermission);
				}
			}

			return false;
		}

		/// <summary>
		/// Refresh role object.
		/// </summary>
		public override void RefreshRole(object role)
		{
			(role as ReportingRole).Refresh(true);
		}

		/// <summary>
		/// Get tootip text for toolbar button AssignRole.
		/// </summary>
		public override string GetToolbarButtonTooltipText_SsoObjects_AssignRole()
		{
			return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignReportCatalogRole");
		}

		/// <summary>
		/// Gets the tooltip text of the new role toolbarbutton.
		/// </summary>
		public override string GetToolbarButtonTooltipText_Roles_New()
		{
			return AlnoLix.Resource.StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_NewReportCatalogRole");
		}

		/// <summary>
		/// Gets the tooltip text of the new dorveren role toolbarbutton.
		/// </summary>
		public override string GetToolbarButtonTooltipText_Roles_NewDorveren()
		{
			return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_NewDorverenRole");
		}

		/// <summary>
		/// Gets the tooltip text of the assign permission toolbar button.
		/// </summary>
		public override string GetToolbarButtonTooltipText_Roles_AssignPermission()
		{
			return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignReportCatalogPermission");
		}

		/// <summary>
		/// Get tootip text for toolbar button AssignRole.
		/// </summary>
		public override string GetToolbarButtonTooltipText_Permissions_AssignRole()
		{
			return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignReportCatalogRole");
		}

		/// <summary>
		/// Gets the name of the role.
		/// </summary>
		public override string GetRoleName(object role)
		{
			return (role as ReportingRole).Name;
		}

		/// <summary>
		/// Gets the display name of the roles folder.
		/// </summary>
		public override string GetRolesFolderNodeDisplayName()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Node_ReportCatalogRoles");
		}

		/// <summary>
		/// Gets the description of the role.
		/// </summary>
		public override string GetRoleDescription(object role)
		{
			ReportingRole objRole = role as ReportingRole;
			if (objRole.Description == null )
				return string.Empty;

			return objRole.Description;
		}

		/// <summary>
		/// Gets the ranking of the report catalog role.
		/// </summary>
		public override string GetRoleRanking(object role)
		{
			ReportingRole objRole = role as ReportingRole;

			DoubleValue dValue = objRole.ChildOrder;
			if (!dValue.Null)
			{
				DoubleValue roleOrder = objRole.ChildOrder;
				// A ranking of zero is shown as empty, the same as no ranking, so both read back
				// as "" in the dialog.
				if (roleOrder.Value != 0)
				{
					return objRole.ChildOrder.Value.ToString();
				}
			}

			return "";
		}

		/// <summary>
		/// Gets a bool which indicates if the user needs to display role ranking.
		/// </summary>
		public override bool ShowRoleRanking()
		{
			return true;
		}

		///<summary>
		///Gets the name of the preferred role of the authorization object.
		///</summary>
		public override string GetAuthorizationObjectModelPreferredRole(AuthorizationObject ao)
		{
			if (m_refReporting != null)
			{
				for (int i = 0; i < m_refReporting.ReportingPreferredRoles.Count; i++)
				{
					if (m_refReporting.ReportingPreferredRoles[i].AuthorizationObjectID == ao.ID)
					{
						return m_refReporting.ReportingPreferredRoles[i].ReportingRole.Name;
					}
				}
			}

			return string.Empty;
		}

		///<summary>
		///Sets/removes the preferred role
		///</summary>
		public override void SetAuthorizationObjectModelPreferredRole(AuthorizationObject ao, string RoleName)
		{
			if (m_refReporting != null)
			{
				ReportingRole role = null;

				//get the current one
				if (m_refReporting.ReportingRoles.ContainsName(RoleName))
				{
					role = m_refReporting.ReportingRoles[RoleName];
				}

				bool doAdd = false;

				// At most one preferred role per authorization object is handled: the first match
				// is changed, deleted or kept, then the loop stops.
				for (int i = 0; i < m_refReporting.ReportingPreferredRoles.Count; i++)
				{
					if (m_refReporting.ReportingPreferredRoles[i].AuthorizationObjectID == ao.ID)
					{
						// doAdd here means an entry was found, so no new entry is added after the
						// loop.
						doAdd = true;

						ReportingPreferredRole preferredRole = m_refReporting.ReportingPreferredRoles[i];

						if (role != null)
						{
							if (preferredRole.ReportingRole.Name == RoleName) // no changes
							{
								break;
							}
							else
							{
								preferredRole.Checkout();
								preferredRole.ReportingRole = role;

								preferredRole.Checkin();

								break;
							}
						}
						else
						{
							preferredRole.Checkout();
							preferredRole.Delete();
							preferredRole.Checkin();

							break;
						}
					}
				}

				// A new preferred role is created only when none existed and the name matched a
				// role.
				if (!doAdd && role != null)
				{
					ReportingPreferredRole new_preferredRole = m_refReporting.ReportingPreferredRoles.Add();
					new_preferredRole.ReportingRole = role;
					new_preferredRole.AuthorizationObject = ao;

					new_preferredRole.Checkin();
				}
			}
		}

		///<summary>
		///Gets the effective permissions of the authorization object.
		///</summary>
		public override ArrayList GetEffectivePermissions(AuthorizationObject ao)
		{
			ArrayList perms = new ArrayList();

			Permissions permissions = m_refReporting.GetEffectivePermissions(ao, false);

			foreach(Permission p in permissions)
			{
				// Duplicates in the effective permissions are dropped, keeping the first
				// occurrence's order.
				if(!perms.Contains(p))
				{
					perms.Add(p);
				}    
			}

			return perms;
		}

		
		///<summary>
		///Gets the names of the effective roles of the authorization object.
		///</summary>
		public override ArrayList GetEffectiveRoleNames(AuthorizationObject ao)
		{
			ArrayList roleNames = new ArrayList();

			ReportingRoles roles = m_refReporting.GetEffectiveRoles(ao);

			for (int i=0; i<roles.Count; i++)
			{
				roleNames.Add(roles[i].Name);
			}

			return roleNames;
		}

		/// <summary>
		/// Gets the assigned roles of the specified authorization object.
		/// </summary>
		public override ArrayList GetAuthorizationObjectRoles(AuthorizationObject ao)
		{
			ArrayList roles = new ArrayList();

			ReportingRoleAuthorizationObjects roleAuthorizationObjects = ao.ReportingRoleAuthorizationObjects(m_refReporting);

			foreach (ReportingRoleAuthorizationObject roleAuthorizationObject in roleAuthorizationObjects)
			{
				roles.Add(roleAuthorizationObject.ReportingRole);
			}

			return roles;
		}

		/// <summary>
		/// Gets the role authorization objects of the specified role.
		/// </summary>
		public override ArrayList GetRoleAuthorizationObjects(object role)
		{
			ArrayList authorizationObjects = new ArrayList();
			// The role is looked up again by ID in this reporting's collection so the refresh acts
			// on that instance.
			ReportingRole objRole = m_refReporting.ReportingRoles[(role as ReportingRole).ID];
            objRole.ReportingRoleAuthorizationObjects.Refresh(true);

			// If AuthorizationObject is deleted, but not removed from ReportingRoleAuthorizationObjects list.
			// Do it hier too.
			foreach (ReportingRoleAuthorizationObject authorizationObject in objRole.ReportingRoleAuthorizationObjects)
			{
				// Members whose authorization object is no longer active are left out even if the
				// link still exists.
				if (authorizationObject.AuthorizationObject.Active)
					authorizationObjects.Add(authorizationObject.AuthorizationObject);
			}

			return authorizationObjects;
		}

		/// <summary>
		/// Gets the role permissions of the specified role.
		/// </summary>
		public override ArrayList GetRolePermissions(object role)
		{
            ArrayList rolePermissions = new ArrayList();
            ReportingRole objRole = m_refReporting.ReportingRoles[(role as ReportingRole).ID];
            objRole.ReportingRolePermissions.Refresh(true);

            foreach(ReportingRolePermission aRolePermission in objRole.ReportingRolePermissions)
            {
                // The three ad hoc permissions are hidden here, matching the same exclusions in
                // GetPermissions, so they never appear as assigned or unassigned.
                if (aRolePermission.Permission.ID.Equals(PermissionID.ReportCatalogPermission.UseAdhoc) == false &&
                    aRolePermission.Permission.ID.Equals(PermissionID.ReportCatalogPermission.CreatePublicAdhocFolder) == false &&
                    aRolePermission.Permission.ID.Equals(PermissionID.ObjectPermission.Createprivateadhocfolder) == false )
                    rolePermissions.Add(aRolePermission.Permission);
            }

            return rolePermissions;
		}

		/// <summary>
		/// Gets the roles the specified permission is assigned to.
		/// </summary>
		public override ArrayList GetPermissionRoles(Permission p)
		{
			ArrayList roles = new ArrayList();
			m_refReporting.ReportingRoles.Refresh(true);

			foreach (ReportingRole role in m_refReporting.ReportingRoles)
			{
				role.ReportingRolePermissions.Refresh(true);

				foreach (ReportingRolePermission rolePermission in role.ReportingRolePermissions)
				{
					// One entry per role is enough; the break avoids adding the same role twice.
					if (rolePermission.PermissionID == p.ID)
					{
						roles.Add(rolePermission.ReportingRole);
						break;
					}
				}
			}

			return roles;
		}

		/// <summary>
		/// Gets the display name of the permissions folder.
		/// </summary>
		public override string GetPermissionsFolderNodeDisplayName()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Node_ReportCatalogPermissions");
		}

		/// <summary>
		/// Gets all roles available in the system. Roles are subject to a roles filter.
		/// </summary>
		public override System.Collections.ArrayList GetRoles()
		{
			ArrayList roles = new ArrayList();
            m_refReporting.ReportingRoles.Refresh();

			foreach (ReportingRole role in m_refReporting.ReportingRoles)
			{
				// Only roles matching the roles filter by name and static and initial flags are
				// returned.
				if (m_refRolesFilter.DoesMatchFilter(role.Name, role.IsStatic, role.IsInitial))
					roles.Add(role);
			}

			return roles;
		}

		/// <summary>
		/// Gets all permissions available in the system.
		/// </summary>
		public override ArrayList GetPermissions()
		{
            ArrayList permissions = new ArrayList();
            m_refDWCoreRoot.Permissions.Refresh();

            foreach (Permission aPermission in m_refDWCoreRoot.Permissions)
            {
                // NoRights and the three ad hoc permissions are excluded; only report catalog role
                // and object permissions are listed.
                if (!aPermission.ID.Equals(PermissionID.ObjectPermission.NoRights))
                {
                    if (aPermission.TypeEnum == EPermissionType.EPERM_ROLE_REPORTCATALOG || aPermission.TypeEnum == EPermissionType.EPERM_OBJECT)
                    {
                        if (!aPermission.ID.Equals(PermissionID.ReportCatalogPermission.UseAdhoc))
                        {
                            if (!aPermission.ID.Equals(PermissionID.ReportCatalogPermission.CreatePublicAdhocFolder))
                            {
                                if (!aPermission.ID.Equals(PermissionID.ObjectPermission.Createprivateadhocfolder))
                                {
                                    permissions.Add(aPermission);
                                }
                            }
                        }
                    }
                }
            }
            return permissions;
		}

		/// <summary>
		/// Displays a dialog the shows the listing tree using a single authorization object as filter.
		/// If authorizationObject is null no filtering occurs at all.
		/// </summary>
		public override void ShowPermissionOverViewDialog(AuthorizationObject authObj)
		{
			// With no reporting set no dialog is shown; a null authObj shows the listing
			// unfiltered.
			if (m_refReporting != null)
			{
				frmListing dialog = new frmListing(m_refReporting, authObj);
				dialog.ShowDialog();
			}
		}

		public override void ShowPermissionListingDialog()
		{
			if (m_refReporting != null)
			{
				frmListing dialog = new frmListing(m_refReporting);
				dialog.ShowDialog();
			}
		}

		public override void ShowPermissionListingDialog(ArrayList authObjectIDs)
		{
			if (m_refReporting != null)
			{
				frmListing dialog = new frmListing(m_refReporting, authObjectIDs);
				dialog.ShowDialog();
			}
		}    
    }
}
