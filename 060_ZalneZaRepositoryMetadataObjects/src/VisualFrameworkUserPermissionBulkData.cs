/*
 * Holds one permission row for a bulk operation, exposing three ObjectId slots of the
 * VisualFrameworkUserPermission descriptor as typed properties over the inherited Data store. It
 * sets no defaults and has no child collections.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ObjectDescriptors = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class VisualFrameworkUserPermissionBulkData : BulkDataBase
	{
		#region Public Properties

		public ObjectId PermissionID
		{
			// Reads convert the stored object through DataConversion.ToObjectId, while writes
			// store the ObjectId as given.
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkUserPermission.Properties.IDPermission.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkUserPermission.Properties.IDPermission.OrdinalIndex] = value; }
		}
		public ObjectId AuthorizationObjectID
		{
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkUserPermission.Properties.IDAuthorizationObject.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkUserPermission.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
		}
		public ObjectId VisualFrameworkID
		{
			// This exposes the descriptor's IDProjectOrModel slot under the name
			// VisualFrameworkID.
			get { return DataConversion.ToObjectId(Data[ObjectDescriptors.VisualFrameworkUserPermission.Properties.IDProjectOrModel.OrdinalIndex]); }
			set { Data[ObjectDescriptors.VisualFrameworkUserPermission.Properties.IDProjectOrModel.OrdinalIndex] = value; }
		}
		#endregion
		
		#region Internal Properties
		
		internal override ObjectDescriptor ObjectType
		{
			get
			{
				return ObjectDescriptors.VisualFrameworkUserPermission;
			}
		}

		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkUserPermissionBulkData(
			System.Int32 parentIndex,
			Func<ObjectId> parentGetter
		) : base(4, parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		
		/// <summary>
		/// Nothing is defaulted, so every slot keeps what the base leaves there until a property is
		/// set.
		/// </summary>
		protected override void InitializeDefaultValues()
		{

}
		
		/// <summary>
		/// There are no child collections, so nothing is added to dataList.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{

		}

		#endregion

		#endregion
	}
}
