namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using ZalneZa.Repository.Contracts.DataContracts;
    using Exceptions = ZalneZa.Repository.Metadata.Exceptions;
    /// <summary>
    /// A named member of a model set; IDModelSet is both its parent link and the key its
    /// ObjectDescriptor uses to tie it to the owning set.
    /// </summary>
    public class ModelSetMember : DataObjectBase
    {
        protected internal ModelSetMember()
        {
        }

#region Property descriptors
        /// <summary>
        /// Describes the property IDModelSet.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelSetProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDModelSet", 1, false, 0);

        /// <summary>
        /// Describes the property Ordinal.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor OrdinalProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Ordinal", 2, false, 0);

        /// <summary>
        /// Describes the property Name.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor NameProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Name", 3, false, 71);

        /// <summary>
        /// Describes the object represented by this class.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.ObjectDescriptor ObjectType = new ZalneZa.Repository.Common.ObjectDescriptor("ModelSetMember", "ModelSetMember", IDModelSetProperty, null);

        /// <summary>
        /// The order here must match the ordinals 1 to 3 given to the descriptors above.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor[] AllDescriptors = new ZalneZa.Repository.Common.PropertyDescriptor[]{ IDModelSetProperty, OrdinalProperty, NameProperty };
        
#endregion

#region Overriden methods
        /// <summary>
        /// Gets the name that can be used to identiify this instance of a business object.
        /// </summary>
        public override string IdentificationName
        {
            get { return this.GetValue<string>(NameProperty); }
        }

        /// <summary>
        /// Gets the object type descriptor.
        /// </summary>
        internal override ZalneZa.Repository.Common.ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ModelSetMember.ObjectType; }
        }

        /// <summary>
        /// Gets the property descriptors.
        /// </summary>
        internal override ZalneZa.Repository.Common.PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        /// <summary>
        /// Gets the initial capacity for the raw data storage arrayList.
        /// </summary>
        internal override int InitialCapacity
        {
            // Four slots: the three described properties plus the Id slot that
            // DataObjectBase.IdProperty.Index points to.
            get { return 4; }
        }

        /// <summary>
        /// Releases the managed and unmanaged resources of this business object.
        /// </summary>
        internal override void Cleanup()
        {
            this.RawData.Invalidate();
        }

        /// <summary>
        /// Invalidates child object collections for this object instance.
        /// </summary>
        /// <param name="recursive">if set to <c>true</c> the collection invalidation is recursive for all child objects, otherwise only the collection on this instance is invalidated.</param>
        /// <param name="keepPrivateData">if set to <c>true</c> the private data of this instance is kept, otherwise it is discarded.</param>
        /// <param name="invalidationType"> Specifies to the object which types of changes should be invalidated.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Not implemented because there are no collections
        }

        /// <summary>
        /// Frees existing values for unmodified lazy properties in child objects managed by this instance.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            // Not implemented as there are no lazy properties                
        }

        internal override void OnChildObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {

        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // A member has no child objects, so it never accepts one.
            return false;
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written; anything else counts as
        /// success without touching the store.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    //update any local changes to the database
                    if (!this.Update(throwException))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A null parent counts as a match; any other parent matches only when its Id equals the
        /// stored IDModelSet as seen by the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // no parent, use it as a parent
            if (parentObject == null)
                return true;
            //ModelSetMember should be used only in context of Model Set
            if (parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelSetProperty))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Re-reads IDModelSet as the user sees it, so the parent link follows the latest value
            // written to it.
            this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelSetProperty)); 
        }

#endregion

#region Properties
        /// <summary>
        /// Gets the ModelSetMemberHistories of this DataObject.
        /// </summary>
        public ModelSetMemberHistories History
        {
            get { return this.Repository.Factory.CreateModelSetMemberHistories(this.Repository, this); }
        }

        /// <summary>
        /// Gets the value of property IDModelSet.
        /// </summary>
        public ZalneZa.Common.ObjectId ModelSetID
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(IDModelSetProperty);
            }
            internal set
            {
                this.SetValue<ZalneZa.Common.ObjectId>(IDModelSetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of property IDModelSet.
        /// </summary>
		/// <exception cref="ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException">Thrown when ModelSetID is null or empty.</exception>
        public ModelSet ModelSet
        {
            get
            {
                // An empty IDModelSet raises EmptyMemberPropertyException rather than returning
                // null, unlike ModelSetStep.ModelSet.
                ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(IDModelSetProperty);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(this.GetType(), ObjectType, this.Id, "ModelSet");
                return Objects.ModelSets.GetOrSelect(this.Repository, id);
            }
            set
            {
                // Validation runs before the Id is read, so a rejected value never reaches
                // SetValue.
                this.ValidateObjectPropertyValue(IDModelSetProperty, value, "ModelSet");
                this.SetValue<ZalneZa.Common.ObjectId>(IDModelSetProperty, value.Id);
                // Must come after SetValue, because it reads IDModelSet back to apply the new
                // parent.
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Gets or sets the value of property Ordinal.
        /// </summary>
        public int Ordinal
        {
            get
            {
                return this.GetValue<int>(OrdinalProperty);
            }
            set
            {
                this.ValidatePropertyValue<int>(OrdinalProperty, value, "Ordinal");
                this.SetValue<int>(OrdinalProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of property Name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.GetValue<string>(NameProperty);
            }
            set
            {
                this.ValidatePropertyValue(NameProperty, value, "Name");
                this.SetValue<string>(NameProperty, value);
            }
        }
#endregion

#region Implementation details
        /// <summary>
        /// Name starts as an empty string and not null, and Ordinal as 0; IDModelSet gets no
        /// default and is set only through the ModelSet property.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[OrdinalProperty.Index] = (int)0;
            data[NameProperty.Index] = string.Empty;
        }
#endregion
    }
}
