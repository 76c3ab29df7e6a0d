/*
 * Holds one row of ProjectAttachmentData values for a bulk operation, including binary content in
 * Stream and a recorded DataSize. Each value is kept in the Data slot given by the
 * ObjectDescriptors.ProjectAttachmentData ordinal. Value-type getters unbox with casts, so their
 * slots must be filled before they are read; InitializeDefaultValues fills some slots by raw
 * index. The row has no child collections.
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

	public sealed class ProjectAttachmentDataBulkData : BulkDataBase
	{
		internal ProjectAttachmentDataBulkData(int parentIndex, Func<Common.ObjectId> parentGetter) : base(9, parentIndex, parentGetter) { }
		public Common.ObjectId IDProject
		{
		  get { return Data[ObjectDescriptors.ProjectAttachmentData.Properties.IDProject.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ProjectAttachmentData.Properties.IDProject.OrdinalIndex] = value; }
		}
		public string Identifier
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAttachmentData.Properties.Identifier.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAttachmentData.Properties.Identifier.OrdinalIndex] = value; }
		}
		/// <summary>
		/// Unboxes the slot directly, so null throws NullReferenceException and a non-DateTime
		/// value throws InvalidCastException.
		/// </summary>
		public DateTime Created
		{
		  get { return (DateTime)Data[ObjectDescriptors.ProjectAttachmentData.Properties.Created.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAttachmentData.Properties.Created.OrdinalIndex] = value; }
		}
		public string CreatedBy
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAttachmentData.Properties.CreatedBy.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAttachmentData.Properties.CreatedBy.OrdinalIndex] = value; }
		}
		public string ModifiedBy
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAttachmentData.Properties.ModifiedBy.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAttachmentData.Properties.ModifiedBy.OrdinalIndex] = value; }
		}
		/// <summary>
		/// DataSize is a separate slot from Stream. Nothing here updates it when Stream is set, so
		/// callers must keep the two consistent.
		/// </summary>
		public int DataSize
		{
		  get { return (int)Data[ObjectDescriptors.ProjectAttachmentData.Properties.DataSize.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAttachmentData.Properties.DataSize.OrdinalIndex] = value; }
		}
		public string Filename
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAttachmentData.Properties.Filename.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAttachmentData.Properties.Filename.OrdinalIndex] = value; }
		}
		public byte[] Stream
		{
		  get { return (byte[])Data[ObjectDescriptors.ProjectAttachmentData.Properties.Stream.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAttachmentData.Properties.Stream.OrdinalIndex] = value; }
		}

		#region Overrides
		
		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.ProjectAttachmentData; } }
		
		/// <summary>
		/// Seeds five slots by raw index: 2, 4 and 7 get empty strings, 3 gets the local time from
		/// DateTime.Now when this runs, and 6 gets an int 0.
		/// </summary>
		protected override void InitializeDefaultValues()
		{
		  Data[2] = string.Empty;
		  Data[3] = DateTime.Now;
		  Data[4] = string.Empty;
		  Data[6] = 0;
		  Data[7] = string.Empty;
		}
		
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{

		}
		#endregion
	}

}
