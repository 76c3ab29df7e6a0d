#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Repository.Common;

    /// <summary>
    /// A read-only snapshot of an earlier version of a role-to-authorization-object link.
    /// </summary>
    public class ModelRoleAuthorizationObjectHistory : HistoryBase
    {
        #region Folio Definition
        /// <summary>
        /// The indexes must match those in ModelRoleAuthorizationObject, because the same row
        /// layout is read.
        /// </summary>
        private static readonly PropertyDescriptor IDRoleProperty = new PropertyDescriptor("IDRole", 1, false, 0);
        private static readonly PropertyDescriptor IDAuthorizationObjectProperty = new PropertyDescriptor("IDAuthorizationObject", 2, false, 0);
        #endregion

        internal ModelRoleAuthorizationObjectHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Properties

        /// <summary>
        /// Gets the IDRole
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property links to ModelRoleAuthorizationObject.
        /// </value>
        public ObjectId IDRole
        {
            get
            {
                // OnAccess is called before RawData is read so that the history row is available
                // for reading.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDRoleProperty);
            }
        }
        /// <summary>
        /// Gets the IDAuthorizationObject
        /// </summary>
        /// <value>
        /// Specified in : 
        /// The value of this property links to an AuthorizationObject.
        /// </value>
        public ObjectId IDAuthorizationObject
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDAuthorizationObjectProperty);
            }
        }
        #endregion
    }
}
