/*
 * Read-only history snapshot of an SsoCustomGroupManualGroup link record. Each getter calls
 * OnAccess first and then reads one identifier from RawData, using the SsoCustomGroupManualGroup
 * property descriptors.
 */
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Exceptions;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using OR = ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// SSOロール(SSO)マニュアルグループ履歴
    /// </summary>
    public class SsoCustomGroupManualGroupHistory : HistoryBase
    {
        /// <summary>
        /// Only code in this assembly can create a snapshot, and it hands the owning data object to
        /// HistoryBase. The getters below read their data from that base.
        /// </summary>
        internal SsoCustomGroupManualGroupHistory(DataObjectBase parent):base(parent) { }
        
        /// <summary>
        /// SSOロール(SSO)ID
        /// </summary>
        public ZalneZa.Common.ObjectId IDCustomGroup
        {
            get
            {
                // OnAccess runs before RawData is read, so whatever the base class prepares on
                // access is in place before the value is taken.
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(OR.SsoCustomGroupManualGroup.Properties.IDCustomGroup);
            }
        }

        /// <summary>
        /// SSOマニュアルグループID
        /// </summary>
        public ZalneZa.Common.ObjectId IDManualGroup
        {
            get
            {
                // This follows the same order as IDCustomGroup. Only the descriptor differs, so
                // the link's other end is read from the same raw row.
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(OR.SsoCustomGroupManualGroup.Properties.IDManualGroup);
            }
        }

    }
}
