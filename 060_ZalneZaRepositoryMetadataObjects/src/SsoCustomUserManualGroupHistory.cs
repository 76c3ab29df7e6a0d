namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Exceptions;

	/// <summary>Represents the history of a CustomUserManualGroup instance</summary>
    public class SsoCustomUserManualGroupHistory : HistoryBase
    {
        /// <summary>
        /// Read-only snapshot of a manual group membership. Each value is read through the
        /// membership's own property descriptors after OnAccess runs.
        /// </summary>
        internal SsoCustomUserManualGroupHistory(DataObjectBase parent) : base(parent)
        {
        }

        /// <summary>Gets the IDCustomUser property value of the SsoCustomUserManualGroupHistory object.</summary>
        public ObjectId IDCustomUser
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoCustomUserManualGroup.Properties.IDCustomUser);
            }
        }

        /// <summary>Gets the IDManualGroup property value of the SsoCustomUserManualGroupHistory object.</summary>
        public ObjectId IDManualGroup
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoCustomUserManualGroup.Properties.IDManualGroup);
            }
        }
    }
}
