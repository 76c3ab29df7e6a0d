/*
 * Builds the objects of the Sso data tree through one overridable method per type, so callers get
 * instances here instead of calling their constructors directly. Each entity comes in up to four
 * shapes: a collection built from a parent DataObjectBase and a read-only flag, an item built from
 * a collection typed to that item plus the flag, a parameterless history collection, and a history
 * entry built from a parent DataObjectBase. Every method passes its arguments unchanged to the
 * matching constructor and returns the new instance, and no state is kept between calls, so the
 * methods can be called in any order. Because each method is virtual, a subclass can replace the
 * type it produces without touching any other method.
 */
using System.Web;
namespace AlnoLix.Tree
{
    /// <summary>
    /// The class has no fields, so a factory instance carries nothing except which overrides are in
    /// effect; two instances of the same class always behave the same.
    /// </summary>
    public class ClassFactorySSO
    {
		#region constructors
		/// <summary>
		/// Being protected internal, this constructor can be reached only from code in this
		/// assembly or from a derived class. It does no work, so a factory needs no setup before
		/// any Create method is called.
		/// </summary>
		protected internal ClassFactorySSO() { }
		#endregion

        #region CreateSsoPermissions
		/// <summary>
		/// Creates a permissions collection for Parent. ReadOnly goes to the constructor unchanged,
		/// and there is no null check here, so a null Parent reaches the SsoPermissions constructor
		/// as it is. An override may return any type derived from SsoPermissions, because the
		/// declared return type allows it.
		/// </summary>
		protected internal virtual SsoPermissions CreateSsoPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoPermissions(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoPermission
		/// <summary>
		/// The parent is typed as DataCollectionBase&lt;SsoPermission&gt;, so the compiler rejects
		/// a collection of any other element type. This keeps an item from being built against the
		/// wrong kind of list, a rule that holds for every item factory below.
		/// </summary>
		protected internal virtual SsoPermission CreateSsoPermission(DataCollectionBase<SsoPermission> Parent, bool ReadOnly)
		{
			return new SsoPermission(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoPermissionHistories
		/// <summary>
		/// Unlike the live collection factory, this one takes no parent and no flag, so the new
		/// history collection gets nothing from this class beyond its own construction.
		/// </summary>
		protected internal virtual SsoPermissionHistories CreateSsoPermissionHistories()
		{
			return new SsoPermissionHistories();
		}
        #endregion

        #region CreateSsoPermissionHistory
		/// <summary>
		/// A history entry is tied to a DataObjectBase parent, not to a typed collection. This is
		/// the reverse of CreateSsoPermission, whose parent must be a
		/// DataCollectionBase&lt;SsoPermission&gt;.
		/// </summary>
		protected internal virtual SsoPermissionHistory CreateSsoPermissionHistory(DataObjectBase Parent)
		{
            return new SsoPermissionHistory(Parent);
		}
        #endregion

        #region CreateSsoSettings
		/// <summary>
		/// This method has the same shape as CreateSsoPermissions. For example, a call with
		/// ReadOnly set to true runs new SsoSettings(Parent, true), and the flag is passed on
		/// unchanged.
		/// </summary>
		protected internal virtual SsoSettings CreateSsoSettings(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoSettings(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoSetting
		/// <summary>
		/// Overriding only this method changes how setting items are made while CreateSsoSettings
		/// keeps building the standard collection, because each is a separate virtual call.
		/// </summary>
		protected internal virtual SsoSetting CreateSsoSetting(DataCollectionBase<SsoSetting> Parent, bool ReadOnly)
		{
			return new SsoSetting(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoSettingHistories
		/// <summary>
		/// Takes no arguments, so every call returns a fresh, separate SsoSettingHistories. No
		/// instance is cached or shared between callers.
		/// </summary>
		protected internal virtual SsoSettingHistories CreateSsoSettingHistories()
		{
			return new SsoSettingHistories();
		}
        #endregion

        #region CreateSsoSettingHistory
		/// <summary>
		/// Passing a null Parent is not caught here; any check on it depends on the
		/// SsoSettingHistory constructor.
		/// </summary>
		protected internal virtual SsoSettingHistory CreateSsoSettingHistory(DataObjectBase Parent)
		{
            return new SsoSettingHistory(Parent);
		}
        #endregion

        #region CreateSsoCustomGroups
		/// <summary>
		/// Opens the custom group family. Besides its own four factories, it has nested factories
		/// for manual groups, property values and roles, and each nested set follows the same four
		/// shapes.
		/// </summary>
		protected internal virtual SsoCustomGroups CreateSsoCustomGroups(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroups(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomGroup
		/// <summary>
		/// The item's parent must be a DataCollectionBase&lt;SsoCustomGroup&gt;, so a custom group
		/// item cannot be created against a user or role collection.
		/// </summary>
		protected internal virtual SsoCustomGroup CreateSsoCustomGroup(DataCollectionBase<SsoCustomGroup> Parent, bool ReadOnly)
		{
			return new SsoCustomGroup(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomGroupHistories
		/// <summary>
		/// Takes no arguments, so repeated calls return separate SsoCustomGroupHistories objects
		/// with nothing linking them to one another.
		/// </summary>
		protected internal virtual SsoCustomGroupHistories CreateSsoCustomGroupHistories()
		{
			return new SsoCustomGroupHistories();
		}
        #endregion

        #region CreateSsoCustomGroupHistory
		protected internal virtual SsoCustomGroupHistory CreateSsoCustomGroupHistory(DataObjectBase Parent)
		{
            return new SsoCustomGroupHistory(Parent);
		}
        #endregion

        #region CreateSsoCustomGroupManualGroups
		/// <summary>
		/// This is a nested collection under a custom group. Parent is typed only as
		/// DataObjectBase, so the compiler accepts any DataObjectBase here, not just an
		/// SsoCustomGroup.
		/// </summary>
		protected internal virtual SsoCustomGroupManualGroups CreateSsoCustomGroupManualGroups(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroupManualGroups(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomGroupManualGroup
		/// <summary>
		/// The item parent is typed to SsoCustomGroupManualGroup collections. This keeps these
		/// entries apart from SsoCustomUserManualGroup and SsoManualUserManualGroup items, which
		/// have their own factories further down.
		/// </summary>
		protected internal virtual SsoCustomGroupManualGroup CreateSsoCustomGroupManualGroup(DataCollectionBase<SsoCustomGroupManualGroup> Parent, bool ReadOnly)
		{
			return new SsoCustomGroupManualGroup(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomGroupManualGroupHistories
		protected internal virtual SsoCustomGroupManualGroupHistories CreateSsoCustomGroupManualGroupHistories()
		{
			return new SsoCustomGroupManualGroupHistories();
		}
        #endregion

        #region CreateSsoCustomGroupManualGroupHistory
		/// <summary>
		/// Like the other history entry factories, this takes a single DataObjectBase and no
		/// read-only flag. The caller has no way to mark the entry read-only when creating it.
		/// </summary>
		protected internal virtual SsoCustomGroupManualGroupHistory CreateSsoCustomGroupManualGroupHistory(DataObjectBase Parent)
		{
            return new SsoCustomGroupManualGroupHistory(Parent);
		}
        #endregion

        #region CreateSsoCustomGroupPropertyValues
		/// <summary>
		/// Parent and ReadOnly go straight to the SsoCustomGroupPropertyValues constructor. This
		/// factory adds no validation and no defaults.
		/// </summary>
		protected internal virtual SsoCustomGroupPropertyValues CreateSsoCustomGroupPropertyValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroupPropertyValues(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomGroupPropertyValue
		/// <summary>
		/// Only collections whose element type is SsoCustomGroupPropertyValue are accepted as the
		/// parent, so a property value cannot be attached to the wrong list.
		/// </summary>
		protected internal virtual SsoCustomGroupPropertyValue CreateSsoCustomGroupPropertyValue(DataCollectionBase<SsoCustomGroupPropertyValue> Parent, bool ReadOnly)
		{
			return new SsoCustomGroupPropertyValue(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomGroupPropertyValueHistories
		protected internal virtual SsoCustomGroupPropertyValueHistories CreateSsoCustomGroupPropertyValueHistories()
		{
			return new SsoCustomGroupPropertyValueHistories();
		}
        #endregion

        #region CreateSsoCustomGroupPropertyValueHistory
		protected internal virtual SsoCustomGroupPropertyValueHistory CreateSsoCustomGroupPropertyValueHistory(DataObjectBase Parent)
		{
            return new SsoCustomGroupPropertyValueHistory(Parent);
		}
        #endregion

        #region CreateSsoCustomGroupRoles
		/// <summary>
		/// Builds the role collection nested under a custom group. It is a separate virtual method
		/// from CreateSsoRoles, so overriding one has no effect on the other.
		/// </summary>
		protected internal virtual SsoCustomGroupRoles CreateSsoCustomGroupRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroupRoles(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomGroupRole
		/// <summary>
		/// An override returning a type derived from SsoCustomGroupRole changes every custom-group
		/// role item built through this factory, and leaves the collection and history types as
		/// they are.
		/// </summary>
		protected internal virtual SsoCustomGroupRole CreateSsoCustomGroupRole(DataCollectionBase<SsoCustomGroupRole> Parent, bool ReadOnly)
		{
			return new SsoCustomGroupRole(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomGroupRoleHistories
		protected internal virtual SsoCustomGroupRoleHistories CreateSsoCustomGroupRoleHistories()
		{
			return new SsoCustomGroupRoleHistories();
		}
        #endregion

        #region CreateSsoCustomGroupRoleHistory
		protected internal virtual SsoCustomGroupRoleHistory CreateSsoCustomGroupRoleHistory(DataObjectBase Parent)
		{
            return new SsoCustomGroupRoleHistory(Parent);
		}
        #endregion

        #region CreateSsoCustomUsers
		/// <summary>
		/// Opens the custom user family. It mirrors the custom group factories, with nested manual
		/// groups, property values and roles, each in the same four shapes.
		/// </summary>
		protected internal virtual SsoCustomUsers CreateSsoCustomUsers(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomUsers(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomUser
		/// <summary>
		/// The typed collection parameter ties each custom user to a
		/// DataCollectionBase&lt;SsoCustomUser&gt;, so it cannot be attached to a collection of any
		/// other element type.
		/// </summary>
		protected internal virtual SsoCustomUser CreateSsoCustomUser(DataCollectionBase<SsoCustomUser> Parent, bool ReadOnly)
		{
			return new SsoCustomUser(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomUserHistories
		protected internal virtual SsoCustomUserHistories CreateSsoCustomUserHistories()
		{
			return new SsoCustomUserHistories();
		}
        #endregion

        #region CreateSsoCustomUserHistory
		/// <summary>
		/// Returns a new history entry on every call. Nothing here prevents two entries from being
		/// created for the same Parent.
		/// </summary>
		protected internal virtual SsoCustomUserHistory CreateSsoCustomUserHistory(DataObjectBase Parent)
		{
            return new SsoCustomUserHistory(Parent);
		}
        #endregion

        #region CreateSsoCustomUserManualGroups
		/// <summary>
		/// Nested manual-group collection for custom users. Like the other nested collection
		/// factories, it accepts any DataObjectBase as Parent.
		/// </summary>
		protected internal virtual SsoCustomUserManualGroups CreateSsoCustomUserManualGroups(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomUserManualGroups(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomUserManualGroup
		protected internal virtual SsoCustomUserManualGroup CreateSsoCustomUserManualGroup(DataCollectionBase<SsoCustomUserManualGroup> Parent, bool ReadOnly)
		{
			return new SsoCustomUserManualGroup(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomUserManualGroupHistories
		protected internal virtual SsoCustomUserManualGroupHistories CreateSsoCustomUserManualGroupHistories()
		{
			return new SsoCustomUserManualGroupHistories();
		}
        #endregion

        #region CreateSsoCustomUserManualGroupHistory
		protected internal virtual SsoCustomUserManualGroupHistory CreateSsoCustomUserManualGroupHistory(DataObjectBase Parent)
		{
            return new SsoCustomUserManualGroupHistory(Parent);
		}
        #endregion

        #region CreateSsoCustomUserPropertyValues
		/// <summary>
		/// Same collection shape: with ReadOnly false the call becomes new
		/// SsoCustomUserPropertyValues(Parent, false), and nothing is added or changed along the
		/// way.
		/// </summary>
		protected internal virtual SsoCustomUserPropertyValues CreateSsoCustomUserPropertyValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomUserPropertyValues(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomUserPropertyValue
		protected internal virtual SsoCustomUserPropertyValue CreateSsoCustomUserPropertyValue(DataCollectionBase<SsoCustomUserPropertyValue> Parent, bool ReadOnly)
		{
			return new SsoCustomUserPropertyValue(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomUserPropertyValueHistories
		protected internal virtual SsoCustomUserPropertyValueHistories CreateSsoCustomUserPropertyValueHistories()
		{
			return new SsoCustomUserPropertyValueHistories();
		}
        #endregion

        #region CreateSsoCustomUserPropertyValueHistory
		protected internal virtual SsoCustomUserPropertyValueHistory CreateSsoCustomUserPropertyValueHistory(DataObjectBase Parent)
		{
            return new SsoCustomUserPropertyValueHistory(Parent);
		}
        #endregion

        #region CreateSsoCustomUserRoles
		/// <summary>
		/// Role collection nested under a custom user. It is built separately from both
		/// CreateSsoCustomGroupRoles and CreateSsoRoles.
		/// </summary>
		protected internal virtual SsoCustomUserRoles CreateSsoCustomUserRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomUserRoles(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomUserRole
		protected internal virtual SsoCustomUserRole CreateSsoCustomUserRole(DataCollectionBase<SsoCustomUserRole> Parent, bool ReadOnly)
		{
			return new SsoCustomUserRole(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoCustomUserRoleHistories
		protected internal virtual SsoCustomUserRoleHistories CreateSsoCustomUserRoleHistories()
		{
			return new SsoCustomUserRoleHistories();
		}
        #endregion

        #region CreateSsoCustomUserRoleHistory
		protected internal virtual SsoCustomUserRoleHistory CreateSsoCustomUserRoleHistory(DataObjectBase Parent)
		{
            return new SsoCustomUserRoleHistory(Parent);
		}
        #endregion

        #region CreateSsoGlobalPropertyValues
		/// <summary>
		/// The global property values family is not nested under a user or group, yet its
		/// collection still takes a DataObjectBase parent and a flag, the same as the nested ones.
		/// </summary>
		protected internal virtual SsoGlobalPropertyValues CreateSsoGlobalPropertyValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoGlobalPropertyValues(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoGlobalPropertyValue
		/// <summary>
		/// Items must belong to a DataCollectionBase&lt;SsoGlobalPropertyValue&gt;, so a global
		/// value cannot be placed in a user or group property-value collection.
		/// </summary>
		protected internal virtual SsoGlobalPropertyValue CreateSsoGlobalPropertyValue(DataCollectionBase<SsoGlobalPropertyValue> Parent, bool ReadOnly)
		{
			return new SsoGlobalPropertyValue(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoGlobalPropertyValueHistories
		protected internal virtual SsoGlobalPropertyValueHistories CreateSsoGlobalPropertyValueHistories()
		{
			return new SsoGlobalPropertyValueHistories();
		}
        #endregion

        #region CreateSsoGlobalPropertyValueHistory
		protected internal virtual SsoGlobalPropertyValueHistory CreateSsoGlobalPropertyValueHistory(DataObjectBase Parent)
		{
            return new SsoGlobalPropertyValueHistory(Parent);
		}
        #endregion

        #region CreateSsoManualGroups
		/// <summary>
		/// Opens the manual group family. Together with manual users below, it has the same nested
		/// manual groups, property values and roles as the custom families.
		/// </summary>
		protected internal virtual SsoManualGroups CreateSsoManualGroups(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualGroups(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualGroup
		/// <summary>
		/// Each call gives a new item bound to the given collection parent, with the read-only flag
		/// forwarded as received.
		/// </summary>
		protected internal virtual SsoManualGroup CreateSsoManualGroup(DataCollectionBase<SsoManualGroup> Parent, bool ReadOnly)
		{
			return new SsoManualGroup(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualGroupHistories
		protected internal virtual SsoManualGroupHistories CreateSsoManualGroupHistories()
		{
			return new SsoManualGroupHistories();
		}
        #endregion

        #region CreateSsoManualGroupHistory
		protected internal virtual SsoManualGroupHistory CreateSsoManualGroupHistory(DataObjectBase Parent)
		{
            return new SsoManualGroupHistory(Parent);
		}
        #endregion

        #region CreateSsoManualGroupPropertyValues
		/// <summary>
		/// Property-value collection nested under a manual group, built from the same two arguments
		/// as every other live collection.
		/// </summary>
		protected internal virtual SsoManualGroupPropertyValues CreateSsoManualGroupPropertyValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualGroupPropertyValues(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualGroupPropertyValue
		protected internal virtual SsoManualGroupPropertyValue CreateSsoManualGroupPropertyValue(DataCollectionBase<SsoManualGroupPropertyValue> Parent, bool ReadOnly)
		{
			return new SsoManualGroupPropertyValue(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualGroupPropertyValueHistories
		protected internal virtual SsoManualGroupPropertyValueHistories CreateSsoManualGroupPropertyValueHistories()
		{
			return new SsoManualGroupPropertyValueHistories();
		}
        #endregion

        #region CreateSsoManualGroupPropertyValueHistory
		protected internal virtual SsoManualGroupPropertyValueHistory CreateSsoManualGroupPropertyValueHistory(DataObjectBase Parent)
		{
            return new SsoManualGroupPropertyValueHistory(Parent);
		}
        #endregion

        #region CreateSsoManualGroupRoles
		/// <summary>
		/// Role collection for manual groups. Overriding it leaves the custom group and custom user
		/// role collections as they are.
		/// </summary>
		protected internal virtual SsoManualGroupRoles CreateSsoManualGroupRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualGroupRoles(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualGroupRole
		protected internal virtual SsoManualGroupRole CreateSsoManualGroupRole(DataCollectionBase<SsoManualGroupRole> Parent, bool ReadOnly)
		{
			return new SsoManualGroupRole(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualGroupRoleHistories
		protected internal virtual SsoManualGroupRoleHistories CreateSsoManualGroupRoleHistories()
		{
			return new SsoManualGroupRoleHistories();
		}
        #endregion

        #region CreateSsoManualGroupRoleHistory
		protected internal virtual SsoManualGroupRoleHistory CreateSsoManualGroupRoleHistory(DataObjectBase Parent)
		{
            return new SsoManualGroupRoleHistory(Parent);
		}
        #endregion

        #region CreateSsoManualUsers
		/// <summary>
		/// Opens the manual user family. Its factories mirror the custom user set one for one,
		/// except that they produce the SsoManualUser types.
		/// </summary>
		protected internal virtual SsoManualUsers CreateSsoManualUsers(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualUsers(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualUser
		protected internal virtual SsoManualUser CreateSsoManualUser(DataCollectionBase<SsoManualUser> Parent, bool ReadOnly)
		{
			return new SsoManualUser(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualUserHistories
		protected internal virtual SsoManualUserHistories CreateSsoManualUserHistories()
		{
			return new SsoManualUserHistories();
		}
        #endregion

        #region CreateSsoManualUserHistory
		protected internal virtual SsoManualUserHistory CreateSsoManualUserHistory(DataObjectBase Parent)
		{
            return new SsoManualUserHistory(Parent);
		}
        #endregion

        #region CreateSsoManualUserManualGroups
		/// <summary>
		/// Nested manual groups of a manual user, built exactly as the custom user equivalent but
		/// as a separate type and a separate virtual method.
		/// </summary>
		protected internal virtual SsoManualUserManualGroups CreateSsoManualUserManualGroups(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualUserManualGroups(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualUserManualGroup
		protected internal virtual SsoManualUserManualGroup CreateSsoManualUserManualGroup(DataCollectionBase<SsoManualUserManualGroup> Parent, bool ReadOnly)
		{
			return new SsoManualUserManualGroup(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualUserManualGroupHistories
		protected internal virtual SsoManualUserManualGroupHistories CreateSsoManualUserManualGroupHistories()
		{
			return new SsoManualUserManualGroupHistories();
		}
        #endregion

        #region CreateSsoManualUserManualGroupHistory
		protected internal virtual SsoManualUserManualGroupHistory CreateSsoManualUserManualGroupHistory(DataObjectBase Parent)
		{
            return new SsoManualUserManualGroupHistory(Parent);
		}
        #endregion

        #region CreateSsoManualUserPropertyValues
		/// <summary>
		/// Forwards both arguments without change. For example, with ReadOnly true the new
		/// SsoManualUserPropertyValues receives true as well.
		/// </summary>
		protected internal virtual SsoManualUserPropertyValues CreateSsoManualUserPropertyValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualUserPropertyValues(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualUserPropertyValue
		protected internal virtual SsoManualUserPropertyValue CreateSsoManualUserPropertyValue(DataCollectionBase<SsoManualUserPropertyValue> Parent, bool ReadOnly)
		{
			return new SsoManualUserPropertyValue(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualUserPropertyValueHistories
		protected internal virtual SsoManualUserPropertyValueHistories CreateSsoManualUserPropertyValueHistories()
		{
			return new SsoManualUserPropertyValueHistories();
		}
        #endregion

        #region CreateSsoManualUserPropertyValueHistory
		protected internal virtual SsoManualUserPropertyValueHistory CreateSsoManualUserPropertyValueHistory(DataObjectBase Parent)
		{
            return new SsoManualUserPropertyValueHistory(Parent);
		}
        #endregion

        #region CreateSsoManualUserRoles
		/// <summary>
		/// Role collection nested under a manual user, the last of the four nested role collection
		/// factories in this class.
		/// </summary>
		protected internal virtual SsoManualUserRoles CreateSsoManualUserRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualUserRoles(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualUserRole
		protected internal virtual SsoManualUserRole CreateSsoManualUserRole(DataCollectionBase<SsoManualUserRole> Parent, bool ReadOnly)
		{
			return new SsoManualUserRole(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoManualUserRoleHistories
		protected internal virtual SsoManualUserRoleHistories CreateSsoManualUserRoleHistories()
		{
			return new SsoManualUserRoleHistories();
		}
        #endregion

        #region CreateSsoManualUserRoleHistory
		protected internal virtual SsoManualUserRoleHistory CreateSsoManualUserRoleHistory(DataObjectBase Parent)
		{
            return new SsoManualUserRoleHistory(Parent);
		}
        #endregion

        #region CreateSsoPropertyDataTypes
		/// <summary>
		/// The property data type family has only collection and item factories. This class has no
		/// history methods for it, unlike most other families.
		/// </summary>
		protected internal virtual SsoPropertyDataTypes CreateSsoPropertyDataTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoPropertyDataTypes(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoPropertyDataType
		/// <summary>
		/// The item parent is typed to SsoPropertyDataType collections, in line with the other item
		/// factories.
		/// </summary>
		protected internal virtual SsoPropertyDataType CreateSsoPropertyDataType(DataCollectionBase<SsoPropertyDataType> Parent, bool ReadOnly)
		{
			return new SsoPropertyDataType(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoPropertyDefinitions
		/// <summary>
		/// Starts the property definition family, which has all four shapes, including history
		/// collection and history entry.
		/// </summary>
		protected internal virtual SsoPropertyDefinitions CreateSsoPropertyDefinitions(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoPropertyDefinitions(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoPropertyDefinition
		protected internal virtual SsoPropertyDefinition CreateSsoPropertyDefinition(DataCollectionBase<SsoPropertyDefinition> Parent, bool ReadOnly)
		{
			return new SsoPropertyDefinition(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoPropertyDefinitionHistories
		protected internal virtual SsoPropertyDefinitionHistories CreateSsoPropertyDefinitionHistories()
		{
			return new SsoPropertyDefinitionHistories();
		}
        #endregion

        #region CreateSsoPropertyDefinitionHistory
		protected internal virtual SsoPropertyDefinitionHistory CreateSsoPropertyDefinitionHistory(DataObjectBase Parent)
		{
            return new SsoPropertyDefinitionHistory(Parent);
		}
        #endregion

        #region CreateSsoPropertyDefinitionSets
		/// <summary>
		/// Definition sets form a separate family from single definitions, each with its own
		/// collection, item and history factories.
		/// </summary>
		protected internal virtual SsoPropertyDefinitionSets CreateSsoPropertyDefinitionSets(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoPropertyDefinitionSets(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoPropertyDefinitionSet
		protected internal virtual SsoPropertyDefinitionSet CreateSsoPropertyDefinitionSet(DataCollectionBase<SsoPropertyDefinitionSet> Parent, bool ReadOnly)
		{
			return new SsoPropertyDefinitionSet(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoPropertyDefinitionSetHistories
		protected internal virtual SsoPropertyDefinitionSetHistories CreateSsoPropertyDefinitionSetHistories()
		{
			return new SsoPropertyDefinitionSetHistories();
		}
        #endregion

        #region CreateSsoPropertyDefinitionSetHistory
		protected internal virtual SsoPropertyDefinitionSetHistory CreateSsoPropertyDefinitionSetHistory(DataObjectBase Parent)
		{
            return new SsoPropertyDefinitionSetHistory(Parent);
		}
        #endregion

        #region CreateSsoProviders
		/// <summary>
		/// Opens the provider family. Each provider type has its own overridable factory like the
		/// rest.
		/// </summary>
		protected internal virtual SsoProviders CreateSsoProviders(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoProviders(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoProvider
		protected internal virtual SsoProvider CreateSsoProvider(DataCollectionBase<SsoProvider> Parent, bool ReadOnly)
		{
			return new SsoProvider(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoProviderHistories
		protected internal virtual SsoProviderHistories CreateSsoProviderHistories()
		{
			return new SsoProviderHistories();
		}
        #endregion

        #region CreateSsoProviderHistory
		protected internal virtual SsoProviderHistory CreateSsoProviderHistory(DataObjectBase Parent)
		{
            return new SsoProviderHistory(Parent);
		}
        #endregion

        #region CreateSsoProviderEntrys
		/// <summary>
		/// The provider entries collection follows the same collection shape and forwards Parent
		/// and ReadOnly unchanged.
		/// </summary>
		protected internal virtual SsoProviderEntrys CreateSsoProviderEntrys(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoProviderEntrys(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoProviderEntry
		/// <summary>
		/// Entries must belong to a DataCollectionBase&lt;SsoProviderEntry&gt;, so they cannot be
		/// added to the provider collection itself.
		/// </summary>
		protected internal virtual SsoProviderEntry CreateSsoProviderEntry(DataCollectionBase<SsoProviderEntry> Parent, bool ReadOnly)
		{
			return new SsoProviderEntry(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoProviderEntryHistories
		protected internal virtual SsoProviderEntryHistories CreateSsoProviderEntryHistories()
		{
			return new SsoProviderEntryHistories();
		}
        #endregion

        #region CreateSsoProviderEntryHistory
		protected internal virtual SsoProviderEntryHistory CreateSsoProviderEntryHistory(DataObjectBase Parent)
		{
            return new SsoProviderEntryHistory(Parent);
		}
        #endregion

        #region CreateSsoRoles
		/// <summary>
		/// Top-level role collection. It is distinct from the role collections nested under users
		/// and groups, which have their own factories above.
		/// </summary>
		protected internal virtual SsoRoles CreateSsoRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoRoles(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoRole
		/// <summary>
		/// Overriding this changes only items created through this factory; role items made by the
		/// nested role factories are not affected.
		/// </summary>
		protected internal virtual SsoRole CreateSsoRole(DataCollectionBase<SsoRole> Parent, bool ReadOnly)
		{
			return new SsoRole(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoRoleHistories
		protected internal virtual SsoRoleHistories CreateSsoRoleHistories()
		{
			return new SsoRoleHistories();
		}
        #endregion

        #region CreateSsoRoleHistory
		protected internal virtual SsoRoleHistory CreateSsoRoleHistory(DataObjectBase Parent)
		{
            return new SsoRoleHistory(Parent);
		}
        #endregion

        #region CreateSsoRolePermissions
		/// <summary>
		/// Role permissions are a collection of their own, separate from both SsoPermissions and
		/// the role collections.
		/// </summary>
		protected internal virtual SsoRolePermissions CreateSsoRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoRolePermissions(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoRolePermission
		protected internal virtual SsoRolePermission CreateSsoRolePermission(DataCollectionBase<SsoRolePermission> Parent, bool ReadOnly)
		{
			return new SsoRolePermission(Parent, ReadOnly);
		}
        #endregion

        #region CreateSsoRolePermissionHistory
		/// <summary>
		/// The history entry factory comes before the history collection factory here, the reverse
		/// of the other families. The order has no effect, since each method is independent and
		/// keeps no state.
		/// </summary>
		protected internal virtual SsoRolePermissionHistory CreateSsoRolePermissionHistory(DataObjectBase Parent)
		{
            return new SsoRolePermissionHistory(Parent);
		}
        #endregion

        #region CreateSsoRolePermissionHistories
		/// <summary>
		/// Parameterless like every other history collection factory, so each call returns a new
		/// and independent SsoRolePermissionHistories.
		/// </summary>
		protected internal virtual SsoRolePermissionHistories CreateSsoRolePermissionHistories()
		{
			return new SsoRolePermissionHistories();
		}
        #endregion
    }
}
