/*
 * Exposes the three stored ids of one history entry of a user permission record as read-only
 * values.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class DataLinkModelUserPermissionHistory : HistoryBase
    {
        internal DataLinkModelUserPermissionHistory(DataObjectBase parent) : base(parent)
        {
        }
        #region [ Properties ]
        /// <summary>
        /// Each getter calls OnAccess before reading the raw data, so the base class's access step
        /// runs ahead of every read.
        /// </summary>
        public ObjectId IDPermission { get { this.OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelUserPermission.Properties.IDPermission); } }
        public ObjectId IDAuthorizationObject { get { this.OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelUserPermission.Properties.IDAuthorizationObject); } }
        public ObjectId IDProjectOrModel { get { this.OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelUserPermission.Properties.IDProjectOrModel); } }
        #endregion
    }
}
