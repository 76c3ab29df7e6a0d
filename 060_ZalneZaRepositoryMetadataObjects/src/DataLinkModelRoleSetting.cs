using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using DataLinkModelRoleSettingDescriptor = ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DataLinkModelRoleSetting;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// A setting value attached to a data link model role, with optional project content state.
	/// IDRole holds the parent role id and is used for parent checks.
	/// </summary>
	public class DataLinkModelRoleSetting : DataObjectBase
	{
		#region Properties

		public static readonly DataLinkModelRoleSettingDescriptor ObjectType = ObjectDescriptors.DataLinkModelRoleSetting;

		#endregion

		#region Constructors

		/// <summary>
		/// Default internal constructor.
		/// </summary>
		/// <remarks>Internal constructor to be used only from the factory.</remarks>
		protected internal DataLinkModelRoleSetting()
		{
		}

		#endregion

		#region Life cycle management

		/// <summary>
		/// Gets the object type.
		/// </summary>
		/// <returns>The object type.</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		/// <summary>
		///     Returns the initial capacity of the internally maintained array of member properties
		///     which is equal to the number of member properties of the DataObject type.
		/// </summary>
		internal override int InitialCapacity
		{
			// Must match the number of member properties of the type; the bulk data class uses the
			// same count of 7.
			get { return 7; }
		}

		/// <summary>
		///     Performs the cleanup work before the object instance is destroyed.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		/// <summary>
		/// Invalidates collections.
		/// </summary>
		/// <param name="recursive">Should the collections be recursively invalidated.</param>
		/// <param name="keepPrivateData">Should the private data of the collections be kept or discarded.</param>
		/// <param name="invalidationType">Type of invalidation that should be performed.</param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData,
	    InvalidationType invalidationType)
		{
		}

		/// <summary>
		///     Marks child properties, i.e. property values that internaly reference a DataObject
		///     as unchanged.
		///     When this method is called the property value that references another DataObject
		///     will not be returned when iterating over the ChildProperties and will not be included
		///     in the update chain.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// Child inserts are ignored apart from unwrapping the packet; this type keeps no child
			// collections.
			notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		///     Used for adding a child object.
		/// </summary>
		/// <param name="dataObject">The child object to add.</param>
		/// <param name="initializeCollection">Should the collection be initialized.</param>
		/// <returns>
		///     <b>True</b> if the <paramref name="dataObject" /> was a child of the object and has been added,
		///     <b>false</b> otherwise.
		/// </returns>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			// This type has no child collections, so no child object is ever added and the result
			// is always false.
			dataObject.GetObjectType();

			return false;
		}

		/// <summary>
		/// Writes data only when the object is valid and either checked out or new; any other state
		/// counts as success without a write. Returns false only when UpdateData fails.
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
			}

			return true;
		}

		#endregion

		#region Parent

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is accepted as a match.
			if (parentObject == null)
			{
				// This is defensive code since this should not happen.
				return true;
			}

			// The parent is matched by comparing its id with the IDRole value as seen by the given
			// user.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole))
			{
				return true;
			}

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Re-parents using the current IDRole value, so it must run after IDRole has been
			// stored.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDRole));
		}

		#endregion

	  internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		#region Custom section

		/// <summary>
		/// Gets the history of changes on the current DataLinkModelRoleSetting.
		/// </summary>
		/// <returns>The history of changes.</returns>
        public DataLinkModelRoleSettingHistories History
		{
			get
			{
                    return Repository.Factory.CreateDataLinkModelRoleSettingHistories(Repository, this);
			}
		}

        /// <summary>
        /// Gets or sets the idrole property.
        /// </summary>
        /// <value>The idrole property.</value>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.ReadOnlyPropertyException">Thrown if the property is read only.</exception>
        public ObjectId IDRole
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDRole);
            }
            set
            {
                // Validate, store, then re-parent; re-parenting reads the stored value, so this
                // order is required.
                ValidatePropertyValue(ObjectType.Properties.IDRole, value);
                SetValue(ObjectType.Properties.IDRole, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// Gets the member of given type with ID equal to the value of the idrole property.
        /// </summary>
        /// <value>The instance of the data link model role object to which the property point.</value>
        public DataLinkModelRole Role
        {
            get
            {
                // Resolves the role on every access; an empty IDRole gives null instead of an
                // exception.
                return DataLinkModelRoles.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDRole));
            }
        }

        /// <summary>
        /// Gets or sets the idsetting property.
        /// </summary>
        /// <value>The idsetting property.</value>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.ReadOnlyPropertyException">Thrown if the property is read only.</exception>
        public ObjectId SettingID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDSetting);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDSetting, value);
            }
        }

        /// <summary>
        /// Gets or sets the member of given type with ID equal to the value of the idsetting property.
        /// </summary>
        /// <value>The instance of the setting object to which the property point.</value>
        /// <exception cref="EmptyMemberPropertyException">Thrown if the idsetting property is not set.</exception>
        /// <exception cref="NoRightsOnObjectException">Thrown if the idsetting property point to an object on which the current principal has no <b>View</b> rights.
        /// Only thrown if the principal has no <b>ListIncludeView</b> rights on the referenced object type.</exception>
        public Setting Setting
        {
            get
            {
                ObjectId memberId = GetValue<ObjectId>(ObjectType.Properties.IDSetting);

                // Unlike Role and ProjectContent, an empty setting id throws instead of returning
                // null.
                if (ObjectId.IsNullOrEmpty(memberId))
                {
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Setting");
                }

                return Settings.GetOrSelect(Repository, memberId);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value);

                // value.Id is read without a null check, so a null Setting fails here unless
                // validation rejects it first.
                SetValue(ObjectType.Properties.IDSetting, value.Id);
            }
        }
        
        /// <summary>
        /// Gets or sets the value property.
        /// </summary>
        /// <value>The value property.</value>
        /// <exception cref="System.ArgumentNullException">Thrown if the value for a non-nullable type is set to <b>null</b>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if the property type is <b>string</b> and the specified value exceeds
        /// the <b>MaxLength</b> for the property, if specified.</exception>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.ReadOnlyPropertyException">Thrown if the property is read only.</exception>
        public string Value
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Value);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Value, value);
              
                SetValue(ObjectType.Properties.Value, value);
            }
        }      

        /// <summary>
        /// Gets or sets the contentidproject property.
        /// </summary>
        /// <value>The contentidproject property.</value>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.ReadOnlyPropertyException">Thrown if the property is read only.</exception>
        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the member of given type with ID equal to the value of the contentidproject property.
        /// </summary>
        /// <value>The instance of the projectcontent object to which the property point.</value>
        /// <exception cref="NoRightsOnObjectException">Thrown if the contentidproject property point to an object on which the current principal has no <b>View</b> rights.
        /// Only thrown if the principal has no <b>ListIncludeView</b> rights on the referenced object type.</exception>
        public ProjectContent ProjectContent
        {
            get
            {
            // A null or empty project content id gives null.
            return ProjectContents.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value);

                // Null is allowed and clears the reference by storing a null id.
                ObjectId id = value == null ? null : value.Id;
                SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }

        /// <summary>
        /// Gets or sets the projectcontentstate property.
        /// </summary>
        /// <value>The projectcontentstate property.</value>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if the specified value is out side the value range of the enumeration type.</exception>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.ReadOnlyPropertyException">Thrown if the property is read only.</exception>
        public ProjectContentState ProjectContentState
        {
            get
            {
            // Stored as int; the cast back does not check the value is a defined enum member.
            return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                // Validated and stored as the underlying int.
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int) value);
                
                SetValue(ObjectType.Properties.ProjectContentState, (int) value);
            }
        }

        /// <summary>
        /// Gets or sets the isprojectcontentprotected property.
        /// </summary>
        /// <value>The isprojectcontentprotected property.</value>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.ReadOnlyPropertyException">Thrown if the property is read only.</exception>
        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value);
                
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

		/// <summary>
		/// A new snapshot is built on every access and holds ProjectContent, resolved at that
		/// moment.
		/// </summary>
		internal override ContentObjectSetting ContentSetting
        {
            get
            {
                return new ContentObjectSetting(ProjectContent, ProjectContentState, IsProjectContentProtected);
            }
        }

		/// <summary>
		/// Fills non-nullable defaults that would otherwise stay unset: state 0 and not protected.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
                    // Used to initialize default values for properties with generic types, that are not Nullable<T> types
                    // and are not used in code so will not be initialized via code (from the ctor and/or OnInitialized method)

                    data[ObjectType.Properties.ProjectContentState.Index] = 0;
                    data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}

        #endregion
	}
}
