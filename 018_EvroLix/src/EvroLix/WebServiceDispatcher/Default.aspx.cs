/*
 * Serves the dispatcher's landing page, which first tries to send the browser to a back-end server
 * chosen by the shared ServerNodes object and shows a message only when no server is chosen. On a
 * postback it re-polls all session counts first. The message then says either that some server is
 * unreachable or that all have reached their session limits, and in the second case it shows a
 * reload button.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace EvroLix.WebServiceDispatcher
{
    public class Default : System.Web.UI.Page
    {
        protected Label L_Header;
        protected Label L_Text;
        protected HtmlForm Form1;
        protected ImageButton IB_Reload;

        protected void Page_Load(object sender, EventArgs e)
        {
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Entering default.aspx Page_Load()");
            // Shared instance stored under this key by Global.Application_Start.
            ServerNodes theServers = (ServerNodes)Application.Get("theServers");
            // On a postback the counts are re-polled, so the choice below uses current values
            // rather than those from the session's start.
            if (IsPostBack == true)
            {
                theServers.retrieveSessionCounts();
                EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Default.aspx Page_Load() returned from myServerNodes.retrieveSessionCounts()");
            }
            
            if (Application.Get("Error") == null)
            {
                string theNextServer = theServers.getNextServer();
                EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Default.aspx Page_Load() getNextServer=" + theNextServer);
                if (theNextServer != null)
                {
                    // Redirect ends the response here, so the message code below runs only when
                    // getNextServer returned null or an error is flagged.
                    Response.Redirect(theNextServer + "default.aspx?isDispatched");
                }
            }

            bool isServerDown = theServers.isAnyServerdown();
            EvroLix.WebServiceDispatcher.Log.Instance.WriteLine("Default.aspx Page_Load() isAnyServerDown=" + isServerDown.ToString());
            if (isServerDown == true)
            {
                L_Header.Text = Resources.Strings.Cap_Error;
                L_Text.Text = Resources.Strings.Msg_UnavailableWebServer;
            }
            else
            {
                L_Header.Text = Resources.Strings.Cap_Info;
                L_Text.Text = Resources.Strings.Msg_MaximumSessionCountReached;
                IB_Reload.ToolTip = Resources.Strings.Cap_Refresh;
                IB_Reload.Visible = true;
            }
        }

        protected void doReload(object sender, ImageClickEventArgs e)
        {
        }
    }
}
