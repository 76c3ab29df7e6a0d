namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services
{
    /// <summary>
    /// The HTTP session interface exposing access methods to the HTTP session object.
    /// </summary>
    public interface IHttpSession
    {
        /// <summary>
        /// Checks if an object with the specified key already exists in the session
        /// </summary>
        /// <param name="key">The key of the value to be checked</param>
        /// <returns>True if such key exists, false otherwise</returns>
        bool Contains(string key);

        /// <summary>
        /// Gets a typed instance of an object from the session
        /// </summary>
        /// <typeparam name="T">The type of the object to be obtained</typeparam>
        /// <param name="key">The unique key by which the object has been initially saved in the session</param>
        /// <returns>A strongly typed instance of the specified object, if none is found it returns default</returns>
        T Get<T>(string key);

        /// <summary>
        /// Removes an instance object from the session
        /// </summary>
        /// <param name="key">The unique key by which the object has been initially saved in the session</param>
        void Remove(string key);

        /// <summary>
        /// Saves the specified instnance in the session with the specifid key
        /// </summary>
        /// <param name="key">The key to be used to save the instance</param>
        /// <param name="instance">The actual object instace to be saved</param>
        void Add(string key, object instance);

        /// <summary>
        /// Gets or sets the LCID for this session
        /// </summary>
        int LCID { get; set; }
    }
}
