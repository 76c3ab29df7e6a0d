/*
 * Parses an absolute URL into scheme, host, port and path, plus an editable collection of query
 * parameters, and writes it back out with the query rebuilt from that collection. The constructor
 * splits the existing query into name/value pairs once. After that, QueryString is the only source
 * of the query: Query and ToString read it, never the parsed URI's own query.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

namespace Dorveren.CompanyOn.Core.Impl
{
    /// <summary>
    /// An absolute URL whose query parameters can be added to. Values in QueryString are written
    /// as they are: callers escape them first.
    /// </summary>
    public class UrlBuilder
    {
        private readonly UriBuilder uri;

        public UrlBuilder(string url)
        {
            uri = new UriBuilder(url);
            QueryString = new NameValueCollection();
            // Empty pieces, as from "?a=1&&b=2" or a trailing '&', are skipped; values are kept as
            // written, without unescaping.
            foreach (string pair in uri.Query.TrimStart('?').Split('&').Where(p => p.Length > 0))
            {
                int equals = pair.IndexOf('=');
                // The split is at the first '=' only: "a=b=c" gives name a and value "b=c". A bare
                // "flag" gets an empty value, so it is written back as "flag=".
                QueryString.Add(equals < 0 ? pair : pair.Substring(0, equals), equals < 0 ? string.Empty : pair.Substring(equals + 1));
            }
        }

        public string Scheme => uri.Scheme;

        public string Host => uri.Host;

        public int Port => uri.Port;

        public string Path => uri.Path;

        public NameValueCollection QueryString { get; private set; }

        /// <summary>The query part, with its leading '?', or empty.</summary>
        public string Query
        {
            get
            {
                var query = new StringBuilder();
                foreach (string key in QueryString)
                {
                    foreach (string value in QueryString.GetValues(key))
                    {
                        // The first pair gets '?' and the rest '&'; a key added several times is
                        // written once per value, e.g. "?a=1&a=2".
                        query.Append(query.Length == 0 ? '?' : '&').Append(key).Append('=').Append(value);
                    }
                }
                return query.ToString();
            }
        }

        public override string ToString()
        {
            // The port is written only when it isn't the scheme's default, so http on 80 comes out
            // without ":80". Fragment and user info are not part of the result.
            return uri.Scheme + "://" + uri.Host + (uri.Uri.IsDefaultPort ? string.Empty : ":" + uri.Port) + uri.Path + Query;
        }
    }
}
