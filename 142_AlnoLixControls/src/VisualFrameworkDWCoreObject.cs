/*
 * Adapts one VisualFramework's roles, and its links from roles to permissions, registered
 * applications and authorization objects, to the DWCoreObject contract, so generic
 * permission-management dialogs and toolbars can list, assign and remove them. Role arguments
 * arrive as object and are cast to VisualFrameworkRole. Framework-level data (roles, effective and
 * inherited permissions) comes from m_refVisualFramework. Root-level data (transactions, the
 * permission catalogue, authorization objects, projects, fast load) goes through the inherited
 * m_refDWCoreRoot. Each write follows Checkout, change or Delete, then Checkin on the affected
 * object, and only SetPermissionAssignedApplications and DeleteRole wrap their writes in a root
 * transaction.
 */
#region namespace

using System;
using System.Collections;
using System.Collections.Generic;

using AlnoLix;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tree;

using AlnoLix.Resource;

using QuateTo.Controls;

#endregion

namespace AlnoLix.Controls
{
    /// <summary>
    /// Each instance serves one framework, fixed at construction, and every role-centred method
    /// works on that framework's VisualFrameworkRoles collection.
    /// </summary>
    public sealed class VisualFrameworkDWCoreObject : DWCoreObject
    {
        #region member variables
        /// <summary>
        /// Assigned only in the constructor; the dialog methods at the end still test it for null
        /// before use.
        /// </summary>
        private VisualFramework m_refVisualFramework;
        #endregion

        #region constructors
        /// <summary>
        /// The base receives the framework's root, while the framework itself is kept for the
        /// framework-level queries below.
        /// </summary>
        public VisualFrameworkDWCoreObject(VisualFramework vf)
            : base( vf.Root() )
        {
            m_refVisualFramework = vf;
        }
        #endregion

        #region methods
        #region public

        #region DWCoreObject overrides
        /// <summary>
        /// Finds the role's first role-permission link whose PermissionID equals p.ID, then
        /// collects the RegisterredApplication of every registered link beneath it. Duplicates are
        /// dropped through ArrayList.Contains, which compares with Equals, so links to apps A, B, A
        /// yield [A, B]. When the role has no such link, the result is an empty list.
        /// </summary>
        public override ArrayList GetPermissionAssignedApplications(object objrole, Permission p)
        {
            ArrayList objApps = new ArrayList();
            // A direct cast, so an argument that is not a VisualFrameworkRole throws
            // InvalidCastException here.
            VisualFrameworkRole role = (VisualFrameworkRole)objrole;

            VisualFrameworkRolePermission objRolePermission = null;
            // Only the first link with a matching PermissionID is used, because the loop breaks on
            // it.
            foreach (VisualFrameworkRolePermission objRolePerm in role.VisualFrameworkRolePermissions)
            {
                if (objRolePerm.PermissionID == p.ID)
                {
                    objRolePermission = objRolePerm;
                    break;
                }
            }

            if (null != objRolePermission)
            {
                RegisterredApplication objRegApp = null;

                foreach (VisualFrameworkRegisterredRolePermission objRegRolePerm in objRolePermission.VisualFrameworkRoleRegisterredRolePermissions)
                {
                    objRegApp = objRegRolePerm.RegisterredApplication;
                    if (!objApps.Contains(objRegApp))
                    {
                        objApps.Add(objRegApp);
                    }
                }
            }

            return objApps;
        }

        /// <summary>
        /// Makes the role's registered applications for permission p equal to selectedObjects by
        /// deleting links to unselected apps and adding links for selected apps not yet linked.
        /// Returns true after a commit. Returns false if the framework lacks the required
        /// permissions, in which case everything is rolled back. Also returns true, with nothing
        /// written, when the role has no link for p. Any exception rolls back and is rethrown.
        /// </summary>
        public override bool SetPermissionAssignedApplications(object objrole, Permission p, ArrayList selectedObjects)
        {
            bool bRetVal = true;

            // newValues refers to the caller's own list, not a copy, so the Remove calls below
            // shrink selectedObjects; afterwards it holds only the apps that were newly linked.
            ArrayList newValues = selectedObjects;
            
            VisualFrameworkRole role = (VisualFrameworkRole)objrole;

            VisualFrameworkRolePermission objRolePermission = null;
            foreach (VisualFrameworkRolePermission objRolePerm in role.VisualFrameworkRolePermissions)
            {
                if (objRolePerm.PermissionID == p.ID)
                {
                    objRolePermission = objRolePerm;
                    break;
                }
            }

            VisualFrameworkRegisterredRolePermission objRegRolePerm;
            if (null != objRolePermission)
            {
                m_refDWCoreRoot.BeginTransaction();
                try
                {
                    // Copying the links first means the deleting loop below never enumerates the
                    // live collection it is deleting from.
                    List<VisualFrameworkRegisterredRolePermission> existingValues = new List<VisualFrameworkRegisterredRolePermission>();
                    
                    foreach (VisualFrameworkRegisterredRolePermission regrpTemp in objRolePermission.VisualFrameworkRoleRegisterredRolePermissions)
                    {
                        existingValues.Add(regrpTemp);
                    }

                    RegisterredApplication o;
                    foreach (VisualFrameworkRegisterredRolePermission existingValue in existingValues)
                    {
                        o = existingValue.RegisterredApplication;
                        // Example: existing links to A and B with selection [B, C]: A's link is
                        // deleted, B is removed from newValues as already present, and only C is
                        // left to be added.
                        if (newValues.Contains(o))
                        {
                            newValues.Remove(o);
                        }
                        else
                        {
                            existingValue.Checkout(true);
                            existingValue.Delete(true);
                            existingValue.Checkin(true);
                        }
                    }

                    foreach (RegisterredApplication item in newValues)
                    {
                        // Add creates a new link under this role-permission; it is checked in once
                        // its application is set.
                        objRegRolePerm = objRolePermission.VisualFrameworkRoleRegisterredRolePermissions.Add();
                        objRegRolePerm.RegisterredApplication = item;
                        objRegRolePerm.Checkin(true);
                    }

                    // Checked only after every delete and add, so a framework lacking either View
                    // or Administer discards the whole batch through the rollback below rather
                    // than being stopped beforehand.
                    if (   m_refVisualFramework.GetInheritedPermission( PermissionID.ObjectPermission.View )
                        && m_refVisualFramework.GetInheritedPermission( PermissionID.ObjectPermission.Administer ) )
                    {
                        m_refDWCoreRoot.CommitTransaction();
                    }
                    else
                    {
                        bRetVal = false;
                        m_refDWCoreRoot.RollbackTransaction();                        
                    }
                }
                catch (Exception ex)
                {
                    // Rolls back the partial batch before the exception leaves the method.
                    bRetVal = false;
                    m_refDWCoreRoot.RollbackTransaction();
                    throw ex;
                }
            }
            
            return bRetVal;
        }

        public override string GetHeaderDisplayText()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_Header_VisualFramework" );
        }

        /// <summary>
        /// Does nothing if the root returns no fast-load object. Otherwise it first loads four
        /// root-level object types, then only this framework's own record with four child types
        /// beneath it, and finally two named tables. That order puts the catalogue types
        /// (permissions, applications, authorization objects) in place before the framework's links
        /// that point at them are loaded.
        /// </summary>
        public override void ActivateFastLoad()
        {
            IDWCoreFastLoad objFastLoad = m_refDWCoreRoot.ActivateFastLoad();
            if (null != objFastLoad)
            {
                string[] initialObjTypes = new string[] { 
                                                          AuthorizationObject.ObjectName()
                                                        , AuthorizationObjectType.ObjectName()
                                                        , Permission.ObjectName()
                                                        , RegisterredApplication.ObjectName()
                                                        };

                // Loads the root-level types named in initialObjTypes.
                objFastLoad.Load( false, initialObjTypes );


                
                // Load a partial fast load                
                IDWCoreFastLoadDirectives[] fastLoadDirVF = new IDWCoreFastLoadDirectives[1]; // This is only for loading VF objects
                // A single directive restricts the VisualFramework load to the record whose ID
                // matches this framework.
                fastLoadDirVF[0] = objFastLoad.CreateDirectives();
                fastLoadDirVF[0].ObjectType = VisualFramework.ObjectName();
                // The Guid's default text form is upper-cased and quoted, so a Guid printing as
                // ab12cd34-... becomes @@ID='AB12CD34-...'.
                fastLoadDirVF[0].WhereClause = string.Format("@@ID='{0}'", m_refVisualFramework.ID.ToString().ToUpper());
                // The four child types are roles, role permissions, role authorization objects and
                // registered role permissions, each created with an empty second argument.
                fastLoadDirVF[0].ChildTypes = new IDWCoreFastLoadChild[4];
                fastLoadDirVF[0].ChildTypes[0] = objFastLoad.CreateChild(VisualFrameworkRole.ObjectName(), string.Empty );
                fastLoadDirVF[0].ChildTypes[1] = objFastLoad.CreateChild(VisualFrameworkRolePermission.ObjectName(), string.Empty);
                fastLoadDirVF[0].ChildTypes[2] = objFastLoad.CreateChild(VisualFrameworkRoleAuthorizationObject.ObjectName(), string.Empty);            
                fastLoadDirVF[0].ChildTypes[3] = objFastLoad.CreateChild(VisualFrameworkRegisterredRolePermission.ObjectName(), string.Empty);
                
                // Execute partial fast load
                objFastLoad.LoadPartial( fastLoadDirVF );

                string[] tableTypes = new string[] { "sObjStatic", "sObjInitial" };
                objFastLoad.LoadTables( tableTypes );
            }
        }

        /// <summary>
        /// Uses an as-cast, so a non-role argument gives null and the ID access throws
        /// NullReferenceException.
        /// </summary>
        public override Guid GetRoleID(object role)
        {
            return ( role as VisualFrameworkRole ).ID;
        }

        /// <summary>
        /// Inside one transaction, deletes every permission link of the role, then every
        /// authorization-object link, then the role itself recursively; any exception rolls
        /// everything back and is rethrown.
        /// </summary>
        public override void DeleteRole(object role)
        {
            VisualFrameworkRole objVisualFrameworkRole = role as VisualFrameworkRole;

            VisualFrameworkRolePermission objRolePerm = null;
            VisualFrameworkRoleAuthorizationObject objRoleAO = null;
            
            m_refDWCoreRoot.BeginTransaction();
            try
            {
                // Always takes entry 0, so the loop ends only when each delete and checkin takes
                // that entry out of the collection and Count falls to zero.
                while (objVisualFrameworkRole.VisualFrameworkRolePermissions.Count > 0)
                {
                    objRolePerm = objVisualFrameworkRole.VisualFrameworkRolePermissions[0];
                    objRolePerm.Checkout(true);
                    objRolePerm.Delete(true);
                    objRolePerm.Checkin(true);
                }

                // Runs after the permission links are gone and follows the same index-0 pattern
                // for the authorization-object links.
                while (objVisualFrameworkRole.VisualFrameworkRoleAuthorizationObjects.Count > 0)
                {
                    objRoleAO = objVisualFrameworkRole.VisualFrameworkRoleAuthorizationObjects[0];
                    objRoleAO.Checkout(true);
                    objRoleAO.Delete(true);
                    objRoleAO.Checkin(true);
                }
                
                // With the direct links already removed, the role and whatever remains beneath it
                // are checked out, deleted and checked in recursively.
                objVisualFrameworkRole.CheckoutRecursive(false, true);
                objVisualFrameworkRole.DeleteRecursive(true);
                objVisualFrameworkRole.CheckinRecursive(true);
                
                m_refDWCoreRoot.CommitTransaction();
            }
            catch (Exception ex)
            {
                m_refDWCoreRoot.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// Removes the first permission link of the role whose PermissionID matches and returns at
        /// once, so at most one link is deleted and a role without the permission is left
        /// unchanged. No transaction is opened. On failure the checkout is undone and the exception
        /// rethrown.
        /// </summary>
        public override void UnassignPermissionFromRole(Permission permission, object role)
        {
            VisualFrameworkRole objVisualFrameworkRole = role as VisualFrameworkRole;
            foreach (VisualFrameworkRolePermission objRolePerm in objVisualFrameworkRole.VisualFrameworkRolePermissions)
            {
                if (objRolePerm.PermissionID == permission.ID)
                {
                    try
                    {
                        objRolePerm.Checkout(true);
                        objRolePerm.Delete(true);
                        objRolePerm.Checkin(true);
                        // Returning straight after the delete also ends the enumeration over the
                        // collection that was just changed.
                        return;
                    }
                    catch (Exception exc)
                    {                        
                        objRolePerm.UndoCheckout(false);
                        throw exc;
                    }                    
                }
            }
        }

        /// <summary>
        /// Mirrors UnassignPermissionFromRole for authorization objects: at most one matching link
        /// is deleted, and a failure undoes the checkout before rethrowing.
        /// </summary>
        public override void UnassignAuthorizationObjectFromRole(AuthorizationObject authorizationObject, object role)
        {
            VisualFrameworkRole objVisualFrameworkRole = role as VisualFrameworkRole;
            foreach (VisualFrameworkRoleAuthorizationObject objRoleAO in objVisualFrameworkRole.VisualFrameworkRoleAuthorizationObjects)
            {
                if (objRoleAO.AuthorizationObjectID == authorizationObject.ID)
                {
                    try
                    {
                        objRoleAO.Checkout(true);
                        objRoleAO.Delete(true);
                        objRoleAO.Checkin(true);
                        return;
                    }
                    catch (Exception exc)
                    {                        
                        objRoleAO.UndoCheckout(false);
                        throw exc;
                    }                    
                }
            }
        }

        /// <summary>
        /// Returns the framework's roles, freshly refreshed, that are not in GetPermissionRoles(p);
        /// the exclusion relies on Equals between the role objects returned by both lists.
        /// </summary>
        public override ArrayList GetPermissionUnassignedRoles(Permission p)
        {
            ArrayList assigned = GetPermissionRoles(p);
            ArrayList ret = new ArrayList();

            m_refVisualFramework.VisualFrameworkRoles.Refresh(true);
            foreach (VisualFrameworkRole objRole in m_refVisualFramework.VisualFrameworkRoles)
            {
                if (!assigned.Contains(objRole))
                    ret.Add(objRole);
            }
            return ret;
        }

        /// <summary>
        /// A linear scan of the role's loaded permission links by ID, with no refresh, so the
        /// answer reflects whatever is currently loaded.
        /// </summary>
        public override bool IsPermissionAssignedToRole(Permission p, object role)
        {
            VisualFrameworkRole objVisualFrameworkRole = role as VisualFrameworkRole;
            foreach (VisualFrameworkRolePermission objRolePerm in objVisualFrameworkRole.VisualFrameworkRolePermissions)
            {
                if (objRolePerm.PermissionID == p.ID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns root authorization objects that are Active and not already assigned;
        /// GetRoleAuthorizationObjects also returns active objects only, so inactive objects appear
        /// in neither list.
        /// </summary>
        public override ArrayList GetRoleUnassignedAuthorizationObjects(object role)
        {
            ArrayList assigned = GetRoleAuthorizationObjects(role);
            ArrayList ret = new ArrayList();

            m_refDWCoreRoot.AuthorizationObjects.Refresh(true);
            foreach (AuthorizationObject objTemp in m_refDWCoreRoot.AuthorizationObjects)
            {
                if ( !assigned.Contains(objTemp) && objTemp.Active )
                    ret.Add(objTemp);
            }

            return ret;
        }

        public override string GetDisplayName_AssignPermissionDialog_Title()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_Title_AssignVisualFrameworkPermissions" );
        }

        public override string GetDisplayName_AssignPermissionDialog_AvailableObjects()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_Label_AvailableVisualFrameworkPermissions" );
        }

        public override string GetDisplayName_AssignPermissionDialog_SelectedObjects()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_Label_SelectedVisualFrameworkPermissions" );
        }

        /// <summary>
        /// For each role and each permission not yet assigned, creates a link and checks it in. A
        /// duplicate-identifier database error counts as an existing assignment and the loop goes
        /// on. Any other error undoes the checkout and is rethrown, stopping the remaining pairs.
        /// No transaction is opened here.
        /// </summary>
        public override void AssignPermissionsToRoles(ArrayList permissions, ArrayList roles)
        {
            VisualFrameworkRolePermission objPermRole;
            VisualFrameworkRole role;
            foreach (object rObj in roles)
            {
                // A direct cast, so a non-role entry in roles throws InvalidCastException before
                // any link is created for it.
                role = (VisualFrameworkRole)rObj;
                foreach (Permission p in permissions)
                {
                    // Checks against the role's loaded links, without a refresh, so a link created
                    // elsewhere shows up only through the duplicate-identifier path below.
                    if (!IsPermissionAssignedToRole(p, role))
                    {
                        try
                        {
                            objPermRole = role.VisualFrameworkRolePermissions.Add();
                        }
                        catch (Exception exc)
                        {                            
                            throw exc;
                        }
                        objPermRole.VisualFrameworkRole = role;
                        objPermRole.Permission = p;

                        try
                        {
                            objPermRole.Checkin(true);
                        }
                        catch (DWCoreDatabaseException objDbEx)
                        {                            
                            if(objDbEx.ErrorType == DWCoreDatabaseExceptionType.IdentifierAlreadyExist)
                            // If we get a DWCoreDatabaseException (Error Identifier already exists in database (ID='{0}')), the permission is already assigned to 
                            // this role. So delete "our" copy of the object but go on with the rest. In the case 
                            // we come across this exception, this is not an error as an object is undergone.
                            {
                                objPermRole.Delete(false);
                                objPermRole.Checkin(false);
                                continue;
                            }

                            // Any other database error releases the new link's checkout before the
                            // exception is passed on.
                            objPermRole.UndoCheckout(false);

                            throw objDbEx;
                        }
                        catch (Exception ex)
                        {
                            // Non-database failures release the checkout in the same way.
                            objPermRole.UndoCheckout(false);
                            throw ex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the assignable permissions from GetPermissions minus those the role already
        /// holds; for example, available [P1, P2, P3] with the role holding [P2] gives [P1, P3].
        /// </summary>
        public override ArrayList GetRoleUnassignedPermissions(object role)
        {
            ArrayList assigned = GetRolePermissions(role);
            ArrayList ret = new ArrayList();

            ArrayList all = GetPermissions();
            foreach (Permission p in all)
            {
                if (!assigned.Contains(p))
                    ret.Add(p);
            }

            return ret;
        }

        /// <summary>
        /// True for a VisualFrameworkRole or a subclass; null and other types give false.
        /// </summary>
        public override bool IsRole(object role)
        {
            return (role is VisualFrameworkRole);
        }

        public override void UndoeCheckoutRole(object role, bool throwException)
        {
            ( role as VisualFrameworkRole ).UndoCheckout(throwException);
        }

        /// <summary>
        /// Only sets the two properties in memory; nothing is checked out or checked in here.
        /// </summary>
        public override void SetRoleNameDescription(object role, string name, string description)
        {
            ( role as VisualFrameworkRole ).Name = name;
            ( role as VisualFrameworkRole ).Description = description;
        }

        public override void SetRoleRanking(object role, string ranking)
        {
            VisualFrameworkRole objVisualFrameworkRole = role as VisualFrameworkRole;

            if ((null != ranking) && (0 < ranking.Length))
            {
                objVisualFrameworkRole.ChildOrder = new DoubleValue(Convert.ToDouble(ranking), false);
            }
            else
            {
                objVisualFrameworkRole.ChildOrder = DoubleValue.NullValue;
            }
        }

        public override void CheckinRole(object role)
        {
            ( role as VisualFrameworkRole ).Checkin(true);
        }

        public override string GetDialogTitleText_RoleProperties()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_Title_VisualFrameworkRoleProperties" );
        }

        public override void CheckoutRole(object role)
        {
            ( role as VisualFrameworkRole ).Checkout(true);
        }

        /// <summary>
        /// Adds the role to this framework's collection, fills in name and description, and checks
        /// it in immediately. No test for an existing role of the same name is made here.
        /// </summary>
        public override object NewRole(string name, string description)
        {
            VisualFrameworkRole role = m_refVisualFramework.VisualFrameworkRoles.Add();
            role.Name = name;
            role.Description = description;
            role.Checkin(true);
            return role;
        }

        /// <summary>
        /// The limit is read from the Name property's metadata, so it follows the stored schema
        /// rather than a constant.
        /// </summary>
        public override int GetRolePropertyNameMaximumLength()
        {
            return DWCorePropertyAttributes.GetPropertyLength( VisualFrameworkRole.ObjectName(), "Name" );
        }

        public override int GetRolePropertyDescriptionMaximumLength()
        {
            return DWCorePropertyAttributes.GetPropertyLength( VisualFrameworkRole.ObjectName(), "Description" );
        }

        public override string GetDialogTitleText_NewRole()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_Title_NewVisualFrameworkRole" );
        }

        /// <summary>
        /// Returns every role name except those equal to NameNotInList, using case-sensitive
        /// ordinal string comparison, and returns all names when the argument is null. Roles A, B,
        /// C with "B" give [A, C]. Several roles sharing the excluded name are all left out. The
        /// collection is not refreshed first.
        /// </summary>
        public override ArrayList GetAvailableRoleNames(string NameNotInList)
        {
            ArrayList ret = new ArrayList();
            bool bNameAvailable;
            foreach (VisualFrameworkRole role in m_refVisualFramework.VisualFrameworkRoles)
            {
                bNameAvailable = true;


                if (null != NameNotInList)
                {
                    bNameAvailable = NameNotInList != role.Name;
                }


                if (bNameAvailable)
                {
                    ret.Add(role.Name);
                }
            }

            return ret;
        }

        /// <summary>
        /// Like IsPermissionAssignedToRole, a scan by ID over the loaded links with no refresh.
        /// </summary>
        public override bool IsAuthorizationObjectAssignedToRole(AuthorizationObject authorizationObject, object role)
        {
            VisualFrameworkRole objVisualFrameworkRole = role as VisualFrameworkRole;
            foreach( VisualFrameworkRoleAuthorizationObject objRoleAO in objVisualFrameworkRole.VisualFrameworkRoleAuthorizationObjects )
            {
                if ( objRoleAO.AuthorizationObjectID == authorizationObject.ID )
                {
                    return true;
                }
            }
            
            return false;
        }

        public override string GetDisplayName_AssignRoleDialog_Title()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_Title_AssignVisualFrameworkRoles" );
        }

        public override string GetDisplayName_AssignRoleDialog_AvailableObjects()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_Label_AvailableVisualFrameworkRoles" );
        }

        public override string GetDisplayName_AssignRoleDialog_SelectedObjects()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_Label_SelectedVisualFrameworkRoles" );
        }

        /// <summary>
        /// Mirrors AssignPermissionsToRoles for authorization objects: pairs already assigned are
        /// skipped, a duplicate-identifier error discards the local copy and moves on, and any
        /// other error undoes the checkout and is rethrown.
        /// </summary>
        public override void AssignAuthorizationObjectsToRoles(ArrayList authorizationObjects, ArrayList roles)
        {
            VisualFrameworkRoleAuthorizationObject objRoleAO;
            VisualFrameworkRole role;
            foreach (object rObj in roles)
            {
                role = (VisualFrameworkRole)rObj;
                foreach (AuthorizationObject ao in authorizationObjects)
                {
                    if (!IsAuthorizationObjectAssignedToRole(ao, role))
                    {
                        try
                        {
                            objRoleAO = role.VisualFrameworkRoleAuthorizationObjects.Add();
                        }
                        catch (Exception exc)
                        {                            
                            throw exc;
                        }
                        objRoleAO.VisualFrameworkRole = role;
                        objRoleAO.AuthorizationObject = ao;

                        try
                        {
                            objRoleAO.Checkin(true);
                        }
                        catch (DWCoreDatabaseException objDbEx)
                        {                            
                            if (objDbEx.ErrorType == DWCoreDatabaseExceptionType.IdentifierAlreadyExist)
                            // If we get a DWCoreDatabaseException (Error Identifier already exists in database (ID='{0}')), the permission is already assigned to 
                            // this role. So delete "our" copy of the object but go on with the rest. In the case 
                            // we come across this exception, this is not an error as an object is undergone.
                            {
                                objRoleAO.Delete(false);
                                objRoleAO.Checkin(false);
                                continue;
                            }

                            objRoleAO.UndoCheckout(false);

                            throw objDbEx;
                        }
                        catch (Exception ex)
                        {
                            objRoleAO.UndoCheckout(false);
                            throw ex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The complement of GetAuthorizationObjectRoles(ao) over the refreshed role list, again
        /// matched with Equals.
        /// </summary>
        public override ArrayList GetAuthorizationObjectUnassignedRoles(AuthorizationObject ao)
        {
            ArrayList assigned = GetAuthorizationObjectRoles(ao);
            ArrayList ret = new ArrayList();

            m_refVisualFramework.VisualFrameworkRoles.Refresh(true);
            foreach( VisualFrameworkRole role in m_refVisualFramework.VisualFrameworkRoles )
            {
                if (!assigned.Contains(role))
                    ret.Add(role);
            }

            return ret;
        }

        /// <summary>
        /// Looks up the Administer permission in the root catalogue and then walks every project's
        /// frameworks for the one whose ID equals this framework's. The inherited-permission query
        /// goes to that project-held instance, not to m_refVisualFramework. Returns false if no
        /// project contains a framework with this ID.
        /// </summary>
        public override bool IsAdministrator()
        {
            Permission objAdminPermission = m_refDWCoreRoot.Permissions[PermissionID.ObjectPermission.Administer];
            foreach (Project objProject in m_refDWCoreRoot.Projects)
            {
                foreach (VisualFramework objVF in objProject.VisualFrameworks)
                {
                    if (objVF.ID == m_refVisualFramework.ID)
                    {
                        return objVF.GetInheritedPermission(objAdminPermission);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Refresh(true) applies to the role object itself; GetRolePermissions and
        /// GetRoleAuthorizationObjects refresh its link collections separately.
        /// </summary>
        public override void RefreshRole(object role)
        {
            VisualFrameworkRole vfr = role as VisualFrameworkRole;
            vfr.Refresh(true);
        }

        /// <summary>
        /// Returns the same resource key as GetToolbarButtonTooltipText_Permissions_AssignRole, so
        /// both buttons show the same tooltip.
        /// </summary>
        public override string GetToolbarButtonTooltipText_SsoObjects_AssignRole()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_ToolbarButton_AssignVisualFrameworkRole" );
        }

        public override string GetToolbarButtonTooltipText_Roles_New()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_ToolbarButton_NewVisualFrameworkRole" );
        }

        public override string GetToolbarButtonTooltipText_Roles_NewDorveren()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_ToolbarButton_NewDorverenRole" );
        }

        public override string GetToolbarButtonTooltipText_Roles_AssignPermission()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_ToolbarButton_AssignVisualFrameworkPermission" );
        }

        public override string GetToolbarButtonTooltipText_Permissions_AssignRole()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_ToolbarButton_AssignVisualFrameworkRole" );
        }

        public override string GetRoleName(object role)
        {
            VisualFrameworkRole objVisualFrameworkRole = (role as VisualFrameworkRole);
            return objVisualFrameworkRole.Name;
        }

        public override string GetRolesFolderNodeDisplayName()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_Node_VisualFrameworkRoles" );
        }

        /// <summary>
        /// A null description is returned as an empty string, so callers never receive null from
        /// this method.
        /// </summary>
        public override string GetRoleDescription(object role)
        {
            VisualFrameworkRole objVisualFrameworkRole = (role as VisualFrameworkRole);

            if (null == objVisualFrameworkRole.Description)
            {
                return string.Empty;
            }

            return objVisualFrameworkRole.Description;
        }

        /// <summary>
        /// Returns an empty string when ChildOrder is null or exactly 0.0, otherwise the value
        /// formatted in the current culture. Example: 3.0 gives "3", while SetRoleRanking("0")
        /// reads back as "".
        /// </summary>
        public override string GetRoleRanking(object role)
        {
            VisualFrameworkRole objVisualFrameworkRole = (role as VisualFrameworkRole);

            return ((!objVisualFrameworkRole.ChildOrder.Null) && (0.0 != objVisualFrameworkRole.ChildOrder.Value)) ? objVisualFrameworkRole.ChildOrder.Value.ToString() : "";
        }

        /// <summary>
        /// Always false, while the ranking getter and setter above still work.
        /// </summary>
        public override bool ShowRoleRanking()
        {
            return false;
        }

        /// <summary>
        /// Always empty, matching SetAuthorizationObjectModelPreferredRole below, which stores
        /// nothing.
        /// </summary>
        public override string GetAuthorizationObjectModelPreferredRole( AuthorizationObject ao )
        {
            return string.Empty;
        }

        public override void SetAuthorizationObjectModelPreferredRole(AuthorizationObject ao, string RoleName)
        {
            // there is no such thing as mode prefered role in this class
            // do nothing
        }

        /// <summary>
        /// Copies the framework's effective permissions for ao, fetched with false as the second
        /// argument, into an ArrayList and drops repeats by Equals.
        /// </summary>
        public override ArrayList GetEffectivePermissions(AuthorizationObject ao)
        {
            ArrayList ret = new ArrayList();
            Permissions perms = m_refVisualFramework.GetEffectivePermissions(ao, false);
            foreach (Permission perm in perms)
            {
                if (!ret.Contains(perm))
                    ret.Add(perm);
            }
            return ret;
        }

        /// <summary>
        /// Keeps the order and any repeats of the effective role names, unlike
        /// GetEffectivePermissions, which removes duplicates.
        /// </summary>
        public override ArrayList GetEffectiveRoleNames(AuthorizationObject ao)
        {
            ArrayList ret = new ArrayList();
            VisualFrameworkRoles roles = m_refVisualFramework.GetEffectiveRoles(ao);
            for (int i = 0; i < roles.Count; i++)
            {
                ret.Add(roles[i].Name);
            }
            return ret;
        }

        /// <summary>
        /// Refreshes the roles and each role's authorization-object links, then adds the link's
        /// role for every link whose ID matches. There is no break, so a role holding two links to
        /// the same object is added twice.
        /// </summary>
        public override ArrayList GetAuthorizationObjectRoles(AuthorizationObject ao)
        {
            ArrayList assignedRoles = new ArrayList();

            m_refVisualFramework.VisualFrameworkRoles.Refresh(true);
            foreach (VisualFrameworkRole iRole in m_refVisualFramework.VisualFrameworkRoles)
            {
                iRole.VisualFrameworkRoleAuthorizationObjects.Refresh(true);
                foreach (VisualFrameworkRoleAuthorizationObject objRoleAO in iRole.VisualFrameworkRoleAuthorizationObjects)
                {
                    if (objRoleAO.AuthorizationObjectID == ao.ID)
                    {
                        assignedRoles.Add(objRoleAO.VisualFrameworkRole);
                    }
                }
            }

            return assignedRoles;
        }

        /// <summary>
        /// Looks the role up again by ID in this framework's collection before refreshing its
        /// links; only active authorization objects are returned.
        /// </summary>
        public override ArrayList GetRoleAuthorizationObjects(object role)
        {
            ArrayList ret = new ArrayList();
            VisualFrameworkRole iRole = m_refVisualFramework.VisualFrameworkRoles[(role as VisualFrameworkRole).ID];
            iRole.VisualFrameworkRoleAuthorizationObjects.Refresh(true);
            foreach (VisualFrameworkRoleAuthorizationObject objRoleAO in iRole.VisualFrameworkRoleAuthorizationObjects)
            {
                if ( objRoleAO.AuthorizationObject.Active )
                {
                    ret.Add(objRoleAO.AuthorizationObject);
                }
            }

            return ret;
        }
        
        /// <summary>
        /// Same lookup by ID as GetRoleAuthorizationObjects, but with no Active filter on the
        /// returned permissions.
        /// </summary>
        public override ArrayList GetRolePermissions(object role)
        {
            ArrayList ret = new ArrayList();
            VisualFrameworkRole iRole = m_refVisualFramework.VisualFrameworkRoles[(role as VisualFrameworkRole).ID];
            iRole.VisualFrameworkRolePermissions.Refresh(true);
            foreach (VisualFrameworkRolePermission objRolePerm in iRole.VisualFrameworkRolePermissions)
            {
                ret.Add(objRolePerm.Permission);
            }

            return ret;
        }

        /// <summary>
        /// Refreshes roles and their permission links; the break after the first match means each
        /// role is added at most once.
        /// </summary>
        public override ArrayList GetPermissionRoles(Permission p)
        {
            ArrayList assignedRoles = new ArrayList();

            m_refVisualFramework.VisualFrameworkRoles.Refresh(true);
            foreach (VisualFrameworkRole iRole in m_refVisualFramework.VisualFrameworkRoles)
            {
                iRole.VisualFrameworkRolePermissions.Refresh(true);
                foreach (VisualFrameworkRolePermission objRolePerm in iRole.VisualFrameworkRolePermissions)
                {
                    if (objRolePerm.PermissionID == p.ID)
                    {
                        assignedRoles.Add(objRolePerm.VisualFrameworkRole);
                        break;
                    }
                }
            }

            return assignedRoles;
        }

        public override string GetPermissionsFolderNodeDisplayName()
        {
            return StringResource.Singleton.GetString( "PermissionManagement_Node_VisualFrameworkPermissions" );
        }


        /// <summary>
        /// Refresh is called here without the true argument used elsewhere. Roles are kept only
        /// when the inherited m_refRolesFilter accepts their name, IsStatic and IsInitial values.
        /// </summary>
        public override ArrayList GetRoles()
        {
            ArrayList ret = new ArrayList();

            m_refVisualFramework.VisualFrameworkRoles.Refresh();

            foreach (VisualFrameworkRole role in m_refVisualFramework.VisualFrameworkRoles)
            {
                if ( m_refRolesFilter.DoesMatchFilter( role.Name, role.IsStatic, role.IsInitial ) )
                {
                    ret.Add(role);
                }                
            }
            return ret;
        }

        /// <summary>
        /// The root permission catalogue filtered to VisualFramework and WildCard types;
        /// GetRoleUnassignedPermissions builds its list from this result.
        /// </summary>
        public override ArrayList GetPermissions()
        {
            ArrayList ret = new ArrayList();
            m_refDWCoreRoot.Permissions.Refresh();
            foreach( Permission p in m_refDWCoreRoot.Permissions )
            {
                // Exclude the No Rights permission from the list...
                if ( !p.ID.Equals( PermissionID.ObjectPermission.NoRights ) )
                {
                    if ( ( p.TypeEnum == EPermissionType.VisualFramework ) || ( p.TypeEnum == EPermissionType.WildCard ) )
                    {
                        ret.Add(p);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Opens the listing form modally for one authorization object; no dialog is shown when the
        /// framework reference is null.
        /// </summary>
        public override void ShowPermissionOverViewDialog(AuthorizationObject authObj)
        {
            if (null != m_refVisualFramework)
            {
                frmListing frm = new frmListing(m_refVisualFramework, authObj);
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// The same listing form without an authorization-object argument.
        /// </summary>
        public override void ShowPermissionListingDialog()
        {
            if (null != m_refVisualFramework)
            {
                frmListing frm = new frmListing(m_refVisualFramework);
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// The same listing form, given the list of authorization-object IDs.
        /// </summary>
        public override void ShowPermissionListingDialog(ArrayList authObjectIDs)
        {
            if (null != m_refVisualFramework)
            {
                frmListing frm = new frmListing(m_refVisualFramework, authObjectIDs);
                frm.ShowDialog();
            }
        }
        #endregion // DWCoreObject overrides
        #endregion // public


        #endregion // methods
    }
}
