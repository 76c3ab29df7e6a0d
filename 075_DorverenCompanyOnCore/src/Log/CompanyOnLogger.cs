/*
 * An ASP.NET page that takes log entries sent from the browser and writes them to the SharePoint
 * ULS log. On load it reads the companyOnLogMessages request parameter and deserializes it as a
 * JSON array of ClientLog objects. It then maps each entry's numeric severity to a TraceSeverity
 * and passes the message, with line breaks escaped, to Logger.TraceToDeveloper under the CompanyOn
 * logging area category. A missing or empty parameter writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.UI;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.CompanyOn.Core.Log
{
    public class CompanyOnLogger : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Request.Params searches the query string, form, cookies and server variables, so the
            // value can arrive by GET or POST.
            String clientLogMessage = this.Page.Request.Params.Get("companyOnLogMessages");
            if (!string.IsNullOrEmpty(clientLogMessage))
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                List<ClientLog> logMessages = serializer.Deserialize<List<ClientLog>>(clientLogMessage);

                foreach (ClientLog clientLog in logMessages)
                {
                    /* medium is the default value */
                    TraceSeverity traceSeverity = TraceSeverity.Medium;

                    // 1 maps to High and 3 to Monitorable, while 2 and any other value, such as 0
                    // or 5, keep Medium.
                    switch (clientLog.Severity)
                    {
                        case 1:
                            traceSeverity = TraceSeverity.High;
                            break;
                        case 2:
                            traceSeverity = TraceSeverity.Medium;
                            break;
                        case 3:
                            traceSeverity = TraceSeverity.Monitorable;
                            break;
                    }
                    /* We can specify custom logging area and then filter the ULS messages.*/
                    Logger.TraceToDeveloper(EncodeLineBreaks(clientLog.Message), 7, traceSeverity, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
        }

        private static string EncodeLineBreaks(string text)
        {
            if (text == null)
            {
                return null;
            }
            // This keeps a multi-line message on one log line: a, CR, LF, b becomes the text
            // a\r\nb, with literal backslashes.
            return text.Replace("\r", "\\r").Replace("\n", "\\n");
        }
    }
}
