namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig
{
    /// <summary>
    /// This class adds extended methods to OperationType enum
    /// </summary>
    public static class OperationTypeExtender
    {
        /// <summary>
        ///  This extension method checks to see if one enum set has a flag defined
        /// </summary>
        public static bool HasFlag(this OperationType type, OperationType flag)
        {
            // True only when every bit of flag is set in type; a zero flag always yields true.
            // Example: type 0110, flag 0010 gives true; flag 0011 gives false.
            return (type & flag) == flag;
        }
    }
}
