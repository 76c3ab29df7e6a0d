/*
 * Declares a type that can produce and restore a Memento.
 */
namespace EvroLix.Forms
{
    public interface IMementable
    {
        Memento CreateMemento();
        void SetMemento(Memento memento);
    }
}
