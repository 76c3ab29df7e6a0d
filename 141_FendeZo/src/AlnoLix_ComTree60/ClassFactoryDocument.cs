/*
 * Supplies one factory method for each Sso data type, and each method builds a new instance from
 * the parent and ReadOnly flag it is given, keeping no state of its own between calls. The methods
 * come in pairs: the member type takes a DataCollectionBase parent, while its plural collection
 * type takes a DataObjectBase parent. Every method is virtual, so a derived factory can override
 * any one of them to return a subclass, and callers that go through the factory get that subclass
 * without changing. ClassFactoryModelling declares only its constructor and has no creation
 * methods.
 */
namespace AlnoLix_ComTree60
{
	/// <summary>
	/// Internal usage only.
	/// </summary>
	internal class ClassFactorySSO
	{
		//	The constructor is set to protected to prevent external
		//	instantiation of the class
		protected internal ClassFactorySSO()
		{
		}


		/// <summary>
		/// The parent here is the collection that will hold the new member, not the object that
		/// owns that collection.
		/// </summary>
		protected virtual internal SsoCustomUserManualGroup CreateSsoCustomUserManualGroup(DataCollectionBase Parent, bool ReadOnly)
		{
			// Parent and ReadOnly go to the constructor unchanged, including a null parent, so the
			// constructor alone decides how they are used.
			return new SsoCustomUserManualGroup(Parent, ReadOnly);
		}


		/// <summary>
		/// This is the collection half of the pair above, and its parent is the owning
		/// DataObjectBase. Swapping the two parent kinds is caught at compile time.
		/// </summary>
		protected virtual internal SsoCustomUserManualGroups CreateSsoCustomUserManualGroups(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomUserManualGroups(Parent, ReadOnly);
		}


		/// <summary>
		/// Each call returns a distinct object, so two calls with the same parent never share an
		/// instance.
		/// </summary>
		protected virtual internal SsoCustomGroupManualGroup CreateSsoCustomGroupManualGroup(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroupManualGroup(Parent, ReadOnly);
		}


		protected virtual internal SsoCustomGroupManualGroups CreateSsoCustomGroupManualGroups(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroupManualGroups(Parent, ReadOnly);
		}


		/// <summary>
		/// A derived factory can override this method alone to hand out a subclass of
		/// SsoManualGroup, and every other Sso type keeps its default.
		/// </summary>
		protected virtual internal SsoManualGroup CreateSsoManualGroup(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoManualGroup(Parent, ReadOnly);
		}


		/// <summary>
		/// Overriding the collection method and the member method are independent, so a subclass
		/// has to override both if it wants custom types on each side.
		/// </summary>
		protected virtual internal SsoManualGroups CreateSsoManualGroups(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualGroups(Parent, ReadOnly);
		}


		protected virtual internal SsoPropertyDataType CreateSsoPropertyDataType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoPropertyDataType(Parent, ReadOnly);
		}


		protected virtual internal SsoPropertyDataTypes CreateSsoPropertyDataTypes(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoPropertyDataTypes(Parent, ReadOnly);
		}


		/// <summary>
		/// ReadOnly is decided by the caller on every call and is not remembered here. A later call
		/// with a different flag therefore builds an object that differs from earlier ones.
		/// </summary>
		protected virtual internal SsoPropertyDefinition CreateSsoPropertyDefinition(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoPropertyDefinition(Parent, ReadOnly);
		}


		/// <summary>
		/// The collection type SsoPropertyDefinitions gets the DataObjectBase that owns it as its
		/// parent.
		/// </summary>
		protected virtual internal SsoPropertyDefinitions CreateSsoPropertyDefinitions(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoPropertyDefinitions(Parent, ReadOnly);
		}


		protected virtual internal SsoCustomGroup CreateSsoCustomGroup(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroup(Parent, ReadOnly);
		}


		protected virtual internal SsoCustomGroups CreateSsoCustomGroups(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroups(Parent, ReadOnly);
		}


		protected virtual internal SsoPropertyDefinitionSet CreateSsoPropertyDefinitionSet(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoPropertyDefinitionSet(Parent, ReadOnly);
		}


		protected virtual internal SsoPropertyDefinitionSets CreateSsoPropertyDefinitionSets(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoPropertyDefinitionSets(Parent, ReadOnly);
		}


		/// <summary>
		/// Like every member method in this class, this one takes a DataCollectionBase parent.
		/// </summary>
		protected virtual internal SsoManualGroupPropertyValue CreateSsoManualGroupPropertyValue(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoManualGroupPropertyValue(Parent, ReadOnly);
		}


		protected virtual internal SsoManualGroupPropertyValues CreateSsoManualGroupPropertyValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualGroupPropertyValues(Parent, ReadOnly);
		}


		protected virtual internal SsoCustomGroupPropertyValue CreateSsoCustomGroupPropertyValue(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroupPropertyValue(Parent, ReadOnly);
		}


		protected virtual internal SsoCustomGroupPropertyValues CreateSsoCustomGroupPropertyValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroupPropertyValues(Parent, ReadOnly);
		}


		protected virtual internal SsoManualUserPropertyValue CreateSsoManualUserPropertyValue(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoManualUserPropertyValue(Parent, ReadOnly);
		}


		protected virtual internal SsoManualUserPropertyValues CreateSsoManualUserPropertyValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualUserPropertyValues(Parent, ReadOnly);
		}


		/// <summary>
		/// The user property value follows the same member and collection pairing as the group
		/// property values above it.
		/// </summary>
		protected virtual internal SsoCustomUserPropertyValue CreateSsoCustomUserPropertyValue(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoCustomUserPropertyValue(Parent, ReadOnly);
		}


		protected virtual internal SsoCustomUserPropertyValues CreateSsoCustomUserPropertyValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomUserPropertyValues(Parent, ReadOnly);
		}


		protected virtual internal SsoManualUser CreateSsoManualUser(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoManualUser(Parent, ReadOnly);
		}


		protected virtual internal SsoManualUsers CreateSsoManualUsers(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualUsers(Parent, ReadOnly);
		}


		protected virtual internal SsoManualUserManualGroup CreateSsoManualUserManualGroup(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoManualUserManualGroup(Parent, ReadOnly);
		}


		protected virtual internal SsoManualUserManualGroups CreateSsoManualUserManualGroups(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualUserManualGroups(Parent, ReadOnly);
		}


		/// <summary>
		/// SsoProvider is built the same way as the user and group types, from a collection parent
		/// and the caller's ReadOnly flag.
		/// </summary>
		protected virtual internal SsoProvider CreateSsoProvider(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoProvider(Parent, ReadOnly);
		}


		protected virtual internal SsoProviders CreateSsoProviders(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoProviders(Parent, ReadOnly);
		}


		protected virtual internal SsoGlobalPropertyValue CreateSsoGlobalPropertyValue(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoGlobalPropertyValue(Parent, ReadOnly);
		}


		protected virtual internal SsoGlobalPropertyValues CreateSsoGlobalPropertyValues(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoGlobalPropertyValues(Parent, ReadOnly);
		}


		/// <summary>
		/// The role types for manual groups, custom groups, manual users and custom users each get
		/// their own member and collection pair. An override for one of them does not affect the
		/// other three.
		/// </summary>
		protected virtual internal SsoManualGroupRole CreateSsoManualGroupRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoManualGroupRole(Parent, ReadOnly);
		}


		protected virtual internal SsoManualGroupRoles CreateSsoManualGroupRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualGroupRoles(Parent, ReadOnly);
		}


		protected virtual internal SsoCustomGroupRole CreateSsoCustomGroupRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroupRole(Parent, ReadOnly);
		}


		protected virtual internal SsoCustomGroupRoles CreateSsoCustomGroupRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomGroupRoles(Parent, ReadOnly);
		}


		protected virtual internal SsoManualUserRole CreateSsoManualUserRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoManualUserRole(Parent, ReadOnly);
		}


		protected virtual internal SsoManualUserRoles CreateSsoManualUserRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoManualUserRoles(Parent, ReadOnly);
		}


		protected virtual internal SsoCustomUserRole CreateSsoCustomUserRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoCustomUserRole(Parent, ReadOnly);
		}


		protected virtual internal SsoCustomUserRoles CreateSsoCustomUserRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomUserRoles(Parent, ReadOnly);
		}


		/// <summary>
		/// The role permission member is created under its collection parent, just like the other
		/// member types.
		/// </summary>
		protected virtual internal SsoRolePermission CreateSsoRolePermission(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoRolePermission(Parent, ReadOnly);
		}


		protected virtual internal SsoRolePermissions CreateSsoRolePermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoRolePermissions(Parent, ReadOnly);
		}


		/// <summary>
		/// SsoRole and its collection SsoRoles sit below the role-link types, but they are created
		/// with the same two arguments.
		/// </summary>
		protected virtual internal SsoRole CreateSsoRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoRole(Parent, ReadOnly);
		}


		protected virtual internal SsoRoles CreateSsoRoles(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoRoles(Parent, ReadOnly);
		}


		protected virtual internal SsoPermission CreateSsoPermission(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoPermission(Parent, ReadOnly);
		}


		protected virtual internal SsoPermissions CreateSsoPermissions(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoPermissions(Parent, ReadOnly);
		}


		/// <summary>
		/// The custom user member closes the list, and its parent kind follows the rule for member
		/// types.
		/// </summary>
		protected virtual internal SsoCustomUser CreateSsoCustomUser(DataCollectionBase Parent, bool ReadOnly)
		{
			return new SsoCustomUser(Parent, ReadOnly);
		}


		/// <summary>
		/// This is the final collection method. Its DataObjectBase parent owns the SsoCustomUsers
		/// collection that it returns.
		/// </summary>
		protected virtual internal SsoCustomUsers CreateSsoCustomUsers(DataObjectBase Parent, bool ReadOnly)
		{
			return new SsoCustomUsers(Parent, ReadOnly);
		}
	}


	/// <summary>
	/// Internal usage only.
	/// </summary>
	internal class ClassFactoryModelling
	{
		//	The constructor is set to protected to prevent external
		//	instantiation of the class
		protected internal ClassFactoryModelling()
		{
		}

	}
}
