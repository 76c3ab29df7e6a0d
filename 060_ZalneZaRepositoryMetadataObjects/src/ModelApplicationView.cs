/*
 * Represents a view record owned by a model, with four stored values: the model id, a name, a
 * description and an optional project command id. Values are read and written through the base
 * class by PropertyDescriptor, and the public setters validate before storing. The model id also
 * decides the parent: setting IDModel stores it and then re-parents the object, and IsMyParent
 * compares a candidate's Id with it. The object has no child collections, so its child hooks do
 * nothing and saving writes only the object itself.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections;

    using ZalneZa.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;

    public class ModelApplicationView : DataObjectBase
    {
        #region 属性描述

        /// <summary>
        /// These descriptors are the keys for GetValue, SetValue and the validation calls.
        /// IDModelProperty is also the one read by IsMyParent and OnObjectParentChanged, and it is
        /// passed to ObjectType.
        /// </summary>
        public readonly static PropertyDescriptor IDModelProperty =
            new PropertyDescriptor("IDModel", 1, false, 0); // 模型编号
        public readonly static PropertyDescriptor NameProperty =
            new PropertyDescriptor("Name", 2, false, 50); // 名称
        public readonly static PropertyDescriptor DescriptionProperty =
            new PropertyDescriptor("Description", 3, true, 200); // 描述
        public readonly static PropertyDescriptor IDProjectCommandProperty =
            new PropertyDescriptor("IDProjectCommand", 4, true, 0); // 执行报表任务命令编号
        public readonly static ObjectDescriptor ObjectType =
            new ObjectDescriptor("ModelApplicationView", "ModelApplicationView", 
                                 IDModelProperty, null);

        /// <summary>
        /// 获取所有属性的描述
        /// </summary>
        private readonly static PropertyDescriptor[] AllDescriptors =
        {
            IDModelProperty, NameProperty, DescriptionProperty, IDProjectCommandProperty
        };

        #endregion

        /// <summary>
        /// The constructor is not public, so instances come only from inside the assembly or from a
        /// derived type.
        /// </summary>
        protected internal ModelApplicationView() { }

        #region DataObjectBase 成员

        /// <summary>
        /// 获取用于用户界面显示的标识名称
        /// </summary>
        public override string IdentificationName { get { return GetValue<string>(NameProperty); } }

        /// <summary>
        /// 获取对象类型的描述
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }

        /// <summary>
        /// 获取该对象所有属性的描述
        /// </summary>
        internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }

        /// <summary>
        /// 获取在对象创建时，内部数据保存区的初始化默认容量
        /// </summary>
        internal override int InitialCapacity { get { return 5; } }

        /// <summary>
        /// 清理在对象数据库持久化后保存在对象中的数据
        /// </summary>
        internal override void Cleanup() { RawData.Invalidate(); }

        /// <summary>
        /// 失效对象集合属性（用于对象值刷新后，刷新集合数据）
        /// </summary>
        /// <param name="recursive">是否递归到下级子对象</param>
        /// <param name="keepPrivateData">是否保留对象保存的私有数据</param>
        /// <param name="invalidationType">集合的失效类型</param>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, 
                                                     InvalidationType invalidationType) { }

        /// <summary>
        /// 释放下级子对象集合属性中没有变化的数据
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties() { }

        /// <summary>
        /// 当添加子属性集合时触发
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification) { }

        /// <summary>
        /// 增加下级子对象集合
        /// </summary>
        /// <param name="dataObject">保存子集合属性的对象</param>
        /// <param name="initializeCollection">是否初始化集合属性</param>
        /// <returns>如果成功增加返回<c>true</c>；否则返回<c>false</c>。</returns>
        internal override 
        bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) { return false; }

        /// <summary>
        /// 保存当前对象和子对象更改的对象数据至数据源
        /// </summary>
        /// <param name="recursive">是否递归更新对象集合</param>
        /// <param name="throwException">发生错误时是否生成异常，如果不生成，则只能通
        /// 过错误信息集合属性获取错误信息</param>
        /// <returns>如果成功保存返回<c>true</c>，否则返回<c>false</c>。</returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) 
        {
            // Only a valid object is written, and only when it is new or checked out. In every
            // other case nothing is saved and the call still returns true. The recursive flag has
            // no effect because this type holds no child collections.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    // throwException is passed straight to Update, and a false result from Update
                    // is returned as is.
                    if (!Update(throwException)) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 是否是本对象的上级对象
        /// </summary>
        /// <param name="user">操作该对象的用户标记</param>
        /// <param name="parentObject">上级对象</param>
        /// <returns>如果上级有效返回<c>true</c>，否则返回<c>false</c>。</returns>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) 
        {
            // A null parent is accepted as a match.
            if (parentObject == null) return true;

            // Example: with IDModel stored as some id M, a parent whose Id equals M by == matches,
            // and any other parent does not. The value is read for the given user, not
            // CurrentUser.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelProperty)) return true;

            return false;
        }

        /// <summary>
        /// 当上级对象更改时触发
        /// </summary>
        /// <param name="user">上下文用户标记</param>
        internal override void OnObjectParentChanged(UserDescriptor user) 
        { 
            // Passes the model id currently stored for the given user, so right after the IDModel
            // setter this is the new value.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelProperty)); }

        #endregion

        #region 子对象集合属性

        /// <summary>
        /// 获取历史对象集合
        /// </summary>
        public ModelApplicationViewHistories History
        {
            // Nothing is cached: each read asks Repository.Factory again, passing this object as
            // the parent.
            get { return Repository.Factory.CreateModelApplicationViewHistories(Repository, this); }
        }

        #endregion

        #region 常规属性

        /// <summary>
        /// 获取或设置模型编号
        /// </summary>
        public ObjectId IDModel
        {
            get { return GetValue<ObjectId>(IDModelProperty); }
            set 
            {
                // The order is validate, store, then update the parent. The parent update must
                // follow SetValue because OnObjectParentChanged reads the model id back from
                // RawData.
                ValidatePropertyValue(IDModelProperty, value, "IDModel");
                SetValue<ObjectId>(IDModelProperty, value); 
                OnObjectParentChanged(CurrentUser);
            }
        }

        /// <summary>
        /// 获取模型对象
        /// </summary>
        public Model Model
        { 
            // Looks the model up from the stored id on every read and keeps no reference, so a
            // changed IDModel takes effect on the next read.
            get { return Models.GetOrSelect(Repository, GetValue<ObjectId>(IDModelProperty), true); }
        }

        /// <summary>
        /// 获取或设置名称
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(NameProperty); }
            set { ValidatePropertyValue(NameProperty, value, "Name"); SetValue<string>(NameProperty, value); }
        }

        /// <summary>
        /// 获取或设置描述
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(DescriptionProperty); }
            set { ValidatePropertyValue(DescriptionProperty, value, "Description"); SetValue<string>(DescriptionProperty, value); }
        }

        /// <summary>
        /// 获取执行报表任务命令编号
        /// </summary>
        public ObjectId ProjectCommandID
        {
            get { return GetValue<ObjectId>(IDProjectCommandProperty); }
            // Unlike the public setters, this one skips validation and stores the id as given. The
            // public way to set it is the ProjectCommand setter.
            internal set { SetValue<ObjectId>(IDProjectCommandProperty, value); }
        }

        /// <summary>
        /// 获取或设置执行报表任务命令对象
        /// </summary>
        public ProjectCommand ProjectCommand
        {
            get { return ProjectCommands.GetOrSelect(Repository, GetValue<ObjectId>(IDProjectCommandProperty), true); }
            set 
            {
                ValidateObjectPropertyValue(IDProjectCommandProperty, value, "ProjectCommand");
                // Setting null clears the stored id. Otherwise only the command's Id is kept, and
                // the getter looks the object up again from it.
                ObjectId objId = value != null ? value.Id : null;
                SetValue<ObjectId>(IDProjectCommandProperty, objId);
            }
        }

        #endregion

        #region 默认属性值设置

        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Only Name gets a default, the empty string. Description and the two ids are not set
            // here.
            data[NameProperty.Index] = string.Empty;
        }

        #endregion
    }
}
