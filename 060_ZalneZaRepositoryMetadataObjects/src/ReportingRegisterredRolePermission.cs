/*
 * Holds one stored record linking a ReportingRolePermission and a RegisterredApplication by their
 * object ids, kept as raw property values of the ReportingRegisterredRolePermission descriptor.
 * Each link is exposed as a raw ObjectId with an internal setter and as a resolved object whose
 * getter throws when the id is empty and otherwise looks it up through the matching collection's
 * GetOrSelect. IDRolePerm serves as the parent link, checked by IsMyParent and re-applied when
 * ReportingRolePermission is set. No child objects are accepted, so the child, collection and bulk
 * hooks do little or nothing, and PerformUpdate saves only this record.
 */
using System.Collections.Generic;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents ReportingRegisterredRolePermission object.
	/// </summary>
	public class ReportingRegisterredRolePermission : DataObjectBase
	{
		/// <summary>
		/// Static property that gets a ReportingRegisterredRolePermission object descriptor. Useful when using metadata operations.
		/// </summary>
		public readonly static ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingRegisterredRolePermission ObjectType = ObjectDescriptors.ReportingRegisterredRolePermission;
	

		
		/// <summary>
		/// For internal use.
		/// </summary>
		protected internal ReportingRegisterredRolePermission() 
		{
		}

		//****************************************************************/
		/// <summary>
		/// Gets the object type descriptor.
		/// </summary>
		/// <returns></returns>
		public override ObjectDescriptor GetObjectType()
		{
			// Returns the shared static descriptor, the same for every instance.
			return ObjectType;
		}
		//***********************************************************************************/
		internal override int InitialCapacity
		{
			get { return 3; }
		}
		//***********************************************************************************/

		internal override void Cleanup()
		{
			// Only the raw property values are invalidated, as there are no child collections.
			RawData.Invalidate();
		}
		//*************************************************************************/

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{

		}

		//***********************************************************************************/

		protected override void FreeChildUnchangedLazyProperties()
		{
			
		}

		//***********************************************************************************/

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// Only unwraps the type packet; AddChildObject below refuses every child, so nothing
			// is attached.
			notification.ObjectTypePacket.Unwrap();
		}
		//***********************************************************************************/

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}
		//***********************************************************************************/

		
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor objdesc = dataObject.GetObjectType();
			// Every child type is refused, so callers always get false.
			return false;
		}
		//***********************************************************************************/

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Skipped objects still report success; false comes only from a failing UpdateData,
			// and recursive has no children to act on.
			if (IsValid)
			{
				if (IsCheckedout == true || IsNew == true)
				{					
					if (UpdateData(throwException, immediateCheckin) == false)					
					{
						return false;
					}
				}
			}
			return true;
		}
		//***********************************************************************************/

		
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{			
		  // A null parent always matches, so filtering happens only when a concrete parent is
		  // given.
		  if (parentObject == null)
		  {
		    return true;
		  }
		  // The parent link here is IDRolePerm, read for the given user; a parent whose Id equals
		  // it is accepted.
		  if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDRolePerm))
		  {
		    return true;
		  }
			return false;
		}
		//***********************************************************************************/

		
		internal override void OnObjectParentChanged(UserDescriptor user)
		{				
			
			// Passes the IDRolePerm value read for the given user to ApplyParentChanges, matching
			// the property IsMyParent checks.
			ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDRolePerm));
		}
		//***********************************************************************************/

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
		{
			
		}
		//***********************************************************************************/

		//***********************************************************************************/
		/// <summary>
		/// History for this object.
		/// </summary>
		public ReportingRegisterredRolePermissionHistories History
		{
			get 
			{
				// The factory is called on every read; no history collection is kept on this
				// object.
				return Repository.Factory.CreateReportingRegisterredRolePermissionHistories(Repository, this);				
			}
			
		}
		//***********************************************************************************/

		
		public ZalneZa.Common.ObjectId ReportingRolePermissionID
		{
			get
			{
				// Reads the same IDRolePerm value that serves as the parent link.
				return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRolePerm);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDRolePerm, value);
			}
		}
		//***********************************************************************************/
		
		public ReportingRolePermission ReportingRolePermission 
		{
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDRolePerm, value, "IDRolePerm");
				
				SetValue(ObjectType.Properties.IDRolePerm, value.Id);
				// The id is stored before OnObjectParentChanged runs, so the parent change sees
				// the new value; this is the only object setter here that touches the parent link.
				OnObjectParentChanged(CurrentUser);
			}
			get
			{				
				var objectId = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRolePerm);
	
				// An empty link throws; read ReportingRolePermissionID to test for it without an
				// exception.
				if (ObjectId.IsNullOrEmpty(objectId))
				{
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingRolePermission");
				}
				return ReportingRolePermissions.GetOrSelect(Repository, objectId);
			}
		}
		//***********************************************************************************/

		
		public ZalneZa.Common.ObjectId RegisterredApplicationID
		{
			get
			{
		
				return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRegisterredApplication);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDRegisterredApplication, value);
			}
		}
		//***********************************************************************************/
		
		public RegisterredApplication RegisterredApplication 
		{
			set
			{
				// Unlike ReportingRolePermission, this setter stores the id and leaves the parent
				// link alone.
				ValidateObjectPropertyValue(ObjectType.Properties.IDRegisterredApplication, value, "RegisterredApplication");
				
				SetValue(ObjectType.Properties.IDRegisterredApplication, value.Id);
			}
			get
			{				
				var objectId = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRegisterredApplication);
	
				if (ObjectId.IsNullOrEmpty(objectId))
				{
					// Same rule as the other link: a null or empty id throws instead of yielding
					// null.
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "RegisterredApplication");
				}
				return RegisterredApplications.GetOrSelect(Repository, objectId);
			}
		}
		//***********************************************************************************/

  internal override void InitializeDefaultValues(ArrayList data)
		{
		}
		
		
	}

	
}
