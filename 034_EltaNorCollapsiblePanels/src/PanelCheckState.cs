namespace EltaNor.CollapsiblePanels
{
    /// <summary>
    /// This type represents the check state of a <c>CollapsiblePanel</c>.
    /// </summary>
    public enum PanelCheckState
    {
        /// <summary>
        /// Disabled is a third state, distinct from both checked and unchecked.
        /// </summary>
        Checked,
        Unchecked,
        Disabled,
        // The names the list designers (154) use.
        EntireColumn,
    }
}
