using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// Represents a parent that can contain other checkables.
    /// </summary>
    public interface ICheckableParent : ICheckable
    {
        /// <summary>
        /// Check status taking every contained object into account.
        /// </summary>
        CheckStatus CheckStatusRecursive { get; }
        bool ContainsNewObjects { get; }
        /// <summary>
        /// With recursive set, the operation also applies to contained objects.
        /// </summary>
        new bool CheckOut(bool recursive);
        new bool CheckIn(bool recursive);
        new bool CheckIn(bool recursive, string comment);
        new bool UndoCheckOut(bool recursive);
    }
}
