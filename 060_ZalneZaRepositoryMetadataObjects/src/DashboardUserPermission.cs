using System;
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// <see cref="DashboardUserPermission" /> data object class.
	/// <para>
	/// Parent object: None.
	/// </para>
	/// </summary>
	
	[Serializable]
	
	public class DashboardUserPermission : DataObjectBase
	{
		#region Constructors
	
		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal DashboardUserPermission() { }

		/// <summary>
		/// Static constructor.
		/// </summary>
		static DashboardUserPermission()
		{
			// Every instance shares this single descriptor, and the type's property accessors
			// depend on it.
			ObjectType = ObjectDescriptors.DashboardUserPermission;
		}

		/// <summary>
		/// Object type descriptor.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardUserPermission ObjectType;
	
		#endregion  // Constructors

		#region Helpers

		/// <summary>
		/// Gets object type descriptor.
		/// </summary>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			// The raw data presumably holds four values, the id plus the three reference
			// properties.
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


/// <summary>
/// No child types exist, so this notification only unwraps its packet and otherwise does nothing.
/// </summary>
internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
{
    ObjectDescriptorPacket childPacket = notification.ObjectTypePacket.Unwrap();
}


		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Always returns false because a permission accepts no children of any type.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
            ObjectDescriptor childObjectType = dataObject.GetObjectType();
			return false;
		}

		/// <summary>
		/// Only new or checked-out objects are written. An invalid object, or one that is neither
		/// new nor checked out, reports success without writing anything.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					// A failed write is passed back as false, which applies only when
					// throwException does not make UpdateData throw first.
					if (!UpdateData(throwException, immediateCheckin))
						return false;
				}

	
			}

			return true;
		}

		/// <summary>
		/// The parent is matched by the IDFolderOrDashboard value as seen by the given user. A null
		/// parent always counts as a match.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
				return true;

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, DashboardUserPermission.ObjectType.Properties.IDFolderOrDashboard))
				return true;
		

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, DashboardUserPermission.ObjectType.Properties.IDFolderOrDashboard));
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

        #endregion

        #region History




		/// <summary>
		/// Gets the reference to the object with audit changes collected for the current object in the current repository.
		/// </summary>
		public DashboardUserPermissionHistories History
		{
			get
			{
				return Repository.Factory.CreateDashboardUserPermissionHistories(Repository, this);
			}
		}

        #endregion
   
#region Members/Data





 
        

        /// <summary>
        /// Gets or sets the value of the IDFolderOrDashboard property.
        /// </summary>
        public ObjectId DashboardID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (ObjectId)GetValue(DashboardUserPermission.ObjectType.Properties.IDFolderOrDashboard); }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { SetValue(DashboardUserPermission.ObjectType.Properties.IDFolderOrDashboard, value); }
        }

        /// <summary>
        /// Gets the value of the IDFolderOrDashboard property as a <see cref="Dashboard"/> object from the repository.
        /// <para>
        /// The object corresponding to the required Dashboard woud be returned even if it had not existed before.
        /// </para>
        /// </summary>
        public Dashboard Dashboard
        {
            get
			{
				// An empty reference throws instead of returning null, so callers should check
				// DashboardID first when the value may not be set.
				var id = GetValue<ObjectId>(DashboardUserPermission.ObjectType.Properties.IDFolderOrDashboard);

				if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "Dashboard");

				// The type check is always on, so an id that points at an object of another type
				// is not returned as a Dashboard.
				return Dashboards.GetOrSelect(Repository, id, true);
			}
			set
			{
				// The value is validated before anything is written. After the id is stored, the
				// parent links are realigned for the current user so that the object moves under
				// the new dashboard.
				ValidateObjectPropertyValue(ObjectType.Properties.IDFolderOrDashboard, value, "Dashboard");
				SetValue(DashboardUserPermission.ObjectType.Properties.IDFolderOrDashboard, value.Id);

                OnObjectParentChanged(CurrentUser);

			}
        }
 
        

        /// <summary>
        /// Gets or sets the value of the IDAuthorizationObject property.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (ObjectId)GetValue(DashboardUserPermission.ObjectType.Properties.IDAuthorizationObject); }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { SetValue(DashboardUserPermission.ObjectType.Properties.IDAuthorizationObject, value); }
        }

        /// <summary>
        /// Gets the value of the IDAuthorizationObject property as a <see cref="AuthorizationObject"/> object from the repository.
        /// <para>
        /// The object corresponding to the required AuthorizationObject woud be returned even if it had not existed before.
        /// </para>
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
			{
				var id = GetValue<ObjectId>(DashboardUserPermission.ObjectType.Properties.IDAuthorizationObject);

				// Throws when no authorization object is set, in the same way as the Dashboard
				// property.
				if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "AuthorizationObject");

				return AuthorizationObjects.GetOrSelect(Repository, id, true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				// Unlike the Dashboard setter, this one does not touch the parent links, because
				// the authorization object is not the parent.
				SetValue(DashboardUserPermission.ObjectType.Properties.IDAuthorizationObject, value.Id);

			}
        }
 
        

        /// <summary>
        /// Gets or sets the value of the IDPermission property.
        /// </summary>
        public ObjectId PermissionID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (ObjectId)GetValue(DashboardUserPermission.ObjectType.Properties.IDPermission); }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { SetValue(DashboardUserPermission.ObjectType.Properties.IDPermission, value); }
        }

        /// <summary>
        /// Gets the value of the IDPermission property as a <see cref="Permission"/> object from the repository.
        /// <para>
        /// The object corresponding to the required Permission woud be returned even if it had not existed before.
        /// </para>
        /// </summary>
        public Permission Permission
        {
            get
			{
				var id = GetValue<ObjectId>(DashboardUserPermission.ObjectType.Properties.IDPermission);

				// Throws when no permission is set, in the same way as the other reference
				// properties.
				if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "Permission");

				return Permissions.GetOrSelect(Repository, id, true);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
				SetValue(DashboardUserPermission.ObjectType.Properties.IDPermission, value.Id);

			}
        }
 






		#endregion 


internal override void InitializeDefaultValues(ArrayList data)
{
}

	}
}
