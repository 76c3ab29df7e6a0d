/*
 * Sets up a project's default content: roles for the current user, a primary language, database
 * provider types, a repository storage alias, reporting variables, a string hierarchy and three
 * dashboard content connections. Initialize runs these steps in a fixed order. Each CreateOrGet
 * helper looks an object up first and only adds and checks in a new one when it is absent. Running
 * the initializer again therefore reuses existing objects and leaves their values as they are. New
 * parent objects are checked in before their settings, permissions or authorization objects are
 * added.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Repository.Metadata.Objects.Initializer
{
  /// <summary>
  /// Every step reads and changes the Project given to the base class, reached through Project or
  /// BaseObject.
  /// </summary>
  internal class ProjectInitializer : ObjectInitializer<Project>
  {
    public ProjectInitializer(Project project)
      : base(project)
    {
    }

    /// <summary>
    /// Exposes the base object typed as Project. Initialize and InitializeRoles both stop early
    /// when it is null or not valid.
    /// </summary>
    protected override Project Project
    {
      get
      {
        return this.BaseObject;
      }
    }

    public override void Initialize()
    {
      // For a null or invalid project nothing runs, not even the shared string invalidation below.
      if (this.Project == null || !this.Project.IsValid)
        return;
      // The restriction on project shared strings stays suppressed for the whole block. This
      // covers the shared strings created for the content connections and the invalidation at the
      // end.
      using (this.Project.ProjectSharedStrings.SuppressRestriction())
      {
        // Roles are set up when running as a service; otherwise only for a project that has just
        // been inserted. Both branches pass the current user.
        if (RepositoryLibraryUserContext.IsService)
          this.InitializeRoles(this.CurrentUser);
        else if (this.Project.IsInserted)
          this.InitializeRoles(this.CurrentUser);
        // Receives whether the project is newly inserted.
        this.CreateOrGetPrimaryLanguage(this.Project.IsInserted);
        this.InitializeDatabaseProviders();
        this.InitializeStorageSystems();
        this.InitializeReportingObjects();
        this.InitializeDashboardObjects();
        // Invalidation comes last, after every object and shared string above has been created.
        this.Project.ProjectSharedStrings.Invalidate(false, false, InvalidationType.Normal);
      }
    }

    /// <summary>
    /// Ensures the four default roles exist, matched by name without regard to letter case. Adds
    /// the user's authorization object to the View, Administrator and Master roles. The Designer
    /// role is created, but the user is not assigned to it.
    /// </summary>
    public void InitializeRoles(UserDescriptor user)
    {
      if (this.Project == null || !this.Project.IsValid)
        return;
      ObjectId authObjId = user.AuthObjId;
      ObjectId id = user.Id;
      // Both default authorization objects are looked up with IndexerThrowsException switched off,
      // and the earlier setting is restored right after. Both results are null-checked before use
      // below.
      bool throwsException = this.Project.Repository.IndexerThrowsException;
      this.Project.Repository.IndexerThrowsException = false;
      AuthorizationObject authorizationObject1 = this.Project.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportDesigner];
      AuthorizationObject authorizationObject2 = this.Project.Repository.AuthorizationObjects[DefaultAuthorizationObjectID.ReportViewer];
      this.Project.Repository.IndexerThrowsException = throwsException;
      // A role whose name differs from the default only in letter case counts as existing, because
      // both sides are compared after ToUpper.
      ProjectRole projectRole1 = this.Project.ProjectRoles.FirstOrDefault<ProjectRole>(r => r.Name.ToUpper() == DefaultProjectOrModelRole.MasterRole.Name.ToUpper());
      // The Master role is only created for a project with no roles and no user permissions at
      // all. If other roles exist but none is the Master role, projectRole1 stays null and the
      // user gets no Master assignment.
      if (this.Project.ProjectRoles.Count == 0 && this.Project.ProjectUserPermissions.Count == 0)
      {
        // Its permissions are the repository's Master-role mappings of project permissions for
        // this user's id.
        List<ObjectId> rolePermissionMappings = this.Project.Repository.Data.GetRolePermissionMappings(RolePermissionMappingMode.MasterRole, PermissionTypeID.ProjectPermission, id);
        projectRole1 = this.CreateRole(DefaultProjectOrModelRole.MasterRole, null, rolePermissionMappings);
      }
      ProjectRole projectRole2 = this.Project.ProjectRoles.FirstOrDefault<ProjectRole>(r => r.Name.ToUpper() == DefaultProjectOrModelRole.ViewRole.Name.ToUpper());
      if (projectRole2 == null)
      {
        List<ObjectId> objectIdList = new List<ObjectId>();
        // AleaInternal is left out when it is the user's own authorization object. In that case
        // AssignUserToRole below adds it instead, without the static flag that CreateRole would
        // give it.
        if (authObjId != DefaultAuthorizationObjectID.AleaInternal)
          objectIdList.Add(DefaultAuthorizationObjectID.AleaInternal);
        // ReportViewer is linked only when it was found and is not the user's own object; the
        // user's own object is added by AssignUserToRole anyway.
        if (authorizationObject2 != null && authorizationObject2.Id != authObjId)
          objectIdList.Add(authorizationObject2.Id);
        projectRole2 = this.CreateRole(DefaultProjectOrModelRole.ViewRole, objectIdList, new List<ObjectId>()
        {
          PermissionID.ObjectPermission.View
        });
      }
      ProjectRole projectRole3 = this.Project.ProjectRoles.FirstOrDefault<ProjectRole>(r => r.Name.ToUpper() == DefaultProjectOrModelRole.AdministratorRole.Name.ToUpper());
      if (projectRole3 == null)
      {
        List<ObjectId> objectIdList = new List<ObjectId>();
        if (authObjId != DefaultAuthorizationObjectID.AleaInternal)
          objectIdList.Add(DefaultAuthorizationObjectID.AleaInternal);
        // Administrators get Administer and View. Unlike the View role, no ReportViewer link is
        // added.
        projectRole3 = this.CreateRole(DefaultProjectOrModelRole.AdministratorRole, objectIdList, new List<ObjectId>()
        {
          PermissionID.ObjectPermission.Administer,
          PermissionID.ObjectPermission.View
        });
      }
      ProjectRole projectRole4 = this.Project.ProjectRoles.FirstOrDefault<ProjectRole>(r => r.Name.ToUpper() == DefaultProjectOrModelRole.DesignerRole.Name.ToUpper());
      if (projectRole4 == null)
      {
        List<ObjectId> objectIdList = new List<ObjectId>();
        // Designers get the ReportDesigner object, if found, plus View, Edit and Delete. The
        // created role is not kept, since the user is not assigned to it.
        if (authorizationObject1 != null && authorizationObject1.Id != authObjId)
          objectIdList.Add(authorizationObject1.Id);
        this.CreateRole(DefaultProjectOrModelRole.DesignerRole, objectIdList, new List<ObjectId>()
        {
          PermissionID.ObjectPermission.View,
          PermissionID.ObjectPermission.Edit,
          PermissionID.ObjectPermission.Delete
        });
      }
      // Each assignment skips a null role and an authorization object that is already linked, so
      // repeated runs add no duplicates.
      this.AssignUserToRole(user, projectRole2);
      this.AssignUserToRole(user, projectRole3);
      this.AssignUserToRole(user, projectRole1);
    }

    public void InitializeStorageSystems()
    {
      // Only one alias, named "Repository", is set up. An existing alias with that name is reused
      // unchanged.
      this.CreateOrGetStorageAlias(EProjectStorageType.Repository, "Repository", "Attachment storage in repository database", new RepositoryProjectStorageDefinition());
    }

    private void InitializeDatabaseProviders()
    {
      // The provider is looked up by a fixed id and shared by every provider type created below.
      DatabaseProvider provider = this.Project.Repository.DatabaseProviders[new ObjectId("24124297-F06B-48E8-9BB5-E75CF894C77D")];
      // One type is created per entry of DatabaseProviderTypeDescription.All, skipping names the
      // project already has.
      foreach (DatabaseProviderTypeDescription allDatabaseProviderType in DatabaseProviderTypeDescription.All)
        this.CreateOrGetDatabaseProviderType(provider, allDatabaseProviderType.Name, allDatabaseProviderType.Caption, allDatabaseProviderType.Description, allDatabaseProviderType.TestQuery);
    }

    private void InitializeDashboardObjects()
    {
      // Connections are matched by content provider and Type, not by name. Their child orders -3,
      // -2 and -1 follow the listed sequence Dashboards, Widgets, Toolbox.
      this.CreateOrGetContentConnection(this.BaseObject, new ObjectInitializer<Project>.InitializerData<string>()
      {
        UniqueName = "Dashboards",
        Name = "Dashboards",
        Description = "The dashboards that are stored in the current project.",
        Type = "Contents",
        ChildOrder = -3
      });
      this.CreateOrGetContentConnection(this.BaseObject, new ObjectInitializer<Project>.InitializerData<string>()
      {
        UniqueName = "Widgets",
        Name = "Widgets",
        Description = "A set of preconfigured toolbox widgets for reuse in multiple dashboards. ",
        Type = "WidgetTemplates",
        ChildOrder = -2
      });
      this.CreateOrGetContentConnection(this.BaseObject, new ObjectInitializer<Project>.InitializerData<string>()
      {
        UniqueName = "Toolbox",
        Name = "Toolbox",
        Description = "A set of generic widgets, for example, to add Web pages, pictures or text.",
        Type = "WidgetTypes",
        ChildOrder = -1
      });
    }

    private void InitializeReportingObjects()
    {
      // _CurrentLanguage is kept per session and gets a default value. The four other variables
      // use Query persistence and get no value.
      ProjectVariable variable = this.CreateOrGetVariable(this.BaseObject, "_CurrentLanguage", PersistencyLevel.Session);
      this.CreateOrGetVariableGlobalValue(variable, DefaultLanguage.Value);
      this.CreateOrGetVariable(this.BaseObject, "_CurrentUser", PersistencyLevel.Query);
      this.CreateOrGetVariable(this.BaseObject, "_CurrentGroup", PersistencyLevel.Query);
      this.CreateOrGetVariable(this.BaseObject, "_CurrentRole", PersistencyLevel.Query);
      this.CreateOrGetVariable(this.BaseObject, "_SystemUser", PersistencyLevel.Query);
      this.CreateOrGetStringHierarchy(this.BaseObject, "Olap Meta Data", "Contains the Olap meta data");
    }

    /// <summary>
    /// Looks the type up by name. A new type is filled from the arguments and checked in, while an
    /// existing one keeps its own caption, description and test query.
    /// </summary>
    private DatabaseProviderType CreateOrGetDatabaseProviderType(DatabaseProvider provider, string name, string caption, string description, string testQuery)
    {
      DatabaseProviderType databaseProviderType;
      if (this.Project.DatabaseProviderTypes.ContainsName(name))
      {
        databaseProviderType = this.Project.DatabaseProviderTypes[name];
      }
      else
      {
        databaseProviderType = this.Project.DatabaseProviderTypes.Add();
        databaseProviderType.DatabaseProvider = provider;
        databaseProviderType.Name = name;
        databaseProviderType.Caption = caption;
        databaseProviderType.Description = description;
        databaseProviderType.TestQuery = testQuery;
        this.CheckinObject(databaseProviderType);
      }
      return databaseProviderType;
    }

    private ProjectStorageAlias CreateOrGetStorageAlias(EProjectStorageType type, string name, string description, ProjectStorageDefinition definition)
    {
      ProjectStorageAlias projectStorageAlias;
      // The same name-first lookup applies: an existing alias keeps its type, description and
      // definition.
      if (this.Project.ProjectStorageAliass.ContainsName(name))
      {
        projectStorageAlias = this.Project.ProjectStorageAliass[name];
      }
      else
      {
        projectStorageAlias = this.Project.ProjectStorageAliass.Add();
        projectStorageAlias.StorageTypeEnum = type;
        projectStorageAlias.Name = name;
        projectStorageAlias.Description = description;
        projectStorageAlias.Definition = definition.Serialize();
        // The alias is checked in before its setting is added. The setting uses basic database
        // authentication and a serialized, default-constructed user definition.
        this.CheckinObject(projectStorageAlias);
        ProjectStorageAliasSetting entity = projectStorageAlias.ProjectStorageAliasSettings.Add();
        entity.DatabaseAuthenticationTypeEnum = EDatabaseAuthenticationType.Basic;
        entity.Definition = new ProjectStorageUserDefinition().Serialize();
        this.CheckinObject(entity);
      }
      return projectStorageAlias;
    }

    private ProjectContentConnection CreateOrGetContentConnection(Project project, ObjectInitializer<Project>.InitializerData<string> descriptor)
    {
      // A connection matches only when it uses the built-in provider and has the requested type. A
      // connection from another provider with the same type does not count.
      ProjectContentConnection contentConnection = project.ProjectContentConnections.FirstOrDefault<ProjectContentConnection>(con =>
      {
        if (con.IDContentProvider == DashboardCatalog.BuiltInContentConnectionProviderId)
          return con.ConnectionType == descriptor.Type;
        return false;
      });
      if (contentConnection == null)
      {
        contentConnection = project.ProjectContentConnections.Add();
        contentConnection.IDContentProvider = DashboardCatalog.BuiltInContentConnectionProviderId;
        contentConnection.ConnectionType = descriptor.Type;
        contentConnection.Name = descriptor.UniqueName;
        // Shared string keys append a suffix to the unique name, e.g. "Dashboards_Name" and
        // "Dashboards_Desc". The text itself comes from Name and Description.
        contentConnection.NameProjectSharedString = this.CreateSharedString(descriptor.UniqueName + "_Name", EProjectSharedStringType.ContentConnectionName, descriptor.Name);
        contentConnection.DescProjectSharedString = this.CreateSharedString(descriptor.UniqueName + "_Desc", EProjectSharedStringType.ContentConnectionDescription, descriptor.Description);
        // The configuration starts as an empty JSON object.
        contentConnection.XMLConfiguration = "{}";
        this.CheckinObject(contentConnection);
        // The single setting connects automatically, uses language 0 and existing-connection
        // authentication, takes the descriptor's child order and has no authorization object.
        ProjectContentConnectionSetting entity = contentConnection.ProjectContentConnectionSettings.Add();
        entity.AutoConnect = true;
        entity.LanguageID = 0;
        entity.DatabaseAuthenticationTypeID = ExtenderEDatabaseAuthenticationType.Id(EDatabaseAuthenticationType.Existingconnection);
        entity.ChildOrder = descriptor.ChildOrder;
        entity.AuthorizationObject = null;
        this.CheckinObject(entity);
      }
      return contentConnection;
    }

    private ProjectStringHierarchy CreateOrGetStringHierarchy(Project prj, string name, string description)
    {
      ProjectStringHierarchy projectStringHierarchy;
      // A new hierarchy starts in the Unknown content state; an existing one is returned as it is.
      if (!prj.ProjectStringHierarchys.ContainsName(name))
      {
        projectStringHierarchy = prj.ProjectStringHierarchys.Add();
        projectStringHierarchy.Name = name;
        projectStringHierarchy.Description = description;
        projectStringHierarchy.ProjectContentState = ProjectContentState.Unknown;
        this.CheckinObject(projectStringHierarchy);
      }
      else
        projectStringHierarchy = prj.ProjectStringHierarchys[name];
      return projectStringHierarchy;
    }

    private ProjectVariable CreateOrGetVariable(Project prj, string name, PersistencyLevel persistency)
    {
      ProjectVariable projectVariable;
      if (!prj.ProjectVariables.ContainsName(name))
      {
        projectVariable = prj.ProjectVariables.Add();
        projectVariable.Name = name;
        // Persistency is stored as the enum's integer value: Session for _CurrentLanguage, Query
        // for the others.
        projectVariable.Persistency = (int) persistency;
        projectVariable.ProjectContentState = ProjectContentState.Unknown;
        this.CheckinObject(projectVariable);
      }
      else
        projectVariable = prj.ProjectVariables[name];
      return projectVariable;
    }

    /// <summary>
    /// Returns null for a null variable. An existing value marked IsDefault is returned unchanged,
    /// so content is only written when no such value exists.
    /// </summary>
    private ProjectVariableRoleValue CreateOrGetVariableGlobalValue(ProjectVariable variable, string content)
    {
      ProjectVariableRoleValue variableRoleValue = null;
      if (variable != null)
      {
        variableRoleValue = variable.ProjectVariableRoleValues.FirstOrDefault<ProjectVariableRoleValue>(v => v.IsDefault);
        if (variableRoleValue == null)
        {
          variableRoleValue = variable.ProjectVariableRoleValues.Add();
          variableRoleValue.Content = content;
          this.CheckinObject(variableRoleValue);
        }
      }
      return variableRoleValue;
    }

    /// <summary>
    /// Always adds a new role; callers check by name first. The role is checked in before its
    /// authorization objects and permissions are added, and each of those is checked in separately.
    /// </summary>
    private ProjectRole CreateRole(DefaultProjectOrModelRole roleSettings, IEnumerable<ObjectId> authorizationObjects, IEnumerable<ObjectId> permissions)
    {
      ProjectRole entity = this.Project.ProjectRoles.Add();
      entity.Name = roleSettings.Name;
      entity.Description = roleSettings.Description;
      entity.ChildOrder = new double?(0.0);
      // The role is marked initial and static once checked in.
      entity.SetAsInitialAfterCheckin = true;
      entity.SetAsStaticAfterCheckin = true;
      this.CheckinObject(entity);
      if (authorizationObjects != null)
      {
        foreach (ObjectId authorizationObject in authorizationObjects)
        {
          ProjectRoleAuthorizationObject roleAuthorizationObject = entity.ProjectRoleAuthorizationObjects.Add();
          roleAuthorizationObject.AuthorizationObjectID = authorizationObject;
          // Only the AleaInternal link gets the static flag; other authorization objects, such as
          // ReportViewer, do not.
          if (authorizationObject == DefaultAuthorizationObjectID.AleaInternal)
            roleAuthorizationObject.SetAsStaticAfterCheckin = true;
          this.CheckinObject(roleAuthorizationObject);
        }
      }
      if (permissions != null)
      {
        foreach (ObjectId permission in permissions)
        {
          ProjectRolePermission entity1 = entity.ProjectRolePermissions.Add();
          entity1.PermissionID = permission;
          // Every permission gets the static flag.
          entity1.SetAsStaticAfterCheckin = true;
          this.CheckinObject(entity1);
        }
      }
      return entity;
    }

    private void AssignUserToRole(UserDescriptor user, ProjectRole role)
    {
      if (role == null)
        return;
      ObjectId currentUserAuthObj = user.AuthObjId;
      // Adds the user's authorization object only when the role has no link to it yet.
      if (role.ProjectRoleAuthorizationObjects.All<ProjectRoleAuthorizationObject>(a => a.AuthorizationObjectID != currentUserAuthObj))
      {
        ProjectRoleAuthorizationObject roleAuthorizationObject = role.ProjectRoleAuthorizationObjects.Add();
        roleAuthorizationObject.AuthorizationObjectID = currentUserAuthObj;
        this.CheckinObject(roleAuthorizationObject);
      }
    }
  }
}
