/*
 * Represents a repository data object owned by a project, with content fields, an encoded issuer
 * and identity signature, and two lazily created child collections of tasks and updates. Scalar
 * properties go through GetValue and SetValue keyed by the ObjectType descriptors. SetSignature
 * writes both the encoded Signature string and CustomData slot 0, and GetSignature rebuilds the
 * pair from the string, checking its embedded project id. Data-change and refresh hooks clear that
 * slot so it is rebuilt from current data. Collection fields stay null until their getters run,
 * and the invalidation, notification and update overrides act only on collections already created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common.Content;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectContent : DataObjectBase
    {
        /// <summary>
        /// Error code passed to every RepositoryException that GetSignature raises, so all
        /// signature failures share one code whatever the cause.
        /// </summary>
        private const int ContentSignatureError = 2726;

        /// <summary>
        /// Null until the ProjectContentTasks getter first runs, and reset to null by Cleanup; the
        /// overrides below check it for null so they never force a load.
        /// </summary>
        ProjectContentTasks _collProjectContentTasks;
        ProjectContentUpdates _collProjectContentUpdates;

        public string Issuer
        {
            // Reads the issuer from CustomData slot 0, with GetSignature given as the producer of
            // the pair; a bad signature surfaces here as the RepositoryException GetSignature
            // throws.
            get { return CustomData.GetData<Tuple<string, string>>(0, GetSignature).Item1; }
        }

        public string Identity
        {
            // Same slot and producer as Issuer, taking the second item; with an empty Signature
            // both Issuer and Identity come back null.
            get { return CustomData.GetData<Tuple<string, string>>(0, GetSignature).Item2; }
        }

        public bool DoesSignatureMatch(ContentIdentity identity)
        {
            // A null identity is rejected before the try block, so that failure reaches the caller
            // and is not turned into false.
            ArgumentValidator.IsNotNull("identity", identity);

            try
            {
                // Issuer and Identity may throw when the stored signature cannot be decoded, has
                // the wrong shape or names another project; the empty catch turns all of those
                // into a false result.
                return Issuer == identity.Issuer && Identity == identity.Identity;
            }
            catch { }

            return false;
        }

        public void SetSignature(string issuer, string identity)
        {
            ArgumentValidator.IsNotNull("issuer", issuer);
            ArgumentValidator.IsNotNull("identity", identity);

            // The plain text is issuer, identity and the owning project's id joined by newlines,
            // e.g. issuer A, identity B and project P give "A\nB\nP". GetSignature later splits on
            // '\n' and needs exactly three parts, so an issuer or identity containing a newline
            // would be rejected on read.
            Signature = Cryptography.CodeTwoWay(string.Format("{0}\n{1}\n{2}", issuer, identity, Project.Id));
            // Writes the pair straight into slot 0 so Issuer and Identity return the new values at
            // once, without decoding the string just stored.
            CustomData.OverwriteData<Tuple<string, string>>(0, new Tuple<string, string>(issuer, identity));
        }

        public LogicalId LogicalId
        {
            // Stored as a string; ParseOrEmpty turns a missing or unparsable value into an empty
            // LogicalId instead of throwing.
            get { return LogicalId.ParseOrEmpty(LogicalIdentifer); }
            // A null LogicalId clears the stored identifier rather than storing an empty string.
            set { LogicalIdentifer = value != null ? value.ToString() : null; }
        }

        protected internal override int CustomDataSize
        {
            // One custom-data slot; index 0 holds the issuer and identity pair.
            get { return 1; }
        }

        protected override void OnDataChanged(OperationCallType callType)
        {
            base.OnDataChanged(callType);
            // A Sync change clears every custom slot, while other call types clear only slot 0;
            // either way the next Issuer or Identity read goes back through GetSignature.
            if (callType == OperationCallType.Sync)
            {
                CustomData.ClearAll();
            }
            else
            {
                CustomData.ClearData(0);
            }
        }

        protected override void OnRefreshed()
        {
            base.OnRefreshed();
            // After a refresh the Signature value may differ, so the pair derived from it is
            // dropped.
            CustomData.ClearData(0);
        }

        private Tuple<string, string> GetSignature()
        {
            // An absent or empty signature is not an error; it yields a pair of nulls.
            if (string.IsNullOrEmpty(Signature))
            {
                return new Tuple<string, string>(null, null);
            }

            try
            {
                // Decodes with DecodeTwoWay, the counterpart of the CodeTwoWay call in
                // SetSignature, and splits the text into issuer, identity and project id.
                string[] values = Cryptography.DecodeTwoWay(Signature).Split('\n');

                if (values.Length != 3)
                {
                    throw new RepositoryException(GetType(), ContentSignatureError, "Content signature has invalid structure.");
                }

                string issuer = values[0];
                string identity = values[1];
                ObjectId id = ObjectId.Parse(values[2]);

                // Rejects a signature produced for another project, so copying Signature between
                // ProjectContent objects of different projects makes it unreadable.
                if (id != Project.Id)
                {
                    throw new RepositoryException(GetType(), ContentSignatureError, "Content signature has been tampered.");
                }

                return new Tuple<string, string>(issuer, identity);
            }
            catch (RepositoryException) 
            {
                // Rethrows the structure and project checks above unchanged so they are not
                // wrapped a second time by the general handler.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a decode error or an ObjectId.Parse error, is wrapped
                // with the same error code and kept as the inner exception.
                throw new RepositoryException(GetType(), ContentSignatureError, ex, "Content signature is not valid.");
            }
        }

        /// <summary>
        /// Default constructor. It initializes a new instance of the ProjectContent object as 'new' (not persisted to database).
        /// </summary>
        protected internal ProjectContent()
        {
        }
        #region DataObject Implementation

        // Static helper property to access metadata
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.ProjectContent ObjectType = Common.Metadata.ObjectDescriptors.ProjectContent;
        // Implementation for DataObject's abstract IdentificationName property
        /// <summary />
        public override string IdentificationName
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        // Implementation for DataObject's abstract GetObjectType method
        /// <summary />
        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        // Implementation for DataObject's abstract InitialCapacity property
        /// <summary />
        internal override int InitialCapacity
        {
            // Ten matches the number of stored property descriptors this class reads: IDProject,
            // Name, Caption, Description, ContentVersion, Type, Signature, IDXMLDefinition,
            // LogicalIdentifer and XML.
            get { return 10; }
        }
        /// <summary />
        internal override int InitialLazyCapacity
        {
            get { return 1; }
        }
        /// <summary />
        protected override sealed bool MakeNameUnique
        {
            get { return true; }
        }

        // Implementation for DataObject's Cleanup method
        /// <summary />
        internal override void Cleanup()
        {
            // Dropping the fields means the next access to either collection getter builds a new
            // collection through EnsureInitialized.
            _collProjectContentTasks = null;
            _collProjectContentUpdates = null;
            RawData.Invalidate();
        }

        // Implementation for DataObject's InvalidateCollections method
        /// <summary />
        internal override void InvalidateCollections(Boolean recursive, Boolean keepPrivateData, InvalidationType invalidationType)
        {
            // Only collections already created are invalidated; an unloaded one will be filled
            // from current data on first access anyway.
            if (_collProjectContentTasks != null) _collProjectContentTasks.Invalidate(recursive, keepPrivateData, invalidationType);
            if (_collProjectContentUpdates != null) _collProjectContentUpdates.Invalidate(recursive, keepPrivateData, invalidationType);
        }

        // Implementation for DataObject's FreeChildUnchangedLazyProperties method
        /// <summary />
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collProjectContentTasks != null) _collProjectContentTasks.UnloadLazyProperties(true);
            if (_collProjectContentUpdates != null) _collProjectContentUpdates.UnloadLazyProperties(true);
        }

        // Implementation for DataObject's OnChildObjectAdded method
        /// <summary />
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            Common.Metadata.ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();

            // There are no sub-types inside DataObject

            if (_collProjectContentTasks != null && objectType.Equals(Common.Metadata.ObjectDescriptors.ProjectContentTask))
            {
                // The notification is forwarded only when the matching collection already exists;
                // otherwise it is ignored, since the collection will read the new child when first
                // loaded.
                _collProjectContentTasks.OnObjectAdded(notification);
            }
            else if (_collProjectContentUpdates != null && objectType.Equals(Common.Metadata.ObjectDescriptors.ProjectContentUpdate))
            {
                _collProjectContentUpdates.OnObjectAdded(notification);
            }
        }

        // Implementation for DataObject's OnChildObjectsInBulkAdded method
        /// <summary />
        internal override void OnChildObjectsInBulkAdded(Common.Metadata.ObjectDescriptor childObjectType)
        {
            if (_collProjectContentTasks != null && childObjectType.Equals(Common.Metadata.ObjectDescriptors.ProjectContentTask))
            {
                // A bulk insert invalidates the loaded collection with recursive false and
                // keepPrivateData true instead of adding each child one at a time.
                _collProjectContentTasks.Invalidate(false, true, InvalidationType.Normal);
            }
            else if (_collProjectContentUpdates != null && childObjectType.Equals(Common.Metadata.ObjectDescriptors.ProjectContentUpdate))
            {
                _collProjectContentUpdates.Invalidate(false, true, InvalidationType.Normal);
            }
        }

        // Implementation for DataObject's AddChildObject method
        /// <summary />
        internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
        {
            Common.Metadata.ObjectDescriptor objectType = dataObject.GetObjectType();

            // There are no sub-types inside DataObject

            if (objectType.Equals(Common.Metadata.ObjectDescriptors.ProjectContentTask)) return (_collProjectContentTasks != null || initializeCollection) && ProjectContentTasks.Add(dataObject);

            // When the collection is not yet created and initializeCollection is false, false is
            // returned without creating it; otherwise the property getter creates the collection
            // before Add.
            if (objectType.Equals(Common.Metadata.ObjectDescriptors.ProjectContentUpdate)) return (_collProjectContentUpdates != null || initializeCollection) && ProjectContentUpdates.Add(dataObject);

            return false;
        }

        // Implementation for DataObject's PerformUpdate method
        /// <summary />
        internal override Boolean PerformUpdate(Boolean recursive, Boolean throwException, Boolean immediateCheckin)
        {
            // Invalid objects skip every step and still report true; the object itself is saved
            // before its children, and the tasks are saved before the updates.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // Returning at the first false stops later collections from being saved after
                    // a failure.
                    if (UpdateData(throwException, immediateCheckin) == false) return false;
                }

                if (recursive && _collProjectContentTasks != null)
                {
                    if (_collProjectContentTasks.UpdateChilds(recursive, throwException, immediateCheckin) == false) return false;
                }

                if (recursive && _collProjectContentUpdates != null)
                {
                    if (_collProjectContentUpdates.UpdateChilds(recursive, throwException, immediateCheckin) == false) return false;
                }
            }

            return true;
        }

        // Implementation for DataObject's IsMyParent method
        /// <summary />
        internal override Boolean IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                // A null parent is always accepted; any other parent must have the same Id as the
                // IDProject value stored for the given user.
                return true;
            }
            else if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
                return true;
            else
            {
                return false;
            }
        }

        // Implementation for DataObject's OnObjectParentChanged method
        /// <summary />
        internal override void OnObjectParentChanged(Contracts.DataContracts.UserDescriptor user)
        {
            // Passes the stored project id for this user, so the parent change follows whatever
            // IDProject currently holds.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
        }

        // Implementation for DataObject's LoadDataFromBulk method
        /// <summary />
        internal override void LoadDataFromBulk(Dictionary<Common.Metadata.ObjectDescriptor, BulkLoadData> bulkData)
        {
            if (bulkData.ContainsKey(ProjectContentTask.ObjectType))
            {
                // Uses the property rather than the field, so the collection is created here
                // whenever bulk data contains tasks.
                ProjectContentTasks.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(ProjectContentUpdate.ObjectType))
            {
                ProjectContentUpdates.LoadDataFromBulk(bulkData);
            }
        }
        #endregion DataObject Implementation
        #region Aggregated Object getter (ProjectContentHistories)

        // Aggregated Object
        /// <summary />
        public ProjectContentHistories History
        {
            get
            {
                // Asks the factory for a new history object on each read; nothing is cached in
                // this class.
                return Repository.Factory.CreateProjectContentHistories(Repository, this);
            }
        }

        #endregion Aggregated Object getter (ProjectContentHistories)

        #region Non-Collection Properties

        // Property
        /// <summary>
        /// Gets and sets IDProject
        /// </summary>
        public ObjectId IDProject
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, @"IDProject");
                SetValue(ObjectType.Properties.IDProject, value);
                // Setting IDProject directly triggers parent-change handling with the current
                // user, while the Project setter below writes the same value without calling
                // OnObjectParentChanged.
                OnObjectParentChanged(CurrentUser);
            }
        }

        // Q2O Property 
        /// <summary>
        /// Gets Project
        /// </summary>
        public Project Project
        {
            // Resolves the stored project id into a Project object through Projects.GetOrSelect on
            // each read.
            get { return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProject, value, "Project");
                SetValue<ObjectId>(ObjectType.Properties.IDProject, value.Id);
            }
        }

        // Property
        /// <summary>
        /// Gets and sets Name
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, @"Name");
                SetValue(ObjectType.Properties.Name, value);
            }
        }

        // Property
        /// <summary>
        /// Gets and sets Caption
        /// </summary>
        public string Caption
        {
            get { return GetValue<string>(ObjectType.Properties.Caption); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Caption, value, @"Caption");
                SetValue(ObjectType.Properties.Caption, value);
            }
        }

        // Property
        /// <summary>
        /// Gets and sets Description
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, @"Description");
                SetValue(ObjectType.Properties.Description, value);
            }
        }

        // Property
        /// <summary>
        /// Gets and sets ContentVersion
        /// </summary>
        public string ContentVersion
        {
            get { return GetValue<string>(ObjectType.Properties.ContentVersion); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ContentVersion, value, @"ContentVersion");
                SetValue(ObjectType.Properties.ContentVersion, value);
            }
        }

        // Property
        /// <summary>
        /// Gets and sets Type
        /// </summary>
        public int Type
        {
            get { return GetValue<int>(ObjectType.Properties.Type); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Type, value, @"Type");
                SetValue(ObjectType.Properties.Type, value);
            }
        }

        // Property
        /// <summary>
        /// Gets and sets Signature
        /// </summary>
        public string Signature
        {
            get { return GetValue<string>(ObjectType.Properties.Signature); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Signature, value, @"Signature");
                SetValue(ObjectType.Properties.Signature, value);
            }
        }

        // Property
        /// <summary>
        /// Gets and sets IDXMLDefinition
        /// </summary>
        public ObjectId XMLDefinitionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition); }
            internal set
            {
                // The internal setter writes the id directly, without the ValidatePropertyValue
                // call that the other setters make.
                SetValue(ObjectType.Properties.IDXMLDefinition, value);
            }
        }

        // Q2O Property 
        /// <summary>
        /// Gets and sets XMLDefinition
        /// </summary>
        public XMLType XMLDefinition
        {
            get { return XMLTypes.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDXMLDefinition), true); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDXMLDefinition, value, @"XMLDefinition");
                // Assigning null clears the XML definition reference by storing a null id.
                ObjectId id = (value != null) ? value.Id : null;
                SetValue(ObjectType.Properties.IDXMLDefinition, id);
            }
        }
        // Property
        /// <summary>
        /// Gets and sets LogicalIdentifer
        /// </summary>
        public string LogicalIdentifer
        {
            get { return GetValue<string>(ObjectType.Properties.LogicalIdentifer); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.LogicalIdentifer, value, @"LogicalIdentifer");
                SetValue(ObjectType.Properties.LogicalIdentifer, value);
            }
        }

        // Property
        /// <summary>
        /// Gets and sets XML
        /// </summary>
        public string XML
        {
            get { return GetValue<string>(ObjectType.Properties.XML); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.XML, value, @"XML");
                SetValue(ObjectType.Properties.XML, value);
            }
        }

        #endregion Non-Collection Properties

        #region 1:M ProjectContent.ProjectContentTasks getter (ProjectContentTasks)

        // Inverse only 1:M Property getter Automatic
        /// <summary />
        public ProjectContentTasks ProjectContentTasks
        {
            get
            {
                return EnsureInitialized<ProjectContentTasks>(ref _collProjectContentTasks, () =>
                    {
                        ProjectContentTasks ret = null;
                        // A new object with a null Id gets no collection; the getter returns null
                        // for it.
                        if (Id != null)
                        {
                            ret = Repository.Factory.CreateProjectContentTasks(this, false);
                            ret.IsPartiallyLoaded = IsPartiallyLoaded;
                            // The collection is keyed by the child IDProjectContent property,
                            // matched against this object's Id as an upper-case string, and
                            // inherits IsPartiallyLoaded.
                            ret.Init(ProjectContentTask.ObjectType.Properties.IDProjectContent, Id.ToString().ToUpper());
                        }
                        return ret;
                    });
            }
        }

        #endregion 1:M ProjectContent.ProjectContentTasks getter (ProjectContentTasks)

        #region 1:M ProjectContent.ProjectContentUpdates getter (ProjectContentUpdates)

        // Inverse only 1:M Property getter Automatic
        /// <summary />
        public ProjectContentUpdates ProjectContentUpdates
        {
            get
            {
                return EnsureInitialized<ProjectContentUpdates>(ref _collProjectContentUpdates, () =>
                    {
                        ProjectContentUpdates ret = null;
                        if (Id != null)
                        {
                            ret = Repository.Factory.CreateProjectContentUpdates(this, false);
                            ret.IsPartiallyLoaded = IsPartiallyLoaded;
                            // Built the same way as the tasks collection, filtering updates on
                            // their IDProjectContent property against the upper-cased Id.
                            ret.Init(ProjectContentUpdate.ObjectType.Properties.IDProjectContent, Id.ToString().ToUpper());
                        }
                        return ret;
                    });
            }
        }

        #endregion 1:M ProjectContent.ProjectContentUpdates getter (ProjectContentUpdates)

        // Implementation for DataObject's InitializeDefaultValues method
        /// <summary />
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Only Name, Caption, ContentVersion and Type receive defaults; the other slots,
            // including IDProject and Signature, keep whatever the list already holds.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Caption.Index] = string.Empty;
            data[ObjectType.Properties.ContentVersion.Index] = string.Empty;
            data[ObjectType.Properties.Type.Index] = default(int);
		}
    }
}
