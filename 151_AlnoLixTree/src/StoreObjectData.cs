/*
 * Imports one role into a repository tree in a single transaction, working from a flat list of
 * data objects that each carry a level. Store finds the target authorization object and, when
 * asked, first strips the role's earlier grants everywhere through the CleanUp methods. It then
 * walks the list with a shared cursor (m_CurrentDataIndex, m_CurrentDataObj) through
 * MergeDorverenRole and the nested Merge methods. Each Merge method consumes the entries deeper
 * than its own header and hands deeper headers down to the next Merge method. If the calling user
 * lacks TotalControl, a temporary role grants it and is deleted before commit.
 */
using System;
using System.Collections;

using ZalneZa.Repository.Sso;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Holds the state of one import at a time: Store overwrites every field, and all the private
    /// methods read the cursor and role fields directly instead of taking them as parameters. Store
    /// is the only public entry point, and a new instance needs no set-up.
    /// </summary>
    public class StoreObjectData
    {
        /// <summary>
        /// The imported role's authorization object already present in the target, found by Store
        /// before cleanup. Every CleanUp step except CleanUpSSO does nothing while this is null.
        /// The merge never reads this field; it finds its own target again by Identity and type.
        /// </summary>
        private AuthorizationObject m_AuthorizationObject = null;
        /// <summary>
        /// The temporary TotalControl role created by SetSuperAdmin. It stays null when the user
        /// already had TotalControl, which is how RemoveSuperRight knows there is nothing to
        /// delete.
        /// </summary>
        private RepositoryRole m_RepositoryRole = null;
        /// <summary>
        /// Cursor into m_ObjDatas.Objects. A value of -1 means before the first entry, and a value
        /// equal to or above Count means the list is used up. It must be reset to -1 before each
        /// walk, as MergeDorverenRole does.
        /// </summary>
        private int m_CurrentDataIndex = -1;
        /// <summary>
        /// The flat list being imported. Store replaces it with the caller's list, so the empty
        /// list created here is only a placeholder until the first Store call.
        /// </summary>
        private ObjectDatas m_ObjDatas = new ObjectDatas();
        /// <summary>
        /// The entry at the cursor, or null once the cursor has passed the end. Merge methods
        /// re-read it through GetCurrentDataObj after a nested merge returns.
        /// </summary>
        private DataObjectBase m_CurrentDataObj = null;
        /// <summary>
        /// The role's name and description together identify the role that mirrors the imported
        /// one. The cleanup steps match this pair in every role container to find the role they
        /// delete whole rather than just unlink.
        /// </summary>
        private string m_RoleName = string.Empty;
        private string m_RoleDescription = string.Empty;
        /// <summary>
        /// Set from Store's replace argument. When true, Store runs CleanUpRole before merging, so
        /// the role is rebuilt from the list instead of being added on top of its old grants.
        /// </summary>
        private bool m_Replace = true;

        public StoreObjectData()
        { }

        /// <summary>
        /// Returns true only after a committed merge. It returns false without touching anything
        /// when root is null or not connected. Any failure inside the transaction is rolled back
        /// and the exception is rethrown to the caller.
        /// </summary>
        public bool Store(AlnoLix.Tree.Root root,string rolename, ObjectDatas objectDatas, bool replace)
        {
            bool bRet = false;
            m_Replace = replace;
            m_ObjDatas = objectDatas;
            // The caller's rolename becomes the description, and the name comes from the first
            // data object. For example, Store(root, "Role one", datas, true) with a first entry
            // whose Name is "R1" matches roles where Description is "Role one" and Name is "R1".
            m_RoleDescription = rolename;
            // The list must hold at least one entry, and the first must expose a "Name" value that
            // is a string. The cast fails on any other type.
            m_RoleName = (string)objectDatas.Objects[0].GetObject("Name");
            m_AuthorizationObject = null;
            // No transaction is opened on this path, so a disconnected root leaves bRet false and
            // the tree unchanged.
            if (root != null && root.Connected == true)
            {
                // Everything after this point, including the temporary TotalControl role, happens
                // after BeginTransaction. Only the work inside the try block is covered by the
                // rollback below.
                root.BeginTransaction();
                // The return value is true when SetSuperAdmin had to create a temporary
                // TotalControl role, because the user lacked that permission. It is false when the
                // user already held it, whatever the variable's name suggests.
                bool alreadyHasTotalControl = SetSuperAdmin(root);
                try
                {

                    m_AuthorizationObject = null;
                    // Finds the existing authorization object for this role by description, name
                    // and the Dorveren SSO provider type. This must run before CleanUpRole, because
                    // every cleanup step keys on m_AuthorizationObject and does nothing when it is
                    // null.
                    for (int auth = 0; auth < root.AuthorizationObjects.Count; auth++)
                    {
                        if (root.AuthorizationObjects[auth].Description == m_RoleDescription &&
                            root.AuthorizationObjects[auth].Name == m_RoleName &&
                            root.AuthorizationObjects[auth].AuthorizationObjectType.SsoType == SsoDefinition.DorverenSsoProviderType)
                        {
                            m_AuthorizationObject = root.AuthorizationObjects[auth];
                            break;
                        }
                    }

                    // Cleanup runs before the merge, so links the list grants again are re-created
                    // afresh. Entries that the list no longer contains stay removed.
                    if (m_Replace == true)
                    {
                        CleanUpRole(root);
                    }

                    // The merge runs whether or not cleanup ran. Without replace, existing links
                    // are kept and only missing ones are added, because every Assign method checks
                    // for an existing entry first.
                    MergeDorverenRole(root);

                    // Removes the temporary grant before commit, so the committed tree carries no
                    // trace of the elevation whenever the merge succeeds.
                    if (alreadyHasTotalControl == true)
                    {
                        RemoveSuperRight(root);
                    }
                    // bRet becomes true only after CommitTransaction returns. An exception from
                    // the commit itself also lands in the catch below.
                    root.CommitTransaction();
                    bRet = true;
                }
                catch (System.Exception exc)
                {
                    // The transaction is rolled back before the exception leaves Store, so the
                    // caller sees the failure and the tree is not committed halfway.
                    root.RollbackTransaction();
                    throw exc;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Moves the cursor one step and caches the entry there. Past the end, it stores and
        /// returns null but still increments the index, so GetCurrentLevel then reports -1.
        /// </summary>
        private DataObjectBase GetNextDataObj()
        {
            m_CurrentDataIndex++;
            if (m_CurrentDataIndex < m_ObjDatas.Objects.Count)
            {
                m_CurrentDataObj = m_ObjDatas.GetObject(m_CurrentDataIndex);
            }
            else
            {
                m_CurrentDataObj = null;
            }

            return m_CurrentDataObj;
        }

        /// <summary>
        /// Reads the cached entry without moving the cursor. Merge methods use it to take their own
        /// header, and to pick up the first entry that a nested merge stopped on.
        /// </summary>
        private DataObjectBase GetCurrentDataObj()
        {
            return m_CurrentDataObj;
        }

        /// <summary>
        /// Gives the level of the entry at the cursor, or -1 once the list is used up. For example,
        /// with 3 entries at levels 0, 1, 1, the fourth GetNextDataObj sets the index to 3 and this
        /// returns -1, which ends every `level &lt; GetCurrentLevel()` loop. Calling it before the
        /// first GetNextDataObj would index -1.
        /// </summary>
        private int GetCurrentLevel()
        {
            if (m_CurrentDataIndex < m_ObjDatas.Objects.Count)
            {
                return m_ObjDatas.Objects[m_CurrentDataIndex].Level;
            }
            else
                return -1;
        }

        /// <summary>
        /// Returns the text after the last dot of the runtime type name. For example,
        /// "AlnoLix.Tree.ProjectRole" splits into three parts and yields "ProjectRole". The switch
        /// statements in the Merge methods compare against this short name.
        /// </summary>
        private string GetClassName(DataObjectBase obj)
        {
            string fullname = obj.GetType().ToString();
            string[] name = fullname.Split('.');
            return name[name.Length - 1];
        }

        //Merge DorverenRole
        private void MergeDorverenRole(AlnoLix.Tree.Root root)
        {

            // Resets the shared cursor before the walk. Both fields must start empty, because
            // GetNextDataObj pre-increments and would otherwise skip or misread the first entry.
            m_CurrentDataIndex = -1;
            m_CurrentDataObj = null;

            DataObjectBase obj = GetNextDataObj();

            bool bmove = false;
            // This top-level loop has no level limit. It visits every entry that no Merge method
            // consumed, so the whole list is walked exactly once from here.
            while (obj != null)
            {
                string name = GetClassName(obj);

                bmove = false;
                // Only SsoCustomGroup and AuthorizationObject headers start work at top level. Any
                // other class met here, including an entry a subtree left behind, is passed over.
                switch (name)
                {
                    case "SsoCustomGroup":
                        MergeCustomGroup(root);
                        bmove = true;
                        break;
 
                    case "AuthorizationObject":
                        MergeAuthorizationObject(root);
                        bmove = true;
                        break;

                    default:
                        break;
                }
                
                // A nested merge has already moved the cursor onto the first object outside its
                // subtree, so that object is re-read instead of skipped. An unrecognised object is
                // passed over by the one advance in the else.
                if (bmove == true)
                { 
                    obj = GetCurrentDataObj();
                    bmove = false;
                }
                else
                    obj = GetNextDataObj();
            }
        }
       

        /// <summary>
        /// Merges one authorization object subtree: its type, its repository roles with their
        /// permissions, and its projects. The target is matched by Identity and type id, and it is
        /// created later, when the AuthorizationObjectType child is reached, if no match is found.
        /// </summary>
        private void MergeAuthorizationObject(AlnoLix.Tree.Root root)
        {
            AuthorizationObject auth = null;
            AuthorizationObject dataauth = (AuthorizationObject)GetCurrentDataObj();
            int level = GetCurrentLevel();
            
            // This lookup reuses an existing authorization object whatever its Name or
            // Description. Only Identity and IDAuthorizationObjectType decide the match.
            for (int i = 0; i < root.AuthorizationObjects.Count; i++)
            {
                if (root.AuthorizationObjects[i].Identity == dataauth.Identity &&
                    root.AuthorizationObjects[i].IDAuthorizationObjectType == dataauth.IDAuthorizationObjectType)
                {
                    auth = root.AuthorizationObjects[i];
                    break;
                }
            }

            AuthorizationObjectType dataauthtype = null;
            RepositoryRole datarooleauth = null;
            RepositoryRole reprole = null;
            Permission dataperm = null;

            // Consumes only entries deeper than the header. For example, with the header at level
            // 1 and following entries at levels 2, 3, 2, 1, the loop handles the three deeper ones
            // and stops on the level-1 entry, leaving it at the cursor for the caller.
            DataObjectBase obj = GetNextDataObj();
            while (obj != null && level < GetCurrentLevel())
            {
                bool bmove = false;
                string name = GetClassName(obj);

                switch (name)
                {
                    // The type entry must come before any role or project entry when the target
                    // does not exist yet. Until then auth stays null, and AssignRepositoryRole and
                    // MergeProject use it directly.
                    case "AuthorizationObjectType":
                        dataauthtype = (AuthorizationObjectType)obj;
                        if (auth == null)
                            auth = CreateAuth(root, dataauth, dataauthtype);
                        break;

                    // Each AuthorizationObjectRepositoryRole entry starts a new role group.
                    // Clearing the current role stops later Permission entries from attaching to
                    // the previous group's role before the next RepositoryRole entry sets it.
                    case "AuthorizationObjectRepositoryRole":
                        AuthorizationObjectRepositoryRole datarole = (AuthorizationObjectRepositoryRole)obj;
                        datarooleauth = null;
                        reprole = null;
                        dataperm = null;
                        break;

                    // The result is null when the named role is missing from the target and does
                    // not mirror this authorization object. The Permission entries that follow are
                    // then skipped.
                    case "RepositoryRole":
                        datarooleauth = (RepositoryRole)obj;
                        dataperm = null;
                        reprole = AssignRepositoryRole(auth, datarooleauth);
                        break;


                    case "RepositoryRolePermission":
                        RepositoryRolePermission datarolepermission = (RepositoryRolePermission)obj;
                        dataperm = null;
                        break;

                    // A Permission entry applies to the most recent role resolved in this subtree.
                    // The reprole check skips it when no role was resolved.
                    case "Permission":
                        dataperm = (Permission)obj;
                        if (reprole != null)
                        {
                            AssignRepositoryRolePermission(auth, reprole, dataperm);
                        }
                        break;

                    // Projects nest below the authorization object, so the project merge consumes
                    // its own subtree. bmove makes this loop re-read the entry it stopped on
                    // instead of skipping it.
                    case "Project":
                        Project project = (Project)obj;
                        MergeProject(root, auth);
                        bmove = true;
                        break;
                }

                if (bmove == true)
                {
                    obj = GetCurrentDataObj();
                    bmove = false;
                }
                else
                    obj = GetNextDataObj();

            }
        }
     

        /// <summary>
        /// Returns the target's authorization object that matches authdata by Identity and type id,
        /// creating it when absent. A missing type is created first, matched by SsoType, so the new
        /// object always has a type with an ID.
        /// </summary>
        private AuthorizationObject CreateAuth(AlnoLix.Tree.Root root, AuthorizationObject authdata, AuthorizationObjectType dataauthtype)
        {
            AuthorizationObject auth = null;
            for (int i = 0; i < root.AuthorizationObjects.Count; i++)
            {
                if (root.AuthorizationObjects[i].Identity == authdata.Identity &&
                      root.AuthorizationObjects[i].IDAuthorizationObjectType == authdata.IDAuthorizationObjectType)
                {
                    auth = root.AuthorizationObjects[i];
                    break;
                }
            }

            if (auth == null)
            {

                AuthorizationObjectType authtype = null;

                // The type is matched only on SsoType, so an existing type with different Name or
                // Enum values is reused as it is.
                for (int j = 0; j < root.TypeInfo.AuthorizationObjectTypes.Count; j++)
                {
                    if (root.TypeInfo.AuthorizationObjectTypes[j].SsoType == dataauthtype.SsoType)
                    {
                        authtype = root.TypeInfo.AuthorizationObjectTypes[j];
                        break;
                    }
                }

                // A type missing from TypeInfo is copied field by field from the data type and
                // checked in before use. The AuthorizationObjects.Add call below needs its ID.
                if (authtype == null)
                {
                    AuthorizationObjectType authtypeitem = root.TypeInfo.AuthorizationObjectTypes.Add();
                    authtypeitem.SsoType = dataauthtype.SsoType;
                    authtypeitem.Name = dataauthtype.Name;
                    authtypeitem.Description = dataauthtype.Description;
                    authtypeitem.Enum = dataauthtype.Enum;
                    authtypeitem.Type = dataauthtype.Type;
                    authtypeitem.Checkin(true);

                    authtype = authtypeitem;
                }

                // The new object copies Name, Description, enum and Identity from the data, and is
                // always marked Active and not added by logon, whatever the data says.
                AuthorizationObject authitem = root.AuthorizationObjects.Add(authtype.ID);
                authitem.Name = authdata.Name;
                authitem.Description = authdata.Description;
                authitem.Active = true;
                authitem.AddedByLogon = false;
                authitem.AuthorizationObjectType = authtype;
                authitem.AuthorizationObjectTypeEnum = authdata.AuthorizationObjectTypeEnum;
                authitem.Identity = authdata.Identity;
                authitem.Checkin(true);

                auth = authitem;
            }
            return auth;
        }

        /// <summary>
        /// Adds a permission to a repository role only when it is absent and the role mirrors auth
        /// by Name and Description. Roles that auth merely joins keep their existing permissions
        /// untouched.
        /// </summary>
        private void AssignRepositoryRolePermission(AuthorizationObject auth, RepositoryRole role, Permission dataperm)
        {
            if (role != null)
            {

                bool exist = false;
                for (int i = 0; i < role.RepositoryRolePermissions.Count; i++)
                {
                    if (role.RepositoryRolePermissions[i].PermissionID == dataperm.ID)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    // For example, if auth is R1/"Role one" and the data lists permissions under
                    // both R1 and an existing shared role, only R1 gains permissions. The shared
                    // role just gets the link from AssignRepositoryRole.
                    if (auth.Name == role.Name && auth.Description == role.Description)
                    {
                        RepositoryRolePermission item = role.RepositoryRolePermissions.Add();
                        // The permission is taken from the target's own Permissions collection by
                        // the data's ID, so data and target must share permission ids.
                        item.Permission = role.Root().Permissions[dataperm.ID];
                        item.Checkin(true);
                    }
                }
            }
        }

       

        /// <summary>
        /// Resolves a repository role by name in the target and links auth to it once. A missing
        /// role is created only when it is the mirror of auth; any other missing role yields null.
        /// </summary>
        private RepositoryRole AssignRepositoryRole(AuthorizationObject auth, RepositoryRole datarole)
        {
            RepositoryRole reprole = null;

            // The match is on Name only, so a target role with the same name but another
            // description is joined as it is.
            for (int i = 0; i < auth.Root().RepositoryRoles.Count; i++)
            {
                RepositoryRole item = auth.Root().RepositoryRoles[i];
                if (item.Name == datarole.Name)
                {
                    reprole = item;
                    break;
                }
            }

            if (reprole == null)
            {
                // The mirror test compares both Description and Name with auth. A role named like
                // auth but described differently is not created.
                if (datarole.Description == auth.Description && datarole.Name == auth.Name)
                {
                    RepositoryRole item = auth.Root().RepositoryRoles.Add();
                    item.Name = datarole.Name;
                    item.Description = datarole.Description;
                    item.Checkin(true);
                    reprole = item;
                }
            }

            // The link is added only when auth is not already among the role's authorization
            // objects, so running the import twice leaves one link per role.
            if (reprole != null)
            {
                bool exist = false;
                for (int i = 0; i < reprole.AuthorizationObjectRepositoryRoles.Count; i++)
                {
                    if (reprole.AuthorizationObjectRepositoryRoles[i].AuthorizationObjectID == auth.ID)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    AuthorizationObjectRepositoryRole itemrole = reprole.AuthorizationObjectRepositoryRoles.Add();
                    itemrole.RepositoryRole = reprole;
                    itemrole.AuthorizationObject = auth;
                    itemrole.Checkin(true);
                }
            }
            return reprole;
        }

        #region Donnees d'un projet

        #region Donnees d'un projet
        /// <summary>
        /// Merges one project subtree for auth: project roles and their permissions and settings,
        /// data source settings owned by auth, and the nested application subtrees. The project is
        /// matched by name and is never created. When it is missing, roles and data sources are
        /// skipped, but the subtree is still consumed.
        /// </summary>
        private void MergeProject(AlnoLix.Tree.Root root, AuthorizationObject auth)
        {
            Project project = null;
            Project dataproject = (Project)GetCurrentDataObj();
            int level = GetCurrentLevel();

            // A null project is passed down to the nested merges, which then match nothing but
            // still move the cursor past their own subtrees.
            for (int i = 0; i < root.Projects.Count; i++)
            {
                if (root.Projects[i].Name == dataproject.Name)
                {
                    project = root.Projects[i];
                    break;
                }
            }

            ProjectRole dataroleproj = null;
            ProjectRole roleproj = null;
            Permission dataperm = null;
            ProjectDataSource dataprojectdatasource = null;
            ProjectDataSourceSetting dataprojectdatasourceset = null;
            Setting datasetting = null;
            Setting setting = null;
            ProjectRoleSetting datarolesett = null;

            DataObjectBase obj = GetNextDataObj();
            while (obj != null && level < GetCurrentLevel())
            {
                bool bmove = false;
                string name = GetClassName(obj);

                switch (name)
                {
                    // Each ProjectRoleAuthorizationObject entry opens a new role group. Clearing
                    // the role here keeps later permissions and settings from landing on the
                    // previous group's role.
                    case "ProjectRoleAuthorizationObject":
                        ProjectRoleAuthorizationObject datarole = (ProjectRoleAuthorizationObject)obj;
                        dataroleproj = null;
                        roleproj = null;
                        dataperm = null;
                        break;

                    // AssignProjectRole returns null when the project is missing, or when the role
                    // is neither present nor the mirror of auth. The permissions and role settings
                    // after it are then skipped.
                    case "ProjectRole":
                        dataroleproj = (ProjectRole)obj;
                        dataperm = null;
                        roleproj = AssignProjectRole(auth, project, dataroleproj);
                        break;


                    case "ProjectRolePermission":
                        ProjectRolePermission dataprojectrolepermission = (ProjectRolePermission)obj;
                        dataperm = null;
                        break;

                    case "Permission":
                        dataperm = (Permission)obj;
                        if (roleproj != null)
                        {
                            AssignProjectRolePermission(auth, roleproj, dataperm);
                        }
                        break;


                    // A ProjectDataSource entry sets the data source for the setting entries that
                    // follow. It must come before them, because AssignDataSourceSetting reads its
                    // Name and ID.
                    case "ProjectDataSource":
                        dataprojectdatasource = (ProjectDataSource)obj;
                        dataprojectdatasourceset = null;
                        break;

                    // The setting is stored against auth itself, with no role passed, so the
                    // project data source gains a connection setting owned by the authorization
                    // object.
                    case "ProjectDataSourceSetting":
                        dataprojectdatasourceset = (ProjectDataSourceSetting)obj;
                        if (project != null)
                        {
                            AssignDataSourceSetting(auth, project, null, dataprojectdatasource, dataprojectdatasourceset);
                        }
                        break;

                    // The setting is looked up in the target by the data's ID. A
                    // ProjectRoleSetting entry must follow a Setting entry, because
                    // AssignProjectRoleSetting reads setting.ID.
                    case "Setting":
                        datasetting = (Setting)obj;
                        setting = root.Settings[datasetting.ID];
                        datarolesett = null;
                        break;

                    // The role-setting value is attached to the role resolved most recently in
                    // this subtree, and is skipped when none was resolved.
                    case "ProjectRoleSetting":
                        datarolesett = (ProjectRoleSetting)obj;
                        if (roleproj != null)
                        {
                            AssignProjectRoleSetting(roleproj, setting, datarolesett);
                        }
                        break;

                    // Each application kind below has its own merge, which consumes its subtree.
                    // Setting bmove lets this loop continue from the first entry after it.
                    case "Alea":
                        Alea alea = (Alea)obj;
                        MergeAlea(root, project, auth);
                        bmove = true;
                        break;

                    case "Reporting":
                        Reporting report = (Reporting)obj;
                        MergeReporting(root, project, auth);
                        bmove = true;
                        break;

                    case "ApplicationBookingStore":
                        ApplicationBookingStore store = (ApplicationBookingStore)obj;
                        MergeApplicationBookingStore(root, project, auth);
                        bmove = true;
                        break;

                    case "ApplicationPlanning":
                        ApplicationPlanning planning = (ApplicationPlanning)obj;
                        MergeApplicationPlanning(root, project, auth);
                        bmove = true;
                        break;

                    case "VisualFramework":
                        VisualFramework visualframework = (VisualFramework)obj;
                        MergeVisualFramework(root, project, auth);
                        bmove = true;
                        break;
                }


                if (bmove == true)
                {
                    obj = GetCurrentDataObj();
                    bmove = false;
                }
                else
                    obj = GetNextDataObj();
            }

        }
        #endregion

        /// <summary>
        /// Adds a setting value to a project role unless the role already has an entry for that
        /// setting. Unlike permissions, settings are added to any resolved role, not only the
        /// mirror. An existing value is never overwritten.
        /// </summary>
        private void AssignProjectRoleSetting(ProjectRole role, Setting setting, ProjectRoleSetting datarolesett)
        {
            if (role != null)
            {

                bool exist = false;
                for (int i = 0; i < role.ProjectRoleSettings.Count; i++)
                {
                    if (role.ProjectRoleSettings[i].SettingID == setting.ID)
                    {
                        exist = true;
                        break;
                    }
                }

                // An existing entry for the same SettingID keeps its current Value, so a later
                // import cannot change a role setting without replace.
                if (exist == false)
                {
                    ProjectRoleSetting item = role.ProjectRoleSettings.Add();
                    item.Setting = setting;
                    item.Value = datarolesett.Value;
                    item.Checkin(true);
                }
            }
        }

        /// <summary>
        /// Adds a permission to a project role when it is missing and the role mirrors auth by Name
        /// and Description. The permission comes from the target's Permissions by the data's ID.
        /// </summary>
        private void AssignProjectRolePermission(AuthorizationObject auth, ProjectRole role, Permission dataperm)
        {
            if (role != null)
            {

                bool exist = false;
                for (int i = 0; i < role.ProjectRolePermissions.Count; i++)
                {
                    if (role.ProjectRolePermissions[i].PermissionID == dataperm.ID)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    if (auth.Name == role.Name && auth.Description == role.Description)
                    {
                        ProjectRolePermission item = role.ProjectRolePermissions.Add();
                        item.Permission = role.Root().Permissions[dataperm.ID];
                        item.Checkin(true);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves a project role by name within the given project and links auth to it once. A
        /// missing role is created only when it mirrors auth, and a null project always gives null.
        /// </summary>
        private ProjectRole AssignProjectRole(AuthorizationObject auth, Project project, ProjectRole datarole)
        {
            ProjectRole projectrole = null;

            if (project != null)
            {

                // The search covers only this project's roles, so roles with the same name in
                // other projects are never joined here.
                for (int i = 0; i < project.ProjectRoles.Count; i++)
                {
                    ProjectRole item = project.ProjectRoles[i];
                    if (item.Name == datarole.Name)
                    {
                        projectrole = item;
                        break;
                    }
                }


                if (projectrole == null)
                {
                    if (datarole.Description == auth.Description && datarole.Name == auth.Name)
                    {
                        ProjectRole item = project.ProjectRoles.Add();
                        item.Name = datarole.Name;
                        item.Description = datarole.Description;
                        item.Checkin(true);
                        projectrole = item;
                    }
                }

                if (projectrole != null)
                {

                    bool exist = false;
                    for (int i = 0; i < projectrole.ProjectRoleAuthorizationObjects.Count; i++)
                    {
                        if (projectrole.ProjectRoleAuthorizationObjects[i].AuthorizationObjectID == auth.ID)
                        {
                            exist = true;
                            break;
                        }
                    }

                    // This duplicate check keeps repeated imports from stacking links from auth to
                    // the same project role.
                    if (exist == false)
                    {
                        ProjectRoleAuthorizationObject itemrole = projectrole.ProjectRoleAuthorizationObjects.Add();
                        itemrole.ProjectRole = projectrole;
                        itemrole.AuthorizationObject = auth;
                        itemrole.Checkin(true);
                    }
                }
            }

            return projectrole;
        }

        #region Donnees d'Alea
        /// <summary>
        /// Merges one Alea subtree: roles matched by name within the project's Alea of the same
        /// name, plus their permissions. It has no nested merges, so every entry is consumed by the
        /// single advance at the bottom of the loop.
        /// </summary>
        private void MergeAlea(AlnoLix.Tree.Root root, Project project, AuthorizationObject auth)
        {
            Alea alea = null;
            Alea dataalea = (Alea)GetCurrentDataObj();
            int level = GetCurrentLevel();

            if (project != null)
            {
                for (int i = 0; i < project.Aleas.Count; i++)
                {
                    if (project.Aleas[i].Name == dataalea.Name)
                    {
                        alea = project.Aleas[i];
                        break;
                    }
                }
            }

            AleaRole dataroAlea = null;
            AleaRole rolealea = null;
            Permission dataperm = null;

            DataObjectBase obj = GetNextDataObj();
            // The loop stops at the first entry not deeper than the Alea header and leaves it at
            // the cursor for MergeProject to re-read.
            while (obj != null && level < GetCurrentLevel())
            {
                bool bmove = false;
                string name = GetClassName(obj);

                switch (name)
                {
                    case "AleaRoleAuthorizationObject":
                        AleaRoleAuthorizationObject datarole = (AleaRoleAuthorizationObject)obj;
                        dataroAlea = null;
                        rolealea = null;
                        dataperm = null;
                        break;

                    // Overload resolution picks the Alea form of AssignRole from the types of alea
                    // and dataroAlea.
                    case "AleaRole":
                        dataroAlea = (AleaRole)obj;
                        dataperm = null;
                        rolealea = AssignRole(auth, alea, dataroAlea);
                        break;


                    case "AleaRolePermission":
                        AleaRolePermission dataAleaRolepermission = (AleaRolePermission)obj;
                        dataperm = null;
                        break;

                    case "Permission":
                        dataperm = (Permission)obj;
                        if (rolealea != null)
                        {
                            AssignRolePermission(auth, rolealea, dataperm);
                        }
                        break;
                }


                if (bmove == true)
                {
                    obj = GetCurrentDataObj();
                    bmove = false;
                }
                else
                    obj = GetNextDataObj();
            }
        }
        #endregion

        /// <summary>
        /// The Alea form of the permission rule: add the permission only if absent, and only to the
        /// role whose Name and Description equal auth's.
        /// </summary>
        private void AssignRolePermission(AuthorizationObject auth, AleaRole role, Permission dataperm)
        {
            if (role != null)
            {

                bool exist = false;
                for (int i = 0; i < role.AleaRolePermissions.Count; i++)
                {
                    if (role.AleaRolePermissions[i].PermissionID == dataperm.ID)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    if (auth.Name == role.Name && auth.Description == role.Description)
                    {
                        AleaRolePermission item = role.AleaRolePermissions.Add();
                        item.Permission = role.Root().Permissions[dataperm.ID];
                        item.Checkin(true);
                    }
                }
            }
        }

        /// <summary>
        /// The Alea form of role resolution: join by name, create only the mirror of auth, then
        /// link auth once. A null alea yields null, so the caller skips the permissions that
        /// follow.
        /// </summary>
        private AleaRole AssignRole(AuthorizationObject auth, Alea alea, AleaRole datarole)
        {
            AleaRole rolecat = null;

            if (alea != null)
            {

                for (int i = 0; i < alea.AleaRoles.Count; i++)
                {
                    AleaRole item = alea.AleaRoles[i];
                    if (item.Name == datarole.Name)
                    {
                        rolecat = item;
                        break;
                    }
                }


                if (rolecat == null)
                {
                    if (datarole.Description == auth.Description && datarole.Name == auth.Name)
                    {
                        AleaRole item = alea.AleaRoles.Add();
                        item.Name = datarole.Name;
                        item.Description = datarole.Description;
                        item.Checkin(true);
                        rolecat = item;
                    }
                }

                if (rolecat != null)
                {

                    bool exist = false;
                    for (int i = 0; i < rolecat.AleaRoleAuthorizationObjects.Count; i++)
                    {
                        if (rolecat.AleaRoleAuthorizationObjects[i].AuthorizationObjectID == auth.ID)
                        {
                            exist = true;
                            break;
                        }
                    }

                    if (exist == false)
                    {
                        AleaRoleAuthorizationObject itemrole = rolecat.AleaRoleAuthorizationObjects.Add();
                        itemrole.AleaRole = rolecat;
                        itemrole.AuthorizationObject = auth;
                        itemrole.Checkin(true);
                    }
                }
            }

            return rolecat;
        }
        #endregion

        #region Donnees de Reporting
        /// <summary>
        /// Merges one reporting subtree: roles, permissions, folders, data source settings owned by
        /// the reporting role, and role settings. The reporting item is matched by name within the
        /// project and is never created.
        /// </summary>
        private void MergeReporting(AlnoLix.Tree.Root root, Project project, AuthorizationObject auth)
        {
            Reporting cat = null;
            Reporting datacat = (Reporting)GetCurrentDataObj();
            int level = GetCurrentLevel();

            if (project != null)
            {
                for (int i = 0; i < project.Reportings.Count; i++)
                {
                    if (project.Reportings[i].Name == datacat.Name)
                    {
                        cat = project.Reportings[i];
                        break;
                    }
                }
            }

            ReportingRole dataroleCat = null;
            ReportingRole rolecat = null;
            Permission dataperm = null;
            ProjectDataSource dataprojectdatasource = null;
            ProjectDataSourceSetting dataprojectdatasourceset = null;
            Setting datasetting = null;
            Setting setting = null;
            ReportingRoleSetting datarolesett = null;

            DataObjectBase obj = GetNextDataObj();
            while (obj != null && level < GetCurrentLevel())
            {
                bool bmove = false;
                string name = GetClassName(obj);

                switch (name)
                {
                    case "ReportingRoleAuthorizationObject":
                        ReportingRoleAuthorizationObject datarole = (ReportingRoleAuthorizationObject)obj;
                        dataroleCat = null;
                        rolecat = null;
                        dataperm = null;
                        break;

                    case "ReportingRole":
                        dataroleCat = (ReportingRole)obj;
                        dataperm = null;
                        // The reporting form of AssignRole runs here, chosen by the types of cat
                        // and dataroleCat. A null cat gives a null role.
                        rolecat = AssignRole(auth, cat, dataroleCat);
                        break;


                    case "ReportingRolePermission":
                        ReportingRolePermission dataCatengrolepermission = (ReportingRolePermission)obj;
                        dataperm = null;
                        break;

                    case "Permission":
                        dataperm = (Permission)obj;
                        if (rolecat != null)
                        {
                            AssignRolePermission(auth, rolecat, dataperm);
                        }
                        break;

                    // Folders nest below the reporting item, so the folder merge consumes the
                    // folder subtree, with its subfolders, before this loop resumes on the entry
                    // after it.
                    case "ReportingFolder":
                        ReportingFolder folder = (ReportingFolder)obj;
                        MergeReportingFolder(root, cat, auth);
                        bmove = true;
                        break;

                    case "ProjectDataSource":
                        dataprojectdatasource = (ProjectDataSource)obj;
                        dataprojectdatasourceset = null;
                        break;

                    // Here the data source setting is owned by the current reporting role, not by
                    // auth. With no role resolved, AssignDataSourceSetting receives two nulls and
                    // does nothing.
                    case "ProjectDataSourceSetting":
                        dataprojectdatasourceset = (ProjectDataSourceSetting)obj;
                        if (project != null)
                        {
                            AssignDataSourceSetting(null, project, rolecat, dataprojectdatasource, dataprojectdatasourceset);
                        }
                        break;

                    case "Setting":
                        datasetting = (Setting)obj;
                        setting = root.Settings[datasetting.ID];
                        datarolesett = null;
                        break;

                    // The project check guards the call, and AssignReportingRoleSetting itself
                    // returns at once when rolecat is null. Like MergeProject, this needs a prior
                    // Setting entry so that setting is set.
                    case "ReportingRoleSetting":
                        datarolesett = (ReportingRoleSetting)obj;
                        if (project != null)
                        {
                            AssignReportingRoleSetting(rolecat, setting, datarolesett);
                        }
                        break;
                }


                if (bmove == true)
                {
                    obj = GetCurrentDataObj();
                    bmove = false;
                }
                else
                    obj = GetNextDataObj();
            }
        }

        /// <summary>
        /// Adds a setting value to a reporting role unless that role already holds the setting. The
        /// value is copied from the data, and an existing value stays as it is.
        /// </summary>
        private void AssignReportingRoleSetting(ReportingRole role, Setting setting, ReportingRoleSetting datarolesett)
        {
            if (role != null)
            {

                bool exist = false;
                for (int i = 0; i < role.ReportingRoleSettings.Count; i++)
                {
                    if (role.ReportingRoleSettings[i].SettingID == setting.ID)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    ReportingRoleSetting item = role.ReportingRoleSettings.Add();
                    item.Setting = setting;
                    item.Value = datarolesett.Value;
                    item.Checkin(true);
                }
            }
        }

        /// <summary>
        /// Adds one connection setting to a project data source, owned either by auth or by a
        /// reporting role, unless that owner already has one on that data source. It does nothing
        /// when both owners are null, when the project is null, or when the data source is not
        /// found.
        /// </summary>
        private void AssignDataSourceSetting(AuthorizationObject auth, Project project, ReportingRole role, ProjectDataSource datasource, ProjectDataSourceSetting datasourcesett)
        {
            if (auth != null || role != null)
            {
                if (project != null)
                {
                    ProjectDataSource projectdatasource = null;
                    for (int i = 0; i < project.ProjectDataSources.Count; i++)
                    {
                        ProjectDataSource item = project.ProjectDataSources[i];
                        // The target data source is matched by Name or by ID. The first entry
                        // matching either test wins, even if another entry matches the other test.
                        if (item.Name == datasource.Name || item.ID == datasource.ID)
                        {
                            projectdatasource = item;
                            break;
                        }
                    }

                    if (projectdatasource != null)
                    {

                        bool exist = false;
                        // Existence is judged per owner: a setting owned by auth counts only when
                        // auth is given, and one owned by the reporting role counts only when role
                        // is given. An existing setting is never updated.
                        for (int i = 0; i < projectdatasource.ProjectDataSourceSettings.Count; i++)
                        {
                            if (auth != null && projectdatasource.ProjectDataSourceSettings[i].AuthorizationObject != null && projectdatasource.ProjectDataSourceSettings[i].AuthorizationObject.ID == auth.ID)
                            {
                                exist = true;
                                break;
                            }
                            if (role != null && projectdatasource.ProjectDataSourceSettings[i].ReportingRole != null && projectdatasource.ProjectDataSourceSettings[i].ReportingRole.ID == role.ID)
                            {
                                exist = true;
                                break;
                            }
                        }

                        if (exist == false)
                        {
                            // Every connection field is copied from the data, including the stored
                            // credential fields, so the new setting matches the source entry
                            // exactly.
                            ProjectDataSourceSetting item = projectdatasource.ProjectDataSourceSettings.Add();
                            if (auth != null)
                                item.AuthorizationObject = auth;
                            if (role != null)
                                item.ReportingRole = role;
                            // The authentication type is looked up in the target's TypeInfo by the
                            // data's id, so both trees must use the same id for it.
                            item.DatabaseAuthenticationType = project.Root().TypeInfo.DatabaseAuthenticationTypes[datasourcesett.DatabaseAuthenticationTypeID];
                            item.DoConnect = datasourcesett.DoConnect;
                            item.Password = datasourcesett.Password;
                            item.SAPClient = datasourcesett.SAPClient;
                            item.SAPConnectionString = datasourcesett.SAPConnectionString;
                            item.SAPLanguage = datasourcesett.SAPLanguage;
                            item.StorePassword = datasourcesett.StorePassword;
                            item.StoreUserName = datasourcesett.StoreUserName;
                            item.UseNTAuthent = datasourcesett.UseNTAuthent;
                            item.UserName = datasourcesett.UserName;
                            item.UseSAPClient = datasourcesett.UseSAPClient;
                            item.UseSAPLanguage = datasourcesett.UseSAPLanguage;
                            item.XML = datasourcesett.XML;
                            item.Checkin(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The reporting form of the permission rule: add the permission only when absent, and only
        /// to the role that mirrors auth by Name and Description.
        /// </summary>
        private void AssignRolePermission(AuthorizationObject auth, ReportingRole role, Permission dataperm)
        {
            if (role != null)
            {
                bool exist = false;
                for (int i = 0; i < role.ReportingRolePermissions.Count; i++)
                {
                    if (role.ReportingRolePermissions[i].PermissionID == dataperm.ID)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    if (auth.Name == role.Name && auth.Description == role.Description)
                    {
                        ReportingRolePermission item = role.ReportingRolePermissions.Add();
                        item.Permission = role.Root().Permissions[dataperm.ID];
                        item.Checkin(true);
                    }
                }
            }
        }

        /// <summary>
        /// The reporting form of role resolution within one reporting item: join by name, create
        /// only the mirror of auth, link auth once, and return null for a null item.
        /// </summary>
        private ReportingRole AssignRole(AuthorizationObject auth, Reporting cat, ReportingRole datarole)
        {
            ReportingRole rolecat = null;

            if (cat != null)
            {

                for (int i = 0; i < cat.ReportingRoles.Count; i++)
                {
                    ReportingRole item = cat.ReportingRoles[i];
                    if (item.Name == datarole.Name)
                    {
                        rolecat = item;
                        break;
                    }
                }


                if (rolecat == null)
                {
                    if (datarole.Description == auth.Description && datarole.Name == auth.Name)
                    {
                        ReportingRole item = cat.ReportingRoles.Add();
                        item.Name = datarole.Name;
                        item.Description = datarole.Description;
                        item.Checkin(true);
                        rolecat = item;
                    }
                }

                if (rolecat != null)
                {

                    bool exist = false;
                    for (int i = 0; i < rolecat.ReportingRoleAuthorizationObjects.Count; i++)
                    {
                        if (rolecat.ReportingRoleAuthorizationObjects[i].AuthorizationObjectID == auth.ID)
                        {
                            exist = true;
                            break;
                        }
                    }

                    if (exist == false)
                    {
                        ReportingRoleAuthorizationObject itemrole = rolecat.ReportingRoleAuthorizationObjects.Add();
                        itemrole.ReportingRole = rolecat;
                        itemrole.AuthorizationObject = auth;
                        itemrole.Checkin(true);
                    }
                }
            }

            return rolecat;
        }

        /// <summary>
        /// Walks one folder subtree only to move the cursor past it. Nested folders recurse with
        /// the same level rule, and report entries are passed over, so the enclosing reporting loop
        /// resumes on the folder's next sibling.
        /// </summary>
        private void MergeReportingFolder(AlnoLix.Tree.Root root, Reporting cat, AuthorizationObject auth)
        {
            ReportingFolder dataDir = (ReportingFolder)GetCurrentDataObj();
            int level = GetCurrentLevel();

            ReportingFolder dir = null;
            if (cat != null)
            {
                for (int i = 0; i < cat.ReportingFolders.Count; i++)
                {
                    if (cat.ReportingFolders[i].Name == dataDir.Name)
                    {
                        dir = cat.ReportingFolders[i];
                        break;
                    }
                }
            }
            // For example, with the folder at level 3, the subfolder at 4, a report at 5 and the
            // next folder at 3, the subfolder recurses, consumes the report, and returns on the
            // level-3 entry, which also ends this loop.
            DataObjectBase obj = GetNextDataObj();
            while (obj != null && level < GetCurrentLevel())
            {
                bool bmove = false;
                string name = GetClassName(obj);

                switch (name)
                {

                    // The recursion passes the reporting item, not this folder, so every nested
                    // level looks up names among the item's top-level folders.
                    case "ReportingFolder":
                        ReportingFolder folder = (ReportingFolder)obj;
                        MergeReportingFolder(root, cat, auth);
                        bmove = true;
                        break;


                    case "ReportingReport":
                        ReportingReport report = (ReportingReport)obj;
                        break;
                }

                if (bmove == true)
                {
                    obj = GetCurrentDataObj();
                    bmove = false;
                }
                else
                    obj = GetNextDataObj();

            }
        }
        #endregion

        /// <summary>
        /// Merges one booking store subtree: roles matched by name within the project's store of
        /// the same name, with their permissions. It has no nested merges, so the loop always
        /// advances by one entry.
        /// </summary>
        private void MergeApplicationBookingStore(AlnoLix.Tree.Root root, Project project, AuthorizationObject auth)
        {
            ApplicationBookingStore store = null;
            ApplicationBookingStore datastore = (ApplicationBookingStore)GetCurrentDataObj();
            int level = GetCurrentLevel();

            if (project != null)
            {
                for (int i = 0; i < project.ApplicationBookingStores.Count; i++)
                {
                    if (project.ApplicationBookingStores[i].Name == datastore.Name)
                    {
                        store = project.ApplicationBookingStores[i];
                        break;
                    }
                }
            }

            ApplicationBookingStoreRole dataroleBookingStore = null;
            ApplicationBookingStoreRole rolestore = null;
            Permission dataperm = null;

            DataObjectBase obj = GetNextDataObj();
            while (obj != null && level < GetCurrentLevel())
            {
                bool bmove = false;
                string name = GetClassName(obj);

                switch (name)
                {
                    case "ApplicationBookingStoreRoleAuthorizationObject":
                        ApplicationBookingStoreRoleAuthorizationObject datarole = (ApplicationBookingStoreRoleAuthorizationObject)obj;
                        dataroleBookingStore = null;
                        rolestore = null;
                        dataperm = null;
                        break;

                    case "ApplicationBookingStoreRole":
                        dataroleBookingStore = (ApplicationBookingStoreRole)obj;
                        dataperm = null;
                        // The booking store form of AssignRole runs here. A store missing from the
                        // project yields a null role, and its permissions are then skipped.
                        rolestore = AssignRole(auth, store, dataroleBookingStore);
                        break;


                    case "ApplicationBookingStoreRolePermission":
                        ApplicationBookingStoreRolePermission dataBookingStoreengrolepermission = (ApplicationBookingStoreRolePermission)obj;
                        dataperm = null;
                        break;

                    case "Permission":
                        dataperm = (Permission)obj;
                        if (rolestore != null)
                        {
                            AssignRolePermission(auth, rolestore, dataperm);
                        }
                        break;

                }

                if (bmove == true)
                {
                    obj = GetCurrentDataObj();
                    bmove = false;
                }
                else
                    obj = GetNextDataObj();
            }
        }

        /// <summary>
        /// The booking store form of the permission rule: add the permission only when absent, and
        /// only on the role whose Name and Description equal auth's.
        /// </summary>
        private void AssignRolePermission(AuthorizationObject auth, ApplicationBookingStoreRole role, Permission dataperm)
        {
            if (role != null)
            {
                bool exist = false;
                for (int i = 0; i < role.ApplicationBookingStoreRolePermissions.Count; i++)
                {
                    if (role.ApplicationBookingStoreRolePermissions[i].PermissionID == dataperm.ID)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    if (auth.Name == role.Name && auth.Description == role.Description)
                    {
                        ApplicationBookingStoreRolePermission item = role.ApplicationBookingStoreRolePermissions.Add();
                        item.Permission = role.Root().Permissions[dataperm.ID];
                        item.Checkin(true);
                    }
                }
            }
        }

        /// <summary>
        /// The booking store form of role resolution: join by name, create only the mirror of auth,
        /// link auth once, and return null when the store is null.
        /// </summary>
        private ApplicationBookingStoreRole AssignRole(AuthorizationObject auth, ApplicationBookingStore app, ApplicationBookingStoreRole datarole)
        {
            ApplicationBookingStoreRole rolestore = null;

            if (app != null)
            {

                for (int i = 0; i < app.ApplicationBookingStoreRoles.Count; i++)
                {
                    ApplicationBookingStoreRole item = app.ApplicationBookingStoreRoles[i];
                    if (item.Name == datarole.Name)
                    {
                        rolestore = item;
                        break;
                    }
                }


                if (rolestore == null)
                {
                    if (datarole.Description == auth.Description && datarole.Name == auth.Name)
                    {
                        ApplicationBookingStoreRole item = app.ApplicationBookingStoreRoles.Add();
                        item.Name = datarole.Name;
                        item.Description = datarole.Description;
                        item.Checkin(true);
                        rolestore = item;
                    }
                }

                if (rolestore != null)
                {

                    bool exist = false;
                    for (int i = 0; i < rolestore.ApplicationBookingStoreRoleAuthorizationObjects.Count; i++)
                    {
                        if (rolestore.ApplicationBookingStoreRoleAuthorizationObjects[i].AuthorizationObjectID == auth.ID)
                        {
                            exist = true;
                            break;
                        }
                    }

                    if (exist == false)
                    {
                        ApplicationBookingStoreRoleAuthorizationObject itemrole = rolestore.ApplicationBookingStoreRoleAuthorizationObjects.Add();
                        itemrole.ApplicationBookingStoreRole = rolestore;
                        itemrole.AuthorizationObject = auth;
                        itemrole.Checkin(true);
                    }
                }
            }

            return rolestore;
        }

        /// <summary>
        /// Merges one planning subtree: roles matched by name within the project's planning of the
        /// same name, with their permissions. The loop advances one entry at a time and stops at
        /// the first entry not deeper than the header.
        /// </summary>
        private void MergeApplicationPlanning(AlnoLix.Tree.Root root, Project project, AuthorizationObject auth)
        {
            ApplicationPlanning planning = null;
            ApplicationPlanning dataplanning = (ApplicationPlanning)GetCurrentDataObj();
            int level = GetCurrentLevel();

            if (project != null)
            {
                for (int i = 0; i < project.ApplicationPlannings.Count; i++)
                {
                    if (project.ApplicationPlannings[i].Name == dataplanning.Name)
                    {
                        planning = project.ApplicationPlannings[i];
                        break;
                    }
                }
            }

            ApplicationPlanningRole datarolePlanning = null;
            ApplicationPlanningRole roleplanning = null;
            Permission dataperm = null;

            DataObjectBase obj = GetNextDataObj();
            while (obj != null && level < GetCurrentLevel())
            {
                bool bmove = false;
                string name = GetClassName(obj);

                switch (name)
                {
                    case "ApplicationPlanningRoleAuthorizationObject":
                        ApplicationPlanningRoleAuthorizationObject datarole = (ApplicationPlanningRoleAuthorizationObject)obj;
                        datarolePlanning = null;
                        roleplanning = null;
                        dataperm = null;
                        break;

                    case "ApplicationPlanningRole":
                        datarolePlanning = (ApplicationPlanningRole)obj;
                        dataperm = null;
                        roleplanning = AssignRole(auth, planning, datarolePlanning);
                        break;


                    case "ApplicationPlanningRolePermission":
                        ApplicationPlanningRolePermission datarolePlanningpermission = (ApplicationPlanningRolePermission)obj;
                        dataperm = null;
                        break;

                    case "Permission":
                        dataperm = (Permission)obj;
                        if (roleplanning != null)
                        {
                            AssignRolePermission(auth, roleplanning, dataperm);
                        }
                        break;

                }

                if (bmove == true)
                {
                    obj = GetCurrentDataObj();
                    bmove = false;
                }
                else
                    obj = GetNextDataObj();
            }
        }

        /// <summary>
        /// The planning form of the permission rule: add the permission only when absent, and only
        /// on the role that mirrors auth by Name and Description.
        /// </summary>
        private void AssignRolePermission(AuthorizationObject auth, ApplicationPlanningRole role, Permission dataperm)
        {
            if (role != null)
            {
                bool exist = false;
                for (int i = 0; i < role.ApplicationPlanningRolePermissions.Count; i++)
                {
                    if (role.ApplicationPlanningRolePermissions[i].PermissionID == dataperm.ID)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    if (auth.Name == role.Name && auth.Description == role.Description)
                    {
                        ApplicationPlanningRolePermission item = role.ApplicationPlanningRolePermissions.Add();
                        item.Permission = role.Root().Permissions[dataperm.ID];
                        item.Checkin(true);
                    }
                }
            }
        }

        /// <summary>
        /// The planning form of role resolution: join by name, create only the mirror of auth, link
        /// auth once, and return null for a null planning.
        /// </summary>
        private ApplicationPlanningRole AssignRole(AuthorizationObject auth, ApplicationPlanning planning, ApplicationPlanningRole datarole)
        {
            ApplicationPlanningRole roleplanning = null;

            if (planning != null)
            {

                for (int i = 0; i < planning.ApplicationPlanningRoles.Count; i++)
                {
                    ApplicationPlanningRole item = planning.ApplicationPlanningRoles[i];
                    if (item.Name == datarole.Name)
                    {
                        roleplanning = item;
                        break;
                    }
                }


                if (roleplanning == null)
                {
                    if (datarole.Description == auth.Description && datarole.Name == auth.Name)
                    {
                        ApplicationPlanningRole item = planning.ApplicationPlanningRoles.Add();
                        item.Name = datarole.Name;
                        item.Description = datarole.Description;
                        item.Checkin(true);
                        roleplanning = item;
                    }
                }

                if (roleplanning != null)
                {

                    bool exist = false;
                    for (int i = 0; i < roleplanning.ApplicationPlanningRoleAuthorizationObjects.Count; i++)
                    {
                        if (roleplanning.ApplicationPlanningRoleAuthorizationObjects[i].AuthorizationObjectID == auth.ID)
                        {
                            exist = true;
                            break;
                        }
                    }

                    if (exist == false)
                    {
                        ApplicationPlanningRoleAuthorizationObject itemrole = roleplanning.ApplicationPlanningRoleAuthorizationObjects.Add();
                        itemrole.ApplicationPlanningRole = roleplanning;
                        itemrole.AuthorizationObject = auth;
                        itemrole.Checkin(true);
                    }
                }
            }

            return roleplanning;
        }

        /// <summary>
        /// Merges one visual framework subtree: roles matched by name within the project's
        /// framework of the same name, with their permissions. It has no nested merges, so each
        /// entry is handled in place.
        /// </summary>
        private void MergeVisualFramework(AlnoLix.Tree.Root root, Project project, AuthorizationObject auth)
        {
            VisualFramework vf = null;
            VisualFramework datavf = (VisualFramework)GetCurrentDataObj();
            int level = GetCurrentLevel();

            if (project != null)
            {
                for (int i = 0; i < project.VisualFrameworks.Count; i++)
                {
                    if (project.VisualFrameworks[i].Name == datavf.Name)
                    {
                        vf = project.VisualFrameworks[i];
                        break;
                    }
                }
            }

            VisualFrameworkRole datarolevf = null;
            VisualFrameworkRole rolevf = null;
            Permission dataperm = null;

            DataObjectBase obj = GetNextDataObj();
            while (obj != null && level < GetCurrentLevel())
            {
                bool bmove = false;
                string name = GetClassName(obj);

                switch (name)
                {
                    case "VisualFrameworkRoleAuthorizationObject":
                        VisualFrameworkRoleAuthorizationObject datarole = (VisualFrameworkRoleAuthorizationObject)obj;
                        datarolevf = null;
                        rolevf = null;
                        dataperm = null;
                        break;

                    case "VisualFrameworkRole":
                        datarolevf = (VisualFrameworkRole)obj;
                        dataperm = null;
                        rolevf = AssignRole(auth, vf, datarolevf);
                        break;


                    case "VisualFrameworkRolePermission":
                        VisualFrameworkRolePermission datarolevfpermission = (VisualFrameworkRolePermission)obj;
                        dataperm = null;
                        break;

                    case "Permission":
                        dataperm = (Permission)obj;
                        if (rolevf != null)
                        {
                            AssignRolePermission(auth, rolevf, dataperm);
                        }
                        break;

                }

                if (bmove == true)
                {
                    obj = GetCurrentDataObj();
                    bmove = false;
                }
                else
                    obj = GetNextDataObj();
            }
        }

        /// <summary>
        /// The visual framework form of the permission rule: add the permission only when absent,
        /// and only on the role that mirrors auth by Name and Description.
        /// </summary>
        private void AssignRolePermission(AuthorizationObject auth, VisualFrameworkRole role, Permission dataperm)
        {
            if (role != null)
            {
                bool exist = false;
                for (int i = 0; i < role.VisualFrameworkRolePermissions.Count; i++)
                {
                    if (role.VisualFrameworkRolePermissions[i].PermissionID == dataperm.ID)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    if (auth.Name == role.Name && auth.Description == role.Description)
                    {
                        VisualFrameworkRolePermission item = role.VisualFrameworkRolePermissions.Add();
                        item.Permission = role.Root().Permissions[dataperm.ID];
                        item.Checkin(true);
                    }
                }
            }
        }

        /// <summary>
        /// The visual framework form of role resolution: join by name, create only the mirror of
        /// auth, link auth once, and return null when vf is null.
        /// </summary>
        private VisualFrameworkRole AssignRole(AuthorizationObject auth, VisualFramework vf, VisualFrameworkRole datarole)
        {
            VisualFrameworkRole role = null;

            if (vf != null)
            {
                for (int i = 0; i < vf.VisualFrameworkRoles.Count; i++)
                {
                    VisualFrameworkRole item = vf.VisualFrameworkRoles[i];
                    if (item.Name == datarole.Name)
                    {
                        role = item;
                        break;
                    }
                }


                if (role == null)
                {
                    if (datarole.Description == auth.Description && datarole.Name == auth.Name)
                    {
                        VisualFrameworkRole item = vf.VisualFrameworkRoles.Add();
                        item.Name = datarole.Name;
                        item.Description = datarole.Description;
                        item.Checkin(true);
                        role = item;
                    }
                }

                if (role != null)
                {

                    bool exist = false;
                    for (int i = 0; i < role.VisualFrameworkRoleAuthorizationObjects.Count; i++)
                    {
                        if (role.VisualFrameworkRoleAuthorizationObjects[i].AuthorizationObjectID == auth.ID)
                        {
                            exist = true;
                            break;
                        }
                    }

                    if (exist == false)
                    {
                        VisualFrameworkRoleAuthorizationObject itemrole = role.VisualFrameworkRoleAuthorizationObjects.Add();
                        itemrole.VisualFrameworkRole = role;
                        itemrole.AuthorizationObject = auth;
                        itemrole.Checkin(true);
                    }
                }
            }

            return role;
        }

        /// <summary>
        /// Merges one SSO custom group subtree. The group is found by description through
        /// SsoManagement or created from the data, and it is then linked to existing SSO roles and
        /// manual groups by name. Neither roles nor manual groups are ever created here.
        /// </summary>
        private void MergeCustomGroup(AlnoLix.Tree.Root root)
        {
            SsoCustomGroup group = null;
            SsoCustomGroup datagroup = (SsoCustomGroup)GetCurrentDataObj();
            int level = GetCurrentLevel();

            // The lookup key is the data group's Description, the same key CleanUpSSO uses with
            // m_RoleDescription. With replace, a group removed by cleanup is therefore recreated
            // here.
            group = root.SsoManagement.GetRegisterredDorverenRole(datagroup.Description);

            if (group == null)
            {
                group = root.SsoManagement.CustomGroups.Add();
                group.Name = datagroup.Name;
                group.Description = datagroup.Description;
                group.Identifier = datagroup.Identifier;
                group.SSOType = datagroup.SSOType;
                group.Checkin(true);

                // Any exception from the transfer is swallowed, so a failed transfer after
                // creating the group does not abort the import or roll back the transaction.
                try
                {
                    root.SsoManagement.TransferAuthenticationObjectsToAuthorization();
                }
                catch (Exception)
                {
                    ;
                }
            }

            SsoRole datasso = null;
            SsoRole sso = null;
            SsoManualGroup datamanuelgroup = null;
            SsoManualGroup manuelgroup = null;

            DataObjectBase obj = GetNextDataObj();
            // No entry here starts a nested merge, so the single advance at the bottom handles
            // every entry. The loop stops on the first entry at or above the group's level, which
            // the top-level loop then re-reads.
            while (obj != null && level < GetCurrentLevel())
            {
                bool bmove = false;
                string name = GetClassName(obj);
                switch (name)
                {
                    case "SsoCustomGroupRole":
                        SsoCustomGroupRole custonrole = (SsoCustomGroupRole)obj;
                        datasso = null;
                        break;

                    // An SSO role missing from the target is skipped: AssignSsoRole returns null
                    // and adds no link.
                    case "SsoRole":
                        datasso = (SsoRole)obj;
                        sso = AssignSsoRole(group, datasso);
                        break;


                    case "SsoRolePermission":
                        SsoRolePermission ssorolepermission = (SsoRolePermission)obj;
                        break;

                    case "SsoPermission":
                        SsoPermission ssopermission = (SsoPermission)obj;
                        break;


                    case "SsoCustomGroupManualGroup":
                        SsoCustomGroupManualGroup custonmanuelgroup = (SsoCustomGroupManualGroup)obj;
                        datamanuelgroup = null;
                        break;

                    // A manual group is joined only if a group with that name already exists in
                    // SsoManagement.
                    case "SsoManualGroup":
                        datamanuelgroup = (SsoManualGroup)obj;
                        manuelgroup = AssignSsoManualGroup(group, datamanuelgroup);
                        break;


                    case "SsoManualGroupRole":
                        SsoManualGroupRole ssomanualgrouprole = (SsoManualGroupRole)obj;
                        break;
                }
                obj = GetNextDataObj();
            }
        }

        /// <summary>
        /// Links the custom group to the manual group of the same name, once. It returns that
        /// manual group, or null when the custom group is null or no name matches.
        /// </summary>
        private SsoManualGroup AssignSsoManualGroup(SsoCustomGroup group, SsoManualGroup datamanuelgroup)
        {

            SsoManualGroup manuelgroup = null;

            if (group != null)
            {
                for (int i = 0; i < group.Root().SsoManagement.ManualGroups.Count; i++)
                {
                    SsoManualGroup item = group.Root().SsoManagement.ManualGroups[i];
                    if (item.Name == datamanuelgroup.Name)
                    {
                        manuelgroup = item;
                        break;
                    }
                }

                if (manuelgroup != null)
                {
                    bool exist = false;
                    for (int i = 0; i < group.SsoCustomGroupManualGroups.Count; i++)
                    {
                        if (group.SsoCustomGroupManualGroups[i].SsoManualGroupID == manuelgroup.ID)
                        {
                            exist = true;
                            break;
                        }
                    }

                    if (exist == false)
                    {
                        SsoCustomGroupManualGroup itemgroup = group.SsoCustomGroupManualGroups.Add();
                        itemgroup.SsoManualGroup = manuelgroup;
                        itemgroup.Checkin(true);
                    }
                }
            }

            return manuelgroup;
        }

        /// <summary>
        /// Links the custom group to the SSO role of the same name, unless a link to that role's ID
        /// exists. It returns the role, or null when there is no group or no match.
        /// </summary>
        private SsoRole AssignSsoRole(SsoCustomGroup group, SsoRole datarole)
        {

            SsoRole role = null;

            if (group != null)
            {
                for (int i = 0; i < group.Root().SsoManagement.Roles.Count; i++)
                {
                    SsoRole item = group.Root().SsoManagement.Roles[i];
                    if (item.Name == datarole.Name)
                    {
                        role = item;
                        break;
                    }
                }

                if (role != null)
                {
                    bool exist = false;
                    for (int i = 0; i < group.SsoCustomGroupRoles.Count; i++)
                    {
                        if (group.SsoCustomGroupRoles[i].SsoRoleID == role.ID)
                        {
                            exist = true;
                            break;
                        }
                    }

                    if (exist == false)
                    {
                        SsoCustomGroupRole itemgroup = group.SsoCustomGroupRoles.Add();
                        itemgroup.SsoRole = role;
                        itemgroup.Checkin(true);
                    }
                }
            }

            return role;
        }

        /// <summary>
        /// Undoes SetSuperAdmin: it drops the user's link, every permission, and then the temporary
        /// role itself, and finally clears the field. It does nothing when SetSuperAdmin found
        /// TotalControl already present.
        /// </summary>
        private void RemoveSuperRight(AlnoLix.Tree.Root root)
        {
            if (root != null && m_RepositoryRole != null)
            {
                // Only the first link belonging to root.UserID is removed, which is the one
                // SetSuperAdmin added.
                for (int i = 0; i < m_RepositoryRole.AuthorizationObjectRepositoryRoles.Count; i++)
                {
                    AuthorizationObjectRepositoryRole role = m_RepositoryRole.AuthorizationObjectRepositoryRoles[i];
                    if (role.AuthorizationObjectID == root.UserID)
                    {
                        role.Checkout(true);
                        role.Delete(true);
                        role.Checkin(true);
                        break;
                    }
                }

                for (int i = 0; i < m_RepositoryRole.RepositoryRolePermissions.Count; i++)
                {
                    RepositoryRolePermission per = m_RepositoryRole.RepositoryRolePermissions[i];
                    per.Checkout(true);
                    per.Delete(true);
                    per.Checkin(true);
                }

                // The role is deleted last, after its link and permissions, and the field is
                // cleared so a second call finds nothing to remove.
                m_RepositoryRole.Checkout(true);
                m_RepositoryRole.Delete(true);
                m_RepositoryRole.Checkin(true);
                m_RepositoryRole = null;
            }
        }
        /// <summary>
        /// Returns true after granting the current user TotalControl through a new repository role
        /// named after the user. It returns false when any role already linked to the user carries
        /// TotalControl, or when root is null. m_RepositoryRole is cleared first, so it only ever
        /// holds a role created by this call.
        /// </summary>
        private bool SetSuperAdmin(AlnoLix.Tree.Root root)
        {
            bool bSetSuper = false;

            m_RepositoryRole = null;
            if (root != null)
            {
                bool hasTotalControl = false;
                AuthorizationObjectRepositoryRoles acss = root.User().AuthorizationObjectRepositoryRoles();
                // Stops at the first linked role that has TotalControl. The inner break leaves the
                // permission loop, and the outer check leaves the role loop.
                for (int j = 0; j < acss.Count; j++)
                {
                    RepositoryRole ro = acss[j].RepositoryRole;
                    for (int k = 0; k < ro.RepositoryRolePermissions.Count; k++)
                    {
                        if (ro.RepositoryRolePermissions[k].PermissionID == PermissionID.RepositoryPermission.TotalControl)
                        {
                            hasTotalControl = true;
                            break;
                        }
                    }
                    if (hasTotalControl == true)
                        break;
                }

                // The role is checked in before its permission and link are added. Each of the
                // three entries is checked in separately.
                if (hasTotalControl == false)
                {
                    m_RepositoryRole = root.RepositoryRoles.Add();
                    m_RepositoryRole.Name = root.User().Name;
                    m_RepositoryRole.Checkin(true);

                    RepositoryRolePermission permission = m_RepositoryRole.RepositoryRolePermissions.Add();
                    permission.Permission = root.Permissions[PermissionID.RepositoryPermission.TotalControl];
                    permission.Checkin(true);

                    AuthorizationObjectRepositoryRole item = m_RepositoryRole.AuthorizationObjectRepositoryRoles.Add();
                    item.AuthorizationObject = root.User();
                    item.Checkin(true);

                    bSetSuper = true;
                }
            }

            return bSetSuper;
        }

        /// <summary>
        /// Runs the cleanup in a fixed order: the SSO group, then repository roles, then every
        /// project with its nested applications. It always returns true, and failures surface only
        /// as exceptions.
        /// </summary>
        private bool CleanUpRole(AlnoLix.Tree.Root root)
        {
            bool bRet = false;

            CleanUpSSO(root);
            CleanUpRepository(root);
            for (int i = 0; i < root.Projects.Count; i++)
            {
                CleanUpProject(root, root.Projects[i]);
            }
            bRet = true;
            return bRet;
        }

        /// <summary>
        /// Unlike the other cleanup steps, this one does not depend on m_AuthorizationObject. The
        /// registered group for the role description is deleted whenever it exists, and any
        /// exception from the transfer is swallowed.
        /// </summary>
        private void CleanUpSSO(AlnoLix.Tree.Root root)
        {
            SsoCustomGroup group = root.SsoManagement.GetRegisterredDorverenRole(m_RoleDescription);
            if (group != null)
            {
                group.CheckoutRecursive(false, true);
                group.DeleteRecursive(true);
                group.CheckinRecursive(true);
                try
                {
                    root.SsoManagement.TransferAuthenticationObjectsToAuthorization();
                }
                catch (Exception)
                {
                    ;
                }
            }
        }

        /// <summary>
        /// For every repository role, it either marks the role as the mirror of the imported role
        /// or removes auth's link from it. The mirror is deleted recursively after the scan, so the
        /// loop over RepositoryRoles finishes before any role is deleted.
        /// </summary>
        private void CleanUpRepository(AlnoLix.Tree.Root root)
        {
            if (m_AuthorizationObject != null)
            {

                RepositoryRole migRole = null;
                for (int i = 0; i < root.RepositoryRoles.Count; i++)
                {
                    RepositoryRole rr = root.RepositoryRoles[i];
                    // A role matching both m_RoleDescription and m_RoleName is the mirror. If
                    // several match, only the last one scanned is kept and deleted.
                    if (rr.Description == m_RoleDescription && rr.Name == m_RoleName)
                    {
                        migRole = rr;
                        continue;
                    }

                    //remove only the auth
                    for (int j = 0; j < rr.AuthorizationObjectRepositoryRoles.Count; j++)
                    {
                        if (rr.AuthorizationObjectRepositoryRoles[j].AuthorizationObjectID == m_AuthorizationObject.ID)
                        {
                            AuthorizationObjectRepositoryRole rec = rr.AuthorizationObjectRepositoryRoles[j];
                            rec.Checkout(true);
                            rec.Delete(true);
                            rec.Checkin(true);
                            break;
                        }
                    }
                }

                // The recursive delete removes the mirror role as a whole, and
                // MergeAuthorizationObject recreates it from the data when the list contains it.
                if (migRole != null)
                {
                    migRole.CheckoutRecursive(false, true);
                    migRole.DeleteRecursive(true);
                    migRole.CheckinRecursive(true);
                }
            }
        }

        /// <summary>
        /// Cleans one project for the imported authorization object: mirror project role, links
        /// from other roles, user settings, data source settings owned by auth, and then each
        /// application kind. Settings owned by reporting roles are left to the reporting cleanup
        /// and its role deletion.
        /// </summary>
        private void CleanUpProject(AlnoLix.Tree.Root root, Project project)
        {
            if (m_AuthorizationObject != null)
            {

                ProjectRole migRole = null;
                for (int i = 0; i < project.ProjectRoles.Count; i++)
                {
                    ProjectRole item = project.ProjectRoles[i];
                    if (item.Description == m_RoleDescription && item.Name == m_RoleName)
                    {
                        migRole = item;
                        continue;
                    }

                    //remove only the auth
                    for (int j = 0; j < item.ProjectRoleAuthorizationObjects.Count; j++)
                    {
                        if (item.ProjectRoleAuthorizationObjects[j].AuthorizationObjectID == m_AuthorizationObject.ID)
                        {
                            ProjectRoleAuthorizationObject rec = item.ProjectRoleAuthorizationObjects[j];
                            rec.Checkout(true);
                            rec.Delete(true);
                            rec.Checkin(true);
                            break;
                        }
                    }
                }

                if (migRole != null)
                {
                    migRole.CheckoutRecursive(false, true);
                    migRole.DeleteRecursive(true);
                    migRole.CheckinRecursive(true);
                }



                // Matching user settings are collected first and deleted in a second pass, so the
                // scan over ProjectUserSettings ends before any entry is deleted.
                ArrayList userList = new ArrayList();
                for (int i = 0; i < project.ProjectUserSettings.Count; i++)
                {
                    if (project.ProjectUserSettings[i].AuthorizationObjectID == m_AuthorizationObject.ID)
                        userList.Add(project.ProjectUserSettings[i]);
                }

                for (int i = 0; i < userList.Count; i++)
                {
                    ProjectUserSetting pus = (ProjectUserSetting)userList[i];
                    pus.Checkout(true);
                    pus.Delete(true);
                    pus.Checkin(true);
                }
                userList.Clear();


                // USER DATA SOURCE SETTINGS
                for (int i = 0; i < project.ProjectDataSources.Count; i++)
                {
                    // Per data source, only the first setting owned by auth is deleted. The break
                    // ends that inner scan right after the deletion.
                    for (int j = 0; j < project.ProjectDataSources[i].ProjectDataSourceSettings.Count; j++)
                    {
                        ProjectDataSourceSetting item = project.ProjectDataSources[i].ProjectDataSourceSettings[j];
                        if (item.AuthorizationObject != null && item.AuthorizationObject.ID == m_AuthorizationObject.ID)
                        {
                            item.Checkout(true);
                            item.Delete(true);
                            item.Checkin(true);
                            break;
                        }
                    }
                }
                // USER DATA SOURCE SETTINGS



                for (int i = 0; i < project.Aleas.Count; i++)
                {
                    // The application cleanups run after the project roles are handled. Each uses
                    // the same name-and-description test for its own mirror role.
                    CleanUpAlea(root, project.Aleas[i]);
                }

                for (int i = 0; i < project.Reportings.Count; i++)
                {
                    CleanUpReporting(root, project.Reportings[i]);
                }
                for (int i = 0; i < project.ApplicationBookingStores.Count; i++)
                {
                    CleanUpApplicationBookingStore(root, project.ApplicationBookingStores[i]);
                }

                for (int i = 0; i < project.ApplicationPlannings.Count; i++)
                {
                    CleanUpApplicationPlanning(root, project.ApplicationPlannings[i]);
                }

                for (int i = 0; i < project.VisualFrameworks.Count; i++)
                {
                    CleanUpVisualFramework(root, project.VisualFrameworks[i]);
                }
            }
        }

        /// <summary>
        /// Deletes the Alea's mirror role recursively and removes auth's link from every other Alea
        /// role. Unlike the other application kinds, Alea has no user settings to remove.
        /// </summary>
        private void CleanUpAlea(AlnoLix.Tree.Root root, Alea alea)
        {
            if (m_AuthorizationObject != null)
            {
                AleaRole migRole = null;
                for (int i = 0; i < alea.AleaRoles.Count; i++)
                {
                    AleaRole item = alea.AleaRoles[i];
                    if (item.Description == m_RoleDescription && item.Name == m_RoleName)
                    {
                        migRole = item;
                        continue;
                    }

                    //remove only the auth
                    for (int j = 0; j < item.AleaRoleAuthorizationObjects.Count; j++)
                    {
                        if (item.AleaRoleAuthorizationObjects[j].AuthorizationObjectID == m_AuthorizationObject.ID)
                        {
                            AleaRoleAuthorizationObject rec = item.AleaRoleAuthorizationObjects[j];
                            rec.Checkout(true);
                            rec.Delete(true);
                            rec.Checkin(true);
                            break;
                        }
                    }
                }

                if (migRole != null)
                {
                    migRole.CheckoutRecursive(false, true);
                    migRole.DeleteRecursive(true);
                    migRole.CheckinRecursive(true);
                }
            }
        }

        /// <summary>
        /// Cleans one reporting item: mirror role, links from other roles, user settings owned by
        /// auth, and then the user permissions on every folder and report below it.
        /// </summary>
        private void CleanUpReporting(AlnoLix.Tree.Root root, Reporting cat)
        {
            if (m_AuthorizationObject != null)
            {
                ReportingRole migRole = null;
                for (int i = 0; i < cat.ReportingRoles.Count; i++)
                {
                    ReportingRole item = cat.ReportingRoles[i];
                    if (item.Description == m_RoleDescription && item.Name == m_RoleName)
                    {
                        migRole = item;
                        continue;
                    }

                    //remove only the auth
                    for (int j = 0; j < item.ReportingRoleAuthorizationObjects.Count; j++)
                    {
                        if (item.ReportingRoleAuthorizationObjects[j].AuthorizationObjectID == m_AuthorizationObject.ID)
                        {
                            ReportingRoleAuthorizationObject rec = item.ReportingRoleAuthorizationObjects[j];
                            rec.Checkout(true);
                            rec.Delete(true);
                            rec.Checkin(true);
                            break;
                        }
                    }
                }
                if (migRole != null)
                {
                    migRole.CheckoutRecursive(false, true);
                    migRole.DeleteRecursive(true);
                    migRole.CheckinRecursive(true);
                }

                // USER PARAMS
                ArrayList userList = new ArrayList();
                for (int i = 0; i < cat.ReportingUserSettings.Count; i++)
                {
                    if (cat.ReportingUserSettings[i].AuthorizationObjectID == m_AuthorizationObject.ID)
                        userList.Add(cat.ReportingUserSettings[i]);
                }
                for (int i = 0; i < userList.Count; i++)
                {
                    ReportingUserSetting pus = (ReportingUserSetting)userList[i];
                    pus.Checkout(true);
                    pus.Delete(true);
                    pus.Checkin(true);
                }
                userList.Clear();

                // Only the top-level folders are listed here, and CleanUpFolder recurses into the
                // deeper ones.
                for (int i = 0; i < cat.ReportingFolders.Count; i++)
                {
                    CleanUpFolder(root, cat.ReportingFolders[i]);
                }
            }
        }

        /// <summary>
        /// Deletes the booking store's mirror role recursively, removes auth's link from the other
        /// roles, then deletes auth's user settings, collected first and deleted in a second pass.
        /// </summary>
        private void CleanUpApplicationBookingStore(AlnoLix.Tree.Root root, ApplicationBookingStore store)
        {
            if (m_AuthorizationObject != null)
            {
                ApplicationBookingStoreRole migRole = null;
                for (int i = 0; i < store.ApplicationBookingStoreRoles.Count; i++)
                {
                    ApplicationBookingStoreRole item = store.ApplicationBookingStoreRoles[i];
                    if (item.Description == m_RoleDescription && item.Name == m_RoleName)
                    {
                        migRole = item;
                        continue;
                    }

                    //remove only the auth
                    for (int j = 0; j < item.ApplicationBookingStoreRoleAuthorizationObjects.Count; j++)
                    {
                        if (item.ApplicationBookingStoreRoleAuthorizationObjects[j].AuthorizationObjectID == m_AuthorizationObject.ID)
                        {
                            ApplicationBookingStoreRoleAuthorizationObject rec = item.ApplicationBookingStoreRoleAuthorizationObjects[j];
                            rec.Checkout(true);
                            rec.Delete(true);
                            rec.Checkin(true);
                            break;
                        }
                    }
                }

                if (migRole != null)
                {
                    migRole.CheckoutRecursive(false, true);
                    migRole.DeleteRecursive(true);
                    migRole.CheckinRecursive(true);
                }

                // USER PARAMS
                ArrayList userList = new ArrayList();
                for (int i = 0; i < store.ApplicationBookingStoreUserSettings.Count; i++)
                {
                    if (store.ApplicationBookingStoreUserSettings[i].AuthorizationObjectID == m_AuthorizationObject.ID)
                        userList.Add(store.ApplicationBookingStoreUserSettings[i]);
                }
                for (int i = 0; i < userList.Count; i++)
                {
                    ApplicationBookingStoreUserSetting pus = (ApplicationBookingStoreUserSetting)userList[i];
                    pus.Checkout(true);
                    pus.Delete(true);
                    pus.Checkin(true);
                }
                userList.Clear();
            }
        }

        /// <summary>
        /// Deletes the planning's mirror role recursively, unlinks auth from the other planning
        /// roles, and deletes auth's planning user settings in two passes.
        /// </summary>
        private void CleanUpApplicationPlanning(AlnoLix.Tree.Root root, ApplicationPlanning planning)
        {
            if (m_AuthorizationObject != null)
            {
                ApplicationPlanningRole migRole = null;
                for (int i = 0; i < planning.ApplicationPlanningRoles.Count; i++)
                {
                    ApplicationPlanningRole item = planning.ApplicationPlanningRoles[i];
                    if (item.Description == m_RoleDescription && item.Name == m_RoleName)
                    {
                        migRole = item;
                        continue;
                    }

                    //remove only the auth
                    for (int j = 0; j < item.ApplicationPlanningRoleAuthorizationObjects.Count; j++)
                    {
                        if (item.ApplicationPlanningRoleAuthorizationObjects[j].AuthorizationObjectID == m_AuthorizationObject.ID)
                        {
                            ApplicationPlanningRoleAuthorizationObject rec = item.ApplicationPlanningRoleAuthorizationObjects[j];
                            rec.Checkout(true);
                            rec.Delete(true);
                            rec.Checkin(true);
                            break;
                        }
                    }
                }

                if (migRole != null)
                {
                    migRole.CheckoutRecursive(false, true);
                    migRole.DeleteRecursive(true);
                    migRole.CheckinRecursive(true);
                }

                // USER PARAMS
                ArrayList userList = new ArrayList();
                for (int i = 0; i < planning.ApplicationPlanningUserSettings.Count; i++)
                {
                    if (planning.ApplicationPlanningUserSettings[i].AuthorizationObjectID == m_AuthorizationObject.ID)
                        userList.Add(planning.ApplicationPlanningUserSettings[i]);
                }
                for (int i = 0; i < userList.Count; i++)
                {
                    ApplicationPlanningUserSetting pus = (ApplicationPlanningUserSetting)userList[i];
                    pus.Checkout(true);
                    pus.Delete(true);
                    pus.Checkin(true);
                }
                userList.Clear();
            }
        }

        /// <summary>
        /// Deletes the framework's mirror role recursively, unlinks auth from the remaining roles,
        /// and deletes auth's user settings, collected before deletion.
        /// </summary>
        private void CleanUpVisualFramework(AlnoLix.Tree.Root root, VisualFramework vf)
        {
            if (m_AuthorizationObject != null)
            {
                VisualFrameworkRole migRole = null;
                for (int i = 0; i < vf.VisualFrameworkRoles.Count; i++)
                {
                    VisualFrameworkRole item = vf.VisualFrameworkRoles[i];
                    if (item.Description == m_RoleDescription && item.Name == m_RoleName)
                    {
                        migRole = item;
                        continue;
                    }

                    //remove only the auth
                    for (int j = 0; j < item.VisualFrameworkRoleAuthorizationObjects.Count; j++)
                    {
                        if (item.VisualFrameworkRoleAuthorizationObjects[j].AuthorizationObjectID == m_AuthorizationObject.ID)
                        {
                            VisualFrameworkRoleAuthorizationObject rec = item.VisualFrameworkRoleAuthorizationObjects[j];
                            rec.Checkout(true);
                            rec.Delete(true);
                            rec.Checkin(true);
                            break;
                        }
                    }
                }

                if (migRole != null)
                {
                    migRole.CheckoutRecursive(false, true);
                    migRole.DeleteRecursive(true);
                    migRole.CheckinRecursive(true);
                }

                // USER PARAMS
                ArrayList userList = new ArrayList();
                for (int i = 0; i < vf.VisualFrameworkUserSettings.Count; i++)
                {
                    if (vf.VisualFrameworkUserSettings[i].AuthorizationObjectID == m_AuthorizationObject.ID)
                        userList.Add(vf.VisualFrameworkUserSettings[i]);
                }
                for (int i = 0; i < userList.Count; i++)
                {
                    VisualFrameworkUserSetting pus = (VisualFrameworkUserSetting)userList[i];
                    pus.Checkout(true);
                    pus.Delete(true);
                    pus.Checkin(true);
                }
                userList.Clear();
            }
        }


        //Nettoyage sur reporting
        private void CleanUpFolder(AlnoLix.Tree.Root root, ReportingFolder folder)
        {
            // Removes auth's user permissions on this folder, then recurses into subfolders before
            // handling this folder's reports, so the whole subtree is covered depth first.
            if (m_AuthorizationObject != null)
            {
                ArrayList tempList = new ArrayList();
                // nettoyage sur le reporting
                for (int j = 0; j < folder.ReportingFolderUserPermissions.Count; j++)
                {
                    if (folder.ReportingFolderUserPermissions[j].AuthorizationObjectID == m_AuthorizationObject.ID)
                        tempList.Add(folder.ReportingFolderUserPermissions[j]);
                }

                // Deletion happens only after the scan has finished, so no entry is deleted while
                // ReportingFolderUserPermissions is still being walked.
                for (int j = 0; j < tempList.Count; j++)
                {
                    ((ReportingFolderUserPermission)tempList[j]).Checkout(true);
                    ((ReportingFolderUserPermission)tempList[j]).Delete(true);
                    ((ReportingFolderUserPermission)tempList[j]).Checkin(true);
                }
                tempList.Clear();

                // traite les sous-dossiers puis les rapports du dossier
                for (int j = 0; j < folder.ReportingFolders.Count; j++)
                {
                    CleanUpFolder(root, folder.ReportingFolders[j]);
                }

                for (int j = 0; j < folder.ReportingReports.Count; j++)
                {
                    CleanUpReport(root, folder.ReportingReports[j]);
                }
            }
        }

        /// <summary>
        /// Removes every user permission on a single report that belongs to the imported
        /// authorization object. Matches are collected first, then each is checked out, deleted and
        /// checked in.
        /// </summary>
        private void CleanUpReport(AlnoLix.Tree.Root root, ReportingReport report)
        {
            if (m_AuthorizationObject != null)
            {
                ArrayList tempList = new ArrayList();
                // nettoyage sur le reporting
                for (int j = 0; j < report.ReportingReportUserPermissions.Count; j++)
                {
                    if (report.ReportingReportUserPermissions[j].AuthorizationObjectID == m_AuthorizationObject.ID)
                        tempList.Add(report.ReportingReportUserPermissions[j]);
                }

                for (int j = 0; j < tempList.Count; j++)
                {
                    ((ReportingReportUserPermission)tempList[j]).Checkout(true);
                    ((ReportingReportUserPermission)tempList[j]).Delete(true);
                    ((ReportingReportUserPermission)tempList[j]).Checkin(true);
                }
                tempList.Clear();
            }
        }
    }
}
