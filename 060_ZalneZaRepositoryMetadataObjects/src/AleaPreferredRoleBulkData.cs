using System;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// User preferred default roles in ALEA's.
    /// </summary>
    public sealed class AleaPreferredRoleBulkData : BulkDataBase
    {
        /// <summary>
        /// Four slots: the id plus three link columns. Slot 1 is filled by the parent getter, which
        /// sets AleaID.
        /// </summary>
        internal AleaPreferredRoleBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(4, parentIndex, parentGetter) { }
        /// <summary>
        /// 	ID of the Alea this preferred role entry is linked to.
        /// </summary>
        public ObjectId AleaID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaPreferredRole.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaPreferredRole.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }
        /// <summary>
        /// 	ID of the authorization object (Currently, mostly group) this role entry is linked to.
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaPreferredRole.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaPreferredRole.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }
        /// <summary>
        /// 	The ID of the Alea role (or preferred role) to associate the authorization object (Currently, mostly group) to.
        /// </summary>
        public ObjectId AleaRoleID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaPreferredRole.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaPreferredRole.Properties.IDRole.OrdinalIndex] = value; }
        }
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.AleaPreferredRole; }
        }
        /// <summary>
        /// No defaults are set, so the unset link columns stay null until assigned.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
         
        }

        /// <summary>
        /// This type has no child records.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
