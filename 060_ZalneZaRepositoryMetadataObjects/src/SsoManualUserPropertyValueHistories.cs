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
    #region SsoManualUserPropertyValueHistories

    /// <summary>
    /// Manual SSO user property value history collection object.
    /// </summary>
    public class SsoManualUserPropertyValueHistories : HistoryCollectionBase<SsoManualUserPropertyValueHistory>
    {
        #region CreateHistory

        /// <summary>
        /// Each history entry is created for the same parent object this collection belongs to.
        /// </summary>
        protected override SsoManualUserPropertyValueHistory CreateHistory()
        {
            return Repository.Factory.CreateSsoManualUserPropertyValueHistory(Repository, Parent);
        }
        #endregion // CreateHistory

    }
    #endregion // SsoManualUserPropertyValueHistories

}
