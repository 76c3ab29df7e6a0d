//*******************************************************************************************************
// SsoCustomGroupManualGroup.cs
// This is a generated file for SsoCustomGroupManualGroup Entity Type
// Generation Date: 01/27/2014 16:51:30
// Please do not modify since all changes will be lost when code is regenerated.
// In order to modify the behavior of this type use a partial class and subscribe to type events. 

/////////////////////////////////////////////////////////////////////////////////////
using System;
using System.Collections;
 
using ZalneZa.Repository.Resources; 
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common.Collections;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Collections.Generic;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Common;
using System.Linq;




namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// SsoCustomGroupManualGroup links an SsoCustomGroup, stored in IDCustomGroup, to an
	/// SsoManualGroup, stored in IDManualGroup, and either referenced object counts as its parent.
	/// It has no child collection, so the collection-related overrides do nothing and updates never
	/// recurse. Setting either reference stores the id and then re-applies both parent ids. On
	/// check-in, an SsoMemberToGroupAuditor is handed to AuditNonSoa before the base check-in runs.
	/// The explicit audit interface presents the custom group as the member and the manual group as
	/// the group, and it reports previous values through RawData.CheckValueChanged.
	/// </summary>
	public class SsoCustomGroupManualGroup : DataObjectBase, Audit.ISsoMemberGroupAudit
	{
		// Readonly properties as ObjectType and collection abilities
		
		public static readonly ObjectDescriptorClasses.SsoCustomGroupManualGroup ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoCustomGroupManualGroup;
		
		
		/// <summary>
		/// Gets the ssoCustomGroupManualGroups history.
		/// 
		/// </summary>
		public SsoCustomGroupManualGroupHistories History	
		{
    		get 
    		{
		        // Each read asks the factory for a history object; nothing is cached here.
		        return Repository.Factory.CreateSsoCustomGroupManualGroupHistories(Repository, this);
    		}
    	}
	    

		#region Constructors

				    
		// This constructor should be used when the object is deleted or loaded from database.
        protected internal SsoCustomGroupManualGroup()
		{		
		}		

		#endregion

		#region ObjectType

		public override ObjectDescriptor GetObjectType()
		{ 
			return ObjectType; 
		}

		internal override int InitialCapacity
		{
			get { return 3; } 
		}

		#endregion

		#region State Manipulation

		/// <summary>
		/// With no collections to drop, only the raw field data is invalidated.
		/// </summary>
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

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
			
		}			
		
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{			
		}
		
		/// <summary>
		/// Always returns false: this type accepts no child objects.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			dataObject.GetObjectType();

			
			return false;
		}

		/// <summary>
		/// Only this object's own data can be saved, because recursive has no children to reach. An
		/// invalid object returns true without saving.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if( IsValid )
			{			
				if (IsCheckedout || IsNew)
				{
					if( !UpdateData(throwException, immediateCheckin) )
						return false;
				}									
				
			}
			
			return true;        		
		}
						
		/// <summary>
		/// A null parent matches. Otherwise the parent matches when its id equals either the
		/// custom-group id or the manual-group id read for the user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject==null)
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDCustomGroup))
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDManualGroup))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Both parent ids are applied, custom group first and then manual group, so a change to
		/// either reference updates both links.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			
			ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDCustomGroup));
			ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDManualGroup));
		}

		#endregion 
		
		#region Private Members

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

		#endregion

		#region Object Properties					
        
        public ObjectId SsoCustomGroupID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDCustomGroup); }
            internal set { this.SetValue(ObjectType.Properties.IDCustomGroup, value); }
        }
        
        /// <summary>
        /// The getter throws EmptyMemberPropertyException when the id is null or empty. The setter
        /// validates, stores value.Id, and then re-applies the parent links.
        /// </summary>
        public SsoCustomGroup SsoCustomGroup
		{
			get
			{ 
				ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDCustomGroup);

                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoCustomGroup");

                return SsoCustomGroups.GetOrSelect(Repository, id);
			}
		    set
			{			    
                ValidateObjectPropertyValue(ObjectType.Properties.IDCustomGroup, value, "SsoCustomGroup");

                this.SetValue(ObjectType.Properties.IDCustomGroup, value.Id);
                OnObjectParentChanged(CurrentUser);
			}
		}

        public ObjectId SsoManualGroupID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDManualGroup); }
            internal set { this.SetValue(ObjectType.Properties.IDManualGroup, value); }
        }
        
        /// <summary>
        /// Same pattern as SsoCustomGroup, but for IDManualGroup resolved through SsoManualGroups.
        /// </summary>
        public SsoManualGroup SsoManualGroup
		{
			get
			{ 
				ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDManualGroup);

                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoManualGroup");

                return SsoManualGroups.GetOrSelect(Repository, id);
			}
		    set
			{			    
                ValidateObjectPropertyValue(ObjectType.Properties.IDManualGroup, value, "SsoManualGroup");

                this.SetValue(ObjectType.Properties.IDManualGroup, value.Id);
                OnObjectParentChanged(CurrentUser);
			}
		}
				
		

		#endregion	

		#region Intialialize Default Values

		internal override void InitializeDefaultValues(ArrayList data)
		{
			
		}

		#endregion

		#region Check-in Manipulation

		/// <summary>
		/// The audit step runs first, and only then does the base class carry out the check-in
		/// itself.
		/// </summary>
		internal override void ApplyCheckin(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, OperationResult databaseResult)
		{
            AuditNonSoa(new Audit.SsoMemberToGroupAuditor(this, this.Repository));
		    base.ApplyCheckin(user, databaseResult);
		}
		
		#endregion

		
		
		/// <summary>
		/// Reading these audit views goes through the public getters, so an empty id throws
		/// EmptyMemberPropertyException.
		/// </summary>
		ZalneZa.Repository.Metadata.Objects.Audit.ISsoMemberAudit Audit.ISsoMemberGroupAudit.Group
		{
			get { return this.SsoManualGroup;}
		}
		ZalneZa.Repository.Metadata.Objects.Audit.ISsoMemberAudit Audit.ISsoMemberGroupAudit.Member
		{
			get { return this.SsoCustomGroup;}
		}
		
		/// <summary>
		/// When IDCustomGroup has changed, the previous id is resolved to its group object and true
		/// is returned. Otherwise previousMember is null and the result is false.
		/// </summary>
		bool Audit.ISsoMemberGroupAudit.CheckMemberChanged(out Audit.ISsoMemberAudit previousMember)
		{
		    ObjectId previousId;
			if (RawData.CheckValueChanged<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDCustomGroup, out previousId))
			{
				previousMember = SsoCustomGroups.GetOrSelect(Repository, previousId);
			    return true;
			}
			previousMember = null;
			return false;
		}
		/// <summary>
		/// Same check as CheckMemberChanged, but for IDManualGroup, resolving the previous value
		/// through SsoManualGroups.
		/// </summary>
		bool Audit.ISsoMemberGroupAudit.CheckGroupChanged(out Audit.ISsoMemberAudit previousGroup)
		{
		    ObjectId previousId;
			if (RawData.CheckValueChanged<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDManualGroup, out previousId))
			{
				previousGroup = SsoManualGroups.GetOrSelect(Repository, previousId);
			    return true;
			}
			previousGroup = null;
			return false;
		}
		
	}
	
}
