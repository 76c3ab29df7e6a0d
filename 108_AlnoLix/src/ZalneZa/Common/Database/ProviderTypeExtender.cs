/*
 * Gives SqlServer and Oracle provider types a display caption; any other provider type returns
 * null, which callers must allow for.
 */
namespace ZalneZa.Common.Database
{
    public static class ProviderTypeExtender
    {
        public static string Caption(this ProviderType type)
        {
            switch (type)
            {
                case ProviderType.SqlServer:
                    return "Microsoft SQL Server";
                case ProviderType.Oracle:
                    return "Oracle Database Server";
                default:
                    return null;
            }
        }
    }
}
