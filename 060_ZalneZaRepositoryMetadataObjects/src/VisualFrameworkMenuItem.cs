namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// Data object representing one ZalneZa VisualFrameworkMenuItem instance.
    /// </summary>
    public class VisualFrameworkMenuItem : DataObjectBase
    {
        #region Private members

        /// <summary>
        /// Stores children collections.
        /// </summary>
        private VisualFrameworkMenuItemActions _collVisualFrameworkMenuItemActions = null;
        /// <summary>
        /// Stores children collections.
        /// </summary>
        private VisualFrameworkMenuItems _collVisualFrameworkMenuItems = null;
        #endregion Private members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkMenuItem"/> class.
        /// </summary>
        protected internal VisualFrameworkMenuItem()
        {
        }
        #endregion Constructor

        #region DataObjectBase Implementation

        /// <summary>
        /// Reports the static descriptor below, so every instance of this class maps to the same
        /// metadata type.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Initial number of properties to be handled. This value is, at best, an approximation
        /// since there are other global (i.e. automatic) properties that is going to be added later.
        /// </summary>
        internal override int InitialCapacity { get { return 10; } }

        /// <summary>
        /// Invalidate all properties and collections to free memory.
        /// </summary>
        internal override void Cleanup()
        {
            // Dropping the child collections lets their getters rebuild them from the store on
            // next access instead of serving stale members.
            _collVisualFrameworkMenuItemActions = null;
            _collVisualFrameworkMenuItems = null;
            // Raw property values are invalidated after the collections are released, so nothing
            // below can read the old data.
            RawData.Invalidate();
        }

        /// <summary>
        /// Method used to inform all children collections about an invalidation.
        /// </summary>
        /// <param name="recursive">Indicates if the invalidation has to be propagated recursively.</param>
        /// <param name="keepPrivateData">Indicates if we wan't to keep private data during invalidation
        /// (data not yet update into database).</param>
        /// <param name="invalidationType">Indicates how data will be invalidated</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Collections that were never accessed are still null and have nothing cached, so they
            // are skipped rather than created here.
            if (_collVisualFrameworkMenuItemActions != null)
            {
                _collVisualFrameworkMenuItemActions.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (_collVisualFrameworkMenuItems != null)
            {
                _collVisualFrameworkMenuItems.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        /// <summary>
        /// Unload related object unchanged lazy properties
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Only collections already loaded hold lazy properties worth unloading; touching the
            // properties would instead create them.
            if (_collVisualFrameworkMenuItemActions != null)
            {
                _collVisualFrameworkMenuItemActions.UnloadLazyProperties();
            }
            if (_collVisualFrameworkMenuItems != null)
            {
                _collVisualFrameworkMenuItems.UnloadLazyProperties();
            }
        }

        /// <summary>
        /// Event on children object added
        /// </summary>
        /// <param name="notification">Notification associated to the event</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The event may occur more than one time
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
            // A menu item owns two child kinds, actions and sub-items, so the descriptor decides
            // which collection receives the notification.
            if ((_collVisualFrameworkMenuItemActions != null) && (childObjectType.Equals(VisualFrameworkMenuItemAction.ObjectType)))
            {
                _collVisualFrameworkMenuItemActions.OnObjectAdded(notification);
            }
            // Sub-items share this class's own descriptor, so a menu item can be both parent and
            // child of the same type.
            if ((_collVisualFrameworkMenuItems != null) && (childObjectType.Equals(VisualFrameworkMenuItem.ObjectType)))
            {
                _collVisualFrameworkMenuItems.OnObjectAdded(notification);
            }
        }

        /// <summary>
        /// Event raised when new bulk objects has been added
        /// </summary>
        /// <param name="childObjectType">Child collection type</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // After a bulk insert the new rows are not known one by one, so the matching loaded
            // collection is invalidated and reloaded on next use.
            if ((_collVisualFrameworkMenuItemActions != null) && (childObjectType.Equals(VisualFrameworkMenuItemAction.ObjectType)))
            {
                _collVisualFrameworkMenuItemActions.Invalidate();
            }
            if ((_collVisualFrameworkMenuItems != null) && (childObjectType.Equals(VisualFrameworkMenuItem.ObjectType)))
            {
                _collVisualFrameworkMenuItems.Invalidate();
            }
        }

        /// <summary>
        /// Ajoute un objet fils à la propriété en fonction de son type
        /// </summary>
        /// <param name="dataObject">Objet à ajouter</param>
        /// <param name="initializeCollection">Indique si on doit initialiser les collections</param>
        /// <returns>True si l'objet a bien été rattaché sinon false</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Get the property owner for this object and compare it to the caller Type
            ObjectDescriptor ownerObject = dataObject.GetObjectType();
            if (ownerObject.Equals(VisualFrameworkMenuItemAction.ObjectType))
            {
                // Without initializeCollection, the child is attached only when the collection is
                // already loaded; otherwise the false result leaves loading to the store.
                return ((_collVisualFrameworkMenuItemActions != null || initializeCollection) && VisualFrameworkMenuItemActions.Add(dataObject));
            }
            else if (ownerObject.Equals(VisualFrameworkMenuItem.ObjectType))
            {
                // Same rule for sub-items: the property getter creates the collection only when
                // the first operand allowed it.
                return ((_collVisualFrameworkMenuItems != null || initializeCollection) && VisualFrameworkMenuItems.Add(dataObject));
            }

            // A child of any other type does not belong to a menu item and is not attached.
            return false;
        }

        /// <summary>
        /// Validate and update object data.
        /// </summary>
        /// <param name="recursive">Indicates if the validation/upload has to be propagated recursively.</param>
        /// <param name="throwException">Specifies if we have to throw a detailed exceptions if validation
        /// fails.</param>
        /// <param name="immediateCheckin">Specifies if the object will be reextracted immediatly after
        /// checkin.</param>
        /// <returns>True if the operation is successfull.</returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object has nothing loaded to save, so the update is a no-op that still
            // reports success.
            if (IsValid)
            {
                // Only new or checked-out objects carry changes to write; others fall through to
                // their children.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
                // The item itself is saved before its children, so sub-items and actions always
                // reference a parent that exists in the store.
                if (recursive)
                {
                    // The first failing child stops the update and returns false; later
                    // collections are not processed.
                    if ((_collVisualFrameworkMenuItemActions != null) && !_collVisualFrameworkMenuItemActions.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                    if ((_collVisualFrameworkMenuItems != null) && !_collVisualFrameworkMenuItems.UpdateChilds(recursive, throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Check if the given object is my parent
        /// </summary>
        /// <param name="user">The related user</param>
        /// <param name="parentObject">The parent to be checked</param>
        /// <returns>True if it is my parent</returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent means no parent filter, so every item qualifies.
            if (parentObject == null)
            {
                return true;
            }
            // A top-level item belongs to its menu only when the NotNull filter on
            // IDParentMenuItem passes; otherwise it belongs to its parent item checked below.
            if ((parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkMenu)) && ExtraCollectionFilter(user, ObjectType.Properties.IDParentMenuItem, NullCompareLogic.IsNotNull))
            {
                return true;
            }
            // Nested items are matched by their parent menu item identifier.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDParentMenuItem))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Apply changes back to the children collection
        /// </summary>
        /// <param name="user">The related user</param>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Mirrors IsMyParent: the menu is notified only when the parent-item filter passes.
            if (ExtraCollectionFilter(user, ObjectType.Properties.IDParentMenuItem, NullCompareLogic.IsNotNull))
            {
                ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkMenu));
            }

            // The parent item is always notified, so a move updates the collection that lists this
            // item as a sub-item.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDParentMenuItem));
        }

        /// <summary>
        /// Load data from the specified bulk dictionary
        /// </summary>
        /// <param name="bulkData">Dictionary of bulk data</param>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // Only child kinds present in the bulk dictionary are loaded; touching the property
            // getter here creates the collection.
            if (bulkData.ContainsKey(VisualFrameworkMenuItemAction.ObjectType))
            {
                VisualFrameworkMenuItemActions.LoadDataFromBulk(bulkData);
            }
            if (bulkData.ContainsKey(ObjectType))
            {
                VisualFrameworkMenuItems.LoadDataFromBulk(bulkData);
            }
        }

        #endregion DataObjectBase Implementation

        #region Public properties

        /// <summary>
        /// A new history collection is built on every read, so callers should keep the result
        /// rather than re-read the property.
        /// </summary>
        public VisualFrameworkMenuItemHistories History
        {
            get
            {
                return Repository.Factory.CreateVisualFrameworkMenuItemHistories(Repository, this);
            }
        }

        /// <summary>
        /// Gets or sets IDVisualFrameworkMenu.
        /// The visual framework menu it self
        /// </summary>
        public ObjectId IDVisualFrameworkMenu
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkMenu);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDVisualFrameworkMenu, value, "IDVisualFrameworkMenu");
                SetValue(ObjectType.Properties.IDVisualFrameworkMenu, value);
                // Changing the menu moves the item, so parent collections are told to add or drop
                // it.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets or sets IDParentMenuItem.
        /// The parent menu item
        /// </summary>
        public ObjectId IDParentMenuItem
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDParentMenuItem);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDParentMenuItem, value, "IDParentMenuItem");
                SetValue(ObjectType.Properties.IDParentMenuItem, value);
                // Changing the parent item also moves this item between sub-item collections.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets or sets ChildOrder.
        /// Property related to the item order
        /// </summary>
        public double? ChildOrder
        {
            get
            {
                return GetValue<double?>(ObjectType.Properties.ChildOrder);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ChildOrder, value, "ChildOrder");
                SetValue(ObjectType.Properties.ChildOrder, value);
            }
        }

        /// <summary>
        /// Gets or sets IsSeparator.
        /// Indicates if this menu item is a separator
        /// </summary>
        public bool IsSeparator
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsSeparator);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsSeparator, value, "IsSeparator");
                SetValue(ObjectType.Properties.IsSeparator, value);
            }
        }

        /// <summary>
        /// Gets or sets SharedMediaIconID. Shared menu icon (if any)
        /// Shared resource icon
        /// </summary>
        public ObjectId SharedMediaIconID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIcon); }
            internal set { SetValue(ObjectType.Properties.IDSharedMediaIcon, value); }
        }

        /// <summary>
        /// Gets or sets SharedMediaIcon. Shared menu icon (if any)
        /// Shared resource icon
        /// </summary>
        public ProjectSharedMedia SharedMediaIcon
        {
            get { return ProjectSharedMedias.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIcon)); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSharedMediaIcon, value, "SharedMediaIcon");
                // A null value clears the icon reference instead of throwing.
                ObjectId newValue = ((value != null) ? value.Id : null);
                SetValue(ObjectType.Properties.IDSharedMediaIcon, newValue);
            }
        }

        /// <summary>
        /// Gets or sets ProjectSharedStringID. Resource label as a project shared string
        /// Label of this menu as a shared resource
        /// </summary>
        public ObjectId ProjectSharedStringID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString); }
            internal set { SetValue(ObjectType.Properties.IDProjectSharedString, value); }
        }

        /// <summary>
        /// Gets or sets ProjectSharedString. Resource label as a project shared string
        /// Label of this menu as a shared resource
        /// </summary>
        public ProjectSharedString ProjectSharedString
        {
            get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString)); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectSharedString, value, "ProjectSharedString");
                // A null value clears the label reference.
                ObjectId newValue = ((value != null) ? value.Id : null);
                SetValue(ObjectType.Properties.IDProjectSharedString, newValue);
            }
        }

        /// <summary>
        /// Gets or sets ProjectSharedStringShortCutID. Shortcut displayed in the end of the label
        /// Shortcut as shared resource
        /// </summary>
        public ObjectId ProjectSharedStringShortCutID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedStringShortCut); }
            internal set { SetValue(ObjectType.Properties.IDProjectSharedStringShortCut, value); }
        }

        /// <summary>
        /// Gets or sets ProjectSharedStringShortCut. Shortcut displayed in the end of the label
        /// Shortcut as shared resource
        /// </summary>
        public ProjectSharedString ProjectSharedStringShortCut
        {
            get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedStringShortCut)); }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectSharedStringShortCut, value, "ProjectSharedStringShortCut");
                // A null value clears the shortcut reference.
                ObjectId newValue = ((value != null) ? value.Id : null);
                SetValue(ObjectType.Properties.IDProjectSharedStringShortCut, newValue);
            }
        }

        /// <summary>
        /// Gets or sets Identifier. An identifier that you can use to uniquely identifiy this menu item.
        /// The item identifier
        /// </summary>
        public int Identifier
        {
            get
            {
                return GetValue<int>(ObjectType.Properties.Identifier);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Identifier, value, "Identifier");
                SetValue(ObjectType.Properties.Identifier, value);
            }
        }

        /// <summary>
        /// Gets or sets Description.
        /// Description property
        /// </summary>
        public string Description
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Description);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue(ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Gets VisualFrameworkMenuItemActions.
        /// </summary>
        public VisualFrameworkMenuItemActions VisualFrameworkMenuItemActions
        {
            // The collection stays null while this item has no Id; children are filtered by the
            // upper-cased Id string of this item.
            get { return EnsureInitialized(ref _collVisualFrameworkMenuItemActions, delegate { VisualFrameworkMenuItemActions colOut = null; if (Id != null) { colOut = Repository.Factory.CreateVisualFrameworkMenuItemActions(this, false); colOut.IsPartiallyLoaded = IsPartiallyLoaded; colOut.Init(VisualFrameworkMenuItemAction.ObjectType.Properties.IDVisualFrameworkMenuItem, Id.ToString().ToUpper()); } return colOut; }); }
        }

        /// <summary>
        /// Gets VisualFrameworkMenuItems.
        /// </summary>
        public VisualFrameworkMenuItems VisualFrameworkMenuItems
        {
            // Sub-items are the items whose IDParentMenuItem equals this item's upper-cased Id.
            get { return EnsureInitialized(ref _collVisualFrameworkMenuItems, delegate { VisualFrameworkMenuItems colOut = null; if (Id != null) { colOut = Repository.Factory.CreateVisualFrameworkMenuItems(this, false); colOut.IsPartiallyLoaded = IsPartiallyLoaded; colOut.Init(ObjectType.Properties.IDParentMenuItem, Id.ToString().ToUpper()); } return colOut; }); }
        }

    #endregion Public properties

    #region Default values

        /// <summary>
        /// Filling default values
        /// </summary>
        /// <param name="data">Default data to be initialized</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New items start as non-separators with Identifier 0; other properties keep the
            // list's initial values.
            data[ObjectType.Properties.IsSeparator.Index] = false;
            data[ObjectType.Properties.Identifier.Index] = 0;
        }

        #endregion Default values

        #region ObjectDescriptor type

        /// <summary>
        /// Object type
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkMenuItem ObjectType = ObjectDescriptors.VisualFrameworkMenuItem;

        #endregion ObjectDescriptor type
    }
}
