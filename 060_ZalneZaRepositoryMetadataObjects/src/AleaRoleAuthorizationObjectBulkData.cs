using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Role membership entry. Slot 1 receives the parent role id.
    /// </summary>
    public sealed class AleaRoleAuthorizationObjectBulkData : BulkDataBase
    {
        /// <summary>
        /// Three slots: the id, the role link, and the authorization object.
        /// </summary>
        internal AleaRoleAuthorizationObjectBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(3, parentIndex, parentGetter) { }

        /// <summary>
        /// The ID of the Alea role this entry is linked to
        /// </summary>
        public ObjectId AleaRoleID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRoleAuthorizationObject.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRoleAuthorizationObject.Properties.IDRole.OrdinalIndex] = value; }
        }
        /// <summary>
        /// The ID of the authorization object (such as a group or an individual user) this entry is linked to
        /// </summary>
        public ObjectId AuthorizationObjectID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRoleAuthorizationObject.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRoleAuthorizationObject.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.AleaRoleAuthorizationObject; }
        }
        /// <summary>
        /// No defaults, so unset ids stay null.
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
