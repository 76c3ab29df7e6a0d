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
    /// Roles are collections of permissions which can then be assigned to users/models.
    /// </summary>
    public sealed class AleaRoleBulkData : BulkDataBase
    {
        /// <summary>
        /// Created on first access, and flattened only if it was touched.
        /// </summary>
        private AleaRoleAuthorizationObjectBulk _bulkAleaRoleAuthorizationObject;
        private AleaRoleSettingBulk _bulkAleaRoleSetting;
        private AleaRolePermissionBulk _bulkAleaRolePermission;

        /// <summary>
        /// Eight slots, 0 to 7, following the AleaRole property ordinals.
        /// </summary>
        internal AleaRoleBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(8, parentIndex, parentGetter) { }

        /// <summary>
        /// Refers back to the project or model this role is used within.
        /// </summary>
        public ObjectId AleaID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRole.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRole.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }
        /// <summary>
        /// 	Name of the Alea role. When used for its original purpose as a project/model role, 
        /// 	this is the name that will be displayed to the users.
        /// </summary>
        public string Name
        {
            get { return (string)Data[ObjectDescriptors.AleaRole.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.AleaRole.Properties.Name.OrdinalIndex] = value; }
        }
        /// <summary>
        /// 	Description of the Alea role.
        /// </summary>
        public string Description
        {
            get { return (string)Data[ObjectDescriptors.AleaRole.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.AleaRole.Properties.Description.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Chief order of the 'child',or outbound relationship between the Alea and this object. In this case, it's used for the order we want to display the roles.
        /// </summary>
        public double? ChildOrder
        {
            // Reading this fails if the slot holds a boxed value of any type other than double.
            get { return (double?)Data[ObjectDescriptors.AleaRole.Properties.ChildOrder.OrdinalIndex]; }
            set { Data[ObjectDescriptors.AleaRole.Properties.ChildOrder.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Refers to the ID of the project content the Alea role belongs to. This is how we keep track of where the metadata object content is stored.
        /// </summary>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.AleaRole.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.AleaRole.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        public ProjectContentState ProjectContentState
        {
            // Unboxed as int. The default of 0 set below keeps a read before assignment from
            // failing.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.AleaRole.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.AleaRole.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        public bool IsProjectContentProtected
        {
            get { return (bool)Data[ObjectDescriptors.AleaRole.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.AleaRole.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.AleaRole; }
        }
        /// <summary>
        /// Slots 2, 6 and 7 get defaults: an empty description, a state of 0 and not protected.
        /// These indexes must match the AleaRole descriptor ordinals, or the wrong columns are set.
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            Data[2] = string.Empty;
            Data[6] = 0;
            Data[7] = false;

        }

        /// <summary>
        /// Packet order: authorization objects, then settings, then permissions. All of them come
        /// after this role's own packet.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
            if (_bulkAleaRoleAuthorizationObject != null)
            {
                this._bulkAleaRoleAuthorizationObject.PrepareBulkExecution(dataList);
            }
            if (_bulkAleaRoleSetting != null)
            {
                this._bulkAleaRoleSetting.PrepareBulkExecution(dataList);
            }
            if (_bulkAleaRolePermission != null)
            {
                this._bulkAleaRolePermission.PrepareBulkExecution(dataList);
            }
        }

        public AleaRoleAuthorizationObjectBulk AleaRoleAuthorizationObjectBulk
        {
            get
            {
                // Slot 1 of each entry receives this role's Id.
                if (_bulkAleaRoleAuthorizationObject == null)
                    _bulkAleaRoleAuthorizationObject = new AleaRoleAuthorizationObjectBulk(1, () => Id);
                return _bulkAleaRoleAuthorizationObject;
            }
        }
        public AleaRoleSettingBulk AleaRoleSettingBulk
        {
            get
            {
                // Slot 1 receives this role's Id.
                if (_bulkAleaRoleSetting == null)
                    _bulkAleaRoleSetting = new AleaRoleSettingBulk(1, () => Id);
                return _bulkAleaRoleSetting;
            }
        }
        public AleaRolePermissionBulk AleaRolePermissionBulk
        {
            get
            {
                // Slot 1 receives this role's Id.
                if (_bulkAleaRolePermission == null)
                    _bulkAleaRolePermission = new AleaRolePermissionBulk(1, () => Id);
                return _bulkAleaRolePermission;
            }
        }
    }
}
