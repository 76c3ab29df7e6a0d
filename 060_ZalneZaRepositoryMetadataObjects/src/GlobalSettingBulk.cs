/*
 * Builds rows for inserting global settings in bulk. GlobalSettingBulk is the container: AddData
 * creates a GlobalSettingBulkData with the container's parent index and parent getter, appends it
 * and returns it for the caller to fill. Each data object keeps its values in the inherited Data
 * array, indexed by each GlobalSetting descriptor's OrdinalIndex, and passes 5 to its base
 * constructor.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	
	using ZalneZa.Common;
	using ZalneZa.Common.Database.Common;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Objects.Bulk;

    public sealed class GlobalSettingBulk : BulkCollection
    {
        internal GlobalSettingBulk(Int32 parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {}

        public GlobalSettingBulkData AddData()
        {
			var dataSet = new GlobalSettingBulkData(ParentIndex, ParentGetter);
		    Append(dataSet);
			return dataSet;
        }
	}

    public sealed class GlobalSettingBulkData : BulkDataBase
    {
	    internal GlobalSettingBulkData(Int32 parentIndex, Func<ObjectId> parentGetter)
			: base(5, parentIndex, parentGetter)
		{}

		public String Name 
		{
			get
			{
				return (String)Data[ObjectDescriptors.GlobalSetting.Properties.Name.OrdinalIndex];
			}
			set
			{
				Data[ObjectDescriptors.GlobalSetting.Properties.Name.OrdinalIndex] = value;
			}
		}

		public ObjectId SettingTypeID 
		{
			get
			{
				// Reads go through DataConversion.ToObjectId, while the setter stores the ObjectId
				// as given.
				return DataConversion.ToObjectId ( Data[ObjectDescriptors.GlobalSetting.Properties.IDSettingType.OrdinalIndex] );
			}
			set
			{
				Data[ObjectDescriptors.GlobalSetting.Properties.IDSettingType.OrdinalIndex] = value;
			}
		}

		public ObjectId SettingDataTypeID 
		{
			get
			{
				return DataConversion.ToObjectId ( Data[ObjectDescriptors.GlobalSetting.Properties.IDSettingDataType.OrdinalIndex] );
			}
			set
			{
				Data[ObjectDescriptors.GlobalSetting.Properties.IDSettingDataType.OrdinalIndex] = value;
			}
		}

		public String Value 
		{
			get
			{
				return (String)Data[ObjectDescriptors.GlobalSetting.Properties.Value.OrdinalIndex];
			}
			set
			{
				Data[ObjectDescriptors.GlobalSetting.Properties.Value.OrdinalIndex] = value;
			}
		}

	    internal override ObjectDescriptor ObjectType
		{
			get
			{
                return ObjectDescriptors.GlobalSetting;
			} 
		}

        protected override void InitializeDefaultValues()
        {
			// Writes an empty string into Data slot 1 by fixed position, not through a descriptor
			// index.
			Data[1] = String.Empty;
        }


        /// <summary>
        /// Adds no child data to the list.
        /// </summary>
        protected override void PrepareChildData ( List<TypedObjectData> dataList )
        {
        }
	}
}
