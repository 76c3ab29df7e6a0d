/*
 * Holds one row of ProjectAttachment values for a bulk operation: a project id, a storage alias id
 * and four strings. Each value sits in the Data slot given by the
 * ObjectDescriptors.ProjectAttachment ordinal. Id getters convert through ToObjectId, string
 * getters cast, and setters store values as given. The row has no child collections.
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

	public sealed class ProjectAttachmentBulkData : BulkDataBase
	{
		internal ProjectAttachmentBulkData(int parentIndex, Func<Common.ObjectId> parentGetter) : base(7, parentIndex, parentGetter) { }
		/// <summary>
		/// Converts through ToObjectId on read, while the setter stores the ObjectId unconverted.
		/// </summary>
		public Common.ObjectId IDProject
		{
		  get { return Data[ObjectDescriptors.ProjectAttachment.Properties.IDProject.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ProjectAttachment.Properties.IDProject.OrdinalIndex] = value; }
		}
		public Common.ObjectId ProjectStorageAliasID
		{
		  get { return Data[ObjectDescriptors.ProjectAttachment.Properties.IDProjectStorageAlias.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.ProjectAttachment.Properties.IDProjectStorageAlias.OrdinalIndex] = value; }
		}
		/// <summary>
		/// Casts to string, so a null slot reads as null rather than failing.
		/// </summary>
		public string Name
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAttachment.Properties.Name.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAttachment.Properties.Name.OrdinalIndex] = value; }
		}
		public string Address
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAttachment.Properties.Address.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAttachment.Properties.Address.OrdinalIndex] = value; }
		}
		public string Reference
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAttachment.Properties.Reference.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAttachment.Properties.Reference.OrdinalIndex] = value; }
		}
		public string ExtraData
		{
		  get { return (string)Data[ObjectDescriptors.ProjectAttachment.Properties.ExtraData.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.ProjectAttachment.Properties.ExtraData.OrdinalIndex] = value; }
		}

		#region Overrides
		
		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.ProjectAttachment; } }
		
		/// <summary>
		/// Seeds slots 3 and 4 with empty strings by raw index. The other slots get no default
		/// here.
		/// </summary>
		protected override void InitializeDefaultValues()
		{
		  Data[3] = string.Empty;
		  Data[4] = string.Empty;
		}
		
		/// <summary>
		/// Empty, because there are no child bulks to prepare.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{

		}
		#endregion
	}

}
