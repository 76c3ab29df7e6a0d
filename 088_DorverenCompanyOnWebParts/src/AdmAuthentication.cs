/*
 * Obtains an access token with the OAuth2 client-credentials grant. The constructor builds the
 * form body once from the client id, the secret and a fixed scope. Each GetAccessToken call posts
 * that body to the token endpoint and deserializes the JSON reply into AdmAccessToken. The
 * endpoint is the configured property when that is non-empty, and the built-in address otherwise.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn.WebParts
{
    /// <summary>
    /// Gets an access token for the translator service from the Azure DataMarket token service with the
    /// client id and secret (OAuth2 client credentials). The property
    /// Dorveren_WebParts_BingTranslator_TokenUrl points it at another token service.
    /// </summary>
    public class AdmAuthentication
    {
        private const string DataMarketAccessUri = "https://datamarket.accesscontrol.windows.net/v2/OAuth2-13";

        private const string Scope = "http://api.microsofttranslator.com";

        private readonly string request;

        public AdmAuthentication(string clientId, string clientSecret)
        {
            // Each value is URL-encoded so characters such as '&' or '=' in the id or secret can't
            // break the form fields.
            request = string.Format("grant_type=client_credentials&client_id={0}&client_secret={1}&scope={2}",
                HttpUtility.UrlEncode(clientId), HttpUtility.UrlEncode(clientSecret), HttpUtility.UrlEncode(Scope));
        }

        public AdmAccessToken GetAccessToken()
        {
            string url = Utilities.GetPropertyRecursive("Dorveren_WebParts_BingTranslator_TokenUrl");
            WebRequest webRequest = WebRequest.Create(url.Length > 0 ? url : DataMarketAccessUri);
            webRequest.ContentType = "application/x-www-form-urlencoded";
            webRequest.Method = "POST";
            Utilities.SetWebProxy(webRequest);
            // ASCII is enough because URL encoding leaves only ASCII characters; ContentLength
            // must equal this byte count.
            byte[] bytes = Encoding.ASCII.GetBytes(request);
            webRequest.ContentLength = bytes.Length;
            using (Stream outputStream = webRequest.GetRequestStream())
            {
                outputStream.Write(bytes, 0, bytes.Length);
            }
            // GetResponse throws a WebException on an error status, so a failed request reaches
            // the caller instead of yielding a token.
            using (WebResponse webResponse = webRequest.GetResponse())
            {
                var serializer = new DataContractJsonSerializer(typeof(AdmAccessToken));
                return (AdmAccessToken)serializer.ReadObject(webResponse.GetResponseStream());
            }
        }
    }
}
