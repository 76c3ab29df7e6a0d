using System;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using System.Collections;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides information and functionality for ModelReplicationVariableSet objects
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [PersistableObject("ModelReplicationVariableSet", ClassType = PersistableObjectAttribute.ModelReplicationVariableSetClasstype)]
    public class ModelReplicationVariableSet : DataObjectBase
	{
		#region Constructors

        /// <summary>
        /// Used internally
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        protected internal ModelReplicationVariableSet()
		{}
		#endregion

		#region Properties

		#region SpecialProperties
		/// <summary>
		/// Value of IdentificationName
		/// </summary>
		public override string IdentificationName
		{
			get
			{
                return GetValue<string>(NameProperty);
			}
		}
        /// <summary>
        /// Value of ObjectTypeDescriptor
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }

        /// <summary>
        /// Value of PropertyDescriptors
        /// </summary>
        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }
		/// <summary>
		/// Value of NumberOfFields
		/// </summary>
		internal override int InitialCapacity
		{
			get
			{
				// Initial size of the raw data list; it must cover the highest property index, 5,
				// plus index 0.
				return 6;
			}
		}
		#endregion
        #region HistoryRelated
        /// <summary>
        /// Value of the History object to access the history of this object
        /// </summary>
        public ModelReplicationVariableSetHistories History
        {
            get
            {
                // A new history collection is built on every access.
                return Repository.Factory.CreateModelReplicationVariableSetHistories(this.Repository, this);
            }
        }
        #endregion
        #region Ownership
        /// <summary>
        /// Method is called to drop the reference to the object
        /// </summary>
        internal override void Cleanup()
        {
            // Drops the child collection so the next access to ModelReplicationVariables rebuilds
            // it from the server.
            _collModelReplicationVariables = null;
            RawData.Invalidate();
        }
        /// <summary>
        /// Invalidate the contents of the collections
        /// </summary>
        /// <param name="recursive">Should content in this object be invalidated as well</param>
        /// <param name="keepPrivateData">Keeps only the primary key data</param>
        /// <param name="invalidationType">Type of invalidation</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Only a collection that has already been loaded is invalidated; one never accessed is
            // left unbuilt.
            if (null != _collModelReplicationVariables)
            {
                _collModelReplicationVariables.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }
        /// <summary>
        /// Frees the collections that contain only lazy properties
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (null != _collModelReplicationVariables)
            {
                _collModelReplicationVariables.UnloadLazyProperties(true);
            }
        }
        #endregion

        #region ServerNotifications
        /// <summary>
        /// Event that notifies about added child object to the collection
        /// </summary>
        /// <param name="notification">Server notification</param>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // Only notifications for ModelReplicationVariable children are forwarded, and only
            // when the child collection is already loaded; otherwise the next load brings the
            // object in anyway.
            if (_collModelReplicationVariables != null && notification.ObjectType.ClassTypeEquals(ModelReplicationVariable.ObjectType))
            {
                _collModelReplicationVariables.OnObjectAdded(notification);
            }
        }
        #endregion

        #region Relationships
        /// <summary>
        /// Adds the object to its collection and removes from its old parent
        /// </summary>
        /// <param name="dataObject">Object to add as a child object</param>
        /// <param name="initializeCollection">If the collection should be initialized in order to add this object</param>
        /// <returns>True if object is added to the collection otherwise false</returns>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // The type check runs first. Going through the ModelReplicationVariables property
            // builds the collection when initializeCollection is true; when it is false and the
            // collection is unloaded, nothing is added and false is returned.
            return dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelReplicationVariable.ObjectType) && ((_collModelReplicationVariables != null || initializeCollection) && ModelReplicationVariables.Add(dataObject));
        }
        #endregion

        #region SaveMethods
        /// <summary>
        /// Updates the ModelReplicationVariableSet including the child objects that were already loaded into memory.
        /// See Also the function: Update(bool recursive)
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object saves nothing and still reports success.
            if (IsValid)
            {
                // Only checked-out or new objects are sent; unchanged objects skip straight to
                // their children.
                if (IsCheckedout || IsNew)
                {
                    // A failed own update stops here, so the children are not saved.
                    if (!Update(throwException))
                        return false;
                }
                if (recursive)
                {
                    // Only children already in memory are saved; an unloaded collection is skipped
                    // and not fetched.
                    if (null != _collModelReplicationVariables && !_collModelReplicationVariables.UpdateChilds(recursive, throwException))
                        return false;
                }
            }
            return true;
        }
        #endregion

		#region Attributes
		#region Property Name
        /// <summary>
        /// PropertyDescriptor for properties
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
		/// <summary>
		/// Value of Name
		/// </summary>
        public string Name
		{
			get
			{
                return GetValue<string>(NameProperty);
			}
			set
			{
                ValidatePropertyValue(NameProperty, value, "Name");
                SetValue(NameProperty, value);
			}
		}
		#endregion
		#region Property Description
        /// <summary>
        /// PropertyDescriptor for properties
        /// </summary>
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
		/// <summary>
		/// Value of Description
		/// </summary>
        public string Description
		{
			get
			{
                return GetValue<string>(DescriptionProperty);
			}
			set
			{
                ValidatePropertyValue(DescriptionProperty, value, "Description");
                SetValue(DescriptionProperty, value);
			}
		}
		#endregion
		#region Property UseExternalFile
        /// <summary>
        /// PropertyDescriptor for properties
        /// </summary>
        public static readonly PropertyDescriptor UseExternalFileProperty = new PropertyDescriptor("UseExternalFile", 3, false, 0);
		/// <summary>
		/// Value of UseExternalFile
		/// </summary>
        public bool UseExternalFile
		{
			get
			{
                return GetValue<bool>(UseExternalFileProperty);
			}
			set
			{
                ValidatePropertyValue(UseExternalFileProperty, value, "UseExternalFile");
                SetValue(UseExternalFileProperty, value);
			}
		}
		#endregion
		#region Property ExternalFilename
        /// <summary>
        /// PropertyDescriptor for properties
        /// </summary>
        public static readonly PropertyDescriptor ExternalFilenameProperty = new PropertyDescriptor("ExternalFilename", 4, true, 255);
		/// <summary>
		/// Value of ExternalFilename
		/// </summary>
        public string ExternalFilename
		{
			get
			{
                return GetValue<string>(ExternalFilenameProperty);
			}
			set
			{
                ValidatePropertyValue(ExternalFilenameProperty, value, "ExternalFilename");
                SetValue(ExternalFilenameProperty, value);
			}
		}
		#endregion
		#region Property IDModel
        /// <summary>
        /// PropertyDescriptor for properties
        /// </summary>
        public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 5, false, 0);
		/// <summary>
		/// Value of IDModel
		/// </summary>
        public ObjectId IDModel
		{
			get
			{
                return GetValue<ObjectId>(IDModelProperty);
			}
			set
			{
                ValidatePropertyValue(IDModelProperty, value, "IDModel");
                SetValue(IDModelProperty, value);
                // Changing IDModel moves the object under the new parent model right away.
                OnObjectParentChanged(CurrentUser);
			}
		}
        /// <summary>
        /// Defines whether this object is the parent object of IDModel
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // With no parent object given, any object counts as a child.
            if (parentObject == null) return true;
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelProperty)) return true;
            return false;
        }
        /// <summary>
        /// Event that notifies when parent id is changed
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelProperty));
        }
        /// <summary>
        /// Value of Model
        /// </summary>
        public Model Model
        {
            get
            {
                return Models.GetOrSelect(this.Repository,GetValue<ObjectId>(IDModelProperty));
            }
        }

		#endregion
        #region RelatedCollections
        /// <summary>
        /// Child collection holds the relevant ModelReplicationVariable objects
        /// </summary>
        private ModelReplicationVariables _collModelReplicationVariables;
        /// <summary>
        /// Value of ModelReplicationVariables
        /// </summary>
        public ModelReplicationVariables ModelReplicationVariables
        {
            get
            {
                // Built lazily on first access and cached in the field until Cleanup clears it.
                return EnsureInitialized(ref _collModelReplicationVariables, () =>
                                                {
                                                    ModelReplicationVariables collection = null;
                                                    // Without an id, null is returned and the collection
                                                    // stays unbuilt.
                                                    if (Id != null)
                                                    {
                                                        collection = Repository.Factory.CreateModelReplicationVariables(this, false);
                                                        // The filter value is the upper-cased text of the
                                                        // id, matching children by IDReplicationVariableSet.
                                                        collection.Init(ModelReplicationVariable.IDReplicationVariableSetProperty, Id.ToString().ToUpper());
                                                    }
                                                    return collection;
                                                });
            }
        }
        #endregion
		#endregion
		#endregion
        #region DataRoutines
		#region InitializerMethods
        /// <summary>
        /// Initializes the default values for the properties.
        /// Only happens if the property was not already set with another value.
        /// This method is either called when an object is loaded from database or when a new object is created.
        /// </summary>
        /// <param name="data">Raw data in database format</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Name defaults to an empty string and UseExternalFile to false; the nullable
            // Description and ExternalFilename are left unset.
            data[NameProperty.Index] = string.Empty;
            data[UseExternalFileProperty.Index] = default(bool);
        }

		#endregion
		#endregion

        #region TypeDescriptors
        /// <summary>
        /// Descriptor of the ModelReplicationVariableSet object type
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelReplicationVariableSet", "ModelReplicationVariableSet", IDModelProperty, null);

        /// <summary>
        /// All property descriptors of this object type
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { NameProperty, DescriptionProperty, UseExternalFileProperty, ExternalFilenameProperty, IDModelProperty };
        #endregion
    }
}
