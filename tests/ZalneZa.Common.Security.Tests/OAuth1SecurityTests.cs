using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using ZalneZa.Common.Security;
using ZalneZa.Common.Security.OAuth1;
using ZalneZa.Common.Utils;
using Xunit;

namespace ZalneZa.Common.Security.Tests
{
    public class OAuth1SecurityTests
    {
        private const string Url = "http://farm.example:8080/BI/API/Reports?folder=Sales%20Q1&top=5";

        private static OAuth1Security Create(string accessKey = "farm-key", string secret = "farm-secret", SignatureMethod method = SignatureMethod.HmacSha1)
        {
            return new OAuth1Security(new SecurityKeys(accessKey, secret), method);
        }

        private static HttpRequestMessage Signed(string url = Url, string accessKey = "farm-key", string secret = "farm-secret", SignatureMethod method = SignatureMethod.HmacSha1)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url);
            Create(accessKey, secret, method).AuthorizeRequest(request);
            return request;
        }

        private static string Refusal(OAuth1Security server, HttpRequestMessage request)
        {
            return Assert.Throws<OAuthException>(() => server.ValidateRequest(request)).Message;
        }

        private static HttpRequestMessage WithTimestamp(HttpRequestMessage request, DateTime time)
        {
            string parameter = Regex.Replace(request.Headers.Authorization.Parameter, "oauth_timestamp=\"\\d+\"",
                "oauth_timestamp=\"" + DateTimeUtils.ToEpochTime(time) + "\"");
            request.Headers.Authorization = new AuthenticationHeaderValue("OAuth", parameter);
            return request;
        }

        [Fact]
        public void SignedRequestValidatesAndAChangedOneDoesNot()
        {
            OAuth1Security server = Create();

            HttpRequestMessage request = Signed();
            Assert.Equal("OAuth", request.Headers.Authorization.Scheme);
            server.ValidateRequest(request);

            HttpRequestMessage changed = Signed();
            changed.RequestUri = new Uri(Url.Replace("top=5", "top=500"));
            Assert.Equal("Signature has failed", Refusal(server, changed));
        }

        [Fact]
        public void RequestsSignedWithOtherKeysAreRefused()
        {
            OAuth1Security server = Create();

            Assert.Equal("Signature has failed", Refusal(server, Signed(secret: "other-secret")));
            Assert.Equal("Access key is not known", Refusal(server, Signed(accessKey: "other-key")));

            // PLAINTEXT signs with the secret itself, so it too is refused with another secret.
            server.ValidateRequest(Signed(method: SignatureMethod.PlainText));
            Assert.Equal("Signature has failed", Refusal(server, Signed(secret: "other-secret", method: SignatureMethod.PlainText)));
        }

        [Fact]
        public void ReplayedNonceAndTimestampsOutsideTheWindowAreRefused()
        {
            OAuth1Security server = Create();

            HttpRequestMessage request = Signed();
            server.ValidateRequest(request);
            Assert.Equal("Nonce is already in use", Refusal(server, request));

            Assert.Equal("Timestamp has expired", Refusal(server, WithTimestamp(Signed(), DateTime.UtcNow.AddMinutes(-6))));
            Assert.Equal("Timestamp is in future", Refusal(server, WithTimestamp(Signed(), DateTime.UtcNow.AddMinutes(6))));
        }

        [Fact]
        public void RequestsWithoutAnOAuthHeaderAreRefused()
        {
            OAuth1Security server = Create();

            Assert.Equal("No authorization header", Refusal(server, new HttpRequestMessage(HttpMethod.Post, Url)));

            var basic = new HttpRequestMessage(HttpMethod.Post, Url);
            basic.Headers.Authorization = new AuthenticationHeaderValue("Basic", "ZmFybS1rZXk6ZmFybS1zZWNyZXQ=");
            Assert.Equal("Authorization scheme is not valid", Refusal(server, basic));
        }

        [Fact]
        public void RequestBehindAProxyIsValidatedAgainstTheUrlTheClientSigned()
        {
            OAuth1Security server = Create();

            HttpRequestMessage request = Signed("https://bi.example/BI/API/Reports?top=5");
            request.RequestUri = new Uri("http://10.0.0.7:8080/BI/API/Reports?top=5");
            request.Headers.Add("X-Forwarded-Proto", "https");
            request.Headers.Add("X-Forwarded-Port", "443");
            request.Headers.Host = "bi.example";

            server.ValidateRequest(request);
        }
    }
}
