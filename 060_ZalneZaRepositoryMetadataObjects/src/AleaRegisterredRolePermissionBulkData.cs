/*
 * Represents one row linking a role permission to a registered application, stored as a three-slot
 * row for a bulk insert. Slot 0 holds the row's own Id, and the slot named by parentIndex receives
 * the parent's Id at construction. Both properties map to slots by descriptor ordinal and convert
 * through DataConversion.
 */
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
    public sealed class AleaRegisterredRolePermissionBulkData : BulkDataBase
    {
        internal AleaRegisterredRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(3, parentIndex, parentGetter) { }

        /// <summary>ID of the Alea role permission this entry is linked to.</summary>
        public ObjectId AleaRolePermissionID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRegisterredRolePermission.Properties.IDRolePerm.OrdinalIndex] = value; }
        }
        /// <summary>ID of the registerred Alea application permission this entry is linked to.</summary>
        public ObjectId RegisterredApplicationID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRegisterredRolePermission.Properties.IDRegisterredApplication.OrdinalIndex] = value; }
        }

        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.AleaRegisterredRolePermission; }
        }

        /// <summary>
        /// No defaults are set; any slot not filled by Id or the parent stays null until assigned.
        /// </summary>
        protected override void InitializeDefaultValues()
        {

        }
        /// <summary>
        /// This row has no children, so flattening adds only the row itself.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {

        }
    }
}
