/*
 * Holds one stored record that ties a Reporting, an AuthorizationObject and a ReportingRole
 * together by their object ids, kept as raw property values of the ReportingPreferredRole
 * descriptor. Each link is exposed twice: as a raw ObjectId with an internal setter, and as a
 * resolved object whose getter throws on an empty id and otherwise looks the target up through
 * that type's collection GetOrSelect. IDProjectOrModel doubles as the parent link: IsMyParent
 * compares against it, and setting Reporting re-applies parent changes. The type accepts no child
 * objects, so its child, collection and bulk hooks do little or nothing, and PerformUpdate saves
 * only this record.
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
	/// Represents ReportingPreferredRole object.
	/// </summary>
	public class ReportingPreferredRole : DataObjectBase
	{
		/// <summary>
		/// Static property that gets a ReportingPreferredRole object descriptor. Useful when using metadata operations.
		/// </summary>
		public readonly static ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ReportingPreferredRole ObjectType = ObjectDescriptors.ReportingPreferredRole;
	

		
		/// <summary>
		/// For internal use.
		/// </summary>
		protected internal ReportingPreferredRole() 
		{
		}

		//****************************************************************/
		/// <summary>
		/// Gets the object type descriptor.
		/// </summary>
		/// <returns></returns>
		public override ObjectDescriptor GetObjectType()
		{
			// Returns the shared static descriptor, so every instance reports the same type
			// object.
			return ObjectType;
		}
		//***********************************************************************************/
		internal override int InitialCapacity
		{
			get { return 4; }
		}
		//***********************************************************************************/

		internal override void Cleanup()
		{
			// Only the raw property values are invalidated; this type keeps no child collections
			// that would need cleaning.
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
			// Only unwraps the notification's type packet; nothing is attached here, and
			// AddChildObject below refuses every child type anyway.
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
			// Every child is refused whatever its descriptor, so callers always get false.
			return false;
		}
		//***********************************************************************************/

		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			// Invalid objects, and valid ones that are neither checked out nor new, are skipped
			// but still report success; only a failing UpdateData yields false. The recursive flag
			// changes nothing because there are no children to update.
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
		  // A null parent counts as a match, so the check filters only when a concrete parent is
		  // given.
		  if (parentObject == null)
		  {
		    return true;
		  }
		  // The parent link is the IDProjectOrModel value read for the given user; a parent whose
		  // Id equals that stored value is accepted, any other is rejected.
		  if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
		  {
		    return true;
		  }
			return false;
		}
		//***********************************************************************************/

		
		internal override void OnObjectParentChanged(UserDescriptor user)
		{				
			
			// Hands the IDProjectOrModel value, read for the given user, to ApplyParentChanges,
			// since that property is the one IsMyParent treats as the parent link.
			ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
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
		public ReportingPreferredRoleHistories History
		{
			get 
			{
				// The factory is called on every read; no history collection is held by this
				// object.
				return Repository.Factory.CreateReportingPreferredRoleHistories(Repository, this);				
			}
			
		}
		//***********************************************************************************/

		
		public ZalneZa.Common.ObjectId ReportingID
		{
			get
			{
		
				// Reads the same IDProjectOrModel value that IsMyParent uses as the parent link.
				return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDProjectOrModel, value);
			}
		}
		//***********************************************************************************/
		
		public Reporting Reporting 
		{
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "Reporting");
				
				SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
				// The new id is stored first and OnObjectParentChanged runs after it, so the
				// parent change uses the new value; of the three object setters, only this one
				// touches the parent link.
				OnObjectParentChanged(CurrentUser);
			}
			get
			{				
				var objectId = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectOrModel);
	
				// An unset link throws rather than returning null; read ReportingID to test for an
				// empty link without an exception.
				if (ObjectId.IsNullOrEmpty(objectId))
				{
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "Reporting");
				}
				// Resolution is delegated to the Reportings collection together with this object's
				// repository.
				return Reportings.GetOrSelect(Repository, objectId);
			}
		}
		//***********************************************************************************/

		
		public ZalneZa.Common.ObjectId AuthorizationObjectID
		{
			get
			{
		
				return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDAuthorizationObject, value);
			}
		}
		//***********************************************************************************/
		
		public AuthorizationObject AuthorizationObject 
		{
			set
			{
				// Unlike Reporting, this setter stores the id without re-applying any parent
				// change.
				ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
				
				SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
			}
			get
			{				
				var objectId = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDAuthorizationObject);
	
				// Same rule as Reporting: a null or empty id throws instead of yielding null.
				if (ObjectId.IsNullOrEmpty(objectId))
				{
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
				}
				return AuthorizationObjects.GetOrSelect(Repository, objectId);
			}
		}
		//***********************************************************************************/

		
		public ZalneZa.Common.ObjectId ReportingRoleID
		{
			get
			{
		
				return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole);
			}
			internal set
			{
				SetValue(ObjectType.Properties.IDRole, value);
			}
		}
		//***********************************************************************************/
		
		public ReportingRole ReportingRole 
		{
			set
			{
				// Like AuthorizationObject, only the id is stored; the parent link stays on
				// IDProjectOrModel.
				ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "ReportingRole");
				
				SetValue(ObjectType.Properties.IDRole, value.Id);
			}
			get
			{				
				var objectId = GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole);
	
				if (ObjectId.IsNullOrEmpty(objectId))
				{
					throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "ReportingRole");
				}
				return ReportingRoles.GetOrSelect(Repository, objectId);
			}
		}
		//***********************************************************************************/

  internal override void InitializeDefaultValues(ArrayList data)
		{
		}
		
		
	}

	
}
