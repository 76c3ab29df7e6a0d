/*
 * Supplies the generic history collection with SsoRoleHistory entries through its CreateHistory
 * override.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Metadata.Objects {/// <summary>
/// History for type SsoRole
/// </summary>
public class SsoRoleHistories : HistoryCollectionBase<SsoRoleHistory> {
    protected override SsoRoleHistory CreateHistory()
    {
        // Each entry is built by the repository factory from this collection's Repository and
        // Parent.
        return Repository.Factory.CreateSsoRoleHistory(Repository, Parent);
    }
}
}
