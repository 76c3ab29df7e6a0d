namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// How a POV's starting member is picked.
    /// </summary>
    public enum POVSelectionMode
    {
        FirstValue = 0,
        CurrentValue = 1,
        UserDefined = 2
    }
}
