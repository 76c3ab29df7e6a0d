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
///[ChangeStamp: 75ED1E21661D4EBBB8C29E544F1A5470]
///</summary>
public class SsoRoleHistory : HistoryBase {
    #region Constructors and initialization
    /// <summary>
    /// Read-only snapshot of an SsoRole; values come from the stored history row, not from the live
    /// role.
    /// </summary>
    internal SsoRoleHistory(DataObjectBase parent)
        : base(parent) {
    }
    #endregion

    #region Logic data properties
    /// <summary>
    /// Gets a property value for logic data property "Name"
    /// </summary>
    public string Name {
        get {
            // OnAccess runs before every read so the base class can act on access before raw data
            // is read.
            OnAccess();
            // Read through the SsoRole property descriptor, so the history holds the same fields
            // as the live role.
            return RawData.GetValue<string>(ObjectDescriptors.SsoRole.Properties.Name);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "Description"
    /// </summary>
    public string Description {
        get {
            OnAccess();
            return RawData.GetValue<string>(ObjectDescriptors.SsoRole.Properties.Description);
        }
    }
    #endregion
}
}
