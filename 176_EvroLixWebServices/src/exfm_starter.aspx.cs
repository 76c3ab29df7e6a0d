/*
 * Handles a single sign-on start request. It reads a token, a web service address, a failure
 * address and report settings from the query string. It asks that web service about the token and
 * pulls a login name and password out of the reply from between bracketed tags. It then redirects
 * the browser to the direct-link page on the given web server, with all values as query
 * parameters. Each failed check is logged and ends in a redirect to the failure address with a
 * prefixed message, except a missing failure address, whose message is written into the page.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Net;

namespace EvroLix.WebServices
{
    /// <summary>
    /// Starter page that redirects to the direct link page.
    /// </summary>
    public class exfm_starter : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;

        /// <summary>
        /// Runs the whole flow on load. Each Response.Redirect here ends the request by throwing
        /// ThreadAbortException, so code after a redirect does not run and the outer catch must let
        /// that exception pass.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Declared outside the try so the final catch can still build its redirect from
            // whatever values were read before the failure.
            String token = "";
            String webServiceURL = "";
            String failURL = "";

            try
            {
                Log.WriteInfo(LogIDs.SuPICollectData);
                // QueryString.Get returns null for an absent key, so a missing token, failURL or
                // webServiceURL throws on its Length check below and ends in the outer catch
                // rather than in the matching message branch.
                token = Request.QueryString.Get("token");
                webServiceURL = Request.QueryString.Get("webServiceURL");
                failURL = Request.QueryString.Get("failURL");
                String error_prefix = Resources.Strings.ERROR_PREFIX;
                String errmsg = "";

                // Checked first because every later error is reported by redirecting to failURL.
                // Here there is nowhere to redirect, so the message is written into the response
                // and the method simply ends.
                if (failURL.Length < 1)
                {
                    errmsg = Resources.Strings.ERROR_FAIL_URL_IS_NULL;
                    Log.WriteError(LogIDs.SuPIError,errmsg);
                    Response.Write(error_prefix + errmsg);
                }
                else if (token.Length != 36)
                {
                    // Reached when the token is not exactly 36 characters long; shorter and longer
                    // tokens are both rejected.
                    errmsg = Resources.Strings.ERROR_TOKEN_IS_NULL;
                    Log.WriteError(LogIDs.SuPIError,errmsg);
                    Response.Redirect(failURL + "?msg=" + error_prefix + errmsg);
                }
                else if (webServiceURL.Length < 1)
                {
                    errmsg = Resources.Strings.ERROR_WEB_SERVICE_URL_IS_NULL;
                    Log.WriteError(LogIDs.SuPIError,errmsg);
                    Response.Redirect(failURL + "?msg=" + error_prefix + errmsg);
                }
                else
                {
                    //read the webservice XML response

                    String strResponse = "";
                    try
                    {
                        // The token is appended to the service URL as its only query parameter,
                        // and the whole reply body is read as one string.
                        Log.WriteInfo(LogIDs.SuPIConnectWebService);
                        // Determine the request
                        HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(webServiceURL + "?token=" + token);

                        // Get the response
                        HttpWebResponse oResponse = (HttpWebResponse)oRequest.GetResponse();

                        // Get the stream associated with the response
                        StreamReader SR = new StreamReader(oResponse.GetResponseStream());
                        strResponse = SR.ReadToEnd();

                        // Close
                        SR.Close();
                        oResponse.Close();
                    }
                    catch (Exception ex)
                    {
                        // Any failure to connect or read is logged with details, then the redirect
                        // ends the request, so the tag parsing below never runs on an empty reply
                        // from this path.
                        Log.WriteDebug(ex);
                        errmsg = Resources.Strings.ERROR_CANNOT_CONTACT_WEB_SERVICE;
                        Log.WriteError(LogIDs.SuPIError,errmsg);
                        Response.Redirect(failURL + "?msg=" + error_prefix + errmsg);
                    }

                    //read login-Name of decode result
                    Log.WriteInfo(LogIDs.SuPIGetLoginName);
                    // The value lies between the opening and closing tags, and 8 is the length of
                    // the opening tag. With the opening tag at index 5 and the closing one at 16,
                    // the name is the 3 characters from index 13. If either IndexOf is not above
                    // zero, the name stays empty.
                    int loginNameStart = strResponse.IndexOf("[login1]");
                    int loginNameEnd = strResponse.IndexOf("[/login1]");
                    String loginName;
                    if (loginNameStart > 0 && loginNameEnd > 0)
                    {
                        loginName = strResponse.Substring(loginNameStart + 8, loginNameEnd - (loginNameStart + 8));
                    }
                    else
                    {
                        loginName = "";
                    }

                    //read login-Password of decode result
                    Log.WriteInfo(LogIDs.SuPIGetPassword);
                    // Same extraction with an 11-character opening tag: an opening tag at 2 and a
                    // closing tag at 20 give the 7 characters from index 13.
                    int loginPasswordStart = strResponse.IndexOf("[password1]");
                    int loginPasswordEnd = strResponse.IndexOf("[/password1]");
                    String loginPassword;
                    if (loginPasswordStart > 0 && loginPasswordEnd > 0)
                    {
                        loginPassword = strResponse.Substring(loginPasswordStart + 11, loginPasswordEnd - (loginPasswordStart + 11));
                    }
                    else
                    {
                        loginPassword = "";
                    }

                    //build call to HTML5 title page

                    String webServerAdress = "";
                    String page = "";
                    String loginNameQS = "";
                    String loginPasswordQS = "";
                    String loginRepository = "";
                    String loginAuthSys = "";
                    String loginProject = "";
                    String loginReportCatalog = "";
                    String reportName = "";
                    String useStartReport = "";
                    String showTree = "";
                    String tokenQS = "";
                    String failURLQS = "";
                    String callString = "";

                    // Once an error sets this to false, every later step is skipped, so no call
                    // string is built after a failure redirect.
                    bool proceed = true;

                    // adress of web server with onVisionsingle_sign_on-handler
                    webServerAdress = Request.QueryString.Get("WebServerAdr");

                    // A missing WebServerAdr parameter makes Get return null and the Length call
                    // throw, which the outer catch turns into a redirect with the exception
                    // message.
                    if (webServerAdress.Length == 0)
                    {
                        proceed = false;
                        errmsg = Resources.Strings.ERROR_WEB_SERVER_ADDRESS_IS_NULL;
                        Log.WriteError(LogIDs.SuPIError,errmsg);
                        Response.Redirect(failURL + "?msg=" + error_prefix + errmsg);
                    }

                    if (proceed)
                    {
                        page = "/integrated_DirectLink.htm?";
                    }

                    if (proceed)
                    {
                        // Values are escaped with Uri.EscapeDataString so characters such as & or
                        // = inside them cannot split into extra parameters.
                        loginNameQS = "&loginName=" + Uri.EscapeDataString(loginName);
                    }

                    if (proceed)
                    {
                        loginPasswordQS = "&loginPassword=" + Uri.EscapeDataString(loginPassword);
                    } 

                    if (proceed)
                    {
                        // A missing parameter becomes an empty value through the null-coalescing
                        // operator instead of throwing.
                        loginRepository = "&loginRepository=" + Uri.EscapeDataString(Request.QueryString.Get("loginRepository") ?? "");
                    }

                    // 17 is the length of the prefix "&loginRepository=" alone, so this matches an
                    // empty or missing repository value.
                    if (proceed && loginRepository.Length == 17)
                    {
                        proceed = false;
                        errmsg = Resources.Strings.ERROR_REPOSITORY_IS_NULL;
                        Log.WriteError(LogIDs.SuPIError,errmsg);
                        Response.Redirect(failURL + "?msg=" + error_prefix + errmsg);
                    }

                    if (proceed)
                    {
                        loginAuthSys = "&loginAuthSys=" + Uri.EscapeDataString(Request.QueryString.Get("loginAuthSys") ?? "");
                    }
                        
                    if (proceed)
                    {
                        loginProject = "&loginProject=" + Uri.EscapeDataString(Request.QueryString.Get("loginProject") ?? "");
                    }

                    if (proceed)
                    {
                        loginReportCatalog = "&loginReportCatalog=" + Uri.EscapeDataString(Request.QueryString.Get("loginReportCatalog") ?? "");
                    }

                    if (proceed)
                    {
                        reportName = "&reportName=" + Uri.EscapeDataString(Request.QueryString.Get("reportName") ?? "");
                    }

                    if (proceed)
                    {
                        useStartReport = "&useStartReport=" + Uri.EscapeDataString(Request.QueryString.Get("useStartReport") ?? "");
                    }

                    // The useStartReport part is 16 characters only when its value is empty, since
                    // "&useStartReport=" itself has 16 characters. Both length tests must hold for
                    // this error.
                    if (proceed && reportName.Length == 13 && useStartReport.Length == 16)
                    {
                        proceed = false;
                        errmsg = Resources.Strings.ERROR_REPORT_NAME_IS_NULL;
                        Log.WriteError(LogIDs.SuPIError,errmsg);
                        Response.Redirect(failURL + "?msg=" + error_prefix + errmsg);
                    }

                    if (proceed)
                    {
                        showTree = "&showTree=" + Uri.EscapeDataString(Request.QueryString.Get("showTree") ?? "");
                    }

                    if (proceed && showTree.Length == 9)
                    {
                        showTree = "";
                    }

                    if (proceed)
                    {
                        tokenQS = "&token=" + token;
                    }

                    if (proceed)
                    {
                        // failURL is escaped because it is itself a URL whose ? and & would
                        // otherwise be read as parameters of the call string.
                        failURLQS = "&failURL=" + Uri.EscapeDataString(failURL);
                    }

                    if (proceed)
                    {
                        // Parts are joined in a fixed order. The page part ends with ? and each
                        // following part starts with &, giving for example
                        // server/integrated_DirectLink.htm?&loginName=...
                        callString =
                            webServerAdress +
                            page +
                            loginNameQS +
                            loginPasswordQS +
                            loginRepository +
                            loginAuthSys +
                            loginProject +
                            loginReportCatalog +
                            reportName +
                            useStartReport +
                            showTree +
                            tokenQS +
                            failURLQS;

                        // The logged copy replaces the password parameter with asterisks; the
                        // redirect itself still carries the escaped password.
                        Log.WriteInfo(LogIDs.SuPICallOnVisionWebServices,callString.Replace(loginPasswordQS, "&loginPassword=***"));
                        Response.Redirect(callString);
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Rethrown so that the abort raised by each Response.Redirect above is not caught
                // below and turned into a second redirect.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception, including the null reference from a missing parameter,
                // sends the browser to failURL with the raw exception message and the token.
                Log.WriteDebug(ex);
                Response.Redirect(failURL + "?msg=" + ex.Message + "&token=" + token);
            }
        }

        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so anything it sets up is in place when the
        /// base class raises the Init event.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
    }
}
