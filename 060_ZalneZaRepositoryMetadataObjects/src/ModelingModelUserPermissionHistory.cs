using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Contains information of single instance <see cref="ModelingModelUserPermission" />
    /// </summary>
    public class ModelingModelUserPermissionHistory : HistoryBase
    {
        internal ModelingModelUserPermissionHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Contains attribute IDPermission for instance of <see cref="ModelingModelUserPermission" />
        /// </summary>
        public ObjectId IDPermission
        {
            get
            {
                // OnAccess runs before every read, so all three values go through the same access
                // step.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelUserPermission.Properties.IDPermission);
            }
        }

        /// <summary>
        /// Contains attribute IDAuthorizationObject for instance of <see cref="ModelingModelUserPermission" />
        /// </summary>
        public ObjectId IDAuthorizationObject
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelUserPermission.Properties.IDAuthorizationObject);
            }
        }

        /// <summary>
        /// Contains attribute IDProjectOrModel for instance of <see cref="ModelingModelUserPermission" />
        /// </summary>
        public ObjectId IDProjectOrModel
        {
            get
            {
                OnAccess();
                // Holds the owning modeling model id, the same field that decides the parent of a
                // permission record.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ModelingModelUserPermission.Properties.IDProjectOrModel);
            }
        }
    }
}
