namespace ZalneZa.Repository.Core.Objects
{
    /// <summary>
    /// Defines the different object property types.
    /// </summary>
    internal enum ObjectPropertyType
    {
        /// <summary>
        /// Defines a non lazy (common) property.
        /// </summary>
        NonLazy = 0,
        
        /// <summary>
        /// Defines a lazy (blob-type) property.
        /// </summary>
        Lazy = 1,
        
        /// <summary>
        /// Defines a system property.
        /// </summary>
        System = 2,

        /// <summary>
        /// Defines a history property which is special to other types.
        /// </summary>
        HistoryStamp = 3
    }
}
