/*
 * Abstract base for mementos; it declares no state or members.
 */
namespace EvroLix.Forms
{
    public abstract class Memento
    {
        protected Memento()
        {
        }
    }
}
