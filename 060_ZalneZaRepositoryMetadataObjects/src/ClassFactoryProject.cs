namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Security;
    using ZalneZa.Common.Application;
    using ZalneZa.Common.Resources;
    using ZalneZa.Service.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Resources;
    using ZalneZa.Repository.Contracts;

    /// <summary>
    /// Every creation step is a protected internal virtual method, so a subclass can swap the
    /// concrete type it returns. Callers get whatever the override returns, so an override must
    /// still return an instance of the declared type or a subtype of it. The class holds no state,
    /// and each call builds a fresh object with nothing cached or shared.
    /// </summary>
    public class ClassFactoryProject
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ClassFactoryProject" /> class.
        /// </summary>
        protected internal ClassFactoryProject() { }

        #endregion

        #region Methods

        // AleaPreferredRoles

        /// <summary>
        /// Creates the alea preferred role.
        /// </summary>
        protected internal virtual AleaPreferredRole CreateAleaPreferredRole()
        {
            // Single items are built without a parent. Only the collection and the single history
            // entry take one, so an item gets its owner when it is added to a collection, not
            // through this factory.
            return new AleaPreferredRole();
        }

        /// <summary>
        /// Creates the alea preferred roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaPreferredRoles CreateAleaPreferredRoles(DataObjectBase parent)
        {
            // The parent is passed on unchecked. Whatever the collection's constructor does with a
            // null parent is what the caller gets.
            return new AleaPreferredRoles(parent);
        }

        /// <summary>
        /// Creates the alea preferred role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaPreferredRoleHistory CreateAleaPreferredRoleHistory(DataObjectBase parent)
        {
            // A history entry takes the parent it records, unlike the live item, which is created
            // without one. An override must keep passing the parent through, or the entry loses
            // its owner.
            return new AleaPreferredRoleHistory(parent);
        }

        /// <summary>
        /// Creates the alea preferred role histories.
        /// </summary>
        protected internal virtual AleaPreferredRoleHistories CreateAleaPreferredRoleHistories()
        {
            // A histories collection takes no parent, unlike the live collection. Any link to an
            // owner has to be made after creation by the caller.
            return new AleaPreferredRoleHistories();
        }

        // AleaRoles

        /// <summary>
        /// Creates the alea role.
        /// </summary>
        protected internal virtual AleaRole CreateAleaRole()
        {
            return new AleaRole();
        }

        /// <summary>
        /// Creates the alea roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaRoles CreateAleaRoles(DataObjectBase parent)
        {
            return new AleaRoles(parent);
        }

        /// <summary>
        /// Creates the alea role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaRoleHistory CreateAleaRoleHistory(DataObjectBase parent)
        {
            return new AleaRoleHistory(parent);
        }

        /// <summary>
        /// Creates the alea role histories.
        /// </summary>
        protected internal virtual AleaRoleHistories CreateAleaRoleHistories()
        {
            return new AleaRoleHistories();
        }

        // AleaRoleAuthorizationObjects

        /// <summary>
        /// Creates the alea role authorization object.
        /// </summary>
        protected internal virtual AleaRoleAuthorizationObject CreateAleaRoleAuthorizationObject()
        {
            return new AleaRoleAuthorizationObject();
        }

        /// <summary>
        /// Creates the alea role authorization objects.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaRoleAuthorizationObjects CreateAleaRoleAuthorizationObjects(DataObjectBase parent)
        {
            return new AleaRoleAuthorizationObjects(parent);
        }

        /// <summary>
        /// Creates the alea role authorization object history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaRoleAuthorizationObjectHistory CreateAleaRoleAuthorizationObjectHistory(DataObjectBase parent)
        {
            return new AleaRoleAuthorizationObjectHistory(parent);
        }

        /// <summary>
        /// Creates the alea role authorization object histories.
        /// </summary>
        protected internal virtual AleaRoleAuthorizationObjectHistories CreateAleaRoleAuthorizationObjectHistories()
        {
            return new AleaRoleAuthorizationObjectHistories();
        }

        // AleaRolePermissions

        /// <summary>
        /// Creates the alea role permission.
        /// </summary>
        protected internal virtual AleaRolePermission CreateAleaRolePermission()
        {
            return new AleaRolePermission();
        }

        /// <summary>
        /// Creates the alea role permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaRolePermissions CreateAleaRolePermissions(DataObjectBase parent)
        {
            return new AleaRolePermissions(parent);
        }

        /// <summary>
        /// Creates the alea role permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaRolePermissionHistory CreateAleaRolePermissionHistory(DataObjectBase parent)
        {
            return new AleaRolePermissionHistory(parent);
        }

        /// <summary>
        /// Creates the alea role permission histories.
        /// </summary>
        protected internal virtual AleaRolePermissionHistories CreateAleaRolePermissionHistories()
        {
            return new AleaRolePermissionHistories();
        }

        // AleaRoleSettings

        /// <summary>
        /// Creates the alea role setting.
        /// </summary>
        protected internal virtual AleaRoleSetting CreateAleaRoleSetting()
        {
            return new AleaRoleSetting();
        }

        /// <summary>
        /// Creates the alea role settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaRoleSettings CreateAleaRoleSettings(DataObjectBase parent)
        {
            return new AleaRoleSettings(parent);
        }

        /// <summary>
        /// Creates the alea role setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaRoleSettingHistory CreateAleaRoleSettingHistory(DataObjectBase parent)
        {
            return new AleaRoleSettingHistory(parent);
        }

        /// <summary>
        /// Creates the alea role setting histories.
        /// </summary>
        protected internal virtual AleaRoleSettingHistories CreateAleaRoleSettingHistories()
        {
            return new AleaRoleSettingHistories();
        }

        // AleaUserPermissions

        /// <summary>
        /// Creates the alea user permission.
        /// </summary>
        protected internal virtual AleaUserPermission CreateAleaUserPermission()
        {
            return new AleaUserPermission();
        }

        /// <summary>
        /// Creates the alea user permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaUserPermissions CreateAleaUserPermissions(DataObjectBase parent)
        {
            return new AleaUserPermissions(parent);
        }

        /// <summary>
        /// Creates the alea user permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaUserPermissionHistory CreateAleaUserPermissionHistory(DataObjectBase parent)
        {
            return new AleaUserPermissionHistory(parent);
        }

        /// <summary>
        /// Creates the alea user permission histories.
        /// </summary>
        protected internal virtual AleaUserPermissionHistories CreateAleaUserPermissionHistories()
        {
            return new AleaUserPermissionHistories();
        }

        // AleaUserSettings

        /// <summary>
        /// Creates the alea user setting.
        /// </summary>
        protected internal virtual AleaUserSetting CreateAleaUserSetting()
        {
            return new AleaUserSetting();
        }

        /// <summary>
        /// Creates the alea user settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaUserSettings CreateAleaUserSettings(DataObjectBase parent)
        {
            return new AleaUserSettings(parent);
        }

        /// <summary>
        /// Creates the alea user setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AleaUserSettingHistory CreateAleaUserSettingHistory(DataObjectBase parent)
        {
            return new AleaUserSettingHistory(parent);
        }

        /// <summary>
        /// Creates the alea user setting histories.
        /// </summary>
        protected internal virtual AleaUserSettingHistories CreateAleaUserSettingHistories()
        {
            return new AleaUserSettingHistories();
        }

        // ApplicationBookingStorePreferredRoles

        /// <summary>
        /// Creates the application booking store preferred role.
        /// </summary>
        protected internal virtual ApplicationBookingStorePreferredRole CreateApplicationBookingStorePreferredRole()
        {
            return new ApplicationBookingStorePreferredRole();
        }

        /// <summary>
        /// Creates the application booking store preferred roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStorePreferredRoles CreateApplicationBookingStorePreferredRoles(DataObjectBase parent)
        {
            return new ApplicationBookingStorePreferredRoles(parent);
        }

        /// <summary>
        /// Creates the application booking store preferred role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStorePreferredRoleHistory CreateApplicationBookingStorePreferredRoleHistory(DataObjectBase parent)
        {
            return new ApplicationBookingStorePreferredRoleHistory(parent);
        }

        /// <summary>
        /// Creates the application booking store preferred role histories.
        /// </summary>
        protected internal virtual ApplicationBookingStorePreferredRoleHistories CreateApplicationBookingStorePreferredRoleHistories()
        {
            return new ApplicationBookingStorePreferredRoleHistories();
        }

        // ApplicationBookingStoreRoles

        /// <summary>
        /// Creates the application booking store role.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRole CreateApplicationBookingStoreRole()
        {
            return new ApplicationBookingStoreRole();
        }

        /// <summary>
        /// Creates the application booking store roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreRoles CreateApplicationBookingStoreRoles(DataObjectBase parent)
        {
            return new ApplicationBookingStoreRoles(parent);
        }

        /// <summary>
        /// Creates the application booking store role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreRoleHistory CreateApplicationBookingStoreRoleHistory(DataObjectBase parent)
        {
            return new ApplicationBookingStoreRoleHistory(parent);
        }

        /// <summary>
        /// Creates the application booking store role histories.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRoleHistories CreateApplicationBookingStoreRoleHistories()
        {
            return new ApplicationBookingStoreRoleHistories();
        }

        // ApplicationBookingStoreRoleAuthorizationObjects

        /// <summary>
        /// Creates the application booking store role authorization object.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRoleAuthorizationObject CreateApplicationBookingStoreRoleAuthorizationObject()
        {
            return new ApplicationBookingStoreRoleAuthorizationObject();
        }

        /// <summary>
        /// Creates the application booking store role authorization objects.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreRoleAuthorizationObjects CreateApplicationBookingStoreRoleAuthorizationObjects(DataObjectBase parent)
        {
            return new ApplicationBookingStoreRoleAuthorizationObjects(parent);
        }

        /// <summary>
        /// Creates the application booking store role authorization object history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreRoleAuthorizationObjectHistory CreateApplicationBookingStoreRoleAuthorizationObjectHistory(DataObjectBase parent)
        {
            return new ApplicationBookingStoreRoleAuthorizationObjectHistory(parent);
        }

        /// <summary>
        /// Creates the application booking store role authorization object histories.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRoleAuthorizationObjectHistories CreateApplicationBookingStoreRoleAuthorizationObjectHistories()
        {
            return new ApplicationBookingStoreRoleAuthorizationObjectHistories();
        }

        // ApplicationBookingStorerolePermissions

        /// <summary>
        /// Creates the application booking store rolePermission.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRolePermission CreateApplicationBookingStoreRolePermission()
        {
            return new ApplicationBookingStoreRolePermission();
        }

        /// <summary>
        /// Creates the application booking store rolePermissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreRolePermissions CreateApplicationBookingStoreRolePermissions(DataObjectBase parent)
        {
            return new ApplicationBookingStoreRolePermissions(parent);
        }

        /// <summary>
        /// Creates the application booking store role permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreRolePermissionHistory CreateApplicationBookingStoreRolePermissionHistory(DataObjectBase parent)
        {
            return new ApplicationBookingStoreRolePermissionHistory(parent);
        }

        /// <summary>
        /// Creates the application booking store role permission histories.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRolePermissionHistories CreateApplicationBookingStoreRolePermissionHistories()
        {
            return new ApplicationBookingStoreRolePermissionHistories();
        }

        // ApplicationBookingStoreRoleSettings

        /// <summary>
        /// Creates the application booking store role setting.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRoleSetting CreateApplicationBookingStoreRoleSetting()
        {
            return new ApplicationBookingStoreRoleSetting();
        }

        /// <summary>
        /// Creates the application booking store role settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreRoleSettings CreateApplicationBookingStoreRoleSettings(DataObjectBase parent)
        {
            return new ApplicationBookingStoreRoleSettings(parent);
        }

        /// <summary>
        /// Creates the application booking store role setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreRoleSettingHistory CreateApplicationBookingStoreRoleSettingHistory(DataObjectBase parent)
        {
            return new ApplicationBookingStoreRoleSettingHistory(parent);
        }

        /// <summary>
        /// Creates the application booking store role setting histories.
        /// </summary>
        protected internal virtual ApplicationBookingStoreRoleSettingHistories CreateApplicationBookingStoreRoleSettingHistories()
        {
            return new ApplicationBookingStoreRoleSettingHistories();
        }

        // ApplicationBookingStoreUserPermissions

        /// <summary>
        /// Creates the application booking store user permission.
        /// </summary>
        protected internal virtual ApplicationBookingStoreUserPermission CreateApplicationBookingStoreUserPermission()
        {
            return new ApplicationBookingStoreUserPermission();
        }

        /// <summary>
        /// Creates the application booking store user permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreUserPermissions CreateApplicationBookingStoreUserPermissions(DataObjectBase parent)
        {
            return new ApplicationBookingStoreUserPermissions(parent);
        }

        /// <summary>
        /// Creates the application booking store user permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreUserPermissionHistory CreateApplicationBookingStoreUserPermissionHistory(DataObjectBase parent)
        {
            return new ApplicationBookingStoreUserPermissionHistory(parent);
        }

        /// <summary>
        /// Creates the application booking store user permission histories.
        /// </summary>
        protected internal virtual ApplicationBookingStoreUserPermissionHistories CreateApplicationBookingStoreUserPermissionHistories()
        {
            return new ApplicationBookingStoreUserPermissionHistories();
        }

        // ApplicationBookingStoreUserSettings

        /// <summary>
        /// Creates the application booking store user setting.
        /// </summary>
        protected internal virtual ApplicationBookingStoreUserSetting CreateApplicationBookingStoreUserSetting()
        {
            return new ApplicationBookingStoreUserSetting();
        }

        /// <summary>
        /// Creates the application booking store user settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreUserSettings CreateApplicationBookingStoreUserSettings(DataObjectBase parent)
        {
            return new ApplicationBookingStoreUserSettings(parent);
        }

        /// <summary>
        /// Creates the application booking store user setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ApplicationBookingStoreUserSettingHistory CreateApplicationBookingStoreUserSettingHistory(DataObjectBase parent)
        {
            return new ApplicationBookingStoreUserSettingHistory(parent);
        }

        /// <summary>
        /// Creates the application booking store user setting histories.
        /// </summary>
        protected internal virtual ApplicationBookingStoreUserSettingHistories CreateApplicationBookingStoreUserSettingHistories()
        {
            return new ApplicationBookingStoreUserSettingHistories();
        }

        // AuthorizationSettingValues

        /// <summary>
        /// Creates the authorization setting value.
        /// </summary>
        protected internal virtual AuthorizationSettingValue CreateAuthorizationSettingValue()
        {
            return new AuthorizationSettingValue();
        }

        /// <summary>
        /// Creates the authorization settingValues.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AuthorizationSettingValues CreateAuthorizationSettingValues(DataObjectBase parent)
        {
            return new AuthorizationSettingValues(parent);
        }

        /// <summary>
        /// Creates the authorization setting value history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual AuthorizationSettingValueHistory CreateAuthorizationSettingValueHistory(DataObjectBase parent)
        {
            return new AuthorizationSettingValueHistory(parent);
        }

        /// <summary>
        /// Creates the authorization setting value histories.
        /// </summary>
        protected internal virtual AuthorizationSettingValueHistories CreateAuthorizationSettingValueHistories()
        {
            return new AuthorizationSettingValueHistories();
        }

        // DashboardCatalogPreferredRoles

        /// <summary>
        /// Creates the dashboard catalog preferred role.
        /// </summary>
        protected internal virtual DashboardCatalogPreferredRole CreateDashboardCatalogPreferredRole()
        {
            return new DashboardCatalogPreferredRole();
        }

        /// <summary>
        /// Creates the dashboard catalog preferred roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogPreferredRoles CreateDashboardCatalogPreferredRoles(DataObjectBase parent)
        {
            return new DashboardCatalogPreferredRoles(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog preferred role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogPreferredRoleHistory CreateDashboardCatalogPreferredRoleHistory(DataObjectBase parent)
        {
            return new DashboardCatalogPreferredRoleHistory(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog preferred role histories.
        /// </summary>
        protected internal virtual DashboardCatalogPreferredRoleHistories CreateDashboardCatalogPreferredRoleHistories()
        {
            return new DashboardCatalogPreferredRoleHistories();
        }

        // DashboardCatalogRoles

        /// <summary>
        /// Creates the dashboard catalog role.
        /// </summary>
        protected internal virtual DashboardCatalogRole CreateDashboardCatalogRole()
        {
            return new DashboardCatalogRole();
        }

        /// <summary>
        /// Creates the dashboard catalog roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogRoles CreateDashboardCatalogRoles(DataObjectBase parent)
        {
            return new DashboardCatalogRoles(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogRoleHistory CreateDashboardCatalogRoleHistory(DataObjectBase parent)
        {
            return new DashboardCatalogRoleHistory(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog role histories.
        /// </summary>
        protected internal virtual DashboardCatalogRoleHistories CreateDashboardCatalogRoleHistories()
        {
            return new DashboardCatalogRoleHistories();
        }

        // DashboardCatalogRoleAuthorizationObjects

        /// <summary>
        /// Creates the dashboard catalog role authorization object.
        /// </summary>
        protected internal virtual DashboardCatalogRoleAuthorizationObject CreateDashboardCatalogRoleAuthorizationObject()
        {
            return new DashboardCatalogRoleAuthorizationObject();
        }

        /// <summary>
        /// Creates the dashboard catalog role authorization objects.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogRoleAuthorizationObjects CreateDashboardCatalogRoleAuthorizationObjects(DataObjectBase parent)
        {
            return new DashboardCatalogRoleAuthorizationObjects(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog role authorization object history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogRoleAuthorizationObjectHistory CreateDashboardCatalogRoleAuthorizationObjectHistory(DataObjectBase parent)
        {
            return new DashboardCatalogRoleAuthorizationObjectHistory(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog role authorization object histories.
        /// </summary>
        protected internal virtual DashboardCatalogRoleAuthorizationObjectHistories CreateDashboardCatalogRoleAuthorizationObjectHistories()
        {
            return new DashboardCatalogRoleAuthorizationObjectHistories();
        }

        // DashboardCatalogRolePermissions

        /// <summary>
        /// Creates the dashboard catalog role permission.
        /// </summary>
        protected internal virtual DashboardCatalogRolePermission CreateDashboardCatalogRolePermission()
        {
            return new DashboardCatalogRolePermission();
        }

        /// <summary>
        /// Creates the dashboard catalog role permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogRolePermissions CreateDashboardCatalogRolePermissions(DataObjectBase parent)
        {
            return new DashboardCatalogRolePermissions(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog role permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogRolePermissionHistory CreateDashboardCatalogRolePermissionHistory(DataObjectBase parent)
        {
            return new DashboardCatalogRolePermissionHistory(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog role permission histories.
        /// </summary>
        protected internal virtual DashboardCatalogRolePermissionHistories CreateDashboardCatalogRolePermissionHistories()
        {
            return new DashboardCatalogRolePermissionHistories();
        }

        // DashboardCatalogRoleSettings

        /// <summary>
        /// Creates the dashboard catalog role setting.
        /// </summary>
        protected internal virtual DashboardCatalogRoleSetting CreateDashboardCatalogRoleSetting()
        {
            return new DashboardCatalogRoleSetting();
        }

        /// <summary>
        /// Creates the dashboard catalog role settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogRoleSettings CreateDashboardCatalogRoleSettings(DataObjectBase parent)
        {
            return new DashboardCatalogRoleSettings(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog role setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogRoleSettingHistory CreateDashboardCatalogRoleSettingHistory(DataObjectBase parent)
        {
            return new DashboardCatalogRoleSettingHistory(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog role setting histories.
        /// </summary>
        protected internal virtual DashboardCatalogRoleSettingHistories CreateDashboardCatalogRoleSettingHistories()
        {
            return new DashboardCatalogRoleSettingHistories();
        }

        // DashboardCatalogUserPermissions

        /// <summary>
        /// Creates the dashboard catalog user permission.
        /// </summary>
        protected internal virtual DashboardCatalogUserPermission CreateDashboardCatalogUserPermission()
        {
            return new DashboardCatalogUserPermission();
        }

        /// <summary>
        /// Creates the dashboard catalog user permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogUserPermissions CreateDashboardCatalogUserPermissions(DataObjectBase parent)
        {
            return new DashboardCatalogUserPermissions(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog user permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogUserPermissionHistory CreateDashboardCatalogUserPermissionHistory(DataObjectBase parent)
        {
            return new DashboardCatalogUserPermissionHistory(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog user permission histories.
        /// </summary>
        protected internal virtual DashboardCatalogUserPermissionHistories CreateDashboardCatalogUserPermissionHistories()
        {
            return new DashboardCatalogUserPermissionHistories();
        }

        // DashboardCatalogUserSettings

        /// <summary>
        /// Creates the dashboard catalog user setting.
        /// </summary>
        protected internal virtual DashboardCatalogUserSetting CreateDashboardCatalogUserSetting()
        {
            return new DashboardCatalogUserSetting();
        }

        /// <summary>
        /// Creates the dashboard catalog user settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogUserSettings CreateDashboardCatalogUserSettings(DataObjectBase parent)
        {
            return new DashboardCatalogUserSettings(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog user setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DashboardCatalogUserSettingHistory CreateDashboardCatalogUserSettingHistory(DataObjectBase parent)
        {
            return new DashboardCatalogUserSettingHistory(parent);
        }

        /// <summary>
        /// Creates the dashboard catalog user setting histories.
        /// </summary>
        protected internal virtual DashboardCatalogUserSettingHistories CreateDashboardCatalogUserSettingHistories()
        {
            return new DashboardCatalogUserSettingHistories();
        }

        // DataLinkModelPreferredRoles

        /// <summary>
        /// Creates the data link model preferred role.
        /// </summary>
        protected internal virtual DataLinkModelPreferredRole CreateDataLinkModelPreferredRole()
        {
            return new DataLinkModelPreferredRole();
        }

        /// <summary>
        /// Creates the data link model preferred roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelPreferredRoles CreateDataLinkModelPreferredRoles(DataObjectBase parent)
        {
            return new DataLinkModelPreferredRoles(parent);
        }

        /// <summary>
        /// Creates the data link model preferred role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelPreferredRoleHistory CreateDataLinkModelPreferredRoleHistory(DataObjectBase parent)
        {
            return new DataLinkModelPreferredRoleHistory(parent);
        }

        /// <summary>
        /// Creates the data link model preferred role histories.
        /// </summary>
        protected internal virtual DataLinkModelPreferredRoleHistories CreateDataLinkModelPreferredRoleHistories()
        {
            return new DataLinkModelPreferredRoleHistories();
        }

        // DataLinkModelRoles

        /// <summary>
        /// Creates the data link model role.
        /// </summary>
        protected internal virtual DataLinkModelRole CreateDataLinkModelRole()
        {
            return new DataLinkModelRole();
        }

        /// <summary>
        /// Creates the data link model roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelRoles CreateDataLinkModelRoles(DataObjectBase parent)
        {
            return new DataLinkModelRoles(parent);
        }

        /// <summary>
        /// Creates the data link model role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelRoleHistory CreateDataLinkModelRoleHistory(DataObjectBase parent)
        {
            return new DataLinkModelRoleHistory(parent);
        }

        /// <summary>
        /// Creates the data link model role histories.
        /// </summary>
        protected internal virtual DataLinkModelRoleHistories CreateDataLinkModelRoleHistories()
        {
            return new DataLinkModelRoleHistories();
        }

        // DataLinkModelRoleAuthorizationObjects

        /// <summary>
        /// Creates the data link model role authorization object.
        /// </summary>
        protected internal virtual DataLinkModelRoleAuthorizationObject CreateDataLinkModelRoleAuthorizationObject()
        {
            return new DataLinkModelRoleAuthorizationObject();
        }

        /// <summary>
        /// Creates the data link model role authorization objects.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelRoleAuthorizationObjects CreateDataLinkModelRoleAuthorizationObjects(DataObjectBase parent)
        {
            return new DataLinkModelRoleAuthorizationObjects(parent);
        }

        /// <summary>
        /// Creates the data link model role authorization object history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelRoleAuthorizationObjectHistory CreateDataLinkModelRoleAuthorizationObjectHistory(DataObjectBase parent)
        {
            return new DataLinkModelRoleAuthorizationObjectHistory(parent);
        }

        /// <summary>
        /// Creates the data link model role authorization object histories.
        /// </summary>
        protected internal virtual DataLinkModelRoleAuthorizationObjectHistories CreateDataLinkModelRoleAuthorizationObjectHistories()
        {
            return new DataLinkModelRoleAuthorizationObjectHistories();
        }

        // DataLinkModelRolePermissions

        /// <summary>
        /// Creates the data link model role permission.
        /// </summary>
        protected internal virtual DataLinkModelRolePermission CreateDataLinkModelRolePermission()
        {
            return new DataLinkModelRolePermission();
        }

        /// <summary>
        /// Creates the data link model role permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelRolePermissions CreateDataLinkModelRolePermissions(DataObjectBase parent)
        {
            return new DataLinkModelRolePermissions(parent);
        }

        /// <summary>
        /// Creates the data link model role permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelRolePermissionHistory CreateDataLinkModelRolePermissionHistory(DataObjectBase parent)
        {
            return new DataLinkModelRolePermissionHistory(parent);
        }

        /// <summary>
        /// Creates the data link model role permission histories.
        /// </summary>
        protected internal virtual DataLinkModelRolePermissionHistories CreateDataLinkModelRolePermissionHistories()
        {
            return new DataLinkModelRolePermissionHistories();
        }

        // DataLinkModelRoleSettings

        /// <summary>
        /// Creates the data link model role setting.
        /// </summary>
        protected internal virtual DataLinkModelRoleSetting CreateDataLinkModelRoleSetting()
        {
            return new DataLinkModelRoleSetting();
        }

        /// <summary>
        /// Creates the data link model role settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelRoleSettings CreateDataLinkModelRoleSettings(DataObjectBase parent)
        {
            return new DataLinkModelRoleSettings(parent);
        }

        /// <summary>
        /// Creates the data link model role setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelRoleSettingHistory CreateDataLinkModelRoleSettingHistory(DataObjectBase parent)
        {
            return new DataLinkModelRoleSettingHistory(parent);
        }

        /// <summary>
        /// Creates the data link model role setting histories.
        /// </summary>
        protected internal virtual DataLinkModelRoleSettingHistories CreateDataLinkModelRoleSettingHistories()
        {
            return new DataLinkModelRoleSettingHistories();
        }

        // DataLinkModelUserPermissions

        /// <summary>
        /// Creates the data link model user permission.
        /// </summary>
        protected internal virtual DataLinkModelUserPermission CreateDataLinkModelUserPermission()
        {
            return new DataLinkModelUserPermission();
        }

        /// <summary>
        /// Creates the data link model user permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelUserPermissions CreateDataLinkModelUserPermissions(DataObjectBase parent)
        {
            return new DataLinkModelUserPermissions(parent);
        }

        /// <summary>
        /// Creates the data link model user permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelUserPermissionHistory CreateDataLinkModelUserPermissionHistory(DataObjectBase parent)
        {
            return new DataLinkModelUserPermissionHistory(parent);
        }

        /// <summary>
        /// Creates the data link model user permission histories.
        /// </summary>
        protected internal virtual DataLinkModelUserPermissionHistories CreateDataLinkModelUserPermissionHistories()
        {
            return new DataLinkModelUserPermissionHistories();
        }

        // DataLinkModelUserSettings

        /// <summary>
        /// Creates the data link model user setting.
        /// </summary>
        protected internal virtual DataLinkModelUserSetting CreateDataLinkModelUserSetting()
        {
            return new DataLinkModelUserSetting();
        }

        /// <summary>
        /// Creates the data link model user settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelUserSettings CreateDataLinkModelUserSettings(DataObjectBase parent)
        {
            return new DataLinkModelUserSettings(parent);
        }

        /// <summary>
        /// Creates the data link model user setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual DataLinkModelUserSettingHistory CreateDataLinkModelUserSettingHistory(DataObjectBase parent)
        {
            return new DataLinkModelUserSettingHistory(parent);
        }

        /// <summary>
        /// Creates the data link model user setting histories.
        /// </summary>
        protected internal virtual DataLinkModelUserSettingHistories CreateDataLinkModelUserSettingHistories()
        {
            return new DataLinkModelUserSettingHistories();
        }

        // ModelingModelPreferredRoles

        /// <summary>
        /// Creates the modeling model preferred role.
        /// </summary>
        protected internal virtual ModelingModelPreferredRole CreateModelingModelPreferredRole()
        {
            return new ModelingModelPreferredRole();
        }

        /// <summary>
        /// Creates the modeling model preferred roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelPreferredRoles CreateModelingModelPreferredRoles(DataObjectBase parent)
        {
            return new ModelingModelPreferredRoles(parent);
        }

        /// <summary>
        /// Creates the modeling model preferred role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelPreferredRoleHistory CreateModelingModelPreferredRoleHistory(DataObjectBase parent)
        {
            return new ModelingModelPreferredRoleHistory(parent);
        }

        /// <summary>
        /// Creates the modeling model preferred role histories.
        /// </summary>
        protected internal virtual ModelingModelPreferredRoleHistories CreateModelingModelPreferredRoleHistories()
        {
            return new ModelingModelPreferredRoleHistories();
        }

        // ModelingModelRoles

        /// <summary>
        /// Creates the modeling model role.
        /// </summary>
        protected internal virtual ModelingModelRole CreateModelingModelRole()
        {
            return new ModelingModelRole();
        }

        /// <summary>
        /// Creates the modeling model roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelRoles CreateModelingModelRoles(DataObjectBase parent)
        {
            return new ModelingModelRoles(parent);
        }

        /// <summary>
        /// Creates the modeling model role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelRoleHistory CreateModelingModelRoleHistory(DataObjectBase parent)
        {
            return new ModelingModelRoleHistory(parent);
        }

        /// <summary>
        /// Creates the modeling model role histories.
        /// </summary>
        protected internal virtual ModelingModelRoleHistories CreateModelingModelRoleHistories()
        {
            return new ModelingModelRoleHistories();
        }

        // ModelingModelRoleAuthorizationObjects

        /// <summary>
        /// Creates the modeling model role authorization object.
        /// </summary>
        protected internal virtual ModelingModelRoleAuthorizationObject CreateModelingModelRoleAuthorizationObject()
        {
            return new ModelingModelRoleAuthorizationObject();
        }

        /// <summary>
        /// Creates the modeling model role authorization objects.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelRoleAuthorizationObjects CreateModelingModelRoleAuthorizationObjects(DataObjectBase parent)
        {
            return new ModelingModelRoleAuthorizationObjects(parent);
        }

        /// <summary>
        /// Creates the modeling model role authorization object history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelRoleAuthorizationObjectHistory CreateModelingModelRoleAuthorizationObjectHistory(DataObjectBase parent)
        {
            return new ModelingModelRoleAuthorizationObjectHistory(parent);
        }

        /// <summary>
        /// Creates the modeling model role authorization object histories.
        /// </summary>
        protected internal virtual ModelingModelRoleAuthorizationObjectHistories CreateModelingModelRoleAuthorizationObjectHistories()
        {
            return new ModelingModelRoleAuthorizationObjectHistories();
        }

        // ModelingModelRolePermissions

        /// <summary>
        /// Creates the modeling model role permission.
        /// </summary>
        protected internal virtual ModelingModelRolePermission CreateModelingModelRolePermission()
        {
            return new ModelingModelRolePermission();
        }

        /// <summary>
        /// Creates the modeling model role permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelRolePermissions CreateModelingModelRolePermissions(DataObjectBase parent)
        {
            return new ModelingModelRolePermissions(parent);
        }

        /// <summary>
        /// Creates the modeling model role permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelRolePermissionHistory CreateModelingModelRolePermissionHistory(DataObjectBase parent)
        {
            return new ModelingModelRolePermissionHistory(parent);
        }

        /// <summary>
        /// Creates the modeling model role permission histories.
        /// </summary>
        protected internal virtual ModelingModelRolePermissionHistories CreateModelingModelRolePermissionHistories()
        {
            return new ModelingModelRolePermissionHistories();
        }

        // ModelingModelRoleSettings

        /// <summary>
        /// Creates the modeling model role setting.
        /// </summary>
        protected internal virtual ModelingModelRoleSetting CreateModelingModelRoleSetting()
        {
            return new ModelingModelRoleSetting();
        }

        /// <summary>
        /// Creates the modeling model role settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelRoleSettings CreateModelingModelRoleSettings(DataObjectBase parent)
        {
            return new ModelingModelRoleSettings(parent);
        }

        /// <summary>
        /// Creates the modeling model role setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelRoleSettingHistory CreateModelingModelRoleSettingHistory(DataObjectBase parent)
        {
            return new ModelingModelRoleSettingHistory(parent);
        }

        /// <summary>
        /// Creates the modeling model role setting histories.
        /// </summary>
        protected internal virtual ModelingModelRoleSettingHistories CreateModelingModelRoleSettingHistories()
        {
            return new ModelingModelRoleSettingHistories();
        }

        // ModelingModelUserPermissions

        /// <summary>
        /// Creates the modeling model user permission.
        /// </summary>
        protected internal virtual ModelingModelUserPermission CreateModelingModelUserPermission()
        {
            return new ModelingModelUserPermission();
        }

        /// <summary>
        /// Creates the modeling model user permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelUserPermissions CreateModelingModelUserPermissions(DataObjectBase parent)
        {
            return new ModelingModelUserPermissions(parent);
        }

        /// <summary>
        /// Creates the modeling model user permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelUserPermissionHistory CreateModelingModelUserPermissionHistory(DataObjectBase parent)
        {
            return new ModelingModelUserPermissionHistory(parent);
        }

        /// <summary>
        /// Creates the modeling model user permission histories.
        /// </summary>
        protected internal virtual ModelingModelUserPermissionHistories CreateModelingModelUserPermissionHistories()
        {
            return new ModelingModelUserPermissionHistories();
        }

        // ModelingModelUserSettings

        /// <summary>
        /// Creates the modeling model user setting.
        /// </summary>
        protected internal virtual ModelingModelUserSetting CreateModelingModelUserSetting()
        {
            return new ModelingModelUserSetting();
        }

        /// <summary>
        /// Creates the modeling model user settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelUserSettings CreateModelingModelUserSettings(DataObjectBase parent)
        {
            return new ModelingModelUserSettings(parent);
        }

        /// <summary>
        /// Creates the modeling model user setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ModelingModelUserSettingHistory CreateModelingModelUserSettingHistory(DataObjectBase parent)
        {
            return new ModelingModelUserSettingHistory(parent);
        }

        /// <summary>
        /// Creates the modeling model user setting histories.
        /// </summary>
        protected internal virtual ModelingModelUserSettingHistories CreateModelingModelUserSettingHistories()
        {
            return new ModelingModelUserSettingHistories();
        }

        // Projects

        /// <summary>
        /// Creates the project.
        /// </summary>
        protected internal virtual Project CreateProject()
        {
            // This follows the same four-part pattern as the other groups: an item and a histories
            // collection without a parent, and a collection and a history entry with one.
            return new Project();
        }

        /// <summary>
        /// Creates the projects.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual Projects CreateProjects(DataObjectBase parent)
        {
            return new Projects(parent);
        }

        /// <summary>
        /// Creates the project history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectHistory CreateProjectHistory(DataObjectBase parent)
        {
            return new ProjectHistory(parent);
        }

        /// <summary>
        /// Creates the project histories.
        /// </summary>
        protected internal virtual ProjectHistories CreateProjectHistories()
        {
            return new ProjectHistories();
        }

        // ProjectContents

        /// <summary>
        /// Creates the project content.
        /// </summary>
        protected internal virtual ProjectContent CreateProjectContent()
        {
            return new ProjectContent();
        }

        /// <summary>
        /// Creates the project contents.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectContents CreateProjectContents(DataObjectBase parent)
        {
            return new ProjectContents(parent);
        }

        /// <summary>
        /// Creates the project content history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectContentHistory CreateProjectContentHistory(DataObjectBase parent)
        {
            return new ProjectContentHistory(parent);
        }

        /// <summary>
        /// Creates the project content histories.
        /// </summary>
        protected internal virtual ProjectContentHistories CreateProjectContentHistories()
        {
            return new ProjectContentHistories();
        }

        // ProjectContentTasks

        /// <summary>
        /// Creates the project content task.
        /// </summary>
        protected internal virtual ProjectContentTask CreateProjectContentTask()
        {
            return new ProjectContentTask();
        }

        /// <summary>
        /// Creates the project content tasks.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectContentTasks CreateProjectContentTasks(DataObjectBase parent)
        {
            return new ProjectContentTasks(parent);
        }

        /// <summary>
        /// Creates the project content task history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectContentTaskHistory CreateProjectContentTaskHistory(DataObjectBase parent)
        {
            return new ProjectContentTaskHistory(parent);
        }

        /// <summary>
        /// Creates the project content task histories.
        /// </summary>
        protected internal virtual ProjectContentTaskHistories CreateProjectContentTaskHistories()
        {
            return new ProjectContentTaskHistories();
        }

        // ProjectContentUpdates

        /// <summary>
        /// Creates the project content update.
        /// </summary>
        protected internal virtual ProjectContentUpdate CreateProjectContentUpdate()
        {
            return new ProjectContentUpdate();
        }

        /// <summary>
        /// Creates the project content updates.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectContentUpdates CreateProjectContentUpdates(DataObjectBase parent)
        {
            return new ProjectContentUpdates(parent);
        }

        /// <summary>
        /// Creates the project content update history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectContentUpdateHistory CreateProjectContentUpdateHistory(DataObjectBase parent)
        {
            return new ProjectContentUpdateHistory(parent);
        }

        /// <summary>
        /// Creates the project content update histories.
        /// </summary>
        protected internal virtual ProjectContentUpdateHistories CreateProjectContentUpdateHistories()
        {
            return new ProjectContentUpdateHistories();
        }

        // ProjectPreferredRoles

        /// <summary>
        /// Creates the project preferred role.
        /// </summary>
        protected internal virtual ProjectPreferredRole CreateProjectPreferredRole()
        {
            return new ProjectPreferredRole();
        }

        /// <summary>
        /// Creates the project preferred roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectPreferredRoles CreateProjectPreferredRoles(DataObjectBase parent)
        {
            return new ProjectPreferredRoles(parent);
        }

        /// <summary>
        /// Creates the project preferred role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectPreferredRoleHistory CreateProjectPreferredRoleHistory(DataObjectBase parent)
        {
            return new ProjectPreferredRoleHistory(parent);
        }

        /// <summary>
        /// Creates the project preferred role histories.
        /// </summary>
        protected internal virtual ProjectPreferredRoleHistories CreateProjectPreferredRoleHistories()
        {
            return new ProjectPreferredRoleHistories();
        }

        // ProjectRoles

        /// <summary>
        /// Creates the project role.
        /// </summary>
        protected internal virtual ProjectRole CreateProjectRole()
        {
            return new ProjectRole();
        }

        /// <summary>
        /// Creates the project roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectRoles CreateProjectRoles(DataObjectBase parent)
        {
            return new ProjectRoles(parent);
        }

        /// <summary>
        /// Creates the project role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectRoleHistory CreateProjectRoleHistory(DataObjectBase parent)
        {
            return new ProjectRoleHistory(parent);
        }

        /// <summary>
        /// Creates the project role histories.
        /// </summary>
        protected internal virtual ProjectRoleHistories CreateProjectRoleHistories()
        {
            return new ProjectRoleHistories();
        }

        // ProjectRoleAuthorizationObjects

        /// <summary>
        /// Creates the project role authorization object.
        /// </summary>
        protected internal virtual ProjectRoleAuthorizationObject CreateProjectRoleAuthorizationObject()
        {
            return new ProjectRoleAuthorizationObject();
        }

        /// <summary>
        /// Creates the project role authorization objects.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectRoleAuthorizationObjects CreateProjectRoleAuthorizationObjects(DataObjectBase parent)
        {
            return new ProjectRoleAuthorizationObjects(parent);
        }

        /// <summary>
        /// Creates the project role authorization object history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectRoleAuthorizationObjectHistory CreateProjectRoleAuthorizationObjectHistory(DataObjectBase parent)
        {
            return new ProjectRoleAuthorizationObjectHistory(parent);
        }

        /// <summary>
        /// Creates the project role authorization object histories.
        /// </summary>
        protected internal virtual ProjectRoleAuthorizationObjectHistories CreateProjectRoleAuthorizationObjectHistories()
        {
            return new ProjectRoleAuthorizationObjectHistories();
        }

        // ProjectRolePermissions

        /// <summary>
        /// Creates the project role permission.
        /// </summary>
        protected internal virtual ProjectRolePermission CreateProjectRolePermission()
        {
            return new ProjectRolePermission();
        }

        /// <summary>
        /// Creates the project role permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectRolePermissions CreateProjectRolePermissions(DataObjectBase parent)
        {
            return new ProjectRolePermissions(parent);
        }

        /// <summary>
        /// Creates the project role permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectRolePermissionHistory CreateProjectRolePermissionHistory(DataObjectBase parent)
        {
            return new ProjectRolePermissionHistory(parent);
        }

        /// <summary>
        /// Creates the project role permission histories.
        /// </summary>
        protected internal virtual ProjectRolePermissionHistories CreateProjectRolePermissionHistories()
        {
            return new ProjectRolePermissionHistories();
        }

        // ProjectRoleSettings

        /// <summary>
        /// Creates the project role setting.
        /// </summary>
        protected internal virtual ProjectRoleSetting CreateProjectRoleSetting()
        {
            return new ProjectRoleSetting();
        }

        /// <summary>
        /// Creates the project role settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectRoleSettings CreateProjectRoleSettings(DataObjectBase parent)
        {
            return new ProjectRoleSettings(parent);
        }

        /// <summary>
        /// Creates the project role setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectRoleSettingHistory CreateProjectRoleSettingHistory(DataObjectBase parent)
        {
            return new ProjectRoleSettingHistory(parent);
        }

        /// <summary>
        /// Creates the project role setting histories.
        /// </summary>
        protected internal virtual ProjectRoleSettingHistories CreateProjectRoleSettingHistories()
        {
            return new ProjectRoleSettingHistories();
        }

        // ProjectStatusTypes

        /// <summary>
        /// Creates the project status type.
        /// </summary>
        protected internal virtual ProjectStatusType CreateProjectStatusType()
        {
            // Status types have only an item and a collection here, with no history methods. Code
            // that expects a history for every metadata type has no factory step to call for this
            // one.
            return new ProjectStatusType();
        }

        /// <summary>
        /// Creates the project status types.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectStatusTypes CreateProjectStatusTypes(DataObjectBase parent)
        {
            // The parent is handed through unchecked, as in the other collection steps.
            return new ProjectStatusTypes(parent);
        }

        // ProjectUserPermissions

        /// <summary>
        /// Creates the project user permission.
        /// </summary>
        protected internal virtual ProjectUserPermission CreateProjectUserPermission()
        {
            return new ProjectUserPermission();
        }

        /// <summary>
        /// Creates the project user permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectUserPermissions CreateProjectUserPermissions(DataObjectBase parent)
        {
            return new ProjectUserPermissions(parent);
        }

        /// <summary>
        /// Creates the project user permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectUserPermissionHistory CreateProjectUserPermissionHistory(DataObjectBase parent)
        {
            return new ProjectUserPermissionHistory(parent);
        }

        /// <summary>
        /// Creates the project user permission histories.
        /// </summary>
        protected internal virtual ProjectUserPermissionHistories CreateProjectUserPermissionHistories()
        {
            return new ProjectUserPermissionHistories();
        }

        // ProjectUserSettings

        /// <summary>
        /// Creates the project user setting.
        /// </summary>
        protected internal virtual ProjectUserSetting CreateProjectUserSetting()
        {
            return new ProjectUserSetting();
        }

        /// <summary>
        /// Creates the project user settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectUserSettings CreateProjectUserSettings(DataObjectBase parent)
        {
            return new ProjectUserSettings(parent);
        }

        /// <summary>
        /// Creates the project user setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ProjectUserSettingHistory CreateProjectUserSettingHistory(DataObjectBase parent)
        {
            return new ProjectUserSettingHistory(parent);
        }

        /// <summary>
        /// Creates the project user setting histories.
        /// </summary>
        protected internal virtual ProjectUserSettingHistories CreateProjectUserSettingHistories()
        {
            return new ProjectUserSettingHistories();
        }

        // ReportingPreferredRoles

        /// <summary>
        /// Creates the reporting preferred role.
        /// </summary>
        protected internal virtual ReportingPreferredRole CreateReportingPreferredRole()
        {
            return new ReportingPreferredRole();
        }

        /// <summary>
        /// Creates the reporting preferred roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingPreferredRoles CreateReportingPreferredRoles(DataObjectBase parent)
        {
            return new ReportingPreferredRoles(parent);
        }

        /// <summary>
        /// Creates the reporting preferred role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingPreferredRoleHistory CreateReportingPreferredRoleHistory(DataObjectBase parent)
        {
            return new ReportingPreferredRoleHistory(parent);
        }

        /// <summary>
        /// Creates the reporting preferred role histories.
        /// </summary>
        protected internal virtual ReportingPreferredRoleHistories CreateReportingPreferredRoleHistories()
        {
            return new ReportingPreferredRoleHistories();
        }

        // ReportingRoles

        /// <summary>
        /// Creates the reporting role.
        /// </summary>
        protected internal virtual ReportingRole CreateReportingRole()
        {
            return new ReportingRole();
        }

        /// <summary>
        /// Creates the reporting roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingRoles CreateReportingRoles(DataObjectBase parent)
        {
            return new ReportingRoles(parent);
        }

        /// <summary>
        /// Creates the reporting role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingRoleHistory CreateReportingRoleHistory(DataObjectBase parent)
        {
            return new ReportingRoleHistory(parent);
        }

        /// <summary>
        /// Creates the reporting role histories.
        /// </summary>
        protected internal virtual ReportingRoleHistories CreateReportingRoleHistories()
        {
            return new ReportingRoleHistories();
        }

        // ReportingRoleAuthorizationObjects

        /// <summary>
        /// Creates the reporting role authorization object.
        /// </summary>
        protected internal virtual ReportingRoleAuthorizationObject CreateReportingRoleAuthorizationObject()
        {
            return new ReportingRoleAuthorizationObject();
        }

        /// <summary>
        /// Creates the reporting role authorization objects.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingRoleAuthorizationObjects CreateReportingRoleAuthorizationObjects(DataObjectBase parent)
        {
            return new ReportingRoleAuthorizationObjects(parent);
        }

        /// <summary>
        /// Creates the reporting role authorization object history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingRoleAuthorizationObjectHistory CreateReportingRoleAuthorizationObjectHistory(DataObjectBase parent)
        {
            return new ReportingRoleAuthorizationObjectHistory(parent);
        }

        /// <summary>
        /// Creates the reporting role authorization object histories.
        /// </summary>
        protected internal virtual ReportingRoleAuthorizationObjectHistories CreateReportingRoleAuthorizationObjectHistories()
        {
            return new ReportingRoleAuthorizationObjectHistories();
        }

        // ReportingRolePermissions

        /// <summary>
        /// Creates the reporting role permission.
        /// </summary>
        protected internal virtual ReportingRolePermission CreateReportingRolePermission()
        {
            return new ReportingRolePermission();
        }

        /// <summary>
        /// Creates the reporting role permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingRolePermissions CreateReportingRolePermissions(DataObjectBase parent)
        {
            return new ReportingRolePermissions(parent);
        }

        /// <summary>
        /// Creates the reporting role permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingRolePermissionHistory CreateReportingRolePermissionHistory(DataObjectBase parent)
        {
            return new ReportingRolePermissionHistory(parent);
        }

        /// <summary>
        /// Creates the reporting role permission histories.
        /// </summary>
        protected internal virtual ReportingRolePermissionHistories CreateReportingRolePermissionHistories()
        {
            return new ReportingRolePermissionHistories();
        }

        // ReportingRoleSettings

        /// <summary>
        /// Creates the reporting role setting.
        /// </summary>
        protected internal virtual ReportingRoleSetting CreateReportingRoleSetting()
        {
            return new ReportingRoleSetting();
        }

        /// <summary>
        /// Creates the reporting role settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingRoleSettings CreateReportingRoleSettings(DataObjectBase parent)
        {
            return new ReportingRoleSettings(parent);
        }

        /// <summary>
        /// Creates the reporting role setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingRoleSettingHistory CreateReportingRoleSettingHistory(DataObjectBase parent)
        {
            return new ReportingRoleSettingHistory(parent);
        }

        /// <summary>
        /// Creates the reporting role setting histories.
        /// </summary>
        protected internal virtual ReportingRoleSettingHistories CreateReportingRoleSettingHistories()
        {
            return new ReportingRoleSettingHistories();
        }

        // ReportingUserPermissions

        /// <summary>
        /// Creates the reporting user permission.
        /// </summary>
        protected internal virtual ReportingUserPermission CreateReportingUserPermission()
        {
            return new ReportingUserPermission();
        }

        /// <summary>
        /// Creates the reporting user permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingUserPermissions CreateReportingUserPermissions(DataObjectBase parent)
        {
            return new ReportingUserPermissions(parent);
        }

        /// <summary>
        /// Creates the reporting user permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingUserPermissionHistory CreateReportingUserPermissionHistory(DataObjectBase parent)
        {
            return new ReportingUserPermissionHistory(parent);
        }

        /// <summary>
        /// Creates the reporting user permission histories.
        /// </summary>
        protected internal virtual ReportingUserPermissionHistories CreateReportingUserPermissionHistories()
        {
            return new ReportingUserPermissionHistories();
        }

        // ReportingUserSettings

        /// <summary>
        /// Creates the reporting user setting.
        /// </summary>
        protected internal virtual ReportingUserSetting CreateReportingUserSetting()
        {
            return new ReportingUserSetting();
        }

        /// <summary>
        /// Creates the reporting user settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingUserSettings CreateReportingUserSettings(DataObjectBase parent)
        {
            return new ReportingUserSettings(parent);
        }

        /// <summary>
        /// Creates the reporting user setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual ReportingUserSettingHistory CreateReportingUserSettingHistory(DataObjectBase parent)
        {
            return new ReportingUserSettingHistory(parent);
        }

        /// <summary>
        /// Creates the reporting user setting histories.
        /// </summary>
        protected internal virtual ReportingUserSettingHistories CreateReportingUserSettingHistories()
        {
            return new ReportingUserSettingHistories();
        }

        // Settings

        /// <summary>
        /// Creates the setting.
        /// </summary>
        protected internal virtual Setting CreateSetting()
        {
            return new Setting();
        }

        /// <summary>
        /// Creates the settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual Settings CreateSettings(DataObjectBase parent)
        {
            return new Settings(parent);
        }

        /// <summary>
        /// Creates the setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual SettingHistory CreateSettingHistory(DataObjectBase parent)
        {
            return new SettingHistory(parent);
        }

        /// <summary>
        /// Creates the setting histories.
        /// </summary>
        protected internal virtual SettingHistories CreateSettingHistories()
        {
            return new SettingHistories();
        }

        // SettingAuthenticationLevels

        /// <summary>
        /// Creates the setting authentication level.
        /// </summary>
        protected internal virtual SettingAuthenticationLevel CreateSettingAuthenticationLevel()
        {
            // Authentication levels, data types and setting types have only an item and a
            // collection, with no history steps in this factory.
            return new SettingAuthenticationLevel();
        }

        /// <summary>
        /// Creates the setting authentication levels.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual SettingAuthenticationLevels CreateSettingAuthenticationLevels(DataObjectBase parent)
        {
            return new SettingAuthenticationLevels(parent);
        }

        // SettingDataTypes

        /// <summary>
        /// Creates the setting data type.
        /// </summary>
        protected internal virtual SettingDataType CreateSettingDataType()
        {
            return new SettingDataType();
        }

        /// <summary>
        /// Creates the setting data types.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual SettingDataTypes CreateSettingDataTypes(DataObjectBase parent)
        {
            return new SettingDataTypes(parent);
        }

        // SettingTypes

        /// <summary>
        /// Creates the setting type.
        /// </summary>
        protected internal virtual SettingType CreateSettingType()
        {
            return new SettingType();
        }

        /// <summary>
        /// Creates the setting types.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual SettingTypes CreateSettingTypes(DataObjectBase parent)
        {
            return new SettingTypes(parent);
        }

        // SettingValues

        /// <summary>
        /// Creates the setting value.
        /// </summary>
        protected internal virtual SettingValue CreateSettingValue()
        {
            // Setting values again get the full set, with a history entry and a histories
            // collection, unlike the lookup-style setting groups just above.
            return new SettingValue();
        }

        /// <summary>
        /// Creates the setting values.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual SettingValues CreateSettingValues(DataObjectBase parent)
        {
            return new SettingValues(parent);
        }

        /// <summary>
        /// Creates the setting value history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual SettingValueHistory CreateSettingValueHistory(DataObjectBase parent)
        {
            return new SettingValueHistory(parent);
        }

        /// <summary>
        /// Creates the setting value histories.
        /// </summary>
        protected internal virtual SettingValueHistories CreateSettingValueHistories()
        {
            return new SettingValueHistories();
        }

        // VisualFrameworkPreferredRoles

        /// <summary>
        /// Creates the visual framework preferred role.
        /// </summary>
        protected internal virtual VisualFrameworkPreferredRole CreateVisualFrameworkPreferredRole()
        {
            return new VisualFrameworkPreferredRole();
        }

        /// <summary>
        /// Creates the visual framework preferred roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkPreferredRoles CreateVisualFrameworkPreferredRoles(DataObjectBase parent)
        {
            return new VisualFrameworkPreferredRoles(parent);
        }

        /// <summary>
        /// Creates the visual framework preferred role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkPreferredRoleHistory CreateVisualFrameworkPreferredRoleHistory(DataObjectBase parent)
        {
            return new VisualFrameworkPreferredRoleHistory(parent);
        }

        /// <summary>
        /// Creates the visual framework preferred role histories.
        /// </summary>
        protected internal virtual VisualFrameworkPreferredRoleHistories CreateVisualFrameworkPreferredRoleHistories()
        {
            return new VisualFrameworkPreferredRoleHistories();
        }

        // VisualFrameworkRoles

        /// <summary>
        /// Creates the visual framework role.
        /// </summary>
        protected internal virtual VisualFrameworkRole CreateVisualFrameworkRole()
        {
            return new VisualFrameworkRole();
        }

        /// <summary>
        /// Creates the visual framework roles.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkRoles CreateVisualFrameworkRoles(DataObjectBase parent)
        {
            return new VisualFrameworkRoles(parent);
        }

        /// <summary>
        /// Creates the visual framework role history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkRoleHistory CreateVisualFrameworkRoleHistory(DataObjectBase parent)
        {
            return new VisualFrameworkRoleHistory(parent);
        }

        /// <summary>
        /// Creates the visual framework role histories.
        /// </summary>
        protected internal virtual VisualFrameworkRoleHistories CreateVisualFrameworkRoleHistories()
        {
            return new VisualFrameworkRoleHistories();
        }

        // VisualFrameworkRoleAuthorizationObjects

        /// <summary>
        /// Creates the visual framework role authorization object.
        /// </summary>
        protected internal virtual VisualFrameworkRoleAuthorizationObject CreateVisualFrameworkRoleAuthorizationObject()
        {
            return new VisualFrameworkRoleAuthorizationObject();
        }

        /// <summary>
        /// Creates the visual framework role authorization objects.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkRoleAuthorizationObjects CreateVisualFrameworkRoleAuthorizationObjects(DataObjectBase parent)
        {
            return new VisualFrameworkRoleAuthorizationObjects(parent);
        }

        /// <summary>
        /// Creates the visual framework role authorization object history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkRoleAuthorizationObjectHistory CreateVisualFrameworkRoleAuthorizationObjectHistory(DataObjectBase parent)
        {
            return new VisualFrameworkRoleAuthorizationObjectHistory(parent);
        }

        /// <summary>
        /// Creates the visual framework role authorization object histories.
        /// </summary>
        protected internal virtual VisualFrameworkRoleAuthorizationObjectHistories CreateVisualFrameworkRoleAuthorizationObjectHistories()
        {
            return new VisualFrameworkRoleAuthorizationObjectHistories();
        }

        // VisualFrameworkRolePermissions

        /// <summary>
        /// Creates the visual framework role permission.
        /// </summary>
        protected internal virtual VisualFrameworkRolePermission CreateVisualFrameworkRolePermission()
        {
            return new VisualFrameworkRolePermission();
        }

        /// <summary>
        /// Creates the visual framework role permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkRolePermissions CreateVisualFrameworkRolePermissions(DataObjectBase parent)
        {
            return new VisualFrameworkRolePermissions(parent);
        }

        /// <summary>
        /// Creates the visual framework role permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkRolePermissionHistory CreateVisualFrameworkRolePermissionHistory(DataObjectBase parent)
        {
            return new VisualFrameworkRolePermissionHistory(parent);
        }

        /// <summary>
        /// Creates the visual framework role permission histories.
        /// </summary>
        protected internal virtual VisualFrameworkRolePermissionHistories CreateVisualFrameworkRolePermissionHistories()
        {
            return new VisualFrameworkRolePermissionHistories();
        }

        // VisualFrameworkRoleSettings

        /// <summary>
        /// Creates the visual framework role setting.
        /// </summary>
        protected internal virtual VisualFrameworkRoleSetting CreateVisualFrameworkRoleSetting()
        {
            return new VisualFrameworkRoleSetting();
        }

        /// <summary>
        /// Creates the visual framework role settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkRoleSettings CreateVisualFrameworkRoleSettings(DataObjectBase parent)
        {
            return new VisualFrameworkRoleSettings(parent);
        }

        /// <summary>
        /// Creates the visual framework role setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkRoleSettingHistory CreateVisualFrameworkRoleSettingHistory(DataObjectBase parent)
        {
            return new VisualFrameworkRoleSettingHistory(parent);
        }

        /// <summary>
        /// Creates the visual framework role setting histories.
        /// </summary>
        protected internal virtual VisualFrameworkRoleSettingHistories CreateVisualFrameworkRoleSettingHistories()
        {
            return new VisualFrameworkRoleSettingHistories();
        }

        // VisualFrameworkUserPermissions

        /// <summary>
        /// Creates the visual framework user permission.
        /// </summary>
        protected internal virtual VisualFrameworkUserPermission CreateVisualFrameworkUserPermission()
        {
            return new VisualFrameworkUserPermission();
        }

        /// <summary>
        /// Creates the visual framework user permissions.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkUserPermissions CreateVisualFrameworkUserPermissions(DataObjectBase parent)
        {
            return new VisualFrameworkUserPermissions(parent);
        }

        /// <summary>
        /// Creates the visual framework user permission history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkUserPermissionHistory CreateVisualFrameworkUserPermissionHistory(DataObjectBase parent)
        {
            return new VisualFrameworkUserPermissionHistory(parent);
        }

        /// <summary>
        /// Creates the visual framework user permission histories.
        /// </summary>
        protected internal virtual VisualFrameworkUserPermissionHistories CreateVisualFrameworkUserPermissionHistories()
        {
            return new VisualFrameworkUserPermissionHistories();
        }

        // VisualFrameworkUserSettings

        /// <summary>
        /// Creates the visual framework user setting.
        /// </summary>
        protected internal virtual VisualFrameworkUserSetting CreateVisualFrameworkUserSetting()
        {
            return new VisualFrameworkUserSetting();
        }

        /// <summary>
        /// Creates the visual framework user settings.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkUserSettings CreateVisualFrameworkUserSettings(DataObjectBase parent)
        {
            return new VisualFrameworkUserSettings(parent);
        }

        /// <summary>
        /// Creates the visual framework user setting history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual VisualFrameworkUserSettingHistory CreateVisualFrameworkUserSettingHistory(DataObjectBase parent)
        {
            return new VisualFrameworkUserSettingHistory(parent);
        }

        /// <summary>
        /// Creates the visual framework user setting histories.
        /// </summary>
        protected internal virtual VisualFrameworkUserSettingHistories CreateVisualFrameworkUserSettingHistories()
        {
            return new VisualFrameworkUserSettingHistories();
        }

        // XMLTypes

        /// <summary>
        /// Creates the XML type.
        /// </summary>
        protected internal virtual XMLType CreateXMLType()
        {
            // XML types get the full set of four steps, unlike the status and setting lookup
            // groups.
            return new XMLType();
        }

        /// <summary>
        /// Creates the XML types.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual XMLTypes CreateXMLTypes(DataObjectBase parent)
        {
            return new XMLTypes(parent);
        }

        /// <summary>
        /// Creates the XML type history.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal virtual XMLTypeHistory CreateXMLTypeHistory(DataObjectBase parent)
        {
            return new XMLTypeHistory(parent);
        }

        /// <summary>
        /// Creates the XML type histories.
        /// </summary>
        protected internal virtual XMLTypeHistories CreateXMLTypeHistories()
        {
            return new XMLTypeHistories();
        }

        #endregion
    }
}
