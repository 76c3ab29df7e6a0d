/*
 * Holds one custom-group row as slots in the inherited Data array, with each property mapped to
 * its ordinal from ObjectDescriptors.SsoCustomGroup. Three child collections, for property values,
 * manual groups and roles, are created only when their properties are first read. Each child gets
 * a lambda that reads this row's Id when it is invoked, not when the child is built.
 * PrepareChildData hands the shared data list on to each child that exists.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class SsoCustomGroupBulkData
        : BulkDataBase
    {
        /// <summary>
        /// Each stays null until its property is first read. PrepareChildData skips null ones, so a
        /// child collection that was never touched adds nothing to the data list.
        /// </summary>
        private SsoCustomGroupPropertyValueBulk _bulkSsoCustomGroupPropertyValue;
        private SsoCustomGroupManualGroupBulk _bulkSsoCustomGroupManualGroup;
        private SsoCustomGroupRoleBulk _bulkSsoCustomGroupRole;
        /// <summary>
        /// InitializeDefaultValues writes Data up to index 6, so the Data the base provides must
        /// hold at least seven slots.
        /// </summary>
        internal SsoCustomGroupBulkData(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(8,
                parentIndex, parentGetter)
        {
        }
        
        
        public String Name
        {
            get
            {
                return ((String)Data[ObjectDescriptors.SsoCustomGroup.Properties.Name.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroup.Properties.Name.OrdinalIndex] = value;
            }
        }
        public String Description
        {
            get
            {
                return ((String)Data[ObjectDescriptors.SsoCustomGroup.Properties.Description.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroup.Properties.Description.OrdinalIndex] = value;
            }
        }
        public String Original
        {
            get
            {
                return ((String)Data[ObjectDescriptors.SsoCustomGroup.Properties.Original.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroup.Properties.Original.OrdinalIndex] = value;
            }
        }
        public String Identifier
        {
            get
            {
                return ((String)Data[ObjectDescriptors.SsoCustomGroup.Properties.Identifier.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroup.Properties.Identifier.OrdinalIndex] = value;
            }
        }
        public ObjectId SSOType
        {
            get
            {
                // Unlike the ID getters in the link rows, this is a direct cast and not
                // DataConversion.ToObjectId, so the slot must already hold an ObjectId.
                return ((ObjectId)Data[ObjectDescriptors.SsoCustomGroup.Properties.SSOType.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroup.Properties.SSOType.OrdinalIndex] = value;
            }
        }
        public bool AccountDisabled
        {
            get
            {
                // Unboxing to bool throws NullReferenceException when the slot is null and
                // InvalidCastException when it holds another type.
                return ((bool)Data[ObjectDescriptors.SsoCustomGroup.Properties.AccountDisabled.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroup.Properties.AccountDisabled.OrdinalIndex] = value;
            }
        }
        public String Validity
        {
            get
            {
                return ((String)Data[ObjectDescriptors.SsoCustomGroup.Properties.Validity.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomGroup.Properties.Validity.OrdinalIndex] = value;
            }
        }
        
        
        internal override ObjectDescriptor ObjectType
        {
            get
            {
                return ObjectDescriptors.SsoCustomGroup;
            }
        }
        
        protected override void InitializeDefaultValues()
        {
            // These are fixed indices, not descriptor ordinals: two slots start as empty strings
            // and one starts as false. Changing a descriptor ordinal would not move these writes.
            Data[1] = String.Empty;
            Data[4] = String.Empty;
            Data[6] = false;
        }
        
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Each existing child appends to the same list in a fixed order: property values
            // first, then manual groups, then roles.
            if (_bulkSsoCustomGroupPropertyValue != null)
                _bulkSsoCustomGroupPropertyValue.PrepareBulkExecution(dataList);
            
            if (_bulkSsoCustomGroupManualGroup != null)
                _bulkSsoCustomGroupManualGroup.PrepareBulkExecution(dataList);
            
            if (_bulkSsoCustomGroupRole != null)
                _bulkSsoCustomGroupRole.PrepareBulkExecution(dataList);
        }

        public SsoCustomGroupPropertyValueBulk SsoCustomGroupPropertyValueBulk
        {
            // The first read builds the collection with parent index 2 and a lambda that captures
            // this, so Id is read each time the getter runs. Later reads return the same instance.
            get { return _bulkSsoCustomGroupPropertyValue ?? (_bulkSsoCustomGroupPropertyValue = new SsoCustomGroupPropertyValueBulk(2, () => this.Id)); }
        }
        public SsoCustomGroupManualGroupBulk SsoCustomGroupManualGroupBulk
        {
            // Manual-group and role children are built with parent index 1, not the 2 given to
            // property values. AddData passes that index on to every child row.
            get { return _bulkSsoCustomGroupManualGroup ?? (_bulkSsoCustomGroupManualGroup = new SsoCustomGroupManualGroupBulk(1, () => this.Id)); }
        }
        public SsoCustomGroupRoleBulk SsoCustomGroupRoleBulk
        {
            get { return _bulkSsoCustomGroupRole ?? (_bulkSsoCustomGroupRole = new SsoCustomGroupRoleBulk(1, () => this.Id)); }
        }
    }
}
