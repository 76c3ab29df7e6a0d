/*
 * Holds one row of Permission values for a bulk operation. Each property reads and writes the Data
 * slot picked by the matching ObjectDescriptors.Permission ordinal. String properties are plain
 * casts, identifier properties pass through ToObjectId on read, and the row has no child
 * collections.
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

	public sealed class PermissionBulkData : BulkDataBase
	{
		internal PermissionBulkData(int parentIndex, Func<Common.ObjectId> parentGetter) : base(6, parentIndex, parentGetter) { }
		public string Name
		{
		  get { return (string)Data[ObjectDescriptors.Permission.Properties.Name.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.Permission.Properties.Name.OrdinalIndex] = value; }
		}
		public string Description
		{
		  get { return (string)Data[ObjectDescriptors.Permission.Properties.Description.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.Permission.Properties.Description.OrdinalIndex] = value; }
		}
		public Common.ObjectId TypeID
		{
		  get { return Data[ObjectDescriptors.Permission.Properties.Type.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.Permission.Properties.Type.OrdinalIndex] = value; }
		}
		/// <summary>
		/// IDXMLDefinitionID and XMLDefinition use separate slots, so setting one leaves the other
		/// unchanged.
		/// </summary>
		public Common.ObjectId IDXMLDefinitionID
		{
		  get { return Data[ObjectDescriptors.Permission.Properties.IDXMLDefinition.OrdinalIndex].ToObjectId(); }
		  set { Data[ObjectDescriptors.Permission.Properties.IDXMLDefinition.OrdinalIndex] = value; }
		}
		public string XMLDefinition
		{
		  get { return (string)Data[ObjectDescriptors.Permission.Properties.XMLDefinition.OrdinalIndex]; }
		  set { Data[ObjectDescriptors.Permission.Properties.XMLDefinition.OrdinalIndex] = value; }
		}

		#region Overrides
		
		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.Permission; } }
		
		/// <summary>
		/// Only slot 1 gets a default, an empty string, written by raw index. Every other slot
		/// stays as the base leaves it until set.
		/// </summary>
		protected override void InitializeDefaultValues()
		{
		  Data[1] = string.Empty;
		}
		
		/// <summary>
		/// Nothing to forward, since this row has no child bulks.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{

		}
		#endregion
	}

}
