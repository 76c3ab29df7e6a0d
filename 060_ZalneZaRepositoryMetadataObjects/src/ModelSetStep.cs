namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Collections;
    using ZalneZa.Repository.Contracts.DataContracts;
    using Exceptions = ZalneZa.Repository.Metadata.Exceptions;
    /// <summary>
    /// An ordered step of a model set that can point to a project command and to a cube, dimension,
    /// hierarchy and property.
    /// </summary>
    public class ModelSetStep : DataObjectBase
    {
        protected internal ModelSetStep()
        {
        }

#region Property descriptors
        /// <summary>
        /// Describes the property Ordinal.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor OrdinalProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Ordinal", 1, false, 0);

        /// <summary>
        /// Describes the property IDModelSet.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelSetProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDModelSet", 2, false, 0);

        /// <summary>
        /// Describes the property IDProjectCommand.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor IDProjectCommandProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDProjectCommand", 3, true, 0);

        /// <summary>
        /// Describes the property MDXCube.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor MDXCubeProperty = new ZalneZa.Repository.Common.PropertyDescriptor("MDXCube", 4, true, 255);

        /// <summary>
        /// Describes the property MDXDimension.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor MDXDimensionProperty = new ZalneZa.Repository.Common.PropertyDescriptor("MDXDimension", 5, true, 255);

        /// <summary>
        /// Describes the property MDXHierarchy.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor MDXHierarchyProperty = new ZalneZa.Repository.Common.PropertyDescriptor("MDXHierarchy", 6, true, 255);

        /// <summary>
        /// Describes the property MDXProperty.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor MDXPropertyProperty = new ZalneZa.Repository.Common.PropertyDescriptor("MDXProperty", 7, true, 2000);

        /// <summary>
        /// Describes the property MDXElementSource.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor MDXElementSourceProperty = new ZalneZa.Repository.Common.PropertyDescriptor("MDXElementSource", 8, true, 0);

        /// <summary>
        /// Describes the object represented by this class.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.ObjectDescriptor ObjectType = new ZalneZa.Repository.Common.ObjectDescriptor("ModelSetStep", "ModelSetStep", IDModelSetProperty, null);

        /// <summary>
        /// The order here must match ordinals 1 to 8; Ordinal comes before IDModelSet, unlike in
        /// ModelSetMember.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor[] AllDescriptors = new ZalneZa.Repository.Common.PropertyDescriptor[]{ OrdinalProperty, IDModelSetProperty, IDProjectCommandProperty, MDXCubeProperty, MDXDimensionProperty, MDXHierarchyProperty, MDXPropertyProperty, MDXElementSourceProperty };
        
#endregion

#region Overriden methods
        /// <summary>
        /// Gets the object type descriptor.
        /// </summary>
        internal override ZalneZa.Repository.Common.ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ModelSetStep.ObjectType; }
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
            // Nine slots: the eight described properties plus the Id slot.
            get { return 9; }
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
            return false;
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written; anything else returns true.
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
        /// A null parent matches; any other parent matches only on its IDModelSet.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // no parent, use it as a parent
            if (parentObject == null)
                return true;
            //ModelSetStep should be used only in context of Model Set
            if (parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelSetProperty))
                return true;
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, IDModelSetProperty)); 
        }

#endregion

#region Properties
        /// <summary>
        /// Gets the ModelSetStepHistories of this DataObject.
        /// </summary>
        public ModelSetStepHistories History
        {
            get { return this.Repository.Factory.CreateModelSetStepHistories(this.Repository, this); }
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
        /// Gets or sets the value of property IDModelSet.
        /// </summary>
        public ZalneZa.Common.ObjectId IDModelSet
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(IDModelSetProperty);
            }
            // Setting the raw id also re-applies the parent, and it must do so after SetValue.
            set
            {
                this.ValidatePropertyValue(IDModelSetProperty, value, "IDModelSet");
                this.SetValue<ZalneZa.Common.ObjectId>(IDModelSetProperty, value);
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Gets the value of property IDModelSet.
        /// </summary>
        public ModelSet ModelSet
        {
            get
            {
                // Unlike ModelSetMember.ModelSet, an empty id yields null here instead of
                // throwing.
                return Objects.ModelSets.GetOrSelect(this.Repository,this.GetValue<ZalneZa.Common.ObjectId>(IDModelSetProperty));
            }
        }

        /// <summary>
        /// Gets the value of property IDProjectCommand.
        /// </summary>
        public ZalneZa.Common.ObjectId ProjectCommandID
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(IDProjectCommandProperty);
            }
            internal set
            {
                this.SetValue<ZalneZa.Common.ObjectId>(IDProjectCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of property IDProjectCommand.
        /// </summary>
        public ProjectCommand ProjectCommand
        {
            get
            {
                return Objects.ProjectCommands.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(IDProjectCommandProperty));
            }
            set
            {
                this.ValidateObjectPropertyValue(IDProjectCommandProperty, value, "ProjectCommand");
                // Null clears the link, because IDProjectCommand is declared as allowing null.
                ZalneZa.Common.ObjectId id = value != null ? value.Id : null;
                this.SetValue<ZalneZa.Common.ObjectId>(IDProjectCommandProperty, id);
            }
        }

        /// <summary>
        /// Gets or sets the value of property MDXCube.
        /// </summary>
        public string MDXCube
        {
            get
            {
                return this.GetValue<string>(MDXCubeProperty);
            }
            set
            {
                this.ValidatePropertyValue(MDXCubeProperty, value, "MDXCube");
                this.SetValue<string>(MDXCubeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of property MDXDimension.
        /// </summary>
        public string MDXDimension
        {
            get
            {
                return this.GetValue<string>(MDXDimensionProperty);
            }
            set
            {
                this.ValidatePropertyValue(MDXDimensionProperty, value, "MDXDimension");
                this.SetValue<string>(MDXDimensionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of property MDXHierarchy.
        /// </summary>
        public string MDXHierarchy
        {
            get
            {
                return this.GetValue<string>(MDXHierarchyProperty);
            }
            set
            {
                this.ValidatePropertyValue(MDXHierarchyProperty, value, "MDXHierarchy");
                this.SetValue<string>(MDXHierarchyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of property MDXProperty.
        /// </summary>
        public string MDXProperty
        {
            get
            {
                return this.GetValue<string>(MDXPropertyProperty);
            }
            set
            {
                this.ValidatePropertyValue(MDXPropertyProperty, value, "MDXProperty");
                this.SetValue<string>(MDXPropertyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of property MDXElementSource.
        /// </summary>
        public int? MDXElementSource
        {
            get
            {
                return this.GetValue<int?>(MDXElementSourceProperty);
            }
            set
            {
                // The value is validated as int but stored as int?, so null is allowed, since the
                // property is declared as allowing null.
                this.ValidatePropertyValue<int>(MDXElementSourceProperty, value, "MDXElementSource");
                this.SetValue<int?>(MDXElementSourceProperty, value);
            }
        }
#endregion

#region Implementation details
        /// <summary>
        /// Only Ordinal gets a default; every other property starts unset.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[OrdinalProperty.Index] = (int)0;
        }
#endregion
    }
}
