/*
 * Adapts the generic permission-management DWCoreObject to a single Alea. Roles are the Alea's
 * AleaRole children; a role holds permissions through AleaRolePermission links and authorization
 * objects through AleaRoleAuthorizationObject links, and a permission link can be narrowed to
 * registered applications through AleaRegisterredRolePermission rows. Read methods build
 * ArrayLists by scanning these collections, often after Refresh(true) so the result reflects
 * current data. Write methods follow a Checkout, Delete or edit, Checkin sequence on each row, and
 * some wrap it in a transaction on m_refDWCoreRoot. Text methods return StringResource entries,
 * and ActivateFastLoad preloads the tables the other methods read.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using AlnoLix.Controls;

using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.Resource;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Sealed adapter: the base receives the Alea's root object, while m_refAlea gives access to
    /// the collections scoped to this one Alea.
    /// </summary>
    public sealed class AleaDWCoreObject: DWCoreObject
    {
        /// <summary>
        /// Set once by the constructor and read by nearly every method; roles, preferred roles and
        /// effective permissions all come from this Alea.
        /// </summary>
        private Alea  m_refAlea= null;
        
        /// <summary>
        /// alea.Root() is evaluated before the constructor body runs, so a null alea throws before
        /// m_refAlea is assigned.
        /// </summary>
        public AleaDWCoreObject(Alea alea) : base(alea.Root())
        {
            m_refAlea = alea;
        }

/************************************* Overridden methods ****************************************/
        public override ArrayList GetPermissionAssignedApplications(Object objrole, Permission p)
        {
            ArrayList aaRet;
            AleaRole objAleaRole;
            AleaRolePermission objTargetAleaRolePermission = null;
            RegisterredApplication objRegisterredApplication;

            aaRet = new ArrayList();
            objAleaRole = (AleaRole)objrole;

            // Only the first link whose PermissionID matches is used; the break skips any later
            // one.
            foreach(AleaRolePermission objAleaRolePermission in objAleaRole.AleaRolePermissions)
            {
                if(objAleaRolePermission.PermissionID==p.ID)
                {
                    objTargetAleaRolePermission = objAleaRolePermission;
                    break;
                }
            }

            if(objTargetAleaRolePermission!=null)
            {
                foreach(AleaRegisterredRolePermission objAleaRegisterredRolePermission in objTargetAleaRolePermission.AleaRoleRegisterredRolePermissions)
                {
                    objRegisterredApplication = objAleaRegisterredRolePermission.RegisterredApplication;
                    if(!aaRet.Contains(objRegisterredApplication))
                    {
                        aaRet.Add(objRegisterredApplication);
                    }
                }
            }

            return aaRet;
        }
        /// <summary>
        /// Makes the application rows of the role's link for p match selectedObjects by applying a
        /// difference rather than a full replace. Example: the link has {A, B} and the selection is
        /// {B, C}. B is found in the selection and removed from it, A is deleted, and C is then
        /// added. The selection list is the caller's own instance, so after the call it holds only
        /// {C}. If the role does not hold p, nothing happens and true is returned.
        /// </summary>
        public override bool SetPermissionAssignedApplications(Object objrole, Permission p, ArrayList selectedObjects)
        {
            Boolean bRet = true;
            ArrayList aaSelectedApps = selectedObjects;
            AleaRole objAleaRole;
            AleaRolePermission objTargetAleaRolePermission = null;
            RegisterredApplication objRegisterredApplication;
            AleaRegisterredRolePermission objNewAleaRegisterredRolePermission;

            objAleaRole = (AleaRole)objrole;

            foreach(AleaRolePermission objAleaRolePermission in objAleaRole.AleaRolePermissions)
            {
                if(objAleaRolePermission.PermissionID==p.ID)
                {
                    objTargetAleaRolePermission = objAleaRolePermission;
                    break;
                }
            }

            if(objTargetAleaRolePermission!=null)
            {
                // Every delete and insert below belongs to this transaction, so the permission
                // check at the end can undo all of them together.
                m_refDWCoreRoot.BeginTransaction();
                
                try
                {
                    //first remove previously assigned
                    System.Collections.Generic.List <AleaRegisterredRolePermission> aPrevious = new System.Collections.Generic.List <AleaRegisterredRolePermission>();

                    // The existing rows are copied first so the next loop walks a fixed snapshot
                    // while rows are being deleted from the live collection.
                    foreach(AleaRegisterredRolePermission objPrevRow in objTargetAleaRolePermission.AleaRoleRegisterredRolePermissions)
                    {
                        aPrevious.Add(objPrevRow);
                    }

                    foreach(AleaRegisterredRolePermission objPrevRow in aPrevious)
                    {
                        objRegisterredApplication = objPrevRow.RegisterredApplication;

                        //if previously assigned object is in the list of new selected objects then remove it from this list
                        if(aaSelectedApps.Contains(objRegisterredApplication))
                        {
                            aaSelectedApps.Remove(objRegisterredApplication);
                        }
                        //otherwise remove it from db
                        else
                        {
                            // Same delete sequence as elsewhere in this class: check out, mark
                            // deleted, then check in to persist.
                            objPrevRow.Checkout(true);
                            objPrevRow.Delete(true);
                            objPrevRow.Checkin(true);
                        }
                    }

                    // At this point the selection holds only applications that had no row before,
                    // so each gets exactly one new row.
                    foreach(RegisterredApplication objSelectedRegisterredApp in aaSelectedApps)
                    {
                        // Add() creates the new row inside the link's collection; the application
                        // is set on it before Checkin writes it.
                        objNewAleaRegisterredRolePermission = objTargetAleaRolePermission.AleaRoleRegisterredRolePermissions.Add();
                        objNewAleaRegisterredRolePermission.RegisterredApplication = objSelectedRegisterredApp;
                        objNewAleaRegisterredRolePermission.Checkin(true);
                    }

                    // The rights check runs after the writes. Without both View and Administer
                    // inherited on the Alea, every change above is rolled back and false is
                    // returned.
                    if( (this.m_refAlea.GetInheritedPermission(PermissionID.ObjectPermission.View)) &&
                        (this.m_refAlea.GetInheritedPermission(PermissionID.ObjectPermission.Administer)))
                    {
                        this.m_refDWCoreRoot.CommitTransaction();
                    }
                    else
                    {
                        bRet = false;
                        this.m_refDWCoreRoot.RollbackTransaction();
                    }
                }
                catch(Exception e)
                {
                    // Any failure rolls back the whole sync and rethrows, so the caller sees the
                    // exception and not a false return value.
                    bRet = false;
                    this.m_refDWCoreRoot.RollbackTransaction();
                    throw e;
                }
            }

            return bRet;
        }
        /// <summary>
        /// This method and the other Get...Text and GetDisplayName methods only look up a fixed
        /// StringResource key each; the Alea-specific keys are what set these dialogs apart from
        /// other DWCoreObject implementations.
        /// </summary>
        public override string GetHeaderDisplayText()
        {
            return (StringResource.Singleton.GetString("PermissionManagement_Header_Alea"));
        }
        /// <summary>
        /// Does nothing if the root returns no fast-load object. Otherwise the calls run in this
        /// order: a full Load of four static tables, a LoadPartial of this Alea's subtree, and a
        /// LoadTables call with the two alias property names.
        /// </summary>
        public override void ActivateFastLoad()
        {
            IDWCoreFastLoad objAleaRefresh = this.m_refDWCoreRoot.ActivateFastLoad();
            if (objAleaRefresh != null)
            {
                // These tables are loaded whole, without a filter, because permissions,
                // authorization objects and registered applications are looked up across the root
                // and not only under this Alea.
                string[] cStaticTables = 
                {AlnoLix.Tree.AuthorizationObject.ObjectName(), 
                 AlnoLix.Tree.AuthorizationObjectType.ObjectName(),
                 AlnoLix.Tree.Permission.ObjectName(),
                 AlnoLix.Tree.RegisterredApplication.ObjectName()};

                objAleaRefresh.Load(false, cStaticTables);
                IDWCoreFastLoadDirectives[] aDirectives = new IDWCoreFastLoadDirectives[1];

                aDirectives[0] = objAleaRefresh.CreateDirectives();
                aDirectives[0].ObjectType = AlnoLix.Tree.Alea.ObjectName();
                // The filter picks only this Alea's row, with its Guid written in upper case
                // inside the quotes.
                aDirectives[0].WhereClause = string.Format("@@ID='{0}'" , this.m_refAlea.ID.ToString().ToUpper());
                // The array size must match the four child types assigned below; adding a child
                // type means enlarging it.
                aDirectives[0].ChildTypes = new IDWCoreFastLoadChild[4];
                aDirectives[0].ChildTypes[0] = objAleaRefresh.CreateChild(AlnoLix.Tree.AleaRole.ObjectName(), string.Empty);
                aDirectives[0].ChildTypes[1] = objAleaRefresh.CreateChild(AlnoLix.Tree.AleaRolePermission.ObjectName(), string.Empty);
                aDirectives[0].ChildTypes[2] = objAleaRefresh.CreateChild(AlnoLix.Tree.AleaRoleAuthorizationObject.ObjectName(), string.Empty);
                aDirectives[0].ChildTypes[3] = objAleaRefresh.CreateChild(AlnoLix.Tree.AleaRegisterredRolePermission.ObjectName(), string.Empty);

                objAleaRefresh.LoadPartial(aDirectives);

                String[] cAliasClassProps = new String[] {"sObjStatic", "sObjInitial"};

                objAleaRefresh.LoadTables(cAliasClassProps);
            }
        }
        public override Guid GetRoleID(object role)
        {
            return (role as AleaRole).ID;
        }
        /// <summary>
        /// Deletes a role in one transaction: first its permission links, then its
        /// authorization-object links, then the role itself with its remaining subtree. Any failure
        /// rolls back all three steps and rethrows.
        /// </summary>
        public override void DeleteRole(Object role)
        {
            AleaRole  objRole = role as AleaRole;
            AleaRolePermission  objRolePermission = null;
            AleaRoleAuthorizationObject objRoleAuthorizationObject = null;

            this.m_refDWCoreRoot.BeginTransaction();
            try
            {
                //first remove all permissions
                while(objRole.AleaRolePermissions.Count>0)
                {
                    objRolePermission = objRole.AleaRolePermissions[0];

                    objRolePermission.Checkout(true);
                    objRolePermission.Delete(true);
                    objRolePermission.Checkin(true);
                }

                //second, remove all authorization objects
                while (objRole.AleaRoleAuthorizationObjects.Count > 0)
                {
                    objRoleAuthorizationObject = objRole.AleaRoleAuthorizationObjects[0];

                    objRoleAuthorizationObject.Checkout(true);
                    objRoleAuthorizationObject.Delete(true);
                    objRoleAuthorizationObject.Checkin(true);
                }

                //third remove role itself
                objRole.CheckoutRecursive(false, true);
                objRole.DeleteRecursive(true);
                objRole.CheckinRecursive(true);

                this.m_refDWCoreRoot.CommitTransaction();  
            }
            catch(Exception e)
            {
                this.m_refDWCoreRoot.RollbackTransaction();
                throw e;
            }
        }
        /// <summary>
        /// Removes the role's first link to the given permission without a transaction. If the
        /// delete sequence fails, the checkout is undone and the exception is rethrown. The break
        /// right after a delete also stops the foreach from continuing over the collection it just
        /// changed.
        /// </summary>
        public override void UnassignPermissionFromRole(Permission permission, Object role)
        {
            AleaRole objRole = role as AleaRole;

            foreach(AleaRolePermission objRolePermission in objRole.AleaRolePermissions)
            {
                if(objRolePermission.PermissionID==permission.ID)
                {
                    try 
                    {
                        objRolePermission.Checkout(true);
                        objRolePermission.Delete(true);
                        objRolePermission.Checkin(true);

                        break;
                    }
                    catch (Exception ex)
                    {
                        objRolePermission.UndoCheckout(false);
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// Same as UnassignPermissionFromRole, but for the link between the role and an
        /// authorization object, matched by AuthorizationObjectID.
        /// </summary>
        public override void UnassignAuthorizationObjectFromRole(AuthorizationObject authorizationObject, Object role)
        {
            AleaRole objRole = role as AleaRole;

            foreach(AleaRoleAuthorizationObject objRoleAuthorizationObject in objRole.AleaRoleAuthorizationObjects)
            {
                if(objRoleAuthorizationObject.AuthorizationObjectID==authorizationObject.ID)
                {
                    try 
                    {
                        objRoleAuthorizationObject.Checkout(true);
                        objRoleAuthorizationObject.Delete(true);
                        objRoleAuthorizationObject.Checkin(true);

                        break;
                    }
                    catch (Exception ex)
                    {
                        objRoleAuthorizationObject.UndoCheckout(false);
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// The complement of GetPermissionRoles within the freshly refreshed role list. Membership
        /// is tested with ArrayList.Contains, that is, with Equals on the role objects.
        /// </summary>
        public override ArrayList GetPermissionUnassignedRoles(Permission p)
        {
          ArrayList  aRet;
          ArrayList aAssigned;

          aAssigned = GetPermissionRoles(p);
          aRet = new ArrayList();

          this.m_refAlea.AleaRoles.Refresh(true);
          foreach(AleaRole objRole in this.m_refAlea.AleaRoles)
          {
            if(!aAssigned.Contains(objRole))
            {
              aRet.Add(objRole);
            }
          }

          return aRet;
        }
        /// <summary>
        /// Does a linear scan of the role's loaded links without refreshing them, so it sees only
        /// what is already in memory.
        /// </summary>
        public override Boolean IsPermissionAssignedToRole(Permission p, Object role)
        {
          foreach(AleaRolePermission objAleaRolePermission in (role as AleaRole).AleaRolePermissions)
          {
            if(objAleaRolePermission.PermissionID == p.ID)
            {
              return true;
            }
          }

          return false;
        }
        /// <summary>
        /// The active authorization objects in the root that the role does not hold. Inactive
        /// objects are excluded on both sides, because GetRoleAuthorizationObjects also returns
        /// only active ones.
        /// </summary>
        public override ArrayList GetRoleUnassignedAuthorizationObjects(Object role)
        {
          ArrayList  aRet;
          ArrayList aAssigned;

          aAssigned = GetRoleAuthorizationObjects(role);
          aRet = new ArrayList();

          this.m_refDWCoreRoot.AuthorizationObjects.Refresh(true);
          foreach(AuthorizationObject objAuthorizationObject in this.m_refDWCoreRoot.AuthorizationObjects)
          {
            if((!aAssigned.Contains(objAuthorizationObject)) &&
               (objAuthorizationObject.Active)               )
            {
              aRet.Add(objAuthorizationObject);
            }
          }

          return aRet;
        }
        public override string GetDisplayName_AssignPermissionDialog_Title()
        {
        return (StringResource.Singleton.GetString("PermissionManagement_Title_AssignAleaPermissions"));
        }
        public override string GetDisplayName_AssignPermissionDialog_AvailableObjects()
        {
        return (StringResource.Singleton.GetString("PermissionManagement_Label_AvailableAleaPermissions"));
        }
        public override string GetDisplayName_AssignPermissionDialog_SelectedObjects()
        {
        return (StringResource.Singleton.GetString("PermissionManagement_Label_SelectedAleaPermissions"));
        }
        /// <summary>
        /// Links every permission to every role, skipping pairs that already exist; two roles and
        /// three permissions give up to six check-ins. There is no transaction, so each pair is
        /// committed on its own. A foreign-key violation on check-in removes the new row and moves
        /// on to the next pair. Any other error undoes the row and rethrows, and pairs already
        /// committed stay in place.
        /// </summary>
        public override void AssignPermissionsToRoles(ArrayList permissions, ArrayList roles)
        {
          AleaRolePermission objAleaRolePermission;

          foreach(AleaRole objRole in roles)
          { 
            foreach(Permission objPermission in permissions)
            {
              if(!this.IsPermissionAssignedToRole(objPermission, objRole))
              {
                try
                {
                  objAleaRolePermission = objRole.AleaRolePermissions.Add();
                }
                catch (Exception e)
                {
                  throw e;
                }

                // Both ends of the link are set explicitly, even though the row was created inside
                // the role's collection.
                objAleaRolePermission.AleaRole = objRole;
                objAleaRolePermission.Permission = objPermission;

                try
                {
                  objAleaRolePermission.Checkin(true);
                 }
                catch(DWCoreDatabaseException e)
                {
                  // For this error type, the new row is deleted and checked in with false so the
                  // pair is dropped quietly instead of stopping the loop.
                  if(e.ErrorType == DWCoreDatabaseExceptionType.CheckinForeignKeyViolation)
                  {

                    objAleaRolePermission.Delete(false); 
                    objAleaRolePermission.Checkin(false);
                  }
                  else
                  {
                    objAleaRolePermission.UndoCheckout(false);
                    throw e;

                  }
                }
                catch (Exception e)
                {
                  objAleaRolePermission.UndoCheckout(false);
                  throw e;
                }
              }
            }
          }
        }
        /// <summary>
        /// The filtered list from GetPermissions minus the permissions the role already holds, with
        /// membership tested through Equals.
        /// </summary>
        public override ArrayList GetRoleUnassignedPermissions(Object role)
        {
          ArrayList  aRet;
          ArrayList aAssigned;
          ArrayList aAllPermission;

          aAssigned = this.GetRolePermissions(role);
          aRet = new ArrayList();
          aAllPermission = this.GetPermissions();

          foreach(Permission objPermission in aAllPermission)
          {
            if(!aAssigned.Contains(objPermission))
            {
              aRet.Add(objPermission);
            }
          }

          return aRet;
        }
        /// <summary>
        /// The as-cast yields null for null or any non-AleaRole, so this returns false instead of
        /// throwing.
        /// </summary>
        public override Boolean IsRole(Object role)
        {
          return (role as AleaRole != null);
        }
        /// <summary>
        /// This and the other single-line role methods below expect role to be an AleaRole, since
        /// they dereference the result of the as-cast.
        /// </summary>
        public override void UndoeCheckoutRole(Object role, Boolean throwException)
        {
          (role as AleaRole).UndoCheckout(throwException);
        }
        public override void SetRoleNameDescription(Object role, String name, String description)
        {
          (role as AleaRole).Name = name;
          (role as AleaRole).Description = description;
        }
        public override void SetRoleRanking(Object role, String ranking)
        {
            if (ranking != null && ranking.Length > 0)
            {
                (role as AleaRole).ChildOrder = new DoubleValue(System.Convert.ToDouble(ranking), false);
            }
            else
            {
                (role as AleaRole).ChildOrder = DoubleValue.NullValue;
            }
        }
        public override void CheckinRole(Object role)
        {
          (role as AleaRole).Checkin(true);
        }
        public override string GetDialogTitleText_RoleProperties()
        {
        return(StringResource.Singleton.GetString("PermissionManagement_Title_AleaRoleProperties"));
        }
        public override void CheckoutRole(Object role)
        {
          (role as AleaRole).Checkout(true);
        }
        /// <summary>
        /// The new role is created in this Alea's role collection and checked in at once, so the
        /// returned object is already persisted.
        /// </summary>
        public override Object NewRole(String name, String description)
        {
          AleaRole objRole;

          objRole = this.m_refAlea.AleaRoles.Add();

          objRole.Name        = name;
          objRole.Description = description;
        
          objRole.Checkin(true);

          return objRole;
        }
        /// <summary>
        /// Both length limits come from the declared property attributes of the AleaRole Name and
        /// Description columns, not from a constant.
        /// </summary>
        public override int GetRolePropertyNameMaximumLength()
        {
          return (DWCorePropertyAttributes.GetPropertyLength(AleaRole.ObjectName(),"Name"));
        }
        public override int GetRolePropertyDescriptionMaximumLength()
        {
          return (DWCorePropertyAttributes.GetPropertyLength(AleaRole.ObjectName(),"Description"));
        }
        public override string GetDialogTitleText_NewRole()
        {
        return(StringResource.Singleton.GetString("PermissionManagement_Title_NewAleaRole"));
        }
        /// <summary>
        /// Returns every role name except those equal to NameNotInList, using ordinal,
        /// case-sensitive string comparison. A null argument keeps all names. Example: roles A, B
        /// and C with "B" give [A, C]. The collection is not refreshed here.
        /// </summary>
        public override ArrayList GetAvailableRoleNames(String NameNotInList)
        {
            ArrayList availRoleNames;

            availRoleNames = new ArrayList();        

            Boolean toAdd;

            foreach(AleaRole objRole in this.m_refAlea.AleaRoles)
            {
                toAdd = true;
                if (NameNotInList != null)
                {
                    toAdd = (NameNotInList != objRole.Name);
                }
                if (toAdd)
                {
                    availRoleNames.Add(objRole.Name);
                }
            }

            return availRoleNames;
        }
        public override Boolean IsAuthorizationObjectAssignedToRole(AuthorizationObject authorizationObject, Object role)
        {
          foreach(AleaRoleAuthorizationObject objAleaRoleAuthorizationObject in (role as AleaRole).AleaRoleAuthorizationObjects)
          {
            if(objAleaRoleAuthorizationObject.AuthorizationObjectID == authorizationObject.ID)
            {
              return true;
            }
          }

          return false;
        }
        public override string GetDisplayName_AssignRoleDialog_Title()
        {
        return (StringResource.Singleton.GetString("PermissionManagement_Title_AssignAleaRoles"));
        }
        public override string GetDisplayName_AssignRoleDialog_AvailableObjects()
        {
        return (StringResource.Singleton.GetString("PermissionManagement_Label_AvailableAleaRoles"));
        }
        public override string GetDisplayName_AssignRoleDialog_SelectedObjects()
        {
        return (StringResource.Singleton.GetString("PermissionManagement_Label_SelectedAleaRoles"));
        }
        /// <summary>
        /// Same pattern as AssignPermissionsToRoles, applied to authorization objects: existing
        /// pairs are skipped, a foreign-key violation drops the pair quietly, and any other error
        /// undoes the row and rethrows.
        /// </summary>
        public override void AssignAuthorizationObjectsToRoles(ArrayList authorizationObjects, ArrayList roles)
        {
          AleaRoleAuthorizationObject objAleaRoleAuthorizationObject;

          foreach(AleaRole objRole in roles)
          { 
            foreach(AuthorizationObject objAuthorizationObject in authorizationObjects)
            {
              if(!this.IsAuthorizationObjectAssignedToRole(objAuthorizationObject, objRole))
              {
                try
                {
                  objAleaRoleAuthorizationObject = objRole.AleaRoleAuthorizationObjects.Add();

                }
                catch (Exception e)
                {
                  throw e;
                }

                objAleaRoleAuthorizationObject.AleaRole = objRole;
                objAleaRoleAuthorizationObject.AuthorizationObject = objAuthorizationObject;

                try
                {
                  objAleaRoleAuthorizationObject.Checkin(true);
                 }
                catch(DWCoreDatabaseException e)
                {
                  if(e.ErrorType == DWCoreDatabaseExceptionType.CheckinForeignKeyViolation)
                  {

                    objAleaRoleAuthorizationObject.Delete(false); 
                    objAleaRoleAuthorizationObject.Checkin(false);
                  }
                  else
                  {
                    objAleaRoleAuthorizationObject.UndoCheckout(false);
                    throw e;
                  }
                }
                catch (Exception e)
                {
                  objAleaRoleAuthorizationObject.UndoCheckout(false);
                  throw e;
                }
              }
            }
          }
        }
        /// <summary>
        /// The refreshed roles of this Alea that are not linked to ao, compared by Equals against
        /// GetAuthorizationObjectRoles.
        /// </summary>
        public override ArrayList GetAuthorizationObjectUnassignedRoles(AuthorizationObject ao)
        {
          ArrayList  aRet;
          ArrayList aAssigned;

          aAssigned = GetAuthorizationObjectRoles(ao);

          aRet = new ArrayList();
          this.m_refAlea.AleaRoles.Refresh(true);
          foreach(AleaRole objRole in this.m_refAlea.AleaRoles)
          {
            if(!aAssigned.Contains(objRole))
            {
              aRet.Add(objRole);
            }
          }

          return aRet;
        }
        /// <summary>
        /// Looks up the Administer permission in the root, then searches every project for an Alea
        /// with the same ID and asks that instance for its inherited permission. Returns false if
        /// no project holds a matching Alea.
        /// </summary>
        public override Boolean IsAdministrator()
        {
            Permission objAdminPermission;
            Boolean bIsInheritedAdmin;

            objAdminPermission = this.m_refDWCoreRoot.Permissions[PermissionID.ObjectPermission.Administer];
 
            foreach (Project objCurProject in this.m_refDWCoreRoot.Projects)
            {
                foreach (Alea objAlea in objCurProject.Aleas)
                {
                    if (objAlea.ID == m_refAlea.ID)
                    {
                        bIsInheritedAdmin = objAlea.GetInheritedPermission(objAdminPermission);
                        return bIsInheritedAdmin;
                    }
                }
            }

            return false;
        }
        public override void RefreshRole(Object role)
        {
          (role as AleaRole).Refresh(true);
        }
        public override string GetToolbarButtonTooltipText_SsoObjects_AssignRole()
        {
        return(StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignAleaRole"));
        }
        public override string GetToolbarButtonTooltipText_Roles_New()
        {
        return(StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_NewAleaRole"));
        }
        /// <summary>
        /// Uses a separate string key for the Dorveren role button, unlike the Alea-named keys
        /// around it.
        /// </summary>
        public override string GetToolbarButtonTooltipText_Roles_NewDorveren()
        {
        return (StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_NewDorverenRole"));
        }
        public override string GetToolbarButtonTooltipText_Roles_AssignPermission()
        {
        return(StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignAleaPermission"));
        }
        public override string GetToolbarButtonTooltipText_Permissions_AssignRole()
        {
        return(StringResource.Singleton.GetString("PermissionManagement_ToolbarButton_AssignAleaRole"));
        }
        public override string GetRoleName(Object role)
        {
          return((role as AleaRole).Name);
        }
        public override string GetRolesFolderNodeDisplayName()
        {
        return(StringResource.Singleton.GetString("PermissionManagement_Node_AleaRoles"));
        }
        /// <summary>
        /// A null description is turned into an empty string, so callers always receive a non-null
        /// value.
        /// </summary>
        public override string GetRoleDescription(Object role)
        {
            AleaRole objRole = role as AleaRole;
            if (objRole.Description == null)
            {
                return string.Empty;
            }
            else
            {
                return objRole.Description;
            }
        }
        /// <summary>
        /// A null ranking and a ranking of zero both produce an empty string; otherwise the value
        /// is formatted under the current culture, so 2.5 gives "2.5". This is why "0" passed to
        /// SetRoleRanking comes back as "".
        /// </summary>
        public override string GetRoleRanking(Object role)
        {
            AleaRole objRole = role as AleaRole;
            
            if (objRole.ChildOrder.Null == false)
            {
                if (objRole.ChildOrder.Value != 0)
                {
                    return objRole.ChildOrder.Value.ToString();
                }
            }

            return "";
        }
        /// <summary>
        /// Always returns false, so the ranking accessors above are not offered through this
        /// object.
        /// </summary>
        public override Boolean ShowRoleRanking()
        {
            return false;
        }
        /// <summary>
        /// Returns the name of the first preferred role recorded for ao in this Alea, or an empty
        /// string if there is none.
        /// </summary>
        public override string GetAuthorizationObjectModelPreferredRole(AuthorizationObject ao)
        {
            if (m_refAlea != null)
            {
                for (int uiIdx = 0; uiIdx < m_refAlea.AleaPreferredRoles.Count; uiIdx++)
                {
                    if (m_refAlea.AleaPreferredRoles[uiIdx].AuthorizationObjectID == ao.ID)
                    {
                        return m_refAlea.AleaPreferredRoles[uiIdx].AleaRole.Name;
                    }
                }
            }
            return string.Empty;
        }
        public override void SetAuthorizationObjectModelPreferredRole(AuthorizationObject ao, string RoleName)
        {
        }
        /// <summary>
        /// Copies the Alea's effective permissions for ao, with false as the second argument,
        /// dropping entries that repeat by Equals.
        /// </summary>
        public override ArrayList GetEffectivePermissions(AuthorizationObject ao)
        {
          ArrayList  aRet = new ArrayList();
          Permissions permissions = m_refAlea.GetEffectivePermissions(ao, false);

          foreach (Permission objPermission in permissions)
          {
            if (!aRet.Contains(objPermission))
            {
              aRet.Add(objPermission);
            }
          }

          return aRet;
         }
        /// <summary>
        /// Role names are copied in collection order and are not de-duplicated.
        /// </summary>
        public override ArrayList GetEffectiveRoleNames(AuthorizationObject ao)
        {
          ArrayList  aRet = new ArrayList();
          AleaRoles roles = m_refAlea.GetEffectiveRoles(ao);
            for (int i = 0; i < roles.Count ; i++)
           {
             aRet.Add (roles[i].Name);
          }
          return aRet;
        }
        /// <summary>
        /// Returns the roles linked to ao within this Alea only, one entry per link. Unlike
        /// GetRoleAuthorizationObjects, it applies no Active filter and does no refresh.
        /// </summary>
        public override ArrayList GetAuthorizationObjectRoles(AuthorizationObject ao)
        {
          ArrayList  aRet;
          AleaRoleAuthorizationObjects  objAleaRoleAOs;

          aRet = new ArrayList();
          objAleaRoleAOs = ao.AleaRoleAuthorizationObjects(m_refAlea);

          foreach(AleaRoleAuthorizationObject objAleaRoleAO in objAleaRoleAOs)
          {
            aRet.Add(objAleaRoleAO.AleaRole);
          }

          return aRet;
        }
        /// <summary>
        /// The role is looked up again in this Alea's collection by ID, so the caller's instance is
        /// used only for its ID. Its links are refreshed, and only active authorization objects are
        /// returned.
        /// </summary>
        public override ArrayList GetRoleAuthorizationObjects(Object role)
        {
          ArrayList  aRet = new ArrayList();

          AleaRole objRole = this.m_refAlea.AleaRoles[(role as AleaRole).ID];
          objRole.AleaRoleAuthorizationObjects.Refresh(true);

          foreach(AleaRoleAuthorizationObject objAleaRoleAuthorizationObject in objRole.AleaRoleAuthorizationObjects)
          {
              if (objAleaRoleAuthorizationObject.AuthorizationObject.Active)
              aRet.Add(objAleaRoleAuthorizationObject.AuthorizationObject);
          }

          return aRet;
        }
        /// <summary>
        /// Fetches the role by ID the same way and refreshes its permission links, so the result
        /// reflects stored data rather than the caller's copy.
        /// </summary>
        public override ArrayList GetRolePermissions(Object role)
        {
          ArrayList aRet = new ArrayList();

          AleaRole objRole = this.m_refAlea.AleaRoles[(role as AleaRole).ID];
          objRole.AleaRolePermissions.Refresh(true);

          foreach(AleaRolePermission objAleaRolePermission in objRole.AleaRolePermissions)
          {
            aRet.Add(objAleaRolePermission.Permission);
          }        

          return aRet;
        }
        /// <summary>
        /// Refreshes every role and its links, then adds a role once for each link to p. A role
        /// would appear twice if it held two such links.
        /// </summary>
        public override ArrayList GetPermissionRoles(Permission p)
        {
          ArrayList aRet = new ArrayList();

          m_refAlea.AleaRoles.Refresh(true);
          foreach(AleaRole objRole in m_refAlea.AleaRoles)
          {
            objRole.AleaRolePermissions.Refresh(true);
            foreach(AleaRolePermission objAleaRolePermission in objRole.AleaRolePermissions)
            {
              if(objAleaRolePermission.PermissionID == p.ID)
                aRet.Add(objAleaRolePermission.AleaRole);
            }
          }        

          return aRet;
        }
        public override string GetPermissionsFolderNodeDisplayName()
        {
        return(StringResource.Singleton.GetString("PermissionManagement_Node_AleaPermissions"));
        }
        /// <summary>
        /// Refresh is called here without an argument, unlike the Refresh(true) calls elsewhere.
        /// Roles then pass through the base's m_refRolesFilter by name and by their static and
        /// initial flags.
        /// </summary>
        public override ArrayList GetRoles()
        {
          ArrayList aRet = new ArrayList();

          this.m_refAlea.AleaRoles.Refresh();

          foreach(AleaRole objRole in this.m_refAlea.AleaRoles)
          {
              if (m_refRolesFilter.DoesMatchFilter(objRole.Name, objRole.IsStatic, objRole.IsInitial))
            {
              aRet.Add(objRole);
            }
          }

          return (aRet);
        }
        /// <summary>
        /// Keeps only permissions of type Alea or Rootsystem and leaves out NoRights and
        /// Createprivateadhocfolder, so these two can never be offered for assignment through
        /// GetRoleUnassignedPermissions.
        /// </summary>
        public override ArrayList GetPermissions()
        {
          ArrayList aRet = new ArrayList();

          this.m_refDWCoreRoot.Permissions.Refresh();

          foreach(Permission objPermission in this.m_refDWCoreRoot.Permissions)
          {
            System.Guid guidTemp = objPermission.ID;
            if(!guidTemp.Equals(PermissionID.ObjectPermission.NoRights))
            {
                  if (!objPermission.ID.Equals(PermissionID.ObjectPermission.Createprivateadhocfolder))
                  {
                      if ((objPermission.TypeEnum == EPermissionType.Alea) ||
                          (objPermission.TypeEnum == EPermissionType.Rootsystem))
                      {
                          aRet.Add(objPermission);
                      }
                  }
            }
          }

          return (aRet);
        }
        /// <summary>
        /// This and the two listing dialogs below are modal, and they do nothing when m_refAlea is
        /// null.
        /// </summary>
        public override void ShowPermissionOverViewDialog(AuthorizationObject authObj)
        {
          if(m_refAlea != null)
          {
            frmListing frmList = new frmListing(m_refAlea, authObj);
            frmList.ShowDialog();
          }
        }
        public override void ShowPermissionListingDialog()
        {
          if(this.m_refAlea != null)
          {
            frmListing frmList = new frmListing(this.m_refAlea);
            frmList.ShowDialog();
          }
        }
        /// <summary>
        /// The listing receives the caller's list of authorization-object IDs together with the
        /// Alea.
        /// </summary>
        public override void ShowPermissionListingDialog(ArrayList authObjectIDs)
        {
          if(this.m_refAlea != null)
          {
            frmListing frmList = new frmListing(this.m_refAlea, authObjectIDs );
            frmList.ShowDialog();
          }
        }
/************************************* Overridden methods ****************************************/
    }
}
