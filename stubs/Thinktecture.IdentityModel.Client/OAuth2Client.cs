// Stand-in for Thinktecture.IdentityModel.Client's OAuth2Client: builds the authorize URL of the code flow and
// posts token requests (form fields, client credentials as Basic authentication) to the token endpoint.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Thinktecture.IdentityModel.Client
{
    public class OAuth2Client
    {
        public enum ClientAuthenticationStyle
        {
            BasicAuthentication
        }

        private readonly Uri _address;
        private readonly HttpClient _client = new HttpClient();

        /// <summary>A client of an authorize endpoint.</summary>
        public OAuth2Client(Uri address)
        {
            _address = address;
        }

        /// <summary>A client of a token endpoint that authenticates with the client's id and secret.</summary>
        public OAuth2Client(Uri address, string clientId, string clientSecret, ClientAuthenticationStyle style)
            : this(address)
        {
            _client.SetBasicAuthentication(clientId, clientSecret);
        }

        /// <summary>The authorize URL that asks for a code; parameters passed as null are left out.</summary>
        public string CreateCodeFlowUrl(string clientId, string scope, string redirectUri, string state, string nonce)
        {
            var values = new Dictionary<string, string>
            {
                { "response_type", "code" },
                { "client_id", clientId },
                { "scope", scope },
                { "redirect_uri", redirectUri },
                { "state", state },
                { "nonce", nonce }
            };
            string query = string.Join("&", values.Where(v => v.Value != null).Select(v => v.Key + "=" + Uri.EscapeDataString(v.Value)));
            return _address.AbsoluteUri + (string.IsNullOrEmpty(_address.Query) ? "?" : "&") + query;
        }

        public Task<TokenResponse> RequestAuthorizationCodeAsync(string code, string redirectUri)
        {
            return RequestAsync(new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", code },
                { "redirect_uri", redirectUri }
            });
        }

        public Task<TokenResponse> RequestRefreshTokenAsync(string refreshToken)
        {
            return RequestAsync(new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", refreshToken }
            });
        }

        private async Task<TokenResponse> RequestAsync(Dictionary<string, string> form)
        {
            HttpResponseMessage response = await _client.PostAsync(_address, new FormUrlEncodedContent(form)).ConfigureAwait(false);

            // A token endpoint answers a refused grant with 400 and a JSON error; other failures carry no token answer.
            if (response.IsSuccessStatusCode || response.StatusCode == HttpStatusCode.BadRequest)
            {
                return new TokenResponse(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }

            return new TokenResponse(response.StatusCode, response.ReasonPhrase);
        }
    }
}
