/*
 * Sets up the dispatcher when the application starts and sends each new session to a back-end
 * server. Application_Start sets the resource culture from the GuiLanguage setting and stores one
 * ServerNodes instance under "theServers"; any failure there stores an "Error" flag instead.
 * Session_Start and the Default page both read these keys. While no error is flagged, each new
 * session re-polls the session counts and is redirected to the chosen server; otherwise the
 * request continues to the page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Security.Principal;
using EvroLix.WebServiceDispatcher.localhost;
using EvroLix.WebServiceDispatcher;

namespace EvroLix.WebServiceDispatcher
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(Object sender, EventArgs e)
        {
            try
            {
                EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Application_Start with WindowsIdentity=" + WindowsIdentity.GetCurrent().Name);

                Application["selectedLanguage"] = EvroLix.WebServiceDispatcher.Properties.Settings.Default.GuiLanguage;
                EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Application_Start. Set Application[\"selectedLanguage\"]=" + Application["selectedLanguage"]);
                // The culture name comes from settings; an unknown name throws here and is handled
                // by the catch below, which flags the error.
                Resources.Strings.Culture = new System.Globalization.CultureInfo((string)Application["selectedLanguage"]);
                // ServerNodes appends ServerNodes.xml to this path, loads it and probes each
                // listed server; a missing file or a non-numeric attribute throws out of the
                // constructor into the catch.
                ServerNodes myServerNodes = new ServerNodes(Server.MapPath("./"));
                EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Application_Start. Created ServerNodes class");
                Application.Add("theServers", myServerNodes);
            }
            catch (Exception ex)
            {
                EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Application_Start. Caught exception=" + ex.ToString());
                // Readers only test whether this key is null, so the stored value itself does not
                // matter.
                Application.Add("Error", true);
            }
        }

        protected void Session_Start(Object sender, EventArgs e)
        {
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Enering Session_Start");
            if (Application.Get("Error") == null)
            {
                ServerNodes myServerNodes = (ServerNodes)Application.Get("theServers");
                myServerNodes.retrieveSessionCounts();
                EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Session_Start. Returned from myServerNodes.retrieveSessionCounts();");
                String theNextServer = myServerNodes.getNextServer();
                EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Session_Start. getNextServer=" + (theNextServer!=null?theNextServer:"null"));
                if (theNextServer != null)
                {
                    EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Session_Start. Redirect to "+theNextServer);
                    // The true argument ends the response after the redirect, so nothing more runs
                    // for this request.
                    Response.Redirect(theNextServer + "default.aspx?isDispatched", true);
                }
            }
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_EndRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_Error(Object sender, EventArgs e)
        {

        }

        protected void Session_End(Object sender, EventArgs e)
        {

        }

        protected void Application_End(Object sender, EventArgs e)
        {
        }
    }
}
