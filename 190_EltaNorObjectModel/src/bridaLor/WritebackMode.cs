/*
 * Writeback switch in which Default, as zero, stands apart from Enabled and Disabled.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    public enum WritebackMode
    {
        Default = 0,
        Enabled = 1,
        Disabled = 2
    }
}
