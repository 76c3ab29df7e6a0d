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
        Selection = 3,
        // The modes 036's 10.1 convertor sets, from another version of this enum.
        Single = 4,
        Range = 5,
        // The names the client's task and POV code (169) uses.
        Complete = AllElements, Specific = Selection, Fixed = Single
    }
}
