using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region ApplicationPlanningPreferredRoleHistory class
    /// <summary>
    /// This type exposes the changes that have occurred on a <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningPreferredRole">ApplicationPlanningPreferredRole</see> object.
    /// A record contains the modified properties and the description of the object's nested metadata objects that have changed.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use methods defined in <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningPreferredRoleHistories">ApplicationPlanningPreferredRoleHistories</see>(inherited from DataCollectionBase) to retrieve data.
    /// </para>
    /// <para>
    /// Some of the attributes are not populated at the instantiation time but declared in the class
    /// definition as being lazy initialized (lazy object's members are populated by the Repository on the first attempt to get the values).
    /// </para>
    /// </remarks>
    public class ApplicationPlanningPreferredRoleHistory : HistoryBase
    {
        /// <summary>
        /// History records are read-only; the properties below expose getters only.
        /// </summary>
        internal ApplicationPlanningPreferredRoleHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Properties

        [ZalneZa.Repository.Contracts.DataContracts.DataColumnAttribute((int)0)]
        public ObjectId IDProjectOrModel
        {
            get
            {
                // OnAccess runs before every read so lazily loaded data is present before RawData
                // is read.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDProjectOrModelProperty);
            }
        }

        [ZalneZa.Repository.Contracts.DataContracts.DataColumnAttribute((int)0)]
        public ObjectId IDAuthorizationObject
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDAuthorizationObjectProperty);
            }
        }

        [ZalneZa.Repository.Contracts.DataContracts.DataColumnAttribute((int)0)]
        public ObjectId IDRole
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDRoleProperty);
            }
        }

        #endregion Properties
        /// <summary>
        /// These descriptors repeat the names and indexes of ApplicationPlanningPreferredRole, so
        /// both types read the same slots of the data row.
        /// </summary>
        private static readonly PropertyDescriptor IDProjectOrModelProperty = new PropertyDescriptor("IDProjectOrModel", 1, false, (int)0);
        private static readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, false, (int)0);
        private static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 3, false, (int)0);
           }
    #endregion
}
