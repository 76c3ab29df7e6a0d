/*
 * Holds the Bearer scheme word for OAuth 2.0 Authorization headers.
 */
namespace ZalneZa.Common.Security.OAuth2
{
    internal static class OAuth2Constants
    {
        public const string AuthorizationScheme = "Bearer";
    }
}
