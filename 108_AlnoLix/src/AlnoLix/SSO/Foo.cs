/*
 * Empty public class whose only constructor takes no arguments and does nothing.
 */
namespace AlnoLix.SSO
{
    public class Foo
    {
        public Foo()
        {
        }
    }
}
