/*
 * Renders the result of expanding or collapsing a tree node. buildTable reads the caller,
 * closeTreeNode, ListViewName, ElementNumber and InstanceId request values, passes them to the
 * connector held in the session, and writes the returned string to the response. It writes nothing
 * when the query string is empty, and writes a fixed error text if any step throws.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvroLix.WebServices;

public partial class expandNode : System.Web.UI.Page
{
    private const string DEFAULT_INSTANCE_ID = "1";
    protected void buildTable()
    {
        // check if there are parameters
        if (Request.QueryString.Count > 0)
        {
            // try to get params
            try
            {
                // get the params
                string sCaller = Request["caller"];
                string sClose = Request["closeTreeNode"];
                string lvn = Request["ListViewName"];
                string el = Request["ElementNumber"];
                bool expand = true;
                string instanceId = Request["InstanceId"];

                // A missing, empty or "undefined" instance id (compared ignoring case) falls back
                // to "1".
                if (instanceId == null || instanceId.Length == 0 || String.Compare(instanceId, "undefined", true) == 0)
                {
                    instanceId = DEFAULT_INSTANCE_ID;
                }

                // Only closeTreeNode equal to "false", ignoring case, sets expand to false; a
                // missing value or any other value keeps expand true.
                if (sClose != null && String.Compare(sClose, "false", true) == 0)
                {
                    expand = false;
                }



                // Get the current connection object and invoke it
                TORVODEXSessionVariables session = (TORVODEXSessionVariables)Session["mySessionVariables"];
                // If the session entry is missing, session is null, and the resulting
                // NullReferenceException is caught below, so the error text is written.
                TORVODEXConnector connector = session.CurrentTorvodexConnector;
                String s = connector.expandCollapseNode(sCaller, expand, lvn, el, instanceId);
                // write info to response stream
                Response.Write(s);
            }
            catch (Exception)
            {
                // No exception details reach the response; only this fixed text is written.
                Response.Write("<%-- Error building tree structure. --%>");
            }
        }
    }
}
