/*
 * Holds one preferred-role row for a bulk insert as three id slots in the base Data array,
 * addressed by descriptor ordinal. It sets no defaults and has no child bulks, so both overrides
 * are empty.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using System;
    using System.Collections.Generic;

    public sealed class DataLinkModelPreferredRoleBulkData : BulkDataBase
    {
        internal DataLinkModelPreferredRoleBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter)
        {
        }

        #region SimpleProperties
        /// <summary>
        /// Gets or sets DataLinkModelID.
        /// </summary>
        public ObjectId DataLinkModelID
        {
            // Reads convert the stored value with DataConversion.ToObjectId, and writes store the
            // ObjectId as given. The other two id properties follow the same pattern.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkModelPreferredRole.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.DataLinkModelPreferredRole.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets AuthorizationObjectID.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkModelPreferredRole.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.DataLinkModelPreferredRole.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Gets or sets DataLinkModelRoleID.
        /// </summary>
        public ObjectId DataLinkModelRoleID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.DataLinkModelPreferredRole.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.DataLinkModelPreferredRole.Properties.IDRole.OrdinalIndex] = value; }
        }
        #endregion

        #region Array Properties
        #endregion

        internal override ObjectDescriptor ObjectType => ObjectDescriptors.DataLinkModelPreferredRole;

        /// <summary>
        /// No slot is seeded here, so any id the caller never assigns keeps whatever initial value
        /// the base class gives it.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }

        /// <summary>
        /// Empty because this row type has no child bulks.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
