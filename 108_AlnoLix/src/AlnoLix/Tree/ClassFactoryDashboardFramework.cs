/*
 * Builds every data type in this namespace through overridable factory methods. Each method
 * returns a fresh object and passes the caller's arguments straight through. Each of the seventeen
 * types has four methods with the same shape: a single item made under a collection typed to that
 * item, a collection made under a generic data object, a history made under a data object, and a
 * history collection that takes no arguments. No method keeps state or checks its input, so the
 * methods can be called in any order. A subclass can override any one method to change how that
 * type is built while the others keep their defaults.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	///Class Factory
	/// </summary>
	public class ClassFactoryDashboardFramework
	{
		/// <summary>
		/// Protected internal, so only code in this assembly or a subclass can create the factory;
		/// it has no fields, so there is nothing to set up.
		/// </summary>
		protected internal ClassFactoryDashboardFramework()
		{}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ContentProvider CreateContentProvider(DataCollectionBase<ContentProvider> Parent, bool ReadOnly)
		{
			// The parent is typed as a collection of ContentProvider, so an item can only be built
			// under a matching collection; both arguments reach the constructor unchanged.
			return new ContentProvider(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ContentProviders CreateContentProviders(DataObjectBase Parent, bool ReadOnly)
		{
			// Unlike the item method, a collection accepts any DataObjectBase as its parent, and
			// the ReadOnly flag is forwarded as given.
			return new ContentProviders(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ContentProviderHistory CreateContentProviderHistory(DataObjectBase Parent)
		{
			// A history gets only its parent: there is no read-only flag in this shape.
			return new ContentProviderHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ContentProviderHistories CreateContentProviderHistories()
		{
			// This is the only shape without parameters, so the history collection gets no parent
			// or flag from the factory.
			return new ContentProviderHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual Dashboard CreateDashboard(DataCollectionBase<Dashboard> Parent, bool ReadOnly)
		{
			// Every call builds a new Dashboard; overriding this method changes how dashboards are
			// made without touching the other types.
			return new Dashboard(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual Dashboards CreateDashboards(DataObjectBase Parent, bool ReadOnly)
		{
			// Same shape as the content provider collection: the parent and the flag pass through
			// without checks.
			return new Dashboards(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardHistory CreateDashboardHistory(DataObjectBase Parent)
		{
			// A null parent is not caught here and goes to the constructor as it is.
			return new DashboardHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardHistories CreateDashboardHistories()
		{
			// Nothing is cached, so two calls give two separate history collections.
			return new DashboardHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardCatalog CreateDashboardCatalog(DataCollectionBase<DashboardCatalog> Parent, bool ReadOnly)
		{
			// The typed parent keeps catalog items tied to a collection of catalogs; ReadOnly is
			// handed on as is.
			return new DashboardCatalog(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardCatalogs CreateDashboardCatalogs(DataObjectBase Parent, bool ReadOnly)
		{
			// The catalog collection hangs under any data object, with the caller's flag passed
			// on.
			return new DashboardCatalogs(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardCatalogHistory CreateDashboardCatalogHistory(DataObjectBase Parent)
		{
			// Only the parent is passed, so read-only behaviour is not set through this method.
			return new DashboardCatalogHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardCatalogHistories CreateDashboardCatalogHistories()
		{
			// Takes no input at all; an override is the only way to change how it is built.
			return new DashboardCatalogHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolder CreateDashboardFolder(DataCollectionBase<DashboardFolder> Parent, bool ReadOnly)
		{
			// Folder items need a collection of folders as their parent; nothing is validated
			// before construction.
			return new DashboardFolder(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolders CreateDashboardFolders(DataObjectBase Parent, bool ReadOnly)
		{
			// The folder collection accepts any DataObjectBase parent and forwards ReadOnly
			// unchanged.
			return new DashboardFolders(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolderHistory CreateDashboardFolderHistory(DataObjectBase Parent)
		{
			// The parent passes straight through; the factory adds nothing of its own.
			return new DashboardFolderHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolderHistories CreateDashboardFolderHistories()
		{
			// Each call yields a new, argument-free folder history collection.
			return new DashboardFolderHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolderRolePermission CreateDashboardFolderRolePermission(DataCollectionBase<DashboardFolderRolePermission> Parent, bool ReadOnly)
		{
			// The role permission item's parent must be typed to DashboardFolderRolePermission,
			// which rules out other collection types at compile time.
			return new DashboardFolderRolePermission(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolderRolePermissions CreateDashboardFolderRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			// The collection of folder role permissions follows the usual collection shape: parent
			// and flag passed on.
			return new DashboardFolderRolePermissions(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolderRolePermissionHistory CreateDashboardFolderRolePermissionHistory(DataObjectBase Parent)
		{
			// Like every history method, this one takes a parent but no read-only flag.
			return new DashboardFolderRolePermissionHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolderRolePermissionHistories CreateDashboardFolderRolePermissionHistories()
		{
			// No parameters are involved, so calls cannot differ from one another except through
			// an override.
			return new DashboardFolderRolePermissionHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolderUserPermission CreateDashboardFolderUserPermission(DataCollectionBase<DashboardFolderUserPermission> Parent, bool ReadOnly)
		{
			// User permission items on folders mirror the role permission method, only with their
			// own typed parent.
			return new DashboardFolderUserPermission(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolderUserPermissions CreateDashboardFolderUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			// The same pass-through as the other collections; ReadOnly reaches the new object as
			// the caller set it.
			return new DashboardFolderUserPermissions(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolderUserPermissionHistory CreateDashboardFolderUserPermissionHistory(DataObjectBase Parent)
		{
			// The parent is handed on without any check.
			return new DashboardFolderUserPermissionHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardFolderUserPermissionHistories CreateDashboardFolderUserPermissionHistories()
		{
			// Builds the folder user permission history collection with no arguments.
			return new DashboardFolderUserPermissionHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardLayout CreateDashboardLayout(DataCollectionBase<DashboardLayout> Parent, bool ReadOnly)
		{
			// A layout item is built only under a collection typed to DashboardLayout.
			return new DashboardLayout(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardLayouts CreateDashboardLayouts(DataObjectBase Parent, bool ReadOnly)
		{
			// The layout collection accepts any data object parent; both arguments go through
			// unchanged.
			return new DashboardLayouts(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardLayoutHistory CreateDashboardLayoutHistory(DataObjectBase Parent)
		{
			// Only the parent reaches the layout history constructor.
			return new DashboardLayoutHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardLayoutHistories CreateDashboardLayoutHistories()
		{
			// Each call gives a fresh layout history collection, since none is kept.
			return new DashboardLayoutHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardRolePermission CreateDashboardRolePermission(DataCollectionBase<DashboardRolePermission> Parent, bool ReadOnly)
		{
			// The dashboard role permission item needs a collection of that same type as its
			// parent.
			return new DashboardRolePermission(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardRolePermissions CreateDashboardRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			// This collection takes a generic parent and forwards the read-only flag.
			return new DashboardRolePermissions(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardRolePermissionHistory CreateDashboardRolePermissionHistory(DataObjectBase Parent)
		{
			// Histories never receive ReadOnly from this factory; only the parent is passed.
			return new DashboardRolePermissionHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardRolePermissionHistories CreateDashboardRolePermissionHistories()
		{
			// Built with no arguments, like all of the history collection methods.
			return new DashboardRolePermissionHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardTheme CreateDashboardTheme(DataCollectionBase<DashboardTheme> Parent, bool ReadOnly)
		{
			// Theme items follow the item shape: a typed parent and a flag, both forwarded.
			return new DashboardTheme(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardThemes CreateDashboardThemes(DataObjectBase Parent, bool ReadOnly)
		{
			// The theme collection hangs under any DataObjectBase and keeps the caller's flag.
			return new DashboardThemes(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardThemeHistory CreateDashboardThemeHistory(DataObjectBase Parent)
		{
			// The parent passes through unchecked to the theme history.
			return new DashboardThemeHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardThemeHistories CreateDashboardThemeHistories()
		{
			// No inputs; each call makes a separate theme history collection.
			return new DashboardThemeHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardUserPermission CreateDashboardUserPermission(DataCollectionBase<DashboardUserPermission> Parent, bool ReadOnly)
		{
			// The typed parent ties a user permission item to a collection of user permissions.
			return new DashboardUserPermission(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardUserPermissions CreateDashboardUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			// Same collection shape: the parent and ReadOnly go through as given.
			return new DashboardUserPermissions(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardUserPermissionHistory CreateDashboardUserPermissionHistory(DataObjectBase Parent)
		{
			// The history gets its parent only, with no flag.
			return new DashboardUserPermissionHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardUserPermissionHistories CreateDashboardUserPermissionHistories()
		{
			// Parameterless, so an override is the only way to customise it.
			return new DashboardUserPermissionHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidget CreateDashboardWidget(DataCollectionBase<DashboardWidget> Parent, bool ReadOnly)
		{
			// Widget items require a collection of widgets as parent; nothing is checked first.
			return new DashboardWidget(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgets CreateDashboardWidgets(DataObjectBase Parent, bool ReadOnly)
		{
			// The widget collection takes any data object parent and forwards ReadOnly.
			return new DashboardWidgets(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetHistory CreateDashboardWidgetHistory(DataObjectBase Parent)
		{
			// Only the parent is passed on to the widget history.
			return new DashboardWidgetHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetHistories CreateDashboardWidgetHistories()
		{
			// A new widget history collection is built on every call.
			return new DashboardWidgetHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetLayout CreateDashboardWidgetLayout(DataCollectionBase<DashboardWidgetLayout> Parent, bool ReadOnly)
		{
			// Widget layout items are bound to a collection typed to DashboardWidgetLayout.
			return new DashboardWidgetLayout(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetLayouts CreateDashboardWidgetLayouts(DataObjectBase Parent, bool ReadOnly)
		{
			// This collection accepts a generic parent; both arguments pass unchanged.
			return new DashboardWidgetLayouts(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetLayoutHistory CreateDashboardWidgetLayoutHistory(DataObjectBase Parent)
		{
			// A single parent argument goes through without validation.
			return new DashboardWidgetLayoutHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetLayoutHistories CreateDashboardWidgetLayoutHistories()
		{
			// Takes nothing and keeps nothing between calls.
			return new DashboardWidgetLayoutHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetNetwork CreateDashboardWidgetNetwork(DataCollectionBase<DashboardWidgetNetwork> Parent, bool ReadOnly)
		{
			// Network items need a matching typed collection as their parent.
			return new DashboardWidgetNetwork(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetNetworks CreateDashboardWidgetNetworks(DataObjectBase Parent, bool ReadOnly)
		{
			// The network collection hangs under any DataObjectBase, with the flag forwarded.
			return new DashboardWidgetNetworks(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetNetworkHistory CreateDashboardWidgetNetworkHistory(DataObjectBase Parent)
		{
			// The parent alone reaches the network history constructor.
			return new DashboardWidgetNetworkHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetNetworkHistories CreateDashboardWidgetNetworkHistories()
		{
			// Each call returns a separate, argument-free network history collection.
			return new DashboardWidgetNetworkHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetNetworkNode CreateDashboardWidgetNetworkNode(DataCollectionBase<DashboardWidgetNetworkNode> Parent, bool ReadOnly)
		{
			// Node items can only be built under a collection of nodes; ReadOnly passes through.
			return new DashboardWidgetNetworkNode(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetNetworkNodes CreateDashboardWidgetNetworkNodes(DataObjectBase Parent, bool ReadOnly)
		{
			// The node collection follows the shared collection shape without checks.
			return new DashboardWidgetNetworkNodes(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetNetworkNodeHistory CreateDashboardWidgetNetworkNodeHistory(DataObjectBase Parent)
		{
			// Node histories receive just their parent.
			return new DashboardWidgetNetworkNodeHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual DashboardWidgetNetworkNodeHistories CreateDashboardWidgetNetworkNodeHistories()
		{
			// No parameters; an override is needed to change this construction.
			return new DashboardWidgetNetworkNodeHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentConnection CreateProjectContentConnection(DataCollectionBase<ProjectContentConnection> Parent, bool ReadOnly)
		{
			// Connection items need a collection of connections as their parent; both arguments
			// are forwarded.
			return new ProjectContentConnection(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentConnections CreateProjectContentConnections(DataObjectBase Parent, bool ReadOnly)
		{
			// The connection collection accepts any data object parent and the caller's flag.
			return new ProjectContentConnections(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentConnectionHistory CreateProjectContentConnectionHistory(DataObjectBase Parent)
		{
			// Only the parent is handed to the connection history.
			return new ProjectContentConnectionHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentConnectionHistories CreateProjectContentConnectionHistories()
		{
			// A new connection history collection is built on each call.
			return new ProjectContentConnectionHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentConnectionSetting CreateProjectContentConnectionSetting(DataCollectionBase<ProjectContentConnectionSetting> Parent, bool ReadOnly)
		{
			// Setting items are tied to a collection typed to ProjectContentConnectionSetting.
			return new ProjectContentConnectionSetting(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentConnectionSettings CreateProjectContentConnectionSettings(DataObjectBase Parent, bool ReadOnly)
		{
			// The settings collection takes a generic parent and forwards ReadOnly unchanged.
			return new ProjectContentConnectionSettings(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentConnectionSettingHistory CreateProjectContentConnectionSettingHistory(DataObjectBase Parent)
		{
			// The parent passes straight through to the setting history.
			return new ProjectContentConnectionSettingHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentConnectionSettingHistories CreateProjectContentConnectionSettingHistories()
		{
			// Built with no arguments, like the other history collections.
			return new ProjectContentConnectionSettingHistories();
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentWidgetTemplate CreateProjectContentWidgetTemplate(DataCollectionBase<ProjectContentWidgetTemplate> Parent, bool ReadOnly)
		{
			// Template items require a typed template collection as their parent; nothing is
			// validated here.
			return new ProjectContentWidgetTemplate(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentWidgetTemplates CreateProjectContentWidgetTemplates(DataObjectBase Parent, bool ReadOnly)
		{
			// The template collection accepts any DataObjectBase parent and keeps the caller's
			// flag.
			return new ProjectContentWidgetTemplates(Parent,ReadOnly);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentWidgetTemplateHistory CreateProjectContentWidgetTemplateHistory(DataObjectBase Parent)
		{
			// Template histories get their parent and nothing else.
			return new ProjectContentWidgetTemplateHistory(Parent);
		}

		/// <summary>
		///Class Factory
		/// </summary>
		protected internal virtual ProjectContentWidgetTemplateHistories CreateProjectContentWidgetTemplateHistories()
		{
			// This is the last factory method; it takes no inputs and returns a fresh template
			// history collection.
			return new ProjectContentWidgetTemplateHistories();
		}
	}
}
