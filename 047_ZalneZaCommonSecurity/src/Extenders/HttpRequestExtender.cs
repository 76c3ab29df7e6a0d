namespace ZalneZa.Common.Extenders
{
    using System.Collections.Generic;
    using System.Net.Http;
    using System.ServiceModel.Web;
    using System.Web;

    /// <summary>
    /// Reads a request header by name from the request types the OAuth code handles; null when absent.
    /// </summary>
    public static class HttpRequestExtender
    {
        public static string GetHeaderValue(this HttpRequest request, string name)
        {
            return request.Headers[name];
        }

        public static string GetHeaderValue(this IncomingWebRequestContext request, string name)
        {
            return request.Headers[name];
        }

        public static string GetHeaderValue(this HttpRequestMessage request, string name)
        {
            IEnumerable<string> values;
            return request.Headers.TryGetValues(name, out values) ? string.Join(",", values) : null;
        }
    }
}
