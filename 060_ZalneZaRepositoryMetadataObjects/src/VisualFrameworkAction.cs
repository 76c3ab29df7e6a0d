/*
 * Represents one action record in the repository and reads and writes its fields through the
 * descriptor-keyed GetValue/SetValue store inherited from DataObjectBase. It owns one lazily built
 * child collection of icon-subsystem link objects, filtered on this action's Id. Invalidation,
 * lazy unloading, child-insert notifications and recursive updates are passed to that collection
 * only when it already exists. Bulk loading and AddChildObject with initializeCollection set build
 * it first through the property. The parent relationship is the stored IDVisualFrameworkSubSystem:
 * IsMyParent compares against it, and changing it calls OnObjectParentChanged so
 * ApplyParentChanges gets the new id.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class VisualFrameworkAction : DataObjectBase
    {
        /// <summary>
        /// Descriptor shared by every instance; its Properties entries are the keys for all
        /// GetValue/SetValue calls here, and their Index values address the row list in
        /// InitializeDefaultValues.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkAction ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkAction;
        /// <summary>
        /// Stays null until the VisualFrameworkIconSubsystemLinks property is first read; the hooks
        /// below test it for null so that invalidation, notifications and updates never build the
        /// collection as a side effect.
        /// </summary>
        private VisualFrameworkIconSubsystemLinks _collVisualFrameworkIconSubsystemLinks;

        protected internal VisualFrameworkAction()
            : base()
        {
        }

        /// <summary>
        /// Identification uses the same stored Name value as the Name property.
        /// </summary>
        public override string IdentificationName
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get { return 5; }
        }

        internal override void Cleanup()
        {
            // Dropping the reference makes the next property read rebuild the collection; the raw
            // data is invalidated afterwards.
            _collVisualFrameworkIconSubsystemLinks = null;
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (_collVisualFrameworkIconSubsystemLinks != null) _collVisualFrameworkIconSubsystemLinks.Invalidate(recursive, keepPrivateData, invalidationType);
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collVisualFrameworkIconSubsystemLinks != null) _collVisualFrameworkIconSubsystemLinks.UnloadLazyProperties(true);
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
            // The packet is unwrapped to a descriptor, and only link inserts reach the collection,
            // and only when it has already been built.
            if (_collVisualFrameworkIconSubsystemLinks != null && childObjectType.Equals(Common.Metadata.ObjectDescriptors.VisualFrameworkIconSubsystemLink)) _collVisualFrameworkIconSubsystemLinks.OnObjectAdded(notification);
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // A bulk insert of links is not replayed item by item; the existing collection is
            // invalidated non-recursively with private data kept.
            if (_collVisualFrameworkIconSubsystemLinks != null && childObjectType.Equals(Common.Metadata.ObjectDescriptors.VisualFrameworkIconSubsystemLink)) _collVisualFrameworkIconSubsystemLinks.Invalidate(false, true, InvalidationType.Normal);
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childObjectType = dataObject.GetObjectType();
            // All three conditions must hold, in this order: the object is a link, the collection
            // exists or the caller allows creating it, and the collection's Add accepts it;
            // short-circuiting keeps the property from being read, and so from building the
            // collection, when an earlier test fails.
            if (childObjectType.Equals(Common.Metadata.ObjectDescriptors.VisualFrameworkIconSubsystemLink) &&
                (_collVisualFrameworkIconSubsystemLinks != null || initializeCollection) &&
                VisualFrameworkIconSubsystemLinks.Add(dataObject))
            {
                return true;
            }
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object reports success without writing anything. Own data is written only
            // when checked out or new, and a failed write returns false before any child is
            // touched; children are updated only when recursive and the collection already exists.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin)) return false;
                }
                if (recursive && _collVisualFrameworkIconSubsystemLinks != null)
                {
                    if (!_collVisualFrameworkIconSubsystemLinks.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
                }
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent always matches; otherwise the parent's Id must equal the subsystem id
            // stored for the given user.
            if (parentObject == null) return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkSubSystem)) return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Only the subsystem id counts as a parent for this type.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkSubSystem));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // Reading the property here builds the collection when needed, so link rows in the
            // bulk data are always handed on.
            if (bulkData.ContainsKey(VisualFrameworkIconSubsystemLink.ObjectType))
            {
                VisualFrameworkIconSubsystemLinks.LoadDataFromBulk(bulkData);
            }
        }

        #region Relationships

        /// <summary>
        /// Returns the related VisualFrameworkActionHistory
        /// </summary>
        public VisualFrameworkActionHistories History
        {
            // A new history collection comes from the factory on every read; nothing is cached.
            get { return Repository.Factory.CreateVisualFrameworkActionHistories(Repository, this); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Action IDVisualFrameworkSubSystem
        /// </summary>
        public ObjectId IDVisualFrameworkSubSystem
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkSubSystem); }
            set
            {
                // Validation comes before the store, and the parent hook runs after it so
                // ApplyParentChanges receives the new id rather than the old one.
                ValidatePropertyValue(ObjectType.Properties.IDVisualFrameworkSubSystem, value, "IDVisualFrameworkSubSystem");
                SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkSubSystem, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// VisualFrameworkSubSystem object to which this object belongs to
        /// </summary>
        public VisualFrameworkSubSystem VisualFrameworkSubSystem
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkSubSystem);
                // Resolved on every read from the stored id through GetOrSelect; no object
                // reference is kept.
                return VisualFrameworkSubSystems.GetOrSelect(Repository, id);
            }
        }

        /// <summary>
        /// Action Action
        /// </summary>
        public int Action
        {
            get { return GetValue<int>(ObjectType.Properties.Action); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Action, value, "Action");
                SetValue<int>(ObjectType.Properties.Action, value);
            }
        }

        /// <summary>
        /// Action Description
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Action Name
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        #endregion

        /// <summary>
        /// Collection of VisualFrameworkIconSubsystemLink objects.
        /// </summary>
        public VisualFrameworkIconSubsystemLinks VisualFrameworkIconSubsystemLinks
        {
            get
            {
                // EnsureInitialized stores the lambda's result in the field. A collection is built
                // only when this object has an Id; it copies IsPartiallyLoaded and is filtered on
                // the link's IDVisualFrameworkAction against the upper-cased Id text, so an Id
                // printing as ab12 gives filter value AB12.
                return EnsureInitialized(ref _collVisualFrameworkIconSubsystemLinks, () =>
           {
               VisualFrameworkIconSubsystemLinks collection = null;
               if (Id != null)
               {
                   collection = Repository.Factory.CreateVisualFrameworkIconSubsystemLinks(this, false);
                   collection.IsPartiallyLoaded = IsPartiallyLoaded;
                   collection.Init(VisualFrameworkIconSubsystemLink.ObjectType.Properties.IDVisualFrameworkAction, Id.ToString().ToUpper());
               }
               return collection;
           }
                 );
            }
        }

        /// <summary>
        /// New actions start with Action 0 and an empty Name; Description and
        /// IDVisualFrameworkSubSystem keep whatever the row list already holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.Action.Index] = 0;
            data[ObjectType.Properties.Name.Index] = string.Empty;
        }
    }
}
