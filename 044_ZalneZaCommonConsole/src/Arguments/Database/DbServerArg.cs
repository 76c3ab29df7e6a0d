/*
 * Declares the "db-server" argument. A value is accepted only when
 * ArgumentValueValidator.IsServerNameValid approves it.
 */
using ZalneZa.Common.Console.Arguments;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents SQL server name argument
    /// </summary>
    public class DbServerArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("db-server");

        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerNameValid(value);
        }
    }
}
