/*
 * Reports whether every bit of flag is set in type; a zero flag always matches.
 */
namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig
{
    public static class OperationTypeExtender
    {
        public static bool HasFlag(this OperationType type, OperationType flag)
        {
            var result = (type & flag) == flag;
            return result;
        }
    }
}
