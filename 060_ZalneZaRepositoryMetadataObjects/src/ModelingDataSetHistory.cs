/*
 * Read-only history view of a ModelingDataSet's seven properties. Each getter calls OnAccess and
 * then reads one RawData slot through a private descriptor. Each descriptor's name, number and
 * flags match the live ModelingDataSet descriptor for the same property.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelingDataSetHistory : HistoryBase
    {
        #region Internal

        internal ModelingDataSetHistory(DataObjectBase parent)
			: base(parent) { }
        #endregion

        #region Properties

        #region IDModelingModel

        /// <summary>
        /// Returns only the stored parent id; no ModelingModel lookup is made.
        /// </summary>
        public ZalneZa.Common.ObjectId IDModelingModel
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelingModelProperty);
            }
        }

        /// <summary>
        /// Built with the same arguments as ModelingDataSet.IDModelingModelProperty. Changing one
        /// without the other would make the two types disagree about this slot.
        /// </summary>
        private static readonly Common.PropertyDescriptor IDModelingModelProperty =
            new Common.PropertyDescriptor("IDModelingModel",
                1,
                false, 0);
        #endregion

        #region Name

        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(NameProperty);
            }
        }

        private static readonly Common.PropertyDescriptor NameProperty =
            new Common.PropertyDescriptor("Name",
                2,
                false, 50);
        #endregion

        #region IDNameProjectSharedString

        /// <summary>
        /// Only the id is exposed. Unlike the live NameProjectSharedString getter, an empty value
        /// does not throw here.
        /// </summary>
        public ZalneZa.Common.ObjectId IDNameProjectSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(IDNameProjectSharedStringProperty);
            }
        }

        private static readonly Common.PropertyDescriptor IDNameProjectSharedStringProperty =
            new Common.PropertyDescriptor("IDNameProjectSharedString",
                3,
                false, 0);
        #endregion

        #region Description

        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(DescriptionProperty);
            }
        }

        private static readonly Common.PropertyDescriptor DescriptionProperty =
            new Common.PropertyDescriptor("Description",
                4,
                true, 200);
        #endregion

        #region IDProjectContent

        public ZalneZa.Common.ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(IDProjectContentProperty);
            }
        }

        private static readonly Common.PropertyDescriptor IDProjectContentProperty =
            new Common.PropertyDescriptor("IDProjectContent",
                5,
                true, 0);
        #endregion

        #region ProjectContentState

        /// <summary>
        /// Returned as the raw int, whereas the live object casts the same slot to
        /// ProjectContentState.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ProjectContentStateProperty);
            }
        }

        private static readonly Common.PropertyDescriptor ProjectContentStateProperty =
            new Common.PropertyDescriptor("ProjectContentState",
                6,
                false, 0);
        #endregion

        #region IsProjectContentProtected

        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(IsProjectContentProtectedProperty);
            }
        }

        private static readonly Common.PropertyDescriptor IsProjectContentProtectedProperty =
            new Common.PropertyDescriptor("IsProjectContentProtected",
                7,
                false, 0);
        #endregion

        #endregion
    }
}
