/*
 * Exposes a read-only history entry for a model set member on top of HistoryBase. Its three
 * descriptors match ModelSetMember's names, indexes 1 to 3 and arguments. Each getter calls
 * OnAccess, then reads its slot from RawData with the same type that ModelSetMember uses.
 * ModelSetMemberHistories creates these entries through the repository factory and passes in its
 * parent object.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Repository.Metadata.Exceptions;
    using Contracts = ZalneZa.Repository.Contracts;
    using Objects = ZalneZa.Repository.Metadata.Objects;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Exceptions;
    using MetadataExceptions = ZalneZa.Repository.Metadata.Exceptions;
    public class ModelSetMemberHistory: HistoryBase
    {
        internal ModelSetMemberHistory(DataObjectBase parent) : base(parent) {}

#region Property descriptors
        /// <summary>
        /// These indexes must stay aligned with ModelSetMember's descriptors, since that object
        /// reserves 4 raw data slots for indexes 1 to 3.
        /// </summary>
        private static readonly PropertyDescriptor IDModelSetProperty = new PropertyDescriptor("IDModelSet", 1, false, 0);
        private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 2, false, 0);
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 3, false, 71);
#endregion

#region Properties
        /// <summary>
        /// Gets the value of property IDModelSet.
        /// </summary>
        public ZalneZa.Common.ObjectId IDModelSet
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelSetProperty);
            }
        }

        /// <summary>
        /// Gets the value of property Ordinal.
        /// </summary>
        public int Ordinal
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<int>(OrdinalProperty);
            }
        }

        /// <summary>
        /// Gets the value of property Name.
        /// </summary>
        public string Name
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<string>(NameProperty);
            }
        }
#endregion
    }
}
