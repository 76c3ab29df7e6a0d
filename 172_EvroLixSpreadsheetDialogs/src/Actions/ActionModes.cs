/*
 * Trigger events are numbered from 31; Empty jumps to 254.
 */
namespace EvroLix.SpreadsheetDialogs.Actions
{
  /// <summary>
  /// Event that triggers an action
  /// </summary>
  public enum ActionModes
  {
    Undefined,
    Hyperlink = 31,
    HyperlinkLPopup,
    /// <summary>
    /// LPopup shares 32 with HyperlinkLPopup, so HyperlinkRPopup takes 33.
    /// </summary>
    LPopup = HyperlinkLPopup,
    HyperlinkRPopup,
    RPopup,
    Drag,
    Drop,
    CellEdited,
    OnReportLoaded,
    ButtonClick,
    SelChange,
    Chart,
    DialogOk,
    DialogCancel,
    WhenPrinted,
    Empty = 254,
    LazyUser
  }
}
