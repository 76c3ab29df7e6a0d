// Stand-in for Windows Identity Foundation 3.5 (Microsoft.IdentityModel.dll, namespace
// Microsoft.IdentityModel.Protocols.WSFederation): the WS-Federation message read from a form post.
using System.Web;

namespace Microsoft.IdentityModel.Protocols.WSFederation
{
    public abstract class WSFederationMessage
    {
        protected WSFederationMessage(string action)
        {
            Action = action;
        }

        /// <summary>The wa parameter.</summary>
        public string Action { get; private set; }

        /// <summary>The message the form post carries (wa), or null when it carries none this stand-in knows.</summary>
        public static WSFederationMessage CreateFromFormPost(HttpRequest request)
        {
            string action = request.Form["wa"];
            string result = request.Form["wresult"];
            if (action == "wsignin1.0" && !string.IsNullOrEmpty(result))
            {
                return new SignInResponseMessage(result);
            }
            return null;
        }
    }

    public class SignInResponseMessage : WSFederationMessage
    {
        public SignInResponseMessage(string result)
            : base("wsignin1.0")
        {
            Result = result;
        }

        /// <summary>The wresult parameter: the token response.</summary>
        public string Result { get; private set; }
    }
}
