namespace QuaneRaControls {

    /// <summary>
    /// The list control's menu messages under the names the client's report pane (193) reads:
    /// the add command (relabelled there as the new report command) and the edit command.
    /// </summary>
    public static class Messages {
        public const int MILoggedOn = (int)ListViewCommands.Add;
        public const int MIEditTitle = (int)ListViewCommands.Edit;
    }
}
