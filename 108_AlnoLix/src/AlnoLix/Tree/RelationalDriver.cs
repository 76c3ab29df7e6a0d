/*
 * Lists four relational driver choices numbered 0 to 3, Custom last.
 */
namespace AlnoLix.Tree
{
    public enum RelationalDriver
    {
        ODBC = 0,
        OLEDB = 1,
        ADONET = 2,
        Custom = 3,
    }
}
