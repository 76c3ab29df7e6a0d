namespace EltaNor.ObjectProperties.Common
{
    /// <summary>
    /// Identifies the type of string properties
    /// </summary>
    public enum EditedStringProperty
    {
        Name,
        Description,
        /// <summary>
        /// Both stands for the case where Name and Description are edited together.
        /// </summary>
        Both
    }
}
