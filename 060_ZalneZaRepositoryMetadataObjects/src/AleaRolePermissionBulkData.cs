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
    /// Permissions are items used for doing something.
    /// Examples include read and/or write access to a web service, viewing of a webpage, ability to compile models, or more.
    /// </summary>
    public sealed class AleaRolePermissionBulkData : BulkDataBase
    {
        /// <summary>
        /// Created on first access, and flattened only if it was touched.
        /// </summary>
        private AleaRegisterredRolePermissionBulk _bulkAleaRegisterredRolePermission;

        /// <summary>
        /// Six slots, 0 to 5, following the AleaRolePermission ordinals.
        /// </summary>
        internal AleaRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(6, parentIndex, parentGetter) { }

        /// <summary>
        /// Refers to the role this permission is used within. 
        /// </summary>
        public ObjectId AleaRoleID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRolePermission.Properties.IDRole.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRolePermission.Properties.IDRole.OrdinalIndex] = value; }
        }
        /// <summary>
        /// ID of an entry in the Permissions table defining what this permission means for the application.
        /// </summary>
        public ObjectId PermissionID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRolePermission.Properties.IDPermission.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRolePermission.Properties.IDPermission.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Refers to the ID of the project content the Alea role permission belongs to. This is how we keep track of where the metadata object content is stored.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRolePermission.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRolePermission.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        public ProjectContentState ProjectContentState
        {
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.AleaRolePermission.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.AleaRolePermission.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        public bool IsProjectContentProtected
        {
            get { return (bool)Data[ObjectDescriptors.AleaRolePermission.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.AleaRolePermission.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.AleaRolePermission; }
        }
        /// <summary>
        /// Slots 4 and 5 are the state and the protected flag. They are given defaults so the
        /// unboxing getters work.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[4] = 0;
            Data[5] = false;

        }

        /// <summary>
        /// Registered-role-permission packets come after this permission's own packet.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkAleaRegisterredRolePermission != null)
            {
                this._bulkAleaRegisterredRolePermission.PrepareBulkExecution(dataList);
            }
        }

        public AleaRegisterredRolePermissionBulk AleaRegisterredRolePermissionBulk
        {
            get
            {
                // Slot 1 of each entry receives this permission's Id.
                if (_bulkAleaRegisterredRolePermission == null)
                    _bulkAleaRegisterredRolePermission = new AleaRegisterredRolePermissionBulk(1, () => Id);
                return _bulkAleaRegisterredRolePermission;
            }
        }
    }
}
