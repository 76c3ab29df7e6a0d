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
    /// Data object representing one ZalneZa VisualFrameworkMenuItemAction instance.
    /// </summary>
    /// <remarks>
    /// Visual Framework Menu are defined with a similar structure of the standard "Windows Menus"
    /// We can add one or more actions to any menu item
    /// </remarks>
    public class VisualFrameworkMenuItemAction : DataObjectBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkMenuItemAction"/> class.
        /// </summary>
        protected internal VisualFrameworkMenuItemAction()
        {
        }
        #endregion Constructor

        #region DataObjectBase Implementation

        /// <summary>
        /// Reports the static descriptor, so all instances share one metadata type.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <summary>
        /// Initial number of properties to be handled. This value is, at best, an approximation
        /// since there are other global (i.e. automatic) properties that is going to be added later.
        /// </summary>
        internal override int InitialCapacity { get { return 3; } }

        /// <summary>
        /// Invalidate all properties and collections to free memory.
        /// </summary>
        internal override void Cleanup()
        {
            // Actions own no child collections, so only raw values are invalidated.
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
        }

        /// <summary>
        /// Unload related object unchanged lazy properties
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Event on children object added
        /// </summary>
        /// <param name="notification">Notification associated to the event</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The event may occur more than one time
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
        }

        /// <summary>
        /// Event raised when new bulk objects has been added
        /// </summary>
        /// <param name="childObjectType">Child collection type</param>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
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

            // Menu item actions have no child types, so no object is ever attached.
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
            // Actions have no children, so the recursive flag has no effect here.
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

        /// <summary>
        /// Check if the given object is my parent
        /// </summary>
        /// <param name="user">The related user</param>
        /// <param name="parentObject">The parent to be checked</param>
        /// <returns>True if it is my parent</returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent means no parent filter, so every action qualifies.
            if (parentObject == null)
            {
                return true;
            }
            // An action belongs only to the menu item named in its own reference.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkMenuItem))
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
            // Tells the collection of the referenced menu item to include or drop this action.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkMenuItem));
        }

        /// <summary>
        /// Load data from the specified bulk dictionary
        /// </summary>
        /// <param name="bulkData">Dictionary of bulk data</param>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion DataObjectBase Implementation

        #region Public properties

        /// <summary>
        /// A new history collection is built on every read.
        /// </summary>
        public VisualFrameworkMenuItemActionHistories History
        {
            get
            {
                return Repository.Factory.CreateVisualFrameworkMenuItemActionHistories(Repository, this);
            }
        }

        /// <summary>
        /// Gets or sets VisualFrameworkActionID. Reference to the visual framework action performed by
        /// that menu item.
        /// The visual framework action
        /// </summary>
        public ObjectId VisualFrameworkActionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction); }
            internal set { SetValue(ObjectType.Properties.IDVisualFrameworkAction, value); }
        }

        /// <summary>
        /// Gets or sets VisualFrameworkAction. Reference to the visual framework action performed by
        /// that menu item.
        /// The visual framework action
        /// </summary>
        public VisualFrameworkAction VisualFrameworkAction
        {
            get
            {
                // The action reference is required: an empty value throws rather than returning
                // null.
                ObjectId objId = GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction);
                if (ObjectId.IsNullOrEmpty(objId))
                {
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkAction");
                }
                // The true argument asks for type consistency, so a derived action type can be
                // returned.
                return VisualFrameworkActions.GetOrSelect(Repository, objId, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDVisualFrameworkAction, value, "VisualFrameworkAction");
                // value is dereferenced for its Id, so this setter cannot clear the reference.
                SetValue(ObjectType.Properties.IDVisualFrameworkAction, value.Id);
            }
        }

        /// <summary>
        /// Gets or sets VisualFrameworkMenuItemID.
        /// Visual framework menu which contains this actions
        /// </summary>
        public ObjectId VisualFrameworkMenuItemID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkMenuItem); }
            internal set { SetValue(ObjectType.Properties.IDVisualFrameworkMenuItem, value); }
        }

        /// <summary>
        /// Gets or sets VisualFrameworkMenuItem.
        /// Visual framework menu which contains this actions
        /// </summary>
        public VisualFrameworkMenuItem VisualFrameworkMenuItem
        {
            get
            {
                ObjectId objId = GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkMenuItem);
                // The owning menu item is required; an action without one throws on read.
                if (ObjectId.IsNullOrEmpty(objId))
                {
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkMenuItem");
                }
                return VisualFrameworkMenuItems.GetOrSelect(Repository, objId, true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDVisualFrameworkMenuItem, value, "VisualFrameworkMenuItem");
                // The setter needs a non-null item, since its Id is read.
                SetValue(ObjectType.Properties.IDVisualFrameworkMenuItem, value.Id);
                // Moving the action to another item updates the affected item collections.
                OnObjectParentChanged(CurrentUser);
            }
        }

    #endregion Public properties

    #region Default values

        /// <summary>
        /// Filling default values
        /// </summary>
        /// <param name="data">Default data to be initialized</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        #endregion Default values

        #region ObjectDescriptor type

        /// <summary>
        /// Object type
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkMenuItemAction ObjectType = ObjectDescriptors.VisualFrameworkMenuItemAction;

        #endregion ObjectDescriptor type
    }
}
