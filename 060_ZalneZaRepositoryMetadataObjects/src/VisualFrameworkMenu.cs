/*
 * Defines two repository data objects: a menu, and an action that belongs to a menu. Both keep
 * their property values in the base object's storage through GetValue and SetValue, and their
 * public setters validate a value before storing it. The menu builds its action and root menu-item
 * collections on first access, and only when it has an Id. It then passes change notifications,
 * bulk loads, invalidation and recursive updates on to whichever of those collections already
 * exist. Setting a parent link calls OnObjectParentChanged, which reads the stored parent id back
 * and applies it. The action has no child collections, so its child-related overrides do nothing
 * or return defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ObjectDescriptor=ZalneZa.Repository.Common.Metadata.ObjectDescriptor;
using ObjectDescriptors=ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a Visual Framework Menu
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "By design")]
    public class VisualFrameworkMenu : DataObjectBase
    {
        /// <summary>
        /// ObjectDescriptor instance containing all information about this object
        /// </summary>
        public static readonly ObjectDescriptorClasses.VisualFrameworkMenu ObjectType = ObjectDescriptors.VisualFrameworkMenu;

        /// <summary>
        /// Both fields stay null until their property is first read, and Cleanup sets them back to
        /// null. The hooks below check for null, so they skip a collection that has not been built
        /// instead of creating it.
        /// </summary>
        private VisualFrameworkMenuActions _collVisualFrameworkMenuActions;
        private VisualFrameworkMenuItems _collVisualFrameworkMenuItems;

        /// <summary>
        /// Creates a new Visual Framework Menu instance
        /// </summary>
        protected internal VisualFrameworkMenu()
        {
        }

        /// <summary>
        /// Gets object identification name
        /// </summary>
        public override string IdentificationName
        {
            // Reads the same stored value as Name, so renaming a menu also changes its
            // identification name.
            get { return GetValue<string>(VisualFrameworkMenu.ObjectType.Properties.Name); }
        }

        /// <summary>
        /// Gets metadata descriptor instance containing all information about this object
        /// </summary>
        /// <returns>Metadata descriptor</returns>
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() { return ObjectType; }

        /// <summary>
        /// Create a version history interface for this object
        /// </summary>
        public VisualFrameworkMenuHistories History { get { return Repository.Factory.CreateVisualFrameworkMenuHistories(Repository, this); } }

        #region Public properties

        /// <summary>
        /// Identifier of the parent Visual Framework 
        /// </summary>
        public ObjectId IDVisualFramework
        {
            get { return GetValue<ObjectId>(VisualFrameworkMenu.ObjectType.Properties.IDVisualFramework); }
            set 
            {
                // Validation comes first, so a value that fails the check is never stored.
                ValidatePropertyValue(VisualFrameworkMenu.ObjectType.Properties.IDVisualFramework, value, "IDVisualFramework");
                SetValue(VisualFrameworkMenu.ObjectType.Properties.IDVisualFramework, value);
                // Runs after SetValue because OnObjectParentChanged reads the stored parent id
                // back from RawData; calling it earlier would apply the old parent.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Parent Visual Framework 
        /// </summary>
        public VisualFramework VisualFramework
        {
            // The parent is looked up on each read from the stored id; this class does not keep
            // it.
            get { return VisualFrameworks.GetOrSelect(Repository, GetValue<ObjectId>(VisualFrameworkMenu.ObjectType.Properties.IDVisualFramework)); }
        }

        /// <summary>
        /// Menu ID
        /// </summary>
        public int Identifier
        {
            get { return GetValue<int>(VisualFrameworkMenu.ObjectType.Properties.Identifier); }
            set
            {
                ValidatePropertyValue(VisualFrameworkMenu.ObjectType.Properties.Identifier, value, "Identifier");
                SetValue(VisualFrameworkMenu.ObjectType.Properties.Identifier, value);
            }
        }

        /// <summary>
        /// Menu description
        /// </summary>
        public String Description
        {
            get { return GetValue<string>(VisualFrameworkMenu.ObjectType.Properties.Description); }
            set 
            {
                ValidatePropertyValue(VisualFrameworkMenu.ObjectType.Properties.Description, value, "Description");
                SetValue(VisualFrameworkMenu.ObjectType.Properties.Description, value);
            }
        }

        /// <summary>
        /// Menu name
        /// </summary>
        public String Name
        {
            get { return GetValue<string>(VisualFrameworkMenu.ObjectType.Properties.Name); }
            set 
            {
                ValidatePropertyValue(VisualFrameworkMenu.ObjectType.Properties.Name, value, "Name");
                SetValue(VisualFrameworkMenu.ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// List of the Actions that belongs to the Menu
        /// </summary>
        public VisualFrameworkMenuActions VisualFrameworkMenuActions
        {
            get
            {
                // The factory yields null when the menu has no Id, because there is nothing to
                // filter children by. The collection copies the menu's IsPartiallyLoaded flag so
                // the children load the same way the menu did.
                return EnsureInitialized(ref _collVisualFrameworkMenuActions, () =>
                {
                    VisualFrameworkMenuActions result = null;
                    if (Id != null)
                    {
                        result = Repository.Factory.CreateVisualFrameworkMenuActions(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        // Actions are filtered by their IDVisualFrameworkMenu matching this menu's
                        // Id, passed as an upper-cased string.
                        result.Init(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkMenu, Id.ToString().ToUpper());
                    }
                    return result;
                });
            }
        }

        /// <summary>
        /// List of the Menu items that belongs to the Menu
        /// </summary>
        public VisualFrameworkMenuItems VisualFrameworkMenuItems
        {
            get
            {
                return EnsureInitialized(ref _collVisualFrameworkMenuItems, () =>
                {
                    VisualFrameworkMenuItems result = null;
                    if (Id != null)
                    {
                        // Selects items of this menu whose IDParentMenuItem is null. Only root
                        // items enter this collection; an item nested under another item is
                        // excluded.
                        var filter = new SelectionFilter(VisualFrameworkMenuItem.ObjectType.Properties.IDVisualFrameworkMenu, CompareLogic.Equal, Id).
                            And(new SelectionFilter(VisualFrameworkMenuItem.ObjectType.Properties.IDParentMenuItem, NullCompareLogic.IsNull));

                        result = Repository.Factory.CreateVisualFrameworkMenuItems(this, false);
                        result.IsPartiallyLoaded = IsPartiallyLoaded;
                        result.Init(filter);
                    }
                    return result;
                });
            }
        }

        #endregion

        #region DataObjectBase methods

        internal override int InitialCapacity
        {
            get { return 5; }
        }

        internal override void Cleanup()
        {
            // Dropping the references makes the next property read build fresh collections.
            _collVisualFrameworkMenuActions = null;
			_collVisualFrameworkMenuItems = null;
			RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
			// Only collections that were already built are invalidated, with the caller's flags
			// passed through unchanged.
			if (_collVisualFrameworkMenuActions != null) { _collVisualFrameworkMenuActions.Invalidate(recursive, keepPrivateData, invalidationType); }
			if (_collVisualFrameworkMenuItems != null) { _collVisualFrameworkMenuItems.Invalidate(recursive, keepPrivateData, invalidationType); }
        }

		protected override void FreeChildUnchangedLazyProperties()
		{
			// Unloads lazy properties in child collections that exist; unbuilt ones have nothing
			// loaded to free.
			if (_collVisualFrameworkMenuActions != null) { _collVisualFrameworkMenuActions.UnloadLazyProperties(true); }
			if (_collVisualFrameworkMenuItems != null) { _collVisualFrameworkMenuItems.UnloadLazyProperties(true); }
		}

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var childObjectType = notification.ObjectTypePacket.Unwrap();
            // The inserted object's type picks the collection. The notification is dropped when
            // that collection has not been built, or when the type is neither child type.
            if (_collVisualFrameworkMenuActions != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkMenuAction))
            {
                _collVisualFrameworkMenuActions.OnObjectAdded(notification);
            }
			else if (_collVisualFrameworkMenuItems != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkMenuItem))
            {
                _collVisualFrameworkMenuItems.OnObjectAdded(notification);
            }
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            if (_collVisualFrameworkMenuActions != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkMenuAction))
            {
                // After a bulk insert the existing collection is invalidated rather than given
                // members one by one (recursive false, keepPrivateData true).
                _collVisualFrameworkMenuActions.Invalidate(false, true, InvalidationType.Normal);
            }
			else if (_collVisualFrameworkMenuItems != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkMenuItem))
            {
                _collVisualFrameworkMenuItems.Invalidate(false, true, InvalidationType.Normal);
            }
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var dataObjectType = dataObject.GetObjectType();

            if (dataObjectType.Equals(ObjectDescriptors.VisualFrameworkMenuAction))
            {
                // If the collection does not exist and initializeCollection is false, the &&
                // short-circuits and returns false without building it. Otherwise the property
                // read builds the collection if needed, and Add gives the result.
                return (_collVisualFrameworkMenuActions != null || initializeCollection) && VisualFrameworkMenuActions.Add(dataObject);
            }
            else if (dataObjectType.Equals(ObjectDescriptors.VisualFrameworkMenuItem))
            {
                return (_collVisualFrameworkMenuItems != null || initializeCollection) && VisualFrameworkMenuItems.Add(dataObject);
            }
            
            // Objects of any other type are not children of a menu.
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                // An invalid object is left alone and reports success. Own data is saved only when
                // the object is checked out or new, and a failed save stops the update before any
                // child is touched.
                if ((IsCheckedout || IsNew) && !UpdateData(throwException, immediateCheckin)) return false;
    
                // Children are saved only when recursive is true and the collection was built.
                // Actions go before items, and the first failure returns false.
                if (recursive && _collVisualFrameworkMenuActions != null && !_collVisualFrameworkMenuActions.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
				if (recursive && _collVisualFrameworkMenuItems != null && !_collVisualFrameworkMenuItems.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent counts as a match. Otherwise the parent's Id is compared with the
            // IDVisualFramework value stored for the given user.
            if (parentObject == null ||  parentObject.Id == RawData.GetValue<ObjectId>(user, VisualFrameworkMenu.ObjectType.Properties.IDVisualFramework))
            {
                return true;
            }
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Applies the parent id currently stored for the user, which the IDVisualFramework
            // setter has just written.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, VisualFrameworkMenu.ObjectType.Properties.IDVisualFramework));
        }
        
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // Each collection is touched only when the bulk data contains its child type. The
            // property read builds the collection if needed, so bulk data is never handed to a
            // null field.
            if (bulkData.ContainsKey(VisualFrameworkMenuAction.ObjectType))
            {
                VisualFrameworkMenuActions.LoadDataFromBulk(bulkData);
            }

			if (bulkData.ContainsKey(VisualFrameworkMenuItem.ObjectType))
            {
                VisualFrameworkMenuItems.LoadDataFromBulk(bulkData);
            }
		}

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New menus start with Identifier 0 and an empty Name. Description is given no default
            // here.
            data[VisualFrameworkMenu.ObjectType.Properties.Identifier.Index] = 0;
            data[VisualFrameworkMenu.ObjectType.Properties.Name.Index] = string.Empty;
        }
        #endregion
    }

    /// <summary>
    /// Represents a Visual Framework Menu Action
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "By design")]
    public class VisualFrameworkMenuAction : DataObjectBase
    {
        /// <summary>
        /// ObjectDescriptor instance containing all information about this object
        /// </summary>
        public static readonly ObjectDescriptorClasses.VisualFrameworkMenuAction ObjectType = ObjectDescriptors.VisualFrameworkMenuAction;

        /// <summary>
        /// Creates a new Visual Framework Menu Action instance
        /// </summary>
        protected internal VisualFrameworkMenuAction()
        {
        }

        /// <summary>
        /// Gets metadata descriptor instance containing all information about this object
        /// </summary>
        /// <returns>Metadata descriptor</returns>
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() { return ObjectType; }

        /// <summary>
        /// Create a version history interface for this object
        /// </summary>
        public VisualFrameworkMenuActionHistories History { get { return Repository.Factory.CreateVisualFrameworkMenuActionHistories(Repository, this); } }

        #region Public properties

        /// <summary>
        /// Link to a visual framework action
        /// </summary>
        public ObjectId VisualFrameworkActionID
        {
            get { return GetValue<ObjectId>(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkAction); }
            // This internal setter stores the id directly, without the validation the
            // VisualFrameworkAction setter applies.
            internal set { SetValue(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkAction, value); }
        }

        /// <summary>
        /// Maintain information of a visual framework action used in a block of the visual framework. 
        /// </summary>
        public VisualFrameworkAction VisualFrameworkAction
        {
            get
            {
                var value = GetValue<ObjectId>(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkAction);
                // An empty link throws EmptyMemberPropertyException instead of returning null.
                if (ObjectId.IsNullOrEmpty(value))
                {
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkAction");
                }

                return VisualFrameworkActions.GetOrSelect(Repository, value);
            }
            set
            {
                ValidateObjectPropertyValue(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkAction, value, "VisualFrameworkAction");
                // Only the linked object's Id is stored, after the object has been validated for
                // this property.
                SetValue(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkAction, value.Id);
            }
        }

        /// <summary>
        /// Link to a menu that belongs to the visual framework object
        /// </summary>
        public ObjectId VisualFrameworkMenuID
        {
            get { return GetValue<ObjectId>(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkMenu); }
            // This internal setter skips both validation and the parent update that the
            // VisualFrameworkMenu setter performs.
            internal set { SetValue(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkMenu, value); }
        }

        /// <summary>
        /// Maintain the link of the visual framework menu containing the action
        /// </summary>
        public VisualFrameworkMenu VisualFrameworkMenu
        {
            get
            {
                var value = GetValue<ObjectId>(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkMenu);
                if (ObjectId.IsNullOrEmpty(value))
                {
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkMenu");
                }

                return VisualFrameworkMenus.GetOrSelect(Repository, value);
            }
            set
            {
                ValidateObjectPropertyValue(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkMenu, value, "VisualFrameworkMenu");
                SetValue(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkMenu, value.Id);
                // The menu is this action's parent (IsMyParent compares IDVisualFrameworkMenu), so
                // relinking it must reapply the parent.
                OnObjectParentChanged(CurrentUser);
            }
        }

        #endregion

        #region DataObjectBase methods

        internal override int InitialCapacity
        {
            get { return 3; }
        }

        internal override void Cleanup()
        {
			// The action holds no child collections, so only its raw data is invalidated.
			RawData.Invalidate();
        }

        /// <summary>
        /// The action has no child collections, so there is nothing here to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var childObjectType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var dataObjectType = dataObject.GetObjectType();

            // The action never accepts child objects.
            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid)
            {
                // Only the action's own data is saved; the recursive flag has no effect here.
                if ((IsCheckedout || IsNew) && !UpdateData(throwException, immediateCheckin)) return false;
    
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent matches. Otherwise the parent's Id must equal the menu id stored for
            // the user.
            if (parentObject == null ||  parentObject.Id == RawData.GetValue<ObjectId>(user, VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkMenu))
            {
                return true;
            }
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkMenu));
        }
        
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {

		}

        /// <summary>
        /// New actions get no default values.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
        #endregion
    }
}
