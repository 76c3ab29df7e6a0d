/*
 * Checks an incoming OAuth1Request in a fixed order, version, nonce, timestamp, then access key
 * and signature, and throws OAuthException at the first failure. Each instance keeps its own
 * in-memory cache of seen nonces, so replays are caught only among requests handled by the same
 * validator. The first three checks can be switched off through their flags; the signature check
 * cannot.
 */
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using System;
using System.Net.Http.Headers;
using System.Runtime.Caching;
using System.Web;

namespace ZalneZa.Common.Security.OAuth1
{
  internal class OAuth1Validator
  {
    private static readonly string OAuthVersion = "1.0";

    private MemoryCache _nonceCache;

    private SecurityKeys _keys;

    public OAuth1Validator(SecurityKeys keys)
    {
      ArgumentValidator.IsNotNull("keys", keys);

      _keys = keys;

      UseNonceValidation = true;
      UseTimestampValidation = true;
      UseVersionValidation = true;

      // Allow n minutes clock skew and store used nonces for n minutes
      TimeStampWindow = TimeSpan.FromMinutes(5);
      // With these defaults nonces are kept for an hour, longer than the five-minute window, so a
      // replay still inside the window is found in the cache.
      NonceExpiration = TimeSpan.FromHours(1);

      _nonceCache = new MemoryCache("OAuthNonceCache");
    }

    public bool UseNonceValidation
    {
      get;
      set;
    }

    public bool UseTimestampValidation
    {
      get;
      set;
    }

    public bool UseVersionValidation
    {
      get;
      set;
    }

    public TimeSpan TimeStampWindow
    {
      get;
      set;
    }

    public TimeSpan NonceExpiration
    {
      get;
      set;
    }

    public void Validate(OAuth1Request request)
    {
      ValidateVersion(request);
      // The nonce is recorded here, before timestamp and signature are checked, so a request that
      // fails later still uses up its nonce.
      ValidateNonce(request);
      ValidateTimestamp(request);
      ValidateSignature(request);
    }

    private void ValidateTimestamp(OAuth1Request request)
    {
      if (!UseTimestampValidation) {
        return;
      }

      if (string.IsNullOrWhiteSpace(request.TimeStamp)) {
        throw new OAuthException(GetType(), "Timestamp is not valid");
      }

      long timestampEpoch = request.TimeStamp.ToLongSafe();

      // A timestamp that converts to 0 is rejected as well as an empty one.
      if (timestampEpoch == 0L) {
        throw new OAuthException(GetType(), "Timestamp is not valid");
      }

      DateTime now = DateTime.UtcNow;
      DateTime timestamp = DateTimeUtils.FromEpochTime(timestampEpoch);

      // The window applies both ways: with five minutes, a timestamp six minutes old fails as
      // expired and one six minutes ahead fails as in future.
      if ((now - timestamp) > TimeStampWindow) {
        throw new OAuthException(GetType(), "Timestamp has expired");
      }

      if ((timestamp - now) > TimeStampWindow) {
        throw new OAuthException(GetType(), "Timestamp is in future");
      }
    }

    private void ValidateNonce(OAuth1Request request)
    {
      if (!UseNonceValidation) {
        return;
      }

      if (string.IsNullOrWhiteSpace(request.Nonce)) {
        throw new OAuthException(GetType(), "Nonce is not valid");
      }

      if (_nonceCache.Contains(request.Nonce)) {
        throw new OAuthException(GetType(), "Nonce is already in use");
      }

      // cache for NonceExpiration
      _nonceCache.Add(request.Nonce, request.Nonce, DateTime.UtcNow.Add(NonceExpiration));
    }

    private void ValidateVersion(OAuth1Request request)
    {
      if (!UseVersionValidation) {
        return;
      }

      if (string.IsNullOrEmpty(request.Version)) {
        throw new OAuthException(GetType(), "Version is not valid");
      }

      if (request.Version != OAuthVersion) {
        throw new OAuthException(GetType(), "Version is not supported");
      }
    }

    private void ValidateSignature(OAuth1Request request)
    {
      if (string.IsNullOrWhiteSpace(request.AccessKey)) {
        throw new OAuthException(GetType(), "Access key is not valid");
      }

      if (request.AccessKey != _keys.AccessKey) {
        throw new OAuthException(GetType(), "Access key is not known");
      }

      if (string.IsNullOrWhiteSpace(request.SignatureMethod)) {
        throw new OAuthException(GetType(), "Signature method is not valid");
      }

      // Looked up from the name sent in the request; a null result means no generator handles that
      // name.
      var generator = SignatureGenerator.Get(request.SignatureMethod);

      if (generator == null) {
        throw new OAuthException(GetType(), "Signature method is not supported");
      }

      if (string.IsNullOrWhiteSpace(request.Signature)) {
        throw new OAuthException(GetType(), "Signature is not valid");
      }

      // Recomputes the signature from the same request fields with the server's keys and compares
      // it with the one sent.
      string signature = generator.Encode(request.GetSignKey(_keys), request.GetSignValue());

      if (!FixedTimeEquals(signature, request.Signature)) {
        throw new OAuthException(GetType(), "Signature has failed");
      }
    }

    /// <summary>
    /// Walks every character up to the shorter length instead of stopping at the first mismatch;
    /// the length XOR makes different lengths fail, e.g. "ab" against "abc" starts with diff 2 ^ 3
    /// = 1 and returns false.
    /// </summary>
    private static bool FixedTimeEquals(string expected, string actual)
    {
      if (expected == null || actual == null) {
        return expected == actual;
      }

      int diff = expected.Length ^ actual.Length;

      for (int i = 0; i < expected.Length && i < actual.Length; i++) {
        diff |= expected[i] ^ actual[i];
      }

      return diff == 0;
    }
  }
}
