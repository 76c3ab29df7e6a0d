/*
 * Represents one action attached to a status bar item. It links a parent item, through
 * IDVFStatusBarItem, to a visual framework action, through IDVisualFrameworkAction; both are
 * stored as ids and resolved on demand. It owns no child collections, so its child-related
 * overrides are empty or return false, and PerformUpdate saves only the object itself. Parent
 * handling mirrors VisualFrameworkStatusBarItem but keys on IDVFStatusBarItem, the same property
 * the item's action collection filters on.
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
    /// <para>Status bar item action metadata.</para>
    /// <para>Derived from <see cref="DataObjectBase">DataObjectBase</see>.</para>
    /// <para>Contains object <see cref="VisualFrameworkStatusBarItemAction">VisualFrameworkStatusBarItemAction</see>, identified by ID.</para>
    /// </summary>
    public class VisualFrameworkStatusBarItemAction : DataObjectBase
    {
        /// <summary>
        /// Contains definition of object type.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkStatusBarItemAction ObjectType = ObjectDescriptors.VisualFrameworkStatusBarItemAction;

        /// <summary>
        /// Internal constructor.
        /// </summary>
        protected internal VisualFrameworkStatusBarItemAction()
        {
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
                return 3;
            }
        }

        internal override void Cleanup()
        {
            // With no child collection to drop, cleanup only invalidates the raw row data.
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
            ObjectDescriptor objType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objType = dataObject.GetObjectType();

            // Every child object is refused, whatever its type.
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Writes only when the object is valid and checked out or new. An invalid object
            // returns true without writing, and there is no recursive child step.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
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
            // A null parent matches; otherwise the parent's Id must equal this action's
            // IDVFStatusBarItem as read for the given user.
            if (parentObject == null)
            {
                return true;
            }
            else if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVFStatusBarItem))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Also called by the VisualFrameworkStatusBarItem setter after the new parent id is
            // stored.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVFStatusBarItem));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        /// <summary>
        /// Provides access to the object's history
        /// </summary>
        public VisualFrameworkStatusBarItemActionHistories History
        {
            // Each read creates a new history collection for this action.
            get { return Repository.Factory.CreateVisualFrameworkStatusBarItemActionHistories(Repository, this); }
        }

        /// <summary>
        /// VisualFrameworkActionID property.
        /// </summary>
        public ObjectId VisualFrameworkActionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction, value); }
        }

        /// <summary>
        /// Gets 'VisualFrameworkAction' object which is required property value of Object 'VisualFrameworkAction'.
        /// </summary>  
        public VisualFrameworkAction VisualFrameworkAction
        {
            get
            {
                ObjectId objId = GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction);
                // An unset action id is an error: a null or empty id throws
                // EmptyMemberPropertyException.
                if (ObjectId.IsNullOrEmpty(objId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkAction");
                }

                return VisualFrameworkActions.GetOrSelect(Repository, objId);
            }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDVisualFrameworkAction, value, "VisualFrameworkAction");
                SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction, value.Id);
            }
        }

        /// <summary>
        /// VisualFrameworkStatusBarItemID property.
        /// </summary>
        public ObjectId VisualFrameworkStatusBarItemID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDVFStatusBarItem); }
            // This internal setter writes the parent id without calling OnObjectParentChanged,
            // unlike the VisualFrameworkStatusBarItem setter below.
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDVFStatusBarItem, value); }
        }

        /// <summary>
        /// Gets 'VisualFrameworkStatusBarItem' object which is required property value of Status bar item action 'VisualFrameworkStatusBarItem'.
        /// </summary>  
        public VisualFrameworkStatusBarItem VisualFrameworkStatusBarItem
        {
            get
            {
                ObjectId objId = GetValue<ObjectId>(ObjectType.Properties.IDVFStatusBarItem);
                // A null or empty parent id throws; otherwise the item is taken from the cache or
                // selected from the repository.
                if (ObjectId.IsNullOrEmpty(objId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkStatusBarItem");
                }

                return VisualFrameworkStatusBarItems.GetOrSelect(Repository, objId);
            }

            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDVFStatusBarItem, value, "VisualFrameworkStatusBarItem");
                SetValue<ObjectId>(ObjectType.Properties.IDVFStatusBarItem, value.Id);
                // Runs after SetValue, so ApplyParentChanges reads the new parent id.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// No property gets a default value when a new action row is created.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
    }
}
