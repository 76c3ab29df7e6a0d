/*
 * Empty class that only code in this assembly or derived classes can construct.
 */
namespace AlnoLix.Tree
{
    public class ClassFactoryInternal
    {
        protected internal ClassFactoryInternal()
        {
        }
    }
}
