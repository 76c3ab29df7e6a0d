namespace ZalneZa.Repository.Core.Objects
{
    /// <summary>
    /// Defines the different property conversion types to convert a string to a specific type.
    /// <remarks>Do NOT push the order of the items!</remarks>
    /// </summary>
    internal enum ObjectPropertyConvertType
    {
        /// <summary>
        /// Defines the object id conversion type.
        /// </summary>
        ObjectId = 0,
        
        /// <summary>
        /// Defines the string conversion type.
        /// </summary>
        String = 1,
        
        /// <summary>
        /// Defines the bool conversion type.
        /// </summary>
        Bool = 2,

        /// <summary>
        /// Defines the int32 conversion type.
        /// </summary>
        Int = 3,

        /// <summary>
        /// Defines the int64 conversion type.
        /// </summary>
        Long = 4,

        /// <summary>
        /// Defines the double conversion type.
        /// </summary>
        Double = 5,

        /// <summary>
        /// Defines the byte[] conversion type.
        /// </summary>
        ByteArray = 6,

        /// <summary>
        /// Defines the DateTime conversion type.
        /// </summary>
        DateTime = 7
    }
}
