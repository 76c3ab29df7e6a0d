using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region ApplicationPlanningHistory class
    /// <summary>
    /// This type exposes the changes that have occurred on a <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanning">ApplicationPlanning</see> object.
    /// A record contains the modified properties and the description of the object's nested metadata objects that have changed.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use methods defined in <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningHistories">ApplicationPlanningHistories</see>(inherited from DataCollectionBase) to retrieve data.
    /// </para>
    /// <para>
    /// Some of the attributes are not populated at the instantiation time but declared in the class
    /// definition as being lazy initialized (lazy object's members are populated by the Repository on the first attempt to get the values).
    /// </para>
    /// </remarks>
    public class ApplicationPlanningHistory : HistoryBase
    {
        /// <summary>
        /// History records are read-only; the properties below expose getters only.
        /// </summary>
        internal ApplicationPlanningHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Properties

        public ObjectId IDProject
        {
            get
            {
                // OnAccess runs before every read so lazily loaded data is present before RawData
                // is read.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDProjectProperty);
            }
        }

        [Contracts.DataContracts.DataColumnAttribute(50)]
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(NameProperty);
            }
        }

        [Contracts.DataContracts.DataColumnAttribute(200)]
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(DescriptionProperty);
            }
        }

        #endregion Properties
        /// <summary>
        /// Indexes 1 to 3 give the slots in the raw data row, and the last argument gives the
        /// maximum length, 50 for Name and 200 for Description; only Description is declared with
        /// true as its third argument.
        /// </summary>
        private static readonly PropertyDescriptor IDProjectProperty = new PropertyDescriptor("IDProject", 1, false, (int)0);
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, (int?) 50);
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, (int?) 200);
           }
    #endregion
}
