/*
 * Declares the command-line argument with id db-system-user-name, using default Argument
 * behaviour.
 */
namespace ZalneZa.Common.Console.Arguments.Database
{
    public sealed class DbSystemUserNameArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("db-system-user-name");
    }
}
