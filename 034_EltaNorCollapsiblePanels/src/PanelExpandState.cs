namespace EltaNor.CollapsiblePanels
{
    /// <summary>
    /// This type represents the state of a <c>CollapsiblePanel</c>.
    /// A <c>CollapsiblePanel</c> panel can be collapsed or expanded.
    /// </summary>
    public enum PanelExpandState
    {
        /// <summary>
        /// Collapsed is the first member, so it is the default value.
        /// </summary>
        Collapsed,
        Expanded
    }
}
