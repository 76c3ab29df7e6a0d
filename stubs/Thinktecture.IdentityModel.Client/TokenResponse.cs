// Stand-in for Thinktecture.IdentityModel.Client's TokenResponse: the JSON answer of a token endpoint, or its HTTP error.
using System.Collections.Generic;
using System.Net;
using System.Web.Script.Serialization;

namespace Thinktecture.IdentityModel.Client
{
    public class TokenResponse
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly string _httpError;

        public TokenResponse(string raw)
        {
            _values = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(raw);
        }

        public TokenResponse(HttpStatusCode statusCode, string reason)
        {
            _httpError = (int)statusCode + " " + reason;
        }

        public bool IsError
        {
            get { return _httpError != null || Error != null; }
        }

        /// <summary>The "error" of the answer, or the HTTP status of a failed request.</summary>
        public string Error
        {
            get { return _httpError ?? GetValue("error"); }
        }

        public string AccessToken
        {
            get { return GetValue("access_token"); }
        }

        public string RefreshToken
        {
            get { return GetValue("refresh_token"); }
        }

        private string GetValue(string name)
        {
            object value;
            return _values.TryGetValue(name, out value) && value != null ? value.ToString() : null;
        }
    }
}
