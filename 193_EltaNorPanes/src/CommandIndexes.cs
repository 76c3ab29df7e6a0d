namespace EltaNor.Panes
{
  /// <summary>
  /// Tady jsou dany Id pro všechny panely.
  /// </summary>
  /// <remarks>
  /// Používají je třídy CommandRegistrator, CommandCreator a CommandReceiver, které slouží pro registraci, tvorbu a zpracování příkazů.
  /// </remarks>
  public enum CommandIndexes
  {
    /// <summary>
    /// Pro command, kterému nebylo doposud přiřazeno Id.
    /// </summary>
    NotSpecified = 0,

    #region předdefinované v ListControls.ListViewCommands

    /// <summary>
    /// Add node.
    /// </summary>
    AddNode = -2,

    /// <summary>
    /// Refresh node or tree.
    /// </summary>
    Refresh = -7,

    /// <summary>
    /// Expand node.
    /// </summary>
    ExpandNode = -5,

    /// <summary>
    /// Help
    /// </summary>
    Help = -8,

    #endregion

    /// <summary>
    /// Positive ids are this enum's own; the negative ids above mirror predefined list view
    /// commands, so a new positive value must not reuse an existing number.
    /// </summary>
    Edit = 1,

    Cut = 2,

    Copy = 3,

    Paste = 4,

    Properties = 5,

    /// <summary>
    /// Login action.
    /// </summary>
    Login = 6,

    /// <summary>
    /// Login action "with options".
    /// </summary>
    LoginWithOptions = 7,

    /// <summary>
    /// Logout action.
    /// </summary>
    Logout = 8,

    /// <summary>
    /// Ids run from 1 upward without gaps; append new commands after the last value so stored or
    /// registered ids keep their meaning.
    /// </summary>
    InstallLanguages = 9,

    Language = 10,

    EditStrings = 11,

    MoveUp = 12,

    MoveDown = 13,

    Open = 14,

    Save = 15,

    Import = 16,

    Export = 17,

    ManagePermissions = 18,

    DatabasePaneOptions = 19,

    AddAlias = 20,

    AddServerList = 21,

    AddClientList = 22,

    DisplayUnassignedLists = 23,

    NewAdhocReport = 24,

    NewAleaAdhocReport = 25,

    SetDefaultAdHoc = 26,

    DeleteDefaultAdHoc = 27,

    Duplicate = 28,

    ManageVariables = 29,

    ManageVariablesUsers = 30,

    /// <summary>
    /// Highest id so far; the next command takes 32.
    /// </summary>
    DbTypes = 31,
  }
}
