namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// How the members for a parameter are chosen; None is the default value.
    /// </summary>
    public enum ParameterSelectionMode
    {
        None = 0,
        Automatic = 1,
        AllElements = 2,
        Selection = 3
    }
}
