/*
 * Maps the permission-management operations of DWCoreObject onto one Project, whose roles
 * (ProjectRole) reach permissions, authorization objects and registered applications through
 * separate link records. Read methods build fresh ArrayLists from the project's or root's
 * collections, and many refresh those collections first. Write methods add link records and check
 * them in, or remove them with Checkout, Delete and Checkin. SetPermissionAssignedApplications and
 * DeleteRole wrap their steps in one transaction on m_refDWCoreRoot and roll it back on failure.
 * Role parameters arrive as object and are cast to ProjectRole, so any other type throws
 * InvalidCastException.
 */
namespace AlnoLix.Controls
{
	using System;
	using System.Collections;

	using AlnoLix.Resource;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.ServerLibrary;
	using AlnoLix.Tools;
	using AlnoLix.Tree;


	/// <summary>
	/// Most members are thin adapters: the base class calls them with untyped roles, and the
	/// display-text members only resolve StringResource keys. Role ranking is hidden
	/// (ShowRoleRanking returns false) but still read and written.
	/// </summary>
	public sealed class ProjectDWCoreObject : DWCoreObject
	{
		/// <summary>
		/// Set once in the constructor. The constructor calls project.Root() before storing it, so
		/// a null project throws there.
		/// </summary>
		private Project m_refProject;

		#region ProjectDWCoreObject Construction

		/// <summary>
		/// The base class receives the project's root object. Root-level collections such as
		/// Permissions and AuthorizationObjects, and the transactions used below, are reached
		/// through the inherited m_refDWCoreRoot.
		/// </summary>
		public ProjectDWCoreObject(Project project) : base(project.Root())
		{
			this.m_refProject = project;
		}

		#endregion

		/// <summary>
		/// Returns the Registered Applications assigned to objrole w.r.t. the permission passed.
		/// </summary>
		/// <returns>Vector - list of registered application objects</returns>
		public override ArrayList GetPermissionAssignedApplications(object objrole, Permission p)
		{
			// Uses the first role-permission link whose PermissionID equals p.ID and gathers its
			// applications; if the role lacks p, the result is empty.
			ArrayList vectApps = new ArrayList();

			ProjectRole role = (ProjectRole)objrole;

			ProjectRolePermission rolePerm = null;

			// The break keeps only the first matching link. Any later link for the same permission
			// is ignored here and in SetPermissionAssignedApplications.
			foreach (ProjectRolePermission rp in role.ProjectRolePermissions)
			{
				if (rp.PermissionID == p.ID)
				{
					rolePerm = rp;
					break;
				}
			}

			if (rolePerm != null)
			{
				foreach (ProjectRegisterredRolePermission regperm in rolePerm.ProjectRoleRegisterredRolePermissions)
				{						
					RegisterredApplication App = regperm.RegisterredApplication;

					// Collapses repeats. For example, links to A, A and B yield [A, B].
					if( !vectApps.Contains( App ) )
						vectApps.Add( App );
				}
			}

			return vectApps;
		}

		/// <summary>
		/// Assign Registered Applications to the objrole w.r.t. the permission passed.
		/// </summary>
		/// <returns>bool false if the changes were rolled back, else true</returns>
		public override bool SetPermissionAssignedApplications(object objrole, Permission p, ArrayList selectedObjects)
		{
			bool retVal = true;
			// This is the caller's list itself, not a copy. Applications that are already linked
			// are removed from selectedObjects during the diff below, so the caller sees it
			// shrink.
			ArrayList vectApps = selectedObjects;

			ProjectRole role = (ProjectRole)objrole;

			ProjectRolePermission rolePerm = null;

			foreach (ProjectRolePermission rp in role.ProjectRolePermissions)
			{
				if (rp.PermissionID == p.ID)
				{
					rolePerm = rp;
					break;
				}
			}

			// If the role does not hold p, no transaction starts, nothing changes and true is
			// returned.
			if (rolePerm != null)
			{
				this.m_refDWCoreRoot.BeginTransaction();

                try
                {
                    // Problems using the vector enumerator so we create an array list of references we have only to delete...
                    ArrayList vectReferencesUnassigned = new ArrayList();

                    foreach (ProjectRegisterredRolePermission regPerm in rolePerm.ProjectRoleRegisterredRolePermissions)
                    {
                        vectReferencesUnassigned.Add(regPerm);
                    }

                    // Diffs existing links against the selection. Suppose links exist to A and B
                    // and the selection is B and C. A's link is deleted, B is removed from
                    // vectApps and keeps its link, and vectApps ends as [C].
                    foreach (ProjectRegisterredRolePermission regPerm in vectReferencesUnassigned)
                    {
                        RegisterredApplication app = regPerm.RegisterredApplication;

                        if (vectApps.Contains(app))
                            vectApps.Remove(app);
                        else
                        {
                            regPerm.Checkout(true);
                            regPerm.Delete(true);
                            regPerm.Checkin(true);
                        }
                    }

                    #region Assign References (Relations)

                    // By this point vectApps holds only applications with no link yet. Each gets
                    // one new link record, set and checked in.
                    foreach (RegisterredApplication app in vectApps)
                    {            
                            ProjectRegisterredRolePermission regPerm = rolePerm.ProjectRoleRegisterredRolePermissions.Add();
                            regPerm.RegisterredApplication = app;
                            regPerm.Checkin(true);
                    }

                    #endregion

                    // The changes persist only if the project's GetInheritedPermission is true for
                    // both View and Administer. Otherwise every deletion and addition above is
                    // rolled back and false is returned.
                    if (m_refProject.GetInheritedPermission(PermissionID.ObjectPermission.View) && m_refProject.GetInheritedPermission(PermissionID.ObjectPermission.Administer))
                    {
					    this.m_refDWCoreRoot.CommitTransaction();
                    }
                    else
                    {
                        retVal = false;
					    this.m_refDWCoreRoot.RollbackTransaction();
                    }
				}
				catch (Exception e)
				{
                    retVal = false;
					this.m_refDWCoreRoot.RollbackTransaction();
					// After rolling back, the exception propagates, so this path never returns
					// false to the caller.
					throw e;
				}
			}

			return retVal;
		}

		public override string GetHeaderDisplayText()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Header_Project");
		}

		public override void ActivateFastLoad()
		{
			// A null result means fast loading is unavailable, and the method then does nothing.
			IDWCoreFastLoad o = this.m_refDWCoreRoot.ActivateFastLoad();

			if (o != null)
			{
				// Passed as the first argument of Load together with the four type names below,
				// which are loaded before the project-specific partial load.
				const bool LOAD_NOT_ALL = false;

				string[] loadNames = new string[] 
					{  
						AuthorizationObject.ObjectName(),
						AuthorizationObjectType.ObjectName(),
						Permission.ObjectName(),
						RegisterredApplication.ObjectName()
					};

				o.Load(LOAD_NOT_ALL, loadNames);

				IDWCoreFastLoadDirectives[] directives = new IDWCoreFastLoadDirectives[]
				{
					o.CreateDirectives()
				};

				directives[0].ObjectType = Project.ObjectName();
				// Restricts the partial load to this project's row. Guid.ToString gives lowercase
				// hex, which is uppercased before being embedded in the clause.
				directives[0].WhereClause = string.Format(@"@@ID='{0}'", (m_refProject.ID).ToString().ToUpper());
					
				// Sized for exactly the four CreateChild calls below. Adding another child type
				// means enlarging this array as well.
				directives[0].ChildTypes = new IDWCoreFastLoadChild[4];

				directives[0].ChildTypes[0] = o.CreateChild(ProjectRole.ObjectName(), "");
				directives[0].ChildTypes[1] = o.CreateChild(ProjectRolePermission.ObjectName(), "");
				directives[0].ChildTypes[2] = o.CreateChild(ProjectRoleAuthorizationObject.ObjectName(), "");
                directives[0].ChildTypes[3] = o.CreateChild(ProjectRegisterredRolePermission.ObjectName(), "");
					
				o.LoadPartial(directives);

				string[] tables = new string[]
					{
						"sObjStatic", "sObjInitial"
					};

				// Runs last, after the object loads. It loads the two named tables.
				o.LoadTables(tables);
			}
		}

		public override Guid GetRoleID(object role)
		{
			return ((ProjectRole)role).ID;
		}

		public override void DeleteRole(object role)
		{
			// Removes the role's permission links, then its authorization-object links, then the
			// role recursively, all in one transaction. Any exception rolls everything back and is
			// rethrown.
			ProjectRole objRole = (ProjectRole)role;

			ProjectRolePermission rolePerm = null;
			ProjectRoleAuthorizationObject roleAo = null;

			this.m_refDWCoreRoot.BeginTransaction();

			try
			{
				// Always takes index 0 until Count reaches zero, so the loop relies on each Delete
				// removing the item from the collection. Index-based removal also avoids
				// enumerating a collection that is being modified.
				while (objRole.ProjectRolePermissions.Count > 0)
				{
					rolePerm = objRole.ProjectRolePermissions[0];
					rolePerm.Checkout(true);
					rolePerm.Delete(true);
					rolePerm.Checkin(true);
				}

				while (objRole.ProjectRoleAuthorizationObjects.Count > 0)
				{
					roleAo = objRole.ProjectRoleAuthorizationObjects[0];
					roleAo.Checkout(true);
					roleAo.Delete(true);
					roleAo.Checkin(true);
				}

				// Only runs after both link collections are empty, so the recursive delete does
				// not meet those links.
				objRole.CheckoutRecursive(false, true);
				objRole.DeleteRecursive(true);
				objRole.CheckinRecursive(true);

				this.m_refDWCoreRoot.CommitTransaction();
			}
			catch (Exception e)
			{
				this.m_refDWCoreRoot.RollbackTransaction();
				
				throw e;
			}
		}

		public override void UnassignPermissionFromRole(Permission permission, object role)
		{
			ProjectRole objRole = (ProjectRole)role;

			// Deletes only the first link matching the permission, then returns at once, so
			// enumeration never continues over the changed collection. If no link matches, nothing
			// happens.
			foreach (ProjectRolePermission rolePerm in objRole.ProjectRolePermissions)
			{
				if (rolePerm.PermissionID == permission.ID)
				{
					try	
					{
						rolePerm.Checkout(true);
						rolePerm.Delete(true);
						rolePerm.Checkin(true);
						return;
					}
					catch (Exception e) 
					{
						// Releases the checkout taken above before rethrowing. The false argument
						// presumably keeps UndoCheckout from throwing over the original error.
						rolePerm.UndoCheckout(false);
						throw e;
					}
				}
			}
		}

		public override void UnassignAuthorizationObjectFromRole(AuthorizationObject authorizationObject, object role)
		{
			ProjectRole objRole = (ProjectRole)role;

			// Mirrors UnassignPermissionFromRole for authorization-object links: first match only,
			// undo checkout on failure.
			foreach (ProjectRoleAuthorizationObject roleAo in objRole.ProjectRoleAuthorizationObjects)
			{
				if (roleAo.AuthorizationObjectID == authorizationObject.ID)
				{
					try	
					{
						roleAo.Checkout(true);
						roleAo.Delete(true);
						roleAo.Checkin(true);
						return;
					}
					catch (Exception e) 
					{
						roleAo.UndoCheckout(false);
						throw e;
					}
				}
			}
		}

		public override ArrayList GetPermissionUnassignedRoles(Permission p)
		{
			// GetPermissionRoles refreshes the project's roles itself, and the refresh below
			// repeats this before the set difference.
			ArrayList vectAssignedRoles = this.GetPermissionRoles(p);
			ArrayList vectUnassignedRoles = new ArrayList();

			this.m_refProject.ProjectRoles.Refresh(true);

			foreach (ProjectRole role in this.m_refProject.ProjectRoles)
			{
				if (!vectAssignedRoles.Contains(role))
                {
					vectUnassignedRoles.Add (role);
                }
			}

			return vectUnassignedRoles;
		}

		/// <summary>
		/// Uses the role's current in-memory links without refreshing, unlike GetRolePermissions.
		/// </summary>
		public override bool IsPermissionAssignedToRole(Permission p, object role)
		{
			ProjectRole objRole = (ProjectRole)role;

			foreach (ProjectRolePermission rolePerm in objRole.ProjectRolePermissions)
			{
				if (rolePerm.PermissionID == p.ID)
					return true;
			}

			return false;
		}

		public override ArrayList GetRoleUnassignedAuthorizationObjects(object role)
		{
			// Returns active root authorization objects not linked to the role. Inactive objects
			// are excluded from both lists, so they never appear as assignable.
			ArrayList vectAssignedAo = this.GetRoleAuthorizationObjects(role);
			ArrayList vectUnassignedAo = new ArrayList();

			this.m_refDWCoreRoot.AuthorizationObjects.Refresh(true);

			foreach (AuthorizationObject ao in this.m_refDWCoreRoot.AuthorizationObjects)
			{
				//If ao is active (not deleted) then we show it in list
				if (!vectAssignedAo.Contains(ao) && ao.Active)
				{
					vectUnassignedAo.Add (ao);
				}
			}

			return vectUnassignedAo;
		}

		public override string GetDisplayName_AssignPermissionDialog_Title()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Title_AssignProjectPermissions");
		}

		public override string GetDisplayName_AssignPermissionDialog_AvailableObjects()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Label_AvailableProjectPermissions");
		}

		public override string GetDisplayName_AssignPermissionDialog_SelectedObjects()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Label_SelectedProjectPermissions");
		}
        
		/// <summary>
		/// For every role-permission pair not already linked, adds and checks in a link. With 2
		/// roles and 3 permissions where one pair exists, 5 links are created.
		/// </summary>
		public override void AssignPermissionsToRoles(ArrayList permissions, ArrayList roles)
		{
			ProjectRolePermission projectRolePermission;

			foreach (ProjectRole projectRole in roles)
			{
				foreach (Permission permission in permissions)
				{
					// Checked against the role's in-memory links, so a link created elsewhere can
					// still reach Checkin and raise the duplicate error handled below.
					if (false == this.IsPermissionAssignedToRole(permission, projectRole))
					{
						
						try
						{
							projectRolePermission = projectRole.ProjectRolePermissions.Add();
						}
						catch (Exception e)
						{
							throw e;
						}

						projectRolePermission.ProjectRole = projectRole;
						projectRolePermission.Permission = permission;

						try
						{
							projectRolePermission.Checkin(true);
						}
						catch (DWCoreDatabaseException e)
						{
							// A duplicate is not treated as an error: the new record is deleted
							// and checked in again without throwing, and the loop continues. Any
							// other database error undoes the checkout and propagates.
							if (e.ErrorType == DWCoreDatabaseExceptionType.DuplicateDataObjectCreated)
							{
								// We have just to checkin again these two guys
								projectRolePermission.Delete(false);
								projectRolePermission.Checkin(false);
							}
							else
							{
								projectRolePermission.UndoCheckout(false);
								throw e;
							}
						}
						catch (Exception e)
						{
							projectRolePermission.UndoCheckout(false);
							throw e;
						}
					}
				}
			}
		}

		public override ArrayList GetRoleUnassignedPermissions(object role)
		{
			// GetPermissions already drops NoRights, Createprivateadhocfolder and non-navigation
			// types, so those never appear here either.
			ArrayList vectAssignedPermissions = this.GetRolePermissions(role);
			ArrayList vectUnassignedPermissions = new ArrayList();

			ArrayList vectPermissions = this.GetPermissions();
			
			foreach (Permission permision in vectPermissions)
			{
				if (!vectAssignedPermissions.Contains(permision))
					vectUnassignedPermissions.Add(permision);
			}

			return vectUnassignedPermissions;
		}

		public override bool IsRole(object role)
		{
			return (role is ProjectRole);
		}

		public override void UndoeCheckoutRole(object role, bool throwException)
		{
			((ProjectRole)role).UndoCheckout(throwException);
		}

		public override void SetRoleNameDescription(object role, 
			string name, string description)
		{
			((ProjectRole)role).Name = name;
			((ProjectRole)role).Description = description;
		}

		public override void SetRoleRanking(object role, string ranking)
		{
			if (ranking == null || ranking.Length <= 0)
                ((ProjectRole)role).ChildOrder = DoubleValue.NullValue;
			else
                ((ProjectRole)role).ChildOrder = new DoubleValue(Convert.ToDouble(ranking), false);
		}

		public override void CheckinRole(object role)
		{
			((ProjectRole)role).Checkin(true);
		}

		public override string GetDialogTitleText_RoleProperties()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Title_ProjectRoleProperties");
		}

		public override void CheckoutRole(object role)
		{
			((ProjectRole)role).Checkout(true);
		}

		public override object NewRole(string name, string description)
		{
			// Adds the role to this project and checks it in at once, so it is persisted before
			// being returned to the caller.
			ProjectRole projectRole = this.m_refProject.ProjectRoles.Add();
			projectRole.Name = name;
			projectRole.Description = description;
            projectRole.Checkin(true);

            return projectRole;
		}

		public override int GetRolePropertyNameMaximumLength()
		{
			// Reads the column length of ProjectRole.Name from the property attributes. The next
			// method does the same for Description.
			return DWCorePropertyAttributes.GetPropertyLength(ProjectRole.ObjectName(), "Name");
		}

		public override int GetRolePropertyDescriptionMaximumLength()
		{
			return DWCorePropertyAttributes.GetPropertyLength(ProjectRole.ObjectName(), "Description");
		}

		public override string GetDialogTitleText_NewRole()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Title_NewProjectRole");
		}

		public override ArrayList GetAvailableRoleNames(string NameNotInList)
		{
			// Collects the names of all project roles except those exactly equal to NameNotInList,
			// a case-sensitive comparison. For roles Admin and Viewer with NameNotInList "Admin",
			// the result is [Viewer]; null excludes nothing. The collection is not refreshed
			// first.
			ArrayList rolenames = new ArrayList();

			bool addNameToList;

			foreach (ProjectRole role in this.m_refProject.ProjectRoles)
			{
				addNameToList = true;

				if (NameNotInList != null)
					addNameToList = (NameNotInList != role.Name);

				if (addNameToList)
					rolenames.Add(role.Name);
			}

			return rolenames;
		}

		public override bool IsAuthorizationObjectAssignedToRole(AuthorizationObject authorizationObject, object role)
		{
			ProjectRole objRole = (ProjectRole)role;
			ProjectRoleAuthorizationObjects roleAos = objRole.ProjectRoleAuthorizationObjects;

			// Index-based scan over the role's current links; returns true on the first ID match.
			for (int i = 0; i < roleAos.Count; ++i)
			{
				if (roleAos[i].AuthorizationObjectID == authorizationObject.ID)
					return true;
			}

			return false;
		}

		public override string GetDisplayName_AssignRoleDialog_Title()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Title_AssignProjectRoles");
		}

		public override string GetDisplayName_AssignRoleDialog_AvailableObjects()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Label_AvailableProjectRoles");
		}

		public override string GetDisplayName_AssignRoleDialog_SelectedObjects()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Label_SelectedProjectRoles");
		}

		public override void AssignAuthorizationObjectsToRoles(ArrayList authorizationObjects, ArrayList roles)
		{
			// Same pattern as AssignPermissionsToRoles, applied to authorization-object links,
			// including the silent handling of duplicates.
			ProjectRoleAuthorizationObject roleAuthorizationObject;

			foreach (ProjectRole role in roles)
			{
				foreach (AuthorizationObject authorizationObject in authorizationObjects)
				{
					if (false == this.IsAuthorizationObjectAssignedToRole(authorizationObject, role))
					{
						try
						{
							roleAuthorizationObject = role.ProjectRoleAuthorizationObjects.Add();
						}
						catch (Exception e)
						{
							throw e;
						}

						roleAuthorizationObject.ProjectRole = role;
						roleAuthorizationObject.AuthorizationObject = authorizationObject;

						try
						{
							roleAuthorizationObject.Checkin(true);
						}
						catch (DWCoreDatabaseException e)
						{
							if (e.ErrorType == DWCoreDatabaseExceptionType.DuplicateDataObjectCreated)
							{
								// We have just to checkin again these two guys
								roleAuthorizationObject.Delete(false);
								roleAuthorizationObject.Checkin(false);
							}
							else
							{
								roleAuthorizationObject.UndoCheckout(false);
								throw e;
							}
						}
						catch (Exception e)
						{
							roleAuthorizationObject.UndoCheckout(false);
							throw e;
						}
					}
				}
			}
		}

		public override ArrayList GetAuthorizationObjectUnassignedRoles(AuthorizationObject ao)
		{
			// Roles come from ao's links within this project. Every project role not among them is
			// returned, after a refresh.
			ArrayList vectAssignedRoles = this.GetAuthorizationObjectRoles(ao);
			ArrayList vectUnassignedRoles = new ArrayList();

			this.m_refProject.ProjectRoles.Refresh(true);

			foreach (ProjectRole role in this.m_refProject.ProjectRoles)
			{
				if (!vectAssignedRoles.Contains(role))
					vectUnassignedRoles.Add (role);
			}

			return vectUnassignedRoles;
		}

		public override bool IsAdministrator()
		{
			// Looks up the Administer permission by ID in the root's permissions, then asks
			// whether the project grants it through inheritance.
			Permission admin = this.m_refDWCoreRoot.Permissions[PermissionID.ObjectPermission.Administer];

			return this.m_refProject.GetInheritedPermission(admin);
		}

		public override void RefreshRole(object role)
		{
			((ProjectRole)role).Refresh(true);
		}

		public override string GetToolbarButtonTooltipText_SsoObjects_AssignRole()
		{
			return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignProjectRole");
		}

		public override string GetToolbarButtonTooltipText_Roles_New()
		{
			return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_NewProjectRole");
		}

        public override string GetToolbarButtonTooltipText_Roles_NewDorveren()
        {
            return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_NewDorverenRole");
        }

		public override string GetToolbarButtonTooltipText_Roles_AssignPermission()
		{
			return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignProjectPermission");
		}

		public override string GetToolbarButtonTooltipText_Permissions_AssignRole()
		{
			return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignProjectRole");
		}

		public override string GetRoleName(object role)
		{
			return ((ProjectRole)role).Name;
		}

		public override string GetRolesFolderNodeDisplayName()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Node_ProjectRoles");
		}

		public override string GetRoleDescription(object role)
		{
			ProjectRole projectRole = (ProjectRole)role;

			if (projectRole.Description == null)
				return string.Empty;

			return projectRole.Description;
		}

		public override string GetRoleRanking(object role)
		{
			ProjectRole projectRole = (ProjectRole)role;

			// Both a null ranking and a ranking of 0 come back as "". For example, ChildOrder 3
			// gives "3", and an empty string passed back to SetRoleRanking stores NullValue.
			if (!projectRole.ChildOrder.Null && projectRole.ChildOrder.Value != 0)
			{
				return projectRole.ChildOrder.Value.ToString();
			}
		
			return "";
		}

		public override bool ShowRoleRanking()
		{
			return false;
		}

		public override string GetAuthorizationObjectModelPreferredRole(AuthorizationObject ao)
		{
			// Returns the name of the role in the first preferred-role entry for ao, or an empty
			// string if there is none.
			if (this.m_refProject != null)
			{
				for (int i = 0; i < this.m_refProject.ProjectPreferredRoles.Count; ++i)
				{
					if (this.m_refProject.ProjectPreferredRoles[i].AuthorizationObjectID == ao.ID)
					{
						return this.m_refProject.ProjectPreferredRoles[i].ProjectRole.Name;
					}
				}
			}
			
			return string.Empty;
		}

		public override void SetAuthorizationObjectModelPreferredRole(AuthorizationObject ao, string RoleName)
		{
			return;
		}

		public override ArrayList GetEffectivePermissions(AuthorizationObject ao)
		{
			ArrayList vectPermissions = new ArrayList();

			// The false argument is passed through to the project's GetEffectivePermissions;
			// repeats are dropped below so each permission appears once.
			Permissions permissions = this.m_refProject.GetEffectivePermissions(ao, false);

			foreach (Permission p in permissions)
			{
				if (!vectPermissions.Contains(p))
					vectPermissions.Add(p);
			}

			return vectPermissions;
		}
		
		public override ArrayList GetEffectiveRoleNames(AuthorizationObject ao)
		{
			ArrayList rolenames = new ArrayList();

			// Names come in the order the project returns the roles, with no deduplication.
			ProjectRoles roles = this.m_refProject.GetEffectiveRoles(ao);
			
			for (int i = 0; i < roles.Count; ++i)
				rolenames.Add(roles[i].Name);

			return rolenames;
		}

		public override ArrayList GetAuthorizationObjectRoles(AuthorizationObject ao)
		{
			ArrayList vectRoles = new ArrayList();

			// Unlike GetRoleAuthorizationObjects, this neither refreshes nor filters by Active.
			ProjectRoleAuthorizationObjects roleAos = ao.ProjectRoleAuthorizationObjects(this.m_refProject);

			foreach (ProjectRoleAuthorizationObject roleAo in roleAos)
			{
				vectRoles.Add(roleAo.ProjectRole);
			}

			return vectRoles;
		}

		public override ArrayList GetRoleAuthorizationObjects(object role)
		{
			ArrayList vectSelectedObjects = new ArrayList();

			// Looks the role up again in this project by ID, so the links read below belong to the
			// project's own instance rather than the caller's object.
			ProjectRole objRole = this.m_refProject.ProjectRoles[((ProjectRole)role).ID];

			objRole.ProjectRoleAuthorizationObjects.Refresh(true);

			// Test each roleAo...
			AuthorizationObject ao;
			foreach (ProjectRoleAuthorizationObject roleAo in objRole.ProjectRoleAuthorizationObjects)
			{
				// Resolves each link through the root's collection, skipping IDs that no longer
				// resolve (null) and inactive objects.
				ao = objRole.Root().AuthorizationObjects[roleAo.AuthorizationObjectID];

				if (ao != null && ao.Active)
					vectSelectedObjects.Add(ao);
			}

			return vectSelectedObjects;
		}

		public override ArrayList GetRolePermissions(object role)
		{
			ArrayList vectSelectedObjects = new ArrayList();
			
			// Refreshes the role's permission links first, and returns every linked permission
			// without filtering.
			ProjectRole objRole = this.m_refProject.ProjectRoles[((ProjectRole)role).ID];

			objRole.ProjectRolePermissions.Refresh(true);

			foreach (ProjectRolePermission rolePerm in objRole.ProjectRolePermissions)
			{
				vectSelectedObjects.Add(rolePerm.Permission);
			}

			return vectSelectedObjects;
		}

		public override ArrayList GetPermissionRoles(Permission p)
		{
			ArrayList vectSelectedObjects = new ArrayList();

			// Refreshes the roles and each role's links. A role with two links for p is added
			// twice.
			this.m_refProject.ProjectRoles.Refresh(true);

			foreach (ProjectRole role in this.m_refProject.ProjectRoles)
			{
				role.ProjectRolePermissions.Refresh(true);

				foreach (ProjectRolePermission rolePerm in role.ProjectRolePermissions)
				{
					if (rolePerm.PermissionID == p.ID)
						vectSelectedObjects.Add(rolePerm.ProjectRole);
				}
			}

			return vectSelectedObjects;
		}

		public override string GetPermissionsFolderNodeDisplayName()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Node_ProjectPermissions");
		}

		public override ArrayList GetRoles()
		{
			ArrayList vectRoles = new ArrayList();

			// Called without the argument the other methods pass. Only roles passing the inherited
			// m_refRolesFilter on name, IsStatic and IsInitial are kept.
			this.m_refProject.ProjectRoles.Refresh();

			foreach (ProjectRole role in this.m_refProject.ProjectRoles)
			{
				if (this.m_refRolesFilter.DoesMatchFilter(role.Name, role.IsStatic, role.IsInitial))
					vectRoles.Add(role);
			}

			return vectRoles;
		}

		public override ArrayList GetPermissions()
		{
			ArrayList vectRoles = new ArrayList();

			// Keeps only navigation-type permissions (NavigateUser or OlapNavigateUser), after
			// skipping the two explicitly excluded IDs.
			this.m_refDWCoreRoot.Permissions.Refresh();

			foreach (Permission permission in this.m_refDWCoreRoot.Permissions)
			{
				// do not show noaccess rights
				if (permission.ID.Equals(PermissionID.ObjectPermission.NoRights))
					continue;

				// do not show createprivateadhocfolder
				if (permission.ID.Equals(PermissionID.ObjectPermission.Createprivateadhocfolder))
					continue;
			
				if (permission.TypeEnum == EPermissionType.OlapNavigateUser ||
					permission.TypeEnum == EPermissionType.NavigateUser)
					vectRoles.Add(permission);
			}

			return vectRoles;
		}

		public override void ShowPermissionOverViewDialog(AuthorizationObject authObj)
		{
			// ShowDialog is modal, so this blocks until the listing form closes. The same holds
			// for the two methods below.
			if (this.m_refProject != null)
			{
				frmListing dWCoreListingDialog = new frmListing(this.m_refProject, authObj);
				dWCoreListingDialog.ShowDialog();
			}
		}

		public override void ShowPermissionListingDialog()
		{
			if (this.m_refProject != null)
			{
				frmListing dWCoreListingDialog = new frmListing(this.m_refProject);
				dWCoreListingDialog.ShowDialog();
			}
		}

		public override void ShowPermissionListingDialog(ArrayList authObjectIDs)
		{
			if (this.m_refProject != null)
			{
				frmListing dWCoreListingDialog = new frmListing(this.m_refProject, authObjectIDs);
				dWCoreListingDialog.ShowDialog();
			}
		}
	}
}
