using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of AuthorizationSettingValueHistories history data.
    /// </summary>
	/// <remarks>
	/// This collection can only be retrieved from AuthorizationSettingValue.History property. Individual
	/// history items are retrieved using GetRevision and GetRevisionByBuildDate methods.
	/// </remarks>
    public class AuthorizationSettingValueHistories : HistoryCollectionBase<AuthorizationSettingValueHistory>
    {
        protected override AuthorizationSettingValueHistory CreateHistory()
        {
            // Each history item is created with this collection's parent, the
            // AuthorizationSettingValue, as its owner.
            return this.Repository.Factory.CreateAuthorizationSettingValueHistory(this.Repository, Parent);
        }
    }
}
