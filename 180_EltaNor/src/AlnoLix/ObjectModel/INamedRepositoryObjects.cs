namespace AlnoLix.ObjectModel
{
    // Represents a collection of IRepositoryObject instances
    // where each has, additionaly, a unique name that is changeable
    public interface INamedRepositoryObjects<out T, TArgs> : IRepositoryObjects<T>
        where T : IRepositoryObject
        where TArgs : AddedEventArgs<T>
    {
        /// <summary>
        /// This is a lookup by unique name, in addition to the index and Guid lookups inherited
        /// from IRepositoryObjects.
        /// </summary>
        T this[string uniqueName] { get; }
        /// <summary>
        /// The Added event's arguments carry the new item of type T.
        /// </summary>
        T Add(string name);
        event System.EventHandler<TArgs> Added;
    }
}
