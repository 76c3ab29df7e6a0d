using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Common.Security.OAuth1
{
    /// <summary>
    /// The OAuth 1.0 parameters of one HTTP request (RFC 5849): read from or written to the
    /// Authorization header, with the signature base string and key they are signed over.
    /// </summary>
    internal class OAuth1Request
    {
        private readonly Uri _url;
        private readonly string _method;

        public OAuth1Request(Uri url, string method)
        {
            _url = url;
            _method = method;
        }

        /// <summary>
        /// Reads the parameters of an Authorization header: name="value" pairs parted by commas.
        /// </summary>
        public OAuth1Request(Uri url, string method, string authorization)
            : this(url, method)
        {
            var values = new Dictionary<string, string>();

            foreach (string pair in (authorization ?? string.Empty).Split(','))
            {
                int index = pair.IndexOf('=');

                if (index > 0)
                {
                    values[pair.Substring(0, index).Trim()] = Uri.UnescapeDataString(pair.Substring(index + 1).Trim().Trim('"'));
                }
            }

            AccessKey = Get(values, OAuth1Constants.AccessKey);
            SignatureMethod = Get(values, OAuth1Constants.SignatureMethod);
            Signature = Get(values, OAuth1Constants.Signature);
            TimeStamp = Get(values, OAuth1Constants.TimeStamp);
            Nonce = Get(values, OAuth1Constants.Nonce);
            Version = Get(values, OAuth1Constants.Version);
        }

        public string AccessKey { get; set; }

        public string SignatureMethod { get; set; }

        public string Signature { get; set; }

        public string TimeStamp { get; set; }

        public string Nonce { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// The secret, encoded, followed by '&amp;' and the (absent) token secret.
        /// </summary>
        public string GetSignKey(SecurityKeys keys)
        {
            return Encode(keys.SecretKey) + "&";
        }

        /// <summary>
        /// The signature base string: method, base URL and the sorted query and oauth parameters
        /// (all but the signature), each part encoded and joined by '&amp;'.
        /// </summary>
        public string GetSignValue()
        {
            var parameters = new List<KeyValuePair<string, string>>(GetProtocolParameters());

            foreach (string pair in _url.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                parameters.Add(new KeyValuePair<string, string>(Uri.UnescapeDataString(parts[0]), parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty));
            }

            string normalized = string.Join("&", parameters
                .Select(p => new KeyValuePair<string, string>(Encode(p.Key), Encode(p.Value)))
                .OrderBy(p => p.Key, StringComparer.Ordinal)
                .ThenBy(p => p.Value, StringComparer.Ordinal)
                .Select(p => p.Key + "=" + p.Value));

            string baseUrl = _url.Scheme.ToLowerInvariant() + "://" + _url.Host.ToLowerInvariant() + (_url.IsDefaultPort ? string.Empty : ":" + _url.Port) + _url.AbsolutePath;

            return _method.ToUpperInvariant() + "&" + Encode(baseUrl) + "&" + Encode(normalized);
        }

        /// <summary>
        /// The parameter of the OAuth Authorization header, signature included.
        /// </summary>
        public string GetAuthorization()
        {
            return string.Join(", ", GetProtocolParameters()
                .Concat(new[] { new KeyValuePair<string, string>(OAuth1Constants.Signature, Signature) })
                .Select(p => p.Key + "=\"" + Encode(p.Value) + "\""));
        }

        private IEnumerable<KeyValuePair<string, string>> GetProtocolParameters()
        {
            var parameters = new Dictionary<string, string>
            {
                { OAuth1Constants.AccessKey, AccessKey },
                { OAuth1Constants.Nonce, Nonce },
                { OAuth1Constants.SignatureMethod, SignatureMethod },
                { OAuth1Constants.TimeStamp, TimeStamp },
                { OAuth1Constants.Version, Version }
            };

            return parameters.Where(p => p.Value != null);
        }

        private static string Get(Dictionary<string, string> values, string name)
        {
            string value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        private static string Encode(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }
    }
}
