/*
 * Read-only history entry holding the same four values as ModelApplicationView. Each getter calls
 * OnAccess before reading its value from RawData.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common;

    public class ModelApplicationViewHistory : HistoryBase
    {
        #region 属性描述

        /// <summary>
        /// These are private copies of the view's descriptors with the same names and arguments,
        /// and they must be kept equal to those in ModelApplicationView.
        /// </summary>
        private readonly static PropertyDescriptor IDModelProperty =
            new PropertyDescriptor("IDModel", 1, false, 0); // 模型编号
        private readonly static PropertyDescriptor NameProperty =
            new PropertyDescriptor("Name", 2, false, 50); // 名称
        private readonly static PropertyDescriptor DescriptionProperty =
            new PropertyDescriptor("Description", 3, true, 200); // 描述
        private readonly static PropertyDescriptor IDProjectCommandProperty =
            new PropertyDescriptor("IDProjectCommand", 4, true, 0); // 执行报表任务命令编号

        #endregion

        /// <summary>
        /// Takes the owning object and hands it to the base class. ModelApplicationViewHistories
        /// supplies its Parent to the factory that creates these entries.
        /// </summary>
        internal ModelApplicationViewHistory(DataObjectBase parent) : base(parent) { }

        #region 常规属性

        /// <summary>
        /// 获取模型编号
        /// </summary>
        public ObjectId IDModel
        { get { OnAccess(); return RawData.GetValue<ObjectId>(IDModelProperty); } }

        /// <summary>
        /// 获取名称
        /// </summary>
        public string Name
        { get { OnAccess(); return RawData.GetValue<string>(NameProperty); } }

        /// <summary>
        /// 获取描述
        /// </summary>
        public string Description
        { get { OnAccess(); return RawData.GetValue<string>(DescriptionProperty); } }

        /// <summary>
        /// 获取执行报表任务命令编号
        /// </summary>
        public ObjectId IDProjectCommand
        { get { OnAccess(); return RawData.GetValue<ObjectId>(IDProjectCommandProperty); } }

        #endregion
    }
}
