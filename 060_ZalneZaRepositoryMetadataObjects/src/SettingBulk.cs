using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Provides a bulk preparation collection that can be used to insert multiple instances of related <see cref="Setting">Setting</see> 
    /// objects.
    /// </summary>
    public sealed class SettingBulk : BulkCollection
    {
        internal SettingBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter) { }

        /// <summary>
        /// Adds a new data item for bulk initialization.
        /// </summary>
        /// <returns>Returns an instance of <see cref="SettingBulkData">SettingBulkData</see> that contains properties for setting up the newly created 
        /// data member, plus access to its related child collections.</returns>
        public SettingBulkData AddData()
        {
            var bulk = new SettingBulkData(ParentIndex, ParentGetter);
            Append(bulk);
            return bulk;
        }
    }

    /// <summary>
    /// This class serves to bulk creation of <see cref="Setting">Setting</see> objects.
    /// </summary>
    public sealed class SettingBulkData : BulkDataBase
    {
        private SettingBulk _bulkSetting;
        
        /// <summary>
        /// The item holds 12 slots. The nested SettingBulk below uses slot 8 for the parent id.
        /// </summary>
        internal SettingBulkData(int parentIndex, Func<ObjectId> parentGetter) 
            : base(12, parentIndex, parentGetter) { }

        /// <summary>
        /// Gives or sets the name of the repository setting type.
        /// </summary>
        public string Name
        {
            get { return (string)Data[ObjectDescriptors.Setting.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Setting.Properties.Name.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the textual description of the repository setting type.
        /// </summary>
        public string Description
        {
            get { return (string)Data[ObjectDescriptors.Setting.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Setting.Properties.Description.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the ID of the repository setting type object of the setting object.
        /// </summary>
        public ObjectId SettingTypeID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.Setting.Properties.IDSettingType.OrdinalIndex]); }
            set { Data[ObjectDescriptors.Setting.Properties.IDSettingType.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the ID of the repository setting data type object of the setting object.
        /// </summary>
        public ObjectId SettingDataTypeID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.Setting.Properties.IDSettingDataType.OrdinalIndex]); }
            set { Data[ObjectDescriptors.Setting.Properties.IDSettingDataType.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the application version from which the setting is avaliable.
        /// </summary>
        public string FromVersion
        {
            get { return (string)Data[ObjectDescriptors.Setting.Properties.FromVersion.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Setting.Properties.FromVersion.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the application version till wich the setting is avaliable.
        /// </summary>
        public string ToVersion
        {
            get { return (string)Data[ObjectDescriptors.Setting.Properties.ToVersion.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Setting.Properties.ToVersion.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the ID of the xml definition object of the setting object.
        /// </summary>
        public ObjectId IDXMLDefinitionID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.Setting.Properties.IDXMLDefinition.OrdinalIndex]); }
            set { Data[ObjectDescriptors.Setting.Properties.IDXMLDefinition.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the setting parent object.
        /// </summary>
        public ObjectId IDParentSetting
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.Setting.Properties.IDParentSetting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.Setting.Properties.IDParentSetting.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the ID of the setting authentication level object of the setting object.
        /// </summary>
        public ObjectId SettingAuthenticationLevelID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.Setting.Properties.IDSettingAuthenticationLevel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.Setting.Properties.IDSettingAuthenticationLevel.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the setting value from xml definition
        /// </summary>
        public string DefaultValue
        {
            get { return (string)Data[ObjectDescriptors.Setting.Properties.DefaultValue.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Setting.Properties.DefaultValue.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gives or sets the setting xml value
        /// </summary>
        public string XMLDefinition
        {
            get { return (string)Data[ObjectDescriptors.Setting.Properties.XMLDefinition.OrdinalIndex]; }
            set { Data[ObjectDescriptors.Setting.Properties.XMLDefinition.OrdinalIndex] = value; }
        }




        /// <summary>
        /// Gets the descriptor associated with the type of related objects.
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.Setting; }
        }

        protected override void InitializeDefaultValues()
        {
            // Slot 1 starts as an empty string instead of null.
            Data[1] = string.Empty;
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Child rows are added only when SettingBulk has been accessed. Otherwise none are
            // added.
            if (_bulkSetting != null)
            {
                _bulkSetting.PrepareBulkExecution(dataList);
            }
        }
        
        /// <summary>
        /// Gets the bulk preparation object that can serve to create multiple related instances of the <see cref="Setting">Setting</see> type.
        /// </summary>
		public SettingBulk SettingBulk
        {
            get
            {
                // A setting can hold child settings of its own type. Each child gets this item's
                // Id in slot 8, and the nesting can repeat at any depth.
                return _bulkSetting ?? (_bulkSetting = new SettingBulk(8, ()=> Id));
            }
        }

    }
}
