/*
 * Creates every SSO data object, collection, history record and history collection through one
 * overridable method per type, so code that needs one asks a factory instead of calling a
 * constructor itself. Each entity gets up to four creators: an item built with a
 * DataCollectionBase parent and a ReadOnly flag, a collection built with a DataObjectBase parent
 * and a ReadOnly flag, a history record built with a DataObjectBase parent, and a history
 * collection built with no arguments. The factory holds no state, checks no argument and caches
 * nothing, so every call returns a fresh instance and calls may come in any order.
 */
namespace AlnoLix.Tree
{
	/// <summary>
	/// All creators are protected internal virtual, so only this assembly and subclasses can call
	/// them. A subclass can replace any single creator to return a derived type while every other
	/// creator keeps its default. Because dispatch is virtual, the replacement takes effect for
	/// every caller holding a ClassFactorySSO reference to that subclass.
	/// </summary>
	public class ClassFactorySSO
	{
		/// <summary>
		/// The protected internal constructor lets only this assembly or a subclass create a
		/// factory. It has nothing to set up because the class declares no fields, and since it
		/// takes no parameters a subclass constructor needs no base arguments.
		/// </summary>
		protected internal ClassFactorySSO()
		    {
            }
		#region SSOCustomGroup
		/// <summary>
		/// Item creator: Parent is the collection the new SsoCustomGroup belongs under, not an
		/// owning object, and ReadOnly is forwarded untouched. Neither is validated here, so a null
		/// Parent reaches the SsoCustomGroup constructor as it is and any failure comes from there.
		/// </summary>
		protected internal virtual SsoCustomGroup CreateSsoCustomGroup(DataCollectionBase Parent,bool ReadOnly)
		    {
                    // No lookup precedes the new, so two calls with the same Parent yield two
                    // distinct objects. This method does not add the result to Parent; any linking
                    // is left to the constructor or the caller.
                    return new SsoCustomGroup(Parent, ReadOnly); 
            }
		/// <summary>
		/// Collection creator: its Parent is a DataObjectBase, the object that owns the list, which
		/// is the opposite of the item creator. This alternation lets an object own a collection
		/// whose items are in turn created with that collection as their parent.
		/// </summary>
		protected internal virtual SsoCustomGroups CreateSsoCustomGroups(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomGroups(Parent,ReadOnly); 
            }
		/// <summary>
		/// History records take no ReadOnly flag, so a caller cannot request a writable or
		/// read-only history through this factory. Any such behaviour belongs to the
		/// SsoCustomGroupHistory type.
		/// </summary>
		protected internal virtual SsoCustomGroupHistory CreateSsoCustomGroupHistory(DataObjectBase Parent)
		    {
                    return new SsoCustomGroupHistory(Parent); 
            }
		/// <summary>
		/// The history collection is created with no parent and no root, so it is unbound when
		/// returned and the caller must attach it to its owner before use.
		/// DatabaseProviderDataTypeHistories in this document shows that shape: its parameterless
		/// constructor only aliases the dictionary, and Init(root, parent) later stores both and
		/// loads the members.
		/// </summary>
		protected internal virtual SsoCustomGroupHistories CreateSsoCustomGroupHistories()
		    {
                    return new SsoCustomGroupHistories(); 
            }
		#endregion
		#region SSOCustomGroupManualGroup
		/// <summary>
		/// Each region keeps the same order (item, collection, history, history collection) and the
		/// same argument shapes, so an added entity can copy a region and change only the type
		/// names. A region that skips a creator, as SsoPropertyDataType does, simply leaves that
		/// operation out of the factory.
		/// </summary>
		protected internal virtual SsoCustomGroupManualGroup CreateSsoCustomGroupManualGroup(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomGroupManualGroup(Parent, ReadOnly); 
            }
		protected internal virtual SsoCustomGroupManualGroups CreateSsoCustomGroupManualGroups(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomGroupManualGroups(Parent,ReadOnly); 
            }
		protected internal virtual SsoCustomGroupManualGroupHistory CreateSsoCustomGroupManualGroupHistory(DataObjectBase Parent)
		    {
                    return new SsoCustomGroupManualGroupHistory(Parent); 
            }
		protected internal virtual SsoCustomGroupManualGroupHistories CreateSsoCustomGroupManualGroupHistories()
		    {
                    return new SsoCustomGroupManualGroupHistories(); 
            }
		#endregion
		#region SSOCustomGroupPropertyValue
		/// <summary>
		/// The ReadOnly argument is passed straight to the constructor with no default, so a caller
		/// always chooses it explicitly. For example, CreateSsoCustomGroupPropertyValue(list, true)
		/// builds a value with ReadOnly true, and the same list with false gives a second, separate
		/// instance built with false.
		/// </summary>
		protected internal virtual SsoCustomGroupPropertyValue CreateSsoCustomGroupPropertyValue(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomGroupPropertyValue(Parent, ReadOnly); 
            }
		protected internal virtual SsoCustomGroupPropertyValues CreateSsoCustomGroupPropertyValues(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomGroupPropertyValues(Parent,ReadOnly); 
            }
		protected internal virtual SsoCustomGroupPropertyValueHistory CreateSsoCustomGroupPropertyValueHistory(DataObjectBase Parent)
		    {
                    return new SsoCustomGroupPropertyValueHistory(Parent); 
            }
		protected internal virtual SsoCustomGroupPropertyValueHistories CreateSsoCustomGroupPropertyValueHistories()
		    {
                    return new SsoCustomGroupPropertyValueHistories(); 
            }
		#endregion
		#region SSOCustomGroupRole
		/// <summary>
		/// Example of overriding: a subclass whose CreateSsoCustomGroupRole returns a class derived
		/// from SsoCustomGroupRole makes every call through that factory return the derived object.
		/// CreateSsoCustomGroupRoles, the history creators and every other region still return
		/// their base types unless they are overridden too.
		/// </summary>
		protected internal virtual SsoCustomGroupRole CreateSsoCustomGroupRole(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomGroupRole(Parent, ReadOnly); 
            }
		protected internal virtual SsoCustomGroupRoles CreateSsoCustomGroupRoles(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomGroupRoles(Parent,ReadOnly); 
            }
		protected internal virtual SsoCustomGroupRoleHistory CreateSsoCustomGroupRoleHistory(DataObjectBase Parent)
		    {
                    return new SsoCustomGroupRoleHistory(Parent); 
            }
		protected internal virtual SsoCustomGroupRoleHistories CreateSsoCustomGroupRoleHistories()
		    {
                    return new SsoCustomGroupRoleHistories(); 
            }
		#endregion
		#region SSOCustomUser
		/// <summary>
		/// The return type is fixed as SsoCustomUser, so an override may return that class or a
		/// subclass but never an unrelated type. The compiler enforces the same rule at every
		/// creator.
		/// </summary>
		protected internal virtual SsoCustomUser CreateSsoCustomUser(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomUser(Parent, ReadOnly); 
            }
		protected internal virtual SsoCustomUsers CreateSsoCustomUsers(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomUsers(Parent,ReadOnly); 
            }
		protected internal virtual SsoCustomUserHistory CreateSsoCustomUserHistory(DataObjectBase Parent)
		    {
                    return new SsoCustomUserHistory(Parent); 
            }
		protected internal virtual SsoCustomUserHistories CreateSsoCustomUserHistories()
		    {
                    return new SsoCustomUserHistories(); 
            }
		#endregion
		#region SSOCustomUserManualGroup
		protected internal virtual SsoCustomUserManualGroup CreateSsoCustomUserManualGroup(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomUserManualGroup(Parent, ReadOnly); 
            }
		protected internal virtual SsoCustomUserManualGroups CreateSsoCustomUserManualGroups(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomUserManualGroups(Parent,ReadOnly); 
            }
		protected internal virtual SsoCustomUserManualGroupHistory CreateSsoCustomUserManualGroupHistory(DataObjectBase Parent)
		    {
                    return new SsoCustomUserManualGroupHistory(Parent); 
            }
		protected internal virtual SsoCustomUserManualGroupHistories CreateSsoCustomUserManualGroupHistories()
		    {
                    return new SsoCustomUserManualGroupHistories(); 
            }
		#endregion
		#region SSOCustomUserPropertyValue
		protected internal virtual SsoCustomUserPropertyValue CreateSsoCustomUserPropertyValue(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomUserPropertyValue(Parent, ReadOnly); 
            }
		protected internal virtual SsoCustomUserPropertyValues CreateSsoCustomUserPropertyValues(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomUserPropertyValues(Parent,ReadOnly); 
            }
		protected internal virtual SsoCustomUserPropertyValueHistory CreateSsoCustomUserPropertyValueHistory(DataObjectBase Parent)
		    {
                    return new SsoCustomUserPropertyValueHistory(Parent); 
            }
		protected internal virtual SsoCustomUserPropertyValueHistories CreateSsoCustomUserPropertyValueHistories()
		    {
                    return new SsoCustomUserPropertyValueHistories(); 
            }
		#endregion
		#region SSOCustomUserRole
		protected internal virtual SsoCustomUserRole CreateSsoCustomUserRole(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomUserRole(Parent, ReadOnly); 
            }
		protected internal virtual SsoCustomUserRoles CreateSsoCustomUserRoles(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoCustomUserRoles(Parent,ReadOnly); 
            }
		protected internal virtual SsoCustomUserRoleHistory CreateSsoCustomUserRoleHistory(DataObjectBase Parent)
		    {
                    return new SsoCustomUserRoleHistory(Parent); 
            }
		protected internal virtual SsoCustomUserRoleHistories CreateSsoCustomUserRoleHistories()
		    {
                    return new SsoCustomUserRoleHistories(); 
            }
		#endregion
		#region SSOGlobalPropertyValue
		protected internal virtual SsoGlobalPropertyValue CreateSsoGlobalPropertyValue(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoGlobalPropertyValue(Parent, ReadOnly); 
            }
		protected internal virtual SsoGlobalPropertyValues CreateSsoGlobalPropertyValues(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoGlobalPropertyValues(Parent,ReadOnly); 
            }
		protected internal virtual SsoGlobalPropertyValueHistory CreateSsoGlobalPropertyValueHistory(DataObjectBase Parent)
		    {
                    return new SsoGlobalPropertyValueHistory(Parent); 
            }
		protected internal virtual SsoGlobalPropertyValueHistories CreateSsoGlobalPropertyValueHistories()
		    {
                    return new SsoGlobalPropertyValueHistories(); 
            }
		#endregion
		#region SSOManualGroup
		/// <summary>
		/// The item call passes Parent before ReadOnly, so SsoManualGroup must have a constructor
		/// taking a DataCollectionBase and a bool in that order. Changing that constructor's
		/// signature means changing this line and any override of it.
		/// </summary>
		protected internal virtual SsoManualGroup CreateSsoManualGroup(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoManualGroup(Parent, ReadOnly); 
            }
		protected internal virtual SsoManualGroups CreateSsoManualGroups(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoManualGroups(Parent,ReadOnly); 
            }
		protected internal virtual SsoManualGroupHistory CreateSsoManualGroupHistory(DataObjectBase Parent)
		    {
                    return new SsoManualGroupHistory(Parent); 
            }
		protected internal virtual SsoManualGroupHistories CreateSsoManualGroupHistories()
		    {
                    return new SsoManualGroupHistories(); 
            }
		#endregion
		#region SSOManualGroupPropertyValue
		protected internal virtual SsoManualGroupPropertyValue CreateSsoManualGroupPropertyValue(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoManualGroupPropertyValue(Parent, ReadOnly); 
            }
		protected internal virtual SsoManualGroupPropertyValues CreateSsoManualGroupPropertyValues(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoManualGroupPropertyValues(Parent,ReadOnly); 
            }
		protected internal virtual SsoManualGroupPropertyValueHistory CreateSsoManualGroupPropertyValueHistory(DataObjectBase Parent)
		    {
                    return new SsoManualGroupPropertyValueHistory(Parent); 
            }
		protected internal virtual SsoManualGroupPropertyValueHistories CreateSsoManualGroupPropertyValueHistories()
		    {
                    return new SsoManualGroupPropertyValueHistories(); 
            }
		#endregion
		#region SSOManualGroupRole
		protected internal virtual SsoManualGroupRole CreateSsoManualGroupRole(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoManualGroupRole(Parent, ReadOnly); 
            }
		protected internal virtual SsoManualGroupRoles CreateSsoManualGroupRoles(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoManualGroupRoles(Parent,ReadOnly); 
            }
		protected internal virtual SsoManualGroupRoleHistory CreateSsoManualGroupRoleHistory(DataObjectBase Parent)
		    {
                    return new SsoManualGroupRoleHistory(Parent); 
            }
		protected internal virtual SsoManualGroupRoleHistories CreateSsoManualGroupRoleHistories()
		    {
                    return new SsoManualGroupRoleHistories(); 
            }
		#endregion
		#region SSOManualUser
		protected internal virtual SsoManualUser CreateSsoManualUser(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoManualUser(Parent, ReadOnly); 
            }
		/// <summary>
		/// Collection constructors are invoked as (Parent, ReadOnly) with a DataObjectBase first,
		/// so SsoManualUsers needs a constructor with exactly that shape for this line to compile.
		/// </summary>
		protected internal virtual SsoManualUsers CreateSsoManualUsers(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoManualUsers(Parent,ReadOnly); 
            }
		protected internal virtual SsoManualUserHistory CreateSsoManualUserHistory(DataObjectBase Parent)
		    {
                    return new SsoManualUserHistory(Parent); 
            }
		protected internal virtual SsoManualUserHistories CreateSsoManualUserHistories()
		    {
                    return new SsoManualUserHistories(); 
            }
		#endregion
		#region SSOManualUserManualGroup
		protected internal virtual SsoManualUserManualGroup CreateSsoManualUserManualGroup(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoManualUserManualGroup(Parent, ReadOnly); 
            }
		protected internal virtual SsoManualUserManualGroups CreateSsoManualUserManualGroups(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoManualUserManualGroups(Parent,ReadOnly); 
            }
		protected internal virtual SsoManualUserManualGroupHistory CreateSsoManualUserManualGroupHistory(DataObjectBase Parent)
		    {
                    return new SsoManualUserManualGroupHistory(Parent); 
            }
		protected internal virtual SsoManualUserManualGroupHistories CreateSsoManualUserManualGroupHistories()
		    {
                    return new SsoManualUserManualGroupHistories(); 
            }
		#endregion
		#region SSOManualUserPropertyValue
		protected internal virtual SsoManualUserPropertyValue CreateSsoManualUserPropertyValue(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoManualUserPropertyValue(Parent, ReadOnly); 
            }
		protected internal virtual SsoManualUserPropertyValues CreateSsoManualUserPropertyValues(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoManualUserPropertyValues(Parent,ReadOnly); 
            }
		protected internal virtual SsoManualUserPropertyValueHistory CreateSsoManualUserPropertyValueHistory(DataObjectBase Parent)
		    {
                    return new SsoManualUserPropertyValueHistory(Parent); 
            }
		protected internal virtual SsoManualUserPropertyValueHistories CreateSsoManualUserPropertyValueHistories()
		    {
                    return new SsoManualUserPropertyValueHistories(); 
            }
		#endregion
		#region SSOManualUserRole
		protected internal virtual SsoManualUserRole CreateSsoManualUserRole(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoManualUserRole(Parent, ReadOnly); 
            }
		protected internal virtual SsoManualUserRoles CreateSsoManualUserRoles(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoManualUserRoles(Parent,ReadOnly); 
            }
		protected internal virtual SsoManualUserRoleHistory CreateSsoManualUserRoleHistory(DataObjectBase Parent)
		    {
                    return new SsoManualUserRoleHistory(Parent); 
            }
		protected internal virtual SsoManualUserRoleHistories CreateSsoManualUserRoleHistories()
		    {
                    return new SsoManualUserRoleHistories(); 
            }
		#endregion
		#region SSOPermission
		/// <summary>
		/// Permissions use the same four creators as every other full region. The history
		/// collection creator below still takes no arguments, so nothing in a call to it links the
		/// histories to a particular permission.
		/// </summary>
		protected internal virtual SsoPermission CreateSsoPermission(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoPermission(Parent, ReadOnly); 
            }
		protected internal virtual SsoPermissions CreateSsoPermissions(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoPermissions(Parent,ReadOnly); 
            }
		protected internal virtual SsoPermissionHistory CreateSsoPermissionHistory(DataObjectBase Parent)
		    {
                    return new SsoPermissionHistory(Parent); 
            }
		protected internal virtual SsoPermissionHistories CreateSsoPermissionHistories()
		    {
                    return new SsoPermissionHistories(); 
            }
		#endregion
		#region SSOPropertyDataType
		/// <summary>
		/// SsoPropertyDataType has only an item and a collection creator, with no history or
		/// history collection method. Code that needs history for property data types cannot obtain
		/// it from this factory.
		/// </summary>
		protected internal virtual SsoPropertyDataType CreateSsoPropertyDataType(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoPropertyDataType(Parent, ReadOnly); 
            }
		protected internal virtual SsoPropertyDataTypes CreateSsoPropertyDataTypes(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoPropertyDataTypes(Parent,ReadOnly); 
            }
		#endregion
		#region SSOPropertyDefinition
		protected internal virtual SsoPropertyDefinition CreateSsoPropertyDefinition(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoPropertyDefinition(Parent, ReadOnly); 
            }
		protected internal virtual SsoPropertyDefinitions CreateSsoPropertyDefinitions(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoPropertyDefinitions(Parent,ReadOnly); 
            }
		protected internal virtual SsoPropertyDefinitionHistory CreateSsoPropertyDefinitionHistory(DataObjectBase Parent)
		    {
                    return new SsoPropertyDefinitionHistory(Parent); 
            }
		protected internal virtual SsoPropertyDefinitionHistories CreateSsoPropertyDefinitionHistories()
		    {
                    return new SsoPropertyDefinitionHistories(); 
            }
		#endregion
		#region SSOPropertyDefinitionSet
		protected internal virtual SsoPropertyDefinitionSet CreateSsoPropertyDefinitionSet(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoPropertyDefinitionSet(Parent, ReadOnly); 
            }
		protected internal virtual SsoPropertyDefinitionSets CreateSsoPropertyDefinitionSets(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoPropertyDefinitionSets(Parent,ReadOnly); 
            }
		protected internal virtual SsoPropertyDefinitionSetHistory CreateSsoPropertyDefinitionSetHistory(DataObjectBase Parent)
		    {
                    return new SsoPropertyDefinitionSetHistory(Parent); 
            }
		protected internal virtual SsoPropertyDefinitionSetHistories CreateSsoPropertyDefinitionSetHistories()
		    {
                    return new SsoPropertyDefinitionSetHistories(); 
            }
		#endregion
		#region SSOProvider
		/// <summary>
		/// SsoProvider and SsoProviderEntry sit in separate regions with separate creators. The
		/// factory itself does not relate a provider to its entries; that is left to the Parent
		/// arguments callers pass.
		/// </summary>
		protected internal virtual SsoProvider CreateSsoProvider(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoProvider(Parent, ReadOnly); 
            }
		protected internal virtual SsoProviders CreateSsoProviders(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoProviders(Parent,ReadOnly); 
            }
		protected internal virtual SsoProviderHistory CreateSsoProviderHistory(DataObjectBase Parent)
		    {
                    return new SsoProviderHistory(Parent); 
            }
		protected internal virtual SsoProviderHistories CreateSsoProviderHistories()
		    {
                    return new SsoProviderHistories(); 
            }
		#endregion
		#region SSOProviderEntry
		protected internal virtual SsoProviderEntry CreateSsoProviderEntry(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoProviderEntry(Parent, ReadOnly); 
            }
		/// <summary>
		/// The method and type names use the spelling Entrys as written, and an override must use
		/// that exact name to replace this creator.
		/// </summary>
		protected internal virtual SsoProviderEntrys CreateSsoProviderEntrys(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoProviderEntrys(Parent,ReadOnly); 
            }
		protected internal virtual SsoProviderEntryHistory CreateSsoProviderEntryHistory(DataObjectBase Parent)
		    {
                    return new SsoProviderEntryHistory(Parent); 
            }
		protected internal virtual SsoProviderEntryHistories CreateSsoProviderEntryHistories()
		    {
                    return new SsoProviderEntryHistories(); 
            }
		#endregion
		#region SSORole
		protected internal virtual SsoRole CreateSsoRole(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoRole(Parent, ReadOnly); 
            }
		protected internal virtual SsoRoles CreateSsoRoles(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoRoles(Parent,ReadOnly); 
            }
		protected internal virtual SsoRoleHistory CreateSsoRoleHistory(DataObjectBase Parent)
		    {
                    return new SsoRoleHistory(Parent); 
            }
		protected internal virtual SsoRoleHistories CreateSsoRoleHistories()
		    {
                    return new SsoRoleHistories(); 
            }
		#endregion
		#region SSORolePermission
		protected internal virtual SsoRolePermission CreateSsoRolePermission(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoRolePermission(Parent, ReadOnly); 
            }
		protected internal virtual SsoRolePermissions CreateSsoRolePermissions(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoRolePermissions(Parent,ReadOnly); 
            }
		protected internal virtual SsoRolePermissionHistory CreateSsoRolePermissionHistory(DataObjectBase Parent)
		    {
                    return new SsoRolePermissionHistory(Parent); 
            }
		protected internal virtual SsoRolePermissionHistories CreateSsoRolePermissionHistories()
		    {
                    return new SsoRolePermissionHistories(); 
            }
		#endregion
		#region SSOSetting
		/// <summary>
		/// Adding a new entity means adding a region like this one. Existing overrides in
		/// subclasses are unaffected because each creator is a separate virtual method.
		/// </summary>
		protected internal virtual SsoSetting CreateSsoSetting(DataCollectionBase Parent,bool ReadOnly)
		    {
                    return new SsoSetting(Parent, ReadOnly); 
            }
		protected internal virtual SsoSettings CreateSsoSettings(DataObjectBase Parent,bool ReadOnly)
		    {
                    return new SsoSettings(Parent,ReadOnly); 
            }
		protected internal virtual SsoSettingHistory CreateSsoSettingHistory(DataObjectBase Parent)
		    {
                    return new SsoSettingHistory(Parent); 
            }
		/// <summary>
		/// Like every history collection creator, this returns an object with no owner, and two
		/// calls give two separate collections rather than a shared one.
		/// </summary>
		protected internal virtual SsoSettingHistories CreateSsoSettingHistories()
		    {
                    return new SsoSettingHistories(); 
            }
		#endregion
	}
}
