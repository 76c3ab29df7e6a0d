namespace EltaNor.CollapsiblePanels
{
    /// <summary>
    /// Represents the method that handles a change of the minimal size
    /// of a <c>CollapsiblePanel</c> group.
    /// </summary>
    public delegate void MinimalSizeChangedEvent(object sender, MinimalSizeChangedEventArgs e);
}
