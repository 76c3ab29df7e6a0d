using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Resources;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents the object type <see cref="ModelSubcubeStep"/>
    /// </summary>
    public class ModelSubcubeStep : DataObjectBase
    {
        #region descriptors
		/// <summary>
        /// Gets the unique type descriptor for the object
        /// </summary>
        internal override ZalneZa.Repository.Common.ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }

        /// <summary>
        /// Must list every descriptor whose Index is a slot in the raw data array.
        /// </summary>
        internal override ZalneZa.Repository.Common.PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }

        #endregion 


        #region constructors
        /// <summary>
        /// Create a new instance of the <see cref="ModelSubcubeStep"/> object
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected internal ModelSubcubeStep()
        {
        }
        #endregion constructors

        #region lifetime methods
        /// <summary>
        /// Gets the initial capacity for the object 
        /// </summary>
        internal override int InitialCapacity { get { return 7; } }

        internal override void Cleanup()
        {
            RawData.Invalidate();
        }
        #endregion

        #region collection invalidations

        /// <summary>
        /// Steps have no child collections, so there is nothing to invalidate.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        #endregion

        #region child events
        /// <summary>
        /// Frees all child objects 
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }
        
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }
       
        /// <summary>
        /// Steps own no child objects, so every add is refused.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }


        /// <summary>
        /// Saves this step only when it is valid and either checked out or new; otherwise it
        /// reports success without writing anything.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // make changes to this object persistent
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (Update(throwException) == false)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion 


        #region parent changed
        /// <summary>
        /// A null parent counts as a match. Otherwise the parent is compared with the
        /// IDModelSubcube value as this user sees it.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, IDModelSubcubeProperty))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Moves the step to the collection of the subcube its IDModelSubcube now points to.
            ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, IDModelSubcubeProperty));
        }
        #endregion
        /// <summary>
        /// Gets a List of all <see cref="ModelSubcubeStepHistory"/> entries for this object
        /// </summary>
        public ModelSubcubeStepHistories History
        {
            get
            {
                return Repository.Factory.CreateModelSubcubeStepHistories(Repository, this);
            }
        }

        #region properties
		/// <summary>
        /// Gets or sets the Ordinal
        /// </summary>
        public int Ordinal
        {
            get
            {
                return GetValue<int>(OrdinalProperty);
            }
            set
            {
                ValidatePropertyValue(OrdinalProperty, value, "Ordinal");
                SetValue(OrdinalProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the IDModelSubcube
        /// </summary>
        public ObjectId IDModelSubcube
        {
            get
            {
                return GetValue<ObjectId>(IDModelSubcubeProperty);
            }
            set
            {
                ValidatePropertyValue(IDModelSubcubeProperty, value, "IDModelSubcube");
                SetValue(IDModelSubcubeProperty, value);
                // Must run after SetValue so the move uses the new subcube id.
                OnObjectParentChanged(CurrentUser);
            }
        }
        /// <summary>
        /// Returns an object reference to the <see cref="ModelSubcube"/> instance the property <see cref="IDModelSubcube"/> references<br/>
        /// Again, the object will be attached to its owning collection if the property was not initialized
        /// </summary>
        public ModelSubcube ModelSubcube 
        {
            get
            {
                // Returns null when IDModelSubcube is null or empty.
                return ModelSubcubes.GetOrSelect(Repository, GetValue<ObjectId>(IDModelSubcubeProperty));
            }
        }

        /// <summary>
        /// Gets or sets the IDProjectCommand
        /// </summary>
        public ObjectId ProjectCommandID
        {
            get
            {
                return GetValue<ObjectId>(IDProjectCommandProperty);
            }
            // The setter is internal and skips validation; the public way to change the link is
            // the ProjectCommand setter.
            internal set
            {
                SetValue(IDProjectCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the object reference to the <see cref="ProjectCommand"/> instance the property <see cref="ProjectCommandID"/> references
        /// </summary>
        /// <exception cref="ObjectReferenceIsNullException">If assigned null or if the assigned object does not exist anymore and the object is operating in an interactive (offline or online) application status</exception> 
        /// <exception cref="PropertyCanNotBeSetException">Resulting empty when object is operating in an interactive (offline or online) application status</exception> 
        /// <exception cref="DeletedObjectCanNotBeModifiedException">Cannot change property on an object that has been deleated</exception>
        /// <exception cref="CheckedInObjectCanNotBeModifiedException">Cannot change property on a checked in object</exception>
        /// <exception cref="CheckedOutByAnotherUserException">Cannot change property on an object that has checked out by another user</exception>
        public ProjectCommand ProjectCommand
        {
            get
            {
                return ProjectCommands.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectCommandProperty));
            }
            set
            {
                ValidateObjectPropertyValue(IDProjectCommandProperty, value, "ProjectCommand");
                // Null is passed on as a null id, which clears the optional reference, provided
                // validation accepts it.
                ObjectId id = value != null ? value.Id : null;
                SetValue(IDProjectCommandProperty, id);
            }
        }

        /// <summary>
        /// Gets or sets the MDXElementColumnSource
        /// </summary>
        public string MDXElementColumnSource
        {
            get
            {
                return GetValue<string>(MDXElementColumnSourceProperty);
            }
            set
            {
                ValidatePropertyValue(MDXElementColumnSourceProperty, value, "MDXElementColumnSource");
                SetValue(MDXElementColumnSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the MDXElementRowSource
        /// </summary>
        public string MDXElementRowSource
        {
            get
            {
                return GetValue<string>(MDXElementRowSourceProperty);
            }
            set
            {
                ValidatePropertyValue(MDXElementRowSourceProperty, value, "MDXElementRowSource");
                SetValue(MDXElementRowSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the MDXSlicerMap
        /// </summary>
        public string MDXSlicerMap
        {
            get
            {
                return GetValue<string>(MDXSlicerMapProperty);
            }
            set
            {
                ValidatePropertyValue(MDXSlicerMapProperty, value, "MDXSlicerMap");
                SetValue(MDXSlicerMapProperty, value);
            }
        }
        #endregion


        #region property descriptors
		/// <summary>
        /// Represents the descriptor for the Ordinal property
        /// </summary>
        public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 1, false, 0);
        /// <summary>
        /// Represents the descriptor for the IDModelSubcube property
        /// </summary>
        public static readonly PropertyDescriptor IDModelSubcubeProperty = new PropertyDescriptor("IDModelSubcube", 2, false, 0);
        /// <summary>
        /// Represents the descriptor for the IDProjectCommand property
        /// </summary>
        public static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 3, true, 0);
        /// <summary>
        /// Represents the descriptor for the MDXElementColumnSource property
        /// </summary>
        public static readonly PropertyDescriptor MDXElementColumnSourceProperty = new PropertyDescriptor("MDXElementColumnSource", 4, true, 255);
        /// <summary>
        /// Represents the descriptor for the MDXElementRowSource property
        /// </summary>
        public static readonly PropertyDescriptor MDXElementRowSourceProperty = new PropertyDescriptor("MDXElementRowSource", 5, true, 255);
        /// <summary>
        /// Represents the descriptor for the MDXSlicerMap property
        /// </summary>
        public static readonly PropertyDescriptor MDXSlicerMapProperty = new PropertyDescriptor("MDXSlicerMap", 6, true, 2000);
        #endregion

        #region descriptor fields 
        /// <summary>
        /// Represents the list of all <see cref="PropertyDescriptor"/> of this class 
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] 
		{ 
	        OrdinalProperty
            , IDModelSubcubeProperty
            , IDProjectCommandProperty
            , MDXElementColumnSourceProperty
            , MDXElementRowSourceProperty
            , MDXSlicerMapProperty
        };

        /// <summary>
        /// Represents the values of the object type descriptor
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor( "ModelSubcubeStep", "ModelSubcubeStep", IDModelSubcubeProperty, null);
        #endregion descriptor fields

        #region default values
        /// <summary>
        /// Only Ordinal has a default; the other slots keep whatever the data array already holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[OrdinalProperty.Index] = 0;
        }

        #endregion

    }
}
