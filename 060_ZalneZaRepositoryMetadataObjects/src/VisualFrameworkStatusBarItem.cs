/*
 * Represents one status bar item of a visual framework in the repository. Scalar fields are read
 * and written through GetValue and SetValue, keyed by ObjectType property descriptors. Reference
 * fields resolve to related objects through their collections' GetOrSelect helpers. The item owns
 * a lazily built collection of VisualFrameworkStatusBarItemAction children, kept in one private
 * field. The invalidation, unloading and notification overrides touch that field only after it has
 * been built. Parent linkage runs through IDVisualFramework: IsMyParent compares against it, and
 * both its setter and OnObjectParentChanged hand it to ApplyParentChanges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// <para>Status bar item metadata.</para>
    /// <para>Derived from <see cref="DataObjectBase">DataObjectBase</see>.</para>
    /// <para>Contains object <see cref="VisualFrameworkStatusBarItem">VisualFrameworkStatusBarItem</see>, identified by ID.</para>
    /// </summary>
    public class VisualFrameworkStatusBarItem : DataObjectBase
    {
        /// <summary>
        /// Contains definition of object type.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkStatusBarItem ObjectType = ObjectDescriptors.VisualFrameworkStatusBarItem;

        /// <summary>
        /// Cached action children. It stays null until the VisualFrameworkStatusBarItemActions
        /// getter builds it, and Cleanup resets it to null so the next read builds a new
        /// collection.
        /// </summary>
        private VisualFrameworkStatusBarItemActions _collVisualFrameworkStatusBarItemActions;

        /// <summary>
        /// Internal constructor.
        /// </summary>
        protected internal VisualFrameworkStatusBarItem()
        {
        }

        /// <summary>
        /// IdentificationName property.
        /// </summary>
        public override string IdentificationName
        {
            // The identifying name is the Name property, which InitializeDefaultValues starts as
            // an empty string for a new row.
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

        /// <summary>
        /// Gets the Object type of the current object.
        /// </summary>
        /// <returns>ObjectDescriptor instance</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get
            {
                return 6;
            }
        }

        internal override void Cleanup()
        {
            // Dropping the reference makes the next read of VisualFrameworkStatusBarItemActions
            // create and initialize a new collection rather than reuse the old one.
            _collVisualFrameworkStatusBarItemActions = null;
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // The check is skipped when the collection was never built, so invalidating the item
            // does not force the children to load.
            if (_collVisualFrameworkStatusBarItemActions != null)
            {
                _collVisualFrameworkStatusBarItemActions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collVisualFrameworkStatusBarItemActions != null)
            {
                // Unloading reaches only children that are already loaded; an unbuilt collection
                // is left alone.
                _collVisualFrameworkStatusBarItemActions.UnloadLazyProperties(true);
            }
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor objType = notification.ObjectTypePacket.Unwrap();

            // Only inserts of action objects are forwarded, and only to a collection that already
            // exists.
            if (_collVisualFrameworkStatusBarItemActions != null && objType.Equals(ObjectDescriptors.VisualFrameworkStatusBarItemAction))
            {
                _collVisualFrameworkStatusBarItemActions.OnObjectAdded(notification);
            }
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            if (_collVisualFrameworkStatusBarItemActions != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkStatusBarItemAction))
            {
                // After a bulk insert of actions, the whole collection is invalidated rather than
                // updated object by object.
                _collVisualFrameworkStatusBarItemActions.Invalidate();
            }
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objType = dataObject.GetObjectType();

            // Accepts the child only if it is an action and either the collection exists or the
            // caller allows creating it; in that case the property getter builds the collection
            // before Add. Example: with initializeCollection false and no collection built,
            // short-circuit evaluation returns false without touching the getter.
            return objType.Equals(ObjectDescriptors.VisualFrameworkStatusBarItemAction)
                && (_collVisualFrameworkStatusBarItemActions != null || initializeCollection)
                && VisualFrameworkStatusBarItemActions.Add(dataObject);
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object skips every step and still reports success.
            if (IsValid)
            {
                // Only checked-out or new objects write their own data, and a failed write returns
                // before any child is saved.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }

                if (recursive)
                {
                    // Children are saved only when their collection has been built; an unbuilt
                    // collection counts as success.
                    if (_collVisualFrameworkStatusBarItemActions != null && !_collVisualFrameworkStatusBarItemActions.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as a match.
            if (parentObject == null)
            {
                return true;
            }
            else if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFramework))
            {
                // Reached when the parent's Id equals this item's IDVisualFramework, as read for
                // the given user.
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reads the parent id for the given user and passes it to ApplyParentChanges.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFramework));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // The action collection is created, through the property getter, and filled only when
            // the bulk data holds action rows; otherwise it stays unloaded.
            if (bulkData.ContainsKey(VisualFrameworkStatusBarItemAction.ObjectType))
            {
                VisualFrameworkStatusBarItemActions.LoadDataFromBulk(bulkData);
            }
        }

        /// <summary>
        /// Provides access to the object's history
        /// </summary>
        public VisualFrameworkStatusBarItemHistories History
        {
            // Each read creates a new history collection for this item.
            get { return Repository.Factory.CreateVisualFrameworkStatusBarItemHistories(Repository, this); }
        }

        /// <summary>
        /// IDVisualFramework property.
        /// </summary>
        public ObjectId IDVisualFramework
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDVisualFramework);
            }
            set
            {
                // Validation precedes the write, and OnObjectParentChanged follows it, so
                // ApplyParentChanges sees the new framework id.
                ValidatePropertyValue(ObjectType.Properties.IDVisualFramework, value, "IDVisualFramework");
                SetValue<ObjectId>(ObjectType.Properties.IDVisualFramework, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets 'VisualFramework' object which is property value of Status bar item 'IDVisualFramework'.
        /// </summary>
        public VisualFramework VisualFramework
        {
            // Looks in the cache first, then selects from the repository; GetOrSelect returns null
            // for a null or empty id.
            get { return VisualFrameworks.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDVisualFramework)); }
        }

        /// <summary>
        /// StatuBarItemType property.
        /// </summary>
        public EVisualFrameworkStatusBarItemType StatuBarItemTypeEnum
        {
            get
            {
                // Reads the same id property as StatuBarItemTypeID and StatuBarItemType.
                var value = GetValue<ObjectId>(ObjectType.Properties.IDStatuBarItemType);
                if (value != null)
                    return ExtenderEVisualFrameworkStatusBarItemType.Convert(value);
                // A null id maps to Unknown instead of throwing, unlike the StatuBarItemType
                // getter.
                return EVisualFrameworkStatusBarItemType.Unknown;
            }
            // Stores the id that the extender gives for the enum value, so the enum and object
            // views stay in step.
            set { SetValue(ObjectType.Properties.IDStatuBarItemType, ExtenderEVisualFrameworkStatusBarItemType.Id(value)); }
        }

        /// <summary>
        /// StatuBarItemType property.
        /// </summary>
        public ObjectId StatuBarItemTypeID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDStatuBarItemType); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDStatuBarItemType, value); }
        }

        /// <summary>
        /// Gets 'VisualFrameworkStatusBarItemType' object which is required property value of Status bar item.
        /// </summary>
        public VisualFrameworkStatusBarItemType StatuBarItemType
        {
            get
            {
                ObjectId objId = GetValue<ObjectId>(ObjectType.Properties.IDStatuBarItemType);
                // An unset type is an error here: a null or empty id throws
                // EmptyMemberPropertyException rather than returning null.
                if (ObjectId.IsNullOrEmpty(objId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "StatuBarItemType");
                }

                return VisualFrameworkStatusBarItemTypes.GetOrSelect(Repository, objId);
            }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDStatuBarItemType, value, "StatuBarItemType");
                SetValue<ObjectId>(ObjectType.Properties.IDStatuBarItemType, value.Id);
            }
        }

        /// <summary>
        /// ChildOrder property.
        /// </summary>
        public double? ChildOrder
        {
            get { return GetValue<double?>(ObjectType.Properties.ChildOrder); }
            set { ValidatePropertyValue<double>(ObjectType.Properties.ChildOrder, value, "ChildOrder"); SetValue<double?>(ObjectType.Properties.ChildOrder, value); }
        }

        /// <summary>
        /// ProjectSharedStringID property.
        /// </summary>
        public ObjectId ProjectSharedStringID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString, value); }
        }

        /// <summary>
        /// Gets 'ProjectSharedString' object which is property value of Object 'ProjectSharedString'.
        /// </summary>
        public ProjectSharedString ProjectSharedString
        {
            // A null or empty shared-string id yields null from GetOrSelect.
            get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString)); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectSharedString, value, "ProjectSharedString");
                // Unlike the StatuBarItemType setter, a null value maps to a null id, so the
                // shared-string link can be cleared.
                var objId = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString, objId);
            }
        }

        /// <summary>
        /// Name property.
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set { ValidatePropertyValue(ObjectType.Properties.Name, value, "Name"); SetValue<string>(ObjectType.Properties.Name, value); }
        }

        /// <summary>
        /// Gets collection of Status bar item actions.
        /// </summary>
        public VisualFrameworkStatusBarItemActions VisualFrameworkStatusBarItemActions
        {
            get
            {
                // The lambda builds the collection that fills the cached field; it yields null
                // while this item has no Id.
                return EnsureInitialized(ref _collVisualFrameworkStatusBarItemActions, () =>
                {
                    VisualFrameworkStatusBarItemActions localvar = null;
                    if (Id != null)
                    {
                        localvar = Repository.Factory.CreateVisualFrameworkStatusBarItemActions(this, false);
                        // The child collection copies the owner's IsPartiallyLoaded flag.
                        localvar.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Selects actions whose IDVFStatusBarItem equals this item's id, passing
                        // the id's string form upper-cased.
                        localvar.Init(VisualFrameworkStatusBarItemAction.ObjectType.Properties.IDVFStatusBarItem, Id.ToString().ToUpper());
                    }

                    return localvar;
                });
            }
        }

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Only Name gets a default for new rows: an empty string written at its property index
            // in the raw row list.
            data[ObjectType.Properties.Name.Index] = string.Empty;
        }
    }
}
