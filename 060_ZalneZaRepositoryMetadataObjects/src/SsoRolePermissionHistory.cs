using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects {/// <summary>
/// A logic object that represents 
///[ChangeStamp: 5E43641F83244FED9E3578FC843C008A]
///</summary>
public class SsoRolePermissionHistory : HistoryBase {
    #region Constructors and initialization
    /// <summary>
    /// Read-only snapshot of an SsoRolePermission, holding only the two link ids, not the linked
    /// objects.
    /// </summary>
    internal SsoRolePermissionHistory(DataObjectBase parent)
        : base(parent) {
    }
    #endregion

    #region Logic data properties
    /// <summary>
    /// Gets a property value for logic data property "IDPerm"
    /// </summary>
    public ObjectId IDPerm {
        get {
            // OnAccess runs before each read so the base class can act on access before raw data
            // is read.
            OnAccess();
            // Returns the stored id only; the permission it names is not loaded and may no longer
            // exist.
            return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoRolePermission.Properties.IDPerm);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "IDRole"
    /// </summary>
    public ObjectId IDRole {
        get {
            OnAccess();
            return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoRolePermission.Properties.IDRole);
        }
    }
    #endregion
}
}
