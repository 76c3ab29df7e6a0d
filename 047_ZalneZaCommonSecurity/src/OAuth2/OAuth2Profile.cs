using ZalneZa.Common.Validation;
using System;

namespace ZalneZa.Common.Security.OAuth2
{
    /// <summary>
    /// Class that represents OAuth 2.0 security profile.
    /// </summary>
    public sealed class OAuth2Profile
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="clientId">Client ID.</param>
        /// <param name="clientSecret">Client secret.</param>
        /// <param name="authorizationUrl">Authorization endpoint URL string.</param>
        /// <param name="tokenUrl">Token endpoint URL string.</param>
        /// <param name="revocationUrl">Token revocation endpoint URL string.</param>
        /// <param name="redirectUrl">Callback endpoint URL string.</param>
        /// <exception cref="System.UriFormatException">One of passed URL strings is not in correct format.</exception>
        public OAuth2Profile(string clientId, string clientSecret, string authorizationUrl, string tokenUrl, string revocationUrl, string redirectUrl)
        {
            // ClientSecret is the only value not checked, so it may be null or empty.
            ArgumentValidator.IsNotNullOrEmpty("clientId", clientId);
            ArgumentValidator.IsNotNullOrEmpty("authorizationUrl", authorizationUrl);
            ArgumentValidator.IsNotNullOrEmpty("tokenUrl", tokenUrl);
            ArgumentValidator.IsNotNullOrEmpty("revocationUrl", revocationUrl);
            ArgumentValidator.IsNotNullOrEmpty("redirectUrl", redirectUrl);

            ClientId = clientId;
            ClientSecret = clientSecret;
            // Each Uri constructor throws UriFormatException on a malformed string. Since fields
            // are set in order, the first bad URL stops construction.
            AuthorizationEndpointUrl = new Uri(authorizationUrl);
            TokenEndpointUrl = new Uri(tokenUrl);
            TokenRevocationEndpointUrl = new Uri(revocationUrl);
            RedirectUrl = new Uri(redirectUrl);
        }

        /// <summary>
        /// Initializes a new instance with all needed URLs.
        /// </summary>
        /// <param name="clientId">Client ID.</param>
        /// <param name="clientSecret">Client secret.</param>
        /// <param name="authorizationUrl">Authorization endpoint URL.</param>
        /// <param name="tokenUrl">Token endpoint URL.</param>
        /// <param name="revocationUrl">Token revocation endpoint URL.</param>
        /// <param name="redirectUrl">Callback URL.</param>
        public OAuth2Profile(string clientId, string clientSecret, Uri authorizationUrl, Uri tokenUrl, Uri revocationUrl, Uri redirectUrl)
        {
            // The Uri overload checks only for null and does not require absolute URIs. A relative
            // URI passes here, although ToString reads Authority, which only absolute URIs
            // support.
            ArgumentValidator.IsNotNullOrEmpty("clientId", clientId);
            ArgumentValidator.IsNotNull("authorizationUrl", authorizationUrl);
            ArgumentValidator.IsNotNull("tokenUrl", tokenUrl);
            ArgumentValidator.IsNotNull("revocationUrl", revocationUrl);
            ArgumentValidator.IsNotNull("redirectUrl", redirectUrl);

            ClientId = clientId;
            // ClientSecret is again not validated and is passed as-is into Basic authentication
            // for the token and revocation calls.
            ClientSecret = clientSecret;
            AuthorizationEndpointUrl = authorizationUrl;
            TokenEndpointUrl = tokenUrl;
            TokenRevocationEndpointUrl = revocationUrl;
            RedirectUrl = redirectUrl;
        }

        /// <summary>
        /// Gets client ID.
        /// </summary>
        public string ClientId
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets client secret.
        /// </summary>
        public string ClientSecret
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets authorization endpoint URL.
        /// </summary>
        public Uri AuthorizationEndpointUrl
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets token endpoint URL.
        /// </summary>
        public Uri TokenEndpointUrl
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets token revocation endpoint URL.
        /// </summary>
        public Uri TokenRevocationEndpointUrl
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets callback URL.
        /// </summary>
        public Uri RedirectUrl
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns string representation of this profile.
        /// </summary>
        /// <returns>
        /// String object.
        /// </returns>
        public override string ToString()
        {
            // Only the authorization endpoint's host and port appear here; the client ID and
            // secret are never included.
            return String.Format("OAuth2: base url = {0}", AuthorizationEndpointUrl.Authority);
        }
    }
}
