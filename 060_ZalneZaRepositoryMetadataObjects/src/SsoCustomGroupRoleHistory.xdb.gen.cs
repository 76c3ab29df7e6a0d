/*
 * Read-only history snapshot of an SsoCustomGroupRole record. Each of the two getters calls
 * OnAccess and then reads one identifier from RawData with the SsoCustomGroupRole descriptors.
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
    /// SSOロール(SSO)ロール権限履歴
    /// </summary>
    public class SsoCustomGroupRoleHistory : HistoryBase
    {
        /// <summary>
        /// Only this assembly constructs a snapshot, passing the data object whose history it
        /// represents.
        /// </summary>
        internal SsoCustomGroupRoleHistory(DataObjectBase parent):base(parent) { }
        
        /// <summary>
        /// SSOロール(SSO)ID
        /// </summary>
        public ZalneZa.Common.ObjectId IDCombAuthObj
        {
            get
            {
                // OnAccess runs before RawData is read, the same order used in every history
                // getter here.
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(OR.SsoCustomGroupRole.Properties.IDCombAuthObj);
            }
        }

        /// <summary>
        /// SSOロールID
        /// </summary>
        public ZalneZa.Common.ObjectId IDRole
        {
            get
            {
                // Reads the role side of the record from the same snapshot, with the same access
                // order as IDCombAuthObj.
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(OR.SsoCustomGroupRole.Properties.IDRole);
            }
        }

    }
}
