#region Using Directives


using ZalneZa.Common;

using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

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
    #region SsoManualUserRoleHistories

    /// <summary>
    /// Manual SSO user role history collection object.
    /// </summary>
    public class SsoManualUserRoleHistories : HistoryCollectionBase<SsoManualUserRoleHistory>
    {
        #region CreateHistory

        /// <summary>
        /// History entries are created for the role assignment that owns this collection.
        /// </summary>
        protected override SsoManualUserRoleHistory CreateHistory()
        {
            return Repository.Factory.CreateSsoManualUserRoleHistory(Repository, Parent);
        }
        #endregion // CreateHistory

    }
    #endregion // SsoManualUserRoleHistories

}
