using System;
using System.Collections.Generic;
using System.Collections;
using System.Security;

using System.Text;

using System.Windows.Forms;

using AlnoLix.Tree;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI.Database;


namespace AlnoLix.Controls
{
    /// <summary>
    /// Class holding all the special code that is used for the dwcore if
    /// used as the common object store.
    /// 
    /// If we like to use the DWCore as the COS the interface methods are getting
    /// activated. All the methods for the DWCoreObject class are handled in the interface class;
    /// this class has the COS specific code.
    /// 
    /// To add other objects to the COS the interface methods have to be implemented an modified.
    /// Either completly new classes derived from the DWObjectCore can be implemented or this class
    /// and the interface extended and adapted.
    /// </summary>
    public sealed class CommonObjectStoreDWCoreObject : DWCoreObject
    {
        public CommonObjectStoreDWCoreObject(AlnoLix.Tree.Root dwCoreRoot)
            : base(dwCoreRoot)
        {

        }

        /// <summary>
        /// Get the assigned repository objects of a role, permission and objecttype combination.
        /// </summary>
        /// <param name="objrole">Role (RepositoryRole or Dummy Role objects).</param>
        /// <param name="p">Permission.</param>
        /// <returns>Al list of object assigned to the role, permission, objecttype combination.</returns>
        public override ArrayList GetPermissionAssignedApplications(object objrole, Permission p)
        {

            ArrayList ret = new ArrayList();
            // A direct cast, so an object that is not a RepositoryRole throws an
            // InvalidCastException here.
            RepositoryRole role = (RepositoryRole)objrole;

            RepositoryRolePermission selectedRolePermission = null;
            // Only the first link for the permission is used, because a role holds each permission
            // at most once.
            foreach (RepositoryRolePermission rolePermission in role.RepositoryRolePermissions)
            {
                if (rolePermission.PermissionID == p.ID)
                {
                    selectedRolePermission = rolePermission;
                    break;

                }
            }

            // No link for this permission means an empty list is returned.
            if (selectedRolePermission != null)
            {
                foreach (RegisterredRolePermission regRolePerm in selectedRolePermission.RegisterredRolePermissions)
                {
                    RegisterredApplication regObj = regRolePerm.RegisterredApplication;
                    // Each application is returned once, even if it is linked more than once.
                    if (!ret.Contains(regObj)) ret.Add(regObj);
                }
            }

            return ret;
        }

        /// <summary>
        /// Assign a list of registrred application objects to a role-permission  combination.
        /// In an transaction all old objects without any combination to the role-permission -
        /// object type combination will be deleted and the new ones will be added if
        /// not already their.
        /// </summary>
        /// <param name="objrole">Role (RepositoryRole or Dummy Role objects).</param>
        /// <param name="p">Permission.</param>
        /// <param name="selectedObjects">List of registerred applications objects.</param>
        public override bool SetPermissionAssignedApplications(object objrole, Permission p, ArrayList selectedObjects)
        {
            // Stays true unless the transaction is rolled back.
            bool ret = true;
            // neuList is the same instance as selectedObjects, so applications already assigned
            // are removed from the caller's list. On return it holds only the applications that
            // were newly added.
            ArrayList neuList = selectedObjects;
            RepositoryRole role = (RepositoryRole)objrole;

            // is this role - permission combination allready in the repository 
            RepositoryRolePermission selectedRolePermission = null;
            foreach (RepositoryRolePermission rolePermission in role.RepositoryRolePermissions)
            {
                if (rolePermission.PermissionID == p.ID)
                {
                    selectedRolePermission = rolePermission;
                    break;

                }
            }
            if (selectedRolePermission != null)
            {
                // start the transaction to assure an integer state of the role permission
                // object combinations  
                m_refDWCoreRoot.BeginTransaction();
                try
                {
                    // cycle through the existing objects for this role-permission-objecttype combination
                    List<RegisterredRolePermission> regRolePerms = new List<RegisterredRolePermission>();

                    foreach (RegisterredRolePermission regRolePerm1 in selectedRolePermission.RegisterredRolePermissions)
                    {
                        regRolePerms.Add(regRolePerm1);
                    }
                    foreach (RegisterredRolePermission regRolePerm in regRolePerms)
                    {
                        RegisterredApplication regObj = regRolePerm.RegisterredApplication;
                        // if objects is already in the list of new objects
                        if (neuList.Contains(regObj))
                        {
                            // remove it from the list, the combination already exists
                            neuList.Remove(regObj);
                        }
                        else
                        {
                            // delete the combination because it is not in the new list
                            regRolePerm.Checkout(true);
                            regRolePerm.Delete(true);
                            regRolePerm.Checkin(true);
                        }
                    }

                    // add all remaing new role-permission-objectype combinations
                    foreach (RegisterredApplication regAppObject in neuList)
                    {
                        RegisterredRolePermission regRolePerm = selectedRolePermission.RegisterredRolePermissions.Add();
                        regRolePerm.RegisterredApplication = regAppObject;
                        regRolePerm.Checkin(true);

                    }


                    // verify is this user is admninistrator based on the set sso server
                    if (m_refDWCoreRoot.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS))
                    {
                        m_refDWCoreRoot.CommitTransaction();
                    }
                    else
                    {
                        ret = false;
                        m_refDWCoreRoot.RollbackTransaction();
                    }
                }
                catch (System.Exception ex)
                {
                    ret = false;
                    m_refDWCoreRoot.RollbackTransaction();
                    throw ex;
                }

            }
            // True when the changes were committed, and also when the role has no entry for this
            // permission, because then nothing is changed at all.
            return ret;
        }

        // this wont need any overwriting as long as the repository uses repository roles as ENVISION roles
        // and COS permissions are stored in this repository
        /// <summary>
        /// Get the text used as Titletext of the Header panel in the form.
        /// </summary>
        /// <returns>Text as string.</returns>
        public override string GetHeaderDisplayText()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Header_COS");
        }

        /// <summary>
        /// Load all data needed to show permissions, roles, permission-role combinations,
        /// permission-objectype combinations, application objects, registred application objects,
        /// authorization objects and authorization- object-type combinations as user friendly
        /// names into the cache.
        /// </summary>
        public override void ActivateFastLoad()
        {
            // load the management tree objects
            IDWCoreFastLoad fastLoad = m_refDWCoreRoot.ActivateFastLoad();
            // When fast load is not available nothing is preloaded, and the data is loaded on
            // demand as usual.
            if (fastLoad != null)
            {
                // The types to preload: authorization objects and their types, permissions, roles,
                // role-permission links, object-role links, registered applications and their
                // links.
                string[] names = new string[] {	AuthorizationObject.ObjectName(),
													AuthorizationObjectType.ObjectName(),
													Permission.ObjectName(),
													RepositoryRole.ObjectName(),
													RepositoryRolePermission.ObjectName(),
													AuthorizationObjectRepositoryRole.ObjectName(),
													RegisterredApplication.ObjectName(),
													RegisterredRolePermission.ObjectName()};

                fastLoad.Load(true, names);

                // System tables wont be loaded, but we need them 
                string[] systemNames = new string[] { "sObjStatic", "sObjInitial" };
                fastLoad.LoadTables(systemNames);


            }
        }

        /// <summary>
        /// Get the id of a role if displayd in the management frame.
        /// </summary>
        /// <param name="Role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <returns>ID as Guid.</returns>
        public override Guid GetRoleID(object role)
        {
            // The as-cast gives null for any type other than RepositoryRole, and reading ID then
            // throws a NullReferenceException.
            return (role as RepositoryRole).ID; ;
        }

        /// <summary>
        /// Delete a role in the management tree
        /// </summary>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        public override void DeleteRole(object role)
        {
            // Every role method here expects a RepositoryRole. Any other type becomes null and
            // fails on first use.
            RepositoryRole repyRole = role as RepositoryRole;
            RepositoryRolePermission rolePermission = null;
            AuthorizationObjectRepositoryRole aoRepRole = null;
            // A failure in any delete rolls back every delete already made, so the role is never
            // left with only some of its links.
            m_refDWCoreRoot.BeginTransaction();
            try
            {
                // The first entry is always taken because each delete removes it from the
                // collection. The loop ends once the role has no permissions left.
                while (repyRole.RepositoryRolePermissions.Count > 0)
                {
                    rolePermission = repyRole.RepositoryRolePermissions[0];
                    rolePermission.Checkout(true);
                    rolePermission.Delete(true);
                    rolePermission.Checkin(true);
                }
                // Authorization object links go the same way, first entry first, until none are
                // left.
                while (repyRole.AuthorizationObjectRepositoryRoles.Count > 0)
                {
                    aoRepRole = repyRole.AuthorizationObjectRepositoryRoles[0];
                    aoRepRole.Checkout(true);
                    aoRepRole.Delete(true);
                    aoRepRole.Checkin(true);
                }
                // The role itself is deleted only after all its permission and authorization
                // object links are gone, all inside the same transaction.
                repyRole.Checkout(true);
                repyRole.Delete(true);
                repyRole.Checkin(true);
                m_refDWCoreRoot.CommitTransaction();
            }
            catch (Exception ex)
            {
                m_refDWCoreRoot.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// Unassign a role-permission association that exist in the tree for a role.
        /// </summary>
        /// <param name="permission">Permission</param>
        /// <param name="Role">Role (RepositoryRole or Dummy Role objects).</param>
        public override void UnassignPermissionFromRole(Permission permission, object role)
        {

            RepositoryRole repyRole = role as RepositoryRole;
            // remove the correct one
            foreach (RepositoryRolePermission rolePermission in repyRole.RepositoryRolePermissions)
            {
                if (rolePermission.PermissionID == permission.ID)
                {
                    // be carefull if a permission is already assigned generate an exception error!
                    try
                    {
                        rolePermission.Checkout(true);
                        rolePermission.Delete(true);
                        rolePermission.Checkin(true);
                        // Stop after the first match, because the collection has just changed and
                        // one role holds a permission at most once.
                        break;
                    }
                    catch (Exception ex)
                    {
                        // Release the checkout without throwing a second time, so the original
                        // exception reaches the caller.
                        rolePermission.UndoCheckout(false);
                        throw ex;
                    }
                }

            }
        }

        /// <summary>
        /// Unassign an authorization object - role relationship.
        /// </summary>
        /// <param name="authorizationObject">RepositoryObject in the TreeView </param>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects).</param>
        public override void UnassignAuthorizationObjectFromRole(AuthorizationObject authorizationObject, object role)
        {

            RepositoryRole repyRole = role as RepositoryRole;
            foreach (AuthorizationObjectRepositoryRole aoRole in repyRole.AuthorizationObjectRepositoryRoles)
            {
                if (aoRole.AuthorizationObjectID == authorizationObject.ID)
                {
                    // be careful if a ao is already assigned generate an exception error!
                    try
                    {
                        aoRole.Checkout(true);
                        aoRole.Delete(true);
                        aoRole.Checkin(true);
                        // Stop after the first match, because the collection has just changed and
                        // cannot be enumerated further.
                        break;
                    }
                    catch (Exception ex)
                    {
                        aoRole.UndoCheckout(false);
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Get the list of roles that are not assigned to the permission.
        /// </summary>
        /// <param name="p">Permission</param>
        /// <returns>list of roles (RepositoryRole or Dummy Role objects)</returns>
        public override ArrayList GetPermissionUnassignedRoles(Permission p)
        {
            ArrayList rolesAssigned = GetPermissionRoles(p);
            ArrayList rolesUnassigned = new ArrayList();

            // refresh object after checkin, because the tree is not updated in the root cache
            m_refDWCoreRoot.RepositoryRoles.Refresh(true);

            foreach (RepositoryRole r in m_refDWCoreRoot.RepositoryRoles)
            {
                // only if the role is not in the assigned list
                if (!rolesAssigned.Contains(r))
                {
                    rolesUnassigned.Add(r);
                }
            }
            return rolesUnassigned;
        }

        /// <summary>
        /// Check if a permission is already assigned to role.
        /// </summary>
        /// <param name="p">Permission</param>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <returns>Boolean - true if the permission is already assigned.</returns>
        public override bool IsPermissionAssignedToRole(Permission p, object role)
        {
            RepositoryRole repyRole = role as RepositoryRole;
            foreach (RepositoryRolePermission rolePerm in repyRole.RepositoryRolePermissions)
            {
                if (rolePerm.PermissionID == p.ID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get a list of Repositoy Objects that are not assigned to a role.
        /// </summary>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <returns>Array of Authorization Objects</returns>
        public override ArrayList GetRoleUnassignedAuthorizationObjects(object role)
        {
            ArrayList aosAssigned = GetRoleAuthorizationObjects(role);
            ArrayList aosUnassigned = new ArrayList();

            // refresch objec after checkin, because the tree is not updated in the root cache
            m_refDWCoreRoot.AuthorizationObjects.Refresh(true);

            foreach (AuthorizationObject ao in m_refDWCoreRoot.AuthorizationObjects)
            {
                // only if the role is not in the assigned list
                // and only if the active flag is true as requested by the business requirements
                if (!aosAssigned.Contains(ao) && ao.Active)
                {
                    aosUnassigned.Add(ao);
                }
            }
            return aosUnassigned;
        }

        /// <summary>
        /// Get the Title Text of a permission dialog.
        /// </summary>
        /// <returns>Text as string</returns>
        public override string GetDisplayName_AssignPermissionDialog_Title()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Title_AssignCOSPermissions");
        }

        /// <summary>
        /// Get the name of the available objects in a permission dialog.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetDisplayName_AssignPermissionDialog_AvailableObjects()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Label_AvailableCOSPermissions");
        }

        /// <summary>
        /// Get the name of the selected objects in a permission dialog.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetDisplayName_AssignPermissionDialog_SelectedObjects()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Label_SelectedCOSPermissions");
        }

        // after changing this function it basically can be used by all derived DWCOreObjects
        /// <summary>
        /// Assign a list of permission to a list of roles.
        /// </summary>
        /// <param name="permissions">List of permissions</param>
        /// <param name="roles">List of roles (RepositoryRole or Dummy Role objects)</param>
        public override void AssignPermissionsToRoles(ArrayList permissions, ArrayList roles)
        {
            RepositoryRolePermission nRolePermission;
            foreach (RepositoryRole r in roles)
            {
                foreach (Permission p in permissions)
                {
                    // Pairs that already exist are skipped, so calling this again with overlapping
                    // lists adds no duplicates.
                    if (!IsPermissionAssignedToRole(p, r))
                    {
                        // be carefull if a permission is already assigned generate an exception error!
                        try
                        {
                            nRolePermission = r.RepositoryRolePermissions.Add();
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                        nRolePermission.RepositoryRole = r;
                        nRolePermission.Permission = p;
                        try
                        {
                            nRolePermission.Checkin(true);
                        }
                        catch (DWCoreDatabaseException ex)
                        {
                            // try to clarify the problem
                            if (ex.ErrorType == DWCoreDatabaseExceptionType.PrimaryKeyUnique)
                            {
                                nRolePermission.Delete(false);
                                nRolePermission.Checkin(false);
                            }
                            else
                            {
                                // Any other database error releases the new entry before the
                                // exception is passed on.
                                nRolePermission.UndoCheckout(false);
                                throw ex;
                            }
                        }
                        catch (Exception ex)
                        {
                            nRolePermission.UndoCheckout(false);
                            throw ex;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Get a list unassigned permissions for a role.
        /// </summary>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <returns>List of permissions (Permission).</returns>
        public override ArrayList GetRoleUnassignedPermissions(object role)
        {
            // The assigned permissions are read after a reload, so they reflect what was checked
            // in last.
            ArrayList permissionsAssigned = GetRolePermissions(role);
            ArrayList permissionsUnassigned = new ArrayList();

            ArrayList allPermissions = GetPermissions();

            // GetPermissions already limits the list to PrivilegeAssignment permissions, so other
            // permission types never appear as unassigned either.
            foreach (Permission p in allPermissions)
            {
                // only if the role is not in the assigned list
                if (!permissionsAssigned.Contains(p))
                {
                    permissionsUnassigned.Add(p);
                }
            }
            return permissionsUnassigned;
        }

        /// <summary>
        /// Informs if the object is a role object (repository role in the transition period.
        /// not a part of the common object store).
        /// </summary>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects).</param>
        /// <returns>Boolean true if it is a role object.</returns>
        public override bool IsRole(object role)
        {
            // Only RepositoryRole instances count as roles in this store.
            return (role is RepositoryRole);
        }

        /// <summary>
        /// Undoes the checkout of a role object.
        /// </summary>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <param name="throwException">Throw an exception if the undo was not done.</param>
        public override void UndoeCheckoutRole(object role, bool throwException)
        {
            (role as RepositoryRole).UndoCheckout(throwException);
        }

        /// <summary>
        /// This method sets the Name and Description field of a role object.
        /// </summary>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <param name="name">Role name</param>
        /// <param name="description">Optional description</param>
        public override void SetRoleNameDescription(object role, string name, string description)
        {
            (role as RepositoryRole).Name = name;
            (role as RepositoryRole).Description = description;
        }

        /// <summary>
        /// This method is not used / implemented in repository roles.
        /// </summary>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <param name="ranking">integer value</param>
        public override void SetRoleRanking(object role, string ranking)
        {
        }


        /// <summary>
        /// Checkin the role.
        /// </summary>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        public override void CheckinRole(object role)
        {
            (role as RepositoryRole).Checkin(true);
        }

        /// <summary>
        /// Get the title dlg_s title in a role management component.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetDialogTitleText_RoleProperties()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Title_CosRoleProperties");
        }

        /// <summary>
        /// Checkout a role object.
        /// </summary>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        public override void CheckoutRole(object role)
        {
            (role as RepositoryRole).Checkout(true);
        }

        /// <summary>
        /// Create a new role object in the database.
        /// </summary>
        /// <param name="name">Role name</param>
        /// <param name="description">optional Role description</param>
        /// <returns>A object (RepositoryRole or Dummy Role objects).</returns>
        public override object NewRole(string name, string description)
        {
            // The new role is checked in at once and stored with the given name and description.
            // Duplicate names are not checked here.
            RepositoryRole Role = m_refDWCoreRoot.RepositoryRoles.Add();
            Role.Name = name;
            Role.Description = description;
            Role.Checkin(true);
            return Role;
        }

        /// <summary>
        /// Get the maximum length of the ROle Name.
        /// </summary>
        /// <returns>int</returns>
        public override int GetRolePropertyNameMaximumLength()
        {
            // The maximum length is taken from the property attributes of the stored type, so the
            // dialog follows the storage limit.
            return DWCorePropertyAttributes.GetPropertyLength(RepositoryRole.ObjectName(), "Name");
        }

        /// <summary>
        /// Get the maximum length of the Description
        /// </summary>
        /// <returns>int</returns>
        public override int GetRolePropertyDescriptionMaximumLength()
        {
            return DWCorePropertyAttributes.GetPropertyLength(RepositoryRole.ObjectName(), "Description");

        }

        /// <summary>
        /// Get the title of the new role dialog.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetDialogTitleText_NewRole()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Title_NewCosRole");
        }

        /// <summary>
        /// Get a list of the already existing role names.
        /// If a name is not in the list it will not be returned.
        /// Used to make no duplicate entries
        /// </summary>
        /// <param name="NameNotInList">Name which will not be returned if exists</param>
        /// <returns>Array of Strings</returns>
        public override ArrayList GetAvailableRoleNames(string NameNotInList)
        {
            ArrayList names = new ArrayList();
            bool bloAdd;
            // Names come straight from the cached role list, which is not reloaded here.
            foreach (RepositoryRole role in m_refDWCoreRoot.RepositoryRoles)
            {
                bloAdd = true;
                // A null name leaves every role name in the list. Otherwise names that match it
                // exactly, case included, are left out, so a role being renamed does not count as
                // a duplicate of itself.
                if (NameNotInList != null)
                {
                    bloAdd = (NameNotInList != role.Name);
                }
                if (bloAdd)
                {
                    names.Add(role.Name);
                }
            }
            return names;

        }

        /// <summary>
        /// Check if an Repository object is already assigned to a role.
        /// </summary>
        /// <param name="Object">repository object</param>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <returns>boolean true if the object is already assigned.</returns>
        public override bool IsAuthorizationObjectAssignedToRole(AuthorizationObject authorizationObject, object role)
        {
            RepositoryRole repyRole = role as RepositoryRole;
            foreach (AuthorizationObjectRepositoryRole aoRole in repyRole.AuthorizationObjectRepositoryRoles)
            {
                if (aoRole.AuthorizationObjectID == authorizationObject.ID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get the dialog_s title for the assign role dialog.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetDisplayName_AssignRoleDialog_Title()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Title_AssignCosRoles");
        }

        /// <summary>
        /// Get the name of the Available objects in the assign role dialog.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetDisplayName_AssignRoleDialog_AvailableObjects()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Label_AvailableCosRoles");
        }

        /// <summary>
        /// Get the name of the Selected objects in the assign role dialog.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetDisplayName_AssignRoleDialog_SelectedObjects()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Label_SelectedCosRoles");
        }

        /// <summary>
        /// Assign a list of authorization objects to a list of roles.
        /// </summary>
        /// <param name="authorizationObjects">Array of authorization objects</param>
        /// <param name="roles">Array of objects (RepositoryRole or Dummy Role objects)</param>
        public override void AssignAuthorizationObjectsToRoles(ArrayList authorizationObjects, ArrayList roles)
        {
            AuthorizationObjectRepositoryRole nRoleAoRole;

            foreach (RepositoryRole r in roles)
            {
                foreach (AuthorizationObject ao in authorizationObjects)
                {
                    // Links that already exist are skipped, so repeated calls add no duplicates.
                    if (!IsAuthorizationObjectAssignedToRole(ao, r))
                    {
                        try
                        {
                            nRoleAoRole = r.AuthorizationObjectRepositoryRoles.Add();
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                        nRoleAoRole.RepositoryRole = r;
                        nRoleAoRole.AuthorizationObject = ao;
                        try
                        {
                            nRoleAoRole.Checkin(true);
                        }
                        catch (DWCoreDatabaseException ex)
                        {
                            // try to clarify the problem
                            if (ex.ErrorType == DWCoreDatabaseExceptionType.PrimaryKeyUnique)
                            {
                                nRoleAoRole.Delete(false);
                                nRoleAoRole.Checkin(false);
                            }
                            else
                            {
                                nRoleAoRole.UndoCheckout(false);
                                throw ex;
                            }
                        }
                        catch (Exception ex)
                        {
                            nRoleAoRole.UndoCheckout(false);
                            throw ex;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Get a list of all roles that are not assigned to an authorization object.
        /// </summary>
        /// <param name="ao">RepositoryObject</param>
        /// <returns>List of roles Role (RepositoryRole or Dummy Role objects)</returns>
        public override ArrayList GetAuthorizationObjectUnassignedRoles(AuthorizationObject ao)
        {
            ArrayList rolesAssigned = GetAuthorizationObjectRoles(ao);
            ArrayList rolesUnassigned = new ArrayList();
            // refresch objec after checkin, because the tree is not updated in the root cache
            m_refDWCoreRoot.RepositoryRoles.Refresh(true);

            foreach (RepositoryRole r in m_refDWCoreRoot.RepositoryRoles)
            {
                // only if the role is not in the assigned list
                if (!rolesAssigned.Contains(r))
                {
                    rolesUnassigned.Add(r);
                }
            }
            return rolesUnassigned;
        }

        /// <summary>
        /// Returns TRUE if the user is an administrator .
        /// </summary>
        /// <returns>Boolean</returns>
        public override bool IsAdministrator()
        {
            // The AdministerCOS permission is looked up in any case, but it decides the result
            // only when the COS administrator is set. Otherwise the SSO management decides.
            Permission p = m_refDWCoreRoot.Permissions[PermissionID.RepositoryPermission.AdministerCOS];
            if (m_refDWCoreRoot.CallIsCOSAdminSet())
            {
                return m_refDWCoreRoot.GetInheritedPermission(p);
            }
            return m_refDWCoreRoot.SsoManagement.HasAdminRight();
        }

        /// <summary>
        /// Refresh the role.
        /// </summary>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        public override void RefreshRole(object role)
        {
            (role as RepositoryRole).Refresh(true);
        }

        /// <summary>
        /// Get the tooltip text of the Assign Role button
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetToolbarButtonTooltipText_SsoObjects_AssignRole()
        {
            return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignCosRole");
        }

        /// <summary>
        /// Get the tooltip text of the New Role button.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetToolbarButtonTooltipText_Roles_New()
        {
            return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_NewCosRole");
        }

        /// <summary>
        /// Get the tooltip text of the New Dorveren Role button.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetToolbarButtonTooltipText_Roles_NewDorveren()
        {
            return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_NewDorverenRole");
        }

        /// <summary>
        /// Get the tooltip text of the Assign COS Permission button.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetToolbarButtonTooltipText_Roles_AssignPermission()
        {
            return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignCosPermission");
        }

        /// <summary>
        /// Get the tooltip text of the Assign Role button.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetToolbarButtonTooltipText_Permissions_AssignRole()
        {
            return StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignCosRole");
        }

        /// <summary>
        /// Get the role’s name that is displayed in the header.
        /// </summary>
        /// <param name="Role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <returns>Text as string</returns>
        public override string GetRoleName(object role)
        {
            return (role as RepositoryRole).Name;
        }

        /// <summary>
        /// Get the title of the Folder Node Roles in the Management tree.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetRolesFolderNodeDisplayName()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Node_CosRoles");
        }

        /// <summary>
        /// Get the role description that is displayed in the header.
        /// </summary>
        /// <param name="Role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <returns>Text as string</returns>
        public override string GetRoleDescription(object role)
        {
            RepositoryRole repRole = role as RepositoryRole;
            // A missing description is shown as an empty string, so callers never get null.
            if (repRole.Description == null)
            {
                return string.Empty;
            }
            else
            {
                return repRole.Description;
            }
        }

        /// <summary>
        /// This method is not used / implemented in repository roles
        /// </summary>
        /// <param name="Role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <returns>int</returns>
        public override string GetRoleRanking(object role)
        {
            // Ranking is not used for repository roles, so an empty string is always returned.
            return "";
        }


        /// <summary>
        /// Checks if the Role Ranking is relevant to this CoreObject or not
        /// </summary>
        /// <returns>Returns a boolean indicating whether Role Ranking is shown</returns>
        public override bool ShowRoleRanking()
        {
            return false;
        }

        /// <summary>
        /// Get the preferred role of a model; not used in repository roles.
        /// </summary>
        /// <returns>Empty string</returns>
        public override string GetAuthorizationObjectModelPreferredRole(AuthorizationObject ao)
        {
            return String.Empty;
        }

        /// <summary>
        /// Set the preferred role of a model; not used in repository roles.
        /// </summary>
        /// <param name="ao">RepositoryObject of the model</param>
        /// <param name="RoleName">preferred Role name</param>
        public override void SetAuthorizationObjectModelPreferredRole(AuthorizationObject ao, string RoleName)
        {
        }

        /// <summary>
        /// Get the effective permissions of an authorization object over all its roles.
        /// </summary>
        /// <param name="ao">RepositoryObject</param>
        public override ArrayList GetEffectivePermissions(AuthorizationObject ao)
        {
            ArrayList permissions = new ArrayList();

            // Roles whose permissions were already seen add nothing new, because of the Contains
            // check below.
            ArrayList roles = GetAuthorizationObjectRoles(ao);
            foreach (RepositoryRole r in roles)
            {
                ArrayList rolePermissions = GetRolePermissions(r);
                foreach (Permission p in rolePermissions)
                {
                    if (!permissions.Contains(p))
                    {
                        permissions.Add(p);
                    }
                }
            }

            return permissions;

        }

        /// <summary>
        /// Gets the effective role names of an authorization object.
        /// </summary>
        /// <param name="ao">RepositoryObject of the model</param>
        /// <returns>Array of role (RepositoryRole or Dummy Role objects) names</returns>
        public override ArrayList GetEffectiveRoleNames(AuthorizationObject ao)
        {
            ArrayList roleNames = new ArrayList();
            ArrayList roles = GetAuthorizationObjectRoles(ao);
            foreach (RepositoryRole role in roles)
            {
                roleNames.Add(role.Name);
            }
            return roleNames;
        }

        /// <summary>
        /// Gets the roles-collection of an authorization object.
        /// </summary>
        /// <param name="ao">RepositoryObject of the model</param>
        /// <returns>Array of objects (RepositoryRole or Dummy Role objects)</returns>
        public override ArrayList GetAuthorizationObjectRoles(AuthorizationObject ao)
        {
            ArrayList roles = new ArrayList();
            AuthorizationObjectRepositoryRoles roleMembership = ao.AuthorizationObjectRepositoryRoles();
            foreach (AuthorizationObjectRepositoryRole membership in roleMembership)
            {
                roles.Add(membership.RepositoryRole);
            }
            return roles;
        }

        /// <summary>
        /// Gets the repository models that have a given role assigned.
        /// </summary>
        /// <param name="Role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <returns>Array of AuthorizationObjects objects</returns>
        public override ArrayList GetRoleAuthorizationObjects(object role)
        {
            ArrayList authorizationObjects = new ArrayList();
            // The role is looked up again by ID in the root collection, so the links are read from
            // the cached instance and not from the object passed in.
            RepositoryRole repyRole = m_refDWCoreRoot.RepositoryRoles[(role as RepositoryRole).ID];
            repyRole.AuthorizationObjectRepositoryRoles.Refresh(true);
            foreach (AuthorizationObjectRepositoryRole aoRole in repyRole.AuthorizationObjectRepositoryRoles)
            {
                // Links to inactive authorization objects are left out. An inactive object that is
                // still linked therefore appears neither here nor as unassigned.
                if (aoRole.AuthorizationObject.Active)
                {
                    authorizationObjects.Add(aoRole.AuthorizationObject);
                }
            }
            return authorizationObjects;
        }

        /// <summary>
        /// Get the permissions of a role.
        /// </summary>
        /// <param name="role">Role (RepositoryRole or Dummy Role objects)</param>
        /// <returns>Array of permissions (Permission).</returns>
        public override ArrayList GetRolePermissions(object role)
        {
            ArrayList permissions = new ArrayList();
            // The role is looked up again by ID in the root collection, then its permission links
            // are reloaded so that links checked in recently are counted.
            RepositoryRole repyRole = m_refDWCoreRoot.RepositoryRoles[(role as RepositoryRole).ID];

            repyRole.RepositoryRolePermissions.Refresh(true);

            foreach (RepositoryRolePermission rolePermission in repyRole.RepositoryRolePermissions)
            {
                permissions.Add(rolePermission.Permission);
            }
            return permissions;
        }

        /// <summary>
        /// Get the roles assigned to a permission.
        /// </summary>
        /// <param name="p">Permission</param>
        /// <returns>List of roles (RepositoryRole or Dummy Role objects)</returns>
        public override ArrayList GetPermissionRoles(Permission p)
        {
            ArrayList roles = new ArrayList();

            // do a refresh on the tree, otherwise we do not get the cached results 
            m_refDWCoreRoot.RepositoryRoles.Refresh(true);

            foreach (RepositoryRole r in m_refDWCoreRoot.RepositoryRoles)
            {
                // do a refresh and get a upto date result, which is up to date
                // we had a problem: application roles would appear without beeing assigned
                // to this role permission combination
                // another problem was the admin permissions AdmPermAdm would not be displayed correctly
                // because there was no refresh - AdmPermAdm is the first permission used, 
                // for all other permissions the error did not appear.
                r.RepositoryRolePermissions.Refresh(true);

                foreach (RepositoryRolePermission rolePermission in r.RepositoryRolePermissions)
                {
                    if (rolePermission.PermissionID == p.ID)
                    {
                        // A role is added once for each matching link. One role holds a permission
                        // at most once, so each role appears once.
                        roles.Add(rolePermission.RepositoryRole);
                    }
                }
            }
            return roles;
        }

        /// <summary>
        /// Get the title of the Folder Node permissions in the Management tree.
        /// </summary>
        /// <returns>Text as displayable string</returns>
        public override string GetPermissionsFolderNodeDisplayName()
        {
            return StringResource.Singleton.GetString("PermissionManagement_Node_CosPermissions");
        }

        /// <summary>
        /// Get the list of roles.
        /// </summary>
        /// <returns>Array of objects (RepositoryRole or Dummy Role objects)</returns>
        public override ArrayList GetRoles()
        {
            ArrayList roles = new ArrayList();

            m_refDWCoreRoot.RepositoryRoles.Refresh();

            // do the filtering 
            // we use only tha actual one and do not put it in a tmp ArrayList, to avoid type casts

            foreach (RepositoryRole r in m_refDWCoreRoot.RepositoryRoles)
            {
                // Only roles that pass the current role filter by name, static flag and initial
                // flag are returned.
                if (m_refRolesFilter.DoesMatchFilter(r.Name, r.IsStatic, r.IsInitial))
                {
                    roles.Add(r);
                }
            }

            return roles;
        }
        /// <summary>
        /// Get the list of permissions.
        /// </summary>
        /// <returns>Array of permissions (Permission)</returns>
        public override ArrayList GetPermissions()
        {
            ArrayList permissions = new ArrayList();

            m_refDWCoreRoot.Permissions.Refresh();

            // filter only the privilege type permissions, but here we show all the relevant permissions
            // otherwise view + edit from repository administration would be hidden it they are part of AdminPermAdm
            foreach (Permission p in m_refDWCoreRoot.Permissions)
            {
                // Only permissions of the PrivilegeAssignment type are listed. Every other type is
                // hidden from the management screens.
                if (p.TypeEnum == EPermissionType.PrivilegeAssignment)
                {
                    permissions.Add(p);
                }
            }

            return permissions;
        }

        /// <summary>
        /// Shows the permission overview dialog of an authorization object.
        /// </summary>
        /// <param name="authObj">RepositoryObject</param>
        public override void ShowPermissionOverViewDialog(AuthorizationObject authObj)
        {
            // Without an authorization object no dialog is shown.
            if (authObj != null)
            {
                frmListing dlg = new frmListing(authObj);
                // Shown modally. The call returns only after the dialog is closed.
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Show a listing dialog.
        /// </summary>
        public override void ShowPermissionListingDialog()
        {
            frmListing dlg = new frmListing(m_refDWCoreRoot);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Show a listing dialog.
        /// </summary>
        /// <param name="authObjectIDs">list of relevant authobjects</param>
        public override void ShowPermissionListingDialog(ArrayList authObjectIDs)
        {
            // The listing is limited to the authorization objects given.
            frmListing dlg = new frmListing(m_refDWCoreRoot, authObjectIDs);
            dlg.ShowDialog();
        }



    }


}
