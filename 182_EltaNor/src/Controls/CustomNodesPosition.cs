namespace EltaNor.Controls
{
    /// <summary>
    /// Enumerates the current insertion style of custom data if the QAB is set to extra items.
    /// </summary>
    public enum CustomNodesPosition
    {

        /// <summary>
        /// No placeholder will be inserted.
        /// </summary>
        None,

        /// <summary>
        /// Placeholders will be inserted at the front of the extra items placeholder.
        /// </summary>
        First,

        /// <summary>
        /// Placeholders will be inserted right after the extra items placeholders.
        /// </summary>
        AfterExtraItems,

        /// <summary>
        /// Placeholders will be inserted at the tail of the collection.
        /// </summary>
        End

    }

}
