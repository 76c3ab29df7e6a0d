/*
 * Serializes a result to JSON under the subclass's response parameter name and writes it to the
 * current HTTP response. The JSON is wrapped as a JSONP call only when the request carries a
 * callback name that passes validation. Subclasses implement Write and call
 * WriteResultsToResponse.
 */
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;
using EvroLix.WebServices.Services;
using System.Web.Script.Serialization;
using System.Text.RegularExpressions;

namespace EvroLix.WebServices.Handlers
{
    public abstract class ResponseWriterBase : IMetaDataResponseWriter
    {
        public abstract void Write();
        public abstract string ResponseParameterName { get; }

        /// <summary>
        /// Accepts dotted identifier paths such as app.cb_1; a value like alert(1) fails because
        /// parentheses are not allowed.
        /// </summary>
        private static readonly Regex CallbackNamePattern = new Regex(@"^[A-Za-z_$][A-Za-z0-9_$]*(\.[A-Za-z_$][A-Za-z0-9_$]*)*$", RegexOptions.CultureInvariant);

        private static bool IsValidCallbackName(string callback)
        {
            return !string.IsNullOrEmpty(callback) && CallbackNamePattern.IsMatch(callback);
        }

        protected void WriteResultsToResponse(object result)
        {
            Log.WriteDebug(LogIDs.HttpHandler, "Entered ResponseWriterBase.WriteResultsToResponse");
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add(ResponseParameterName, result);

            IHttpContextHelper httpContextHelper = ServiceLocator.Instance.GetService<IHttpContextHelper>();

            var response = httpContextHelper.GetResponse();
            response.ContentType = "text/plain";

            JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
            string sResult = jsSerializer.Serialize(dictionary);

            IRequestHelper requestHelper = ServiceLocator.Instance.GetService<IRequestHelper>();
            if(requestHelper.ContainsJSONPCallbackParam())
            {
                string callback = requestHelper.GetJSONPCallbackParam();
                // A missing or rejected callback leaves sResult as plain JSON, so no callback text
                // that fails the pattern is ever written.
                if (IsValidCallbackName(callback))
                {
                    sResult = callback + "(" + sResult + ");";
                }
            }

            response.Write(sResult);
        }
    }
}
