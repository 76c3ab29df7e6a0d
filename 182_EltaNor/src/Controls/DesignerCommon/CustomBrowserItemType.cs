namespace EltaNor.Controls.DesignerCommon
{
    /// <summary>
    /// Enumerates the item kinds shown by the custom browser.
    /// </summary>
    public enum CustomBrowserItemType
    {
        /// <summary>
        /// NA is 0, so an unassigned field reads as NA. Each folder kind is followed by the value
        /// of its item kind.
        /// </summary>
        NA = 0,
        Element = 1,
        LevelsFolder = 2,
        Level = 3,
        SetsFolder = 4,
        Set = 5,
        ProjectVariablesFolder = 6,
        ProjectVariable = 7,
        ReportVariablesFolder = 8,
        ReportVariable = 9,
        VariableElement = 10,
        DataspaceTuple = 11,
        DataspaceSet = 12
    }

}
