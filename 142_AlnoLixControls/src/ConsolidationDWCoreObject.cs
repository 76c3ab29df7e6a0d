/*
 * Adapts one application booking store (held in m_refConsolidation) to the DWCoreObject contract
 * used by the permission-management dialogs: roles, their permissions, authorization objects and,
 * per role permission, the registered applications it covers. Most writes follow the same pattern
 * on each record: Add() or Checkout, then Delete, then Checkin. Some paths are wrapped in a
 * m_refDWCoreRoot transaction that is rolled back and rethrown on failure; single unassignments
 * undo the checkout instead. Many lookups call Refresh(true) on a collection before enumerating it
 * so the lists reflect the stored state. Each method that takes an object role expects an
 * ApplicationBookingStoreRole from this store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using QuateTo.Resources;

using AlnoLix.Resource;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Role and permission handling for a single application booking store; all role collections
	/// are read from and added to the store passed to the constructor.
	/// </summary>
	public sealed class ConsolidationDWCoreObject : DWCoreObject
	{
		/// <summary>
		/// The booking store whose roles, preferred roles and effective permissions every query
		/// here works on.
		/// </summary>
		ApplicationBookingStore m_refConsolidation;

        #region Constructors

        /// <summary>
        /// The store's Root() is handed to the base before the field is set, so a null store throws
        /// a NullReferenceException during base construction.
        /// </summary>
        public ConsolidationDWCoreObject(ApplicationBookingStore consolidation)
			: base(consolidation.Root()) 
		{
			m_refConsolidation = consolidation;
		}

		#endregion

        #region Permission methods

        /// <summary>
        /// Returns the registered applications linked to the role's entry for permission p, each at
        /// most once; an empty list if the role has no entry for p. A role that is not an
        /// ApplicationBookingStoreRole makes the direct cast throw InvalidCastException.
        /// </summary>
        public override ArrayList GetPermissionAssignedApplications(object objrole,Permission p)
		{
			ArrayList applications = new ArrayList();

			ApplicationBookingStoreRole role  = (ApplicationBookingStoreRole)objrole;
			ApplicationBookingStoreRolePermission modelrolePermission = null;	

			// Only the first role permission whose PermissionID matches p is used.
			foreach(ApplicationBookingStoreRolePermission rFP in role.ApplicationBookingStoreRolePermissions)
			{
				if(rFP.PermissionID == p.ID) 
				{
					modelrolePermission = rFP;
					break;
				}					
			}
			if(modelrolePermission != null)
			{
				// The Contains check drops duplicates, so two links to the same application yield
				// one list entry.
				foreach(ApplicationBookingStoreRegisterredRolePermission rApp in modelrolePermission.ApplicationBookingStoreRoleRegisterredRolePermissions)
				{							
					RegisterredApplication app = rApp.RegisterredApplication;							
					if (!(applications.Contains(app)))
					{
						applications.Add(app);									
					}					
				}
			}				
			return applications;
		}

		/// <summary>
		/// Makes the role's permission p link to exactly the applications in selectedObjects: links
		/// not in the list are deleted and the rest are added. If the role has no entry for p,
		/// nothing changes and true is returned; false means the changes were rolled back for lack
		/// of rights.
		/// </summary>
		public override bool SetPermissionAssignedApplications(object objrole,Permission p,ArrayList selectedObjects)
		{
            bool retVal = true;

            // selObjects is the caller's list itself, not a copy, so applications already linked
            // are removed from the list the caller passed in.
            ArrayList selObjects = selectedObjects;

			ApplicationBookingStoreRole role  = (ApplicationBookingStoreRole)objrole;
            ApplicationBookingStoreRolePermission modelrolePermission = null;	

			foreach(ApplicationBookingStoreRolePermission rFP in role.ApplicationBookingStoreRolePermissions)
			{
				if(rFP.PermissionID == p.ID) 
				{
					modelrolePermission = rFP;
					break;
				}					
			}
			// All deletes and adds below share one transaction, so a failure part way leaves none
			// of them stored.
			if(modelrolePermission != null)
			{
				// now work the objects (create and delete)
				m_refDWCoreRoot.BeginTransaction();

				try
				{
					// get list of current assigned objects 
					List<ApplicationBookingStoreRegisterredRolePermission> rFPs = new List<ApplicationBookingStoreRegisterredRolePermission>();
					// Enumerate a snapshot, so deleting links does not alter the collection being
					// walked.
					foreach(ApplicationBookingStoreRegisterredRolePermission rFP in modelrolePermission.ApplicationBookingStoreRoleRegisterredRolePermissions)
					{
						rFPs.Add(rFP);
					}
					// Example: linked {A, B}, selected {B, C}: A is deleted, B is removed from
					// selObjects, and the loop below adds only C.
					foreach(ApplicationBookingStoreRegisterredRolePermission rFP in rFPs)
					{							
						RegisterredApplication app = rFP.RegisterredApplication;							
						if (selObjects.Contains(app))
						{
							// object already assigned to role - remove from selected objects list 
							selObjects.Remove(app);								
						}
						else
						{
							// the object needs to be unassigned and removed
							rFP.Checkout(true);
							rFP.Delete(true);
							rFP.Checkin(true);							
						}					
					}
									
					// Whatever is left in selObjects was not linked before, so each gets a new
					// link record.
					foreach(RegisterredApplication app in selObjects)
					{
						ApplicationBookingStoreRegisterredRolePermission rFP = modelrolePermission.ApplicationBookingStoreRoleRegisterredRolePermissions.Add();
						rFP.RegisterredApplication = app;
						rFP.Checkin(true);
					}

                    // The rights check comes after the edits; the transaction is kept only if the
                    // store grants both inherited View and Administer, otherwise every edit made
                    // above is rolled back.
                    if (m_refConsolidation.GetInheritedPermission(PermissionID.ObjectPermission.View) &&
                        m_refConsolidation.GetInheritedPermission(PermissionID.ObjectPermission.Administer))
                    {
                        m_refDWCoreRoot.CommitTransaction();
                    }
                    else
                    {
                        retVal = false;

                        m_refDWCoreRoot.RollbackTransaction();
                    }
				}					
				catch(Exception errors)
				{
                    retVal = false;

					// Any failure while editing undoes the whole transaction before the exception
					// reaches the caller.
					m_refDWCoreRoot.RollbackTransaction();

					throw errors;
				}
			}
            return retVal;
		}

        #endregion

        #region ??? methods

        /// <summary>
        /// Header text for the permission-management view of a booking store, read from the string
        /// resources.
        /// </summary>
        public override string GetHeaderDisplayText()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Header_Consolidation");
        }

        #endregion  
      
		/// <summary>
		/// Preloads the data the dialogs read. Nothing is loaded when the root returns no fast-load
		/// object.
		/// </summary>
		public override void ActivateFastLoad() 
		{
			IDWCoreFastLoad fastLoad = m_refDWCoreRoot.ActivateFastLoad();

			if(fastLoad != null)
			{
				// These four object types are loaded in full, not limited to this store.
				string[] objTypes = new string[]{AuthorizationObject.ObjectName(),
														AuthorizationObjectType.ObjectName(),
														Permission.ObjectName(),
                                                        RegisterredApplication.ObjectName()};
				fastLoad.Load(false,objTypes);

				// One partial-load directive picks this store by ID together with its roles, role
				// permissions, role authorization objects and registered role permissions.
				IDWCoreFastLoadDirectives[] fastLoadDirectives = new IDWCoreFastLoadDirectives[1];

				fastLoadDirectives[0] = fastLoad.CreateDirectives();
                fastLoadDirectives[0].ObjectType = ApplicationBookingStore.ObjectName();
                // The Guid is written in upper case inside the quoted @@ID filter.
                fastLoadDirectives[0].WhereClause = String.Format("@@ID='{0}'", m_refConsolidation.ID.ToString().ToUpper());
				fastLoadDirectives[0].ChildTypes = new IDWCoreFastLoadChild[4];

				fastLoadDirectives[0].ChildTypes[0] = fastLoad.CreateChild(ApplicationBookingStoreRole.ObjectName(),"");
				fastLoadDirectives[0].ChildTypes[1] = fastLoad.CreateChild(ApplicationBookingStoreRolePermission.ObjectName(),"");
				fastLoadDirectives[0].ChildTypes[2] = fastLoad.CreateChild(ApplicationBookingStoreRoleAuthorizationObject.ObjectName(),"");
				fastLoadDirectives[0].ChildTypes[3] = fastLoad.CreateChild(ApplicationBookingStoreRegisterredRolePermission.ObjectName(),"");

				fastLoad.LoadPartial(fastLoadDirectives);

				// load all the lookup and static table so they are cached
				string[] tables = {"sObjStatic","sObjInitial"};
				// Loads the two named tables so that, as the comment above says, they are cached.
				fastLoad.LoadTables(tables);
			}
		}

		/// <summary>
		/// The role must be an ApplicationBookingStoreRole; any other object makes the as cast
		/// yield null and the .ID access throw.
		/// </summary>
		public override Guid GetRoleID(Object role)
		{
            return (role as ApplicationBookingStoreRole).ID;
		}

		/// <summary>
		/// Deletes a role and every child record in one transaction; on any failure the transaction
		/// is rolled back and the exception rethrown.
		/// </summary>
		public override void DeleteRole(Object role)
		{
            ApplicationBookingStoreRole dwcoreRole = role as ApplicationBookingStoreRole;

			ApplicationBookingStoreRolePermission rFP = null;
			ApplicationBookingStoreRoleAuthorizationObject roleObj = null;

			m_refDWCoreRoot.BeginTransaction();

			// Each loop always takes entry 0 and runs until Count is zero, so it ends only when
			// deleting drops the entry from the role's collection.
			try
			{
				// remove all children
				while(dwcoreRole.ApplicationBookingStoreRolePermissions.Count>0)
				{
					rFP = dwcoreRole.ApplicationBookingStoreRolePermissions[0];
					rFP.Checkout(true);
					rFP.Delete(true);					
					rFP.Checkin(true);
				}				

				// remove all children
				while(dwcoreRole.ApplicationBookingStoreRoleAuthorizationObjects.Count>0)
				{
					roleObj = dwcoreRole.ApplicationBookingStoreRoleAuthorizationObjects[0];
					roleObj.Checkout(true);
					roleObj.Delete(true);					
					roleObj.Checkin(true);
				}
				// After the permission and authorization-object links are gone, the role itself
				// and any remaining descendants are checked out, deleted and checked in
				// recursively.
				dwcoreRole.CheckoutRecursive(false,true);
				dwcoreRole.DeleteRecursive(true);
				dwcoreRole.CheckinRecursive(true);
				
				m_refDWCoreRoot.CommitTransaction();
			}
			catch(Exception error)
			{
				m_refDWCoreRoot.RollbackTransaction();

				throw error;
			}
		}

        /// <summary>
        /// Deletes the first role permission for the given permission, if any; no transaction is
        /// used, so the delete stands on its own.
        /// </summary>
        public override void UnassignPermissionFromRole(Permission permission, Object role)
		{
            ApplicationBookingStoreRole dwcoreRole = role as ApplicationBookingStoreRole;

			foreach(ApplicationBookingStoreRolePermission rFO in dwcoreRole.ApplicationBookingStoreRolePermissions)
			{
				if(rFO.PermissionID == permission.ID) 
				{
					try
					{
						rFO.Checkout(true);
						rFO.Delete(true);
						rFO.Checkin(true);
						// Break ends the enumeration right after the delete, so at most one record
						// is removed per call.
						break;
					}
					catch(Exception error)
					{
						// On failure the checkout is undone without throwing, so the original
						// exception is the one rethrown.
						rFO.UndoCheckout(false);
						throw error;
					}
				}
			}		
		}

        /// <summary>
        /// Same pattern as UnassignPermissionFromRole, matching on AuthorizationObjectID instead of
        /// PermissionID.
        /// </summary>
        public override void UnassignAuthorizationObjectFromRole(AuthorizationObject authorizationObject, object role)
		{
			ApplicationBookingStoreRole dwcoreRole = role as ApplicationBookingStoreRole;
	
			foreach(ApplicationBookingStoreRoleAuthorizationObject rAO in dwcoreRole.ApplicationBookingStoreRoleAuthorizationObjects)
			{
				if(rAO.AuthorizationObjectID == authorizationObject.ID) 
				{
					try
					{
						rAO.Checkout(true);
						rAO.Delete(true);
						rAO.Checkin(true);
						break;
					}
					catch(Exception error)
					{
						rAO.UndoCheckout(false);
						throw error;
					}
				}
			}	
		}

        /// <summary>
        /// Returns the store's roles that have no entry for p, as the difference between all roles
        /// and GetPermissionRoles(p).
        /// </summary>
        public override ArrayList GetPermissionUnassignedRoles(Permission p)
		{
			ArrayList roles			   = new ArrayList();
			ArrayList assignedRoles    = GetPermissionRoles(p);


            // GetPermissionRoles has already refreshed this collection; it is refreshed again
            // before being enumerated here.
            m_refConsolidation.ApplicationBookingStoreRoles.Refresh(true);
            foreach (ApplicationBookingStoreRole role in m_refConsolidation.ApplicationBookingStoreRoles)
			{
				if(!assignedRoles.Contains(role)) 
				{
					// add object to list of objects
					roles.Add(role);
				}
			}			
			return roles;
		}

        /// <summary>
        /// True if any role permission carries p's ID; a non-role argument makes the as cast yield
        /// null and the loop throw.
        /// </summary>
        public override bool IsPermissionAssignedToRole(Permission p, object role)
		{
            ApplicationBookingStoreRole dwcoreRole = role as ApplicationBookingStoreRole;
			
			foreach(ApplicationBookingStoreRolePermission rFP in dwcoreRole.ApplicationBookingStoreRolePermissions)
			{
				if(rFP.PermissionID == p.ID) 
				{
					return true;
				}					
			}
			return false;
		}

		/// <summary>
		/// Lists active authorization objects from the root that the role does not have; inactive
		/// objects are left out even when unassigned.
		/// </summary>
		public override ArrayList GetRoleUnassignedAuthorizationObjects(Object role)
		{
			ArrayList objects			= new ArrayList();
			ArrayList assignedObjects   = GetRoleAuthorizationObjects(role);

			// Assigned objects come from GetRoleAuthorizationObjects, which lists only active
			// objects too, so both sides of the comparison skip inactive ones.
			m_refDWCoreRoot.AuthorizationObjects.Refresh(true);
			foreach(AuthorizationObject obj in m_refDWCoreRoot.AuthorizationObjects)
			{
				if(!assignedObjects.Contains(obj)) 
				{
					// add object to the list of objects
					if(obj.Active)
					{
                        objects.Add(obj);
					}
				}
			}			
			return objects;
		}

		#region PermissionManagementDialog object texts

        /// <summary>
        /// The three dialog texts below are resource lookups by fixed key.
        /// </summary>
        public override string GetDisplayName_AssignPermissionDialog_Title() 
		{
            return StringResource.Singleton.GetString("PermissionManagement_Title_AssignConsolidationPermissions");
		}

        public override string GetDisplayName_AssignPermissionDialog_AvailableObjects() 
		{
            return StringResource.Singleton.GetString("PermissionManagement_Label_AvailableConsolidationPermissions");
		}

        public override string GetDisplayName_AssignPermissionDialog_SelectedObjects() 
		{
            return StringResource.Singleton.GetString("PermissionManagement_Label_SelectedConsolidationPermissions");
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Links each permission to each role where the pair is missing; 2 roles and 3 permissions
		/// can create up to 6 records. There is no transaction, so links checked in before a
		/// failure stay stored.
		/// </summary>
		public override void AssignPermissionsToRoles(ArrayList permissions,ArrayList roles) 
		{
			// find out which permissions have to create a new PermissionsRoleObjects objects
			foreach(ApplicationBookingStoreRole role in roles)
			{
				foreach(Permission p in permissions)
				{
					// assign permission to object
					Boolean alreadyAssigned = IsPermissionAssignedToRole(p,role);
					// Pairs that already exist are skipped, so calling this twice with the same
					// lists adds nothing the second time.
					if(!(alreadyAssigned))
					{
						ApplicationBookingStoreRolePermission roleObject;

						try
						{
							// Any exception from Add() is rethrown unchanged.
							roleObject = role.ApplicationBookingStoreRolePermissions.Add();							
						}
						catch(Exception error)
						{
							throw error;	
						}


						// add the permission data object
						roleObject.ApplicationBookingStoreRole = role;
						roleObject.Permission = p;

						try 
						{						
							roleObject.Checkin(true);
						}
						catch(DWCoreDatabaseException err)
						{
							// If the store reports the record already exists, the new record is
							// deleted and checked in without throwing, so it is dropped and the
							// loop goes on.
							if(err.ErrorType == DWCoreDatabaseExceptionType.CheckinFailed_AlreadyExits)
							{			
								// ignore this error ?
								roleObject.Delete(false);
								roleObject.Checkin(false);
							}
							else
							{
								// Any other checkin error undoes the checkout and stops the whole
								// assignment.
								roleObject.UndoCheckout(false);
								throw err;
							}
						}
						catch(Exception error)
						{
							roleObject.UndoCheckout(false);
							throw error;
						}
					}
				}
			}
		}

        /// <summary>
        /// Returns the permissions from GetPermissions() that the role does not have;
        /// GetPermissions() applies its own type filter.
        /// </summary>
        public override ArrayList GetRoleUnassignedPermissions(Object role)
		{
			ArrayList permissions		 = new ArrayList();
			ArrayList assignedPermissions= GetRolePermissions(role);

			ArrayList allPermissions = GetPermissions();
			foreach(Permission permission in allPermissions)
			{
				if(!(assignedPermissions.Contains(permission))) 
				{
					permissions.Add(permission);
				}
			}			
			return permissions;
		}

        /// <summary>
        /// Tells whether an object can be used as a role by the other methods here.
        /// </summary>
        public override bool IsRole(object role)
        {
            return role is ApplicationBookingStoreRole;
        }

        /// <summary>
        /// Undoes a role checkout; throwException is passed on as given.
        /// </summary>
        public override void UndoeCheckoutRole(object role, bool throwException)
        {
            (role as ApplicationBookingStoreRole).UndoCheckout(throwException);
        }

        /// <summary>
        /// Sets both fields on the role in memory; nothing is checked in here.
        /// </summary>
        public override void SetRoleNameDescription(object role, string name, string description)
        {
            (role as ApplicationBookingStoreRole).Name = name;
            (role as ApplicationBookingStoreRole).Description = description;
        }

        /// <summary>
        /// Stores a text ranking as the role's ChildOrder: "3" gives 3.0, and null or "" gives the
        /// null value.
        /// </summary>
        public override void SetRoleRanking(object role, string ranking)
        {
            if (ranking != null && ranking.Length > 0)
            {
                (role as ApplicationBookingStoreRole).ChildOrder = new DoubleValue(Convert.ToDouble(ranking), false);
            }
            else
            {
                (role as ApplicationBookingStoreRole).ChildOrder = DoubleValue.NullValue;
            }
        }

        public override void CheckinRole(object role)
        {
            (role as ApplicationBookingStoreRole).Checkin(true);
        }

        public override string GetDialogTitleText_RoleProperties()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Title_ConsolidationRoleProperties");
        }

        public override void CheckoutRole(object role)
        {
            (role as ApplicationBookingStoreRole).Checkout(true);            
        }

        /// <summary>
        /// Creates a role in this store and checks it in at once, with no ranking set.
        /// </summary>
        public override object NewRole(string name, string description)
        {
            ApplicationBookingStoreRole role = m_refConsolidation.ApplicationBookingStoreRoles.Add();
            role.Name = name;
            role.Description = description;
            role.Checkin(true);
            return role;
        }

        /// <summary>
        /// Reads the maximum Name length from the role's property attributes.
        /// </summary>
        public override Int32 GetRolePropertyNameMaximumLength()
        {
            return DWCorePropertyAttributes.GetPropertyLength(ApplicationBookingStoreRole.ObjectName(), "Name");
        }

        /// <summary>
        /// Reads the maximum Description length from the role's property attributes.
        /// </summary>
        public override Int32 GetRolePropertyDescriptionMaximumLength()
        {
            return DWCorePropertyAttributes.GetPropertyLength(ApplicationBookingStoreRole.ObjectName(), "Description");
        }

        /// <summary>
        /// Title text for the new-role dialog, read from the string resources.
        /// </summary>
        public override string GetDialogTitleText_NewRole()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Title_NewConsolidationRole");
        }

        /// <summary>
        /// Returns every role name in the store, leaving out all roles whose name equals
        /// NameNotInList.
        /// </summary>
        public override ArrayList GetAvailableRoleNames(string NameNotInList)
        {
            ArrayList names = new ArrayList();

            Boolean explicitNameCheck;
            
            foreach(ApplicationBookingStoreRole role in m_refConsolidation.ApplicationBookingStoreRoles)
            {
                explicitNameCheck = true;

                // With a null NameNotInList every name is returned; the compare is ordinal and
                // case-sensitive.
                if(NameNotInList != null)
                {
                    explicitNameCheck = (NameNotInList != role.Name);
                }

                if(explicitNameCheck)
                {
                    names.Add(role.Name);
                }
            }
            return names;
        }

        /// <summary>
        /// True if any of the role's authorization-object links carries the object's ID.
        /// </summary>
        public override bool IsAuthorizationObjectAssignedToRole(AuthorizationObject authorizationObject, object role)
        {
            ApplicationBookingStoreRole dwcoreRole = role as ApplicationBookingStoreRole;

            foreach (ApplicationBookingStoreRoleAuthorizationObject roleObject in dwcoreRole.ApplicationBookingStoreRoleAuthorizationObjects)
            {
                if (roleObject.AuthorizationObjectID == authorizationObject.ID)
                {
                    return true;
                }
            }
            return false;
        }

        #region AssignRoleDialog object texts

        /// <summary>
        /// The three assign-role dialog texts below are resource lookups by fixed key.
        /// </summary>
        public override string GetDisplayName_AssignRoleDialog_Title()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Title_AssignConsolidationRoles");
        }

        public override string GetDisplayName_AssignRoleDialog_AvailableObjects()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Label_AvailableConsolidationRoles");
        }

        public override string GetDisplayName_AssignRoleDialog_SelectedObjects()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Label_SelectedConsolidationRoles");
        }

        #endregion

        /// <summary>
        /// Links each authorization object to each role where the pair is missing, with the same
        /// checkin handling as AssignPermissionsToRoles and no transaction.
        /// </summary>
        public override void AssignAuthorizationObjectsToRoles(ArrayList authorizationObjects, ArrayList roles)
        {
            // find out which permissions have to create a new PermissionsRoleObjects objects
            foreach (ApplicationBookingStoreRole role in roles)
            {
                foreach (AuthorizationObject authObject in authorizationObjects)
                {
                    // assign permission to object
                    Boolean alreadyAssigned = IsAuthorizationObjectAssignedToRole(authObject, role);
                    if (!(alreadyAssigned))
                    {
                        ApplicationBookingStoreRoleAuthorizationObject roleObject;

                        try
                        {
                            roleObject = role.ApplicationBookingStoreRoleAuthorizationObjects.Add();
                        }
                        catch (Exception error)
                        {
                            throw error;
                        }

                        // add the permission data object
                        roleObject.ApplicationBookingStoreRole = role;
                        roleObject.AuthorizationObject = authObject;

                        try
                        {
                            roleObject.Checkin(true);
                        }
                        catch (DWCoreDatabaseException err)
                        {
                            // An already-existing record is deleted and checked in without
                            // throwing, so the pair is skipped and the loop continues.
                            if (err.ErrorType == DWCoreDatabaseExceptionType.CheckinFailed_AlreadyExits)
                            {
                                // ignore this error ?
                                roleObject.Delete(false);
                                roleObject.Checkin(false);
                            }
                            else
                            {
                                roleObject.UndoCheckout(false);
                                throw err;
                            }
                        }
                        catch (Exception error)
                        {
                            roleObject.UndoCheckout(false);
                            throw error;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the store's roles with no link to ao, as the difference between all roles and
        /// GetAuthorizationObjectRoles(ao).
        /// </summary>
        public override ArrayList GetAuthorizationObjectUnassignedRoles(AuthorizationObject ao)
        {
            ArrayList roles             = new ArrayList();
            ArrayList assignedRoles     = GetAuthorizationObjectRoles(ao);

            m_refConsolidation.ApplicationBookingStoreRoles.Refresh(true);
            foreach (ApplicationBookingStoreRole role in m_refConsolidation.ApplicationBookingStoreRoles)
            {
                if (!assignedRoles.Contains(role))
                {
                    // add object to the list of objects
                    roles.Add(role);
                }
            }
            return roles;
        }

		/// <summary>
		/// Reports whether the inherited Administer permission is granted on this store. The store
		/// is found again by ID through every project's booking stores, and the first match
		/// decides.
		/// </summary>
		public override bool IsAdministrator()
		{
			Permission adminRight = m_refDWCoreRoot.Permissions[PermissionID.ObjectPermission.Administer]; 

			// If no project holds a store with this ID, the method returns false.
			foreach(Project project in m_refDWCoreRoot.Projects)
			{
                foreach (ApplicationBookingStore applicationBookingStore in project.ApplicationBookingStores)
				{
                    if (applicationBookingStore.ID == m_refConsolidation.ID)
					{
                        return applicationBookingStore.GetInheritedPermission(adminRight);
					}
				}				
			}
			return false;
		}

        /// <summary>
        /// Reloads a single role from the store.
        /// </summary>
        public override void RefreshRole(object role)
        {
            (role as ApplicationBookingStoreRole).Refresh(true);
        }	
		#endregion

        #region POSPermissionManagementDialogControl object texts

        /// <summary>
        /// Toolbar tooltip texts below are resource lookups by fixed key.
        /// </summary>
        public override string GetToolbarButtonTooltipText_SsoObjects_AssignRole() 
		{
            return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignConsolidationRole");
		}
		
        public override string GetToolbarButtonTooltipText_Roles_New() 
		{
            return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_NewConsolidationRole");
		}

        /// <summary>
        /// Tooltip for the New Dorveren role button, read from the string resources.
        /// </summary>
        public override string GetToolbarButtonTooltipText_Roles_NewDorveren()
        {
            return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_NewDorverenRole");
        }

        public override string GetToolbarButtonTooltipText_Roles_AssignPermission() 
		{
            return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignConsolidationPermission");
		}

        public override string GetToolbarButtonTooltipText_Permissions_AssignRole() 
		{
            return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignConsolidationRole");
		}

		#endregion

        /// <summary>
        /// Name of the role; a non-role argument makes the as cast yield null and the access throw.
        /// </summary>
        public override string GetRoleName(Object role)
        {
            return (role as ApplicationBookingStoreRole).Name;
        }

        public override string GetRolesFolderNodeDisplayName()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Node_ConsolidationRoles");
        }

        /// <summary>
        /// A null Description is returned as an empty string.
        /// </summary>
        public override string GetRoleDescription(object role)
        {
            ApplicationBookingStoreRole modelRole = role as ApplicationBookingStoreRole;
            if (modelRole.Description == null)
            {
                return string.Empty;
            }
            return modelRole.Description;
        }

        /// <summary>
        /// Inverse of SetRoleRanking for display: 2.5 gives "2.5".
        /// </summary>
        public override string GetRoleRanking(object role)
        {
            ApplicationBookingStoreRole modelRole = role as ApplicationBookingStoreRole;
            // A null or zero ChildOrder both give "", so a ranking set to "0" is shown as empty.
            if (modelRole.ChildOrder.Null == false && modelRole.ChildOrder.Value != 0)
            {
                return modelRole.ChildOrder.Value.ToString();
            }
            return "";
        }

        /// <summary>
        /// Tells the dialogs not to show the ranking, though SetRoleRanking and GetRoleRanking
        /// still work.
        /// </summary>
        public override bool ShowRoleRanking()
        {
            return false;
        }

        /// <summary>
        /// Name of the role of the first preferred-role entry for ao's ID; an empty string if there
        /// is none or no store is set.
        /// </summary>
        public override String GetAuthorizationObjectModelPreferredRole(AuthorizationObject ao)
        {
            if (m_refConsolidation != null)
            {
                // Entries are scanned by index, so when several match ao, the lowest index wins.
                for (int currentRoleIndex = 0; currentRoleIndex < m_refConsolidation.ApplicationBookingStorePreferredRoles.Count; currentRoleIndex++)
                {
                    if (m_refConsolidation.ApplicationBookingStorePreferredRoles[currentRoleIndex].AuthorizationObjectID == ao.ID)
                    {
                        return m_refConsolidation.ApplicationBookingStorePreferredRoles[currentRoleIndex].ApplicationBookingStoreRole.Name;
                    }
                }
            }
            return string.Empty;
        }

        public override void SetAuthorizationObjectModelPreferredRole(AuthorizationObject ao, String RoleName)
        {
        }

        /// <summary>
        /// Copies the store's effective permissions for ao into a list, each permission at most
        /// once.
        /// </summary>
        public override ArrayList GetEffectivePermissions(AuthorizationObject ao) 
		{
			ArrayList permissions		= new ArrayList();
            Permissions effectivePermissions = m_refConsolidation.GetEffectivePermissions(ao, false);
			foreach(Permission permission in effectivePermissions)
			{
				if(!(permissions.Contains(permission))) 
				{
					// add permission to list
					permissions.Add(permission);
				}
			}		
			return permissions;
		}

        /// <summary>
        /// Names of ao's effective roles in the order the store returns them; repeated names are
        /// kept.
        /// </summary>
        public override ArrayList GetEffectiveRoleNames(AuthorizationObject ao)
		{
			ArrayList roleNames = new ArrayList();
            ApplicationBookingStoreRoles roles			= m_refConsolidation.GetEffectiveRoles(ao);

			for(int index = 0 ; index < roles.Count ; index++)
			{
				roleNames.Add(roles[index].Name);
			}
			return roleNames;
		}

        /// <summary>
        /// Roles that have a link to ao, after refreshing the role list and each role's links.
        /// </summary>
        public override ArrayList GetAuthorizationObjectRoles(AuthorizationObject ao) 
		{
			ArrayList roles = new ArrayList();

			// get all roles
            m_refConsolidation.ApplicationBookingStoreRoles.Refresh(true);
			foreach(ApplicationBookingStoreRole poeRole in m_refConsolidation.ApplicationBookingStoreRoles)
			{
                poeRole.ApplicationBookingStoreRoleAuthorizationObjects.Refresh(true);
				foreach(ApplicationBookingStoreRoleAuthorizationObject rAO in poeRole.ApplicationBookingStoreRoleAuthorizationObjects)
				{
					// There is no break, so a role with two links to ao is added twice.
					if(rAO.AuthorizationObjectID == ao.ID) 
					{
						roles.Add(rAO.ApplicationBookingStoreRole);
					}
				}			
			}
			return roles;
		}

        /// <summary>
        /// Active authorization objects linked to the role, read from the store's own instance of
        /// the role.
        /// </summary>
        public override ArrayList GetRoleAuthorizationObjects(Object role)
        {
            ArrayList authorizationObjects = new ArrayList();

            // The role is looked up again by ID in this store, so a role from another store does
            // not give its own links.
            ApplicationBookingStoreRole authRole = m_refConsolidation.ApplicationBookingStoreRoles[(role as ApplicationBookingStoreRole).ID];

            authRole.ApplicationBookingStoreRoleAuthorizationObjects.Refresh(true);
            foreach (ApplicationBookingStoreRoleAuthorizationObject roleAO in authRole.ApplicationBookingStoreRoleAuthorizationObjects)
            {
                // Links to inactive objects are left out.
                if (roleAO.AuthorizationObject.Active)
                {
                    authorizationObjects.Add(roleAO.AuthorizationObject);
                }
            }
            return authorizationObjects;
        }

        /// <summary>
        /// Permissions of the role's permission records, read from the store's own instance after a
        /// refresh.
        /// </summary>
        public override ArrayList GetRolePermissions(Object role)
        {
            ArrayList permissions = new ArrayList();

            // As in GetRoleAuthorizationObjects, the role is re-read by ID from this store's role
            // collection.
            ApplicationBookingStoreRole poeRole = m_refConsolidation.ApplicationBookingStoreRoles[(role as ApplicationBookingStoreRole).ID];
            poeRole.ApplicationBookingStoreRolePermissions.Refresh(true);
            foreach (ApplicationBookingStoreRolePermission rFP in poeRole.ApplicationBookingStoreRolePermissions)
            {
                permissions.Add(rFP.Permission);
            }
            return permissions;
        }

        /// <summary>
        /// Roles that have permission p, each listed once.
        /// </summary>
        public override ArrayList GetPermissionRoles(Permission p)
        {
            ArrayList roles = new ArrayList();

            // get all roles
            this.m_refConsolidation.ApplicationBookingStoreRoles.Refresh(true);
            foreach (ApplicationBookingStoreRole poeRole in m_refConsolidation.ApplicationBookingStoreRoles)
            {
                poeRole.ApplicationBookingStoreRolePermissions.Refresh(true);
                foreach (ApplicationBookingStoreRolePermission rFP in poeRole.ApplicationBookingStoreRolePermissions)
                {
                    if (rFP.PermissionID == p.ID)
                    {
                        roles.Add(rFP.ApplicationBookingStoreRole);
                        // Break stops at the first match per role, so a role with duplicate
                        // records for p appears only once.
                        break;
                    }
                }
            }
            return roles;
        }

        public override string GetPermissionsFolderNodeDisplayName()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Node_ConsolidationPermissions");
        }

        /// <summary>
        /// Roles of this store that pass the inherited role filter on name and the static and
        /// initial flags.
        /// </summary>
        public override ArrayList GetRoles()
        {
            ArrayList roles = new ArrayList();

           
            this.m_refConsolidation.ApplicationBookingStoreRoles.Refresh();
            foreach (ApplicationBookingStoreRole poeRole in this.m_refConsolidation.ApplicationBookingStoreRoles)
            {
                // Each role's Name, IsStatic and IsInitial are passed to the filter; roles it
                // rejects are left out.
                if (this.m_refRolesFilter.DoesMatchFilter(poeRole.Name, poeRole.IsStatic, poeRole.IsInitial))
                {
                    roles.Add(poeRole);
                }
            }
            
            return roles;
        }

        /// <summary>
        /// Permissions offered for assignment: every permission of the root that is not NoRights
        /// and is an object or feature permission.
        /// </summary>
        public override ArrayList GetPermissions()
        {
            ArrayList permissions = new ArrayList();

            this.m_refDWCoreRoot.Permissions.Refresh();
            foreach (Permission p in this.m_refDWCoreRoot.Permissions)
            {
                // NoRights is left out even though it is an object permission.
                if (p.ID.Equals(PermissionID.ObjectPermission.NoRights) == false)
                {
                    // Permissions of any other type are never offered.
                    if (p.TypeEnum == EPermissionType.ObjectPermission || p.TypeEnum == EPermissionType.FeaturePermission)
                    {
                        permissions.Add(p);
                    }
                }
            }

            return permissions;
        }

        /// <summary>
        /// Opens the listing dialog for one authorization object modally; it does nothing if no
        /// store is set.
        /// </summary>
        public override void ShowPermissionOverViewDialog(AuthorizationObject authObj)
        {
            if (m_refConsolidation != null)
            {
                frmListing frm = new frmListing(m_refConsolidation, authObj);
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the listing dialog for the whole store modally; it does nothing if no store is
        /// set.
        /// </summary>
        public override void ShowPermissionListingDialog()
        {
            if (m_refConsolidation != null)
            {
                frmListing frm = new frmListing(m_refConsolidation);
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// Opens the listing dialog for the given authorization object IDs modally; it does nothing
        /// if no store is set.
        /// </summary>
        public override void ShowPermissionListingDialog(ArrayList authObjectIDs)
        {
            if (m_refConsolidation != null)
            {
                frmListing frm = new frmListing(m_refConsolidation, authObjectIDs);
                frm.ShowDialog();
            }
        }
    }
}
