/*
 * Implements Twitter's OAuth 1.0a sign-in and signed REST posts on top of HttpWebRequest.
 * TwitterOAuth runs the sign-in steps in order: GetAuthenticationToken gets a request token,
 * GetAuthorisationUrl sends the user to approve it, and GetAccessResponse trades the callback's
 * token and verifier for the access token. TwitterPush then posts statuses using the consumer key
 * and the access token pair. Both go through the static Send, which signs every request with
 * HMAC-SHA1 and returns the status and body even for error answers. Base addresses come from the
 * property bag when set there, otherwise from TwitterConstants.
 */
namespace Dorveren.WebParts.Twitter
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;

    using Dorveren.CompanyOn.Core;

    /// <summary>A request or access token of Twitter's OAuth 1.0a sign-in, with its secret.</summary>
    public class OAuthToken
    {
        public string Token { get; set; }
        public string TokenSecret { get; set; }
    }

    /// <summary>The status and body of a Twitter REST answer.</summary>
    public class RestResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public string Content { get; set; }
    }

    /// <summary>
    /// Twitter's OAuth 1.0a sign-in for the consumer (application) key: a request token for the callback URL,
    /// the page where the user authorises it, and the access token for the verifier Twitter sends back.
    /// The property-bag keys Dorveren_WebParts_Twitter_Authority and Dorveren_WebParts_Twitter_OAuthAuthority
    /// point it at another address.
    /// </summary>
    public class TwitterOAuth
    {
        private readonly string consumerKey;
        private readonly string consumerSecret;

        public TwitterOAuth(string consumerKey, string consumerSecret)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
        }

        public string CallBackUrl { get; set; }

        /// <summary>
        /// The request-token, access-token and REST URLs are all built on this address.
        /// </summary>
        internal static string Authority => Setting("Dorveren_WebParts_Twitter_Authority", TwitterConstants.Authority);

        internal static string OAuthAuthority => Setting("Dorveren_WebParts_Twitter_OAuthAuthority", TwitterConstants.OAuthAuthority);

        public OAuthToken GetAuthenticationToken()
        {
            // No token or secret exists yet, so the request is signed with the consumer secret
            // alone. Without a callback URL, the out-of-band value "oob" is sent instead.
            RestResponse response = Send(consumerKey, consumerSecret, null, null, "POST", Authority + "/oauth/request_token",
                new Dictionary<string, string> { { "oauth_callback", CallBackUrl ?? "oob" } }, null);
            // The body is form-encoded with oauth_token and oauth_token_secret. A body without
            // these keys, such as an error answer, yields a token whose fields are null.
            var answer = HttpUtility.ParseQueryString(response.Content);
            return new OAuthToken { Token = answer["oauth_token"], TokenSecret = answer["oauth_token_secret"] };
        }

        public Uri GetAuthorisationUrl(OAuthToken token)
        {
            // A null token becomes an empty value instead of throwing.
            return new Uri(OAuthAuthority + "/authorize?oauth_token=" + Uri.EscapeDataString(token.Token ?? string.Empty));
        }

        /// <summary>Exchanges the oauth_token and oauth_verifier of Twitter's callback request for the access token.</summary>
        public RestResponse GetAccessResponse(HttpRequest callback)
        {
            // No token secret is passed here, so the signing key is the encoded consumer secret
            // followed by an empty token part.
            return Send(consumerKey, consumerSecret, callback.QueryString["oauth_token"], null, "POST", Authority + "/oauth/access_token",
                new Dictionary<string, string> { { "oauth_verifier", callback.QueryString["oauth_verifier"] ?? string.Empty } }, null);
        }

        private static string Setting(string key, string fixedAddress)
        {
            string address = Utilities.GetPropertyRecursive(key);
            // A non-empty property-bag value overrides the fixed address.
            return address.Length > 0 ? address : fixedAddress;
        }

        /// <summary>Sends the request signed with HMAC-SHA1 (the form fields are signed and sent as the body).</summary>
        internal static RestResponse Send(string consumerKey, string consumerSecret, string token, string tokenSecret, string method, string url,
                                          IDictionary<string, string> oauthParameters, IDictionary<string, string> form)
        {
            // Parameters are kept sorted by ordinal key, so the Authorization header lists them in
            // a stable order. The fixed entries are added with Add, so an oauthParameters entry
            // using one of these keys throws ArgumentException. The nonce is a fresh GUID as 32
            // hex digits, and the timestamp is whole seconds since 1970-01-01 UTC.
            var oauth = new SortedDictionary<string, string>(oauthParameters, StringComparer.Ordinal)
            {
                { "oauth_consumer_key", consumerKey },
                { "oauth_nonce", Guid.NewGuid().ToString("N") },
                { "oauth_signature_method", "HMAC-SHA1" },
                { "oauth_timestamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString() },
                { "oauth_version", "1.0" }
            };
            // The token is signed and sent only when present; the request-token step has none.
            if (!string.IsNullOrEmpty(token))
            {
                oauth["oauth_token"] = token;
            }
            // Form fields are part of both the signature and the body, so a null form becomes an
            // empty one rather than failing.
            form = form ?? new Dictionary<string, string>();
            // Each pair is encoded before sorting, and the sort compares the whole key=value text;
            // for example, b=1 and a=2 give a=2&b=1.
            string parameters = string.Join("&", oauth.Concat(form).Select(p => Encode(p.Key) + "=" + Encode(p.Value)).OrderBy(p => p, StringComparer.Ordinal));
            // The signature base string is the method, the encoded URL and the encoded parameter
            // string, joined by &. The URL is used exactly as given.
            string signatureBase = method + "&" + Encode(url) + "&" + Encode(parameters);
            // The signing key is the encoded consumer secret, then &, then the encoded token
            // secret, which is empty when none is given.
            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Encode(consumerSecret) + "&" + Encode(tokenSecret ?? string.Empty))))
            {
                // The signature is added only after signing, so it appears in the header but never
                // in its own base string.
                oauth["oauth_signature"] = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(signatureBase)));
            }

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            // Each header value is percent-encoded and quoted, for example oauth_version="1.0",
            // and the pairs are separated by a comma and a space.
            request.Headers[HttpRequestHeader.Authorization] = "OAuth " + string.Join(", ", oauth.Select(p => Encode(p.Key) + "=\"" + Encode(p.Value) + "\""));
            Utilities.SetWebProxy(request);
            // The body repeats the form fields in their given order; with no fields it is empty
            // and ContentLength is 0.
            byte[] body = Encoding.UTF8.GetBytes(string.Join("&", form.Select(p => Encode(p.Key) + "=" + Encode(p.Value))));
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException refused) when (refused.Response != null)
            {
                response = (HttpWebResponse)refused.Response;
            }
            // Both the response and the reader are disposed once the body has been read.
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return new RestResponse { StatusCode = response.StatusCode, Content = reader.ReadToEnd() };
            }
        }

        /// <summary>Percent-encoding of OAuth 1.0 (RFC 3986: all but the unreserved characters).</summary>
        private static string Encode(string value)
        {
            // Works on UTF-8 bytes: unreserved ASCII characters are kept, and every other byte
            // becomes %XX in upper-case hex. For example, a space gives %20 and é gives %C3%A9.
            // Null encodes as an empty string.
            var encoded = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(value ?? string.Empty))
            {
                char c = (char)b;
                encoded.Append((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '.' || c == '_' || c == '~'
                    ? c.ToString() : "%" + b.ToString("X2"));
            }
            return encoded.ToString();
        }
    }

    /// <summary>Tweets, replies and retweets for the signed-in user (its access token), through Twitter's REST API.</summary>
    public class TwitterPush
    {
        private readonly string consumerKey;
        private readonly string consumerSecret;
        private readonly string accessToken;
        private readonly string accessTokenSecret;

        public TwitterPush(string consumerKey, string consumerSecret, string accessToken, string accessTokenSecret)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
            this.accessToken = accessToken;
            this.accessTokenSecret = accessTokenSecret;
        }

        public RestResponse UpdateStatus(string status)
        {
            return Post("statuses/update.xml", new Dictionary<string, string> { { "status", status } });
        }

        public RestResponse UpdateStatusReply(string status, string inReplyToStatusId, bool trimUser)
        {
            // trim_user is sent as the text true or false, and all three fields are signed and
            // sent in the body.
            return Post("statuses/update.xml", new Dictionary<string, string> { { "status", status }, { "in_reply_to_status_id", inReplyToStatusId }, { "trim_user", trimUser ? "true" : "false" } });
        }

        public RestResponse UpdateStatusReTweet(string statusId)
        {
            // The status ID is escaped into the path, and the post has no form fields, so its body
            // is empty.
            return Post("statuses/retweet/" + Uri.EscapeDataString(statusId) + ".xml", null);
        }

        private RestResponse Post(string path, IDictionary<string, string> form)
        {
            // Posts go to Authority/Version/path with no extra OAuth parameters and are signed
            // with the access token pair.
            return TwitterOAuth.Send(consumerKey, consumerSecret, accessToken, accessTokenSecret, "POST",
                TwitterOAuth.Authority + "/" + TwitterConstants.Version + "/" + path, new Dictionary<string, string>(), form);
        }
    }
}
