/*
 * Static helpers for reading web request parameters, mainly to pick out the toolbar button
 * parameters from a direct link. The list of recognised button names is built once by the static
 * constructor. It is then shared by both GetToolBarButtonControlParametersOnly overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvroLix.WebServices.Application.Classes;
using System.Web;

namespace EvroLix.WebServices
{
    /// <summary>
    /// defines several helper methods for universal web service requests
    /// </summary>
    static class RequestHelper
    {
        /// <summary>
        /// The names are stored upper-cased, so matching against incoming keys is case-insensitive.
        /// </summary>
        static readonly List<String> ButtonParameters;
        #region Constructor

        /// <summary>
        /// static constructor.
        /// Creates the list of the button parameters.
        /// </summary>
        static RequestHelper()
        {

            ButtonParameters = new List<String>();

            ButtonParameters.Add("tfBack".ToUpper());
            ButtonParameters.Add("tfChangePW".ToUpper());
            ButtonParameters.Add("tfEditAlias".ToUpper());
            ButtonParameters.Add("tfExcel".ToUpper());
            ButtonParameters.Add("tfLogoff".ToUpper());
            ButtonParameters.Add("tfPDF".ToUpper());
            ButtonParameters.Add("tfPrintFolder".ToUpper());
            ButtonParameters.Add("tfHelp".ToUpper());
            ButtonParameters.Add("tfWriteback".ToUpper());
            ButtonParameters.Add("tfScheduleTasks".ToUpper());
            ButtonParameters.Add("DisableButtons".ToUpper());
        }

        #endregion


        #region Methods

        /// <summary>
        /// Checks, if parameters are available in the appropriate HttpRequest.
        /// </summary>
        /// <param name="request">An HTTP request.</param>
        /// <returns>True, if parameters are available.</returns>
        public static Boolean UrlParameterAvailable(System.Web.HttpRequest request)
        {
            // This counts only query string entries; form fields are not considered.
            return (0 < request.QueryString.Count);
        }


        /// <summary>
        /// Gets all parameter used by tool bar button control only.
        /// </summary>
        /// <param name="nameValueCollection">All direct link parameters.</param>
        public static String GetToolBarButtonControlParametersOnly(System.Collections.Specialized.NameValueCollection nameValueCollection)
        {

            if (nameValueCollection == null) return String.Empty;

            StringBuilder sb = new StringBuilder(String.Empty);
            Int32 i;

            for (i = 0; i < nameValueCollection.Count; i++)
            {
                // Keys are compared upper-cased but written in their original case, and values are
                // appended without encoding. For example, "tfpdf=1&x=2&TFBACK=0" yields
                // "tfpdf=1&TFBACK=0&" before trimming.
                if (ButtonParameters.Contains(nameValueCollection.AllKeys[i].ToUpper())) sb.Append(nameValueCollection.AllKeys[i] + "=" + nameValueCollection.Get(i) + "&");
            }

            String strParams = sb.ToString();
            // This removes the trailing "&" left by the loop; when nothing matched, the result is
            // an empty string.
            if (strParams.LastIndexOf("&", StringComparison.Ordinal) > 0) strParams = strParams.Substring(0, (strParams.Length - 1));

            return strParams;
        }


        /// <summary>
        /// Get all parameters used by tool bar button controls.
        /// </summary>
        /// <param name="parameters">All direct link parameters.</param>
        public static String GetToolBarButtonControlParametersOnly(DirectLink parameters)
        {
            if (parameters == null) return String.Empty;
            // The DirectLink object does the filtering itself, using the same shared button list.
            return parameters.GetToolBarButtonControlParametersOnly(ButtonParameters);
        }
        #endregion
    }
}
