namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Both allows fixed and computed values together.
    /// </summary>
    public enum ValueMode
    {
        Static = 0,
        Dynamic = 1,
        Both = 2,
        // The names the client's task and POV code (169) uses.
        DirectValue = Static
    }
}
