namespace EvroLix.SpreadsheetDialogs.Actions
{
    public enum ActionHolders
    {
        /// <summary>
        /// Numeric values may be stored outside this code, which is why they are fixed.
        /// </summary>
        Undefined = 0,
        // Do not change existing values!
        Cell = 51,
        // Do not change existing values!
        Button = 53,
        // Do not change existing values!
        Report = 54,
        // Do not change existing values!
        Listview = 55,
    }
}
