/*
 * Links one project task to one authorization object and stores nothing but the two ids. With no
 * child collections, its child-related overrides are empty or return false, and saving writes only
 * the record itself. The project task id is the parent key: IsMyParent and OnObjectParentChanged
 * read it, and the ProjectTask setter signals a parent change after storing it.
 * ProjectTaskUsers.Add fills ProjectTask from the collection's owning task, and
 * ProjectTask.ProjectTaskUsers loads these links by that task's upper-cased id.
 */
using System.Collections;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class represents an ORM object.
    /// </summary>
    public class ProjectTaskUser
        : DataObjectBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectTaskUser"/> class.
        /// </summary>
        protected internal ProjectTaskUser()
        {
        }

        #endregion Constructors

        #region Properties

        #region Public properties

        #endregion Public properties

        #region Internal properties

        /// <inheritdoc />
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get { return ObjectType; }
        }

        /// <inheritdoc />
        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get { return AllDescriptors; }
        }

        /// <inheritdoc />
        internal override int InitialCapacity
        {
            get
            {
                return 3;
            }
        }

        #endregion Internal properties

        #endregion Properties

        #region Methods

        #region Internal methods

        /// <inheritdoc />
        internal override void Cleanup()
        {
            // Only the raw column data needs invalidating, since there are no cached collections
            // to drop.
            RawData.Invalidate();
        }

        /// <inheritdoc />
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }


        /// <inheritdoc />
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <inheritdoc />
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        /// <inheritdoc />
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // This type has no child collections, so every object offered as a child is refused.
            return false;
        }

        /// <inheritdoc />
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid record is not saved and still reports success.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // Only new or checked-out records are written; there are no children to save
                    // afterwards.
                    if (!Update(throwException)) return false;
                }

            }
            return true;
        }

        /// <inheritdoc />
        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as matching any link record.
            if (parentObject == null) return true;

            // The candidate parent matches when its Id equals the stored project task id as read
            // for the given user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDProjectTaskProperty)) return true;

            return false;
        }

        /// <inheritdoc />
        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user)
        {
            // The project task id, as read for the given user, goes to ApplyParentChanges; the
            // ProjectTask setter calls this after storing the id.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDProjectTaskProperty));
        }

        #endregion Internal methods

        #region Public methods

        /// <summary>
        /// Gets the history records of this object.
        /// </summary>
        public ProjectTaskUserHistories History
        {
            get
            {
                // A new history collection is created on every read.
                return Repository.Factory.CreateProjectTaskUserHistories(Repository, this);
            }
        }

		/// <summary>
		/// Gets or sets the Unique user identifier of ProjectTask.
		/// </summary>
		public ObjectId ProjectTaskID 
		{
			get
			{
				return GetValue<ObjectId>(IDProjectTaskProperty);
			}
            internal set 
            {
				// The internal setter writes the id with neither validation nor a parent-change
				// call, unlike the ProjectTask setter.
				SetValue<ObjectId>(IDProjectTaskProperty, value); 
            }
		}

		/// <summary>
		/// Gets or sets the user who belongs to ProjectTask.
		/// </summary>
		public ProjectTask ProjectTask
		{
			get
			{
				ObjectId id = GetValue<ObjectId>(IDProjectTaskProperty);
				// Unlike ProjectTaskID, which simply returns the stored id, this getter throws
				// EmptyMemberPropertyException when the id is null or empty instead of returning
				// null.
				if (ObjectId.IsNullOrEmpty(id)) throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "ProjectTask");				
				return Metadata.Objects.ProjectTasks.GetOrSelect(Repository, id); 				
			}
			set
			{
				ValidateObjectPropertyValue(IDProjectTaskProperty, value, "ProjectTask");
				// Only the task's Id is stored. Parent handling then runs with the current user,
				// as it does for ProjectTask.IDProject.
				SetValue<ObjectId>(IDProjectTaskProperty, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}


		/// <summary>
		/// Gets or sets the Unique user identifier of AuthorizationObject.
		/// </summary>
		public ObjectId AuthorizationObjectID 
		{
			get
			{
				return GetValue<ObjectId>(IDAuthorizationObjectProperty);
			}
            internal set 
            {
				SetValue<ObjectId>(IDAuthorizationObjectProperty, value); 
            }
		}

		/// <summary>
		/// Gets or sets the user who belongs to AuthorizationObject.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				ObjectId id = GetValue<ObjectId>(IDAuthorizationObjectProperty);
				// As with ProjectTask, an empty id makes the getter throw rather than return null.
				if (ObjectId.IsNullOrEmpty(id)) throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");				
				return Metadata.Objects.AuthorizationObjects.GetOrSelect(Repository, id); 				
			}
			set
			{
				ValidateObjectPropertyValue(IDAuthorizationObjectProperty, value, "AuthorizationObject");
				// Only the Id is stored. Unlike the ProjectTask setter, changing this reference
				// signals no parent change.
				SetValue<ObjectId>(IDAuthorizationObjectProperty, value.Id);
			}
		}

        #endregion Public methods

        #region Methods - Initialize the default values

        /// <summary>
        /// Initializes a blank data for a new object.
        /// </summary>
        /// <param name="data">The data to be initialized.</param>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

        #endregion

        #endregion Methods

        #region Properties metadata

        #region Property IDProjectTaskProperty

        /// <summary>
        /// Unique user identifier of ProjectTask
        /// </summary>
        public static readonly PropertyDescriptor IDProjectTaskProperty =
            new PropertyDescriptor("IDProjectTask", 1, false, 0);

        #endregion Property IDProjectTaskProperty

        #region Property IDAuthorizationObjectProperty

        /// <summary>
        /// Unique user identifier of AuthorizationObject
        /// </summary>
        public static readonly PropertyDescriptor IDAuthorizationObjectProperty =
            new PropertyDescriptor("IDAuthorizationObject", 2, false, 0);

        #endregion Property IDAuthorizationObjectProperty

        #region ObjectType

        /// <summary>
        /// Descriptor of this object type.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType =
            new ObjectDescriptor("ProjectTaskUser", "ProjectTaskUser", IDProjectTaskProperty, null);

        #endregion ObjectType

        #region AllDescriptors

        /// <summary>
        /// The order in which PropertyDescriptors reports the two stored ids.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] 
        { IDProjectTaskProperty, IDAuthorizationObjectProperty };

        #endregion AllDescriptors

        #endregion Properties metadata
    }
}
