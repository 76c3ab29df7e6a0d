namespace ZalneZa.Common.Collections
{
    using System.Threading.Tasks;

    /// <summary>
    ///   Object with asynchronous loading
    /// </summary>
    public interface ILoadAsync
    {
        /// <summary>
        /// Load object asynchronously
        /// </summary>
        /// <returns>The Task instance to track operation status</returns>
        Task LoadAsync();

        /// <summary>
        /// Returns information about loading of an object
        /// </summary>
        bool IsLoaded { get; }

    }

}
