/*
 * Pairs an int value with a position, both as public mutable fields.
 */
namespace EltaNor.Common.Quartz
{
    public class ValueSet
    {
        public int theValue;
        public int pos;
    }
}
