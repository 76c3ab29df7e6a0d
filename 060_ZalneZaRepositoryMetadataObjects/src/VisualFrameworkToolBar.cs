/*
 * Represents a visual framework tool bar as a repository data object whose property values live in
 * RawData and whose tool bar items sit in a child collection built on demand. The collection field
 * stays null until VisualFrameworkToolBarItems is first read. Every hook that forwards work to it
 * (invalidation, unloading, added-object notices, recursive updates) does nothing while it is
 * null. The parent link is the IDVisualFramework value: IsMyParent compares against it and
 * OnObjectParentChanged passes it to ApplyParentChanges, so any change to that value must be
 * followed by OnObjectParentChanged.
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
    /// A tool bar of a visual framework, with its items.
    /// </summary>
    public class VisualFrameworkToolBar : DataObjectBase
    {
        /// <summary>
        /// The shared descriptor whose Properties entries key every GetValue, SetValue and RawData
        /// read in this class.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkToolBar ObjectType = ObjectDescriptors.VisualFrameworkToolBar;

        /// <summary>
        /// Child items; null means the collection has not been built yet or was dropped by Cleanup.
        /// </summary>
        private VisualFrameworkToolBarItems _collVisualFrameworkToolBarItems;

        protected internal VisualFrameworkToolBar()
        {
        }

        public override string IdentificationName
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
        }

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

        /// <summary>
        /// Drops the reference to the item collection and invalidates this object's own RawData.
        /// </summary>
        internal override void Cleanup()
        {
            _collVisualFrameworkToolBarItems = null;
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (_collVisualFrameworkToolBarItems != null)
            {
                _collVisualFrameworkToolBarItems.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collVisualFrameworkToolBarItems != null)
            {
                _collVisualFrameworkToolBarItems.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// Only tool bar item notices are forwarded, and only to a collection that is already
        /// built, so a notice never forces the collection to be created.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptor objType = notification.ObjectTypePacket.Unwrap();

            if (_collVisualFrameworkToolBarItems != null && objType.Equals(ObjectDescriptors.VisualFrameworkToolBarItem))
            {
                _collVisualFrameworkToolBarItems.OnObjectAdded(notification);
            }
        }

        /// <summary>
        /// For a bulk insert, the built collection is invalidated as a whole instead of receiving
        /// each item one by one.
        /// </summary>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            if (_collVisualFrameworkToolBarItems != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkToolBarItem))
            {
                _collVisualFrameworkToolBarItems.Invalidate();
            }
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objType = dataObject.GetObjectType();

            // The null check comes before the VisualFrameworkToolBarItems getter because reading
            // that getter builds the collection. When initializeCollection is false and there is
            // no collection yet, the && chain stops and false is returned without creating one.
            // Objects of any other type also give false.
            return objType.Equals(ObjectDescriptors.VisualFrameworkToolBarItem)
                && (_collVisualFrameworkToolBarItems != null || initializeCollection)
                && VisualFrameworkToolBarItems.Add(dataObject);
        }

        /// <summary>
        /// An invalid object returns true without writing anything. Example: for a checked-out tool
        /// bar with a built item collection and recursive true, the tool bar first saves itself
        /// through UpdateData; if that fails, false is returned and no item is updated.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }

                // Children are updated only when the collection is already built; items that were
                // never loaded are not loaded just to be saved.
                if (recursive)
                {
                    if (_collVisualFrameworkToolBarItems != null && !_collVisualFrameworkToolBarItems.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A null parent counts as a match; otherwise the parent's Id must equal the
        /// IDVisualFramework value read for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }
            else if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFramework))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFramework));
        }

        /// <summary>
        /// Reading VisualFrameworkToolBarItems here builds the collection if needed, so this
        /// happens only when the bulk data holds tool bar items.
        /// </summary>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            if (bulkData.ContainsKey(VisualFrameworkToolBarItem.ObjectType))
            {
                VisualFrameworkToolBarItems.LoadDataFromBulk(bulkData);
            }
        }

        /// <summary>
        /// Each read asks the factory for a new history collection for this tool bar.
        /// </summary>
        public VisualFrameworkToolBarHistories History
        {
            get { return Repository.Factory.CreateVisualFrameworkToolBarHistories(Repository, this); }
        }

        public ObjectId IDVisualFramework
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDVisualFramework);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDVisualFramework, value, "IDVisualFramework");
                SetValue<ObjectId>(ObjectType.Properties.IDVisualFramework, value);
                // Runs after SetValue because OnObjectParentChanged reads the new
                // IDVisualFramework back from RawData to apply the parent change.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Looks up the parent framework by the stored id on every read.
        /// </summary>
        public VisualFramework VisualFramework
        {
            get { return VisualFrameworks.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDVisualFramework)); }
        }

        public ObjectId SharedMediaIconID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIcon); }
            set { ValidatePropertyValue(ObjectType.Properties.IDSharedMediaIcon, value, "SharedMediaIconID"); SetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIcon, value); }
        }
        public double? ChildOrder
        {
            get { return GetValue<double?>(ObjectType.Properties.ChildOrder); }
            set { ValidatePropertyValue<double>(ObjectType.Properties.ChildOrder, value, "ChildOrder"); SetValue<double?>(ObjectType.Properties.ChildOrder, value); }
        }

        public ObjectId ProjectSharedStringID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString); }
            internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString, value); }
        }

        public ProjectSharedString ProjectSharedString
        {
            get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString)); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectSharedString, value, "ProjectSharedString");
                // A null shared string stores a null id, which clears the link.
                var objId = value != null ? value.Id : null;
                SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString, objId);
            }
        }

        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set { ValidatePropertyValue(ObjectType.Properties.Name, value, "Name"); SetValue<string>(ObjectType.Properties.Name, value); }
        }

        /// <summary>
        /// Built on first read through EnsureInitialized; the builder returns null while this tool
        /// bar's Id is null.
        /// </summary>
        public VisualFrameworkToolBarItems VisualFrameworkToolBarItems
        {
            get
            {
                return EnsureInitialized(ref _collVisualFrameworkToolBarItems, () =>
                {
                    VisualFrameworkToolBarItems localvar = null;
                    if (Id != null)
                    {
                        localvar = Repository.Factory.CreateVisualFrameworkToolBarItems(this, false);
                        // The collection takes on this tool bar's partially loaded state.
                        localvar.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Items are selected by their IDVisualFrameworkToolBar value, given as
                        // this tool bar's Id in upper-case text.
                        localvar.Init(VisualFrameworkToolBarItem.ObjectType.Properties.IDVisualFrameworkToolBar, Id.ToString().ToUpper());
                    }

                    return localvar;
                });
            }
        }

        /// <summary>
        /// Sets the Name slot of the new object's data list to an empty string; no other property
        /// gets a default here.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.Name.Index] = string.Empty;
        }
    }
}
