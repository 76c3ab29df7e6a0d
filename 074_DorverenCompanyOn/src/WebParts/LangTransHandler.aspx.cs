/*
 * Returns as plain text the header authentication token from
 * LanguageTranslator.GetHeaderAuthToken. If that call fails, it returns the exception's message
 * instead.
 */
using System;
using System.Web;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.Win32;
using System.Security.Cryptography;
using Microsoft.SharePoint.Utilities;

namespace Dorveren.CompanyOn.WebParts
{
    public partial class LangTransHandler : LayoutsPageBase
    {
        #region Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                LanguageTranslator objTranslator = new LanguageTranslator();
                var token = objTranslator.GetHeaderAuthToken();
                Response.ContentType = "text/plain";                
                Response.Write(token);
            }
            catch (Exception ex)
            {
                // The failure path sets the same plain-text type, so callers read either the token
                // or the message from the body alone, with no status to tell them apart.
                Response.ContentType = "text/plain";
                Response.Write(ex.Message);
            }
        }

        #endregion
    }
}
