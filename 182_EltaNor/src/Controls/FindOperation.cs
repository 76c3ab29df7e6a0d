namespace EltaNor.Controls
{
    /// <summary>
    /// Enumerates the search operations.
    /// </summary>
    public enum FindOperation
    {
        /// <summary>
        /// FindAll is 0, the default when no operation has been set.
        /// </summary>
        FindAll = 0,
        FindInPreviousResult = 1,
        FindNext = 2,
        FindPrevious = 3,
        Discard = 4
    }

}
