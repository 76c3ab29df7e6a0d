#region Using Directives


using ZalneZa.Common;

using ZalneZa.Repository.Common.Metadata;

#endregion

// Resharper disable ConvertToAutoProperty
// Resharper disable ConvertToConstant
// Resharper disable ConvertToLambdaExpression
// Resharper disable ConvertClosureToMethodGroup
// Resharper disable RedundantStringFormatCall
// Resharper disable DoNotCallOverridableMethodsInConstructor
// Resharper disable DelegateSubtraction
// Resharper disable UnusedMember.Global
// Resharper disable RedundantArgumentDefaultValue
// Resharper disable RedundantToStringCall
// Resharper disable PartialTypeWithSinglePart
// Resharper disable NotResolvedInText

namespace ZalneZa.Repository.Metadata.Objects
{
    #region SsoManualUserRoleHistory

    /// <summary>
    /// Manual SSO user role history object.
    /// </summary>
    public class SsoManualUserRoleHistory : HistoryBase
    {
        #region Constructor

        /// <summary>
        /// Past state of one role assignment; getters only.
        /// </summary>
        internal SsoManualUserRoleHistory(DataObjectBase parent) : base(parent)
        {
            // does nothing
        }

        #endregion // Constructor

        #region Properties

        #region IDCombAuthObj
        /// <summary>
        /// The identifier of the combined authorization object this instance references.
        /// </summary>
        public ObjectId IDCombAuthObj
        {
            get
            {
                // OnAccess is called before every read so the entry data is ready.
                OnAccess();
                // Read with the live SsoManualUserRole descriptors, so columns match the current
                // object.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoManualUserRole.Properties.IDCombAuthObj);
            }
        }
        #endregion // IDCombAuthObj
        #region IDRole
        /// <summary>
        /// The identifier of the role this instance references.
        /// </summary>
        public ObjectId IDRole
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoManualUserRole.Properties.IDRole);
            }
        }
        #endregion // IDRole

        #endregion // Properties

    }
    #endregion // SsoManualUserRoleHistory

}
