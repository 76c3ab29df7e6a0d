/*
 * Creates the record, collection and history objects of the tree through one overridable method
 * per type. Most entities get a group of four creators: a record whose parent is a collection
 * typed for that record, a collection whose parent is any DataObjectBase, a history record with a
 * parent but no read-only flag, and a history collection built with no arguments. Each method only
 * calls the matching constructor with its arguments unchanged and returns the new object. The
 * class holds no fields and caches nothing, so calls need no order and every call yields a
 * separate instance.
 */
using Dorveren.RepositoryRuntime.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The class is public, yet its constructor is protected internal, so an instance comes only
	/// from code in the same assembly or from a derived class. Every creator is virtual and none is
	/// sealed, so a subclass can replace any single creator, for example returning a derived
	/// ProjectTask from CreateProjectTask, while callers keep using the ClassFactoryProject type
	/// and get the override through virtual dispatch.
	/// </summary>
	public class ClassFactoryProject
	{
		/// <summary>
		/// Takes no arguments and does nothing because there are no fields to set, so a subclass
		/// constructor has no base state to wait for.
		/// </summary>
		protected internal ClassFactoryProject()
		{
		}

		/// <summary>
		/// Record creator: Parent is DataCollectionBase&lt;AleaPreferredRole&gt;, so the compiler
		/// only accepts a collection typed for this record, and a collection of another record type
		/// cannot be passed in. Both Parent and ReadOnly go to the constructor as given; this
		/// method checks neither, so a null Parent reaches the constructor and whatever happens
		/// then is decided there.
		/// </summary>
		protected internal virtual AleaPreferredRole CreateAleaPreferredRole(DataCollectionBase<AleaPreferredRole> Parent, bool ReadOnly)
		{
			return new AleaPreferredRole(Parent, ReadOnly);
		}

		/// <summary>
		/// Collection creator: its parent is the untyped DataObjectBase rather than a typed
		/// collection, so any data object can be handed in as owner. ReadOnly is forwarded
		/// unchanged, with no default and no check against the parent's own state.
		/// </summary>
		protected internal virtual AleaPreferredRoles CreateAleaPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new AleaPreferredRoles(Parent, ReadOnly);
		}

		/// <summary>
		/// History record creator: it takes a parent but no ReadOnly argument, so a caller cannot
		/// choose the access mode of a history record through this factory; whatever mode it has
		/// comes from the constructor alone.
		/// </summary>
		protected internal virtual AleaPreferredRoleHistory CreateAleaPreferredRoleHistory(DataObjectBase Parent)
		{
			return new AleaPreferredRoleHistory(Parent);
		}

		/// <summary>
		/// History collection creator with no parameters: nothing about an owner or access mode
		/// reaches the new collection from here, so any link to a parent has to be made by the
		/// caller after this returns.
		/// </summary>
		protected internal virtual AleaPreferredRoleHistories CreateAleaPreferredRoleHistories()
		{
			return new AleaPreferredRoleHistories();
		}

		/// <summary>
		/// Second group, same shape as the first. Overriding only CreateAleaRole changes how single
		/// role records are built, while CreateAleaRoles and the two history creators keep the base
		/// behaviour unless overridden as well; the four are independent methods with no call
		/// between them.
		/// </summary>
		protected internal virtual AleaRole CreateAleaRole(DataCollectionBase<AleaRole> Parent, bool ReadOnly)
		{
			return new AleaRole(Parent, ReadOnly);
		}

		/// <summary>
		/// Each call builds a new AleaRoles instance; two calls with the same Parent give two
		/// separate collections, because nothing here looks up or reuses an earlier one.
		/// </summary>
		protected internal virtual AleaRoles CreateAleaRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new AleaRoles(Parent, ReadOnly);
		}

		protected internal virtual AleaRoleHistory CreateAleaRoleHistory(DataObjectBase Parent)
		{
			return new AleaRoleHistory(Parent);
		}

		/// <summary>
		/// The history collection for role records is created with no tie to any role; the matching
		/// AleaRoleHistory records are created separately through CreateAleaRoleHistory.
		/// </summary>
		protected internal virtual AleaRoleHistories CreateAleaRoleHistories()
		{
			return new AleaRoleHistories();
		}

		/// <summary>
		/// Group for role authorization objects, with the same four creators. Worked trace: on a
		/// plain ClassFactoryProject, CreateAleaRoleAuthorizationObject(coll, false) runs new
		/// AleaRoleAuthorizationObject(coll, false) and returns that object; on a subclass that
		/// overrides this method, the same call runs the override instead, with no change needed at
		/// the call site.
		/// </summary>
		protected internal virtual AleaRoleAuthorizationObject CreateAleaRoleAuthorizationObject(DataCollectionBase<AleaRoleAuthorizationObject> Parent, bool ReadOnly)
		{
			return new AleaRoleAuthorizationObject(Parent, ReadOnly);
		}

		protected internal virtual AleaRoleAuthorizationObjects CreateAleaRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			return new AleaRoleAuthorizationObjects(Parent, ReadOnly);
		}

		/// <summary>
		/// Like every history record creator here, this one takes DataObjectBase for its parent,
		/// not the typed collection the record creator at the head of the group takes, so the
		/// parent of a history record is not restricted by type at compile time.
		/// </summary>
		protected internal virtual AleaRoleAuthorizationObjectHistory CreateAleaRoleAuthorizationObjectHistory(DataObjectBase Parent)
		{
			return new AleaRoleAuthorizationObjectHistory(Parent);
		}

		protected internal virtual AleaRoleAuthorizationObjectHistories CreateAleaRoleAuthorizationObjectHistories()
		{
			return new AleaRoleAuthorizationObjectHistories();
		}

		/// <summary>
		/// Role permission group. The record creator's parent type,
		/// DataCollectionBase&lt;AleaRolePermission&gt;, names the exact record type it returns,
		/// and the same pairing holds for every record creator in this class.
		/// </summary>
		protected internal virtual AleaRolePermission CreateAleaRolePermission(DataCollectionBase<AleaRolePermission> Parent, bool ReadOnly)
		{
			return new AleaRolePermission(Parent, ReadOnly);
		}

		protected internal virtual AleaRolePermissions CreateAleaRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new AleaRolePermissions(Parent, ReadOnly);
		}

		protected internal virtual AleaRolePermissionHistory CreateAleaRolePermissionHistory(DataObjectBase Parent)
		{
			return new AleaRolePermissionHistory(Parent);
		}

		protected internal virtual AleaRolePermissionHistories CreateAleaRolePermissionHistories()
		{
			return new AleaRolePermissionHistories();
		}

		/// <summary>
		/// Role setting group for the same prefix, again four creators that do nothing but
		/// construct; none of them reads or writes any shared state, so they can be called in any
		/// order and from any number of places.
		/// </summary>
		protected internal virtual AleaRoleSetting CreateAleaRoleSetting(DataCollectionBase<AleaRoleSetting> Parent, bool ReadOnly)
		{
			return new AleaRoleSetting(Parent, ReadOnly);
		}

		/// <summary>
		/// Setting collection for roles; the owner type is DataObjectBase, so the compiler does not
		/// require it to be an AleaRole.
		/// </summary>
		protected internal virtual AleaRoleSettings CreateAleaRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new AleaRoleSettings(Parent, ReadOnly);
		}

		protected internal virtual AleaRoleSettingHistory CreateAleaRoleSettingHistory(DataObjectBase Parent)
		{
			return new AleaRoleSettingHistory(Parent);
		}

		protected internal virtual AleaRoleSettingHistories CreateAleaRoleSettingHistories()
		{
			return new AleaRoleSettingHistories();
		}

		/// <summary>
		/// User permission group: the creator pattern does not change between role-based and
		/// user-based types; both take the same parameter shapes and forward them the same way.
		/// </summary>
		protected internal virtual AleaUserPermission CreateAleaUserPermission(DataCollectionBase<AleaUserPermission> Parent, bool ReadOnly)
		{
			return new AleaUserPermission(Parent, ReadOnly);
		}

		protected internal virtual AleaUserPermissions CreateAleaUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new AleaUserPermissions(Parent, ReadOnly);
		}

		protected internal virtual AleaUserPermissionHistory CreateAleaUserPermissionHistory(DataObjectBase Parent)
		{
			return new AleaUserPermissionHistory(Parent);
		}

		/// <summary>
		/// The four creators of a group never call each other, so building a collection with
		/// records through this factory takes separate calls, one for the collection and one per
		/// record.
		/// </summary>
		protected internal virtual AleaUserPermissionHistories CreateAleaUserPermissionHistories()
		{
			return new AleaUserPermissionHistories();
		}

		/// <summary>
		/// User setting group, the last of the Alea prefix. Like all record creators, this one
		/// returns the concrete AleaUserSetting type rather than a base type, so callers need no
		/// cast, and an override must still return something assignable to AleaUserSetting.
		/// </summary>
		protected internal virtual AleaUserSetting CreateAleaUserSetting(DataCollectionBase<AleaUserSetting> Parent, bool ReadOnly)
		{
			return new AleaUserSetting(Parent, ReadOnly);
		}

		protected internal virtual AleaUserSettings CreateAleaUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new AleaUserSettings(Parent, ReadOnly);
		}

		protected internal virtual AleaUserSettingHistory CreateAleaUserSettingHistory(DataObjectBase Parent)
		{
			return new AleaUserSettingHistory(Parent);
		}

		/// <summary>
		/// Parameterless like every history collection creator, so an override cannot receive
		/// context from the caller either; any context it needs must come from the subclass's own
		/// state.
		/// </summary>
		protected internal virtual AleaUserSettingHistories CreateAleaUserSettingHistories()
		{
			return new AleaUserSettingHistories();
		}

		/// <summary>
		/// The ApplicationBookingStore prefix repeats the same seven groups seen for Alea, from
		/// preferred role through user setting, each with its four creators; changing the pattern
		/// for one prefix means editing each of its groups, because no creator delegates to another
		/// or to a shared helper.
		/// </summary>
		protected internal virtual ApplicationBookingStorePreferredRole CreateApplicationBookingStorePreferredRole(DataCollectionBase<ApplicationBookingStorePreferredRole> Parent, bool ReadOnly)
		{
			return new ApplicationBookingStorePreferredRole(Parent, ReadOnly);
		}

		/// <summary>
		/// ReadOnly here goes to the collection constructor only; this factory does not pass it on
		/// to records later added to the collection, since record creators take their own ReadOnly
		/// argument.
		/// </summary>
		protected internal virtual ApplicationBookingStorePreferredRoles CreateApplicationBookingStorePreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStorePreferredRoles(Parent, ReadOnly);
		}

		/// <summary>
		/// Parent is forwarded as given; with no null check here, a null parent is handled, or not,
		/// by the history record's constructor.
		/// </summary>
		protected internal virtual ApplicationBookingStorePreferredRoleHistory CreateApplicationBookingStorePreferredRoleHistory(DataObjectBase Parent)
		{
			return new ApplicationBookingStorePreferredRoleHistory(Parent);
		}

		protected internal virtual ApplicationBookingStorePreferredRoleHistories CreateApplicationBookingStorePreferredRoleHistories()
		{
			return new ApplicationBookingStorePreferredRoleHistories();
		}

		/// <summary>
		/// Role group for this prefix. Since the methods are protected internal, code outside the
		/// assembly cannot call them through an instance; it reaches them only by deriving from
		/// ClassFactoryProject.
		/// </summary>
		protected internal virtual ApplicationBookingStoreRole CreateApplicationBookingStoreRole(DataCollectionBase<ApplicationBookingStoreRole> Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRole(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreRoles CreateApplicationBookingStoreRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRoles(Parent, ReadOnly);
		}

		/// <summary>
		/// History record for booking-store roles; only its parent argument distinguishes one call
		/// from another, since there is nothing else to pass.
		/// </summary>
		protected internal virtual ApplicationBookingStoreRoleHistory CreateApplicationBookingStoreRoleHistory(DataObjectBase Parent)
		{
			return new ApplicationBookingStoreRoleHistory(Parent);
		}

		protected internal virtual ApplicationBookingStoreRoleHistories CreateApplicationBookingStoreRoleHistories()
		{
			return new ApplicationBookingStoreRoleHistories();
		}

		/// <summary>
		/// Authorization-object group for this prefix; the long generic parameter type must match
		/// the record type exactly, so a DataCollectionBase&lt;ApplicationBookingStoreRole&gt; will
		/// not compile here even though the names share a prefix.
		/// </summary>
		protected internal virtual ApplicationBookingStoreRoleAuthorizationObject CreateApplicationBookingStoreRoleAuthorizationObject(DataCollectionBase<ApplicationBookingStoreRoleAuthorizationObject> Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRoleAuthorizationObject(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreRoleAuthorizationObjects CreateApplicationBookingStoreRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRoleAuthorizationObjects(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreRoleAuthorizationObjectHistory CreateApplicationBookingStoreRoleAuthorizationObjectHistory(DataObjectBase Parent)
		{
			return new ApplicationBookingStoreRoleAuthorizationObjectHistory(Parent);
		}

		protected internal virtual ApplicationBookingStoreRoleAuthorizationObjectHistories CreateApplicationBookingStoreRoleAuthorizationObjectHistories()
		{
			return new ApplicationBookingStoreRoleAuthorizationObjectHistories();
		}

		/// <summary>
		/// An override that wants to keep the base construction and add work afterwards can call
		/// base.CreateApplicationBookingStoreRolePermission(Parent, ReadOnly) and adjust the
		/// returned object before handing it back.
		/// </summary>
		protected internal virtual ApplicationBookingStoreRolePermission CreateApplicationBookingStoreRolePermission(DataCollectionBase<ApplicationBookingStoreRolePermission> Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRolePermission(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreRolePermissions CreateApplicationBookingStoreRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRolePermissions(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreRolePermissionHistory CreateApplicationBookingStoreRolePermissionHistory(DataObjectBase Parent)
		{
			return new ApplicationBookingStoreRolePermissionHistory(Parent);
		}

		protected internal virtual ApplicationBookingStoreRolePermissionHistories CreateApplicationBookingStoreRolePermissionHistories()
		{
			return new ApplicationBookingStoreRolePermissionHistories();
		}

		/// <summary>
		/// Role setting group; its collection creator below takes DataObjectBase, so the owner
		/// passed for a setting collection does not have to be any particular record type.
		/// </summary>
		protected internal virtual ApplicationBookingStoreRoleSetting CreateApplicationBookingStoreRoleSetting(DataCollectionBase<ApplicationBookingStoreRoleSetting> Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRoleSetting(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreRoleSettings CreateApplicationBookingStoreRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRoleSettings(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreRoleSettingHistory CreateApplicationBookingStoreRoleSettingHistory(DataObjectBase Parent)
		{
			return new ApplicationBookingStoreRoleSettingHistory(Parent);
		}

		protected internal virtual ApplicationBookingStoreRoleSettingHistories CreateApplicationBookingStoreRoleSettingHistories()
		{
			return new ApplicationBookingStoreRoleSettingHistories();
		}

		/// <summary>
		/// User permission group; this class adds nothing around the constructor call, so any
		/// exception from bad arguments comes from the constructor itself, not from here.
		/// </summary>
		protected internal virtual ApplicationBookingStoreUserPermission CreateApplicationBookingStoreUserPermission(DataCollectionBase<ApplicationBookingStoreUserPermission> Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreUserPermission(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreUserPermissions CreateApplicationBookingStoreUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreUserPermissions(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreUserPermissionHistory CreateApplicationBookingStoreUserPermissionHistory(DataObjectBase Parent)
		{
			return new ApplicationBookingStoreUserPermissionHistory(Parent);
		}

		/// <summary>
		/// History collection for booking-store user permissions; without parameters, every call
		/// returns an equivalent fresh instance as far as this method is concerned.
		/// </summary>
		protected internal virtual ApplicationBookingStoreUserPermissionHistories CreateApplicationBookingStoreUserPermissionHistories()
		{
			return new ApplicationBookingStoreUserPermissionHistories();
		}

		/// <summary>
		/// User setting group closes the ApplicationBookingStore prefix; the next prefix,
		/// ApplicationPlanning, starts again at preferred role.
		/// </summary>
		protected internal virtual ApplicationBookingStoreUserSetting CreateApplicationBookingStoreUserSetting(DataCollectionBase<ApplicationBookingStoreUserSetting> Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreUserSetting(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreUserSettings CreateApplicationBookingStoreUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreUserSettings(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreUserSettingHistory CreateApplicationBookingStoreUserSettingHistory(DataObjectBase Parent)
		{
			return new ApplicationBookingStoreUserSettingHistory(Parent);
		}

		protected internal virtual ApplicationBookingStoreUserSettingHistories CreateApplicationBookingStoreUserSettingHistories()
		{
			return new ApplicationBookingStoreUserSettingHistories();
		}

		/// <summary>
		/// ApplicationPlanning groups mirror the two earlier prefixes one for one, yet a type added
		/// to one prefix's set is not added to the others by anything in this class; each creator
		/// exists only where it is written out.
		/// </summary>
		protected internal virtual ApplicationPlanningPreferredRole CreateApplicationPlanningPreferredRole(DataCollectionBase<ApplicationPlanningPreferredRole> Parent, bool ReadOnly)
		{
			return new ApplicationPlanningPreferredRole(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningPreferredRoles CreateApplicationPlanningPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationPlanningPreferredRoles(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningPreferredRoleHistory CreateApplicationPlanningPreferredRoleHistory(DataObjectBase Parent)
		{
			return new ApplicationPlanningPreferredRoleHistory(Parent);
		}

		protected internal virtual ApplicationPlanningPreferredRoleHistories CreateApplicationPlanningPreferredRoleHistories()
		{
			return new ApplicationPlanningPreferredRoleHistories();
		}

		/// <summary>
		/// Role records for this prefix; a subclass that overrides CreateApplicationPlanningRole
		/// does not affect CreateAleaRole or CreateApplicationBookingStoreRole, since each prefix
		/// has its own independent method.
		/// </summary>
		protected internal virtual ApplicationPlanningRole CreateApplicationPlanningRole(DataCollectionBase<ApplicationPlanningRole> Parent, bool ReadOnly)
		{
			return new ApplicationPlanningRole(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningRoles CreateApplicationPlanningRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationPlanningRoles(Parent, ReadOnly);
		}

		/// <summary>
		/// An override may ignore Parent entirely, but the base version always hands it to the
		/// ApplicationPlanningRoleHistory constructor.
		/// </summary>
		protected internal virtual ApplicationPlanningRoleHistory CreateApplicationPlanningRoleHistory(DataObjectBase Parent)
		{
			return new ApplicationPlanningRoleHistory(Parent);
		}

		protected internal virtual ApplicationPlanningRoleHistories CreateApplicationPlanningRoleHistories()
		{
			return new ApplicationPlanningRoleHistories();
		}

		/// <summary>
		/// Authorization-object record creator. ReadOnly is a plain bool with no default, so every
		/// caller must state the mode explicitly.
		/// </summary>
		protected internal virtual ApplicationPlanningRoleAuthorizationObject CreateApplicationPlanningRoleAuthorizationObject(DataCollectionBase<ApplicationPlanningRoleAuthorizationObject> Parent, bool ReadOnly)
		{
			return new ApplicationPlanningRoleAuthorizationObject(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningRoleAuthorizationObjects CreateApplicationPlanningRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationPlanningRoleAuthorizationObjects(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningRoleAuthorizationObjectHistory CreateApplicationPlanningRoleAuthorizationObjectHistory(DataObjectBase Parent)
		{
			return new ApplicationPlanningRoleAuthorizationObjectHistory(Parent);
		}

		protected internal virtual ApplicationPlanningRoleAuthorizationObjectHistories CreateApplicationPlanningRoleAuthorizationObjectHistories()
		{
			return new ApplicationPlanningRoleAuthorizationObjectHistories();
		}

		/// <summary>
		/// Role permission group: four constructors, four distinct return types; the plural
		/// collection type and the History and Histories types are separate classes, not generic
		/// instantiations of one type.
		/// </summary>
		protected internal virtual ApplicationPlanningRolePermission CreateApplicationPlanningRolePermission(DataCollectionBase<ApplicationPlanningRolePermission> Parent, bool ReadOnly)
		{
			return new ApplicationPlanningRolePermission(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningRolePermissions CreateApplicationPlanningRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationPlanningRolePermissions(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningRolePermissionHistory CreateApplicationPlanningRolePermissionHistory(DataObjectBase Parent)
		{
			return new ApplicationPlanningRolePermissionHistory(Parent);
		}

		protected internal virtual ApplicationPlanningRolePermissionHistories CreateApplicationPlanningRolePermissionHistories()
		{
			return new ApplicationPlanningRolePermissionHistories();
		}

		/// <summary>
		/// Role setting creator; its counterpart CreateApplicationPlanningRoleSettings takes
		/// DataObjectBase, so the typed parent collection needed here may itself have been created
		/// with any data object as owner.
		/// </summary>
		protected internal virtual ApplicationPlanningRoleSetting CreateApplicationPlanningRoleSetting(DataCollectionBase<ApplicationPlanningRoleSetting> Parent, bool ReadOnly)
		{
			return new ApplicationPlanningRoleSetting(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningRoleSettings CreateApplicationPlanningRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationPlanningRoleSettings(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningRoleSettingHistory CreateApplicationPlanningRoleSettingHistory(DataObjectBase Parent)
		{
			return new ApplicationPlanningRoleSettingHistory(Parent);
		}

		protected internal virtual ApplicationPlanningRoleSettingHistories CreateApplicationPlanningRoleSettingHistories()
		{
			return new ApplicationPlanningRoleSettingHistories();
		}

		/// <summary>
		/// User permission group for planning types. Each creator is a single constructor call with
		/// no branching, so the result depends only on the arguments and on which override is in
		/// effect.
		/// </summary>
		protected internal virtual ApplicationPlanningUserPermission CreateApplicationPlanningUserPermission(DataCollectionBase<ApplicationPlanningUserPermission> Parent, bool ReadOnly)
		{
			return new ApplicationPlanningUserPermission(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningUserPermissions CreateApplicationPlanningUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationPlanningUserPermissions(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningUserPermissionHistory CreateApplicationPlanningUserPermissionHistory(DataObjectBase Parent)
		{
			return new ApplicationPlanningUserPermissionHistory(Parent);
		}

		protected internal virtual ApplicationPlanningUserPermissionHistories CreateApplicationPlanningUserPermissionHistories()
		{
			return new ApplicationPlanningUserPermissionHistories();
		}

		/// <summary>
		/// User setting group, last of the ApplicationPlanning prefix; its history collection
		/// creator below is again argument-free.
		/// </summary>
		protected internal virtual ApplicationPlanningUserSetting CreateApplicationPlanningUserSetting(DataCollectionBase<ApplicationPlanningUserSetting> Parent, bool ReadOnly)
		{
			return new ApplicationPlanningUserSetting(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningUserSettings CreateApplicationPlanningUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationPlanningUserSettings(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningUserSettingHistory CreateApplicationPlanningUserSettingHistory(DataObjectBase Parent)
		{
			return new ApplicationPlanningUserSettingHistory(Parent);
		}

		protected internal virtual ApplicationPlanningUserSettingHistories CreateApplicationPlanningUserSettingHistories()
		{
			return new ApplicationPlanningUserSettingHistories();
		}

		/// <summary>
		/// AuthorizationSettingValue stands alone, with no preferred-role, role or user groups of
		/// its own; it still gets the full set of four creators, including both history creators.
		/// </summary>
		protected internal virtual AuthorizationSettingValue CreateAuthorizationSettingValue(DataCollectionBase<AuthorizationSettingValue> Parent, bool ReadOnly)
		{
			return new AuthorizationSettingValue(Parent, ReadOnly);
		}

		protected internal virtual AuthorizationSettingValues CreateAuthorizationSettingValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new AuthorizationSettingValues(Parent, ReadOnly);
		}

		/// <summary>
		/// History record creator for setting values; like the others it returns the concrete
		/// history type and takes no ReadOnly flag.
		/// </summary>
		protected internal virtual AuthorizationSettingValueHistory CreateAuthorizationSettingValueHistory(DataObjectBase Parent)
		{
			return new AuthorizationSettingValueHistory(Parent);
		}

		protected internal virtual AuthorizationSettingValueHistories CreateAuthorizationSettingValueHistories()
		{
			return new AuthorizationSettingValueHistories();
		}

		/// <summary>
		/// DashboardCatalog prefix begins, with the same seven groups as Alea,
		/// ApplicationBookingStore and ApplicationPlanning; each group again runs record,
		/// collection, history record, history collection in that order, so the creator for a given
		/// type sits in a predictable place.
		/// </summary>
		protected internal virtual DashboardCatalogPreferredRole CreateDashboardCatalogPreferredRole(DataCollectionBase<DashboardCatalogPreferredRole> Parent, bool ReadOnly)
		{
			return new DashboardCatalogPreferredRole(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogPreferredRoles CreateDashboardCatalogPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new DashboardCatalogPreferredRoles(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogPreferredRoleHistory CreateDashboardCatalogPreferredRoleHistory(DataObjectBase Parent)
		{
			return new DashboardCatalogPreferredRoleHistory(Parent);
		}

		/// <summary>
		/// Returns a new DashboardCatalogPreferredRoleHistories built with no arguments; because
		/// the method is virtual, a subclass may return a derived instance instead.
		/// </summary>
		protected internal virtual DashboardCatalogPreferredRoleHistories CreateDashboardCatalogPreferredRoleHistories()
		{
			return new DashboardCatalogPreferredRoleHistories();
		}

		protected internal virtual DashboardCatalogRole CreateDashboardCatalogRole(DataCollectionBase<DashboardCatalogRole> Parent, bool ReadOnly)
		{
			return new DashboardCatalogRole(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogRoles CreateDashboardCatalogRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new DashboardCatalogRoles(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogRoleHistory CreateDashboardCatalogRoleHistory(DataObjectBase Parent)
		{
			return new DashboardCatalogRoleHistory(Parent);
		}

		protected internal virtual DashboardCatalogRoleHistories CreateDashboardCatalogRoleHistories()
		{
			return new DashboardCatalogRoleHistories();
		}

		/// <summary>
		/// Record creator for authorization objects under this prefix; the generic parent type ties
		/// it to DataCollectionBase&lt;DashboardCatalogRoleAuthorizationObject&gt; and no other.
		/// </summary>
		protected internal virtual DashboardCatalogRoleAuthorizationObject CreateDashboardCatalogRoleAuthorizationObject(DataCollectionBase<DashboardCatalogRoleAuthorizationObject> Parent, bool ReadOnly)
		{
			return new DashboardCatalogRoleAuthorizationObject(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogRoleAuthorizationObjects CreateDashboardCatalogRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			return new DashboardCatalogRoleAuthorizationObjects(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogRoleAuthorizationObjectHistory CreateDashboardCatalogRoleAuthorizationObjectHistory(DataObjectBase Parent)
		{
			return new DashboardCatalogRoleAuthorizationObjectHistory(Parent);
		}

		protected internal virtual DashboardCatalogRoleAuthorizationObjectHistories CreateDashboardCatalogRoleAuthorizationObjectHistories()
		{
			return new DashboardCatalogRoleAuthorizationObjectHistories();
		}

		/// <summary>
		/// Permission records; a derived factory could return a subtype here, and callers typed
		/// against DashboardCatalogRolePermission would receive it without change.
		/// </summary>
		protected internal virtual DashboardCatalogRolePermission CreateDashboardCatalogRolePermission(DataCollectionBase<DashboardCatalogRolePermission> Parent, bool ReadOnly)
		{
			return new DashboardCatalogRolePermission(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogRolePermissions CreateDashboardCatalogRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new DashboardCatalogRolePermissions(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogRolePermissionHistory CreateDashboardCatalogRolePermissionHistory(DataObjectBase Parent)
		{
			return new DashboardCatalogRolePermissionHistory(Parent);
		}

		protected internal virtual DashboardCatalogRolePermissionHistories CreateDashboardCatalogRolePermissionHistories()
		{
			return new DashboardCatalogRolePermissionHistories();
		}

		protected internal virtual DashboardCatalogRoleSetting CreateDashboardCatalogRoleSetting(DataCollectionBase<DashboardCatalogRoleSetting> Parent, bool ReadOnly)
		{
			return new DashboardCatalogRoleSetting(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogRoleSettings CreateDashboardCatalogRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new DashboardCatalogRoleSettings(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogRoleSettingHistory CreateDashboardCatalogRoleSettingHistory(DataObjectBase Parent)
		{
			return new DashboardCatalogRoleSettingHistory(Parent);
		}

		protected internal virtual DashboardCatalogRoleSettingHistories CreateDashboardCatalogRoleSettingHistories()
		{
			return new DashboardCatalogRoleSettingHistories();
		}

		/// <summary>
		/// User permission group; as in every group, only the record and collection creators take
		/// ReadOnly, and the history pair never does.
		/// </summary>
		protected internal virtual DashboardCatalogUserPermission CreateDashboardCatalogUserPermission(DataCollectionBase<DashboardCatalogUserPermission> Parent, bool ReadOnly)
		{
			return new DashboardCatalogUserPermission(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogUserPermissions CreateDashboardCatalogUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new DashboardCatalogUserPermissions(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogUserPermissionHistory CreateDashboardCatalogUserPermissionHistory(DataObjectBase Parent)
		{
			return new DashboardCatalogUserPermissionHistory(Parent);
		}

		protected internal virtual DashboardCatalogUserPermissionHistories CreateDashboardCatalogUserPermissionHistories()
		{
			return new DashboardCatalogUserPermissionHistories();
		}

		protected internal virtual DashboardCatalogUserSetting CreateDashboardCatalogUserSetting(DataCollectionBase<DashboardCatalogUserSetting> Parent, bool ReadOnly)
		{
			return new DashboardCatalogUserSetting(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogUserSettings CreateDashboardCatalogUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new DashboardCatalogUserSettings(Parent, ReadOnly);
		}

		protected internal virtual DashboardCatalogUserSettingHistory CreateDashboardCatalogUserSettingHistory(DataObjectBase Parent)
		{
			return new DashboardCatalogUserSettingHistory(Parent);
		}

		/// <summary>
		/// Ends the DashboardCatalog prefix; as with each history collection creator, the object is
		/// built with the parameterless constructor.
		/// </summary>
		protected internal virtual DashboardCatalogUserSettingHistories CreateDashboardCatalogUserSettingHistories()
		{
			return new DashboardCatalogUserSettingHistories();
		}

		/// <summary>
		/// Model prefix, again the seven role and user groups, each of four creators; nothing in
		/// this class links Model types to the other prefixes.
		/// </summary>
		protected internal virtual ModelPreferredRole CreateModelPreferredRole(DataCollectionBase<ModelPreferredRole> Parent, bool ReadOnly)
		{
			return new ModelPreferredRole(Parent, ReadOnly);
		}

		protected internal virtual ModelPreferredRoles CreateModelPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ModelPreferredRoles(Parent, ReadOnly);
		}

		protected internal virtual ModelPreferredRoleHistory CreateModelPreferredRoleHistory(DataObjectBase Parent)
		{
			return new ModelPreferredRoleHistory(Parent);
		}

		protected internal virtual ModelPreferredRoleHistories CreateModelPreferredRoleHistories()
		{
			return new ModelPreferredRoleHistories();
		}

		protected internal virtual ModelRole CreateModelRole(DataCollectionBase<ModelRole> Parent, bool ReadOnly)
		{
			return new ModelRole(Parent, ReadOnly);
		}

		protected internal virtual ModelRoles CreateModelRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ModelRoles(Parent, ReadOnly);
		}

		protected internal virtual ModelRoleHistory CreateModelRoleHistory(DataObjectBase Parent)
		{
			return new ModelRoleHistory(Parent);
		}

		/// <summary>
		/// History collection for model roles, built new and argument-free like all the others.
		/// </summary>
		protected internal virtual ModelRoleHistories CreateModelRoleHistories()
		{
			return new ModelRoleHistories();
		}

		/// <summary>
		/// Trace: CreateModelRoleAuthorizationObjects(owner, true) returns new
		/// ModelRoleAuthorizationObjects(owner, true); calling it twice with the same owner gives
		/// two distinct collections, not one shared instance.
		/// </summary>
		protected internal virtual ModelRoleAuthorizationObject CreateModelRoleAuthorizationObject(DataCollectionBase<ModelRoleAuthorizationObject> Parent, bool ReadOnly)
		{
			return new ModelRoleAuthorizationObject(Parent, ReadOnly);
		}

		protected internal virtual ModelRoleAuthorizationObjects CreateModelRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			return new ModelRoleAuthorizationObjects(Parent, ReadOnly);
		}

		protected internal virtual ModelRoleAuthorizationObjectHistory CreateModelRoleAuthorizationObjectHistory(DataObjectBase Parent)
		{
			return new ModelRoleAuthorizationObjectHistory(Parent);
		}

		protected internal virtual ModelRoleAuthorizationObjectHistories CreateModelRoleAuthorizationObjectHistories()
		{
			return new ModelRoleAuthorizationObjectHistories();
		}

		protected internal virtual ModelRolePermission CreateModelRolePermission(DataCollectionBase<ModelRolePermission> Parent, bool ReadOnly)
		{
			return new ModelRolePermission(Parent, ReadOnly);
		}

		protected internal virtual ModelRolePermissions CreateModelRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ModelRolePermissions(Parent, ReadOnly);
		}

		protected internal virtual ModelRolePermissionHistory CreateModelRolePermissionHistory(DataObjectBase Parent)
		{
			return new ModelRolePermissionHistory(Parent);
		}

		protected internal virtual ModelRolePermissionHistories CreateModelRolePermissionHistories()
		{
			return new ModelRolePermissionHistories();
		}

		/// <summary>
		/// Role setting group for models; ReadOnly is passed as the second constructor argument,
		/// after Parent, matching the order of this method's own parameters.
		/// </summary>
		protected internal virtual ModelRoleSetting CreateModelRoleSetting(DataCollectionBase<ModelRoleSetting> Parent, bool ReadOnly)
		{
			return new ModelRoleSetting(Parent, ReadOnly);
		}

		protected internal virtual ModelRoleSettings CreateModelRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ModelRoleSettings(Parent, ReadOnly);
		}

		protected internal virtual ModelRoleSettingHistory CreateModelRoleSettingHistory(DataObjectBase Parent)
		{
			return new ModelRoleSettingHistory(Parent);
		}

		protected internal virtual ModelRoleSettingHistories CreateModelRoleSettingHistories()
		{
			return new ModelRoleSettingHistories();
		}

		protected internal virtual ModelUserPermission CreateModelUserPermission(DataCollectionBase<ModelUserPermission> Parent, bool ReadOnly)
		{
			return new ModelUserPermission(Parent, ReadOnly);
		}

		protected internal virtual ModelUserPermissions CreateModelUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ModelUserPermissions(Parent, ReadOnly);
		}

		protected internal virtual ModelUserPermissionHistory CreateModelUserPermissionHistory(DataObjectBase Parent)
		{
			return new ModelUserPermissionHistory(Parent);
		}

		protected internal virtual ModelUserPermissionHistories CreateModelUserPermissionHistories()
		{
			return new ModelUserPermissionHistories();
		}

		/// <summary>
		/// User setting group closes the Model prefix.
		/// </summary>
		protected internal virtual ModelUserSetting CreateModelUserSetting(DataCollectionBase<ModelUserSetting> Parent, bool ReadOnly)
		{
			return new ModelUserSetting(Parent, ReadOnly);
		}

		protected internal virtual ModelUserSettings CreateModelUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ModelUserSettings(Parent, ReadOnly);
		}

		protected internal virtual ModelUserSettingHistory CreateModelUserSettingHistory(DataObjectBase Parent)
		{
			return new ModelUserSettingHistory(Parent);
		}

		protected internal virtual ModelUserSettingHistories CreateModelUserSettingHistories()
		{
			return new ModelUserSettingHistories();
		}

		/// <summary>
		/// Project prefix: besides the seven role and user groups it also has groups for Project
		/// itself, ProjectContent, ProjectContentUpdate and ProjectTask, all with the same
		/// four-creator shape. Here the record creator's parent is
		/// DataCollectionBase&lt;Project&gt;, so a project record is always created against a
		/// collection of projects.
		/// </summary>
		protected internal virtual Project CreateProject(DataCollectionBase<Project> Parent, bool ReadOnly)
		{
			return new Project(Parent, ReadOnly);
		}

		protected internal virtual Projects CreateProjects(DataObjectBase Parent, bool ReadOnly)
		{
			return new Projects(Parent, ReadOnly);
		}

		/// <summary>
		/// History of project records; takes any DataObjectBase as parent, which may or may not be
		/// a Project, since the type system does not narrow it here.
		/// </summary>
		protected internal virtual ProjectHistory CreateProjectHistory(DataObjectBase Parent)
		{
			return new ProjectHistory(Parent);
		}

		protected internal virtual ProjectHistories CreateProjectHistories()
		{
			return new ProjectHistories();
		}

		/// <summary>
		/// Content records. Groups across the class are ordered alphabetically by type name, which
		/// puts content and content update between Project and the preferred-role group and helps
		/// locate any creator.
		/// </summary>
		protected internal virtual ProjectContent CreateProjectContent(DataCollectionBase<ProjectContent> Parent, bool ReadOnly)
		{
			return new ProjectContent(Parent, ReadOnly);
		}

		protected internal virtual ProjectContents CreateProjectContents(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectContents(Parent, ReadOnly);
		}

		protected internal virtual ProjectContentHistory CreateProjectContentHistory(DataObjectBase Parent)
		{
			return new ProjectContentHistory(Parent);
		}

		protected internal virtual ProjectContentHistories CreateProjectContentHistories()
		{
			return new ProjectContentHistories();
		}

		/// <summary>
		/// Content update group; an override of this record creator receives the typed
		/// DataCollectionBase&lt;ProjectContentUpdate&gt; and can use it before or after
		/// constructing.
		/// </summary>
		protected internal virtual ProjectContentUpdate CreateProjectContentUpdate(DataCollectionBase<ProjectContentUpdate> Parent, bool ReadOnly)
		{
			return new ProjectContentUpdate(Parent, ReadOnly);
		}

		protected internal virtual ProjectContentUpdates CreateProjectContentUpdates(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectContentUpdates(Parent, ReadOnly);
		}

		protected internal virtual ProjectContentUpdateHistory CreateProjectContentUpdateHistory(DataObjectBase Parent)
		{
			return new ProjectContentUpdateHistory(Parent);
		}

		protected internal virtual ProjectContentUpdateHistories CreateProjectContentUpdateHistories()
		{
			return new ProjectContentUpdateHistories();
		}

		protected internal virtual ProjectPreferredRole CreateProjectPreferredRole(DataCollectionBase<ProjectPreferredRole> Parent, bool ReadOnly)
		{
			return new ProjectPreferredRole(Parent, ReadOnly);
		}

		/// <summary>
		/// Project preferred-role collection; its owner argument accepts a Project or any other
		/// DataObjectBase alike.
		/// </summary>
		protected internal virtual ProjectPreferredRoles CreateProjectPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectPreferredRoles(Parent, ReadOnly);
		}

		protected internal virtual ProjectPreferredRoleHistory CreateProjectPreferredRoleHistory(DataObjectBase Parent)
		{
			return new ProjectPreferredRoleHistory(Parent);
		}

		protected internal virtual ProjectPreferredRoleHistories CreateProjectPreferredRoleHistories()
		{
			return new ProjectPreferredRoleHistories();
		}

		/// <summary>
		/// Project role group; the preferred-role group just above and this one are separate, each
		/// with its own four creators and types.
		/// </summary>
		protected internal virtual ProjectRole CreateProjectRole(DataCollectionBase<ProjectRole> Parent, bool ReadOnly)
		{
			return new ProjectRole(Parent, ReadOnly);
		}

		protected internal virtual ProjectRoles CreateProjectRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectRoles(Parent, ReadOnly);
		}

		protected internal virtual ProjectRoleHistory CreateProjectRoleHistory(DataObjectBase Parent)
		{
			return new ProjectRoleHistory(Parent);
		}

		protected internal virtual ProjectRoleHistories CreateProjectRoleHistories()
		{
			return new ProjectRoleHistories();
		}

		protected internal virtual ProjectRoleAuthorizationObject CreateProjectRoleAuthorizationObject(DataCollectionBase<ProjectRoleAuthorizationObject> Parent, bool ReadOnly)
		{
			return new ProjectRoleAuthorizationObject(Parent, ReadOnly);
		}

		protected internal virtual ProjectRoleAuthorizationObjects CreateProjectRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectRoleAuthorizationObjects(Parent, ReadOnly);
		}

		protected internal virtual ProjectRoleAuthorizationObjectHistory CreateProjectRoleAuthorizationObjectHistory(DataObjectBase Parent)
		{
			return new ProjectRoleAuthorizationObjectHistory(Parent);
		}

		protected internal virtual ProjectRoleAuthorizationObjectHistories CreateProjectRoleAuthorizationObjectHistories()
		{
			return new ProjectRoleAuthorizationObjectHistories();
		}

		protected internal virtual ProjectRolePermission CreateProjectRolePermission(DataCollectionBase<ProjectRolePermission> Parent, bool ReadOnly)
		{
			return new ProjectRolePermission(Parent, ReadOnly);
		}

		protected internal virtual ProjectRolePermissions CreateProjectRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectRolePermissions(Parent, ReadOnly);
		}

		protected internal virtual ProjectRolePermissionHistory CreateProjectRolePermissionHistory(DataObjectBase Parent)
		{
			return new ProjectRolePermissionHistory(Parent);
		}

		protected internal virtual ProjectRolePermissionHistories CreateProjectRolePermissionHistories()
		{
			return new ProjectRolePermissionHistories();
		}

		protected internal virtual ProjectRoleSetting CreateProjectRoleSetting(DataCollectionBase<ProjectRoleSetting> Parent, bool ReadOnly)
		{
			return new ProjectRoleSetting(Parent, ReadOnly);
		}

		protected internal virtual ProjectRoleSettings CreateProjectRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectRoleSettings(Parent, ReadOnly);
		}

		protected internal virtual ProjectRoleSettingHistory CreateProjectRoleSettingHistory(DataObjectBase Parent)
		{
			return new ProjectRoleSettingHistory(Parent);
		}

		protected internal virtual ProjectRoleSettingHistories CreateProjectRoleSettingHistories()
		{
			return new ProjectRoleSettingHistories();
		}

		/// <summary>
		/// Task group, placed between the role groups and the user groups by alphabetical order;
		/// same record, collection, history record, history collection sequence.
		/// </summary>
		protected internal virtual ProjectTask CreateProjectTask(DataCollectionBase<ProjectTask> Parent, bool ReadOnly)
		{
			return new ProjectTask(Parent, ReadOnly);
		}

		protected internal virtual ProjectTasks CreateProjectTasks(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectTasks(Parent, ReadOnly);
		}

		protected internal virtual ProjectTaskHistory CreateProjectTaskHistory(DataObjectBase Parent)
		{
			return new ProjectTaskHistory(Parent);
		}

		/// <summary>
		/// Like every history collection creator, this returns a new ProjectTaskHistories built
		/// with no arguments, so no project or task reaches it from this method.
		/// </summary>
		protected internal virtual ProjectTaskHistories CreateProjectTaskHistories()
		{
			return new ProjectTaskHistories();
		}

		protected internal virtual ProjectUserPermission CreateProjectUserPermission(DataCollectionBase<ProjectUserPermission> Parent, bool ReadOnly)
		{
			return new ProjectUserPermission(Parent, ReadOnly);
		}

		protected internal virtual ProjectUserPermissions CreateProjectUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectUserPermissions(Parent, ReadOnly);
		}

		protected internal virtual ProjectUserPermissionHistory CreateProjectUserPermissionHistory(DataObjectBase Parent)
		{
			return new ProjectUserPermissionHistory(Parent);
		}

		protected internal virtual ProjectUserPermissionHistories CreateProjectUserPermissionHistories()
		{
			return new ProjectUserPermissionHistories();
		}

		/// <summary>
		/// User setting group ends the Project prefix; after it comes Reporting with the standard
		/// seven groups.
		/// </summary>
		protected internal virtual ProjectUserSetting CreateProjectUserSetting(DataCollectionBase<ProjectUserSetting> Parent, bool ReadOnly)
		{
			return new ProjectUserSetting(Parent, ReadOnly);
		}

		protected internal virtual ProjectUserSettings CreateProjectUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ProjectUserSettings(Parent, ReadOnly);
		}

		protected internal virtual ProjectUserSettingHistory CreateProjectUserSettingHistory(DataObjectBase Parent)
		{
			return new ProjectUserSettingHistory(Parent);
		}

		protected internal virtual ProjectUserSettingHistories CreateProjectUserSettingHistories()
		{
			return new ProjectUserSettingHistories();
		}

		/// <summary>
		/// Reporting prefix: preferred role, role, role authorization object, role permission, role
		/// setting, user permission and user setting, four creators each.
		/// </summary>
		protected internal virtual ReportingPreferredRole CreateReportingPreferredRole(DataCollectionBase<ReportingPreferredRole> Parent, bool ReadOnly)
		{
			return new ReportingPreferredRole(Parent, ReadOnly);
		}

		protected internal virtual ReportingPreferredRoles CreateReportingPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingPreferredRoles(Parent, ReadOnly);
		}

		protected internal virtual ReportingPreferredRoleHistory CreateReportingPreferredRoleHistory(DataObjectBase Parent)
		{
			return new ReportingPreferredRoleHistory(Parent);
		}

		protected internal virtual ReportingPreferredRoleHistories CreateReportingPreferredRoleHistories()
		{
			return new ReportingPreferredRoleHistories();
		}

		protected internal virtual ReportingRole CreateReportingRole(DataCollectionBase<ReportingRole> Parent, bool ReadOnly)
		{
			return new ReportingRole(Parent, ReadOnly);
		}

		/// <summary>
		/// Reporting role collection; whether ReadOnly is true or false, this method takes the same
		/// single path.
		/// </summary>
		protected internal virtual ReportingRoles CreateReportingRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingRoles(Parent, ReadOnly);
		}

		protected internal virtual ReportingRoleHistory CreateReportingRoleHistory(DataObjectBase Parent)
		{
			return new ReportingRoleHistory(Parent);
		}

		protected internal virtual ReportingRoleHistories CreateReportingRoleHistories()
		{
			return new ReportingRoleHistories();
		}

		/// <summary>
		/// Authorization objects for reporting roles; the record creator demands a collection of
		/// exactly this type, while the collection creator below accepts any DataObjectBase owner.
		/// </summary>
		protected internal virtual ReportingRoleAuthorizationObject CreateReportingRoleAuthorizationObject(DataCollectionBase<ReportingRoleAuthorizationObject> Parent, bool ReadOnly)
		{
			return new ReportingRoleAuthorizationObject(Parent, ReadOnly);
		}

		protected internal virtual ReportingRoleAuthorizationObjects CreateReportingRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingRoleAuthorizationObjects(Parent, ReadOnly);
		}

		protected internal virtual ReportingRoleAuthorizationObjectHistory CreateReportingRoleAuthorizationObjectHistory(DataObjectBase Parent)
		{
			return new ReportingRoleAuthorizationObjectHistory(Parent);
		}

		protected internal virtual ReportingRoleAuthorizationObjectHistories CreateReportingRoleAuthorizationObjectHistories()
		{
			return new ReportingRoleAuthorizationObjectHistories();
		}

		protected internal virtual ReportingRolePermission CreateReportingRolePermission(DataCollectionBase<ReportingRolePermission> Parent, bool ReadOnly)
		{
			return new ReportingRolePermission(Parent, ReadOnly);
		}

		protected internal virtual ReportingRolePermissions CreateReportingRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingRolePermissions(Parent, ReadOnly);
		}

		/// <summary>
		/// History record for reporting role permissions; the parent is forwarded without a check
		/// and without a ReadOnly flag, the same as every history record creator.
		/// </summary>
		protected internal virtual ReportingRolePermissionHistory CreateReportingRolePermissionHistory(DataObjectBase Parent)
		{
			return new ReportingRolePermissionHistory(Parent);
		}

		protected internal virtual ReportingRolePermissionHistories CreateReportingRolePermissionHistories()
		{
			return new ReportingRolePermissionHistories();
		}

		protected internal virtual ReportingRoleSetting CreateReportingRoleSetting(DataCollectionBase<ReportingRoleSetting> Parent, bool ReadOnly)
		{
			return new ReportingRoleSetting(Parent, ReadOnly);
		}

		protected internal virtual ReportingRoleSettings CreateReportingRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingRoleSettings(Parent, ReadOnly);
		}

		protected internal virtual ReportingRoleSettingHistory CreateReportingRoleSettingHistory(DataObjectBase Parent)
		{
			return new ReportingRoleSettingHistory(Parent);
		}

		protected internal virtual ReportingRoleSettingHistories CreateReportingRoleSettingHistories()
		{
			return new ReportingRoleSettingHistories();
		}

		/// <summary>
		/// Reporting user permissions; each creator is one constructor call, so a breakpoint here
		/// sees exactly the arguments the constructor will get.
		/// </summary>
		protected internal virtual ReportingUserPermission CreateReportingUserPermission(DataCollectionBase<ReportingUserPermission> Parent, bool ReadOnly)
		{
			return new ReportingUserPermission(Parent, ReadOnly);
		}

		protected internal virtual ReportingUserPermissions CreateReportingUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingUserPermissions(Parent, ReadOnly);
		}

		protected internal virtual ReportingUserPermissionHistory CreateReportingUserPermissionHistory(DataObjectBase Parent)
		{
			return new ReportingUserPermissionHistory(Parent);
		}

		protected internal virtual ReportingUserPermissionHistories CreateReportingUserPermissionHistories()
		{
			return new ReportingUserPermissionHistories();
		}

		protected internal virtual ReportingUserSetting CreateReportingUserSetting(DataCollectionBase<ReportingUserSetting> Parent, bool ReadOnly)
		{
			return new ReportingUserSetting(Parent, ReadOnly);
		}

		/// <summary>
		/// Reporting user setting collection; the signature matches every other collection creator,
		/// differing only in return type.
		/// </summary>
		protected internal virtual ReportingUserSettings CreateReportingUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingUserSettings(Parent, ReadOnly);
		}

		protected internal virtual ReportingUserSettingHistory CreateReportingUserSettingHistory(DataObjectBase Parent)
		{
			return new ReportingUserSettingHistory(Parent);
		}

		/// <summary>
		/// Last Reporting creator; the Setting prefix follows.
		/// </summary>
		protected internal virtual ReportingUserSettingHistories CreateReportingUserSettingHistories()
		{
			return new ReportingUserSettingHistories();
		}

		/// <summary>
		/// Setting prefix: Setting and SettingValue have all four creators, while
		/// SettingAuthenticationLevel, SettingDataType and SettingType have only record and
		/// collection creators; they are the only types in this class with no history creators, so
		/// a caller needing their history has nothing to call here.
		/// </summary>
		protected internal virtual Setting CreateSetting(DataCollectionBase<Setting> Parent, bool ReadOnly)
		{
			return new Setting(Parent, ReadOnly);
		}

		protected internal virtual Settings CreateSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new Settings(Parent, ReadOnly);
		}

		/// <summary>
		/// History record for settings, taking a DataObjectBase parent and no ReadOnly flag like
		/// the other history record creators.
		/// </summary>
		protected internal virtual SettingHistory CreateSettingHistory(DataObjectBase Parent)
		{
			return new SettingHistory(Parent);
		}

		protected internal virtual SettingHistories CreateSettingHistories()
		{
			return new SettingHistories();
		}

		/// <summary>
		/// Record creator for authentication levels, with no matching history creator in this
		/// class; only CreateSettingAuthenticationLevels follows.
		/// </summary>
		protected internal virtual SettingAuthenticationLevel CreateSettingAuthenticationLevel(DataCollectionBase<SettingAuthenticationLevel> Parent, bool ReadOnly)
		{
			return new SettingAuthenticationLevel(Parent, ReadOnly);
		}

		protected internal virtual SettingAuthenticationLevels CreateSettingAuthenticationLevels(DataObjectBase Parent, bool ReadOnly)
		{
			return new SettingAuthenticationLevels(Parent, ReadOnly);
		}

		/// <summary>
		/// Data type records; like SettingAuthenticationLevel and SettingType, this group ends
		/// after its collection creator.
		/// </summary>
		protected internal virtual SettingDataType CreateSettingDataType(DataCollectionBase<SettingDataType> Parent, bool ReadOnly)
		{
			return new SettingDataType(Parent, ReadOnly);
		}

		protected internal virtual SettingDataTypes CreateSettingDataTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new SettingDataTypes(Parent, ReadOnly);
		}

		/// <summary>
		/// Setting type records, the third type here with just the record and collection pair.
		/// </summary>
		protected internal virtual SettingType CreateSettingType(DataCollectionBase<SettingType> Parent, bool ReadOnly)
		{
			return new SettingType(Parent, ReadOnly);
		}

		protected internal virtual SettingTypes CreateSettingTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new SettingTypes(Parent, ReadOnly);
		}

		/// <summary>
		/// SettingValue returns to the full four-creator shape; it is a different type from
		/// AuthorizationSettingValue, and the two groups share nothing but the pattern.
		/// </summary>
		protected internal virtual SettingValue CreateSettingValue(DataCollectionBase<SettingValue> Parent, bool ReadOnly)
		{
			return new SettingValue(Parent, ReadOnly);
		}

		protected internal virtual SettingValues CreateSettingValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SettingValues(Parent, ReadOnly);
		}

		protected internal virtual SettingValueHistory CreateSettingValueHistory(DataObjectBase Parent)
		{
			return new SettingValueHistory(Parent);
		}

		/// <summary>
		/// History collection for setting values; Setting and SettingValue are the only types of
		/// this prefix with such a creator.
		/// </summary>
		protected internal virtual SettingValueHistories CreateSettingValueHistories()
		{
			return new SettingValueHistories();
		}

		/// <summary>
		/// VisualFramework prefix, with the same seven groups as the other role-and-user prefixes.
		/// </summary>
		protected internal virtual VisualFrameworkPreferredRole CreateVisualFrameworkPreferredRole(DataCollectionBase<VisualFrameworkPreferredRole> Parent, bool ReadOnly)
		{
			return new VisualFrameworkPreferredRole(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkPreferredRoles CreateVisualFrameworkPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new VisualFrameworkPreferredRoles(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkPreferredRoleHistory CreateVisualFrameworkPreferredRoleHistory(DataObjectBase Parent)
		{
			return new VisualFrameworkPreferredRoleHistory(Parent);
		}

		protected internal virtual VisualFrameworkPreferredRoleHistories CreateVisualFrameworkPreferredRoleHistories()
		{
			return new VisualFrameworkPreferredRoleHistories();
		}

		protected internal virtual VisualFrameworkRole CreateVisualFrameworkRole(DataCollectionBase<VisualFrameworkRole> Parent, bool ReadOnly)
		{
			return new VisualFrameworkRole(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkRoles CreateVisualFrameworkRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new VisualFrameworkRoles(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkRoleHistory CreateVisualFrameworkRoleHistory(DataObjectBase Parent)
		{
			return new VisualFrameworkRoleHistory(Parent);
		}

		protected internal virtual VisualFrameworkRoleHistories CreateVisualFrameworkRoleHistories()
		{
			return new VisualFrameworkRoleHistories();
		}

		/// <summary>
		/// Authorization-object group for this prefix; a subclass overriding only this record
		/// creator still gets base behaviour from the collection and history creators next to it.
		/// </summary>
		protected internal virtual VisualFrameworkRoleAuthorizationObject CreateVisualFrameworkRoleAuthorizationObject(DataCollectionBase<VisualFrameworkRoleAuthorizationObject> Parent, bool ReadOnly)
		{
			return new VisualFrameworkRoleAuthorizationObject(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkRoleAuthorizationObjects CreateVisualFrameworkRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			return new VisualFrameworkRoleAuthorizationObjects(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkRoleAuthorizationObjectHistory CreateVisualFrameworkRoleAuthorizationObjectHistory(DataObjectBase Parent)
		{
			return new VisualFrameworkRoleAuthorizationObjectHistory(Parent);
		}

		protected internal virtual VisualFrameworkRoleAuthorizationObjectHistories CreateVisualFrameworkRoleAuthorizationObjectHistories()
		{
			return new VisualFrameworkRoleAuthorizationObjectHistories();
		}

		protected internal virtual VisualFrameworkRolePermission CreateVisualFrameworkRolePermission(DataCollectionBase<VisualFrameworkRolePermission> Parent, bool ReadOnly)
		{
			return new VisualFrameworkRolePermission(Parent, ReadOnly);
		}

		/// <summary>
		/// Visual framework role permission collection; forwards owner and ReadOnly in declared
		/// order.
		/// </summary>
		protected internal virtual VisualFrameworkRolePermissions CreateVisualFrameworkRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new VisualFrameworkRolePermissions(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkRolePermissionHistory CreateVisualFrameworkRolePermissionHistory(DataObjectBase Parent)
		{
			return new VisualFrameworkRolePermissionHistory(Parent);
		}

		protected internal virtual VisualFrameworkRolePermissionHistories CreateVisualFrameworkRolePermissionHistories()
		{
			return new VisualFrameworkRolePermissionHistories();
		}

		/// <summary>
		/// Role setting group; ReadOnly reaches both record and collection constructors exactly as
		/// given, true or false.
		/// </summary>
		protected internal virtual VisualFrameworkRoleSetting CreateVisualFrameworkRoleSetting(DataCollectionBase<VisualFrameworkRoleSetting> Parent, bool ReadOnly)
		{
			return new VisualFrameworkRoleSetting(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkRoleSettings CreateVisualFrameworkRoleSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new VisualFrameworkRoleSettings(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkRoleSettingHistory CreateVisualFrameworkRoleSettingHistory(DataObjectBase Parent)
		{
			return new VisualFrameworkRoleSettingHistory(Parent);
		}

		protected internal virtual VisualFrameworkRoleSettingHistories CreateVisualFrameworkRoleSettingHistories()
		{
			return new VisualFrameworkRoleSettingHistories();
		}

		protected internal virtual VisualFrameworkUserPermission CreateVisualFrameworkUserPermission(DataCollectionBase<VisualFrameworkUserPermission> Parent, bool ReadOnly)
		{
			return new VisualFrameworkUserPermission(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkUserPermissions CreateVisualFrameworkUserPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new VisualFrameworkUserPermissions(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkUserPermissionHistory CreateVisualFrameworkUserPermissionHistory(DataObjectBase Parent)
		{
			return new VisualFrameworkUserPermissionHistory(Parent);
		}

		protected internal virtual VisualFrameworkUserPermissionHistories CreateVisualFrameworkUserPermissionHistories()
		{
			return new VisualFrameworkUserPermissionHistories();
		}

		/// <summary>
		/// User setting group closes the VisualFramework prefix.
		/// </summary>
		protected internal virtual VisualFrameworkUserSetting CreateVisualFrameworkUserSetting(DataCollectionBase<VisualFrameworkUserSetting> Parent, bool ReadOnly)
		{
			return new VisualFrameworkUserSetting(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkUserSettings CreateVisualFrameworkUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new VisualFrameworkUserSettings(Parent, ReadOnly);
		}

		protected internal virtual VisualFrameworkUserSettingHistory CreateVisualFrameworkUserSettingHistory(DataObjectBase Parent)
		{
			return new VisualFrameworkUserSettingHistory(Parent);
		}

		protected internal virtual VisualFrameworkUserSettingHistories CreateVisualFrameworkUserSettingHistories()
		{
			return new VisualFrameworkUserSettingHistories();
		}

		/// <summary>
		/// XMLType is the last group and stands alone like AuthorizationSettingValue: record,
		/// collection, history record and history collection, with the same argument forwarding as
		/// the rest.
		/// </summary>
		protected internal virtual XMLType CreateXMLType(DataCollectionBase<XMLType> Parent, bool ReadOnly)
		{
			return new XMLType(Parent, ReadOnly);
		}

		/// <summary>
		/// XMLType collection; like all collection creators, it takes a DataObjectBase owner and a
		/// ReadOnly flag.
		/// </summary>
		protected internal virtual XMLTypes CreateXMLTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new XMLTypes(Parent, ReadOnly);
		}

		protected internal virtual XMLTypeHistory CreateXMLTypeHistory(DataObjectBase Parent)
		{
			return new XMLTypeHistory(Parent);
		}

		/// <summary>
		/// Final creator: a parameterless history collection, returned new on each call.
		/// </summary>
		protected internal virtual XMLTypeHistories CreateXMLTypeHistories()
		{
			return new XMLTypeHistories();
		}
	}
}
