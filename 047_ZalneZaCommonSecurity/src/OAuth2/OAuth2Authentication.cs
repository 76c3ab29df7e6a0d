using System.Web;
using ZalneZa.Common.Validation;
using System.Net.Http.Headers;
using System.Net.Http;
using System;

namespace ZalneZa.Common.Security.OAuth2
{
    /// <summary>
    /// Provides support for OAuth 2.0 authentication process.
    /// </summary>
    /// <remarks>
    /// Objects of <see cref="OAuth2Authentication"/> class hold authentication information with all needed tokens.
    /// If both tokens <see cref="AccessToken"/> and <see cref="RefreshToken"/> are not valid, authentication process should be repeated.
    /// </remarks>
    public sealed class OAuth2Authentication : IDisposable
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="profile">Security profile.</param>
        /// <param name="accessToken">Access token.</param>
        /// <param name="refreshToken">Refresh token.</param>
        public OAuth2Authentication(OAuth2Profile profile, string accessToken, string refreshToken)
        {
            // Both tokens must be present at construction; Close is what later sets them to null.
            ArgumentValidator.IsNotNull("profile", profile);
            ArgumentValidator.IsNotNullOrEmpty("accessToken", accessToken);
            ArgumentValidator.IsNotNullOrEmpty("refreshToken", refreshToken);

            Profile = profile;
            AccessToken = accessToken;
            RefreshToken = refreshToken;
        }

        /// <summary>
        /// Gets security profile.
        /// </summary>
        /// <value>
        /// An object of <see cref="OAuth2Profile"/> class.
        /// </value>
        public OAuth2Profile Profile
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets access token.
        /// </summary>
        public string AccessToken
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets refresh token.
        /// </summary>
        public string RefreshToken
        {
            get;
            private set;
        }

        /// <overloads>Adds tokens to HTTP requests.</overloads>
        /// <summary>
        /// Adds tokens to HTTP request.
        /// </summary>
        /// <param name="request">HTTP request.</param>
        public void AuthorizeRequest(HttpRequest request)
        {
            ArgumentValidator.IsNotNull("request", request);

            // Any earlier Authorization header is removed first, so the request ends up with
            // exactly one bearer header.
            AuthenticationHeaderValue authorization = AuthorizeRequest();
            request.Headers.Remove("Authorization");
            request.Headers.Add("Authorization", authorization.ToString());
        }

        /// <summary>
        /// Adds tokens to HTTP request.
        /// </summary>
        /// <param name="request">HTTP request.</param>
        public void AuthorizeRequest(HttpRequestMessage request)
        {
            ArgumentValidator.IsNotNull("request", request);

            AuthenticationHeaderValue authorization = AuthorizeRequest();
            request.Headers.Authorization = authorization;
        }

        /// <summary>
        /// Gets bearer authentication header.
        /// </summary>
        /// <returns>The header value.</returns>
        public AuthenticationHeaderValue AuthorizeRequest()
        {
            // After Close, AccessToken is null, and the header then carries the Bearer scheme with
            // no token.
            AuthenticationHeaderValue authorization = new AuthenticationHeaderValue("Bearer", AccessToken);
            return authorization;
        }

        /// <summary>
        /// Revokes token persisted regardless the type.
        /// </summary>
        public void Close()
        {
            // Each token is revoked only while it is still set and is cleared only after
            // revocation succeeds, so a second Close or Dispose makes no further calls.
            if (!String.IsNullOrWhiteSpace(AccessToken))
            {
                RevokeToken(AccessToken, "access_token");
                AccessToken = null;
            }

            // If revoking the access token throws, the refresh token is neither revoked nor
            // cleared, and calling Close again retries both.
            if (!String.IsNullOrWhiteSpace(RefreshToken))
            {
                RevokeToken(RefreshToken, "refresh_token");
                RefreshToken = null;
            }
        }

        /// <summary>
        /// Closes this authentication object.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Revokes token, type-specific.
        /// </summary>
        /// <param name="token">Token to revoke.</param>
        /// <param name="tokenType">Token type hint: "access_token" or "refresh_token"</param>
        private void RevokeToken(string token, string tokenType)
        {
            // The client sends the profile's client ID and secret as Basic credentials, together
            // with the token and its type hint as form fields.
            HttpClient httpClient = new HttpClient();
            httpClient.SetBasicAuthentication(Profile.ClientId, Profile.ClientSecret);

            FormUrlEncodedContent postData = new FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string>() { { "token", token }, { "token_type_hint", tokenType } });
            // Blocks on the async post with .Result; network failures surface wrapped in an
            // AggregateException, not as SecurityException.
            HttpResponseMessage response = httpClient.PostAsync(Profile.TokenRevocationEndpointUrl, postData).Result;

            if (!response.IsSuccessStatusCode)
            {
                throw new SecurityException(GetType(), 82, "Failed to revoke token");
            }
        }
    }
}
