/*
 * Lists two authentication kinds, basic and custom, numbered 0 and 1.
 */
namespace QuateTo.Tools.Authentication
{
    public enum AuthenticationType
    {
        BasicAuthentication,
        CustomAuthentication,
    }
}
