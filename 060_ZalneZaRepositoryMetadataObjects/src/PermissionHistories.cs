/*
 * Holds a history collection for permissions and the history entries it holds. PermissionHistories
 * only supplies the factory hook that the history base class uses to make each entry. Each
 * PermissionHistory exposes read-only properties. Every getter first calls OnAccess and then reads
 * one value from RawData.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{

    #region PermissionHistories
    /// <summary>
    /// Represents a collection of <see cref="PermissionHistory"/> objects.
    /// </summary>
    public class PermissionHistories : HistoryCollectionBase<PermissionHistory>
    {
        #region Private methods
        /// <summary>
        /// Factory method to create a new collection member.
        /// </summary>
        protected override PermissionHistory CreateHistory()
        { 
        	// Each entry is built by the repository factory with this collection's repository and
        	// Parent, so entries share the collection's owner.
        	return this.Repository.Factory.CreatePermissionHistory(this.Repository, Parent);
        }
        #endregion

        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionHistories" /> class.
        /// </summary>
        public PermissionHistories()
        {
        }

        #endregion


    }
    #endregion

    #region PermissionHistory

    /// <summary>
    /// ObjectType: permission.
    /// </summary>
    public class PermissionHistory : HistoryBase
    {
        #region Creation

        /// <summary>
        /// Internal, so only code in this assembly can create an entry; the parent goes straight to
        /// HistoryBase.
        /// </summary>
        internal PermissionHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Properties

        public string Name
        {
            get
            {
                // OnAccess runs before the RawData read in every getter; keep that order when
                // adding properties.
                OnAccess();
                // Values are keyed by the Permission descriptor's properties, so a history entry
                // reads the same property slots as a Permission.
                return RawData.GetValue<string>(ObjectDescriptors.Permission.Properties.Name);
            }
        }

        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.Permission.Properties.Description);
            }
        }

        /// <summary>
        /// Type and IDXMLDefinition are read as ObjectId values, not strings.
        /// </summary>
        public ZalneZa.Common.ObjectId Type
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.Permission.Properties.Type);
            }
        }

        public ZalneZa.Common.ObjectId IDXMLDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.Permission.Properties.IDXMLDefinition);
            }
        }

        public string XMLDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.Permission.Properties.XMLDefinition);
            }
        }
        #endregion
    }
    #endregion

}
