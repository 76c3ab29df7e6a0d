/*
 * Wraps one row of AleaUserPermission values for bulk handling. Each property reads or writes a
 * slot of the inherited Data store, picked by the OrdinalIndex of the matching property in
 * ObjectDescriptors.AleaUserPermission. Getters pass the raw slot through
 * DataConversion.ToObjectId, while setters store the ObjectId as given. The base overrides name
 * the descriptor and leave defaults and child data empty.
 */
using System;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common.Content;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// AleaUserPermission bulk data object.
	/// </summary>
	public sealed class AleaUserPermissionBulkData : BulkDataBase
	{
		#region Constructors
		/// <summary>
		/// Both parent arguments are handed to BulkDataBase unchanged, alongside the fixed first
		/// argument.
		/// </summary>
		internal AleaUserPermissionBulkData(Int32 parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter)
		{
		}

		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Gets/sets the PermissionID.
		/// </summary>
		public ObjectId PermissionID
		{
			get
			{
				return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaUserPermission.Properties.IDPermission.OrdinalIndex]);
			}
			
			set
			{
				Data[ObjectDescriptors.AleaUserPermission.Properties.IDPermission.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the AuthorizationObjectID.
		/// </summary>
		public ObjectId AuthorizationObjectID
		{
			get
			{
				return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaUserPermission.Properties.IDAuthorizationObject.OrdinalIndex]);
			}
			
			set
			{
				Data[ObjectDescriptors.AleaUserPermission.Properties.IDAuthorizationObject.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the AleaID.
		/// </summary>
		public ObjectId AleaID
		{
			get
			{
				// AleaID is backed by the IDProjectOrModel slot, not by a slot of its own name.
				return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaUserPermission.Properties.IDProjectOrModel.OrdinalIndex]);
			}
			
			set
			{
				Data[ObjectDescriptors.AleaUserPermission.Properties.IDProjectOrModel.OrdinalIndex] = value;
			}
		}


		#endregion // Properties
		
		#region Base Overrides
		internal override ObjectDescriptor ObjectType
		{
			get
			{
				return ObjectDescriptors.AleaUserPermission;
			}
		}

		/// <summary>
		/// No slot gets a default here, so all three IDs stay as BulkDataBase leaves them until
		/// they are set.
		/// </summary>
		protected override void InitializeDefaultValues ()
		{
		}

		/// <summary>
		/// Adds nothing to dataList, because this row has no child data.
		/// </summary>
		protected override void PrepareChildData (List<TypedObjectData> dataList)
		{
		}

		#endregion // Base Overrides
	}
}
