/*
 * Lists three driver choices with fixed integer values 0 to 2.
 */
namespace AlnoLix.Tree
{
    public enum AleaDriver
    {
        ODBO = 0,
        Native = 1,
        XMLA = 2 ,
    }
}
