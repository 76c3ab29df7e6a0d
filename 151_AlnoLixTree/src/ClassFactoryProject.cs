/*
 * Builds the tree's data objects through one overridable virtual method per type. Most types come
 * in a set of four creators: an item made from a DataCollectionBase parent and a ReadOnly flag, a
 * collection made from a DataObjectBase parent and the same flag, a history record made from a
 * DataObjectBase parent alone, and a history collection made with no arguments. Every method holds
 * no state and hands its arguments unchanged to the matching constructor, so each call returns a
 * new instance. A subclass can change the type built by any single creator by overriding it, and
 * every other creator keeps its default.
 */
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The class has no fields, so nothing carries over between calls: creators can be called in
	/// any order, and a result depends only on the arguments given. Creators are ordered
	/// alphabetically by the name of the type they build, so the place of any creator can be found
	/// from that name.
	/// </summary>
	public class ClassFactoryProject
	{
		/// <summary>
		/// Because this constructor is protected internal, code in the same assembly can create the
		/// factory directly, and code elsewhere can reach it only through a derived class. It sets
		/// nothing up, since the class has no state.
		/// </summary>
		protected internal ClassFactoryProject()
		{
		}

		#region / / current
		/// <summary>
		/// Item creators take the collection-level DataCollectionBase as parent, while the
		/// collection creators take the object-level DataObjectBase. The ReadOnly flag is passed
		/// through as is, so the AleaPreferredRole constructor alone decides what it does.
		/// </summary>
		protected internal virtual AleaPreferredRole CreateAleaPreferredRole(DataCollectionBase Parent, bool ReadOnly)
		{
			// Nothing is cached or reused: two calls of CreateAleaPreferredRole(c, true) give two
			// distinct AleaPreferredRole objects, both built with c and true.
			return new AleaPreferredRole(Parent, ReadOnly);
		}

		/// <summary>
		/// Collection creators switch the parent type to DataObjectBase. The ReadOnly argument
		/// given here goes only to the collection's own constructor.
		/// </summary>
		protected internal virtual AleaPreferredRoles CreateAleaPreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new AleaPreferredRoles(Parent, ReadOnly);
		}

		/// <summary>
		/// History record creators take no ReadOnly flag, so a history record gets nothing from
		/// this factory except its parent.
		/// </summary>
		protected internal virtual AleaPreferredRoleHistory CreateAleaPreferredRoleHistory(DataObjectBase Parent)
		{
			return new AleaPreferredRoleHistory(Parent);
		}

		/// <summary>
		/// History collection creators are the only creators with no parameters. No parent is
		/// passed, so this call ties the new collection to no owner.
		/// </summary>
		protected internal virtual AleaPreferredRoleHistories CreateAleaPreferredRoleHistories()
		{
			// An override may return any type derived from AleaPreferredRoleHistories, because
			// this signature fixes only that base return type.
			return new AleaPreferredRoleHistories();
		}

		/// <summary>
		/// AleaRole uses the same four-creator layout. Overriding only this item creator changes
		/// the items built, while AleaRoles, AleaRoleHistory and AleaRoleHistories keep their
		/// default types.
		/// </summary>
		protected internal virtual AleaRole CreateAleaRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new AleaRole(Parent, ReadOnly);
		}

		protected internal virtual AleaRoles CreateAleaRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new AleaRoles(Parent, ReadOnly);
		}

		/// <summary>
		/// Like every history record creator, this one passes Parent straight on and does no null
		/// check at this level.
		/// </summary>
		protected internal virtual AleaRoleHistory CreateAleaRoleHistory(DataObjectBase Parent)
		{
			return new AleaRoleHistory(Parent);
		}

		protected internal virtual AleaRoleHistories CreateAleaRoleHistories()
		{
			return new AleaRoleHistories();
		}

		/// <summary>
		/// For authorization objects, the Parent and ReadOnly pair is handled exactly as it is for
		/// roles: both values reach the AleaRoleAuthorizationObject constructor unchanged.
		/// </summary>
		protected internal virtual AleaRoleAuthorizationObject CreateAleaRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
		{
			return new AleaRoleAuthorizationObject(Parent, ReadOnly);
		}

		protected internal virtual AleaRoleAuthorizationObjects CreateAleaRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
		{
			return new AleaRoleAuthorizationObjects(Parent, ReadOnly);
		}

		protected internal virtual AleaRoleAuthorizationObjectHistory CreateAleaRoleAuthorizationObjectHistory(DataObjectBase Parent)
		{
			return new AleaRoleAuthorizationObjectHistory(Parent);
		}

		protected internal virtual AleaRoleAuthorizationObjectHistories CreateAleaRoleAuthorizationObjectHistories()
		{
			return new AleaRoleAuthorizationObjectHistories();
		}

		/// <summary>
		/// Overrides are independent of each other. Replacing CreateAleaRolePermission does not
		/// change what CreateAleaRolePermissions returns, so a derived item type and a derived
		/// collection type each need their own override.
		/// </summary>
		protected internal virtual AleaRolePermission CreateAleaRolePermission(DataCollectionBase Parent, bool ReadOnly)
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
		/// Role settings have the same argument shape as role permissions; only the types
		/// constructed are different.
		/// </summary>
		protected internal virtual AleaRoleSetting CreateAleaRoleSetting(DataCollectionBase Parent, bool ReadOnly)
		{
			return new AleaRoleSetting(Parent, ReadOnly);
		}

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
		/// User-level permission creators have the same signatures as the role-level ones. No
		/// argument marks the difference; only the type that is built does.
		/// </summary>
		protected internal virtual AleaUserPermission CreateAleaUserPermission(DataCollectionBase Parent, bool ReadOnly)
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

		protected internal virtual AleaUserPermissionHistories CreateAleaUserPermissionHistories()
		{
			return new AleaUserPermissionHistories();
		}

		/// <summary>
		/// This is the last of the seven Alea groups. The same seven suffixes appear again below
		/// for ApplicationBookingStore, ApplicationPlanning, Model, Project, Reporting and
		/// VisualFramework.
		/// </summary>
		protected internal virtual AleaUserSetting CreateAleaUserSetting(DataCollectionBase Parent, bool ReadOnly)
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

		protected internal virtual AleaUserSettingHistories CreateAleaUserSettingHistories()
		{
			return new AleaUserSettingHistories();
		}

		/// <summary>
		/// ApplicationBookingStore repeats the Alea set: PreferredRole, Role,
		/// RoleAuthorizationObject, RolePermission, RoleSetting, UserPermission and UserSetting,
		/// each with item, collection, history and history-collection creators in that order.
		/// </summary>
		protected internal virtual ApplicationBookingStorePreferredRole CreateApplicationBookingStorePreferredRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStorePreferredRole(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStorePreferredRoles CreateApplicationBookingStorePreferredRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStorePreferredRoles(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStorePreferredRoleHistory CreateApplicationBookingStorePreferredRoleHistory(DataObjectBase Parent)
		{
			return new ApplicationBookingStorePreferredRoleHistory(Parent);
		}

		/// <summary>
		/// This creator has no parameters like every history collection creator, so an override
		/// here cannot tell which object the collection is meant for, because no such argument
		/// reaches it.
		/// </summary>
		protected internal virtual ApplicationBookingStorePreferredRoleHistories CreateApplicationBookingStorePreferredRoleHistories()
		{
			return new ApplicationBookingStorePreferredRoleHistories();
		}

		/// <summary>
		/// The caller's ReadOnly choice is the only switch this factory forwards, and it reaches
		/// the ApplicationBookingStoreRole unchanged.
		/// </summary>
		protected internal virtual ApplicationBookingStoreRole CreateApplicationBookingStoreRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRole(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreRoles CreateApplicationBookingStoreRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRoles(Parent, ReadOnly);
		}

		/// <summary>
		/// A derived factory can return a subtype of ApplicationBookingStoreRoleHistory here
		/// without touching the role item or collection creators above.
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
		/// For items and collections, Parent always comes first and ReadOnly second, in the same
		/// order as the constructor calls made here.
		/// </summary>
		protected internal virtual ApplicationBookingStoreRoleAuthorizationObject CreateApplicationBookingStoreRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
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
		/// Role permission creators for this family differ from the Alea ones only in the types
		/// they build. Parent types and the parameter list are identical.
		/// </summary>
		protected internal virtual ApplicationBookingStoreRolePermission CreateApplicationBookingStoreRolePermission(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRolePermission(Parent, ReadOnly);
		}

		protected internal virtual ApplicationBookingStoreRolePermissions CreateApplicationBookingStoreRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationBookingStoreRolePermissions(Parent, ReadOnly);
		}

		/// <summary>
		/// The history record receives the same DataObjectBase parent type that the collection
		/// creator just above it accepts.
		/// </summary>
		protected internal virtual ApplicationBookingStoreRolePermissionHistory CreateApplicationBookingStoreRolePermissionHistory(DataObjectBase Parent)
		{
			return new ApplicationBookingStoreRolePermissionHistory(Parent);
		}

		protected internal virtual ApplicationBookingStoreRolePermissionHistories CreateApplicationBookingStoreRolePermissionHistories()
		{
			return new ApplicationBookingStoreRolePermissionHistories();
		}

		/// <summary>
		/// Setting items here get a DataCollectionBase parent, like every other item, even though
		/// the name says setting rather than role or permission.
		/// </summary>
		protected internal virtual ApplicationBookingStoreRoleSetting CreateApplicationBookingStoreRoleSetting(DataCollectionBase Parent, bool ReadOnly)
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
		/// User permission creators for ApplicationBookingStore follow the shared layout, so they
		/// can be overridden one by one in the same way as the role-level ones.
		/// </summary>
		protected internal virtual ApplicationBookingStoreUserPermission CreateApplicationBookingStoreUserPermission(DataCollectionBase Parent, bool ReadOnly)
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

		protected internal virtual ApplicationBookingStoreUserPermissionHistories CreateApplicationBookingStoreUserPermissionHistories()
		{
			return new ApplicationBookingStoreUserPermissionHistories();
		}

		/// <summary>
		/// This is the last ApplicationBookingStore group. Its history collection creator, like
		/// every other one, takes no arguments.
		/// </summary>
		protected internal virtual ApplicationBookingStoreUserSetting CreateApplicationBookingStoreUserSetting(DataCollectionBase Parent, bool ReadOnly)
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
		/// ApplicationPlanning brings the same seven groups again. Every creator in this family has
		/// a signature that matches its ApplicationBookingStore counterpart, with only the type
		/// names changed.
		/// </summary>
		protected internal virtual ApplicationPlanningPreferredRole CreateApplicationPlanningPreferredRole(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// A new history collection is built on each call. If a caller wants to share one, it must
		/// keep the reference itself, because this method stores nothing.
		/// </summary>
		protected internal virtual ApplicationPlanningPreferredRoleHistories CreateApplicationPlanningPreferredRoleHistories()
		{
			return new ApplicationPlanningPreferredRoleHistories();
		}

		/// <summary>
		/// The ApplicationPlanningRole item creator passes Parent and ReadOnly straight on. A null
		/// Parent is not rejected here and goes to the constructor as it is.
		/// </summary>
		protected internal virtual ApplicationPlanningRole CreateApplicationPlanningRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ApplicationPlanningRole(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningRoles CreateApplicationPlanningRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new ApplicationPlanningRoles(Parent, ReadOnly);
		}

		protected internal virtual ApplicationPlanningRoleHistory CreateApplicationPlanningRoleHistory(DataObjectBase Parent)
		{
			return new ApplicationPlanningRoleHistory(Parent);
		}

		protected internal virtual ApplicationPlanningRoleHistories CreateApplicationPlanningRoleHistories()
		{
			return new ApplicationPlanningRoleHistories();
		}

		/// <summary>
		/// Authorization objects under ApplicationPlanning roles use the usual four-creator shape.
		/// </summary>
		protected internal virtual ApplicationPlanningRoleAuthorizationObject CreateApplicationPlanningRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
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
		/// Override this to make ApplicationPlanningRolePermission items of a derived type. The
		/// collection creator below is unaffected unless it is overridden as well.
		/// </summary>
		protected internal virtual ApplicationPlanningRolePermission CreateApplicationPlanningRolePermission(DataCollectionBase Parent, bool ReadOnly)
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
		/// ApplicationPlanning role setting creators follow the shared pattern, taking a
		/// collection-level parent for items and an object-level parent for collections and history
		/// records.
		/// </summary>
		protected internal virtual ApplicationPlanningRoleSetting CreateApplicationPlanningRoleSetting(DataCollectionBase Parent, bool ReadOnly)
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
		/// The user permission items for this family get ReadOnly exactly as the caller gives it.
		/// The factory applies no default value of its own.
		/// </summary>
		protected internal virtual ApplicationPlanningUserPermission CreateApplicationPlanningUserPermission(DataCollectionBase Parent, bool ReadOnly)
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
		/// This is the last ApplicationPlanning group. Its four creators mirror the UserSetting
		/// groups of the earlier families.
		/// </summary>
		protected internal virtual ApplicationPlanningUserSetting CreateApplicationPlanningUserSetting(DataCollectionBase Parent, bool ReadOnly)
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
		/// AuthorizationSettingValue stands alone, outside any of the seven-group families, yet it
		/// still gets the complete set of item, collection, history and history-collection
		/// creators.
		/// </summary>
		protected internal virtual AuthorizationSettingValue CreateAuthorizationSettingValue(DataCollectionBase Parent, bool ReadOnly)
		{
			return new AuthorizationSettingValue(Parent, ReadOnly);
		}

		protected internal virtual AuthorizationSettingValues CreateAuthorizationSettingValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new AuthorizationSettingValues(Parent, ReadOnly);
		}

		protected internal virtual AuthorizationSettingValueHistory CreateAuthorizationSettingValueHistory(DataObjectBase Parent)
		{
			return new AuthorizationSettingValueHistory(Parent);
		}

		/// <summary>
		/// This history collection, like the others, is created without a parent and has no link to
		/// the AuthorizationSettingValues built by the creator above.
		/// </summary>
		protected internal virtual AuthorizationSettingValueHistories CreateAuthorizationSettingValueHistories()
		{
			return new AuthorizationSettingValueHistories();
		}

		/// <summary>
		/// Model is the fourth family with the seven suffixes. Its PreferredRole group comes first,
		/// matching the alphabetical order used throughout.
		/// </summary>
		protected internal virtual ModelPreferredRole CreateModelPreferredRole(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// The ModelRole item creator builds from a DataCollectionBase parent. Calling it twice
		/// with the same parent yields two separate ModelRole objects.
		/// </summary>
		protected internal virtual ModelRole CreateModelRole(DataCollectionBase Parent, bool ReadOnly)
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

		protected internal virtual ModelRoleHistories CreateModelRoleHistories()
		{
			return new ModelRoleHistories();
		}

		/// <summary>
		/// Model role authorization objects keep the usual four creators. The history record
		/// creator is the one among them without a ReadOnly flag.
		/// </summary>
		protected internal virtual ModelRoleAuthorizationObject CreateModelRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// Each ModelRolePermission creator is virtual, so each one can be replaced on its own.
		/// </summary>
		protected internal virtual ModelRolePermission CreateModelRolePermission(DataCollectionBase Parent, bool ReadOnly)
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
		/// Model role setting creators share one argument layout with every other role setting
		/// group in the class.
		/// </summary>
		protected internal virtual ModelRoleSetting CreateModelRoleSetting(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// Model user permission items get whatever ReadOnly value the caller passes, with no
		/// change made here.
		/// </summary>
		protected internal virtual ModelUserPermission CreateModelUserPermission(DataCollectionBase Parent, bool ReadOnly)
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
		/// This is the last Model group. The history collection creator at the end of it is
		/// parameterless.
		/// </summary>
		protected internal virtual ModelUserSetting CreateModelUserSetting(DataCollectionBase Parent, bool ReadOnly)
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
		/// Project has its own Project, ProjectContent, ProjectContentUpdate and ProjectTask types
		/// as well as the seven shared suffixes. Alphabetical order places ProjectTask between
		/// ProjectRoleSetting and ProjectUserPermission.
		/// </summary>
		protected internal virtual Project CreateProject(DataCollectionBase Parent, bool ReadOnly)
		{
			return new Project(Parent, ReadOnly);
		}

		protected internal virtual Projects CreateProjects(DataObjectBase Parent, bool ReadOnly)
		{
			return new Projects(Parent, ReadOnly);
		}

		/// <summary>
		/// The ProjectHistory record is built from its parent alone; nothing in this method reads
		/// or records a ReadOnly value for it.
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
		/// ProjectContent uses the standard four creators. Items take a collection-level parent,
		/// and the collection takes an object-level one.
		/// </summary>
		protected internal virtual ProjectContent CreateProjectContent(DataCollectionBase Parent, bool ReadOnly)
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
		/// ProjectContentUpdate is a separate type with its own four creators. It is not made
		/// through the ProjectContent creators, so overriding those leaves these unchanged.
		/// </summary>
		protected internal virtual ProjectContentUpdate CreateProjectContentUpdate(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// This is a parameterless history collection for content updates; each call builds a new,
		/// separate ProjectContentUpdateHistories object.
		/// </summary>
		protected internal virtual ProjectContentUpdateHistories CreateProjectContentUpdateHistories()
		{
			return new ProjectContentUpdateHistories();
		}

		/// <summary>
		/// Project's preferred role creators open the seven-suffix part of this family and match
		/// the other families' signatures exactly.
		/// </summary>
		protected internal virtual ProjectPreferredRole CreateProjectPreferredRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ProjectPreferredRole(Parent, ReadOnly);
		}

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
		/// ProjectRole items are built from Parent and ReadOnly. An override returning a subtype
		/// has to accept this same pair, because callers pass nothing else.
		/// </summary>
		protected internal virtual ProjectRole CreateProjectRole(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// Project role authorization objects follow the usual pattern of four virtual creators
		/// that can each be overridden separately.
		/// </summary>
		protected internal virtual ProjectRoleAuthorizationObject CreateProjectRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// ProjectRolePermission creators pass their arguments through untouched. Derived factories
		/// usually override the item and collection creators together when both types change.
		/// </summary>
		protected internal virtual ProjectRolePermission CreateProjectRolePermission(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// The project role setting creators differ from the permission creators above only in the
		/// types they return.
		/// </summary>
		protected internal virtual ProjectRoleSetting CreateProjectRoleSetting(DataCollectionBase Parent, bool ReadOnly)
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
		/// ProjectTask is the last type specific to Project. Its four creators sit in alphabetical
		/// place between role settings and user permissions.
		/// </summary>
		protected internal virtual ProjectTask CreateProjectTask(DataCollectionBase Parent, bool ReadOnly)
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

		protected internal virtual ProjectTaskHistories CreateProjectTaskHistories()
		{
			return new ProjectTaskHistories();
		}

		/// <summary>
		/// Project user permission creators keep the shared layout. The history record here takes a
		/// DataObjectBase parent, like every history record in the class.
		/// </summary>
		protected internal virtual ProjectUserPermission CreateProjectUserPermission(DataCollectionBase Parent, bool ReadOnly)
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
		/// This is the last Project group. After it, Reporting repeats the seven suffixes once
		/// more.
		/// </summary>
		protected internal virtual ProjectUserSetting CreateProjectUserSetting(DataCollectionBase Parent, bool ReadOnly)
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
		/// Reporting is the fifth family to repeat the seven groups. Every creator keeps the same
		/// parameter list as its counterpart in the families above.
		/// </summary>
		protected internal virtual ReportingPreferredRole CreateReportingPreferredRole(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// The ReportingRole item creator gives back a new ReportingRole on every call. Nothing is
		/// checked or looked up beforehand.
		/// </summary>
		protected internal virtual ReportingRole CreateReportingRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ReportingRole(Parent, ReadOnly);
		}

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
		/// Reporting role authorization objects get the standard four creators.
		/// </summary>
		protected internal virtual ReportingRoleAuthorizationObject CreateReportingRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// Each Reporting role permission creator is a separate virtual method, so overriding one
		/// leaves its three siblings with their default types.
		/// </summary>
		protected internal virtual ReportingRolePermission CreateReportingRolePermission(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ReportingRolePermission(Parent, ReadOnly);
		}

		protected internal virtual ReportingRolePermissions CreateReportingRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingRolePermissions(Parent, ReadOnly);
		}

		protected internal virtual ReportingRolePermissionHistory CreateReportingRolePermissionHistory(DataObjectBase Parent)
		{
			return new ReportingRolePermissionHistory(Parent);
		}

		protected internal virtual ReportingRolePermissionHistories CreateReportingRolePermissionHistories()
		{
			return new ReportingRolePermissionHistories();
		}

		/// <summary>
		/// Reporting role settings take their parent types in the same way as all other role
		/// settings: DataCollectionBase for the item, and DataObjectBase for the collection and the
		/// history record.
		/// </summary>
		protected internal virtual ReportingRoleSetting CreateReportingRoleSetting(DataCollectionBase Parent, bool ReadOnly)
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
		/// ReadOnly reaches the ReportingUserPermission constructor exactly as the caller passes
		/// it.
		/// </summary>
		protected internal virtual ReportingUserPermission CreateReportingUserPermission(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// This is the last Reporting group. Its history collection creator is parameterless, like
		/// all the others.
		/// </summary>
		protected internal virtual ReportingUserSetting CreateReportingUserSetting(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ReportingUserSetting(Parent, ReadOnly);
		}

		protected internal virtual ReportingUserSettings CreateReportingUserSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new ReportingUserSettings(Parent, ReadOnly);
		}

		protected internal virtual ReportingUserSettingHistory CreateReportingUserSettingHistory(DataObjectBase Parent)
		{
			return new ReportingUserSettingHistory(Parent);
		}

		protected internal virtual ReportingUserSettingHistories CreateReportingUserSettingHistories()
		{
			return new ReportingUserSettingHistories();
		}

		/// <summary>
		/// Setting has the full four creators. The three Setting types that follow it
		/// alphabetically, up to SettingValue, have only item and collection creators.
		/// </summary>
		protected internal virtual Setting CreateSetting(DataCollectionBase Parent, bool ReadOnly)
		{
			return new Setting(Parent, ReadOnly);
		}

		protected internal virtual Settings CreateSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new Settings(Parent, ReadOnly);
		}

		protected internal virtual SettingHistory CreateSettingHistory(DataObjectBase Parent)
		{
			return new SettingHistory(Parent);
		}

		/// <summary>
		/// SettingHistories is built with no arguments. Each call returns a new SettingHistories
		/// instance.
		/// </summary>
		protected internal virtual SettingHistories CreateSettingHistories()
		{
			return new SettingHistories();
		}

		/// <summary>
		/// SettingAuthenticationLevel has only an item creator and a collection creator. This class
		/// has no history record or history collection creator for it, so no history override point
		/// exists for it here.
		/// </summary>
		protected internal virtual SettingAuthenticationLevel CreateSettingAuthenticationLevel(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SettingAuthenticationLevel(Parent, ReadOnly);
		}

		protected internal virtual SettingAuthenticationLevels CreateSettingAuthenticationLevels(DataObjectBase Parent, bool ReadOnly)
		{
			return new SettingAuthenticationLevels(Parent, ReadOnly);
		}

		/// <summary>
		/// SettingDataType also has just two creators: an item from a DataCollectionBase parent and
		/// a collection from a DataObjectBase parent, both taking ReadOnly.
		/// </summary>
		protected internal virtual SettingDataType CreateSettingDataType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SettingDataType(Parent, ReadOnly);
		}

		protected internal virtual SettingDataTypes CreateSettingDataTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new SettingDataTypes(Parent, ReadOnly);
		}

		/// <summary>
		/// SettingType is the third Setting type with only item and collection creators. No history
		/// creators follow it.
		/// </summary>
		protected internal virtual SettingType CreateSettingType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SettingType(Parent, ReadOnly);
		}

		protected internal virtual SettingTypes CreateSettingTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new SettingTypes(Parent, ReadOnly);
		}

		/// <summary>
		/// SettingValue has the full set of four creators again, unlike the two-creator Setting
		/// types just above it.
		/// </summary>
		protected internal virtual SettingValue CreateSettingValue(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SettingValue(Parent, ReadOnly);
		}

		protected internal virtual SettingValues CreateSettingValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SettingValues(Parent, ReadOnly);
		}

		/// <summary>
		/// The SettingValueHistory record takes only its DataObjectBase parent, the same parent
		/// type its collection creator accepts.
		/// </summary>
		protected internal virtual SettingValueHistory CreateSettingValueHistory(DataObjectBase Parent)
		{
			return new SettingValueHistory(Parent);
		}

		protected internal virtual SettingValueHistories CreateSettingValueHistories()
		{
			return new SettingValueHistories();
		}

		/// <summary>
		/// VisualFramework is the last family with the seven suffixes. It keeps the signatures used
		/// by every earlier family.
		/// </summary>
		protected internal virtual VisualFrameworkPreferredRole CreateVisualFrameworkPreferredRole(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// The VisualFrameworkRole item is built fresh from Parent and ReadOnly. The factory keeps
		/// no record of the roles it has built.
		/// </summary>
		protected internal virtual VisualFrameworkRole CreateVisualFrameworkRole(DataCollectionBase Parent, bool ReadOnly)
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
		/// VisualFramework role authorization objects follow the standard four-creator pattern.
		/// </summary>
		protected internal virtual VisualFrameworkRoleAuthorizationObject CreateVisualFrameworkRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// Overriding CreateVisualFrameworkRolePermission changes only the items; the collection,
		/// the history record and the history collection keep their own defaults.
		/// </summary>
		protected internal virtual VisualFrameworkRolePermission CreateVisualFrameworkRolePermission(DataCollectionBase Parent, bool ReadOnly)
		{
			return new VisualFrameworkRolePermission(Parent, ReadOnly);
		}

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
		/// VisualFramework role setting creators have the same argument layout as the other role
		/// setting groups.
		/// </summary>
		protected internal virtual VisualFrameworkRoleSetting CreateVisualFrameworkRoleSetting(DataCollectionBase Parent, bool ReadOnly)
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

		/// <summary>
		/// User permission items for this family get the caller's ReadOnly value unchanged.
		/// </summary>
		protected internal virtual VisualFrameworkUserPermission CreateVisualFrameworkUserPermission(DataCollectionBase Parent, bool ReadOnly)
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
		/// This is the last VisualFramework group, ending in a parameterless history collection
		/// creator.
		/// </summary>
		protected internal virtual VisualFrameworkUserSetting CreateVisualFrameworkUserSetting(DataCollectionBase Parent, bool ReadOnly)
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
		/// XMLType comes last alphabetically and has the full four creators. Its item creator
		/// passes Parent and ReadOnly straight to the XMLType constructor.
		/// </summary>
		protected internal virtual XMLType CreateXMLType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new XMLType(Parent, ReadOnly);
		}

		/// <summary>
		/// The XMLTypes collection takes an object-level DataObjectBase parent, like every
		/// collection creator in the class.
		/// </summary>
		protected internal virtual XMLTypes CreateXMLTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new XMLTypes(Parent, ReadOnly);
		}

		/// <summary>
		/// The XMLTypeHistory record is built from its parent alone, with no ReadOnly flag.
		/// </summary>
		protected internal virtual XMLTypeHistory CreateXMLTypeHistory(DataObjectBase Parent)
		{
			return new XMLTypeHistory(Parent);
		}

		/// <summary>
		/// This is the last creator in the class. Like every history collection creator, it takes
		/// no arguments and returns a new instance on each call.
		/// </summary>
		protected internal virtual XMLTypeHistories CreateXMLTypeHistories()
		{
			return new XMLTypeHistories();
		}
		#endregion
	}
}
