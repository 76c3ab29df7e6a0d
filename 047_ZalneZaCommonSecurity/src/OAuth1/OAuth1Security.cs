/*
 * Signs outgoing HTTP requests with an OAuth 1.0 Authorization header and checks incoming ones
 * against the same SecurityKeys. Each ValidateRequest overload takes the URL, method and
 * Authorization header from its request type and rebuilds the URL the client saw behind proxies
 * through GetOriginalUrl. It then passes all three to the string overload, which parses the header
 * and hands an OAuth1Request to OAuth1Validator. AuthorizeRequest fills an OAuth1Request with key,
 * nonce, timestamp, version and signature, then turns it into the header.
 */
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Caching;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Web;

namespace ZalneZa.Common.Security.OAuth1
{
  public sealed class OAuth1Security
  {
    private SecurityKeys _keys;

    /// <summary>
    /// Used only when signing; validation picks its generator from the method name sent in each
    /// request.
    /// </summary>
    private SignatureMethod _method;

    private OAuth1Validator _validator;

    public OAuth1Security(SecurityKeys keys, SignatureMethod method)
    {
      ArgumentValidator.IsNotNull("keys", keys);

      _keys = keys;
      _method = method;
      _validator = new OAuth1Validator(_keys);
    }

    /// <summary>
    /// Optional rewrite of the path, applied only when an incoming URL is rebuilt for validation;
    /// signing leaves the path as given.
    /// </summary>
    public Func<string, string> UrlPathProcessor
    {
      get;
      set;
    }

    public void ValidateRequest(HttpRequest request)
    {
      ArgumentValidator.IsNotNull("request", request);

      ValidateRequest(GetOriginalUrl(request), request.HttpMethod, request.GetHeaderValue("Authorization"));
    }

    public void ValidateRequest(HttpRequestMessage request)
    {
      ArgumentValidator.IsNotNull("request", request);

      // A missing method or Authorization header is passed on as null, so it is rejected by the
      // method check or as "No authorization header".
      ValidateRequest(GetOriginalUrl(request), (request.Method != null) ? request.Method.Method : null, (request.Headers.Authorization != null) ? request.Headers.Authorization.ToString() : null);
    }

    public void ValidateRequest(IncomingWebRequestContext request)
    {
      ArgumentValidator.IsNotNull("request", request);

      ValidateRequest(GetOriginalUrl(request), request.Method, request.Headers["Authorization"]);
    }

    public void ValidateRequest(Uri url, string method, Func<string, string> getHeader)
    {
      ArgumentValidator.IsNotNull("url", url);
      ArgumentValidator.IsNotNullOrWhiteSpace("method", method);
      ArgumentValidator.IsNotNull("getHeader", getHeader);

      // Headers go through GetHeaderSafe so blank values become null and the ?? fallbacks in
      // GetOriginalUrl take effect.
      ValidateRequest(GetOriginalUrl(url, getHeader), method, GetHeaderSafe("Authorization", getHeader));
    }

    public void ValidateRequest(Uri url, string method, string authorization)
    {
      ArgumentValidator.IsNotNull("url", url);
      ArgumentValidator.IsNotNullOrWhiteSpace("method", method);

      if (string.IsNullOrWhiteSpace(authorization)) {
        throw new OAuthException(GetType(), "No authorization header");
      }

      AuthenticationHeaderValue value;

      if (!AuthenticationHeaderValue.TryParse(authorization, out value)) {
        throw new OAuthException(GetType(), "Authorization header is not valid");
      }

      // The scheme must equal "OAuth" exactly, case included, before its parameter string is
      // turned into a request.
      if (value.Scheme != "OAuth") {
        throw new OAuthException(GetType(), "Authorization scheme is not valid");
      }

      OAuth1Request request = new OAuth1Request(url, method, value.Parameter);

      _validator.Validate(request);
    }

    public void AuthorizeRequest(HttpRequest request)
    {
      ArgumentValidator.IsNotNull("request", request);

      // The URL is signed as given, without the proxy-header rebuilding that validation applies.
      AuthenticationHeaderValue auth = AuthorizeRequest(request.Url, new HttpMethod(request.HttpMethod));

      // Removing first leaves one Authorization header instead of adding a second value.
      request.Headers.Remove("Authorization");
      request.Headers.Add("Authorization", auth.ToString());
    }

    public void AuthorizeRequest(HttpRequestMessage request)
    {
      ArgumentValidator.IsNotNull("request", request);

      AuthenticationHeaderValue auth = AuthorizeRequest(request.RequestUri, request.Method);

      request.Headers.Authorization = auth;
    }

    public AuthenticationHeaderValue AuthorizeRequest(Uri url, HttpMethod httpMethod)
    {
      ArgumentValidator.IsNotNull("url", url);
      ArgumentValidator.IsNotNull("httpMethod", httpMethod);

      var generator = SignatureGenerator.Get(_method);

      OAuth1Request request = new OAuth1Request(url, httpMethod.Method);

      request.AccessKey = _keys.AccessKey;
      // A new id on each call gives every signed request a fresh nonce, which the validator
      // refuses to accept twice.
      request.Nonce = ObjectId.NewId().ToString();
      request.SignatureMethod = generator.MethodName;
      // UTC epoch seconds match what the validator compares with DateTime.UtcNow, and "1.0" is the
      // only version it accepts.
      request.TimeStamp = DateTimeUtils.ToEpochTime(DateTime.UtcNow).ToString();
      request.Version = "1.0";
      // Computed last, once the other fields are filled, using the sign key derived from the
      // shared keys.
      request.Signature = generator.Encode(request.GetSignKey(_keys), request.GetSignValue());

      return new AuthenticationHeaderValue("OAuth", request.GetAuthorization());
    }

    private Uri GetOriginalUrl(HttpRequest request)
    {
      return GetOriginalUrl(request.Url, request.GetHeaderValue("Host"), request.GetHeaderValue("X-Forwarded-Proto"), request.GetHeaderValue("X-Forwarded-Host"), request.GetHeaderValue("X-Forwarded-Port"));
    }

    private Uri GetOriginalUrl(HttpRequestMessage request)
    {
      return GetOriginalUrl(request.RequestUri, request.GetHeaderValue("Host"), request.GetHeaderValue("X-Forwarded-Proto"), request.GetHeaderValue("X-Forwarded-Host"), request.GetHeaderValue("X-Forwarded-Port"));
    }

    private Uri GetOriginalUrl(IncomingWebRequestContext request)
    {
      return GetOriginalUrl(request.UriTemplateMatch.RequestUri, request.GetHeaderValue("Host"), request.GetHeaderValue("X-Forwarded-Proto"), request.GetHeaderValue("X-Forwarded-Host"), request.GetHeaderValue("X-Forwarded-Port"));
    }

    private Uri GetOriginalUrl(Uri url, Func<string, string> getHeader)
    {
      return GetOriginalUrl(url, GetHeaderSafe("Host", getHeader), GetHeaderSafe("X-Forwarded-Proto", getHeader), GetHeaderSafe("X-Forwarded-Host", getHeader), GetHeaderSafe("X-Forwarded-Port", getHeader));
    }

    private string GetHeaderSafe(string header, Func<string, string> getHeader)
    {
      string value = getHeader(header);

      return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    private Uri GetOriginalUrl(Uri incomingUrl, string originalHost, string forwardedScheme, string forwardedHost, string forwardedPort)
    {
      // http[s]://localhost[:port]/<path>
      // port may or may not be present, same for scheme

      string scheme = forwardedScheme ?? incomingUrl.Scheme;
      string host = forwardedHost ?? incomingUrl.Host;
      int port = (forwardedPort != null) ? forwardedPort.ToIntSafe() : incomingUrl.Port;

      // host:port but port and colon may not be there

      if (originalHost != null) {
        var originalHostParts = originalHost.Split(':');

        if (originalHostParts.Length > 0) {
          host = originalHostParts[0];
        }

        // A Host value without a colon keeps the port chosen above, from X-Forwarded-Port or the
        // incoming URL.
        if (originalHostParts.Length > 1) {
          port = originalHostParts[1].ToIntSafe();
        }
      }

      string path = incomingUrl.AbsolutePath;

      if (UrlPathProcessor != null) {
        path = UrlPathProcessor(path);
      }

      UriBuilder builder = new UriBuilder(scheme, host, port, path);
      // incomingUrl:Query = string.Empty unless there is a query

      if (!string.IsNullOrEmpty(incomingUrl.Query)) {
        // The leading "?" is removed because UriBuilder.Query adds its own, which would otherwise
        // give "??".
        builder.Query = incomingUrl.Query.TrimStart('?');
      }

      return builder.Uri;
    }
  }
}
