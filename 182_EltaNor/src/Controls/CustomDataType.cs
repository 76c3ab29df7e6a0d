namespace EltaNor.Controls
{
    /// <summary>
    /// Enumerates the kinds of custom data.
    /// </summary>
    public enum CustomDataType
    {
        /// <summary>
        /// Values are explicit, so reordering members here doesn't change them. Keep the numbers
        /// fixed.
        /// </summary>
        Value = 0,
        Variable = 1,
        Formula = 2,
        Member = 3,
        Parameter = 4,
        MDX = 5,
        XML = 6,
        AttributeFormula = 7,
        // The names the client forms (186) use.
        String = 8,
        Text = 9,
        Static = 10,
        // The name the client's panes (193) use.
        Calculation = Formula,
        // The names the list designers (154) use.
        Sql = 11,
    }

}
