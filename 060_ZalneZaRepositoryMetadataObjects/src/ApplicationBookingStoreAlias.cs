/*
 * Wraps one repository record that links an application booking store to a project alias through
 * two ObjectId fields. The store reference acts as the parent: IsMyParent matches against it, and
 * setting it through the ApplicationBookingStore property re-parents the object via
 * OnObjectParentChanged. The ProjectAlias reference is a plain link with no parent handling. Both
 * navigation getters resolve the stored id through GetOrSelect and throw when the id is null or
 * empty. The object holds no child collections, so its child and bulk hooks do nothing, and
 * PerformUpdate only writes its own data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationBookingStoreAlias : DataObjectBase
    {

        public static readonly ObjectDescriptorClasses.ApplicationBookingStoreAlias ObjectType = ObjectDescriptors.ApplicationBookingStoreAlias;

        protected internal ApplicationBookingStoreAlias()
        {
        }

        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            // Three slots, the same count that ApplicationBookingStoreAliasBulkData passes to its
            // base constructor.
            get { return 3; }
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
            var type = ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var type = dataObject.GetObjectType();
            // Returns false for every child type, because this object keeps no child collections.
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Data is written only when the object is valid and either checked out or new. In
            // every other case true is returned, so callers do not see a failure, and recursive is
            // ignored.
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (UpdateData(throwException, immediateCheckin) == false)
                    return false;
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as a match.
            if (parentObject == null)
                return true;

            // Parent identity is the stored IDApplicationBookingStore, read in the context of the
            // given user and compared with the candidate's Id.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore))
                return true;

            return false;
        }
        
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reads the id already stored, so callers must call SetValue before this method.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDApplicationBookingStore)); 
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        public ZalneZa.Repository.Metadata.Objects.ApplicationBookingStoreAliasHistories History
        {
            get
            {
                return Repository.Factory.CreateApplicationBookingStoreAliasHistories(Repository, this);
            }
        }

        /// <summary>
        /// Get or set the System.Guid property IDApplicationBookingStore.
        /// </summary>
        public ObjectId ApplicationBookingStoreID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore); }
            // This internal setter writes the id without validation and without re-parenting,
            // unlike the ApplicationBookingStore setter.
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore, value);}
        }

        /// <summary>
        /// Get or set the ZalneZa.Repository.Metadata.Objects.ApplicationBookingStore property ApplicationBookingStore.
        /// </summary>
        public ApplicationBookingStore ApplicationBookingStore
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore);
                // An unset reference raises EmptyMemberPropertyException instead of returning
                // null.
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ApplicationBookingStore");

                return (ApplicationBookingStores.GetOrSelect(Repository, id));
            }
            set
            {
                // Validation runs before anything is written, and only after it passes is value.Id
                // read.
                ValidateObjectPropertyValue(ObjectType.Properties.IDApplicationBookingStore, value, "ApplicationBookingStore");
                SetValue<ObjectId>(ObjectType.Properties.IDApplicationBookingStore, value.Id);
                // Runs after SetValue so that ApplyParentChanges sees the new store id.
                OnObjectParentChanged(CurrentUser);
            }
        }        

        /// <summary>
        /// Get or set the System.Guid property IDProjectAlias.
        /// </summary>
        public ObjectId ProjectAliasID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectAlias); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectAlias, value);}
        }

        /// <summary>
        /// Get or set the ZalneZa.Repository.Metadata.Objects.ProjectAlias property ProjectAlias.
        /// </summary>
        public ProjectAlias ProjectAlias
        {
            get
            {
                var id = GetValue<ObjectId>(ObjectType.Properties.IDProjectAlias);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectAlias");

                return (ProjectAliass.GetOrSelect(Repository, id));
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectAlias,value, "ProjectAlias");
                // No OnObjectParentChanged call here, because IsMyParent and OnObjectParentChanged
                // use only the store id.
                SetValue<ObjectId>(ObjectType.Properties.IDProjectAlias, value.Id);
            }
        }        

        /// <summary>
        /// No defaults are set, so both id slots keep whatever the base initialised them to.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
    }
}
