/*
 * Builds dashboard-framework metadata objects, offering for most object kinds a single object, a
 * collection bound to a parent, a history object bound to a parent, and a history container with
 * no parent. Every method is virtual and only calls the matching constructor with new, so each
 * call yields a fresh instance and nothing is cached or shared between calls. The parent argument
 * is handed to the constructor unchanged, with no null check in this class. A derived factory can
 * override any single method to supply its own subtype while the remaining methods keep the
 * default construction.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Creates the dashboard framework objects, their collections and their history objects.
    /// </summary>
    public class ClassFactoryDashboardFramework
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClassFactoryDashboardFramework" /> class.
        /// </summary>
        protected internal ClassFactoryDashboardFramework()
        {
        }

        /// <summary>
        /// The single object is constructed with no arguments, so any link to a parent, collection
        /// or repository cannot come from this method and has to be made after it returns.
        /// </summary>
        protected internal virtual ContentProvider CreateContentProvider()
        {
            // The new expression never yields null, so this default always returns an instance; a
            // null result could come only from an override.
            return new ContentProvider();
        }

        /// <summary>
        /// The collection receives its owning object as parent; null is not rejected here, so
        /// whether a parentless collection is allowed is left to the ContentProviders constructor,
        /// which passes it to its base.
        /// </summary>
        protected internal virtual ContentProviders CreateContentProviders( DataObjectBase parent )
        {
            return new ContentProviders( parent );
        }

        /// <summary>
        /// ContentProviderHistory forwards the parent to its HistoryBase constructor, and its
        /// IDProvider getter calls OnAccess before reading the value from the raw data, so the
        /// parent given here is the one that history object keeps.
        /// </summary>
        protected internal virtual ContentProviderHistory CreateContentProviderHistory( DataObjectBase parent )
        {
            return new ContentProviderHistory( parent );
        }

        /// <summary>
        /// Unlike the single history object, the container is built without arguments; the
        /// Repository and Parent that ContentProviderHistories reads in CreateHistory are not
        /// supplied by this method.
        /// </summary>
        protected internal virtual ContentProviderHistories CreateContentProviderHistories()
        {
            return new ContentProviderHistories();
        }

        /// <summary>
        /// Dashboards use the same four-method pattern: object, parent-bound collection,
        /// parent-bound history, and parameterless history container.
        /// </summary>
        protected internal virtual Dashboard CreateDashboard()
        {
            return new Dashboard();
        }

        /// <summary>
        /// Each call gives a separate Dashboards instance even for the same parent, so two calls
        /// never share members through this factory.
        /// </summary>
        protected internal virtual Dashboards CreateDashboards( DataObjectBase parent )
        {
            return new Dashboards( parent );
        }

        protected internal virtual DashboardHistory CreateDashboardHistory( DataObjectBase parent )
        {
            return new DashboardHistory( parent );
        }

        protected internal virtual DashboardHistories CreateDashboardHistories()
        {
            return new DashboardHistories();
        }

        /// <summary>
        /// Catalog objects follow the same four-method pattern, and each method can be overridden
        /// on its own.
        /// </summary>
        protected internal virtual DashboardCatalog CreateDashboardCatalog()
        {
            return new DashboardCatalog();
        }

        protected internal virtual DashboardCatalogs CreateDashboardCatalogs( DataObjectBase parent )
        {
            return new DashboardCatalogs( parent );
        }

        /// <summary>
        /// DashboardCatalogHistory exposes read-only values such as Name, UpgradeVersion and
        /// IsProjectContentProtected, each read from the raw data after OnAccess, with the parent
        /// set through the constructor called here.
        /// </summary>
        protected internal virtual DashboardCatalogHistory CreateDashboardCatalogHistory( DataObjectBase parent )
        {
            return new DashboardCatalogHistory( parent );
        }

        protected internal virtual DashboardCatalogHistories CreateDashboardCatalogHistories()
        {
            return new DashboardCatalogHistories();
        }

        /// <summary>
        /// DashboardCollapsingDirectionType has only an object method and a collection method; this
        /// factory offers no history object or history container for this kind.
        /// </summary>
        protected internal virtual DashboardCollapsingDirectionType CreateDashboardCollapsingDirectionType()
        {
            return new DashboardCollapsingDirectionType();
        }

        /// <summary>
        /// The collection of collapsing direction types takes a parent like the other collections,
        /// even though no history counterpart exists for it here.
        /// </summary>
        protected internal virtual DashboardCollapsingDirectionTypes CreateDashboardCollapsingDirectionTypes( DataObjectBase parent )
        {
            return new DashboardCollapsingDirectionTypes( parent );
        }

        /// <summary>
        /// Folder objects return to the full four-method pattern.
        /// </summary>
        protected internal virtual DashboardFolder CreateDashboardFolder()
        {
            return new DashboardFolder();
        }

        protected internal virtual DashboardFolders CreateDashboardFolders( DataObjectBase parent )
        {
            return new DashboardFolders( parent );
        }

        protected internal virtual DashboardFolderHistory CreateDashboardFolderHistory( DataObjectBase parent )
        {
            return new DashboardFolderHistory( parent );
        }

        protected internal virtual DashboardFolderHistories CreateDashboardFolderHistories()
        {
            return new DashboardFolderHistories();
        }

        /// <summary>
        /// Folder role permissions get their own four methods, separate from the folder ones, so
        /// overriding folder creation does not change how permissions are built.
        /// </summary>
        protected internal virtual DashboardFolderRolePermission CreateDashboardFolderRolePermission()
        {
            return new DashboardFolderRolePermission();
        }

        protected internal virtual DashboardFolderRolePermissions CreateDashboardFolderRolePermissions( DataObjectBase parent )
        {
            return new DashboardFolderRolePermissions( parent );
        }

        protected internal virtual DashboardFolderRolePermissionHistory CreateDashboardFolderRolePermissionHistory( DataObjectBase parent )
        {
            return new DashboardFolderRolePermissionHistory( parent );
        }

        protected internal virtual DashboardFolderRolePermissionHistories CreateDashboardFolderRolePermissionHistories()
        {
            return new DashboardFolderRolePermissionHistories();
        }

        /// <summary>
        /// Folder user permissions mirror the role permission methods above, with their own object,
        /// collection, history and history container types.
        /// </summary>
        protected internal virtual DashboardFolderUserPermission CreateDashboardFolderUserPermission()
        {
            return new DashboardFolderUserPermission();
        }

        protected internal virtual DashboardFolderUserPermissions CreateDashboardFolderUserPermissions( DataObjectBase parent )
        {
            return new DashboardFolderUserPermissions( parent );
        }

        protected internal virtual DashboardFolderUserPermissionHistory CreateDashboardFolderUserPermissionHistory( DataObjectBase parent )
        {
            return new DashboardFolderUserPermissionHistory( parent );
        }

        protected internal virtual DashboardFolderUserPermissionHistories CreateDashboardFolderUserPermissionHistories()
        {
            return new DashboardFolderUserPermissionHistories();
        }

        /// <summary>
        /// Layouts follow the same pattern; for example, a subclass overriding only
        /// CreateDashboardLayouts still gets plain DashboardLayout instances from
        /// CreateDashboardLayout.
        /// </summary>
        protected internal virtual DashboardLayout CreateDashboardLayout()
        {
            return new DashboardLayout();
        }

        protected internal virtual DashboardLayouts CreateDashboardLayouts( DataObjectBase parent )
        {
            return new DashboardLayouts( parent );
        }

        protected internal virtual DashboardLayoutHistory CreateDashboardLayoutHistory( DataObjectBase parent )
        {
            return new DashboardLayoutHistory( parent );
        }

        protected internal virtual DashboardLayoutHistories CreateDashboardLayoutHistories()
        {
            return new DashboardLayoutHistories();
        }

        /// <summary>
        /// Dashboard-level role permissions are created separately from the folder-level ones
        /// above, each kind with its own four methods.
        /// </summary>
        protected internal virtual DashboardRolePermission CreateDashboardRolePermission()
        {
            return new DashboardRolePermission();
        }

        protected internal virtual DashboardRolePermissions CreateDashboardRolePermissions( DataObjectBase parent )
        {
            return new DashboardRolePermissions( parent );
        }

        protected internal virtual DashboardRolePermissionHistory CreateDashboardRolePermissionHistory( DataObjectBase parent )
        {
            return new DashboardRolePermissionHistory( parent );
        }

        protected internal virtual DashboardRolePermissionHistories CreateDashboardRolePermissionHistories()
        {
            return new DashboardRolePermissionHistories();
        }

        /// <summary>
        /// Themes use the same four-method pattern with no extra setup beyond the constructor call.
        /// </summary>
        protected internal virtual DashboardTheme CreateDashboardTheme()
        {
            return new DashboardTheme();
        }

        protected internal virtual DashboardThemes CreateDashboardThemes( DataObjectBase parent )
        {
            return new DashboardThemes( parent );
        }

        protected internal virtual DashboardThemeHistory CreateDashboardThemeHistory( DataObjectBase parent )
        {
            return new DashboardThemeHistory( parent );
        }

        protected internal virtual DashboardThemeHistories CreateDashboardThemeHistories()
        {
            return new DashboardThemeHistories();
        }

        /// <summary>
        /// Dashboard user permissions mirror the dashboard role permission methods, with their own
        /// set of four types.
        /// </summary>
        protected internal virtual DashboardUserPermission CreateDashboardUserPermission()
        {
            return new DashboardUserPermission();
        }

        protected internal virtual DashboardUserPermissions CreateDashboardUserPermissions( DataObjectBase parent )
        {
            return new DashboardUserPermissions( parent );
        }

        protected internal virtual DashboardUserPermissionHistory CreateDashboardUserPermissionHistory( DataObjectBase parent )
        {
            return new DashboardUserPermissionHistory( parent );
        }

        protected internal virtual DashboardUserPermissionHistories CreateDashboardUserPermissionHistories()
        {
            return new DashboardUserPermissionHistories();
        }

        /// <summary>
        /// Widgets follow the same pattern; each history object created below receives the parent
        /// exactly as passed in.
        /// </summary>
        protected internal virtual DashboardWidget CreateDashboardWidget()
        {
            return new DashboardWidget();
        }

        protected internal virtual DashboardWidgets CreateDashboardWidgets( DataObjectBase parent )
        {
            return new DashboardWidgets( parent );
        }

        protected internal virtual DashboardWidgetHistory CreateDashboardWidgetHistory( DataObjectBase parent )
        {
            return new DashboardWidgetHistory( parent );
        }

        protected internal virtual DashboardWidgetHistories CreateDashboardWidgetHistories()
        {
            return new DashboardWidgetHistories();
        }

        /// <summary>
        /// Widget layouts have their own four methods, apart from the dashboard layout ones, so the
        /// two can be overridden independently.
        /// </summary>
        protected internal virtual DashboardWidgetLayout CreateDashboardWidgetLayout()
        {
            return new DashboardWidgetLayout();
        }

        protected internal virtual DashboardWidgetLayouts CreateDashboardWidgetLayouts( DataObjectBase parent )
        {
            return new DashboardWidgetLayouts( parent );
        }

        protected internal virtual DashboardWidgetLayoutHistory CreateDashboardWidgetLayoutHistory( DataObjectBase parent )
        {
            return new DashboardWidgetLayoutHistory( parent );
        }

        protected internal virtual DashboardWidgetLayoutHistories CreateDashboardWidgetLayoutHistories()
        {
            return new DashboardWidgetLayoutHistories();
        }

        /// <summary>
        /// Widget networks follow the same four-method pattern.
        /// </summary>
        protected internal virtual DashboardWidgetNetwork CreateDashboardWidgetNetwork()
        {
            return new DashboardWidgetNetwork();
        }

        protected internal virtual DashboardWidgetNetworks CreateDashboardWidgetNetworks( DataObjectBase parent )
        {
            return new DashboardWidgetNetworks( parent );
        }

        protected internal virtual DashboardWidgetNetworkHistory CreateDashboardWidgetNetworkHistory( DataObjectBase parent )
        {
            return new DashboardWidgetNetworkHistory( parent );
        }

        protected internal virtual DashboardWidgetNetworkHistories CreateDashboardWidgetNetworkHistories()
        {
            return new DashboardWidgetNetworkHistories();
        }

        /// <summary>
        /// Network nodes have their own four methods; creating a network through this factory does
        /// not create any nodes.
        /// </summary>
        protected internal virtual DashboardWidgetNetworkNode CreateDashboardWidgetNetworkNode()
        {
            return new DashboardWidgetNetworkNode();
        }

        protected internal virtual DashboardWidgetNetworkNodes CreateDashboardWidgetNetworkNodes( DataObjectBase parent )
        {
            return new DashboardWidgetNetworkNodes( parent );
        }

        protected internal virtual DashboardWidgetNetworkNodeHistory CreateDashboardWidgetNetworkNodeHistory( DataObjectBase parent )
        {
            return new DashboardWidgetNetworkNodeHistory( parent );
        }

        protected internal virtual DashboardWidgetNetworkNodeHistories CreateDashboardWidgetNetworkNodeHistories()
        {
            return new DashboardWidgetNetworkNodeHistories();
        }

        /// <summary>
        /// Project content connections start a further group of kinds that use the same four-method
        /// pattern.
        /// </summary>
        protected internal virtual ProjectContentConnection CreateProjectContentConnection()
        {
            return new ProjectContentConnection();
        }

        protected internal virtual ProjectContentConnections CreateProjectContentConnections( DataObjectBase parent )
        {
            return new ProjectContentConnections( parent );
        }

        protected internal virtual ProjectContentConnectionHistory CreateProjectContentConnectionHistory( DataObjectBase parent )
        {
            return new ProjectContentConnectionHistory( parent );
        }

        protected internal virtual ProjectContentConnectionHistories CreateProjectContentConnectionHistories()
        {
            return new ProjectContentConnectionHistories();
        }

        /// <summary>
        /// Connection settings are their own kind here; creating a connection through this factory
        /// does not create any setting objects.
        /// </summary>
        protected internal virtual ProjectContentConnectionSetting CreateProjectContentConnectionSetting()
        {
            return new ProjectContentConnectionSetting();
        }

        protected internal virtual ProjectContentConnectionSettings CreateProjectContentConnectionSettings( DataObjectBase parent )
        {
            return new ProjectContentConnectionSettings( parent );
        }

        protected internal virtual ProjectContentConnectionSettingHistory CreateProjectContentConnectionSettingHistory( DataObjectBase parent )
        {
            return new ProjectContentConnectionSettingHistory( parent );
        }

        protected internal virtual ProjectContentConnectionSettingHistories CreateProjectContentConnectionSettingHistories()
        {
            return new ProjectContentConnectionSettingHistories();
        }

        /// <summary>
        /// Widget templates complete the pattern with the same four methods.
        /// </summary>
        protected internal virtual ProjectContentWidgetTemplate CreateProjectContentWidgetTemplate()
        {
            return new ProjectContentWidgetTemplate();
        }

        protected internal virtual ProjectContentWidgetTemplates CreateProjectContentWidgetTemplates( DataObjectBase parent )
        {
            return new ProjectContentWidgetTemplates( parent );
        }

        protected internal virtual ProjectContentWidgetTemplateHistory CreateProjectContentWidgetTemplateHistory( DataObjectBase parent )
        {
            return new ProjectContentWidgetTemplateHistory( parent );
        }

        /// <summary>
        /// As with every other history container method here, no parent or repository is supplied,
        /// so nothing ties the container to a particular object at construction.
        /// </summary>
        protected internal virtual ProjectContentWidgetTemplateHistories CreateProjectContentWidgetTemplateHistories()
        {
            return new ProjectContentWidgetTemplateHistories();
        }
    }
}
