/*
 * Reads values from the current HTTP request. The host, port and first path segment come from the
 * URL, typed values from the query string, and the h* fields from the POST form. The form and
 * JSONP helpers fetch the request from the IHttpContextHelper registered in ServiceLocator rather
 * than from an argument, so they always read the request of the current context. Missing values
 * come back as null, false or 0 instead of raising errors.
 */
using System;
using System.Web;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;

namespace EvroLix.WebServices.Services
{
    /// <summary>
    /// Objects of this class are the generic helper methods for request-handling.
    /// </summary>
    public class RequestHelper : IRequestHelper
    {
        #region [Constants]
        /// <summary>
        /// Names of the POST form fields read by the GetH* methods.
        /// </summary>
        private const string REQUEST_HNUMBER = "hNumber";
        private const string REQUEST_HCULTURE = "hCulture";
        private const string REQUEST_HDATE = "hDate";
        private const string REQUEST_HCURRENCY = "hCurrency";
        private const string REQUEST_HARRAY = "hArray";
        private const string REQUEST_HTIMESHIFT = "hTimeshift";
        /// <summary>
        /// Query-string key for the JSONP callback name.
        /// </summary>
        private const string REQUEST_JSONP_CALLBACK = "callback"; 
        #endregion [Constants]

        /// <summary>
        /// Gets the hostname part of the request
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string GetHostName(HttpRequest request)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetHostName");

            return request.Url.Host;
        }

        /// <summary>
        /// Gets the port part of the request
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public int GetPort(HttpRequest request)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetPort");

            // Uri.Port gives the default port of the scheme when the URL has none, for example 443
            // for https.
            return request.Url.Port;
        }

        /// <summary>
        /// Gets the virtual directory part of the requested URL.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string GetVirtualDirectory(HttpRequest request)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetVirtualDirectory");
            // In this case just get first part of the Absolut path:
            string[] parts = request.Url.AbsolutePath.Split('/');
            return parts[1];
        }

        /// <summary>
        /// Gets a bool-parameter from the requested http query string. Note that the bool values 'true' and 'false' (ci) are expected in
        /// the query string.
        /// </summary>
        /// <param name="request">The http request that contains the query to search in</param>
        /// <param name="key">The key of the desired parameter</param>
        /// <returns>bool value from the query string or false, if the value is invalid or not delivered</returns>
        public bool GetBool(HttpRequest request, string key)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetBool");

            // Also the result when the key is missing: both TryParse calls fail on null and false
            // is kept.
            bool bResult = false;
            int iResult;

            // first try to parse as boolean:
            if (!Boolean.TryParse(request.QueryString.Get(key), out bResult))
            {
                // if this did not work, see if it's an integer:
                if (Int32.TryParse(request.QueryString.Get(key), out iResult))
                {
                    // Any non-zero integer counts as true, so "1" and "-5" give true and "0" gives
                    // false.
                    bResult = Convert.ToBoolean(iResult);
                }
            }

            return bResult;
        }

        /// <summary>
        /// Gets a int-parameter from the requested http query string.
        /// </summary>
        /// <param name="request">The http request that contains the query to search in</param>
        /// <param name="key">The key of the desired parameter</param>
        /// <returns>int value from the query string or 0, if the int value is invalid or not delivered</returns>
        public int GetInt(HttpRequest request, string key)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetInt");

            int iResult = 0;
            // TryParse sets the result to 0 when it fails, so a missing key, "12a" or a number
            // beyond the Int32 range all return 0.
            Int32.TryParse(request.QueryString.Get(key), out iResult);

            return iResult;
        }

        /// <summary>
        /// Gets a string-parameter from the requested http query string.
        /// </summary>
        /// <param name="request">The http request that contains the query to search in</param>
        /// <param name="key">The key of the desired parameter</param>
        /// <returns>string value from the query string</returns>
        public string GetString(HttpRequest request, string key)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetString");

            // Returns null for a missing key; a key given more than once yields its values joined
            // by commas.
            return request.QueryString.Get(key);
        }

        /// <summary>
        /// Gets the parameter hNumber from the POST form data.
        /// </summary>
        /// <param name="request">The http request that contains the POST form data to search in</param>
        /// <returns>string value of hNumber from the post values</returns>
        public string GetHNumber(HttpRequest request)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetHNumber");

            // The request argument is not used; the value comes from the Form collection of the
            // context's current request.
            IHttpContextHelper helper = ServiceLocator.Instance.GetService<IHttpContextHelper>();
            return helper.GetRequest().Form.Get(REQUEST_HNUMBER);
        }

        /// <summary>
        /// Gets the parameter hCulture from the POST form data.
        /// </summary>
        /// <param name="request">The http request that contains the POST form data to search in</param>
        /// <returns>string value of hCulture from the post values</returns>
        public string GetHCulture(HttpRequest request)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetHCulture");

            IHttpContextHelper helper = ServiceLocator.Instance.GetService<IHttpContextHelper>();
            // Reads from the request that the located context helper returns, as GetHNumber does.
            return helper.GetRequest().Form.Get(REQUEST_HCULTURE);
        }

        /// <summary>
        /// Gets the parameter hDate from the POST form data.
        /// </summary>
        /// <param name="request">The http request that contains the POST form data to search in</param>
        /// <returns>string value of hDate from the post values</returns>
        public string GetHDate(HttpRequest request)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetHDate");

            IHttpContextHelper helper = ServiceLocator.Instance.GetService<IHttpContextHelper>();
            // Like the other GetH* methods, returns null when the form field was not posted.
            return helper.GetRequest().Form.Get(REQUEST_HDATE);
        }

        /// <summary>
        /// Gets the parameter hCurrency from the POST form data.
        /// </summary>
        /// <param name="request">The http request that contains the POST form data to search in</param>
        /// <returns>string value of hCurrency from the post values</returns>
        public string GetHCurrency(HttpRequest request)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetHCurrency");

            IHttpContextHelper helper = ServiceLocator.Instance.GetService<IHttpContextHelper>();
            // The value is returned as raw text; any parsing is left to the caller.
            return helper.GetRequest().Form.Get(REQUEST_HCURRENCY);
        }

        /// <summary>
        /// Gets the parameter hArray from the POST form data.
        /// </summary>
        /// <param name="request">The http request that contains the POST form data to search in</param>
        /// <returns>string value of hArray from the post values</returns>
        public string GetHArray(HttpRequest request)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetHArray");

            IHttpContextHelper helper = ServiceLocator.Instance.GetService<IHttpContextHelper>();
            // Returned as the raw posted string, with no splitting into elements.
            return helper.GetRequest().Form.Get(REQUEST_HARRAY);
        }

        /// <summary>
        /// Gets the parameter timeshift from the POST form data.
        /// </summary>
        /// <param name="request">The http request that contains the POST form data to search in</param>
        /// <returns>string value of timeshift from the post values</returns>
        public string GetHTimeshift(HttpRequest request)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetHTimeshift");

            IHttpContextHelper helper = ServiceLocator.Instance.GetService<IHttpContextHelper>();
            // Reads the hTimeshift form field, not a field named timeshift.
            return helper.GetRequest().Form.Get(REQUEST_HTIMESHIFT);
        }

        /// <summary>
        /// Checks if a parameter exists
        /// </summary>
        /// <param name="request">The http request that contains the params to search in</param>
        /// <param name="key">The key of the desired parameter</param>
        /// <returns>true if parameter exists</returns> 
        public bool ContainsParam(HttpRequest request, string key)
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.ContainsParam");

            // Params searches the query string, form, cookies and server variables together, so a
            // key found in any of them counts as present.
            string test = request.Params[key];
            if (test == null) return false;
            return true;
        }

        /// <summary>
        /// Checks if the jsonp callback-param exists in the given http request.
        /// </summary>
        /// <returns>true if jsonp callback-param exists</returns>
        public bool ContainsJSONPCallbackParam()
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.ContainsJSONPCallbackParam");

            IHttpContextHelper helper = ServiceLocator.Instance.GetService<IHttpContextHelper>();
            // Checks only the query string, not the form.
            return !(helper.GetRequest().QueryString[REQUEST_JSONP_CALLBACK] == null);
        }

        /// <summary>
        /// Gets the jsonp-param from the GET form data.
        /// </summary>
        /// <returns>string value of jsonp callback from the post values</returns>
        public string GetJSONPCallbackParam()
        {
            Log.WriteDebug(EvroLix.WebServices.LogIDs.Services, "Entered RequestHelper.GetJSONPCallbackParam");

            IHttpContextHelper helper = ServiceLocator.Instance.GetService<IHttpContextHelper>();
            // Returns null when no callback is given, matching a false result from
            // ContainsJSONPCallbackParam.
            return helper.GetRequest().QueryString[REQUEST_JSONP_CALLBACK];
        }
    }
}
