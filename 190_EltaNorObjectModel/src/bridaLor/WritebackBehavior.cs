/*
 * Writeback style in which Default is zero, the value an unset field holds.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    public enum WritebackBehavior
    {
        Default = 0,
        Spreadsheet = 1,
        Form = 2,
    }
}
