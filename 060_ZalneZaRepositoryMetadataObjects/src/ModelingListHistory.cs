/*
 * Gives read-only access to stored past versions of a ModelingList. ModelingListHistories creates
 * each entry through the repository factory, passing the object whose history is listed. Every
 * ModelingListHistory property calls OnAccess before it reads its value from RawData by
 * descriptor. The descriptors privately repeat ModelingList's names and numbers, so the two
 * classes must be kept in step. ProjectContentState is returned here as the raw int rather than
 * the enum.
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
    public class ModelingListHistories : HistoryCollectionBase<ModelingListHistory>
    {
        #region Constructor(s)

        /// <summary>
        /// Overrides the base collection's hook for creating an entry; Parent is the object whose
        /// history is listed.
        /// </summary>
        protected override ModelingListHistory CreateHistory()
        {
            return Repository.Factory.CreateModelingListHistory(Repository, Parent);
        }

        #endregion

    }


    public class ModelingListHistory : HistoryBase
    {
        /// <summary>
        /// Only the parent is handed to the base; this class keeps no state of its own.
        /// </summary>
        internal ModelingListHistory(DataObjectBase parent) : base(parent)
        {
            
        }

        #region PropertyDescriptors

        /// <summary>
        /// These private copies must match ModelingList's descriptors in name and number, because
        /// RawData is read through them.
        /// </summary>
        private static readonly PropertyDescriptor IDModelingModelProperty = new PropertyDescriptor("IDModelingModel", 1, false, 0);
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
        private static readonly PropertyDescriptor IDNameProjectSharedStringProperty = new PropertyDescriptor("IDNameProjectSharedString", 3, false, 0);
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);
        private static readonly PropertyDescriptor IsGlobalProperty = new PropertyDescriptor("IsGlobal", 5, false, 0);
        private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 6, true, 0);
        private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 7, false, 0);
        private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 8, false, 0);
        #endregion

        /// <summary>
        /// Gets the old (history) value of IDModelingModel
        /// </summary>
        public ObjectId IDModelingModel
        {
            get
            {
                // OnAccess runs before every read in this class; RawData is read without a user
                // argument, unlike ModelingList's parent checks.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelingModelProperty);
            }
        }

        /// <summary>
        /// Gets the old (history) value of Name
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                // The old name is returned as stored, with no resolution through the shared string
                // it was linked to.
                return RawData.GetValue<string>(NameProperty);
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
                // Only the old id is kept; the history does not resolve it to a
                // ProjectSharedString.
                return RawData.GetValue<ObjectId>(IDNameProjectSharedStringProperty);
            }
        }

        /// <summary>
        /// Gets the old (history) value of Description
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(DescriptionProperty);
            }
        }

        /// <summary>
        /// Gets the old (history) value of IsGlobal
        /// </summary>
        public bool IsGlobal
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(IsGlobalProperty);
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
                // An old id of null means the list had no ProjectContent link in that version,
                // since ModelingList stores null when ProjectContent is cleared.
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
                // Returned as int, unlike ModelingList, which casts to ProjectContentState; cast
                // it explicitly before comparing with a live object.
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
                // Read from the same descriptor number, 8, that ModelingList uses for this flag.
                return RawData.GetValue<bool>(IsProjectContentProtectedProperty);
            }
        }
    }
}
