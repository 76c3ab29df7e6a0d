/*
 * Holds fixed strings for the Twitter web part: service base addresses, the API version, and the
 * names of the two access-token cookies read by the user control.
 */
namespace Dorveren.WebParts.Twitter
{
    public static class TwitterConstants
    {
        public const string Authority = "https://api.twitter.com";
        public const string OAuthAuthority = "https://twitter.com/oauth";
        public const string Version = "1";
        public const string AccessTokenCookie = "Dorveren_WebParts_Twitter_AccessToken";
        public const string AccessTokenSecretCookie = "Dorveren_WebParts_Twitter_AccessTokenSecret";
    }
}
