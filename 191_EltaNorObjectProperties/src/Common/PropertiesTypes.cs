namespace EltaNor.ObjectProperties.Common
{
    /// <summary>
    /// Identifier enum shared with the PropertyEditor.
    /// </summary>
    public enum PropertiesTypes
    {
        /// <summary>
        /// Shared with the PropertyEditor, so renaming or reordering members changes the names and
        /// underlying values both sides use.
        /// </summary>
        Name,
        Description,
        Default,
        SapVariables,
        Inherit,
        UseValueCache,
        UseAttributeCache,
        ValuesSharing,
        UpdateSchedule
    }

    /// <summary>
    /// ReadonlyDelegate can be used to determine whether a property is readonly or not.
    /// 
    /// TRUE is READONLY
    /// FALSE is READ/WRITE
    /// </summary>
    public delegate bool ReadOnlyDelegate();
}
