//*******************************************************************************************************
// SsoCustomGroupRole.cs
// This is a generated file for SsoCustomGroupRole Entity Type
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
	/// SsoCustomGroupRole links an SsoCustomGroup, stored in IDCombAuthObj, to an SsoRole, stored
	/// in IDRole, and either id identifies a parent. It owns no child collection, so the collection
	/// overrides are empty and updates save only this object. Setting either reference stores the
	/// id and then re-applies both parent links. Check-in first passes an SsoMemberToRoleAuditor to
	/// AuditNonSoa and then calls the base. Through the explicit audit interface, the object
	/// reports the custom group as the member and the role as the role, with a fixed UserManagement
	/// security level and no security context or project.
	/// </summary>
	public class SsoCustomGroupRole : DataObjectBase, Audit.ISsoMemberRoleAudit
	{
		// Readonly properties as ObjectType and collection abilities
		
		public static readonly ObjectDescriptorClasses.SsoCustomGroupRole ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoCustomGroupRole;
		
		
		/// <summary>
		/// Gets the ssoCustomGroupRoles history.
		/// 
		/// </summary>
		public SsoCustomGroupRoleHistories History	
		{
    		get 
    		{
		        // Each read asks the factory for a history object; nothing is cached in a field.
		        return Repository.Factory.CreateSsoCustomGroupRoleHistories(Repository, this);
    		}
    	}
	    

		#region Constructors

				    
		// This constructor should be used when the object is deleted or loaded from database.
        protected internal SsoCustomGroupRole()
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
		/// Only raw data is invalidated, because there is no collection field to drop.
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
		/// Always returns false, since no child object type is accepted.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			dataObject.GetObjectType();

			
			return false;
		}

		/// <summary>
		/// An invalid object returns true untouched. Otherwise data is written only when the object
		/// is checked out or new, and a failed write returns false.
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
		/// A null parent always matches. A non-null parent matches when its id equals the
		/// IDCombAuthObj value or the IDRole value read for the user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject==null)
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDCombAuthObj))
			{
				return true;
			}
			if (parentObject.Id == RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDRole))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Both parent ids are applied in turn, custom group then role.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			
			ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDCombAuthObj));
			ApplyParentChanges(RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDRole));
		}

		#endregion 
		
		#region Private Members

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

		#endregion

		#region Object Properties					
        
        /// <summary>
        /// The custom-group link is stored in the IDCombAuthObj slot, not in a slot named after the
        /// group.
        /// </summary>
        public ObjectId SsoCustomGroupID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj); }
            internal set { this.SetValue(ObjectType.Properties.IDCombAuthObj, value); }
        }
        
        /// <summary>
        /// The getter throws when IDCombAuthObj is null or empty. The setter validates, stores
        /// value.Id, and then re-applies the parent links.
        /// </summary>
        public SsoCustomGroup SsoCustomGroup
		{
			get
			{ 
				ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDCombAuthObj);

                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoCustomGroup");

                return SsoCustomGroups.GetOrSelect(Repository, id);
			}
		    set
			{			    
                ValidateObjectPropertyValue(ObjectType.Properties.IDCombAuthObj, value, "SsoCustomGroup");

                this.SetValue(ObjectType.Properties.IDCombAuthObj, value.Id);
                OnObjectParentChanged(CurrentUser);
			}
		}

        public ObjectId SsoRoleID
        {
            get { return this.GetValue<ObjectId>(ObjectType.Properties.IDRole); }
            internal set { this.SetValue(ObjectType.Properties.IDRole, value); }
        }
        
        /// <summary>
        /// Same pattern as SsoCustomGroup: IDRole is resolved through SsoRoles, and an empty id
        /// throws.
        /// </summary>
        public SsoRole SsoRole
		{
			get
			{ 
				ObjectId id = this.GetValue<ObjectId>(ObjectType.Properties.IDRole);

                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "SsoRole");

                return SsoRoles.GetOrSelect(Repository, id);
			}
		    set
			{			    
                ValidateObjectPropertyValue(ObjectType.Properties.IDRole, value, "SsoRole");

                this.SetValue(ObjectType.Properties.IDRole, value.Id);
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
		/// The audit is scheduled before base.ApplyCheckin runs.
		/// </summary>
		internal override void ApplyCheckin(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, OperationResult databaseResult)
		{
            AuditNonSoa(new Audit.SsoMemberToRoleAuditor(this, this.Repository));
		    base.ApplyCheckin(user, databaseResult);
		}
		
		#endregion

		
		
		/// <summary>
		/// These audit properties go through the public getters, so an empty id throws here too.
		/// </summary>
		ZalneZa.Repository.Metadata.Objects.Audit.ISsoMemberAudit Audit.ISsoMemberRoleAudit.Member
		{
			get { return this.SsoCustomGroup;}
		}
		
		ZalneZa.Repository.Metadata.Objects.Audit.IRoleAudit Audit.ISsoMemberRoleAudit.Role
		{
			get { return this.SsoRole;}
		}
		
		/// <summary>
		/// The level is fixed at UserManagement for every instance. The security context and
		/// project below are always null.
		/// </summary>
		ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel Audit.ISsoMemberRoleAudit.SecurityLevel
		{
			get { return ZalneZa.Repository.Metadata.Audit.AuditSecurityLevel.UserManagement;}
		}
		
		string Audit.ISsoMemberRoleAudit.SecurityContext
		{
			get { return null; }
		}
		
		Project Audit.ISsoMemberRoleAudit.Project
		{
			get { return null; }
		}
		/// <summary>
		/// When IDCombAuthObj has changed, the previous id is resolved through SsoCustomGroups and
		/// true is returned. Otherwise previousMember is null and the result is false.
		/// </summary>
		bool Audit.ISsoMemberRoleAudit.CheckMemberChanged(out Audit.ISsoMemberAudit previousMember)
		{
		    ObjectId previousId;
			if (RawData.CheckValueChanged<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDCombAuthObj, out previousId))
			{
				previousMember = SsoCustomGroups.GetOrSelect(Repository, previousId);
			    return true;
			}
			previousMember = null;
			return false;
		}
		/// <summary>
		/// Same check as CheckMemberChanged, but for IDRole, resolving the previous role through
		/// SsoRoles.
		/// </summary>
		bool Audit.ISsoMemberRoleAudit.CheckRoleChanged(out Audit.IRoleAudit previousRole)
		{
		    ObjectId previousId;
			if (RawData.CheckValueChanged<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole, out previousId))
			{
				previousRole = SsoRoles.GetOrSelect(Repository, previousId);
			    return true;
			}
			previousRole = null;
			return false;
		}
	}
	
}
