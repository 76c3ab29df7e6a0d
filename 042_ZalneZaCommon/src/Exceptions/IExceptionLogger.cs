/*
 * Contract for logging a CommonException; other exception types cannot be passed.
 */
using System.Data.Common;

namespace ZalneZa.Common.Exceptions
{
    public interface IExceptionLogger
    {
        void LogException(CommonException e);
    }
}
