/*
 * Gives read-only access to stored past versions of a ModelingListValue.
 * ModelingListValueHistories creates entries through the repository factory for the value being
 * tracked. Each ModelingListValueHistory property calls OnAccess before reading RawData by
 * descriptor. The private descriptors repeat ModelingListValue's names and numbers 1 to 7, so both
 * classes must change together.
 */
#pragma warning disable 219, 162
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelingListValueHistories : HistoryCollectionBase<ModelingListValueHistory>
    {
        #region Constructor(s)

        /// <summary>
        /// Overrides the base collection's hook for creating an entry; Parent is the value whose
        /// history is listed.
        /// </summary>
        protected override ModelingListValueHistory CreateHistory()
        {
            return Repository.Factory.CreateModelingListValueHistory(Repository, Parent);
        }

        #endregion

    }


    public class ModelingListValueHistory : HistoryBase
    {
        /// <summary>
        /// Only the parent is handed to the base; no other state is kept.
        /// </summary>
        internal ModelingListValueHistory(DataObjectBase parent) : base(parent)
        {
            
        }

        #region PropertyDescriptors

        /// <summary>
        /// These must match ModelingListValue's descriptors in name and number, because RawData is
        /// read through them.
        /// </summary>
        private static readonly PropertyDescriptor IDModelingListProperty = new PropertyDescriptor("IDModelingList", 1, false, 0);
        private static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 2, false, 255);
        private static readonly PropertyDescriptor IDNameProjectSharedStringProperty = new PropertyDescriptor("IDNameProjectSharedString", 3, true, 0);
        private static readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 4, false, 0);
        private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);
        private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);
        private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);
        #endregion

        /// <summary>
        /// Gets the old (history) value of IDModelingList
        /// </summary>
        public ObjectId IDModelingList
        {
            get
            {
                // OnAccess runs before every read in this class; the old list id is returned
                // without resolving it to a ModelingList.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelingListProperty);
            }
        }

        /// <summary>
        /// Gets the old (history) value of Value
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();
                // The old text is returned exactly as stored for that version.
                return RawData.GetValue<string>(ValueProperty);
            }
        }

        /// <summary>
        /// Gets the old (history) value of IDNameProjectSharedString
        /// </summary>
        public ObjectId IDNameProjectSharedString
        {
            get
            {
                OnAccess();
                // Only the old id is kept; a null here means no shared string was linked in that
                // version.
                return RawData.GetValue<ObjectId>(IDNameProjectSharedStringProperty);
            }
        }

        /// <summary>
        /// Gets the old (history) value of ChildOrder
        /// </summary>
        public double ChildOrder
        {
            get
            {
                OnAccess();
                // The old order is returned as a double, matching ModelingListValue.ChildOrder.
                return RawData.GetValue<double>(ChildOrderProperty);
            }
        }

        /// <summary>
        /// Gets the old (history) value of IDProjectContent
        /// </summary>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDProjectContentProperty);
            }
        }

        /// <summary>
        /// Gets the old (history) value of ProjectContentState
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                // Returned as int, unlike ModelingListValue, which casts to ProjectContentState.
                return RawData.GetValue<int>(ProjectContentStateProperty);
            }
        }

        /// <summary>
        /// Gets the old (history) value of IsProjectContentProtected
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                // Read from descriptor number 7, the same number ModelingListValue uses for this
                // flag.
                return RawData.GetValue<bool>(IsProjectContentProtectedProperty);
            }
        }
    }
}
