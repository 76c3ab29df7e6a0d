namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Repository.Metadata;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Common.Validation;
	using ZalneZa.Common;
	using ZalneZa.Common.Security;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Log;
	using ZalneZa.Repository.Common.Metadata.Generated;

    /// <summary>
    /// ApplicationBookingModule 
	/// All instances of the class ApplicationBookingModule represent an element in the repository
	/// data model. Each instance grants access to the raw repository data corresponding to
	/// this entity.
    /// All instances of objects deriving from DataObjectBase are good candidates for being
    /// cached by the repository, to avoid unnecessary object construction and to prevent multiple
    /// clients from getting different instances of the same object. ApplicationBookingModule
    /// objects are the normal example of such kind of objects.
    /// </summary>
    public class ApplicationBookingModule : DataObjectBase
    {
        #region Constructors

        /// <summary>
        /// Constructs a new instance of <see cref="ApplicationBookingModule"/>.
        /// </summary>
        protected internal ApplicationBookingModule()
            : base()
        {
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Gets the <see cref="ApplicationBookingModule"/> identification string.
        /// This string is mainly used to identify the object instance when there
        /// is no <see cref="LabelProperty"/> defined for the current object.
        /// </summary>
        /// <value>The <see cref="ApplicationBookingModule"/> identification string.</value>
        public override string IdentificationName
        {
             get
             {
                 // Name serves as the identification name, and defaults to an empty string on a
                 // new module.
                 return GetValue<string>(ObjectType.Properties.Name) ;
             }
        }

        /// <summary>
        /// Get the instance object type.
        /// </summary>
        /// <returns>The instance object type.</returns>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            // Capacity hint for the raw data list. The value 4 matches the Id, Name, Description
            // and IDProject fields that this class reads.
            get { return 4; }
        }

        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            dataObject.GetObjectType();

            // A module never accepts a child object, so this always returns false.
            return false;
        }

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
            }

            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is taken as a match, so this always returns true when no parent is
            // given.
            if (parentObject == null)
            {
                return true;
            }

            // A module's parent is the Project named by IDProject, read as seen by the given user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
        }

        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        #endregion

        #region Public Properties

        #region Navigation

        /// <summary>
        /// Gets the collection of historic versions of the current object.
        /// </summary>
        public ApplicationBookingModuleHistories History
        {
            get { return Repository.Factory.CreateApplicationBookingModuleHistories(Repository, this); }
        }

        #endregion // Navigation

        #region Properties
        /// <summary>
        /// Gets or sets the <see cref="Name"/> property.
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(ObjectType.Properties.Name); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue<string>(ObjectType.Properties.Name, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Description"/> property.
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(ObjectType.Properties.Description); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue<string>(ObjectType.Properties.Description, value);
            }
        }

        #region IDProject

        /// <summary>
        /// Gets or sets the IDProject property.
        /// </summary>
        public ObjectId IDProject
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }

            set
            {
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
                SetValue<ObjectId>(ObjectType.Properties.IDProject, value);
                // The parent link is re-applied after the new IDProject is stored, so a module
                // moved to another project follows it in the repository's parent links.
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the Project referenced by the IDProject property.
        /// </summary>
        public Project Project
        {
            // The project is looked up on every get. An empty id gives null.
            get { return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject)); }
        }

        #endregion // IDProject

        #endregion // Properties

        #endregion //Public Properties

        #region Object default values creation

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // Only Name gets a default. Description and IDProject are left as they are in the data
            // list.
            data[ObjectType.Properties.Name.Index] = string.Empty;
        }

        #endregion

        /// <value>
		/// Gets a reference to the repository object description for the <see cref="ApplicationBookingModule"/> type.
		/// </value>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationBookingModule ObjectType = ObjectDescriptors.ApplicationBookingModule;
    }
}
