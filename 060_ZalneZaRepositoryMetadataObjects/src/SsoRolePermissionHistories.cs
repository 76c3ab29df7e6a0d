/*
 * Supplies the generic history collection with SsoRolePermissionHistory entries, which the
 * repository factory builds.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Metadata.Objects {/// <summary>
/// History for type SsoRolePermission
/// </summary>
public class SsoRolePermissionHistories : HistoryCollectionBase<SsoRolePermissionHistory> {
    protected override SsoRolePermissionHistory CreateHistory()
    {
        // Each entry is created with this collection's own Repository and Parent object passed
        // through to the factory.
        return Repository.Factory.CreateSsoRolePermissionHistory(Repository, Parent);
    }
}
}
