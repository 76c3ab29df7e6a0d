/*
 * Hooks the ASP.NET application, request and session events to start up shared state, log traffic,
 * wrap each authorized request in impersonation and clean up when sessions and the application
 * end. Application_Start builds the application context and optional IFS setup, then fills
 * Application state: language, dispatcher flag and URL, login timeout, repository settings and an
 * is_initialized flag that is set last. Session_Start uses that state to create per-session
 * variables and decide whether to redirect. Application_Error depends on is_initialized before
 * sending a cleaned message to ErrorPage.htm. Session_End and Application_End release what the
 * start handlers created.
 */
using System;
using System.Globalization;
using System.Reflection;
using EvroLix.WebServices.Services;
using System.Security.Principal;
using System.Web;
using System.Web.Configuration;

namespace EvroLix.WebServices
{
    /// <summary>
    /// ASP.NET binds these protected handlers to application, request and session events by their
    /// Application_ and Session_ names, so renaming one silently disconnects it.
    /// </summary>
    public class Global : HttpApplication
    {
        /// <summary>
        /// Public key for the Application-state slot holding the RepositorySettingsCollection, so
        /// any code reading it uses the same string that WebServicesApplicationStart writes.
        /// </summary>
        public const string ApplicationVariable_RepositorySettingsCollection = "RepositorySettingsCollection";
        
        public Global()
        {
            InitializeComponent();
        }

        protected void Application_Start(Object sender, EventArgs e)
        {
            // Only the constructor's effects matter here, because the new instance isn't kept; it
            // runs before the IFS setup and before any logging below.
            new WebServicesApplicationContext();
            try
            {
                // IFS initialization runs only when the "microsoft.identityModel" config section
                // exists; otherwise the application starts without it.
                object section = WebConfigurationManager.GetSection("microsoft.identityModel");
                if (section != null)
                {
                    IFSProvider.InitializeApplicationForIFS(section);
                }
            }
            catch (SystemException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }

            try
            {
                WindowsIdentity wi = WindowsIdentity.GetCurrent();
                // Logs a placeholder when no Windows identity is returned, so the debug line is
                // still written.
                String identity = wi != null ? wi.Name : "<still unknown>";
                Log.WriteDebug("Application_Start() WindowsIdentity = " + identity);
                Log.WriteInfo(LogIDs.ShowVersion, Assembly.GetExecutingAssembly().GetName().Version.ToString());
                Application["counter"] = 0;

                // Shared Application state is filled only after the identity and version have been
                // logged; any exception is logged and rethrown, which makes startup fail.
                WebServicesApplicationStart();

            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }//Application_Start

        protected void WebServicesApplicationStart()
        {
            try
            {
                Log.WriteDebug("Entering Application_Start");

                // is_initialized stays false until every step below has finished, so an exception
                // partway leaves it false and Application_Error then skips its redirect.
                Application["is_initialized"] = false;
                Application["selectedLanguage"] = WebServicesEnvironment.Singleton.WSSettings.SelectedLanguage;
                // Kept as the string "-1", not a number, until other code replaces it.
                Application["LoginTimeout"] = "-1"; // initial value
                // The CultureInfo constructor throws for an unknown culture name, which reaches
                // the catch below and makes startup fail.
                Resources.Strings.Culture = new System.Globalization.CultureInfo((String)Application["selectedLanguage"]);
                Log.WriteDebug("Resources.Strings.Culture=" + Application["selectedLanguage"]);

                // When AllowDirectAccess is true the dispatcher stays off; otherwise Session_Start
                // sends new sessions to RedirectURL.
                Application["isDispatcherActivated"] = false;

                //abort the dispatching situation if development mode is allowed
                if (WebServicesEnvironment.Singleton.WSSettings.AllowDirectAccess)
                {
                    Application["isDispatcherActivated"] = false;
                }
                else
                {
                    Application["isDispatcherActivated"] = true;
                    Application["DispatcherURL"] = WebServicesEnvironment.Singleton.WSSettings.RedirectURL;
                }

                try
                {
                    // A failed mutex creation is only logged, so startup continues and
                    // Application_End later tries to destroy it anyway.
                    WSMutex.Create();
                    Log.WriteDebug("TORVODEX Reporting global Mutex was created successfully");
                }
                catch (Exception ex)
                {
                    Log.WriteDebug("TORVODEX Reporting global Mutex creation failed. " + ex);
                }

                Application[ApplicationVariable_RepositorySettingsCollection] = new RepositorySettingsCollection();

                Application["is_initialized"] = true;

                Log.WriteInfo(LogIDs.LeavingApplicationStart);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw;
            }
        }//WebServicesApplicationStart

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
            // The referrer is logged as an empty string when the request has none.
            Log.WriteDebug(String.Format("\r\n\tBegin Request:\r\n\tRequest : \"{0}\"\r\n\tReferrer: \"{1}\"",
                                     Request.RawUrl, (Request.UrlReferrer != null ? Request.UrlReferrer.OriginalString : String.Empty)));
        }

        protected void Application_EndRequest(Object sender, EventArgs e)
        {
            Log.WriteDebug(String.Format("\r\n\tEnd Request:\r\n\tRequest : \"{0}\"\r\n\tReferrer: \"{1}\"",
                                     Request.RawUrl, (Request.UrlReferrer != null ? Request.UrlReferrer.OriginalString : String.Empty)));

            // Undoes the impersonation that Application_AuthorizeRequest started for the same
            // request; both steps are skipped when the service locator returns no IFSProvider.
            if (IFSProvider.IsFederationAuthentication)
            {
                IFSProvider ifsProvider = ServiceLocator.Instance.GetService<IFSProvider>();

                if(ifsProvider == null)
                    return;

                ifsProvider.UndoImpersonateRequest();
            }
        }

        protected void Application_PreRequestHandlerExecute(Object sender, EventArgs e)
        {
        }

        protected void Application_PostRequestHandlerExecute(Object sender, EventArgs e)
        {
        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_AuthorizeRequest(Object sender, EventArgs e)
        {
            // Starts impersonation for the request; it is undone in Application_EndRequest.
            if (IFSProvider.IsFederationAuthentication)
            {
                IFSProvider ifsProvider = ServiceLocator.Instance.GetService<IFSProvider>();

                if (ifsProvider == null)
                    return;

                ifsProvider.ImpersonateRequest();
            }
        }

        protected void Application_PostAuthorizeRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_Error(Object sender, EventArgs e)
        {
            Log.WriteDebug("***************************************************************************************");
            Log.WriteDebug("* Application_Error +++ Application_Error +++ Application_Error +++ Application_Error *");
            Log.WriteDebug("***************************************************************************************");

            Exception ex = null;

            // Fetch the exception
            try
            {
                // Reading the last error is guarded so a failure here is logged and the handler
                // stops at the null check.
                ex = Server.GetLastError();
            }
            catch
            {
                Log.WriteDebug("cannot get last server exception");
            }

            if (ex == null)
            {
                Log.WriteDebug("no server exception available");
                return;
            }

            Log.WriteDebug(ex.ToString());

            // Try to compose a usable error message for the client
            try
            {
                // If Application_Start never stored is_initialized, this cast of null throws; the
                // outer catch logs it and no redirect happens.
                if ((bool)Application["is_initialized"])
                {
                    // Keeps the previous exception as LastButOneException before overwriting it,
                    // so the last two are held.
                    TORVODEXSessionVariables.Instance.LastButOneException = TORVODEXSessionVariables.Instance.LastException;
                    String message;
                    // Only one level of wrapping is removed: the inner exception's message is used
                    // when there is one; the "as" cast stores null for exceptions that aren't
                    // TORVODEXException.
                    if (ex.InnerException !=null)
                    {
                        TORVODEXSessionVariables.Instance.LastException = ex.InnerException as TORVODEXException;
                        message = ex.InnerException.Message;
                    }
                    else
                    {
                        TORVODEXSessionVariables.Instance.LastException = ex as TORVODEXException;
                        message = ex.Message;
                    }
                    Log.WriteDebug("Error message: " + message);
                    TORVODEXSessionVariables.Instance.ShowLogin = false;
                    String redirectTo = "~/ErrorPage.htm?errorMessage=";
                    int length = message.Length;
                    // Keeps only the text between the first '>' and the next '<'; for "<b>Access
                    // denied</b>", po is 2, giving "Access denied</b>", then '<' at 13 gives
                    // "Access denied". A '>' at index 0 is not stripped because po must be above
                    // 0.
                    int po = message.IndexOf('>');
                    if (po > 0)
                    {
                        message = message.Substring(po + 1, length - po - 1);
                        po = message.IndexOf('<');
                        if (po >= 0)
                        {
                            message = message.Substring(0, po);
                        }
                    }
                    // The message is escaped for the query string, so "Access denied" becomes
                    // "Access%20denied".
                    redirectTo += Uri.EscapeDataString(message);

                    Log.WriteDebug("response is redirected to: " + redirectTo);
                    Response.Redirect(redirectTo);
                }
            }
            catch(Exception exc)
            {
                Log.WriteDebug(exc);
            }
        }

        protected void Application_End(Object sender, EventArgs e)
        {
            try
            {
                // A failure here is only logged, so the IFS and application-context cleanup below
                // still run.
                WSMutex.Destroy();
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex.ToString());
            }

            IFSProvider.FreeThreadResources();
            ZalneZa.Common.Application.ApplicationContext.Close();
        }

        protected void Session_Start(Object sender, EventArgs e)
        {
            Log.WriteDebug("Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString());

            // ToUpper makes the ".svc" match case-insensitive; such requests get no session
            // variables and no MISOVWEBWrapper, which Session_End reports as missing.
            if ( Request.FilePath.ToUpper().IndexOf( ".SVC" ) != -1 )
            {
                // svc request do not need a session related setup
                String message = "Session_Start() initiated from: " + Request.FilePath + " WindowsIdentity = "
                                 + System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                Log.WriteDebug(message);
                return;
            }
            Log.WriteDebug("Session_Start() WindowsIdentity = " + System.Security.Principal.WindowsIdentity.GetCurrent().Name);

            Log.WriteInfo(LogIDs.EnteringSessionStartFunction);

            Session["MISOVWEBWrapper"] = new MISOVWEBWrapper();

            String sessionId = Session.SessionID;
            // The language comes from the Application state that WebServicesApplicationStart
            // filled.
            String language = Application.Get("selectedLanguage").ToString();
            // Create session context
            TORVODEXSessionVariables sessionVariables = new TORVODEXSessionVariables(sessionId, Request.ServerVariables, language);
            sessionVariables.CurrentCOSWrapper = new COSWrapper();

            Session.Add("mySessionVariables", sessionVariables);

            // The stored bool converts to "True" or "False", which Boolean.Parse reads back.
            if (Boolean.Parse(Application.Get("isDispatcherActivated").ToString()))
            {
                // Requests whose raw URL lacks "ISDISPATCHED" in any letter case are sent to the
                // dispatcher and their new session is abandoned; dispatched ones go to
                // default.aspx.
                if (Request.RawUrl.ToUpper().IndexOf("ISDISPATCHED")== -1)
                {
                    Response.Redirect((String)Application["DispatcherURL"]);
                    Session.Abandon();
                    return;
                }
                else
                {
                    Response.Redirect("./default.aspx");
                }
            }

            // Only true when all four token parameters are present; then the session-timeout
            // redirect below is skipped so the token error can be shown.
            bool tokenQS = Request.QueryString.Get("failURL") != null &&
                Request.QueryString.Get("token") != null &&
                Request.QueryString.Get("webServiceURL") != null &&
                Request.QueryString.Get("WebServerAdr") != null;

            String scriptName = Request.ServerVariables.Get("SCRIPT_NAME").ToUpper();

            // Because && binds tighter than ||, this is true when the whole &&-chain holds, or
            // when the script is under /FORMS/, or when it is REPORT.ASPX.
            if (scriptName.IndexOf("DIRECTLINKMANAGER.ASPX") < 0 &&
                 scriptName.IndexOf("DEFAULT.ASPX") < 0 &&
                 scriptName.IndexOf("PREPAREMETADATAHANDLERAPI.ASPX") < 0 &&
                 scriptName.IndexOf("ERROR") < 0 &&
                 scriptName.IndexOf("PICKLISTMANAGER.ASPX") < 0 &&
                 Request.QueryString.Get("showErrorMessage") == null &&
                 !tokenQS && //show Error Message for TokenAuthentication
                 scriptName.IndexOf("/HANDLERS/1.0") < 0 &&
                Request.QueryString.Get("directLink") == null || //Redirect to Sessiontimeout only if Directlink is off
                 (scriptName.IndexOf("/FORMS/") >= 0) || // never redirect to default.aspx in case of Data Entry module 
                 (scriptName.IndexOf("REPORT.ASPX") >= 0)
            )
            {
                // Without a referrer the handler returns early and LeavingSessionStartFunction is
                // not logged.
                if (Request.UrlReferrer == null)
                {
                    return; //bookmark refresh failed, session expired or new browser
                }

                // An empty referrer path sends the request to default.aspx.
                if (Request.UrlReferrer.LocalPath.Length == 0)
                {
                    Response.Redirect("./default.aspx"); // Redirect from bookmark
                }
                else
                {
                    //Split the output if we are dealing with a ReportPane/Load function, since that one keeps on busy waiting in the client.
                    if ( Request.UrlReferrer.ToString().ToUpper().IndexOf("REPORTPANE.ASPX?LOAD") <= 0 )
                    {
                        // The timeout redirect and Response.End happen only when the browser
                        // reports cookie support and the referrer isn't a ReportPane load.
                        if(Request.Browser.Cookies)
                        {
                            try
                            {
                                Response.Redirect("./default.aspx?showErrorMessage=Sessiontimeout");
                            }
                            catch(Exception ex)
                            {
                                Log.WriteError("Exception: SessionStart: NoCookies, redirect to error page, message: " + ex.Message);
                            }
                        
                            Response.End();
                        }
                    }
                }
            }
            Log.WriteInfo(LogIDs.LeavingSessionStartFunction);
        }//Session_Start

        protected void Session_End(Object sender, EventArgs e)
        {
            try
            {
                var session = Session;
                // Session may be null here, so the ID is null-guarded before it is logged.
                var sessionId = session != null ? session.SessionID : null;

                Log.WriteDebug(String.Format("{0} is entering Session_End() with Identity = {1}", sessionId, WindowsIdentity.GetCurrent().Name));
                MISOVWEBWrapper mwrapper = session["MISOVWEBWrapper"] as MISOVWEBWrapper;
                WindowsIdentity identity = session["WindowsIdentity"] as WindowsIdentity;
                // The stored identity is cleared from the session before it is handed to
                // EndMISOVWEB.
                session["WindowsIdentity"] = null;

                if(mwrapper != null)
                {
                    mwrapper.EndMISOVWEB(sessionId, identity);
                }
                else
                {
                    Log.WriteDebug("Executing Session_End() with no MISOVWEBWrapper available on the terminating session.");
                }

                Log.WriteInfo(LogIDs.Info, sessionId, "Leaving 'Session_End'");
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so session teardown never propagates an
                // error.
                Log.WriteDebug(ex);
            }
        }//Session_End

        #region Web Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
    } //Global
}
