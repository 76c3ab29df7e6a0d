using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region ApplicationPlanningRegisterredRolePermissionHistory class
    /// <summary>
    /// This type exposes the changes that have occurred on a <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningRegisterredRolePermission">ApplicationPlanningRegisterredRolePermission</see> object.
    /// A record contains the modified properties and the description of the object's nested metadata objects that have changed.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Use methods defined in <see cref="ZalneZa.Repository.Metadata.Objects.ApplicationPlanningRegisterredRolePermissionHistories">ApplicationPlanningRegisterredRolePermissionHistories</see>(inherited from DataCollectionBase) to retrieve data.
    /// </para>
    /// <para>
    /// Some of the attributes are not populated at the instantiation time but declared in the class
    /// definition as being lazy initialized (lazy object's members are populated by the Repository on the first attempt to get the values).
    /// </para>
    /// </remarks>
    public class ApplicationPlanningRegisterredRolePermissionHistory : HistoryBase
    {
        internal ApplicationPlanningRegisterredRolePermissionHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Properties

        [ZalneZa.Repository.Contracts.DataContracts.DataColumnAttribute((int)0)]
        public ObjectId IDRolePerm
        {
            get
            {
                // OnAccess runs before every read so lazily loaded data is present before RawData
                // is read.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDRolePermProperty);
            }
        }

        [ZalneZa.Repository.Contracts.DataContracts.DataColumnAttribute((int)0)]
        public ObjectId IDRegisterredApplication
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDRegisterredApplicationProperty);
            }
        }

        #endregion Properties
        /// <summary>
        /// These descriptors repeat the names and indexes of
        /// ApplicationPlanningRegisterredRolePermission, so both types read the same slots of the
        /// data row.
        /// </summary>
        private static readonly PropertyDescriptor IDRolePermProperty = new PropertyDescriptor("IDRolePerm", 1, false, (int)0);
        private static readonly PropertyDescriptor IDRegisterredApplicationProperty = new PropertyDescriptor("IDRegisterredApplication", 2, false, (int)0);
           }
    #endregion
}
