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
        // The names the client's panes (193) use: the same commands under other names, then
        // their own commands.
        Add = AddNode,
        New = AddNode,
        IDM_NEW = AddNode,
        Edit = EditNode,
        Rename = EditNode,
        BeginEdit = EditNode,
        BeginLabelEdit = EditNode,
        Expand = ExpandNode,
        Remove = RemoveNode,
        DeleteObject = RemoveNode,
        NodeCopy = CopyNode,
        CopyCommand = CopyNode,
        IDM_COPY = CopyNode,
        NodePaste = PasteNode,
        IDM_PASTE = PasteNode,
        CutCommand = CutNode,
        RawCut = CutNode,
        Unknown = None,
        Invalid = None,
        AppendItem = -11,
        AddChild = -12,
        AddNodeAndEdit = -13,
        PasteNew = -14,
        Duplicate = -15,
        Properties = -16,
        Custom1 = -17,
        NewObjectIterated = -18,
        NewBisList = -19,
        OP_Lists_NewCustomList = -20,
        CreateNewInstance = -21,
        Default = -22,
        Context = -23,
        Cancel = -24,
        // The names the list designers (154) use.
        ListView_Caption = -25, ListView_RemoveAll = -26,
        // The names the client's report pane (169) uses: new items, the search bar and menu separators.
        NewItem = AddNode, NewLow = AddChild, SearchBar = -27, Separator = -28,
    }
}
