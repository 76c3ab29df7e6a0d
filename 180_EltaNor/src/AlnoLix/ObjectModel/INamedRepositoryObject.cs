namespace AlnoLix.ObjectModel
{
    // A repository object that has a (unique) name.
    public interface INamedRepositoryObject : IRepositoryObject, INamedObject
    {
    }
}
