/*
 * Link object joining one subsystem and one action by holding both ids, each of which counts as a
 * parent. IsMyParent accepts a parent matching either id, and OnObjectParentChanged applies both
 * ids, subsystem first. It owns no child collection, so the invalidation, unload, bulk and child
 * hooks do nothing and AddChildObject returns false. The internal id setters store without
 * validation or hooks, while the object setters validate, store the target's Id and fire the
 * parent hook. The object getters throw EmptyMemberPropertyException on an empty id rather than
 * returning null.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class VisualFrameworkIconSubsystemLink : DataObjectBase
    {
        /// <summary>
        /// Its Properties entries key every read and write of the two ids in this class.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkIconSubsystemLink ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.VisualFrameworkIconSubsystemLink;


        protected internal VisualFrameworkIconSubsystemLink()
            : base()
        {
        }



        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get { return 3; }
        }

        internal override void Cleanup()
        {
            // Only the raw data is invalidated; there is no collection to drop.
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
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childObjectType = dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// Same write rule as other objects, but with no children the recursive flag has no effect.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin)) return false;
                }
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent always matches; otherwise either stored id may equal the parent's Id,
            // subsystem checked first.
            if (parentObject == null) return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkSubSystem)) return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkAction)) return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Both ids are applied on every change, even when only one of them was set.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkSubSystem));
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkAction));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {

        }

        #region Relationships

        /// <summary>
        /// Returns the related VisualFrameworkIconSubsystemLinkHistory objects.
        /// </summary>
        public VisualFrameworkIconSubsystemLinkHistories History
        {
            // A new history collection is produced by the factory on each read.
            get { return Repository.Factory.CreateVisualFrameworkIconSubsystemLinkHistories(Repository, this); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// VisualFrameworkIconSubsystemLink VisualFrameworkSubSystemID
        /// </summary>
        public ObjectId VisualFrameworkSubSystemID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkSubSystem); }
            // Stores the id directly, skipping both validation and the parent-change hook that the
            // object setter runs.
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkSubSystem, value); }
        }

        /// <summary>
        /// VisualFrameworkSubSystem object object corresponding to IDVisualFrameworkSubSystem.
        /// </summary>
        public VisualFrameworkSubSystem VisualFrameworkSubSystem
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkSubSystem);
                // An empty id throws instead of returning null, so callers must have set the
                // subsystem first.
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkSubSystem");
                }
                return VisualFrameworkSubSystems.GetOrSelect(Repository, id);
            }
            set
            {
                // Validation runs on the object before its Id is stored; the hook afterwards
                // re-applies both parent ids.
                ValidateObjectPropertyValue(ObjectType.Properties.IDVisualFrameworkSubSystem, value, "VisualFrameworkSubSystem");
                SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkSubSystem, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// VisualFrameworkIconSubsystemLink VisualFrameworkActionID
        /// </summary>
        public ObjectId VisualFrameworkActionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction); }
            // Like the subsystem id setter, this bypasses validation and the parent-change hook.
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction, value); }
        }

        /// <summary>
        /// VisualFrameworkAction object object corresponding to IDVisualFrameworkAction.
        /// </summary>
        public VisualFrameworkAction VisualFrameworkAction
        {
            get
            {
                ObjectId id = GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction);
                if (ObjectId.IsNullOrEmpty(id))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkAction");
                }
                // Resolved on every read, from the cache when visible and otherwise by a select.
                return VisualFrameworkActions.GetOrSelect(Repository, id);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDVisualFrameworkAction, value, "VisualFrameworkAction");
                SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction, value.Id);
                OnObjectParentChanged(CurrentUser);
            }
        }
        #endregion

        /// <summary>
        /// No defaults are written, so both ids start as the row list holds them.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
    }

}
