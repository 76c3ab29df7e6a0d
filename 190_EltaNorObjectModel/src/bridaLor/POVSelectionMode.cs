namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// How a POV's starting member is picked.
    /// </summary>
    public enum POVSelectionMode
    {
        FirstValue = 0,
        CurrentValue = 1,
        UserDefined = 2,
        // The modes the desktop client's POV settings (160) offer besides: all members, or none.
        All = 3,
        NA = 4,
        // The names the client's task and POV code (169) uses.
        Current = CurrentValue, UserSelectable = UserDefined, Global = 5
    }
}
