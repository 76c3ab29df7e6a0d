/*
 * Declares event signatures for editing action nodes, all taking ActionEventArgs; the -ing and
 * ValidateNodeChange forms return bool so a handler can answer a pending change.
 */
namespace EvroLix.SpreadsheetDialogs.Actions
{
  internal delegate void BranchOpening(object sender, ActionEventArgs e);
  internal delegate void ButtonSubControlClick(object sender, ActionEventArgs e);
  internal delegate void NodeDeleted(object sender, ActionEventArgs e);
  /// <summary>
  /// When a multicast bool delegate is invoked directly, only the last handler's result comes back.
  /// </summary>
  internal delegate bool NodeDeleting(object sender, ActionEventArgs e);
  internal delegate void NodeEdited(object sender, ActionEventArgs e);
  internal delegate bool NodeEditing(object sender, ActionEventArgs e);
  internal delegate void SelectionChanged(object sender, ActionEventArgs e);
  internal delegate bool SelectionChanging(object sender, ActionEventArgs e);
  internal delegate bool ValidateNodeChange(object sender, ActionEventArgs e);
}
