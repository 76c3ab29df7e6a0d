/*
 * Holds the fixed names used to build or read OAuth 1.0 Authorization headers: the scheme word and
 * the parameter keys.
 */
namespace ZalneZa.Common.Security.OAuth1
{
    internal static class OAuth1Constants
    {
        public const string AuthorizationScheme = "OAuth";

        public const string AccessKey = "oauth_consumer_key";
        public const string SignatureMethod = "oauth_signature_method";
        public const string Signature = "oauth_signature";
        public const string TimeStamp = "oauth_timestamp";
        public const string Nonce = "oauth_nonce";
        public const string Version = "oauth_version";
        /// <summary>
        /// Unlike the other keys, realm has no oauth_ prefix.
        /// </summary>
        public const string Realm = "realm";
    }
}
