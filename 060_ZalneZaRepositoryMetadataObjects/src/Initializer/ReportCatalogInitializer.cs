/*
 * Sets up a reporting catalog's defaults. It makes sure the owning project is initialized, creates
 * the default roles and adds the calling user to them, then adds the global settings and root
 * folders for the catalog's reporting type. Every creation step first looks for an existing match,
 * so repeated runs add only what is missing. New objects are built through the base object's
 * collections and passed to CheckinObject one by one, parents before their children.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects.Initializer
{
    internal class ReportCatalogInitializer : ObjectInitializer<Reporting>
    {
        /// <summary>
        /// Fixed IDs of repository settings, resolved through Repository.Settings in
        /// CreateOrGetGlobalSetting. The catalog stores one global value for each of them.
        /// </summary>
        private static readonly ObjectId ReportingDefaultUsernameSettingId = new ObjectId("D379F3D0-4BEB-43CA-A146-F9052E6B9B19");
        private static readonly ObjectId ReportingUserVariableSettingId = new ObjectId("F6F2CE5C-8C42-4ECB-A5D1-C91496C96FA3");
        private static readonly ObjectId ReportingLanguageVariableSettingId = new ObjectId("A68ED567-5B59-4B32-95CE-39ECE42DD0E9");
        private static readonly ObjectId ReportingGroupVariableSettingId = new ObjectId("18F2CC96-D3F9-4853-BC6B-7F84B6F16209");
        private static readonly ObjectId ReportingRoleVariableSettingId = new ObjectId("02B59268-94EB-4815-BC82-C63D98A0E93E");
        private static readonly ObjectId ReportingSystemuserVariableSettingId = new ObjectId("141225A3-538F-4F50-89CE-7A0BD2EA6C03");

        public ReportCatalogInitializer(Reporting reporting)
            : base(reporting)
        {
        }

        /// <summary>
        /// The project is always the one that owns the reporting object being initialized, so role,
        /// variable and shared-string work happens in that project.
        /// </summary>
        protected override Project Project
        {
            get { return BaseObject.Project; }
        }

        /// <summary>
        /// Runs in a fixed order: an uninserted project is initialized first, then roles for
        /// CurrentUser, then type-specific settings and folders. Reporting types other than
        /// ApplicationStudio and OfficePlus get only the roles.
        /// </summary>
        public override void Initialize()
        {
            // A null or invalid reporting object leaves everything untouched.
            if (BaseObject == null || !BaseObject.IsValid)
                return;

            if (!Project.IsInserted)
            {
                var projectInitializer = new ProjectInitializer(Project);
                projectInitializer.Initialize();
            }

            // Roles are set up for every reporting type before the switch, so the folder and
            // setting steps run after the user already belongs to the default roles.
            InitializeRoles(CurrentUser);

            switch (BaseObject.TypeEnum)
            {
                case EReportingType.ApplicationStudio:
                    InitializeAppStudioSettings();
                    InitializeAppStudioFolders();
                    break;
                case EReportingType.OfficePlus:
                    InitializeOfficePlusFolders();
                    break;
            }
        }

        /// <summary>
        /// Creates the default roles, if they do not exist,
        /// and assigns the given user to them.
        /// </summary>
        public void InitializeRoles(UserDescriptor user)
        {
            // Repeats the validity guard because this method is public and can be called on its
            // own, without going through Initialize.
            if (BaseObject == null || !BaseObject.IsValid)
                return;

            var userAuthObjId = user.AuthObjId;
            var currentUserId = user.Id;
            // RDADesigner
            bool oldIndexerThrowException = BaseObject.Repository.IndexerThrowsException;
            BaseObject.Repository.IndexerThrowsException = false;
            var reportingDesignerAuthObj = BaseObject.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportDesigner];
            var reportingViewerAuthObj = Project.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportViewer];
            BaseObject.Repository.IndexerThrowsException = oldIndexerThrowException;

            // Master group
            var masterGroup = BaseObject.ReportingRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.MasterRole.Name.ToUpper());
            // The master role is created only when the catalog has no roles and no user
            // permissions at all. If other roles exist but none is named like the master role,
            // masterGroup stays null and AssignUserToRole skips it.
            if (BaseObject.ReportingRoles.Count == 0 && BaseObject.ReportingUserPermissions.Count == 0)
            {
                // The current user is the first user to get into the empty report catalog. Add him as the ReportCatalog Master.
                var masterGroupPermissions = BaseObject.Repository.Data.GetRolePermissionMappings(RolePermissionMappingMode.MasterRole, PermissionTypeID.ReportCatalogPermission, currentUserId);
                // A null authorization list means the master role gets no members here; the user
                // is added further down by AssignUserToRole.
                masterGroup = CreateRole(DefaultProjectOrModelRole.MasterRole, null, masterGroupPermissions);
            }

            // View group
            var viewGroup = BaseObject.ReportingRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.ViewRole.Name.ToUpper());
            if (viewGroup == null)
            {
                var groupAuthObjs = new List<ObjectId>();
                // The viewer authorization object becomes a member unless it is the user's own
                // authorization object. The user is added later anyway, so this keeps the same ID
                // from being added twice.
                if (reportingViewerAuthObj != null && reportingViewerAuthObj.Id != userAuthObjId)
                    groupAuthObjs.Add(reportingViewerAuthObj.Id);
                viewGroup = CreateRole(DefaultProjectOrModelRole.ViewRole, groupAuthObjs,
                                       new[] {PermissionID.ObjectPermission.View, PermissionID.ReportCatalogPermission.BrowseFolderReport});
            }

            // Administration group
            var adminGroup = BaseObject.ReportingRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.AdministratorRole.Name.ToUpper());
            if (adminGroup == null)
            {
                // The administrator role starts with no members, so right after creation the only
                // member is the current user, added below.
                var groupAuthObjs = new ObjectId[0];
                adminGroup = CreateRole(DefaultProjectOrModelRole.AdministratorRole, groupAuthObjs,
                                        new[] {
                                                PermissionID.ObjectPermission.Administer,
                                                PermissionID.ObjectPermission.View,
                                              });
            }

            // Designer group
            var designerGroup = BaseObject.ReportingRoles.FirstOrDefault(r => r.Name.ToUpper() == DefaultProjectOrModelRole.DesignerRole.Name.ToUpper());
            if (designerGroup == null)
            {
                // Same exclusion rule as the view group: the designer authorization object is
                // added only when it exists and differs from the user's own.
                var groupAuthObjs = new List<ObjectId>();
                if (reportingDesignerAuthObj != null && reportingDesignerAuthObj.Id != userAuthObjId)
                    groupAuthObjs.Add(reportingDesignerAuthObj.Id);
                CreateRole(DefaultProjectOrModelRole.DesignerRole, groupAuthObjs,
                                       new[] { PermissionID.ObjectPermission.View,
                                               PermissionID.ObjectPermission.Edit,
                                               PermissionID.ObjectPermission.Delete,
                                               PermissionID.ReportCatalogPermission.BrowseFolderReport,
                                               PermissionID.ReportCatalogPermission.EditScript,
                                               PermissionID.ReportCatalogPermission.CreateSchedule,
                                               PermissionID.ReportCatalogPermission.AdministerSchedules
                                             });
            }
            
            // add the current user to existing groups
            AssignUserToRole(user, masterGroup);
            AssignUserToRole(user, viewGroup);
            AssignUserToRole(user, adminGroup);
        }

        private void InitializeAppStudioSettings()
        {
            // The project variables are looked up by name. Their IDs, not their values, are what
            // the settings below store.
            var variableLanguage = Project.ProjectVariables["_CurrentLanguage"];
            var variableUser = Project.ProjectVariables["_CurrentUser"];
            var variableGroup = Project.ProjectVariables["_CurrentGroup"];
            var variableRole = Project.ProjectVariables["_CurrentRole"];
            var variableSystemuser= Project.ProjectVariables["_SystemUser"];

            // Variable IDs are stored as upper-case strings. A setting that already exists keeps
            // its old value, because CreateOrGetGlobalSetting only writes the value when it
            // creates the setting.
            CreateOrGetGlobalSetting(ReportingLanguageVariableSettingId, variableLanguage.Id.ToString().ToUpper());
            // The default username setting takes the name of the repository user for the project
            // repository's registration ID.
            CreateOrGetGlobalSetting(ReportingDefaultUsernameSettingId, RepositoryLibraryUserContext.GetRepositoryUser(Project.Repository.Registration.Id).Name);
            CreateOrGetGlobalSetting(ReportingUserVariableSettingId, variableUser.Id.ToString().ToUpper());
            CreateOrGetGlobalSetting(ReportingGroupVariableSettingId, variableGroup.Id.ToString().ToUpper());
            CreateOrGetGlobalSetting(ReportingRoleVariableSettingId, variableRole.Id.ToString().ToUpper());
            CreateOrGetGlobalSetting(ReportingSystemuserVariableSettingId, variableSystemuser.Id.ToString().ToUpper());
        }

        /// <summary>
        /// Initialize default folders.
        /// </summary>
        private void InitializeAppStudioFolders()
        {
            // Root folders are matched by folder type, not by name. If the catalog already has a
            // StandardFolder under any name, no "Reports" folder is created.
            CreateOrGetRootFolder(new InitializerData<EReportingFolderType>
                                  {
                                          UniqueName = "Reports",
                                          Name = "Reports",
                                          Description = "Reports folder",
                                          Type = EReportingFolderType.StandardFolder
                                  });
            CreateOrGetRootFolder(new InitializerData<EReportingFolderType>
                                  {
                                          UniqueName = "Styles",
                                          Name = "Style Sheets",
                                          Description = "Style Sheets folder",
                                          Type = EReportingFolderType.StyleReportFolder
                                  });
            CreateOrGetRootFolder(new InitializerData<EReportingFolderType>
                                  {
                                          UniqueName = "Templates",
                                          Name = "Report Templates",
                                          Description = "Report Templates folder",
                                          Type = EReportingFolderType.TemplateFolder
                                  });
            // Book folders follow the same rule, matched by book folder type. This gives one
            // Standard folder and one ScheduleBound folder.
            CreateOrGetBookFolder(new InitializerData<EReportingBookFolderType>
                                  {
                                          UniqueName = "ReportBooks",
                                          Name = "Report Books",
                                          Description = "Report Books folder",
                                          Type = EReportingBookFolderType.Standard
                                  });
            CreateOrGetBookFolder(new InitializerData<EReportingBookFolderType>
                                  {
                                          UniqueName = "InternalBooks",
                                          Name = "Internal Books",
                                          Description = "Internal Books folder",
                                          Type = EReportingBookFolderType.ScheduleBound
                                  });
        }

        private void InitializeOfficePlusFolders()
        {
            // Office Plus gets only a standard folder and a template folder. The template folder
            // shares its UniqueName with the App Studio one but has a different display name.
            CreateOrGetRootFolder(new InitializerData<EReportingFolderType>
                                  {
                                          UniqueName = "GlobalReports",
                                          Name = "Global Reports",
                                          Description = "Global reports folder",
                                          Type = EReportingFolderType.StandardFolder
                                  });
            CreateOrGetRootFolder(new InitializerData<EReportingFolderType>
                                  {
                                          UniqueName = "Templates",
                                          Name = "Templates",
                                          Description = "Templates folder",
                                          Type = EReportingFolderType.TemplateFolder
                                  });
        }

        /// <summary>
        /// A global setting is one whose AuthorizationObjectID is ObjectId.Empty, meaning it is not
        /// tied to any user or group. Entries for the same setting ID that are bound to an
        /// authorization object are ignored when searching.
        /// </summary>
        private ReportingUserSetting CreateOrGetGlobalSetting(ObjectId idSetting, string value)
        {
            // Try to find the reporting setting value
            var setting = BaseObject.ReportingUserSettings.FirstOrDefault(tmp => tmp.SettingID == idSetting && tmp.AuthorizationObjectID == ObjectId.Empty);

            if (setting == null)
            {
                // The new entry is linked to the repository setting object, not just its ID, and
                // gets a null authorization object so the lookup above finds it next time. Value
                // is set only here.
                setting = BaseObject.ReportingUserSettings.Add();
                setting.Setting = BaseObject.Repository.Settings[idSetting];
                setting.AuthorizationObject = null;
                setting.Value = value;

                CheckinObject(setting);
            }

            return setting;
        }

        #region folders and book folders

        private ReportingFolder CreateOrGetRootFolder(InitializerData<EReportingFolderType> descriptor)
        {
            // Returns the first folder whose type matches the descriptor, so the result depends on
            // collection order when several folders share a type.
            ReportingFolder ret = null;
            foreach (var folder in BaseObject.ReportingFolders)
            {
                if (folder.ReportingFolderTypeEnum == descriptor.Type)
                {
                    ret = folder;
                    break;
                }
            }
            if (ret == null)
            {
                // The folder collection's Add receives the type's ID from
                // ExtenderEReportingFolderType, so the type is set at creation time.
                ret = BaseObject.ReportingFolders.Add(ExtenderEReportingFolderType.Id(descriptor.Type));
                ret.Name = descriptor.UniqueName;
                ret.ProjectLanguage = DefaultLanguage;
                // Shared-string keys combine the UniqueName with a suffix. For "Styles", the name
                // goes under "Styles_Name" and the description under "Styles_Desc", and these hold
                // the localized display texts.
                ret.ProjectNameSharedString = CreateSharedString(descriptor.UniqueName + "_Name", EProjectSharedStringType.Foldername, descriptor.Name);
                ret.ProjectDescSharedString = CreateSharedString(descriptor.UniqueName + "_Desc", EProjectSharedStringType.FolderDescription, descriptor.Description);
                ret.Description = descriptor.Description;
                ret.IsAdhoc = false;
                ret.IsListDependent = false;
                ret.IsPrivate = false;
                // IsTemplate is set to true only for the StyleReportFolder type ("Styles"). The
                // TemplateFolder type ends up with false.
                ret.IsTemplate = descriptor.Type == EReportingFolderType.StyleReportFolder;
                ret.ProjectContentState = ProjectContentState.Unknown;
                
                CheckinObject(ret);
            }
            return ret;
        }

        private ReportingBookFolder CreateOrGetBookFolder(InitializerData<EReportingBookFolderType> descriptor)
        {
            // Same first-match-by-type search as CreateOrGetRootFolder, but over book folders and
            // their type enum.
            ReportingBookFolder ret = null;
            foreach (var folder in BaseObject.ReportingBookFolders)
            {
                if (folder.ReportingBookFolderTypeEnum == descriptor.Type)
                {
                    ret = folder;
                    break;
                }
            }
            if (ret == null)
            {
                // Book folders get a name, shared strings and a description only, with no project
                // language or flags. Their shared strings use the book-folder string types.
                ret = BaseObject.ReportingBookFolders.Add(ExtenderEReportingBookFolderType.Id(descriptor.Type));
                ret.Name = descriptor.UniqueName;
                ret.ProjectNameSharedString = CreateSharedString(descriptor.UniqueName + "_Name", EProjectSharedStringType.BookFolderName, descriptor.Name);
                ret.ProjectDescSharedString = CreateSharedString(descriptor.UniqueName + "_Desc", EProjectSharedStringType.BookFolderDescription, descriptor.Description);
                ret.Description = descriptor.Description;

                CheckinObject(ret);
            }
            return ret;
        }
        #endregion

        #region roles 
        /// <summary>
        /// Always adds a new role with no check for duplicates, so callers must first confirm that
        /// no role with this name exists. Null lists for authorization objects or permissions are
        /// skipped.
        /// </summary>
        private ReportingRole CreateRole(DefaultProjectOrModelRole roleSettings, IEnumerable<ObjectId> authorizationObjects, IEnumerable<ObjectId> permissions)
        {
            var role = BaseObject.ReportingRoles.Add();
            role.Name = roleSettings.Name;
            role.Description = roleSettings.Description;
            // The role is marked initial and static after checkin, and each permission below is
            // marked static too.
            role.ChildOrder = 0;
            role.SetAsInitialAfterCheckin = true;
            role.SetAsStaticAfterCheckin = true;

            // The role is checked in before any members or permissions are added. Each child is
            // then added through the role's own collections and checked in separately.
            CheckinObject(role);
            if (authorizationObjects != null)
            {
                foreach (var authObjId in authorizationObjects)
                {
                    var authObj = role.ReportingRoleAuthorizationObjects.Add();
                    authObj.AuthorizationObjectID = authObjId;

                    CheckinObject(authObj);
                }
            }

            if (permissions != null)
            {
                foreach (var permission in permissions)
                {
                    var perm = role.ReportingRolePermissions.Add();
                    perm.PermissionID = permission;
                    perm.SetAsStaticAfterCheckin = true;

                    CheckinObject(perm);
                }
            }
            
            return role;
        }

        /// <summary>
        /// Adds the user's authorization object to the role unless it is already among the members.
        /// A null role does nothing, which covers a master group that was never created.
        /// </summary>
        private void AssignUserToRole(UserDescriptor user, ReportingRole role)
        {
            if (role == null)
                return;

            var currentUserAuthObj = user.AuthObjId;
            // Assign the user to a group
            if (role.ReportingRoleAuthorizationObjects.All(a => a.AuthorizationObjectID != currentUserAuthObj))
            {
                var authObj = role.ReportingRoleAuthorizationObjects.Add();
                authObj.AuthorizationObjectID = currentUserAuthObj;

                CheckinObject(authObj);
            }
        }
        #endregion
    }
}
