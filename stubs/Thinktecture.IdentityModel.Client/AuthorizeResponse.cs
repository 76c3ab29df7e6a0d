// Stand-in for Thinktecture.IdentityModel.Client's AuthorizeResponse: the parameters of the URL an authorize endpoint redirects to.
using System;
using System.Collections.Specialized;
using System.Web;

namespace Thinktecture.IdentityModel.Client
{
    public class AuthorizeResponse
    {
        private readonly NameValueCollection _values;

        public AuthorizeResponse(string raw)
        {
            // The code flow answers in the query; an answer in the fragment is read from there.
            var url = new Uri(raw);
            string parameters = url.Fragment.Length > 1 ? url.Fragment : url.Query;
            _values = HttpUtility.ParseQueryString(parameters.TrimStart('#', '?'));
        }

        public string Code
        {
            get { return _values["code"]; }
        }

        public string Error
        {
            get { return _values["error"]; }
        }

        public string State
        {
            get { return _values["state"]; }
        }
    }
}
