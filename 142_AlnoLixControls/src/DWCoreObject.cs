/*
 * Wraps one data store for the permission management screens: subclasses supply the role,
 * permission and label operations declared abstract here, and this class adds shared helpers for
 * authorization objects. FactoryMethod chooses the subclass from the runtime type of the store
 * object it receives. Each authorization object is tied to an SSO provider wrapper, and the match
 * is cached per authorization object type ID; both DoesProviderExist and
 * GetAuthorizationObjectProviderType add to that cache. Image indexes and provider names come from
 * the matched provider. GetAuthorizationObjects applies the members filter, so SetFilters must
 * have supplied one before it is called.
 */
using System;
using QuateTo.Controls;
using System.Collections;
using System.Windows.Forms;
using QuateTo.Tools;
using QuateTo.Resources;
using AlnoLix.Tools;
using System.Text;
using AlnoLix.Tree;
using AlnoLix.Resource;
using QuaneRaControls;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Controls
{
	public abstract class DWCoreObject : DWCoreTreeWrapperBase
	{
		public const string DEFAULT_RANKING_VALUE = "";
		public abstract String GetHeaderDisplayText();
		public abstract int GetRolePropertyNameMaximumLength();
		public abstract int GetRolePropertyDescriptionMaximumLength();
		public abstract string GetToolbarButtonTooltipText_SsoObjects_AssignRole();
		public abstract string GetToolbarButtonTooltipText_Roles_New();
		public abstract string GetToolbarButtonTooltipText_Roles_NewDorveren();
		public abstract string GetToolbarButtonTooltipText_Roles_AssignPermission();
		public abstract string GetToolbarButtonTooltipText_Permissions_AssignRole();
		public abstract string GetRoleName(object role);
		public abstract string GetRoleDescription(object role);
		public abstract string GetRoleRanking(object role);
		public abstract bool ShowRoleRanking();
		public abstract string GetAuthorizationObjectModelPreferredRole(AuthorizationObject ao);
		public abstract void SetAuthorizationObjectModelPreferredRole(AuthorizationObject ao, string RoleName);
		public abstract string GetPermissionsFolderNodeDisplayName();
		public abstract string GetRolesFolderNodeDisplayName();
		public abstract string GetDisplayName_AssignRoleDialog_Title();
		public abstract string GetDisplayName_AssignRoleDialog_AvailableObjects();
		public abstract string GetDisplayName_AssignRoleDialog_SelectedObjects();
		public abstract string GetDisplayName_AssignPermissionDialog_Title();
		public abstract string GetDisplayName_AssignPermissionDialog_AvailableObjects();
		public abstract string GetDisplayName_AssignPermissionDialog_SelectedObjects();
		public abstract string GetDialogTitleText_NewRole();
		public abstract string GetDialogTitleText_RoleProperties();
		public abstract ArrayList GetAuthorizationObjectRoles(AuthorizationObject ao);
		public abstract ArrayList GetAuthorizationObjectUnassignedRoles(AuthorizationObject ao);
		public abstract void AssignAuthorizationObjectsToRoles(ArrayList authorizationObjects, ArrayList roles);
		public abstract void UnassignAuthorizationObjectFromRole(AuthorizationObject authorizationObject, object role);
		public abstract bool IsAuthorizationObjectAssignedToRole(AuthorizationObject authorizationObject, object role);
		public abstract ArrayList GetRoles();
		public abstract ArrayList GetAvailableRoleNames(string NameNotInList);
		public abstract ArrayList GetRoleAuthorizationObjects(object role);
		public abstract ArrayList GetRolePermissions(object role);
		public abstract ArrayList GetRoleUnassignedPermissions(object role);
		public abstract ArrayList GetRoleUnassignedAuthorizationObjects(object role);
		public abstract void RefreshRole(object role);
		public abstract bool IsAdministrator();
		public abstract object NewRole(string name, string description);
		public abstract System.Guid GetRoleID(object role);
		public abstract void CheckoutRole(object role);
		public abstract void UndoeCheckoutRole(object role, bool throwException);
		public abstract void CheckinRole(object role);
		public abstract void SetRoleNameDescription(object role, string name, string description);
		public abstract void SetRoleRanking(object role, string ranking);
		public abstract bool IsRole(object role);
		public abstract void DeleteRole(object role);
		public abstract ArrayList GetPermissions();
		public abstract ArrayList GetEffectivePermissions(AuthorizationObject ao);
		public abstract ArrayList GetEffectiveRoleNames(AuthorizationObject ao);
		public abstract ArrayList GetPermissionRoles(Permission permission);
		public abstract bool IsPermissionAssignedToRole(Permission p, object role);
		public abstract void AssignPermissionsToRoles(ArrayList permissions, ArrayList roles);
		public abstract void UnassignPermissionFromRole(Permission permission, object role);
		public abstract ArrayList GetPermissionUnassignedRoles(Permission p);
		public abstract ArrayList GetPermissionAssignedApplications(object role, Permission p);
		public abstract bool SetPermissionAssignedApplications(object role, Permission p, ArrayList selectedObjects);
		public abstract void ActivateFastLoad();
		public abstract void ShowPermissionOverViewDialog(AuthorizationObject authObj);
		public abstract void ShowPermissionListingDialog();
		public abstract void ShowPermissionListingDialog(ArrayList authObjectIDs);
		
		/// <summary>
		/// Tests the argument against Root, Project, Alea, Reporting, ApplicationBookingStore and
		/// VisualFramework in that order and wraps it in the matching subclass. Any other type
		/// returns null, and so does a null argument, because every is test fails on null.
		/// </summary>
		public static DWCoreObject FactoryMethod(object dwCoreObject)
		{
			if (dwCoreObject is Root)
				return new CommonObjectStoreDWCoreObject(dwCoreObject as Root);
			else
				if (dwCoreObject is Project)
				return new ProjectDWCoreObject(dwCoreObject as Project);
			else
				if (dwCoreObject is Alea)
				return new AleaDWCoreObject(dwCoreObject as Alea);
			else
				if (dwCoreObject is Reporting)
				return new ReportCatalogDWCoreObject(dwCoreObject as Reporting);
			else
				if (dwCoreObject is ApplicationBookingStore)
				return new ConsolidationDWCoreObject(dwCoreObject as ApplicationBookingStore);
            else if (dwCoreObject is VisualFramework)
                return new VisualFrameworkDWCoreObject(dwCoreObject as VisualFramework);
			else
				return null;
		}
		
		protected DWCoreObject(Root dwCoreRoot): base(dwCoreRoot)
		{
		}

		/// <summary>
		/// Counterpart of the abstract ActivateFastLoad; switching it off is handled once here for
		/// all subclasses through the root.
		/// </summary>
		public void DeactivateFastLoad()
		{
			m_refDWCoreRoot.DeactivateFastLoad();
		}

		/// <summary>
		/// Read by GetAuthorizationObjects for every candidate object, so it must be set through
		/// SetFilters first.
		/// </summary>
		SsoFilter2 m_refMembersFilter;
		/// <summary>
		/// Internal, so other classes in the assembly can read the roles filter that SetFilters
		/// stores.
		/// </summary>
		internal NameFilter m_refRolesFilter;
		
		public void SetFilters(SsoFilter2 membersFilter, NameFilter rolesFilter)
		{
			m_refMembersFilter = membersFilter;
			m_refRolesFilter = rolesFilter;
		}
		
		/// <summary>
		/// Maps an authorization object type ID (Guid) to its SsoProviderWrapper. Entries are only
		/// added, never removed. SortedList.Add throws on a duplicate key, so every add is guarded
		/// by a ContainsKey check or sits on a branch that runs only when the key is missing.
		/// </summary>
		SortedList m_slSsoProviderWrapper = new SortedList();
		
		/// <summary>
		/// The input must hold ArrayLists of AuthorizationObject under both the "assigned" and
		/// "unassigned" keys. Each object is wrapped with its image index and provider, and the
		/// result uses the same two keys.
		/// </summary>
		public Hashtable ConvertAuthorizationObjectsToSsoObjects(Hashtable authorizationObjects)
		{
			Hashtable result = new Hashtable();
			ArrayList assigned = new ArrayList();
			ArrayList unassigned = new ArrayList();

			foreach(AuthorizationObject ao in (ArrayList)authorizationObjects["assigned"])
			{
				assigned.Add(new AuthorizationObjectSsoObject(ao, GetAuthorizationObjectImageIndex(ao), GetAuthorizationObjectProviderType(ao)));
			}
			
			result.Add("assigned", assigned);

			foreach(AuthorizationObject uao in (ArrayList)authorizationObjects["unassigned"])
			{
				unassigned.Add(new AuthorizationObjectSsoObject(uao, GetAuthorizationObjectImageIndex(uao), GetAuthorizationObjectProviderType(uao)));
			}
			
			result.Add("unassigned", unassigned);
			return result;
		}

		/// <summary>
		/// Reverses the wrapping by reading each SSO object's native object. An entry that is not
		/// an AuthorizationObject becomes null but is still added, so the result always has as many
		/// entries as the input.
		/// </summary>
		public ArrayList ConvertSsoObjectsToAuthorizationObjects(ArrayList ssoObjects)
		{
			ArrayList result = new ArrayList();
			foreach(SsoObject ssoObject in ssoObjects) result.Add(ssoObject.DWCoreTreeNativeObject as AuthorizationObject);

			return result;
		}

		public String GetAuthorizationObjectTypeDisplayName(AuthorizationObject ao)
		{
			// Users and groups get their own localized label. Every other group value gets the
			// "unknown" label.
			switch (ao.AuthorizationObjectGroup)
			{
				case AuthorizationObject.AuthorizationObjectGroupEnum.User:
					return StringResource.Singleton.GetString("PermissionManagement_Node_User");
				case AuthorizationObject.AuthorizationObjectGroupEnum.Group:
					return StringResource.Singleton.GetString("PermissionManagement_Node_Group");
				default:
					return StringResource.Singleton.GetString("PermissionManagement_Node_Unknown");
			}
		}

		/// <summary>
		/// Only users have a preferred role. Groups and other kinds get an empty string without
		/// calling the subclass.
		/// </summary>
		public String GetAuthorizationObjectPreferredRole(AuthorizationObject ao)
		{
			String role = String.Empty;
			if (ao.AuthorizationObjectGroup == AuthorizationObject.AuthorizationObjectGroupEnum.User) role = GetAuthorizationObjectModelPreferredRole(ao);
			return role;
		}
		
		public String GetAuthorizationObjectProviderTypeDisplayName(AuthorizationObject ao)
		{
			return GetAuthorizationObjectProviderType(ao).DisplayName;
		}
		
		/// <summary>
		/// A cached type returns true at once. An empty SsoType falls back to the first provider,
		/// which is cached. Otherwise the providers are searched linearly by ID. When nothing
		/// matches, false is returned and nothing is cached, so the search runs again on the next
		/// call.
		/// </summary>
		public bool DoesProviderExist(AuthorizationObject ao)
		{
			Guid authorizationObjectTypeID = ao.AuthorizationObjectTypeID;
			if (m_slSsoProviderWrapper.ContainsKey(authorizationObjectTypeID)) return true;
			else
			{
				SsoProviderWrapper pr;
				if (ao.AuthorizationObjectType.SsoType == Guid.Empty)
				{
					pr = providers[0];
					m_slSsoProviderWrapper.Add(authorizationObjectTypeID, pr);
					return true;
				}
				else
				{
					foreach(SsoProviderWrapper ssoProvider in providers)
					{
						if (ao.AuthorizationObjectType.SsoType==ssoProvider.ID)
						{
							m_slSsoProviderWrapper.Add(authorizationObjectTypeID, ssoProvider);
							return true;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Resolves the same way as DoesProviderExist, except that a non-empty SsoType goes through
		/// GetProvider and its result is cached whatever it is. After this method has cached a
		/// type, DoesProviderExist returns true for that type without searching again.
		/// </summary>
		public SsoProviderWrapper GetAuthorizationObjectProviderType(AuthorizationObject ao)
		{
			Guid authorizationObjectTypeID = ao.AuthorizationObjectTypeID;
			SsoProviderWrapper pr = null;

			if (m_slSsoProviderWrapper.ContainsKey(authorizationObjectTypeID)) pr = (SsoProviderWrapper)m_slSsoProviderWrapper[authorizationObjectTypeID];
			else
			{
				if (ao.AuthorizationObjectType.SsoType == Guid.Empty)
				{
					pr = providers[0];
				}
				else
				{
					pr = GetProvider(ao.AuthorizationObjectType.SsoType);
				}
				m_slSsoProviderWrapper.Add(authorizationObjectTypeID, pr);
			}
			return pr;
		}

		public String GetAuthorizationObjectDescription(AuthorizationObject ao)
		{
			if (ao.Description == null)
				return String.Empty;
			else
				return ao.Description;
		}

		/// <summary>
		/// The image is keyed by kind and provider ID. Only users get the User image; every other
		/// group value gets the Group image.
		/// </summary>
		public int GetAuthorizationObjectImageIndex(AuthorizationObject ao)
		{
			return imageManager.GetImageIndex((ao.AuthorizationObjectGroup == AuthorizationObject.AuthorizationObjectGroupEnum.User) ? SsoImageKind.User:SsoImageKind.Group, GetAuthorizationObjectProviderType(ao).ID);
		}

		public void TransferAuthenticationObjectsToAuthorization()
		{
			m_refDWCoreRoot.SsoManagement.TransferAuthenticationObjectsToAuthorization();
		}

		/// <summary>
		/// Reloads the objects from the store before filtering, so the list reflects the server and
		/// not a stale cache.
		/// </summary>
		public ArrayList GetAuthorizationObjects()
		{
			m_refDWCoreRoot.AuthorizationObjects.Refresh(true);
			ArrayList result = new ArrayList();

			foreach(AuthorizationObject ao in m_refDWCoreRoot.AuthorizationObjects)
			{
				// The && order matters. Inactive objects are skipped first, and
				// GetAuthorizationObjectProviderType runs only after DoesProviderExist has
				// confirmed a provider, so types with no provider never reach the filter.
				if (ao.Active && DoesProviderExist(ao) && m_refMembersFilter.DoesMatch(ao.Name, (ao.AuthorizationObjectGroup == AuthorizationObject.AuthorizationObjectGroupEnum.User), GetAuthorizationObjectProviderType(ao), ao.IsStatic, ao.IsInitial)) result.Add(ao);
			}
			return result;
		}

		public String GetPermissionName(Permission permission)
		{
			return permission.NameByCulture(m_refDWCoreRoot.Culture);
		}

		/// <summary>
		/// A null description for the root's culture becomes an empty string, so callers can bind
		/// the result directly.
		/// </summary>
		public String GetPermissionDescription(Permission permission)
		{
			if (permission.DescriptionByCulture(m_refDWCoreRoot.Culture) == null)
				return String.Empty;
			else
				return permission.DescriptionByCulture(m_refDWCoreRoot.Culture);
		}

		/// <summary>
		/// A role-permission pair counts as conditional when the subclass reports at least one
		/// assigned application for it. A null role returns false without calling the subclass.
		/// </summary>
		public bool IsPermissionConditional(object objrole, Permission permission)
		{
			if (objrole != null)
			{
				ArrayList permissionAssignedApplications = GetPermissionAssignedApplications(objrole, permission);
				return (permissionAssignedApplications.Count > 0);
			}
			return false;
		}
		
		/// <summary>
		/// Read from the property attributes of AuthorizationObject's "Name" property, so the limit
		/// follows the model definition.
		/// </summary>
		public int AuthorizationObjectNameMaximumLength
		{
			get
			{
				return DWCorePropertyAttributes.GetPropertyLength(AuthorizationObject.ObjectName(), "Name");
			}
		}

		public int AuthorizationObjectDescriptionMaximumLength
		{
			get
			{
				return DWCorePropertyAttributes.GetPropertyLength(AuthorizationObject.ObjectName(), "Description");
			}
		}

		public String GetDisplayName_AssignSsoObjectDialog_Title()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Title_AssignSsoObjects");
		}

		public String GetDisplayName_AssignSsoObjectDialog_SelectedObjects()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Label_SelectedSsoObjects");
		}

		public String GetDisplayName_AssignSsoObjectDialog_AvailableObjects()
		{
			return StringResource.Singleton.GetString("PermissionManagement_Label_AvailableSsoObjects");
		}
		/// <summary>
		/// Pass-throughs to the wrapped root, so callers need no direct access to it.
		/// </summary>
		public Guid CosID {get {return m_refDWCoreRoot.CosID;}}
		public String Culture { get { return m_refDWCoreRoot.Culture; } }
		public String CurrentUserName { get { return m_refDWCoreRoot.User().Name; } }
	}
}
