using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{

    ///<summary>
    /// Provides access to ModelReplicationVariable history information.
    ///</summary> 
    /// <value /> 
    public class ModelReplicationVariableHistory : HistoryBase
    {
        /// <summary>
        /// The parent is the variable whose earlier versions this entry reads.
        /// </summary>
        internal ModelReplicationVariableHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// IDReplicationVariableSet held in history
        /// </summary>
        public ObjectId IDReplicationVariableSet
        {
            get
            {
                // OnAccess runs before RawData is read, so the version data is available first.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDReplicationVariableSetProperty);
            }
        }
        /// <summary>
        /// Name held in history
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(NameProperty);
            }
        }
        /// <summary>
        /// Description held in history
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
        /// Value held in history
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ValueProperty);
            }
        }

        #region Property Descriptors

        // Repeat of the property descriptors from the main object, so that we can read a particular version
        private static readonly PropertyDescriptor IDReplicationVariableSetProperty = new PropertyDescriptor("IDReplicationVariableSet", 1, false, 0);
        /// <summary>
        /// These indexes must stay aligned with how history rows are stored, since reads go by
        /// index only.
        /// </summary>
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
        private static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 4, true, 1073741823);
        #endregion Property Descriptors
    }
}
