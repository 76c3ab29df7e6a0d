namespace QuaneRaControls {

    /// <summary>
    /// All values are negative, which keeps them apart from item command ids that are zero or
    /// positive.
    /// </summary>
    public enum ListViewCommands : int {
        None = -1,
        AddNode = -2,
        EditNode = -3,
        RemoveNode = -4,
        ExpandNode = -5,
        CopyNode = -6,
        Refresh = -7,
        Help = -8,
        CutNode = -9,
        PasteNode = -10,
        Copy = CopyNode,
        Cut = CutNode,
        DeleteNode = RemoveNode,
        Paste = PasteNode,
        // The names the client forms (186) use.
        Insert = AddNode,
        LabelEdit = EditNode,
        Delete = RemoveNode,
    }
}
