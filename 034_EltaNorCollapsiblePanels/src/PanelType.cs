namespace EltaNor.CollapsiblePanels
{
    /// <summary>
    /// This enumeration is used to represent the type of a <c>CollapsiblePanel</c>.
    /// </summary>
    public enum PanelType
    {
        /// <summary>
        /// A collapse control causes all child panels being invisible.
        /// </summary>
        FullCollapse,

        /// <summary>
        /// A panel with a collapse control which causes all controls except
        /// its title panel being invisible.
        /// </summary>
        PartiallyCollapse
    }
}
