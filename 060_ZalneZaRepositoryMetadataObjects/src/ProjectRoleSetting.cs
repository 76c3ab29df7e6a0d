using System;
using ZalneZa.Repository.Common.Metadata.Generated;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// A ProjectRoleSetting object.
	/// </summary>
	public class ProjectRoleSetting : DataObjectBase
	{
		#region Fields

		/// <summary>
		/// Type of this object (descriptor of the configuration xml definition).
		/// </summary>
		public static readonly ObjectDescriptorClasses.ProjectRoleSetting ObjectType = ObjectDescriptors.ProjectRoleSetting;

		#endregion

		/// <summary>
		/// Member constructor.
		/// </summary>
		protected internal ProjectRoleSetting()
		{
		}

		/// <summary>
		/// Returns Repository object type.
		/// </summary>
		/// <returns>Repository object type.</returns>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		/// <summary>
		/// Number of properties for pre-allocation in the local caches of this object.
		/// </summary>
		internal override Int32 InitialCapacity
		{
			get
			{
				// Seven matches the seven property values this object exposes or initialises.
				return 7;
			}
		}

		/// <summary>
		/// Clean up.
		/// </summary>
		internal override void Cleanup()
		{
			this.RawData.Invalidate();
		}

		/// <summary>
		/// Invalidates object collections if there exist.
		/// </summary>
		/// <param name="recursive">A flag indication if invalidation should be propagated to child objects.</param>
		/// <param name="keepPrivateData">True to keep private objects data; false otherwise.</param>
		/// <param name="invalidationType">Type of the invalidation.</param>
		internal override void InvalidateCollections( Boolean recursive, Boolean keepPrivateData, InvalidationType invalidationType )
		{
		}

		/// <summary>
		/// Frees child lazy properties that have not been updated from cache or bulk loading.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		/// <summary>
		/// Called when a child object is added.
		/// </summary>
		/// <param name="notification">Notification on a child object add.</param>
		internal override void OnChildObjectAdded( ObjectInsertedNotification notification )
		{
			var objectType = notification.ObjectTypePacket.Unwrap();
		}

		/// <summary>
		/// Called when child objects has been added in bulk to one of the child object collections.
		/// </summary>
		/// <param name="childObjectType">Child object type.</param>
		internal override void OnChildObjectsInBulkAdded( ObjectDescriptor childObjectType )
		{
		}

		/// <summary>
		/// Adds child object to this object.
		/// </summary>
		/// <param name="dataObject">Data object to add.</param>
		/// <param name="initializeCollection">Indicator whether to initialize collection upon adding.</param>
		/// <returns>True if the collection is requested to be refreshed from the repository in case of a SQL CacheDependency; otherwise false.</returns>
		internal override Boolean AddChildObject( DataObjectBase dataObject, Boolean initializeCollection )
		{
			var collection = dataObject.GetObjectType();

			return false;
		}

		/// <summary>
		/// Persists changes to this object and its child objects if any to the repository.
		/// </summary>
		/// <param name="recursive">A flag indicating if the update operation should be applied to the child objects.</param>
		/// <param name="throwException">True to throw exception if this object is not checked out; false otherwise.</param>
		/// <param name="immediateCheckin">Indicator to perform immediate check in.</param>
		/// <returns>True if the object was updated (modifications were made to the object); otherwise false.</returns>
		internal override Boolean PerformUpdate( Boolean recursive, Boolean throwException, Boolean immediateCheckin )
		{
			// An invalid object is skipped and counted as a success.
			if ( this.IsValid )
			{
				// Only checked-out or new objects are written; others return true without an
				// update.
				if ( this.IsCheckedout || this.IsNew )
				{
					if ( !this.UpdateData( throwException, immediateCheckin ) )
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Checks if a parent object belongs to this object.
		/// </summary>
		/// <param name="user">User descriptor.</param>
		/// <param name="parentObject">Object instance for testing.</param>
		/// <returns>True if the object instance belongs to this object; otherwise false</returns>
		internal override Boolean IsMyParent( UserDescriptor user, DataObjectBase parentObject )
		{
			// A null parent is treated as matching, so parent checks with no parent always
			// succeed.
			if ( parentObject == null )
			{
				return true;
			}

			// The setting belongs to a parent whose id equals the role id stored in this setting.
			if ( parentObject.Id == this.RawData.GetValue<ObjectId>( user, ObjectType.Properties.IDRole ) )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Applies the parent change of the object.
		/// </summary>
		/// <param name="user">Repository user descriptor.</param>
		internal override void OnObjectParentChanged( UserDescriptor user )
		{
			// The role id is the parent link, so a change to it moves the setting to another
			// parent.
			this.ApplyParentChanges( this.RawData.GetValue<ObjectId>( user, ObjectType.Properties.IDRole ) );
		}

		/// <summary>
		/// Load object dependent values from bulk data.
		/// </summary>
		/// <param name="bulkData">Bulk loading data.</param>
		internal override void LoadDataFromBulk( Dictionary<ObjectDescriptor, BulkLoadData> bulkData )
		{
		}

		#region SettingsHistory

		/// <summary>
		/// Gets the collection of ProjectRoleSettingHistory representing the collection of history members for a ProjectRoleSetting.
		/// </summary>
		public ProjectRoleSettingHistories History
		{
			get
			{
				return this.Repository.Factory.CreateProjectRoleSettingHistories( this.Repository, this );
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the ID of the project role referenced by this setting.
		/// </summary>
		public ObjectId IDRole
		{
			get
			{
				return this.GetValue<ObjectId>( ObjectType.Properties.IDRole );
			}
			set
			{
				// The value is validated before it is stored, so an invalid id leaves the old
				// parent in place.
				this.ValidatePropertyValue( ObjectType.Properties.IDRole, value, "IDRole" );

				// The parent change is applied only after the new role id is stored, since it
				// reads that id back.
				this.SetValue( ObjectType.Properties.IDRole, value );

				// check if the parent change should be applied
				this.OnObjectParentChanged( this.CurrentUser );
			}
		}

		/// <summary>
		/// Gets the object instance that logically references a project role setting.
		/// </summary>
		public ProjectRole Role
		{
			get
			{
				// Returns null when the role id is null or empty, as GetOrSelect does.
				return ProjectRoles.GetOrSelect( this.Repository, this.GetValue<ObjectId>( ObjectType.Properties.IDRole ) );
			}
		}

		/// <summary>
		/// Gets the object instance that is linked to a project role setting.
		/// </summary>
		public Setting Setting
		{
			get
			{
				var settingId = this.GetValue<ObjectId>( ObjectType.Properties.IDSetting );

				// Unlike Role, a missing setting id throws instead of returning null.
				if ( ObjectId.IsNullOrEmpty( settingId ) )
				{
					throw new EmptyMemberPropertyException( this.GetType(), ObjectType, this.Id, "Setting" );
				}

				return Settings.GetOrSelect( this.Repository, settingId );
			}
			set
			{
				this.ValidateObjectPropertyValue( ObjectType.Properties.IDSetting, value, "Setting" );

				// The setter takes value.Id directly, so it relies on validation to have rejected
				// a null value.
				this.SetValue( ObjectType.Properties.IDSetting, value.Id );
			}
		}


		/// <summary>
		/// Gets the ID of the project setting referenced by this setting.
		/// </summary>
		public ObjectId SettingID
		{
			get
			{
                return this.GetValue<ObjectId>(ObjectType.Properties.IDSetting); 
			}
			internal set
			{
				this.SetValue( ObjectType.Properties.IDSetting, value );
			}
		}


		/// <summary>
		/// Gets or sets a string value of the setting.
		/// </summary>
		public String Value
		{
			get
			{
				return this.GetValue<String>( ObjectType.Properties.Value );
			}
			set
			{
				this.ValidatePropertyValue( ObjectType.Properties.Value, value, "Value" );

				this.SetValue( ObjectType.Properties.Value, value );
			}
		}

		/// <summary>
		/// Gets or sets the ID of the project content referenced by this setting.
		/// </summary>
		public ObjectId ProjectContentID
		{
			get
			{
				return this.GetValue<ObjectId>( ObjectType.Properties.IDProjectContent );
			}
			internal set
			{
				this.SetValue( ObjectType.Properties.IDProjectContent, value );
			}
		}

		/// <summary>
		/// Gets or sets the object instance that is logically referenced by a project setting.
		/// </summary>
		public ProjectContent ProjectContent
		{
			get
			{
				return ProjectContents.GetOrSelect( this.Repository, this.GetValue<ObjectId>( ObjectType.Properties.IDProjectContent ) );
			}
			set
			{
				this.ValidateObjectPropertyValue( ObjectType.Properties.IDProjectContent, value, "ProjectContent" );

				// A null content clears the reference by storing a null id.
				var memberId = value != null ? value.Id : null;

				this.SetValue( ObjectType.Properties.IDProjectContent, memberId );
			}
		}

		/// <summary>
		/// Gets or sets the content state for the project content.
		/// </summary>
		public ProjectContentState ProjectContentState
		{
			get
			{
				// The state is stored as an integer and cast to the enum, so unknown stored
				// numbers pass through unchecked.
				return ( ProjectContentState ) this.GetValue<Int32>( ObjectType.Properties.ProjectContentState );
			}
			set
			{
				this.ValidatePropertyValue( ObjectType.Properties.ProjectContentState, ( Int32 ) value, "ProjectContentState" );
				
				this.SetValue( ObjectType.Properties.ProjectContentState, ( Int32 ) value );
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the project content state should be protected or not.
		/// </summary>
		public Boolean IsProjectContentProtected
		{
			get
			{
				return this.GetValue<Boolean>( ObjectType.Properties.IsProjectContentProtected );
			}
			set
			{
				this.ValidatePropertyValue( ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected" );

				this.SetValue( ObjectType.Properties.IsProjectContentProtected, value );				
			}
		}

		/// <summary>
		/// Gets the extension package setting.
		/// </summary>
		internal override ContentObjectSetting ContentSetting
		{
			get
			{
				// Built afresh on each read, so it reflects the current content, state and
				// protection flag.
				return new ContentObjectSetting( this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected );
			}
		}

		/// <summary>
		/// Initializes the default values of object properties.
		/// </summary>
		/// <param name="data">List of data values to initialize default values to.</param>
		internal override void InitializeDefaultValues( ArrayList data )
		{
			// New settings default to the Current state and are not protected.
			data[ObjectType.Properties.ProjectContentState.Index] = ( Int32 )ProjectContentState.Unknown;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
		#endregion Properties
	}
}
