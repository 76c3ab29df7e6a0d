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
    public class ProjectContentConnectionSetting : DataObjectBase
    {
        #region Constructors

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        protected internal ProjectContentConnectionSetting()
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
            // of properties in the ProjectContentConnectionSetting descriptor.
            get { return 13; }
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
            // Only the raw data cache is invalidated, because this type holds no child collections
            // to release.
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
                // as false to the caller.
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

            // Only the ProjectContentConnection id links this setting to a parent, and the
            // comparison uses the raw value seen by the given user, not the shared cached value.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectContentConnection))
                return true;

            return false;
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // The parent id is read from the user's view of the raw data, so a reassignment that
            // has not been saved yet is applied as the new parent.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectContentConnection));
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
        /// Gets a collection of associated <see cref="ProjectContentConnectionSettingHistory" /> from the current <see cref="ProjectContentConnectionSetting" /> instance.
        /// </summary>
        /// <value><see cref="ProjectContentConnectionSettingHistory" /> collection.</value>
        /// <exception cref="DataOperationException">
        ///     Unable to establish a connection to the master object asscociated with repository '{0}'. Unable to execute requested operation.
        ///     Unexpected relation between objects.
        /// </exception>
        public ProjectContentConnectionSettingHistories History
        {
            // Each read asks the factory for a history collection, so callers that need it more
            // than once should keep the result.
            get
            {
                return Repository.Factory.CreateProjectContentConnectionSettingHistories(Repository, this);
            }
        }
        #endregion Sub Collections
        #region Properties

        /// <summary>
        /// Gets a value from the 'IdProjectContentConnection' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="ObjectId" /> value. Value is not nullable.</value>
        /// <exception cref="PropertyException">
        ///     <br />
        ///     An internal exception occurred while retrieving the value of property '{2}.{3}' for the object of type '{0}' with Id value '{1}'.
        ///     <br />Details: {4}
        /// </exception>
        public ObjectId ProjectContentConnectionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectContentConnection); }
            internal set { SetValue(ObjectType.Properties.IDProjectContentConnection, value); }
        }

        /// <summary>
        /// Gets and sets the 'IdProjectContentConnection' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="ProjectContentConnection" /> object.</value>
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
        public ProjectContentConnection ProjectContentConnection
        {
            get 
            {
                // Retrieve ObjectId from local cache
                var obj = GetValue<ObjectId>(ObjectType.Properties.IDProjectContentConnection);

                // check that key is not null
                if (ObjectId.IsNullOrEmpty(obj)) 
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectContentConnection");
                
                // load a cached object
                return ProjectContentConnections.GetOrSelect(Repository, obj);
            }
            // Value must not be null, because value.Id is dereferenced after validation. The
            // parent-changed notification has to come after SetValue, because it reads the new id
            // back from raw data.
            set 
            { 
                // check that parent object has the same repository
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContentConnection, value, "ProjectContentConnection");

                // update internal cache
                SetValue(ObjectType.Properties.IDProjectContentConnection, value.Id);

                // notify about relation change
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'AutoConnect' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
        public bool AutoConnect
        {
            get { return GetValue<bool>(ObjectType.Properties.AutoConnect); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.AutoConnect, value, "AutoConnect");
                SetValue(ObjectType.Properties.AutoConnect, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'LanguageID' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="Int32" /> value. Value is not nullable.</value>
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
        public int LanguageID
        {
            get { return GetValue<int>(ObjectType.Properties.LanguageID); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.LanguageID, value, "LanguageID");
                SetValue(ObjectType.Properties.LanguageID, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'ChildOrder' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
        /// </summary>
        /// <value><see cref="Double" /> value. Value is not nullable.</value>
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
        public double ChildOrder
        {
            get { return GetValue<double>(ObjectType.Properties.ChildOrder); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.ChildOrder, value, "ChildOrder");
                SetValue(ObjectType.Properties.ChildOrder, value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'UserName' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
        /// Gets and sets a value of the 'Password' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
        /// Gets and sets a value of the 'IdDatabaseAuthenticationType' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
            // A null id maps to Unknown. Any other id, including an empty one, goes to the
            // converter.
            get
            {
                var cacheData = GetValue<ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType);
                if (cacheData != null)
                    return ExtenderEDatabaseAuthenticationType.Convert(cacheData);

                return EDatabaseAuthenticationType.Unknown;
            }
            set
            {
                // Writes the id that matches the enum. Unlike the other setters, this one runs no
                // ValidatePropertyValue step.
                SetValue(ObjectType.Properties.IDDatabaseAuthenticationType, ExtenderEDatabaseAuthenticationType.Id(value));
            }
        }
        /// <summary>
        /// Gets and sets a value of the 'IdDatabaseAuthenticationType' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
        /// Gets and sets the 'IdDatabaseAuthenticationType' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
            // Unlike XMLType and ProjectContent, this getter throws when the authentication type
            // id is null or empty.
            get 
            {
                // Retrieve ObjectId from local cache
                var obj = GetValue<ObjectId>(ObjectType.Properties.IDDatabaseAuthenticationType);

                // check that key is not null
                if (ObjectId.IsNullOrEmpty(obj)) 
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DatabaseAuthenticationType");
                
                // load a cached object
                return DatabaseAuthenticationTypes.GetOrSelect(Repository, obj);
            }
            // Value.Id is dereferenced with no null guard, so a null argument is not turned into a
            // cleared id here.
            set 
            { 
                // check that parent object has the same repository
                ValidateObjectPropertyValue(ObjectType.Properties.IDDatabaseAuthenticationType, value, "DatabaseAuthenticationType");

                // update internal cache
                SetValue(ObjectType.Properties.IDDatabaseAuthenticationType, value.Id);
            }
        }

        /// <summary>
        /// Gets and sets the 'IdXMLConfigurationDefinition' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
            get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition); }
            internal set { SetValue(ObjectType.Properties.IDXMLConfigurationDefinition, value); }
        }

        /// <summary>
        /// Gets and sets the 'IdXMLConfigurationDefinition' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
            // No empty-key check is made here; a missing XML configuration id is handed to
            // GetOrSelect as it is.
            get 
            {
                return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLConfigurationDefinition));
            }
            // Null is accepted and stores a null id, which clears the XML configuration link.
            set 
            { 
                // check that parent object has the same repository
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLConfigurationDefinition, value, "XMLType");

                // update internal cache
                var objectId = value != null ? value.Id : null;
                SetValue(ObjectType.Properties.IDXMLConfigurationDefinition, objectId);
            }
        }

        /// <summary>
        /// Gets and sets the 'IdProjectContent' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
        /// Gets and sets the 'IdProjectContent' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
            // No empty-key check is made here; a setting outside any content package passes a null
            // id to the lookup.
            get 
            {
                return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent));
            }
            // Null clears the content package link and stores a null id.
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
        /// Gets and sets a value of the 'ProjectContentState' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
            // The stored int is cast without any range check, so an undefined value comes back as
            // an unnamed enum value.
            get { return (ProjectContentState) GetValue<int>(ObjectType.Properties.ProjectContentState); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        /// <summary>
        /// Gets and sets a value of the 'ProjectContentProtected' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
        /// Gets and sets a value of the 'XMLConfiguration' property from the current <see cref="ProjectContentConnectionSetting" /> instance by using the cache.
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
        public string XMLConfiguration
        {
            get { return GetValue<string>(ObjectType.Properties.XMLConfiguration); }
            set
            {
                // validate any constraints on the property
                ValidatePropertyValue(ObjectType.Properties.XMLConfiguration, value, "XMLConfiguration");
                SetValue(ObjectType.Properties.XMLConfiguration, value);
            }
        }

        #endregion Properties

        /// <summary>
        /// The content package membership is rebuilt on each access from the current
        /// ProjectContent, state and protection flag. Because ProjectContent is resolved here,
        /// reading this property may trigger a lookup.
        /// </summary>
        internal override ContentObjectSetting ContentSetting
        {
            get { return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected); }
        }

        /// <summary>
        /// These fill only the value-typed slots with false or zero, so a new setting has usable
        /// bool, int and double values before it is saved. Reference slots such as ids and strings
        /// are left as they come, so their getters may return null.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            data[ObjectType.Properties.AutoConnect.Index] = false;
            data[ObjectType.Properties.LanguageID.Index] = 0;
            // The zero is cast to double so the slot holds a boxed double that matches
            // GetValue<double> in ChildOrder. A boxed int in this slot would not unbox as a
            // double.
            data[ObjectType.Properties.ChildOrder.Index] = (double)0;
            // The state is stored as an int, and the ProjectContentState property casts it to and
            // from the enum. Zero is whatever enum member has the underlying value zero.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        /// <summary>
        /// A setting counts as the default when no role or authorization is bound, which covers
        /// both a null id and ObjectId.Empty. A setting bound to any role or authorization object
        /// is not a default, whichever of the two kinds it is.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);
                return id == null || id == ObjectId.Empty;
            }
        }
        /// <summary>
        /// AuthorizationObject, DashboardCatalogRole and ReportingRole all read and write the same
        /// IDRoleOrAuthorization slot. Assigning through one of them replaces whatever was set
        /// through the others, and each getter resolves the same id against its own collection.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                var idAuthorizationObject = GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);
                // The third argument is false, so this lookup follows a different mode from the
                // two-argument GetOrSelect calls used elsewhere in this class. A null or empty id
                // is passed through unchanged, which is the case for a default setting.
                return AuthorizationObjects.GetOrSelect(Repository, idAuthorizationObject, false);
            }
            // Clearing the binding turns this setting back into a default, as seen by IsDefault.
            set
            {
                // A null value clears the binding instead of throwing, so assigning null is the
                // way to make this a default setting.
                if (value != null)
                {
                    // An object from another repository instance is not stored; the binding is
                    // cleared instead, with no exception. Repositories are compared by reference,
                    // so two separate instances for the same store also count as different.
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
        /// This property shares its id slot with AuthorizationObject. Setting a role here
        /// overwrites any authorization object stored before, and the reverse is also true.
        /// </summary>
        public DashboardCatalogRole DashboardCatalogRole
        {
            get
            {
                var idRole = GetValue<ObjectId>(ObjectType.Properties.IDRoleOrAuthorization);
                // A null or empty id is passed to the lookup as it is; the getter does not throw
                // on a default setting.
                return DashboardCatalogRoles.GetOrSelect(Repository, idRole, false);
            }
            set
            {
                // Null or a role from another repository clears the binding instead of storing an
                // id, so the setting silently becomes a default.
                if (value != null)
                {
                    // The repository check compares references, so only the exact same repository
                    // instance is accepted.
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
        /// This is an alias for DashboardCatalogRole; both read and write the same id slot.
        /// </summary>
        public DashboardCatalogRole ReportingRole
        {
            get
            {
                return DashboardCatalogRole;
            }
            set
            {
                // Delegating to DashboardCatalogRole keeps the same null and cross-repository
                // rules in one place.
                DashboardCatalogRole = value;
            }
        }

        /// <summary>
        /// This type supports the BIzRepository infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectContentConnectionSetting ObjectType = ObjectDescriptors.ProjectContentConnectionSetting;
    }
}
