/*
 * Maps the Prefer, Require, Allow and Disable modes to captions equal to their member names. Any
 * other value, including an integer cast to the enum, throws ArgumentOutOfRangeException.
 */
namespace ZalneZa.Common.Database.PostgreSql
{
    public static class PostgreSqlSslModeExtensions
    {
        public static string Caption(this PostgreSqlSslMode mode)
        {
            switch (mode)
            {
                case PostgreSqlSslMode.Prefer: return "Prefer";
                case PostgreSqlSslMode.Require: return "Require";
                case PostgreSqlSslMode.Allow: return "Allow";
                case PostgreSqlSslMode.Disable: return "Disable";
                default: throw new System.ArgumentOutOfRangeException(nameof(mode));
            }
        }
    }
}
