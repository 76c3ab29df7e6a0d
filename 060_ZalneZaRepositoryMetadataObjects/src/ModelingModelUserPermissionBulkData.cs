/*
 * Holds one row of ModelingModelUserPermission values for a bulk operation. The values live in the
 * Data slots of BulkDataBase, each chosen by the ordinal index of the matching
 * ObjectDescriptors.ModelingModelUserPermission property. Every property reads its slot through
 * ToObjectId and writes the ObjectId back as given.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using Common = ZalneZa.Common;

	public sealed class ModelingModelUserPermissionBulkData : BulkDataBase
	{
		internal ModelingModelUserPermissionBulkData(int parentIndex, Func<Common.ObjectId> parentGetter) : base(4, parentIndex, parentGetter) { }
		public Common.ObjectId PermissionID
		{
		  get { return Data[ObjectDescriptors.ModelingModelUserPermission.Properties.IDPermission.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ModelingModelUserPermission.Properties.IDPermission.OrdinalIndex] = value; }
		}
		public Common.ObjectId AuthorizationObjectID
		{
		  get { return Data[ObjectDescriptors.ModelingModelUserPermission.Properties.IDAuthorizationObject.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ModelingModelUserPermission.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
		}
		/// <summary>
		/// The public name differs from the descriptor property it maps to: this reads and writes
		/// the IDProjectOrModel slot.
		/// </summary>
		public Common.ObjectId ModelingModelID
		{
		  get { return Data[ObjectDescriptors.ModelingModelUserPermission.Properties.IDProjectOrModel.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ModelingModelUserPermission.Properties.IDProjectOrModel.OrdinalIndex] = value; }
		}

		#region Overrides
		
		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.ModelingModelUserPermission; } }
		
		/// <summary>
		/// No defaults are written here, so every slot keeps what the base gives it until a setter
		/// runs.
		/// </summary>
		protected override void InitializeDefaultValues()
		{
		}
		
		/// <summary>
		/// Nothing is added to dataList, since this row declares no child bulk collections.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{

		}
		#endregion
	}

}
