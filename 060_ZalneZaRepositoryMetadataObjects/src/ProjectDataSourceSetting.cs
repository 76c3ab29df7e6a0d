using System;
using System.Data;

using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections.Generic;
using ZalneZa.Repository.Metadata.ContentPackages;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
    /// </summary>
    public class ProjectDataSourceSetting : DataObjectBase
    {
        #region Methods

        /// <summary>
        /// A setting counts as the default when no role or authorization id is set. Null and empty
        /// ids both count.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);
                return ObjectId.IsNullOrEmpty(id);
            }
        }
        /// <summary>
        /// AuthorizationObject and ReportingRole share the IDRoleOrAuthorization slot. Writing one
        /// replaces the other, and each getter resolves the same id against its own collection.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                var idAuthorizationObject = GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);
                // The lookup uses the three-argument GetOrSelect with false, and a default setting
                // passes a null or empty id through.
                return AuthorizationObjects.GetOrSelect(Repository, idAuthorizationObject, false);
            }
            // Null or an object from another repository instance clears the binding without
            // throwing, which makes this a default setting.
            set
            {
                if (value != null)
                {
                    // Repositories are compared by reference, so only the same repository instance
                    // is accepted.
                    if (ReferenceEquals(Repository, value.Repository))
                        SetValue(ObjectType.Properties.IDRoleOrAuthorization, value.Id);
                    else
                        SetValue(ObjectType.Properties.IDRoleOrAuthorization, null);
                }
                else
                    SetValue(ObjectType.Properties.IDRoleOrAuthorization, null);
            }
        }
        /// <summary>
        /// ReportingRole resolves the same id as AuthorizationObject, but looks it up in
        /// ReportingRoles. This differs from the content connection setting, whose ReportingRole
        /// aliases DashboardCatalogRole.
        /// </summary>
        public ReportingRole ReportingRole
        {
            get
            {
                var idReportingRole = GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);
                return ReportingRoles.GetOrSelect(Repository, idReportingRole, false);
            }
            set
            {
                // Null or a role from another repository clears the binding instead of storing an
                // id.
                if (value != null)
                {
                    if (ReferenceEquals(Repository, value.Repository))
                        SetValue(ObjectType.Properties.IDRoleOrAuthorization, value.Id);
                    else
                        SetValue(ObjectType.Properties.IDRoleOrAuthorization, null);
                }
                else
                    SetValue(ObjectType.Properties.IDRoleOrAuthorization, null);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        protected internal ProjectDataSourceSetting()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override int InitialCapacity
        {
            // This is the initial size of the value store. It should stay in line with the number
            // of properties in the ProjectDataSourceSetting descriptor.
            get { return 19; }
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override int InitialLazyCapacity
        {
            get { return 1; }
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override void Cleanup()
        {
            // Only the raw data cache is invalidated, because there are no child collections.
            RawData.Invalidate();
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // no child objects

            notification.ObjectTypePacket.Unwrap();
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // no child collection

            dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // if valid and required, perform the update
            if (IsValid && (IsCheckedout || IsNew))
            {
                // When UpdateData fails, and throwException is false, the failure is passed back
                // as false.
                if (!UpdateData(throwException, immediateCheckin))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent means no filter, so every setting matches.
            if (parentObject == null)
            {
                // no filter defined
                return true;
            }

            // Only the ProjectDataSource id links this setting to a parent, and it is read from
            // the given user's view of the raw data.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectDataSource))
                return true;

            return false;
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The parent id is read from the user's raw view, so a reassignment that has not been
            // saved yet becomes the new parent.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectDataSource));
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion Methods
        
        #region Sub Collections
        
        /// <summary>
        /// Gets a collection of associated <see cref="ProjectDataSourceSettingHistory" /> from the current <see cref="ProjectDataSourceSetting" /> instance.
        /// </summary>
        /// <value><see cref="ProjectDataSourceSettingHistory" /> collection.</value>
        /// <exception cref="DataOperationException">
        ///     Unable to establish a connection to the master object asscociated with repository '{0}'. Unable to execute requested operation.
        ///     Unexpected relation between objects.
        /// </exception>
        public ProjectDataSourceSettingHistories History
        {
            get
            {
                // Each read builds a history collection through the factory, so callers should
                // cache the result when they need it repeatedly.
                return Repository.Factory.CreateProjectDataSourceSettingHistories(Repository, this);
            }
        }
        #endregion Sub Collections
        #region Properties

        /// <summary>
        /// Gets a value from the 'IdProjectDataSource' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="ObjectId" /> value. Value is not nullable.</value>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        public ObjectId ProjectDataSourceID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectDataSource); }
            internal set { SetValue(ObjectType.Properties.IDProjectDataSource, value); }
        }

        /// <summary>
        /// Gets and sets the 'IdProjectDataSource' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="ProjectDataSource" /> object.</value>
        /// <exception cref="ArgumentNullException">
        ///     Value cannot be null. Parameter name: value
        /// </exception>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="DataOperationException">
        ///     Unable to establish a connection to the master object asscociated with repository '{0}'. Unable to execute requested operation.
        ///     Unexpected relation between objects.
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{5}'.
        ///     <br />Details: {4}
        /// </exception>
        public ProjectDataSource ProjectDataSource
        {
            get 
            {
                // Retrieve ObjectId from local cache
                var obj = GetValue<ObjectId>(ObjectType.Properties.IDProjectDataSource);

                // check that key is not null
                if (ObjectId.IsNullOrEmpty(obj)) 
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectDataSource");
                
                // load a cached object
                return ProjectDataSources.GetOrSelect(Repository, obj);
            }
            // Value must not be null, because value.Id is read with no guard. The parent
            // notification has to follow SetValue, because it reads the id back from raw data.
            set 
            { 
                // check that parent object has the same repository
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectDataSource, value, "ProjectDataSource");

                // update internal cache
                SetValue(ObjectType.Properties.IDProjectDataSource, value.Id);

                // notify about relation change
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'UserName' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="String" /> value.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public string UserName
        {
            get { return GetValue<string>(ObjectType.Properties.UserName); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.UserName, value, "UserName");
                SetValue(ObjectType.Properties.UserName, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'Password' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="String" /> value.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public string Password
        {
            get { return GetValue<string>(ObjectType.Properties.Password); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.Password, value, "Password");
                SetValue(ObjectType.Properties.Password, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'UseNTAuthent' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="Boolean" /> value. Value is not nullable.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public bool UseNTAuthent
        {
            get { return GetValue<bool>(ObjectType.Properties.UseNTAuthent); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.UseNTAuthent, value, "UseNTAuthent");
                SetValue(ObjectType.Properties.UseNTAuthent, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'StorePassword' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="Boolean" /> value. Value is not nullable.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public bool StorePassword
        {
            get { return GetValue<bool>(ObjectType.Properties.StorePassword); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.StorePassword, value, "StorePassword");
                SetValue(ObjectType.Properties.StorePassword, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'StoreUserName' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="Boolean" /> value. Value is not nullable.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public bool StoreUserName
        {
            get { return GetValue<bool>(ObjectType.Properties.StoreUserName); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.StoreUserName, value, "StoreUserName");
                SetValue(ObjectType.Properties.StoreUserName, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'DoConnect' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="Boolean" /> value. Value is not nullable.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public bool DoConnect
        {
            get { return GetValue<bool>(ObjectType.Properties.DoConnect); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.DoConnect, value, "DoConnect");
                SetValue(ObjectType.Properties.DoConnect, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'UseSAPClient' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="Boolean" /> value. Value is not nullable.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public bool UseSAPClient
        {
            get { return GetValue<bool>(ObjectType.Properties.UseSAPClient); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.UseSAPClient, value, "UseSAPClient");
                SetValue(ObjectType.Properties.UseSAPClient, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'UseSAPLanguage' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="Boolean" /> value. Value is not nullable.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public bool UseSAPLanguage
        {
            get { return GetValue<bool>(ObjectType.Properties.UseSAPLanguage); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.UseSAPLanguage, value, "UseSAPLanguage");
                SetValue(ObjectType.Properties.UseSAPLanguage, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'SAPClient' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="String" /> value.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public string SAPClient
        {
            get { return GetValue<string>(ObjectType.Properties.SAPClient); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.SAPClient, value, "SAPClient");
                SetValue(ObjectType.Properties.SAPClient, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'SAPLanguage' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="String" /> value.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public string SAPLanguage
        {
            get { return GetValue<string>(ObjectType.Properties.SAPLanguage); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.SAPLanguage, value, "SAPLanguage");
                SetValue(ObjectType.Properties.SAPLanguage, value);
            }
        }

        /// <summary>
        /// Gets and sets the 'IdXMLDefinition' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="ObjectId" /> value.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public ObjectId XMLTypeID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition); }
            internal set { SetValue(ObjectType.Properties.IDXMLDefinition, value); }
        }

        /// <summary>
        /// Gets and sets the 'IdXMLDefinition' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="XMLType" /> object.</value>
        /// <exception cref="ArgumentNullException">
        ///     Value cannot be null. Parameter name: value
        /// </exception>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="DataOperationException">
        ///     Unable to establish a connection to the master object asscociated with repository '{0}'. Unable to execute requested operation.
        ///     Unexpected relation between objects.
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{5}'.
        ///     <br />Details: {4}
        /// </exception>
        public XMLType XMLType
        {
            get 
            {
                return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition));
            }
            set 
            { 
                // check that parent object has the same repository
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLDefinition, value, "XMLType");

                // update internal cache
                var objectId = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDXMLDefinition, objectId);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'SAPConnectionString' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="String" /> value.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public string SAPConnectionString
        {
            get { return GetValue<string>(ObjectType.Properties.SAPConnectionString); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.SAPConnectionString, value, "SAPConnectionString");
                SetValue(ObjectType.Properties.SAPConnectionString, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'IdDatabaseAuthenticationType' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="EDatabaseAuthenticationType" /> value.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public EDatabaseAuthenticationType DatabaseAuthenticationTypeEnum
        {
            get
            {
                // A null id maps to Unknown. Any other id, empty ones included, is passed to the
                // converter.
                var cacheData = GetValue<ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType);
                if (cacheData != null)
                    return ExtenderEDatabaseAuthenticationType.Convert(cacheData);

                return EDatabaseAuthenticationType.Unknown;
            }
            set
            {
                // The enum is stored as its id, and no ValidatePropertyValue step runs here.
                SetValue(ObjectType.Properties.IDDatabaseAuthenticationType, ExtenderEDatabaseAuthenticationType.Id(value));
            }
        }
        /// <summary>
        /// Gets and sets a value of the 'IdDatabaseAuthenticationType' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="ObjectId" /> value.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public ObjectId DatabaseAuthenticationTypeID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType); }
            internal set { SetValue(ObjectType.Properties.IDDatabaseAuthenticationType, value); }
        }

        /// <summary>
        /// Gets and sets the 'IdDatabaseAuthenticationType' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="DatabaseAuthenticationType" /> object.</value>
        /// <exception cref="ArgumentNullException">
        ///     Value cannot be null. Parameter name: value
        /// </exception>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="DataOperationException">
        ///     Unable to establish a connection to the master object asscociated with repository '{0}'. Unable to execute requested operation.
        ///     Unexpected relation between objects.
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{5}'.
        ///     <br />Details: {4}
        /// </exception>
        public DatabaseAuthenticationType DatabaseAuthenticationType
        {
            // Unlike the content connection setting, this getter does not throw on an empty
            // authentication type id; the id is handed to the lookup as it is.
            get 
            {
                return DatabaseAuthenticationTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType));
            }
            // Null is accepted here and clears the authentication type id.
            set 
            { 
                // check that parent object has the same repository
                ValidateObjectPropertyValue(ObjectType.Properties.IDDatabaseAuthenticationType, value, "DatabaseAuthenticationType");

                // update internal cache
                var objectId = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDDatabaseAuthenticationType, objectId);
            }
        }

        /// <summary>
        /// Gets and sets the 'IdProjectContent' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="ObjectId" /> value.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public ObjectId ProjectContentID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent); }
            internal set { SetValue(ObjectType.Properties.IDProjectContent, value); }
        }

        /// <summary>
        /// Gets and sets the 'IdProjectContent' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="ProjectContent" /> object.</value>
        /// <exception cref="ArgumentNullException">
        ///     Value cannot be null. Parameter name: value
        /// </exception>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="DataOperationException">
        ///     Unable to establish a connection to the master object asscociated with repository '{0}'. Unable to execute requested operation.
        ///     Unexpected relation between objects.
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{5}'.
        ///     <br />Details: {4}
        /// </exception>
        public ProjectContent ProjectContent
        {
            // No empty-key check is made; a data source setting outside any content package passes
            // a null id on.
            get 
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
            }
            // Null clears the content package link.
            set 
            { 
                // check that parent object has the same repository
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");

                // update internal cache
                var objectId = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDProjectContent, objectId);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'ProjectContentState' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="ProjectContentState" /> value.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public ProjectContentState ProjectContentState
        {
            // The stored int is cast to the enum without any range check.
            get { return (ProjectContentState) GetValue<int>(ObjectType.Properties.ProjectContentState); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'ProjectContentProtected' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="Boolean" /> value. Value is not nullable.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public bool IsProjectContentProtected
        {
            get { return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'XML' property from the current <see cref="ProjectDataSourceSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="String" /> value.</value>
        /// <exception cref="InvalidOperationException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while changing the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'. Requested value - '{4}'.
        ///     <br />Details: {5}
        /// </exception>
        public string XML
        {
            get { return GetValue<string>(ObjectType.Properties.XML); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.XML, value, "XML");
                SetValue(ObjectType.Properties.XML, value);
            }
        }

        #endregion Properties

        /// <summary>
        /// The content package membership is rebuilt on each read from ProjectContent, the state
        /// and the protection flag, which may trigger a lookup.
        /// </summary>
        internal override ContentObjectSetting ContentSetting
        {
            get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
        }

        /// <summary>
        /// Only the bool and state slots get defaults here. Strings such as the SAP client,
        /// language and connection string, and all id slots, stay unset, so their getters may
        /// return null.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            data[ObjectType.Properties.UseNTAuthent.Index] = false;
            data[ObjectType.Properties.StorePassword.Index] = false;
            data[ObjectType.Properties.StoreUserName.Index] = false;
            data[ObjectType.Properties.DoConnect.Index] = false;
            // The SAP client and language flags start as false, independent of the SAPClient and
            // SAPLanguage strings, which are not given a default.
            data[ObjectType.Properties.UseSAPClient.Index] = false;
            data[ObjectType.Properties.UseSAPLanguage.Index] = false;
            // The state is stored as a boxed int so that GetValue<int> in ProjectContentState can
            // unbox it. Zero maps to the enum member with underlying value zero.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectDataSourceSetting ObjectType = ObjectDescriptors.ProjectDataSourceSetting;
    }
}
