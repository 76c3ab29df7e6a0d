using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Factory class that creates instances of objects in the ZalneZa.Repository.Metadata.Objects namespace.
    /// </summary>
    public class ClassFactorySSO
    {
        /// <summary>
        /// Protected constructor for morph base classes.
        /// </summary>
        protected internal ClassFactorySSO()
        {
        }
        /// <summary>
        /// Creates instances of <see cref="SsoCustomGroup"/> class.
        /// </summary>
        /// <returns>SsoCustomGroup</returns>
        protected internal virtual SsoCustomGroup CreateSsoCustomGroup()
        {
            // Each call returns a new group. Because the method is virtual, a derived factory can
            // return a subclass instead.
            return new SsoCustomGroup();
        }
        /// <summary>
        /// Create instances of the SsoCustomGroups class.
        /// </summary>
        /// <param name="parent">SsoCustomGroups</param>
        /// <returns>SsoCustomGroups</returns>
        protected internal virtual SsoCustomGroups CreateSsoCustomGroups(DataObjectBase parent)
        {
            // The parent is passed through unchanged; this factory does not check it for null.
            return new SsoCustomGroups(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomGroupHistory class.
        /// </summary>
        /// <param name="parent">SsoCustomGroupHistory</param>
        /// <returns>SsoCustomGroupHistory</returns>
        protected internal virtual SsoCustomGroupHistory CreateSsoCustomGroupHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoCustomGroupHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomGroupHistories class.
        /// </summary>
        /// <returns>SsoCustomGroupHistories</returns>
        protected internal virtual SsoCustomGroupHistories CreateSsoCustomGroupHistories()
        {
            // History collections take no parent in this factory.
            return new SsoCustomGroupHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoCustomGroupManualGroup"/> class.
        /// </summary>
        /// <returns>SsoCustomGroupManualGroup</returns>
        protected internal virtual SsoCustomGroupManualGroup CreateSsoCustomGroupManualGroup()
        {
            // Each call returns a new group-link entry.
            return new SsoCustomGroupManualGroup();
        }
        /// <summary>
        /// Create instances of the SsoCustomGroupManualGroups class.
        /// </summary>
        /// <param name="parent">SsoCustomGroupManualGroups</param>
        /// <returns>SsoCustomGroupManualGroups</returns>
        protected internal virtual SsoCustomGroupManualGroups CreateSsoCustomGroupManualGroups(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new SsoCustomGroupManualGroups(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomGroupManualGroupHistory class.
        /// </summary>
        /// <param name="parent">SsoCustomGroupManualGroupHistory</param>
        /// <returns>SsoCustomGroupManualGroupHistory</returns>
        protected internal virtual SsoCustomGroupManualGroupHistory CreateSsoCustomGroupManualGroupHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoCustomGroupManualGroupHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomGroupManualGroupHistories class.
        /// </summary>
        /// <returns>SsoCustomGroupManualGroupHistories</returns>
        protected internal virtual SsoCustomGroupManualGroupHistories CreateSsoCustomGroupManualGroupHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoCustomGroupManualGroupHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoCustomGroupPropertyValue"/> class.
        /// </summary>
        /// <returns>SsoCustomGroupPropertyValue</returns>
        protected internal virtual SsoCustomGroupPropertyValue CreateSsoCustomGroupPropertyValue()
        {
            // Each call returns a new property-value entry.
            return new SsoCustomGroupPropertyValue();
        }
        /// <summary>
        /// Create instances of the SsoCustomGroupPropertyValues class.
        /// </summary>
        /// <param name="parent">SsoCustomGroupPropertyValues</param>
        /// <returns>SsoCustomGroupPropertyValues</returns>
        protected internal virtual SsoCustomGroupPropertyValues CreateSsoCustomGroupPropertyValues(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new SsoCustomGroupPropertyValues(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomGroupPropertyValueHistory class.
        /// </summary>
        /// <param name="parent">SsoCustomGroupPropertyValueHistory</param>
        /// <returns>SsoCustomGroupPropertyValueHistory</returns>
        protected internal virtual SsoCustomGroupPropertyValueHistory CreateSsoCustomGroupPropertyValueHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoCustomGroupPropertyValueHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomGroupPropertyValueHistories class.
        /// </summary>
        /// <returns>SsoCustomGroupPropertyValueHistories</returns>
        protected internal virtual SsoCustomGroupPropertyValueHistories CreateSsoCustomGroupPropertyValueHistories()
        {
            // A new history collection is built without a parent.
            return new SsoCustomGroupPropertyValueHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoCustomGroupRole"/> class.
        /// </summary>
        /// <returns>SsoCustomGroupRole</returns>
        protected internal virtual SsoCustomGroupRole CreateSsoCustomGroupRole()
        {
            // Each call returns a new group-role entry.
            return new SsoCustomGroupRole();
        }
        /// <summary>
        /// Create instances of the SsoCustomGroupRoles class.
        /// </summary>
        /// <param name="parent">SsoCustomGroupRoles</param>
        /// <returns>SsoCustomGroupRoles</returns>
        protected internal virtual SsoCustomGroupRoles CreateSsoCustomGroupRoles(DataObjectBase parent)
        {
            // The collection's owner is the parent passed in.
            return new SsoCustomGroupRoles(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomGroupRoleHistory class.
        /// </summary>
        /// <param name="parent">SsoCustomGroupRoleHistory</param>
        /// <returns>SsoCustomGroupRoleHistory</returns>
        protected internal virtual SsoCustomGroupRoleHistory CreateSsoCustomGroupRoleHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoCustomGroupRoleHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomGroupRoleHistories class.
        /// </summary>
        /// <returns>SsoCustomGroupRoleHistories</returns>
        protected internal virtual SsoCustomGroupRoleHistories CreateSsoCustomGroupRoleHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoCustomGroupRoleHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoCustomUser"/> class.
        /// </summary>
        /// <returns>SsoCustomUser</returns>
        protected internal virtual SsoCustomUser CreateSsoCustomUser()
        {
            // Each call returns a new user; nothing is reused between calls.
            return new SsoCustomUser();
        }
        /// <summary>
        /// Create instances of the SsoCustomUsers class.
        /// </summary>
        /// <param name="parent">SsoCustomUsers</param>
        /// <returns>SsoCustomUsers</returns>
        protected internal virtual SsoCustomUsers CreateSsoCustomUsers(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new SsoCustomUsers(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomUserHistory class.
        /// </summary>
        /// <param name="parent">SsoCustomUserHistory</param>
        /// <returns>SsoCustomUserHistory</returns>
        protected internal virtual SsoCustomUserHistory CreateSsoCustomUserHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoCustomUserHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomUserHistories class.
        /// </summary>
        /// <returns>SsoCustomUserHistories</returns>
        protected internal virtual SsoCustomUserHistories CreateSsoCustomUserHistories()
        {
            // A new history collection is built without a parent.
            return new SsoCustomUserHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoCustomUserManualGroup"/> class.
        /// </summary>
        /// <returns>SsoCustomUserManualGroup</returns>
        protected internal virtual SsoCustomUserManualGroup CreateSsoCustomUserManualGroup()
        {
            // Each call returns a new user-group link entry.
            return new SsoCustomUserManualGroup();
        }
        /// <summary>
        /// Create instances of the SsoCustomUserManualGroups class.
        /// </summary>
        /// <param name="parent">SsoCustomUserManualGroups</param>
        /// <returns>SsoCustomUserManualGroups</returns>
        protected internal virtual SsoCustomUserManualGroups CreateSsoCustomUserManualGroups(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new SsoCustomUserManualGroups(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomUserManualGroupHistory class.
        /// </summary>
        /// <param name="parent">SsoCustomUserManualGroupHistory</param>
        /// <returns>SsoCustomUserManualGroupHistory</returns>
        protected internal virtual SsoCustomUserManualGroupHistory CreateSsoCustomUserManualGroupHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoCustomUserManualGroupHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomUserManualGroupHistories class.
        /// </summary>
        /// <returns>SsoCustomUserManualGroupHistories</returns>
        protected internal virtual SsoCustomUserManualGroupHistories CreateSsoCustomUserManualGroupHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoCustomUserManualGroupHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoCustomUserPropertyValue"/> class.
        /// </summary>
        /// <returns>SsoCustomUserPropertyValue</returns>
        protected internal virtual SsoCustomUserPropertyValue CreateSsoCustomUserPropertyValue()
        {
            // Each call returns a new user property-value entry.
            return new SsoCustomUserPropertyValue();
        }
        /// <summary>
        /// Create instances of the SsoCustomUserPropertyValues class.
        /// </summary>
        /// <param name="parent">SsoCustomUserPropertyValues</param>
        /// <returns>SsoCustomUserPropertyValues</returns>
        protected internal virtual SsoCustomUserPropertyValues CreateSsoCustomUserPropertyValues(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new SsoCustomUserPropertyValues(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomUserPropertyValueHistory class.
        /// </summary>
        /// <param name="parent">SsoCustomUserPropertyValueHistory</param>
        /// <returns>SsoCustomUserPropertyValueHistory</returns>
        protected internal virtual SsoCustomUserPropertyValueHistory CreateSsoCustomUserPropertyValueHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoCustomUserPropertyValueHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomUserPropertyValueHistories class.
        /// </summary>
        /// <returns>SsoCustomUserPropertyValueHistories</returns>
        protected internal virtual SsoCustomUserPropertyValueHistories CreateSsoCustomUserPropertyValueHistories()
        {
            // A new history collection is built without a parent.
            return new SsoCustomUserPropertyValueHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoCustomUserRole"/> class.
        /// </summary>
        /// <returns>SsoCustomUserRole</returns>
        protected internal virtual SsoCustomUserRole CreateSsoCustomUserRole()
        {
            // Each call returns a new user-role entry.
            return new SsoCustomUserRole();
        }
        /// <summary>
        /// Create instances of the SsoCustomUserRoles class.
        /// </summary>
        /// <param name="parent">SsoCustomUserRoles</param>
        /// <returns>SsoCustomUserRoles</returns>
        protected internal virtual SsoCustomUserRoles CreateSsoCustomUserRoles(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new SsoCustomUserRoles(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomUserRoleHistory class.
        /// </summary>
        /// <param name="parent">SsoCustomUserRoleHistory</param>
        /// <returns>SsoCustomUserRoleHistory</returns>
        protected internal virtual SsoCustomUserRoleHistory CreateSsoCustomUserRoleHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoCustomUserRoleHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoCustomUserRoleHistories class.
        /// </summary>
        /// <returns>SsoCustomUserRoleHistories</returns>
        protected internal virtual SsoCustomUserRoleHistories CreateSsoCustomUserRoleHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoCustomUserRoleHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoGlobalPropertyValue"/> class.
        /// </summary>
        /// <returns>SsoGlobalPropertyValue</returns>
        protected internal virtual SsoGlobalPropertyValue CreateSsoGlobalPropertyValue()
        {
            // Each call returns a new global property-value entry.
            return new SsoGlobalPropertyValue();
        }
        /// <summary>
        /// Create instances of the SsoGlobalPropertyValues class.
        /// </summary>
        /// <param name="parent">SsoGlobalPropertyValues</param>
        /// <returns>SsoGlobalPropertyValues</returns>
        protected internal virtual SsoGlobalPropertyValues CreateSsoGlobalPropertyValues(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new SsoGlobalPropertyValues(parent);
        }
        /// <summary>
        /// Create instances of the SsoGlobalPropertyValueHistory class.
        /// </summary>
        /// <param name="parent">SsoGlobalPropertyValueHistory</param>
        /// <returns>SsoGlobalPropertyValueHistory</returns>
        protected internal virtual SsoGlobalPropertyValueHistory CreateSsoGlobalPropertyValueHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoGlobalPropertyValueHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoGlobalPropertyValueHistories class.
        /// </summary>
        /// <returns>SsoGlobalPropertyValueHistories</returns>
        protected internal virtual SsoGlobalPropertyValueHistories CreateSsoGlobalPropertyValueHistories()
        {
            // A new history collection is built without a parent.
            return new SsoGlobalPropertyValueHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoManualGroup"/> class.
        /// </summary>
        /// <returns>SsoManualGroup</returns>
        protected internal virtual SsoManualGroup CreateSsoManualGroup()
        {
            // Each call returns a new group, which an override may replace with a subclass.
            return new SsoManualGroup();
        }
        /// <summary>
        /// Create instances of the SsoManualGroups class.
        /// </summary>
        /// <param name="parent">SsoManualGroups</param>
        /// <returns>SsoManualGroups</returns>
        protected internal virtual SsoManualGroups CreateSsoManualGroups(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new SsoManualGroups(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualGroupHistory class.
        /// </summary>
        /// <param name="parent">SsoManualGroupHistory</param>
        /// <returns>SsoManualGroupHistory</returns>
        protected internal virtual SsoManualGroupHistory CreateSsoManualGroupHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoManualGroupHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualGroupHistories class.
        /// </summary>
        /// <returns>SsoManualGroupHistories</returns>
        protected internal virtual SsoManualGroupHistories CreateSsoManualGroupHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoManualGroupHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoManualGroupPropertyValue"/> class.
        /// </summary>
        /// <returns>SsoManualGroupPropertyValue</returns>
        protected internal virtual SsoManualGroupPropertyValue CreateSsoManualGroupPropertyValue()
        {
            // Each call returns a new property-value entry.
            return new SsoManualGroupPropertyValue();
        }
        /// <summary>
        /// Create instances of the SsoManualGroupPropertyValues class.
        /// </summary>
        /// <param name="parent">SsoManualGroupPropertyValues</param>
        /// <returns>SsoManualGroupPropertyValues</returns>
        protected internal virtual SsoManualGroupPropertyValues CreateSsoManualGroupPropertyValues(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new SsoManualGroupPropertyValues(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualGroupPropertyValueHistory class.
        /// </summary>
        /// <param name="parent">SsoManualGroupPropertyValueHistory</param>
        /// <returns>SsoManualGroupPropertyValueHistory</returns>
        protected internal virtual SsoManualGroupPropertyValueHistory CreateSsoManualGroupPropertyValueHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoManualGroupPropertyValueHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualGroupPropertyValueHistories class.
        /// </summary>
        /// <returns>SsoManualGroupPropertyValueHistories</returns>
        protected internal virtual SsoManualGroupPropertyValueHistories CreateSsoManualGroupPropertyValueHistories()
        {
            // A new history collection is built without a parent.
            return new SsoManualGroupPropertyValueHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoManualGroupRole"/> class.
        /// </summary>
        /// <returns>SsoManualGroupRole</returns>
        protected internal virtual SsoManualGroupRole CreateSsoManualGroupRole()
        {
            // Each call returns a new group-role entry.
            return new SsoManualGroupRole();
        }
        /// <summary>
        /// Create instances of the SsoManualGroupRoles class.
        /// </summary>
        /// <param name="parent">SsoManualGroupRoles</param>
        /// <returns>SsoManualGroupRoles</returns>
        protected internal virtual SsoManualGroupRoles CreateSsoManualGroupRoles(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new SsoManualGroupRoles(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualGroupRoleHistory class.
        /// </summary>
        /// <param name="parent">SsoManualGroupRoleHistory</param>
        /// <returns>SsoManualGroupRoleHistory</returns>
        protected internal virtual SsoManualGroupRoleHistory CreateSsoManualGroupRoleHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoManualGroupRoleHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualGroupRoleHistories class.
        /// </summary>
        /// <returns>SsoManualGroupRoleHistories</returns>
        protected internal virtual SsoManualGroupRoleHistories CreateSsoManualGroupRoleHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoManualGroupRoleHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoManualUser"/> class.
        /// </summary>
        /// <returns>SsoManualUser</returns>
        protected internal virtual SsoManualUser CreateSsoManualUser()
        {
            // Each call returns a new user.
            return new SsoManualUser();
        }
        /// <summary>
        /// Create instances of the SsoManualUsers class.
        /// </summary>
        /// <param name="parent">SsoManualUsers</param>
        /// <returns>SsoManualUsers</returns>
        protected internal virtual SsoManualUsers CreateSsoManualUsers(DataObjectBase parent)
        {
            // The collection's owner is the parent passed in.
            return new SsoManualUsers(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualUserHistory class.
        /// </summary>
        /// <param name="parent">SsoManualUserHistory</param>
        /// <returns>SsoManualUserHistory</returns>
        protected internal virtual SsoManualUserHistory CreateSsoManualUserHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoManualUserHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualUserHistories class.
        /// </summary>
        /// <returns>SsoManualUserHistories</returns>
        protected internal virtual SsoManualUserHistories CreateSsoManualUserHistories()
        {
            // A new history collection is built without a parent.
            return new SsoManualUserHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoManualUserManualGroup"/> class.
        /// </summary>
        /// <returns>SsoManualUserManualGroup</returns>
        protected internal virtual SsoManualUserManualGroup CreateSsoManualUserManualGroup()
        {
            // Each call returns a new user-group link entry.
            return new SsoManualUserManualGroup();
        }
        /// <summary>
        /// Create instances of the SsoManualUserManualGroups class.
        /// </summary>
        /// <param name="parent">SsoManualUserManualGroups</param>
        /// <returns>SsoManualUserManualGroups</returns>
        protected internal virtual SsoManualUserManualGroups CreateSsoManualUserManualGroups(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new SsoManualUserManualGroups(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualUserManualGroupHistory class.
        /// </summary>
        /// <param name="parent">SsoManualUserManualGroupHistory</param>
        /// <returns>SsoManualUserManualGroupHistory</returns>
        protected internal virtual SsoManualUserManualGroupHistory CreateSsoManualUserManualGroupHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoManualUserManualGroupHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualUserManualGroupHistories class.
        /// </summary>
        /// <returns>SsoManualUserManualGroupHistories</returns>
        protected internal virtual SsoManualUserManualGroupHistories CreateSsoManualUserManualGroupHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoManualUserManualGroupHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoManualUserPropertyValue"/> class.
        /// </summary>
        /// <returns>SsoManualUserPropertyValue</returns>
        protected internal virtual SsoManualUserPropertyValue CreateSsoManualUserPropertyValue()
        {
            // Each call returns a new user property-value entry.
            return new SsoManualUserPropertyValue();
        }
        /// <summary>
        /// Create instances of the SsoManualUserPropertyValues class.
        /// </summary>
        /// <param name="parent">SsoManualUserPropertyValues</param>
        /// <returns>SsoManualUserPropertyValues</returns>
        protected internal virtual SsoManualUserPropertyValues CreateSsoManualUserPropertyValues(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new SsoManualUserPropertyValues(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualUserPropertyValueHistory class.
        /// </summary>
        /// <param name="parent">SsoManualUserPropertyValueHistory</param>
        /// <returns>SsoManualUserPropertyValueHistory</returns>
        protected internal virtual SsoManualUserPropertyValueHistory CreateSsoManualUserPropertyValueHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoManualUserPropertyValueHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualUserPropertyValueHistories class.
        /// </summary>
        /// <returns>SsoManualUserPropertyValueHistories</returns>
        protected internal virtual SsoManualUserPropertyValueHistories CreateSsoManualUserPropertyValueHistories()
        {
            // A new history collection is built without a parent.
            return new SsoManualUserPropertyValueHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoManualUserRole"/> class.
        /// </summary>
        /// <returns>SsoManualUserRole</returns>
        protected internal virtual SsoManualUserRole CreateSsoManualUserRole()
        {
            // Each call returns a new user-role entry.
            return new SsoManualUserRole();
        }
        /// <summary>
        /// Create instances of the SsoManualUserRoles class.
        /// </summary>
        /// <param name="parent">SsoManualUserRoles</param>
        /// <returns>SsoManualUserRoles</returns>
        protected internal virtual SsoManualUserRoles CreateSsoManualUserRoles(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new SsoManualUserRoles(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualUserRoleHistory class.
        /// </summary>
        /// <param name="parent">SsoManualUserRoleHistory</param>
        /// <returns>SsoManualUserRoleHistory</returns>
        protected internal virtual SsoManualUserRoleHistory CreateSsoManualUserRoleHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoManualUserRoleHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoManualUserRoleHistories class.
        /// </summary>
        /// <returns>SsoManualUserRoleHistories</returns>
        protected internal virtual SsoManualUserRoleHistories CreateSsoManualUserRoleHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoManualUserRoleHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoPermission"/> class.
        /// </summary>
        /// <returns>SsoPermission</returns>
        protected internal virtual SsoPermission CreateSsoPermission()
        {
            // Each call returns a new permission, which an override may replace with a subclass.
            return new SsoPermission();
        }
        /// <summary>
        /// Create instances of the SsoPermissions class.
        /// </summary>
        /// <param name="parent">SsoPermissions</param>
        /// <returns>SsoPermissions</returns>
        protected internal virtual SsoPermissions CreateSsoPermissions(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new SsoPermissions(parent);
        }
        /// <summary>
        /// Create instances of the SsoPermissionHistory class.
        /// </summary>
        /// <param name="parent">SsoPermissionHistory</param>
        /// <returns>SsoPermissionHistory</returns>
        protected internal virtual SsoPermissionHistory CreateSsoPermissionHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoPermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoPermissionHistories class.
        /// </summary>
        /// <returns>SsoPermissionHistories</returns>
        protected internal virtual SsoPermissionHistories CreateSsoPermissionHistories()
        {
            // A new history collection is built without a parent.
            return new SsoPermissionHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoPropertyDataType"/> class.
        /// </summary>
        /// <returns>SsoPropertyDataType</returns>
        protected internal virtual SsoPropertyDataType CreateSsoPropertyDataType()
        {
            // Property data types get only an entry and a collection here. This factory offers no
            // history methods for them.
            return new SsoPropertyDataType();
        }
        /// <summary>
        /// Create instances of the SsoPropertyDataTypes class.
        /// </summary>
        /// <param name="parent">SsoPropertyDataTypes</param>
        /// <returns>SsoPropertyDataTypes</returns>
        protected internal virtual SsoPropertyDataTypes CreateSsoPropertyDataTypes(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new SsoPropertyDataTypes(parent);
        }

        /// <summary>
        /// Creates instances of <see cref="SsoPropertyDefinition"/> class.
        /// </summary>
        /// <returns>SsoPropertyDefinition</returns>
        protected internal virtual SsoPropertyDefinition CreateSsoPropertyDefinition()
        {
            // Each call returns a new property definition.
            return new SsoPropertyDefinition();
        }
        /// <summary>
        /// Create instances of the SsoPropertyDefinitions class.
        /// </summary>
        /// <param name="parent">SsoPropertyDefinitions</param>
        /// <returns>SsoPropertyDefinitions</returns>
        protected internal virtual SsoPropertyDefinitions CreateSsoPropertyDefinitions(DataObjectBase parent)
        {
            // The collection's owner is the parent passed in.
            return new SsoPropertyDefinitions(parent);
        }
        /// <summary>
        /// Create instances of the SsoPropertyDefinitionHistory class.
        /// </summary>
        /// <param name="parent">SsoPropertyDefinitionHistory</param>
        /// <returns>SsoPropertyDefinitionHistory</returns>
        protected internal virtual SsoPropertyDefinitionHistory CreateSsoPropertyDefinitionHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoPropertyDefinitionHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoPropertyDefinitionHistories class.
        /// </summary>
        /// <returns>SsoPropertyDefinitionHistories</returns>
        protected internal virtual SsoPropertyDefinitionHistories CreateSsoPropertyDefinitionHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoPropertyDefinitionHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoPropertyDefinitionSet"/> class.
        /// </summary>
        /// <returns>SsoPropertyDefinitionSet</returns>
        protected internal virtual SsoPropertyDefinitionSet CreateSsoPropertyDefinitionSet()
        {
            // Each call returns a new definition set.
            return new SsoPropertyDefinitionSet();
        }
        /// <summary>
        /// Create instances of the SsoPropertyDefinitionSets class.
        /// </summary>
        /// <param name="parent">SsoPropertyDefinitionSets</param>
        /// <returns>SsoPropertyDefinitionSets</returns>
        protected internal virtual SsoPropertyDefinitionSets CreateSsoPropertyDefinitionSets(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new SsoPropertyDefinitionSets(parent);
        }
        /// <summary>
        /// Create instances of the SsoPropertyDefinitionSetHistory class.
        /// </summary>
        /// <param name="parent">SsoPropertyDefinitionSetHistory</param>
        /// <returns>SsoPropertyDefinitionSetHistory</returns>
        protected internal virtual SsoPropertyDefinitionSetHistory CreateSsoPropertyDefinitionSetHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoPropertyDefinitionSetHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoPropertyDefinitionSetHistories class.
        /// </summary>
        /// <returns>SsoPropertyDefinitionSetHistories</returns>
        protected internal virtual SsoPropertyDefinitionSetHistories CreateSsoPropertyDefinitionSetHistories()
        {
            // A new history collection is built without a parent.
            return new SsoPropertyDefinitionSetHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoProvider"/> class.
        /// </summary>
        /// <returns>SsoProvider</returns>
        protected internal virtual SsoProvider CreateSsoProvider()
        {
            // Each call returns a new provider, which an override may replace with a subclass.
            return new SsoProvider();
        }
        /// <summary>
        /// Create instances of the SsoProviders class.
        /// </summary>
        /// <param name="parent">SsoProviders</param>
        /// <returns>SsoProviders</returns>
        protected internal virtual SsoProviders CreateSsoProviders(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new SsoProviders(parent);
        }
        /// <summary>
        /// Create instances of the SsoProviderHistory class.
        /// </summary>
        /// <param name="parent">SsoProviderHistory</param>
        /// <returns>SsoProviderHistory</returns>
        protected internal virtual SsoProviderHistory CreateSsoProviderHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoProviderHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoProviderHistories class.
        /// </summary>
        /// <returns>SsoProviderHistories</returns>
        protected internal virtual SsoProviderHistories CreateSsoProviderHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoProviderHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoProviderEntry"/> class.
        /// </summary>
        /// <returns>SsoProviderEntry</returns>
        protected internal virtual SsoProviderEntry CreateSsoProviderEntry()
        {
            // Each call returns a new provider entry.
            return new SsoProviderEntry();
        }
        /// <summary>
        /// Create instances of the SsoProviderEntrys class.
        /// </summary>
        /// <param name="parent">SsoProviderEntrys</param>
        /// <returns>SsoProviderEntrys</returns>
        protected internal virtual SsoProviderEntrys CreateSsoProviderEntrys(DataObjectBase parent)
        {
            // The collection type is named SsoProviderEntrys; the name must match as written.
            return new SsoProviderEntrys(parent);
        }
        /// <summary>
        /// Create instances of the SsoProviderEntryHistory class.
        /// </summary>
        /// <param name="parent">SsoProviderEntryHistory</param>
        /// <returns>SsoProviderEntryHistory</returns>
        protected internal virtual SsoProviderEntryHistory CreateSsoProviderEntryHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoProviderEntryHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoProviderEntryHistories class.
        /// </summary>
        /// <returns>SsoProviderEntryHistories</returns>
        protected internal virtual SsoProviderEntryHistories CreateSsoProviderEntryHistories()
        {
            // A new history collection is built without a parent.
            return new SsoProviderEntryHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoRole"/> class.
        /// </summary>
        /// <returns>SsoRole</returns>
        protected internal virtual SsoRole CreateSsoRole()
        {
            // Each call returns a new role.
            return new SsoRole();
        }
        /// <summary>
        /// Create instances of the SsoRoles class.
        /// </summary>
        /// <param name="parent">SsoRoles</param>
        /// <returns>SsoRoles</returns>
        protected internal virtual SsoRoles CreateSsoRoles(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new SsoRoles(parent);
        }
        /// <summary>
        /// Create instances of the SsoRoleHistory class.
        /// </summary>
        /// <param name="parent">SsoRoleHistory</param>
        /// <returns>SsoRoleHistory</returns>
        protected internal virtual SsoRoleHistory CreateSsoRoleHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoRoleHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoRoleHistories class.
        /// </summary>
        /// <returns>SsoRoleHistories</returns>
        protected internal virtual SsoRoleHistories CreateSsoRoleHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoRoleHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoRolePermission"/> class.
        /// </summary>
        /// <returns>SsoRolePermission</returns>
        protected internal virtual SsoRolePermission CreateSsoRolePermission()
        {
            // Each call returns a new role-permission entry.
            return new SsoRolePermission();
        }
        /// <summary>
        /// Create instances of the SsoRolePermissions class.
        /// </summary>
        /// <param name="parent">SsoRolePermissions</param>
        /// <returns>SsoRolePermissions</returns>
        protected internal virtual SsoRolePermissions CreateSsoRolePermissions(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new SsoRolePermissions(parent);
        }
        /// <summary>
        /// Create instances of the SsoRolePermissionHistory class.
        /// </summary>
        /// <param name="parent">SsoRolePermissionHistory</param>
        /// <returns>SsoRolePermissionHistory</returns>
        protected internal virtual SsoRolePermissionHistory CreateSsoRolePermissionHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new SsoRolePermissionHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoRolePermissionHistories class.
        /// </summary>
        /// <returns>SsoRolePermissionHistories</returns>
        protected internal virtual SsoRolePermissionHistories CreateSsoRolePermissionHistories()
        {
            // A new history collection is built without a parent.
            return new SsoRolePermissionHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="SsoSetting"/> class.
        /// </summary>
        /// <returns>SsoSetting</returns>
        protected internal virtual SsoSetting CreateSsoSetting()
        {
            // Each call returns a new setting entry.
            return new SsoSetting();
        }
        /// <summary>
        /// Create instances of the SsoSettings class.
        /// </summary>
        /// <param name="parent">SsoSettings</param>
        /// <returns>SsoSettings</returns>
        protected internal virtual SsoSettings CreateSsoSettings(DataObjectBase parent)
        {
            // The collection's owner is the parent passed in.
            return new SsoSettings(parent);
        }
        /// <summary>
        /// Create instances of the SsoSettingHistory class.
        /// </summary>
        /// <param name="parent">SsoSettingHistory</param>
        /// <returns>SsoSettingHistory</returns>
        protected internal virtual SsoSettingHistory CreateSsoSettingHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new SsoSettingHistory(parent);
        }
        /// <summary>
        /// Create instances of the SsoSettingHistories class.
        /// </summary>
        /// <returns>SsoSettingHistories</returns>
        protected internal virtual SsoSettingHistories CreateSsoSettingHistories()
        {
            // A parentless history collection is built on each call.
            return new SsoSettingHistories();
        }
    }
}
