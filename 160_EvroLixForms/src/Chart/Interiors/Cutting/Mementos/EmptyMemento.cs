/*
 * Memento subclass without state, exposed as a single shared Empty instance.
 */
namespace EvroLix.Forms.Chart.Interiors.Cutting.Mementos
{
    public class EmptyMemento : Memento
    {
        public static readonly Memento Empty = new EmptyMemento();

        public EmptyMemento()
        {
        }
    }
}
