namespace ZalneZa.Common
{
    /// <summary>
    ///   Defines a class which offers services to its clients.
    /// </summary>
    public interface ITypedServiceProvider
    {
        /// <summary>
        ///   Gets a service of the specified type.
        /// </summary>
        /// <typeparam name = "T">The type of service to retrieve.</typeparam>
        /// <returns>
        ///   The provided service of the specified type or null, if not supported.
        /// </returns>
        T Service<T>() where T : class;
    }
}
