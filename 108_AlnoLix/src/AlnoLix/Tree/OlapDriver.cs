/*
 * Offers two driver choices, ODBO at 0 and XMLA at 1; XMLA is 2 in AleaDriver, so integer casts
 * between the two enums do not line up.
 */
namespace AlnoLix.Tree
{
    public enum OlapDriver
    {
        ODBO = 0,
        XMLA = 1,
    }
}
