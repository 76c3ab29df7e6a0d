namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Both allows fixed and computed values together.
    /// </summary>
    public enum ValueMode
    {
        Static = 0,
        Dynamic = 1,
        Both = 2
    }
}
