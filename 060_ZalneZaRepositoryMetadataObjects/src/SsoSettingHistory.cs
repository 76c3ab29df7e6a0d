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
///[ChangeStamp: AA508F8E8B8C49DF82F1B797BE51A3EA]
///</summary>
public class SsoSettingHistory : HistoryBase {
    #region Constructors and initialization
    /// <summary>
    /// Read-only snapshot of an SsoSetting; every property reads the stored history row, so
    /// changing the live setting does not change past entries.
    /// </summary>
    internal SsoSettingHistory(DataObjectBase parent)
        : base(parent) {
    }
    #endregion

    #region Logic data properties
    /// <summary>
    /// Gets a property value for logic data property "SSOGuid"
    /// </summary>
    public ObjectId SSOGuid {
        get {
            // OnAccess runs before every read here so the base class can act on access before raw
            // data is read; the same holds for every property below.
            OnAccess();
            // Read through the SsoSetting property descriptors, so the history holds the same
            // fields as the live setting.
            return RawData.GetValue<ObjectId>(ObjectDescriptors.SsoSetting.Properties.SSOGuid);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "TicketTimeout"
    /// </summary>
    public int TicketTimeout {
        get {
            OnAccess();
            // Stored as a plain int with no unit or range check in this class; the value is
            // returned as stored.
            return RawData.GetValue<int>(ObjectDescriptors.SsoSetting.Properties.TicketTimeout);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "Name"
    /// </summary>
    public string Name {
        get {
            OnAccess();
            return RawData.GetValue<string>(ObjectDescriptors.SsoSetting.Properties.Name);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "Description"
    /// </summary>
    public string Description {
        get {
            OnAccess();
            return RawData.GetValue<string>(ObjectDescriptors.SsoSetting.Properties.Description);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "PasswordMinimumLength"
    /// </summary>
    public int PasswordMinimumLength {
        get {
            OnAccess();
            // Minimum and maximum length are read independently; nothing here checks that the
            // minimum is not above the maximum.
            return RawData.GetValue<int>(ObjectDescriptors.SsoSetting.Properties.PasswordMinimumLength);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "PasswordMaximumLength"
    /// </summary>
    public int PasswordMaximumLength {
        get {
            OnAccess();
            // Returned as stored, with no check against PasswordMinimumLength.
            return RawData.GetValue<int>(ObjectDescriptors.SsoSetting.Properties.PasswordMaximumLength);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "PasswordLifeTime"
    /// </summary>
    public int PasswordLifeTime {
        get {
            OnAccess();
            // A plain int returned as stored; this class gives it no unit and applies no range.
            return RawData.GetValue<int>(ObjectDescriptors.SsoSetting.Properties.PasswordLifeTime);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "PasswordMaximumHistorySize"
    /// </summary>
    public int PasswordMaximumHistorySize {
        get {
            OnAccess();
            // A plain int returned as stored, with no range check here.
            return RawData.GetValue<int>(ObjectDescriptors.SsoSetting.Properties.PasswordMaximumHistorySize);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "MaximumBadLogins"
    /// </summary>
    public int MaximumBadLogins {
        get {
            OnAccess();
            // A plain int returned as stored, with no range check here.
            return RawData.GetValue<int>(ObjectDescriptors.SsoSetting.Properties.MaximumBadLogins);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "MaximumRepeatedChars"
    /// </summary>
    public int MaximumRepeatedChars {
        get {
            OnAccess();
            // A plain int returned as stored, with no range check here.
            return RawData.GetValue<int>(ObjectDescriptors.SsoSetting.Properties.MaximumRepeatedChars);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "PasswordCaseSensitive"
    /// </summary>
    public bool PasswordCaseSensitive {
        get {
            OnAccess();
            // Each policy flag is read on its own; this class applies none of them to a password.
            return RawData.GetValue<bool>(ObjectDescriptors.SsoSetting.Properties.PasswordCaseSensitive);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "UseLowerChar"
    /// </summary>
    public bool UseLowerChar {
        get {
            OnAccess();
            return RawData.GetValue<bool>(ObjectDescriptors.SsoSetting.Properties.UseLowerChar);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "UserUpperChar"
    /// </summary>
    public bool UserUpperChar {
        get {
            OnAccess();
            // The property name spells UserUpperChar, unlike the Use prefix of its siblings; it
            // must match the descriptor property of the same name.
            return RawData.GetValue<bool>(ObjectDescriptors.SsoSetting.Properties.UserUpperChar);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "UseNumberChar"
    /// </summary>
    public bool UseNumberChar {
        get {
            OnAccess();
            return RawData.GetValue<bool>(ObjectDescriptors.SsoSetting.Properties.UseNumberChar);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "UseSpecialChar"
    /// </summary>
    public bool UseSpecialChar {
        get {
            OnAccess();
            return RawData.GetValue<bool>(ObjectDescriptors.SsoSetting.Properties.UseSpecialChar);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "AllowNameAsPassword"
    /// </summary>
    public bool AllowNameAsPassword {
        get {
            OnAccess();
            return RawData.GetValue<bool>(ObjectDescriptors.SsoSetting.Properties.AllowNameAsPassword);
        }
    }
    /// <summary>
    /// Gets a property value for logic data property "DisablePasswordPolicy"
    /// </summary>
    public bool DisablePasswordPolicy {
        get {
            OnAccess();
            // Read like the other flags; this class does not make the other policy values depend
            // on it.
            return RawData.GetValue<bool>(ObjectDescriptors.SsoSetting.Properties.DisablePasswordPolicy);
        }
    }
    #endregion
}
}
