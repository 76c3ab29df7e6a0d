/*
 * Builders for one bulk operation on a modeling model and the rows that hang off it: roles, role
 * permissions, role settings, role authorization objects, preferred roles, user settings and user
 * permissions. Each *BulkData class wraps the base class's Data array, and its typed properties
 * read and write slots at ordinal indexes taken from the matching object descriptor. Each *Bulk
 * collection creates items through AddData and hands every item the collection's parent index and
 * parent-id delegate. Child collections are created only when their property is first read.
 * PrepareChildData walks the created collections and calls PrepareBulkExecution on each, passing
 * one shared dataList down the tree: model, then role, then role permission, then registered role
 * permission.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using static ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects {
    /// <summary>
    /// Root of the builder tree; besides its own slots it owns up to four child collections, and
    /// each child item reaches this object's Id through a delegate.
    /// </summary>
    public sealed class ModelingModelBulkData : BulkDataBase {
        /// <summary>
        /// These four fields stay null until the matching property getter first runs, and
        /// PrepareChildData uses that null to skip collections that were never touched.
        /// </summary>
        private ModelingModelUserPermissionBulk _bulkModelingModelUserPermission;
        private ModelingModelPreferredRoleBulk _bulkModelingModelPreferredRole;
        private ModelingModelUserSettingBulk _bulkModelingModelUserSetting;
        private ModelingModelRoleBulk _bulkModelingModelRole;
        /// <summary>
        /// Internal, so code outside the assembly cannot build one directly; parentIndex and
        /// parentGetter go to the base unchanged, with 10 as the first base argument.
        /// </summary>
        internal ModelingModelBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(10, parentIndex, parentGetter) { }
        public ObjectId IDProject {
            // The getter converts whatever the slot holds through DataConversion.ToObjectId, while
            // the setter stores the ObjectId as given.
            get { return DataConversion.ToObjectId(Data[ModelingModel.ObjectType.Properties.IDProject.OrdinalIndex]); }
            set { Data[ModelingModel.ObjectType.Properties.IDProject.OrdinalIndex] = value; }
        }
        public string Name {
            // Direct cast: a null slot comes back as null, but a slot holding any non-string
            // object throws InvalidCastException.
            get { return ((string)Data[ModelingModel.ObjectType.Properties.Name.OrdinalIndex]); }
            set { Data[ModelingModel.ObjectType.Properties.Name.OrdinalIndex] = value; }
        }
        public ObjectId NameProjectSharedStringID {
            get { return DataConversion.ToObjectId(Data[ModelingModel.ObjectType.Properties.IDNameProjectSharedString.OrdinalIndex]); }
            set { Data[ModelingModel.ObjectType.Properties.IDNameProjectSharedString.OrdinalIndex] = value; }
        }
        public string Description {
            get { return ((string)Data[ModelingModel.ObjectType.Properties.Description.OrdinalIndex]); }
            set { Data[ModelingModel.ObjectType.Properties.Description.OrdinalIndex] = value; }
        }
        public string OlapDatabase {
            get { return ((string)Data[ModelingModel.ObjectType.Properties.OlapDatabase.OrdinalIndex]); }
            set { Data[ModelingModel.ObjectType.Properties.OlapDatabase.OrdinalIndex] = value; }
        }
        public string ModelType {
            get { return ((string)Data[ModelingModel.ObjectType.Properties.ModelType.OrdinalIndex]); }
            set { Data[ModelingModel.ObjectType.Properties.ModelType.OrdinalIndex] = value; }
        }
        public ObjectId ProjectContentID {
            get { return DataConversion.ToObjectId(Data[ModelingModel.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ModelingModel.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        public ProjectContentState ProjectContentState {
            // The slot is unboxed to int before the enum cast, which is why the setter stores
            // (int)value; a null slot throws NullReferenceException, and a boxed value of another
            // numeric type throws InvalidCastException.
            get { return ((ProjectContentState)(int)Data[ModelingModel.ObjectType.Properties.ProjectContentState.OrdinalIndex]); }
            set { Data[ModelingModel.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        public bool IsProjectContentProtected {
            // Unboxing a null slot throws NullReferenceException, so reading this before it has
            // been set depends on a default being written into the same slot.
            get { return ((bool)Data[ModelingModel.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]); }
            set { Data[ModelingModel.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }
        /// <summary>
        /// Ties this builder to the ModelingModel descriptor, the same descriptor family whose
        /// ordinals the properties above use to locate slots.
        /// </summary>
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModel; } }
        /// <summary>
        /// These writes use raw indexes while the properties use descriptor ordinals, so the two
        /// must point at the same slots: the boxed 0 only satisfies the enum getter's int unbox,
        /// and the boxed false only satisfies the bool getter, if these indexes are the slots those
        /// properties use.
        /// </summary>
        protected override void InitializeDefaultValues() {
            Data[2] = string.Empty;
            Data[8] = 0;
            Data[9] = false;
        }
        /// <summary>
        /// Each created child collection gets the same dataList in a fixed order: user permissions,
        /// preferred roles, user settings, then roles. Whatever each collection adds to the list
        /// therefore follows that sequence, and collections never accessed add nothing.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
            if (_bulkModelingModelUserPermission != null) _bulkModelingModelUserPermission.PrepareBulkExecution(dataList);
            if (_bulkModelingModelPreferredRole != null) _bulkModelingModelPreferredRole.PrepareBulkExecution(dataList);
            if (_bulkModelingModelUserSetting != null) _bulkModelingModelUserSetting.PrepareBulkExecution(dataList);
            if (_bulkModelingModelRole != null) _bulkModelingModelRole.PrepareBulkExecution(dataList);
        }
        public ModelingModelUserPermissionBulk ModelingModelUserPermissionBulk {
            // On first read, ??= style assignment creates the collection once and reuses it
            // afterwards. The delegate reads Id each time it runs rather than copying it now, so
            // children see this object's Id as it is at preparation time even if it is set after
            // the collection was created. Here the parent index is 3, while the other three
            // collections below pass 1.
            get { return _bulkModelingModelUserPermission ?? (_bulkModelingModelUserPermission = new ModelingModelUserPermissionBulk(3, delegate() { return Id; })); }
        }
        public ModelingModelPreferredRoleBulk ModelingModelPreferredRoleBulk {
            get { return _bulkModelingModelPreferredRole ?? (_bulkModelingModelPreferredRole = new ModelingModelPreferredRoleBulk(1, delegate() { return Id; })); }
        }
        public ModelingModelUserSettingBulk ModelingModelUserSettingBulk {
            get { return _bulkModelingModelUserSetting ?? (_bulkModelingModelUserSetting = new ModelingModelUserSettingBulk(1, delegate() { return Id; })); }
        }
        public ModelingModelRoleBulk ModelingModelRoleBulk {
            get { return _bulkModelingModelRole ?? (_bulkModelingModelRole = new ModelingModelRoleBulk(1, delegate() { return Id; })); }
        }
    }
    /// <summary>
    /// Collection of preferred-role items; every item it creates shares this collection's
    /// ParentIndex and ParentGetter.
    /// </summary>
    public sealed class ModelingModelPreferredRoleBulk : BulkCollection {
        internal ModelingModelPreferredRoleBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        /// <summary>
        /// Each call builds and appends a new item without checking for duplicates, then returns it
        /// so the caller can fill its properties; two calls give two separate items.
        /// </summary>
        public ModelingModelPreferredRoleBulkData AddData() {
            var item = new ModelingModelPreferredRoleBulkData(ParentIndex, ParentGetter);
            Append(item);
            return item;
        }
    }
    /// <summary>
    /// Leaf builder with three id slots; it writes no defaults, so reading an id before setting it
    /// returns whatever DataConversion.ToObjectId makes of the slot's initial content.
    /// </summary>
    public sealed class ModelingModelPreferredRoleBulkData : BulkDataBase {
        internal ModelingModelPreferredRoleBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter) { }
        public ObjectId ModelingModelID {
            // ModelingModelID maps to the descriptor's IDProjectOrModel ordinal, not to a property
            // named after the model.
            get { return DataConversion.ToObjectId(Data[ModelingModelPreferredRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ModelingModelPreferredRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }
        public ObjectId AuthorizationObjectID {
            get { return DataConversion.ToObjectId(Data[ModelingModelPreferredRole.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ModelingModelPreferredRole.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }
        public ObjectId ModelingModelRoleID {
            get { return DataConversion.ToObjectId(Data[ModelingModelPreferredRole.ObjectType.Properties.IDRole.OrdinalIndex]); }
            set { Data[ModelingModelPreferredRole.ObjectType.Properties.IDRole.OrdinalIndex] = value; }
        }
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelPreferredRole; } }
        protected override void InitializeDefaultValues() { }
        /// <summary>
        /// No child collections exist at this level, so nothing is added to dataList.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList) { }
    }
    /// <summary>
    /// Collection for the deepest level of the tree, created under a role permission item.
    /// </summary>
    public sealed class ModelingModelRegisterredRolePermissionBulk : BulkCollection {
        internal ModelingModelRegisterredRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        /// <summary>
        /// Same pattern as the other AddData methods: new item, appended, returned for filling.
        /// </summary>
        public ModelingModelRegisterredRolePermissionBulkData AddData() {
            var item = new ModelingModelRegisterredRolePermissionBulkData(ParentIndex, ParentGetter);
            Append(item);
            return item;
        }
    }
    /// <summary>
    /// Leaf builder holding a role permission id and a registered application id; it writes no
    /// defaults and has no children.
    /// </summary>
    public sealed class ModelingModelRegisterredRolePermissionBulkData : BulkDataBase {
        internal ModelingModelRegisterredRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(3, parentIndex, parentGetter) { }
        public ObjectId ModelingModelRolePermissionID {
            get { return DataConversion.ToObjectId(Data[ModelingModelRegisterredRolePermission.ObjectType.Properties.IDRolePerm.OrdinalIndex]); }
            set { Data[ModelingModelRegisterredRolePermission.ObjectType.Properties.IDRolePerm.OrdinalIndex] = value; }
        }
        public ObjectId RegisterredApplicationID {
            get { return DataConversion.ToObjectId(Data[ModelingModelRegisterredRolePermission.ObjectType.Properties.IDRegisterredApplication.OrdinalIndex]); }
            set { Data[ModelingModelRegisterredRolePermission.ObjectType.Properties.IDRegisterredApplication.OrdinalIndex] = value; }
        }
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelRegisterredRolePermission; } }
        protected override void InitializeDefaultValues() { }
        protected override void PrepareChildData(List<TypedObjectData> dataList) { }
    }
    /// <summary>
    /// Collection of authorization-object links, created lazily under a role item.
    /// </summary>
    public sealed class ModelingModelRoleAuthorizationObjectBulk : BulkCollection {
        internal ModelingModelRoleAuthorizationObjectBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        public ModelingModelRoleAuthorizationObjectBulkData AddData() {
            var item = new ModelingModelRoleAuthorizationObjectBulkData(ParentIndex, ParentGetter);
            Append(item);
            return item;
        }
    }
    /// <summary>
    /// Leaf builder pairing a role id with an authorization object id; neither slot has a default.
    /// </summary>
    public sealed class ModelingModelRoleAuthorizationObjectBulkData : BulkDataBase {
        internal ModelingModelRoleAuthorizationObjectBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(3, parentIndex, parentGetter) { }
        public ObjectId ModelingModelRoleID {
            get { return DataConversion.ToObjectId(Data[ModelingModelRoleAuthorizationObject.ObjectType.Properties.IDRole.OrdinalIndex]); }
            set { Data[ModelingModelRoleAuthorizationObject.ObjectType.Properties.IDRole.OrdinalIndex] = value; }
        }
        public ObjectId AuthorizationObjectID {
            get { return DataConversion.ToObjectId(Data[ModelingModelRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex]); }
            set { Data[ModelingModelRoleAuthorizationObject.ObjectType.Properties.IDAuthorizationObject.OrdinalIndex] = value; }
        }
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelRoleAuthorizationObject; } }
        protected override void InitializeDefaultValues() { }
        protected override void PrepareChildData(List<TypedObjectData> dataList) { }
    }
    /// <summary>
    /// Role collection under the model root; its items can carry children of their own.
    /// </summary>
    public sealed class ModelingModelRoleBulk : BulkCollection {
        internal ModelingModelRoleBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        /// <summary>
        /// The new role item gets this collection's parent index (1 when created by
        /// ModelingModelBulkData) and the delegate that returns the model's Id.
        /// </summary>
        public ModelingModelRoleBulkData AddData() {
            var item = new ModelingModelRoleBulkData(ParentIndex, ParentGetter);
            Append(item);
            return item;
        }
    }
    /// <summary>
    /// Middle level of the tree: a role's own slots plus three lazily created child collections
    /// whose items reach this role's Id through a delegate.
    /// </summary>
    public sealed class ModelingModelRoleBulkData : BulkDataBase {
        private ModelingModelRoleAuthorizationObjectBulk _bulkModelingModelRoleAuthorizationObject;
        private ModelingModelRoleSettingBulk _bulkModelingModelRoleSetting;
        private ModelingModelRolePermissionBulk _bulkModelingModelRolePermission;
        /// <summary>
        /// For example, ModelingModelRoleBulk(1, getter).AddData() arrives here as base(8, 1,
        /// getter).
        /// </summary>
        internal ModelingModelRoleBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(8, parentIndex, parentGetter) { }
        public ObjectId ModelingModelID {
            get { return DataConversion.ToObjectId(Data[ModelingModelRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex]); }
            set { Data[ModelingModelRole.ObjectType.Properties.IDProjectOrModel.OrdinalIndex] = value; }
        }
        public string Name {
            get { return ((string)Data[ModelingModelRole.ObjectType.Properties.Name.OrdinalIndex]); }
            set { Data[ModelingModelRole.ObjectType.Properties.Name.OrdinalIndex] = value; }
        }
        public string Description {
            get { return ((string)Data[ModelingModelRole.ObjectType.Properties.Description.OrdinalIndex]); }
            set { Data[ModelingModelRole.ObjectType.Properties.Description.OrdinalIndex] = value; }
        }
        public double? ChildOrder {
            // Cast to double?: a null slot returns null rather than throwing, but a boxed value
            // that is not a double, such as a float or decimal, throws InvalidCastException.
            get { return ((double?)Data[ModelingModelRole.ObjectType.Properties.ChildOrder.OrdinalIndex]); }
            set { Data[ModelingModelRole.ObjectType.Properties.ChildOrder.OrdinalIndex] = value; }
        }
        public ObjectId ProjectContentID {
            get { return DataConversion.ToObjectId(Data[ModelingModelRole.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ModelingModelRole.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        public ProjectContentState ProjectContentState {
            get { return ((ProjectContentState)(int)Data[ModelingModelRole.ObjectType.Properties.ProjectContentState.OrdinalIndex]); }
            set { Data[ModelingModelRole.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        public bool IsProjectContentProtected {
            get { return ((bool)Data[ModelingModelRole.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]); }
            set { Data[ModelingModelRole.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelRole; } }
        /// <summary>
        /// Same raw-index rule as the model root: index 2 receives an empty string, and the boxed 0
        /// and false must land in the slots that the enum and bool getters unbox.
        /// </summary>
        protected override void InitializeDefaultValues() {
            Data[2] = string.Empty;
            Data[6] = 0;
            Data[7] = false;
        }
        /// <summary>
        /// Order is authorization objects, settings, then permissions; the permissions collection
        /// in turn passes the list on to its registered role permission children.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
            if (_bulkModelingModelRoleAuthorizationObject != null) _bulkModelingModelRoleAuthorizationObject.PrepareBulkExecution(dataList);
            if (_bulkModelingModelRoleSetting != null) _bulkModelingModelRoleSetting.PrepareBulkExecution(dataList);
            if (_bulkModelingModelRolePermission != null) _bulkModelingModelRolePermission.PrepareBulkExecution(dataList);
        }
        public ModelingModelRoleAuthorizationObjectBulk ModelingModelRoleAuthorizationObjectBulk {
            // As at the root, the delegate reads this role's Id when it is invoked, not when the
            // collection is created.
            get { return _bulkModelingModelRoleAuthorizationObject ?? (_bulkModelingModelRoleAuthorizationObject = new ModelingModelRoleAuthorizationObjectBulk(1, delegate() { return Id; })); }
        }
        public ModelingModelRoleSettingBulk ModelingModelRoleSettingBulk {
            get { return _bulkModelingModelRoleSetting ?? (_bulkModelingModelRoleSetting = new ModelingModelRoleSettingBulk(1, delegate() { return Id; })); }
        }
        public ModelingModelRolePermissionBulk ModelingModelRolePermissionBulk {
            get { return _bulkModelingModelRolePermission ?? (_bulkModelingModelRolePermission = new ModelingModelRolePermissionBulk(1, delegate() { return Id; })); }
        }
    }
    /// <summary>
    /// Collection of role permissions; each item can in turn hold registered role permissions.
    /// </summary>
    public sealed class ModelingModelRolePermissionBulk : BulkCollection {
        internal ModelingModelRolePermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        public ModelingModelRolePermissionBulkData AddData() {
            var item = new ModelingModelRolePermissionBulkData(ParentIndex, ParentGetter);
            Append(item);
            return item;
        }
    }
    /// <summary>
    /// Builder with role, permission and project-content slots, plus one lazily created child
    /// collection.
    /// </summary>
    public sealed class ModelingModelRolePermissionBulkData : BulkDataBase {
        private ModelingModelRegisterredRolePermissionBulk _bulkModelingModelRegisterredRolePermission;
        internal ModelingModelRolePermissionBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(6, parentIndex, parentGetter) { }
        public ObjectId ModelingModelRoleID {
            get { return DataConversion.ToObjectId(Data[ModelingModelRolePermission.ObjectType.Properties.IDRole.OrdinalIndex]); }
            set { Data[ModelingModelRolePermission.ObjectType.Properties.IDRole.OrdinalIndex] = value; }
        }
        public ObjectId PermissionID {
            get { return DataConversion.ToObjectId(Data[ModelingModelRolePermission.ObjectType.Properties.IDPermission.OrdinalIndex]); }
            set { Data[ModelingModelRolePermission.ObjectType.Properties.IDPermission.OrdinalIndex] = value; }
        }
        public ObjectId ProjectContentID {
            get { return DataConversion.ToObjectId(Data[ModelingModelRolePermission.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ModelingModelRolePermission.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        public ProjectContentState ProjectContentState {
            get { return ((ProjectContentState)(int)Data[ModelingModelRolePermission.ObjectType.Properties.ProjectContentState.OrdinalIndex]); }
            set { Data[ModelingModelRolePermission.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        public bool IsProjectContentProtected {
            get { return ((bool)Data[ModelingModelRolePermission.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]); }
            set { Data[ModelingModelRolePermission.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelRolePermission; } }
        /// <summary>
        /// Only the state and protection slots get defaults here; the three id slots are left as
        /// the base initialised them.
        /// </summary>
        protected override void InitializeDefaultValues() {
            Data[4] = 0;
            Data[5] = false;
        }
        /// <summary>
        /// Runs only if ModelingModelRegisterredRolePermissionBulk was read at least once.
        /// </summary>
        protected override void PrepareChildData(List<TypedObjectData> dataList) {
            if (_bulkModelingModelRegisterredRolePermission != null) _bulkModelingModelRegisterredRolePermission.PrepareBulkExecution(dataList);
        }
        public ModelingModelRegisterredRolePermissionBulk ModelingModelRegisterredRolePermissionBulk {
            // Children created here reach this role permission's Id, not the role's or the
            // model's, because the delegate captures this instance.
            get { return _bulkModelingModelRegisterredRolePermission ?? (_bulkModelingModelRegisterredRolePermission = new ModelingModelRegisterredRolePermissionBulk(1, delegate() { return Id; })); }
        }
    }
    /// <summary>
    /// Collection of role settings created under a role item.
    /// </summary>
    public sealed class ModelingModelRoleSettingBulk : BulkCollection {
        internal ModelingModelRoleSettingBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        public ModelingModelRoleSettingBulkData AddData() {
            var item = new ModelingModelRoleSettingBulkData(ParentIndex, ParentGetter);
            Append(item);
            return item;
        }
    }
    /// <summary>
    /// Leaf builder for one setting value of a role; it has no child collections.
    /// </summary>
    public sealed class ModelingModelRoleSettingBulkData : BulkDataBase {
        internal ModelingModelRoleSettingBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(7, parentIndex, parentGetter) { }
        /// <summary>
        /// Unlike its siblings, this property keeps the descriptor's own name IDRole.
        /// </summary>
        public ObjectId IDRole {
            get { return DataConversion.ToObjectId(Data[ModelingModelRoleSetting.ObjectType.Properties.IDRole.OrdinalIndex]); }
            set { Data[ModelingModelRoleSetting.ObjectType.Properties.IDRole.OrdinalIndex] = value; }
        }
        public ObjectId SettingID {
            get { return DataConversion.ToObjectId(Data[ModelingModelRoleSetting.ObjectType.Properties.IDSetting.OrdinalIndex]); }
            set { Data[ModelingModelRoleSetting.ObjectType.Properties.IDSetting.OrdinalIndex] = value; }
        }
        public string Value {
            // Value is stored as a string; a null slot reads back as null.
            get { return ((string)Data[ModelingModelRoleSetting.ObjectType.Properties.Value.OrdinalIndex]); }
            set { Data[ModelingModelRoleSetting.ObjectType.Properties.Value.OrdinalIndex] = value; }
        }
        public ObjectId ProjectContentID {
            get { return DataConversion.ToObjectId(Data[ModelingModelRoleSetting.ObjectType.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ModelingModelRoleSetting.ObjectType.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        public ProjectContentState ProjectContentState {
            get { return ((ProjectContentState)(int)Data[ModelingModelRoleSetting.ObjectType.Properties.ProjectContentState.OrdinalIndex]); }
            set { Data[ModelingModelRoleSetting.ObjectType.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }
        public bool IsProjectContentProtected {
            get { return ((bool)Data[ModelingModelRoleSetting.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex]); }
            set { Data[ModelingModelRoleSetting.ObjectType.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }
        internal override ObjectDescriptor ObjectType { get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ModelingModelRoleSetting; } }
        /// <summary>
        /// Raw indexes 5 and 6 here, compared with 6 and 7 on the role and 4 and 5 on the role
        /// permission, so each class's defaults are tied to its own descriptor layout.
        /// </summary>
        protected override void InitializeDefaultValues() {
            Data[5] = 0;
            Data[6] = false;
        }
        protected override void PrepareChildData(List<TypedObjectData> dataList) { }
    }
    /// <summary>
    /// Collection of user permissions under the model root; ModelingModelBulkData creates it with
    /// parent index 3.
    /// </summary>
    public sealed class ModelingModelUserPermissionBulk : BulkCollection {
        internal ModelingModelUserPermissionBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
        /// <summary>
        /// Each call appends one more item and returns it; items carry the root's delegate, so they
        /// read the model's Id when that delegate is invoked.
        /// </summary>
        public ModelingModelUserPermissionBulkData AddData() {
            var item = new ModelingModelUserPermissionBulkData(ParentIndex, ParentGetter);
            Append(item);
            return item;
        }
    }
}
