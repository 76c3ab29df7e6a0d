namespace QuaneRa.Designers.Bis
{
    /// <summary>
    ///  Specifies which property of a node is compared
    ///  when using comparison methods.
    /// </summary>
    public enum ComparedObject
    {
        UniqueName,
        DisplayName
    }

    /// <summary>
    /// Editing mode of the filter editor; None means no editor.
    /// </summary>
    public enum EditorMode
    {
        None,
        Single,
        Range,
        List,
        HierarchyNodes
    }
}
