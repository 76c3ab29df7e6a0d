using System;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Net;
using System.Web;
using ZalneZa.Common.Validation;
using Thinktecture.IdentityModel.Client;
using System.Data.Common;

namespace ZalneZa.Common.Security.OAuth2
{
    /// <summary>
    /// Main class that provides support for OAuth 2.0.
    /// </summary>
    public sealed class OAuth2Security
    {
        /// <summary>
        /// Security profile.
        /// </summary>
        private OAuth2Profile _profile;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="profile">OAuth2 profile.</param>
        public OAuth2Security(OAuth2Profile profile)
        {
            ArgumentValidator.IsNotNull("profile", profile);

            _profile = profile;
        }

        /// <overloads>Authenticates a user.</overloads>
        /// <summary>
        /// Authenticates a user and provide user context.
        /// </summary>
        /// <param name="callback">
        /// Callback instance that is used when external application window needs to be shown.
        /// </param>
        /// <returns>Authentication object that contains access and refresh token.</returns>
        /// <remarks>
        /// If other means of authentication are necessary for the first time (username/password for example),
        /// they must be provided by callback object.
        /// If callback object returns null for authentication uri, authentication fails.
        /// </remarks>
        /// <exception cref="System.OperationCanceledException">Authentication window has been cancelled.</exception>
        /// <exception cref="AuthenticationException">Authentication response received from authentication server indicates failure.</exception>
        /// <exception cref="SecurityException">Tokens could not be retrieved from authentication server.</exception>
        public OAuth2Authentication Authenticate(IAuthenticationCallback callback)
        {
            ArgumentValidator.IsNotNull("callback", callback);

            // Getting the code first means a cancelled or failed sign-in throws before the token
            // endpoint is ever contacted.
            string authorizationCode = GetAuthorizationCode(callback);

            OAuth2Client tokenClient = new OAuth2Client(_profile.TokenEndpointUrl, _profile.ClientId, _profile.ClientSecret, OAuth2Client.ClientAuthenticationStyle.BasicAuthentication);
            // The redirect URL is sent as OriginalString, exactly as configured. In the code flow
            // it has to match the value sent in the authorization request, which also uses
            // OriginalString.
            TokenResponse tokens = tokenClient.RequestAuthorizationCodeAsync(authorizationCode, _profile.RedirectUrl.OriginalString).Result;

            return ProcessTokens(tokens);
        }

        /// <summary>
        /// Authenticates a user using persisted authentication object.
        /// </summary>
        /// <param name="authentication">Authentication object.</param>
        /// <returns>New authentication object.</returns>
        public OAuth2Authentication Authenticate(OAuth2Authentication authentication)
        {
            ArgumentValidator.IsNotNull("authentication", authentication);

            OAuth2Client tokenClient = new OAuth2Client(_profile.TokenEndpointUrl, _profile.ClientId, _profile.ClientSecret, OAuth2Client.ClientAuthenticationStyle.BasicAuthentication);
            // The returned object is new; the passed authentication keeps its old tokens and is
            // not closed here.
            TokenResponse tokens = tokenClient.RequestRefreshTokenAsync(authentication.RefreshToken).Result;

            return ProcessTokens(tokens);
        }

        /// <overloads>Add security tokens to HTTP requests.</overloads>
        /// <summary>
        /// Adds security tokens to HTTP request.
        /// </summary>
        /// <param name="authentication">Authentication object containing security tokens.</param>
        /// <param name="request">HTTP request instance.</param>
        public void AuthorizeRequest(OAuth2Authentication authentication, HttpRequest request)
        {
            ArgumentValidator.IsNotNull("authentication", authentication);
            ArgumentValidator.IsNotNull("request", request);

            authentication.AuthorizeRequest(request);
        }
        
        /// <summary>
        /// Adds security tokens to HTTP request.
        /// </summary>
        /// <param name="authentication">Authentication object containing security tokens.</param>
        /// <param name="request">HTTP request instance.</param>
        public void AuthorizeRequest(OAuth2Authentication authentication, HttpRequestMessage request)
        {
            ArgumentValidator.IsNotNull("authentication", authentication);
            ArgumentValidator.IsNotNull("request", request);

            authentication.AuthorizeRequest(request);
        }

        /// <summary>
        /// Gets authentication header that should be added to HTTP request.
        /// </summary>
        /// <param name="authentication">Authentication object containing security tokens.</param>
        /// <returns>Authentication header needed for putting into HTTP request.</returns>
        public AuthenticationHeaderValue AuthorizeRequest(OAuth2Authentication authentication)
        {
            ArgumentValidator.IsNotNull("authentication", authentication);

            return authentication.AuthorizeRequest();
        }

        /// <summary>
        /// Gets authorization code from an authorization server.
        /// </summary>
        /// <param name="callback">Authentication requests handler.</param>
        /// <returns>Authorization code string.</returns>
        private string GetAuthorizationCode(IAuthenticationCallback callback)
        {
            OAuth2Client authorizationClient = new OAuth2Client(_profile.AuthorizationEndpointUrl);
            // The two trailing arguments are fresh ObjectId values on every call; no scope is
            // requested, which is the null argument.
            string state = ObjectId.NewId().ToString();
            string authenticationUrl = authorizationClient.CreateCodeFlowUrl(_profile.ClientId, null, _profile.RedirectUrl.OriginalString, state, ObjectId.NewId().ToString());

            // A false result from the window means the user cancelled, and that maps to
            // OperationCanceledException, not AuthenticationException.
            if (callback.ShowAuthenticationWindow(new Uri(authenticationUrl)))
            {
                Uri authenticationResponse = callback.GetAuthenticationResponse();
                if (authenticationResponse != null)
                {
                    // AbsoluteUri is parsed for the code or error parameters; a response with
                    // neither one reaches the error branch with a null Error.
                    AuthorizeResponse response = new AuthorizeResponse(authenticationResponse.AbsoluteUri);
                    if (!String.IsNullOrWhiteSpace(response.Code))
                    {
                        if (!String.Equals(response.State, state, StringComparison.Ordinal))
                        {
                            throw new AuthenticationException(GetType(), new Exception("Invalid state"), "Authentication has failed");
                        }
                        return response.Code;
                    }
                    else
                    {
                        throw new AuthenticationException(GetType(), new Exception(response.Error), "Authentication has failed");
                    }
                }
                else
                {
                    throw new AuthenticationException(GetType(), new Exception("Invalid URI"), "Authentication has failed");
                }
            }
            else
            {
                throw new OperationCanceledException("Login has been cancelled");
            }
        }

        /// <summary>
        /// Processes response coming from authorization server.
        /// </summary>
        /// <param name="response">Response object.</param>
        /// <returns>Authentication object.</returns>
        private OAuth2Authentication ProcessTokens(TokenResponse response)
        {
            if (response == null) throw new SecurityException(GetType(), 82, "Failed to retrieve access token");
            // A refresh token is required as well, so a server that returns only an access token
            // is treated as a failure.
            if (response.IsError || String.IsNullOrWhiteSpace(response.AccessToken) || String.IsNullOrWhiteSpace(response.RefreshToken))
            {
                throw new SecurityException(GetType(), 82, new Exception(response.Error), "Failed to retrieve access token");
            }

            return new OAuth2Authentication(_profile, response.AccessToken, response.RefreshToken);
        }
    }
}
