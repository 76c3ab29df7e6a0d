namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Stored as short, so values must fit in 16 bits.
    /// </summary>
    public enum ScalingMode : short
    {
        Horizontal = 0,
        Vertical = 1,
        Both = 2,
        // The client forms (160): a scale by percentage.
        Percentage = 3
    }
}
