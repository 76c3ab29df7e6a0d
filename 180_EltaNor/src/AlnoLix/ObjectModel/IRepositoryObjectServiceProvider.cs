namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// The T : class constraint lets implementations return null when they do not offer the
    /// service.
    /// </summary>
    public interface IRepositoryObjectServiceProvider
    {
        // Gets the service object of the specified type for this object
        T Service<T>() where T : class;
    }
}
