/*
 * Holds one custom-user row as slots in the inherited Data array, with each property mapped to its
 * ordinal from ObjectDescriptors.SsoCustomUser. The structure matches the custom-group row but has
 * no Original property. Child collections for property values, manual groups and roles are created
 * on first read. Each child gets a lambda that reads this row's Id when invoked. PrepareChildData
 * forwards the shared list to each child that exists.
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
    public sealed class SsoCustomUserBulkData
        : BulkDataBase
    {
        /// <summary>
        /// Each stays null until its property is read. PrepareChildData skips null ones, so unused
        /// child collections contribute no rows.
        /// </summary>
        private SsoCustomUserPropertyValueBulk _bulkSsoCustomUserPropertyValue;
        private SsoCustomUserManualGroupBulk _bulkSsoCustomUserManualGroup;
        private SsoCustomUserRoleBulk _bulkSsoCustomUserRole;
        /// <summary>
        /// InitializeDefaultValues writes Data up to index 5, so the Data the base provides must
        /// hold at least six slots.
        /// </summary>
        internal SsoCustomUserBulkData(Int32 parentIndex,
            Func<ObjectId> parentGetter)
            : base(7,
                parentIndex, parentGetter)
        {
        }
        
        
        public String Name
        {
            get
            {
                return ((String)Data[ObjectDescriptors.SsoCustomUser.Properties.Name.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomUser.Properties.Name.OrdinalIndex] = value;
            }
        }
        public String Description
        {
            get
            {
                return ((String)Data[ObjectDescriptors.SsoCustomUser.Properties.Description.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomUser.Properties.Description.OrdinalIndex] = value;
            }
        }
        public String Identifier
        {
            get
            {
                return ((String)Data[ObjectDescriptors.SsoCustomUser.Properties.Identifier.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomUser.Properties.Identifier.OrdinalIndex] = value;
            }
        }
        public ObjectId SSOType
        {
            get
            {
                // A direct cast, not DataConversion.ToObjectId, so the slot must already hold an
                // ObjectId.
                return ((ObjectId)Data[ObjectDescriptors.SsoCustomUser.Properties.SSOType.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomUser.Properties.SSOType.OrdinalIndex] = value;
            }
        }
        public bool AccountDisabled
        {
            get
            {
                // Unboxing to bool throws NullReferenceException for a null slot and
                // InvalidCastException for any other type.
                return ((bool)Data[ObjectDescriptors.SsoCustomUser.Properties.AccountDisabled.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomUser.Properties.AccountDisabled.OrdinalIndex] = value;
            }
        }
        public String Validity
        {
            get
            {
                return ((String)Data[ObjectDescriptors.SsoCustomUser.Properties.Validity.OrdinalIndex]);
            }
            set
            {
                Data[ObjectDescriptors.SsoCustomUser.Properties.Validity.OrdinalIndex] = value;
            }
        }
        
        
        internal override ObjectDescriptor ObjectType
        {
            get
            {
                return ObjectDescriptors.SsoCustomUser;
            }
        }
        
        protected override void InitializeDefaultValues()
        {
            // These are literal indices 1, 3 and 5, not descriptor ordinals. Two slots start as
            // empty strings and one starts as false, whichever properties those ordinals map to.
            Data[1] = String.Empty;
            Data[3] = String.Empty;
            Data[5] = false;
        }
        
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            // Children append to the same list in a fixed order: property values first, then
            // manual groups, then roles.
            if (_bulkSsoCustomUserPropertyValue != null)
                _bulkSsoCustomUserPropertyValue.PrepareBulkExecution(dataList);
            
            if (_bulkSsoCustomUserManualGroup != null)
                _bulkSsoCustomUserManualGroup.PrepareBulkExecution(dataList);
            
            if (_bulkSsoCustomUserRole != null)
                _bulkSsoCustomUserRole.PrepareBulkExecution(dataList);
        }

        public SsoCustomUserPropertyValueBulk SsoCustomUserPropertyValueBulk
        {
            // Built on first read with parent index 2 and a lambda capturing this, so Id is read
            // whenever the getter runs. Later reads return the cached instance.
            get { return _bulkSsoCustomUserPropertyValue ?? (_bulkSsoCustomUserPropertyValue = new SsoCustomUserPropertyValueBulk(2, () => this.Id)); }
        }
        public SsoCustomUserManualGroupBulk SsoCustomUserManualGroupBulk
        {
            // Manual-group and role children get parent index 1, unlike property values, and
            // AddData passes that index on to each child row.
            get { return _bulkSsoCustomUserManualGroup ?? (_bulkSsoCustomUserManualGroup = new SsoCustomUserManualGroupBulk(1, () => this.Id)); }
        }
        public SsoCustomUserRoleBulk SsoCustomUserRoleBulk
        {
            get { return _bulkSsoCustomUserRole ?? (_bulkSsoCustomUserRole = new SsoCustomUserRoleBulk(1, () => this.Id)); }
        }
    }
}
