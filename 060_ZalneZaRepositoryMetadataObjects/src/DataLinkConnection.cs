/*
 * Wraps a stored data link connection record as a repository data object whose parent is a
 * DataLinkModel. Typed properties read and write property slots through GetValue and SetValue, and
 * reference properties turn a stored ObjectId into an object of the same repository. Provider and
 * RawConnectionString are not stored slots of their own: both live inside the XML held in
 * ConnectionString. That XML is parsed into a private ConnectionStringXml kept in custom data slot
 * 0, and it is written back in full whenever either value changes. The data change and refresh
 * hooks drop that parsed copy, so later reads parse the current XML again.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using ZalneZa.Common;
    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Exceptions;
    using ZalneZa.Common.Extenders;
    using ZalneZa.Common.Validation;
    using ZalneZa.Common.Xml;
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// The parent link is the IDDataLinkModel slot, which drives IsMyParent, OnObjectParentChanged
    /// and the DataLinkModel property; the object has no child collections.
    /// </summary>
    public class DataLinkConnection : DataObjectBase
    {
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DataLinkConnection ObjectType = global::ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DataLinkConnection;

        #region Input Convenience Named Objects

        /// <summary>
        /// Resolves the data source by name rather than by ID. DataSource holds a name, and the
        /// getter returns the first entry of Metadata.GlobalDataSources whose Name matches it
        /// through EqualsNoCase. It returns null when DataSource is null or empty, or when no entry
        /// matches.
        /// </summary>
        public GlobalDataSource GlobalDataSource
        {
            get
            {
                return string.IsNullOrEmpty(DataSource) ? null
                    : Metadata.GlobalDataSources.FirstOrDefault(s => s.Name.EqualsNoCase(DataSource));
            }
            set
            {
                // A null value clears DataSource, so the getter then returns null without
                // searching the list.
                if (value == null)
                {
                    this.DataSource = null;
                    return;
                }

                this.DataSource = value.Name;
            }
        }

        public ZalneZa.Common.Database.ProviderType Provider
        {
            get
            {
                // Reads the parsed form from custom data slot 0, which DecipherConnectionString
                // fills from the ConnectionString XML. When the XML is empty, the result is the
                // ProviderType default.
                var connectionString = this.CustomData.GetData(0, DecipherConnectionString);

                return connectionString.Provider;
            }
            set
            {
                // Goes through SaveConnectionString, so the existing ConnectionString element is
                // kept and only the provider changes in the rewritten XML.
                this.SaveConnectionString(cs => cs.Provider = value);
            }
        }

        public string RawConnectionString
        {
            get
            {
                var connectionString = this.CustomData.GetData(0, DecipherConnectionString);

                return connectionString.ConnectionString;
            }
            set
            {
                // Null or empty strings are rejected before the XML is touched, so the stored
                // ConnectionString stays as it was.
                ArgumentValidator.IsNotNullOrEmpty("connectionString", value);

                this.SaveConnectionString(cs => cs.ConnectionString = value);
            }
        }

        public IConnectionStringBuilder GetConnectionStringBuilder()
        {
            // Each property read here takes its value from slot 0 on its own, so both values come
            // from the same stored XML unless it changes between the reads.
            return ConnectionStrings.GetConnectionStringBuilder(this.Provider, this.RawConnectionString);
        }

        public void SetConnectionStringBuilder(IConnectionStringBuilder builder)
        {
            ArgumentValidator.IsNotNull("builder", builder);

            // Provider is written first and RawConnectionString second. Each assignment serializes
            // the whole XML again, so after both the stored XML holds the builder's provider type
            // and the full string from GetFull.
            this.Provider = builder.ProviderType;
            this.RawConnectionString = builder.GetFull();
        }

        /// <summary>
        /// Reserves a single custom data slot, index 0, for the parsed connection string XML.
        /// </summary>
        protected internal override int CustomDataSize => 1;

        protected override void OnDataChanged(OperationCallType callType)
        {
            base.OnDataChanged(callType);

            // A Sync change clears every custom data slot. Any other call type drops only slot 0,
            // so the next read of Provider or RawConnectionString parses the new ConnectionString.
            if (callType == OperationCallType.Sync)
            {
                this.CustomData.ClearAll();
            }
            else
            {
                this.CustomData.ClearData(0);
            }
        }

        protected override void OnRefreshed()
        {
            base.OnRefreshed();

            // After a refresh the stored XML may no longer match the parsed copy, so slot 0 is
            // dropped and filled again on the next read.
            this.CustomData.ClearData(0);
        }

        private ConnectionStringXml DecipherConnectionString()
        {
            // Builds a new parser over the current ConnectionString. Load leaves both values at
            // their defaults when the text is null, empty or whitespace.
            var connectionString = new ConnectionStringXml();

            connectionString.Load(this.ConnectionString);

            return connectionString;
        }

        private void SaveConnectionString(Action<ConnectionStringXml> setValue)
        {
            // The parsed object is changed in place and then serialized, so any value not touched
            // by setValue keeps its parsed content. For example, setting only Provider still
            // writes the existing ConnectionString element back.
            var connectionString = this.CustomData.GetData(0, this.DecipherConnectionString);

            setValue(connectionString);

            // Assigning through the ConnectionString property applies its ValidatePropertyValue
            // check before SetValue stores the new XML.
            this.ConnectionString = connectionString.Save();
        }
        #endregion

        protected internal DataLinkConnection()
        {
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        #region DataObjectBase Template Methods
        internal override int InitialCapacity
        {
            get { return 8; }
        }
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The packet is unwrapped before its TableId is read; the switch has no cases, so no
            // child collection is updated.
            notification.ObjectTypePacket.Unwrap();
            switch (notification.ObjectTypePacket.TableId)
            {
            }
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // No child object types are handled, so every object passed in is declined with false.
            var objectType = dataObject.GetObjectType();
            switch (objectType.Id)
            {
                default:
                    return false;
            }
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Returns true when there is nothing to save, that is when the object is invalid or is
            // neither checked out nor new. It returns false only when UpdateData fails, and
            // recursive is not used.
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match; otherwise the candidate's Id is compared with the
            // IDDataLinkModel value read for the given user.
            if (parentObject == null)
            {
                return true;
            }

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDataLinkModel))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Moves the object under the DataLinkModel ID stored for that user.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDataLinkModel));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }
        #endregion

        public DataLinkConnectionHistories History
        {
            get
            {
                // The repository factory creates a new histories object on every access.
                return this.Repository.Factory.CreateDataLinkConnectionHistories(this.Repository, this);
            }
        }

        public ObjectId DataLinkModelID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDataLinkModel);
            }
            internal set
            {
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDataLinkModel, value);
            }
        }
        public DataLinkModel DataLinkModel
        {
            get
            {
                // Throws EmptyMemberPropertyException when no model ID is set, instead of
                // returning null.
                var id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDataLinkModel);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "DataLinkModel");
                }

                return DataLinkModels.GetOrSelect(this.Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDDataLinkModel, value, "DataLinkModel");
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDataLinkModel, value.Id);
                // The ID is written first and the parent change is applied after it for the
                // current user, so the object is moved under the newly assigned model.
                OnObjectParentChanged(this.CurrentUser);
            }
        }
        public ObjectId DataLinkDefinitionID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDataLinkDefinition);
            }
            internal set
            {
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDataLinkDefinition, value);
            }
        }
        public DataLinkDefinition DataLinkDefinition
        {
            get
            {
                // Uses the same empty ID check as DataLinkModel, but setting this reference does
                // not change the parent.
                var id = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDataLinkDefinition);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "DataLinkDefinition");
                }

                return DataLinkDefinitions.GetOrSelect(this.Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDDataLinkDefinition, value, "DataLinkDefinition");
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDDataLinkDefinition, value.Id);
            }
        }
        public string ConnectionString
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.ConnectionString);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ConnectionString, value, "ConnectionString");
                SetValue<string>(ObjectType.Properties.ConnectionString, value);
            }
        }
        public string DataSource
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.DataSource);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.DataSource, value, "DataSource");
                SetValue<string>(ObjectType.Properties.DataSource, value);
            }
        }
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent, value);
            }
        }
        public ProjectContent ProjectContent
        {
            get
            {
                // Unlike the required references, this makes no empty check; the stored ID, which
                // may be null, goes straight to ProjectContents.GetOrSelect.
                return ProjectContents.GetOrSelect(this.Repository, GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null value is stored as a null ID, which detaches the object from any project
                // content.
                var id = value != null ? value.Id : null;
                SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent, id);
            }
        }
        public ProjectContentState ProjectContentState
        {
            get
            {
                // Stored in an int slot and cast to the enum; InitializeDefaultValues sets it to
                // 0.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue<int>(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue<int>(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }
        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue<bool>(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue<bool>(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                // Bundles the three project content properties; reading it resolves ProjectContent
                // through the repository.
                return new ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
            }
        }

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Sets defaults by property index in the raw data list; only the two content settings
            // are filled here.
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

        private class ConnectionStringXml
        {
            public ProviderType Provider { get; set; }

            public string ConnectionString { get; set; }

            public void Load(string xml)
            {
                // For null, empty or whitespace XML, Provider stays at its default and
                // ConnectionString stays null.
                if (string.IsNullOrWhiteSpace(xml))
                {
                    return;
                }

                var loader = new XmlLoader(xml);

                loader.ReadElement<ProviderType>("Provider", value => this.Provider = value);
                loader.ReadElement<string>("ConnectionString", value => this.ConnectionString = value);
            }

            public string Save()
            {
                // Writes both elements under a DataLinkConnection root, and the resulting document
                // replaces the whole stored ConnectionString.
                var builder = new XmlBuilder("DataLinkConnection", 1);

                builder.AddElement("Provider", this.Provider);
                builder.AddElement("ConnectionString", this.ConnectionString);

                return builder.Result;
            }
        }
    }
}
