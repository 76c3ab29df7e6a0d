namespace QuaneRaControls {

    /// <summary>
    /// The list control's menu messages under the names the report pane reads (kept in this assembly: other parts import QuaneRaControls beside QuateTo.Controls, whose Messages they mean):
    /// the add command (relabelled there as the new report command) and the edit command.
    /// </summary>
    internal static class Messages {
        public const int MILoggedOn = (int)ListViewCommands.Add;
        public const int MIEditTitle = (int)ListViewCommands.Edit;
    }
}
