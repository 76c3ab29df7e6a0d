using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using System;
using System.Collections;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Prototype of the DashboardCatalogPreferredRole public object.
    /// </summary>
    public class DashboardCatalogPreferredRole : DataObjectBase
    {   
        /// <summary>
        /// Initializes internal reference and children collection level fields and objects.
        /// </summary>
        protected internal DashboardCatalogPreferredRole() : base()
        {
        }

        /// <summary>
        /// Gets object descriptor of the object.
        /// </summary>
        /// <value>Type: ObjectDescriptor.</value>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;    
        }

		internal override int InitialCapacity
		{
			get
			{
				// Start size of the data store; four matches the three reference ids plus the
				// object id.
				return 4;
			}
		}


        /// <summary>
        /// Invalidates the raw data to prepare the instance to be moved from the cache to the garbage.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// Reads new data from library for a member or clears it for a delete operation.
        /// </summary>
        /// <param name="recursive">Check descendants</param>
        /// <param name="keepPrivateData">Discard referential changes.</param>
        /// <param name="invalidationType">Determines invalidation type.</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            
        }

        /// <summary>
        /// Frees child objects if they are set to null and RawData of child objects are unchanged
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }



		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Always returns false; this type has no children.
		/// </summary>
		internal override bool AddChildObject( DataObjectBase dataObject, bool initializeCollection )
		{
			ObjectDescriptor objType = dataObject.GetObjectType();

			return false;
		}


		/// <summary>
        /// Sends updated data to the server.
        /// </summary>
        /// <param name="recursive">Specifies whether or not to operate on all loaded members of the entire hierarchy</param>
        /// <param name="throwException">True if method should throw an exception in the event of an error and false otherwise</param>
        /// <param name="immediateCheckin">Performs immediate check in</param>
        /// <returns>True if operation succeeded and false otherwise</returns>
        internal override bool PerformUpdate( bool recursive, bool throwException, bool immediateCheckin )
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if ( !UpdateData( throwException, immediateCheckin ) )
                    {
                        return false;
                    }
                }
				
            }
            return true;
        }

		
		
        /// <summary>
        /// Check if passed parent user and parent object are possible parent combination of the object.
        /// </summary>
        /// <param name="user">System user on whose behalf the logic object is loaded</param>
        /// <param name="parentObject">Parent object of a library object</param>
        /// <returns>True if the parent object is null or is the object's parent and false otherwise</returns>
        internal override bool IsMyParent( UserDescriptor user, DataObjectBase parentObject )
        {
            if (parentObject == null)
            {
                return true;
            }
			
            // The catalog reference is read for the given user, so the same object can match a
            // different parent for another user.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user,ObjectType.Properties.IDProjectOrModel))
            {
                return true;
            }
			
			return false;
        }

        /// <summary>
        /// Called by the IDs library service when the parent of an object has been changed. 
        /// </summary>
        /// <param name="user">System user on whose behalf the logic object is loaded</param>
        internal override void OnObjectParentChanged( UserDescriptor user )
        {
			// The parent is taken from the catalog reference, so that value must be set before
			// this runs.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user,ObjectType.Properties.IDProjectOrModel));
		}

#region Data Load from Bulk
        internal override void LoadDataFromBulk( Dictionary<ObjectDescriptor, BulkLoadData> bulkData )
        {
        }

#endregion

#region History
		

        /// <summary>
        /// Gets an instance of the DashboardCatalogPreferredRoleHistories history object which tracks objects of the same type.
        /// </summary>
        public DashboardCatalogPreferredRoleHistories History
        {
            get
            {
                // A new history container is built on every access.
                return Repository.Factory.CreateDashboardCatalogPreferredRoleHistories(Repository, this);
            }
        }
#endregion
#region Object property getter/setter accessors

		#region DashboardCatalogID
		
        /// <summary>
        /// Gets or sets the value of the DashboardCatalogID property for DashboardCatalogPreferredRole object.
        /// </summary>
		/// <value>Type: ObjectId.</value>
		public ObjectId DashboardCatalogID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
				
			}
			// The id setter is internal and skips validation; public code changes the link through
			// the object property below.
			internal set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel, value);
			}
		}
		#endregion

		#region DashboardCatalog
		
		

		/// <summary>
		/// Returns related single DashboardCatalog object.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.DashboardCatalog DashboardCatalog
		{
			get
			{
                var id = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);
                // An unset reference throws instead of returning null; read DashboardCatalogID to
                // test it without throwing.
                if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DashboardCatalog");
				}

				return DashboardCatalogs.GetOrSelect(Repository, id);
				
			}
		    set
		    {
                // The object is validated before value.Id is read, and the parent change is
                // applied only after the new id is stored.
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "DashboardCatalog");
                SetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel, value.Id);
			    // Only the catalog reference moves the object to a new parent; changing the role
			    // or authorization object does not.
			    OnObjectParentChanged(CurrentUser);
		    }
    
		}
		#endregion

		#region AuthorizationObjectID
		
        /// <summary>
        /// Gets or sets the value of the AuthorizationObjectID property for DashboardCatalogPreferredRole object.
        /// </summary>
		/// <value>Type: ObjectId.</value>
		public ObjectId AuthorizationObjectID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
				
			}
			internal set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value);
			}
		}
		#endregion

		#region AuthorizationObject
		
		

		/// <summary>
		/// Returns related single AuthorizationObject object.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.AuthorizationObject AuthorizationObject
		{
			get
			{
                var id = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);
                // An unset authorization reference throws rather than returning null.
                if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
				}

				return AuthorizationObjects.GetOrSelect(Repository, id);
				
			}
		    set
		    {
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                SetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject, value.Id);
			    
		    }
    
		}
		#endregion

		#region DashboardCatalogRoleID
		
        /// <summary>
        /// Gets or sets the value of the DashboardCatalogRoleID property for DashboardCatalogPreferredRole object.
        /// </summary>
		/// <value>Type: ObjectId.</value>
		public ObjectId DashboardCatalogRoleID
		{
			get
			{
				return GetValue<ObjectId>(ObjectType.Properties.IDRole);
				
			}
			internal set
			{
				SetValue<ObjectId>(ObjectType.Properties.IDRole, value);
			}
		}
		#endregion

		#region DashboardCatalogRole
		
		

		/// <summary>
		/// Returns related single DashboardCatalogRole object.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.DashboardCatalogRole DashboardCatalogRole
		{
			get
			{
                var id = GetValue<ObjectId>(ObjectType.Properties.IDRole);
                // An unset role reference throws rather than returning null.
                if (ObjectId.IsNullOrEmpty(id))
				{
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "DashboardCatalogRole");
				}

				return DashboardCatalogRoles.GetOrSelect(Repository, id);
				
			}
		    set
		    {
                ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "DashboardCatalogRole");
                SetValue<ObjectId>(ObjectType.Properties.IDRole, value.Id);
			    
		    }
    
		}
		#endregion

#endregion

#region Object IOSchemaMember Initialization

        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
#endregion
        /// <summary>
        /// Object descriptor type for the DashboardCatalogPreferredRole object.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DashboardCatalogPreferredRole ObjectType = ObjectDescriptors.DashboardCatalogPreferredRole;
    }

    /// <summary>
    /// DashboardCatalogPreferredRoleHistories is a history container collection of DashboardCatalogPreferredRoleHistory objects.
    /// </summary>
    public class DashboardCatalogPreferredRoleHistories : HistoryCollectionBase< DashboardCatalogPreferredRoleHistory >
    {
        /// <summary>
        /// Creates instance of DashboardCatalogPreferredRole history object.
        /// </summary>
        /// <returns>DashboardCatalogPreferredRole history type object</returns>
        protected override DashboardCatalogPreferredRoleHistory CreateHistory()
        {
            return Repository.Factory.CreateDashboardCatalogPreferredRoleHistory(Repository, Parent);
        }
    }
}
