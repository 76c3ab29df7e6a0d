/*
 * Lets callers stage several DataLinkModelUserSetting rows for one bulk operation.
 * DataLinkModelUserSettingBulk is the container: AddData creates a row object with the container's
 * parent index and parent-id getter, appends it, and returns it so the caller can fill it.
 * DataLinkModelUserSettingBulkData holds an eight-slot Data array, and each property reads and
 * writes the one slot chosen by its descriptor's OrdinalIndex. Id values go through
 * DataConversion.ToObjectId on read, while the string, state and flag values are cast directly.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class DataLinkModelUserSettingBulk : BulkCollection
    {
        internal DataLinkModelUserSettingBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        public DataLinkModelUserSettingBulkData AddData()
        {
            // Every row gets the same parent index and the same getter delegate as the container.
            DataLinkModelUserSettingBulkData bulkData = new DataLinkModelUserSettingBulkData(ParentIndex, ParentGetter);
            // The row is appended before it is returned, so values set on it afterwards still
            // belong to the bulk.
            Append(bulkData);
            return bulkData;
        }
    } 

    public sealed class DataLinkModelUserSettingBulkData : BulkDataBase
    {
        internal DataLinkModelUserSettingBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter)
        {            
        }

        public ObjectId IDProjectOrModel
        {
            get 
            {                
                // The slot value is converted with DataConversion.ToObjectId, while the setter
                // stores the ObjectId as given.
                return DataConversion.ToObjectId(this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.IDProjectOrModel.OrdinalIndex]); 
            }
            set
            {
                this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.IDProjectOrModel.OrdinalIndex] = value; 
            }
        }

        
        

        public ObjectId AuthorizationObjectID
        {
            get 
            {                
                return DataConversion.ToObjectId(this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.IDAuthorizationObject.OrdinalIndex]); 
            }
            set
            {
                this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.IDAuthorizationObject.OrdinalIndex] = value; 
            }
        }

        

        public ObjectId SettingID
        {
            get 
            {                
                return DataConversion.ToObjectId(this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.IDSetting.OrdinalIndex]); 
            }
            set
            {
                this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.IDSetting.OrdinalIndex] = value; 
            }
        }

        public string Value
        {
            get 
            {                
                // Plain cast to string, so an unset slot reads as null.
                return (string)this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.Value.OrdinalIndex]; 
            }
            set
            {
                this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.Value.OrdinalIndex] = value; 
            }
        }

        

        public ObjectId ProjectContentID
        {
            get 
            {                
                return DataConversion.ToObjectId(this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.IDProjectContent.OrdinalIndex]); 
            }
            set
            {
                this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.IDProjectContent.OrdinalIndex] = value; 
            }
        }

        

        /// <summary>
        /// Gets and sets the state of the content.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            get
            {                
                // The slot holds a boxed int, so it is unboxed as int before the enum conversion;
                // this is also why the setter stores (int)value.
                return (ProjectContentState)(int)this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.ProjectContentState.OrdinalIndex];
            }
            set
            {
                this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value;
            }
        }

        /// <summary>
        /// Gets or sets if the content should be protected in the target environment if deployed.
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                
                // Direct unboxing cast to bool.
                return (bool)this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.IsProjectContentProtected.OrdinalIndex];
            }
            set
            {
                this.Data[ObjectDescriptors.DataLinkModelUserSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value;
            }
        }


        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.DataLinkModelUserSetting; }
        }

        protected override void InitializeDefaultValues()
        {
            // Writes 0 and false into slots 6 and 7, the same default values
            // DataLinkModelUserSetting.InitializeDefaultValues gives the content state and the
            // protection flag.
            this.Data[6] = 0;
            this.Data[7] = false;
        }

        /// <summary>
        /// Adds nothing to dataList because this row type carries no child data.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        { }             
    }
}
