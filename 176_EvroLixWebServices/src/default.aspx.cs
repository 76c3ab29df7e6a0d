using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;
using EvroLix.WebServices.Application.Classes;

namespace EvroLix.WebServices
{
    public class Default : System.Web.UI.Page
    {
        /// <summary>
        /// The DirectLink single thread lock so to avoid the overwrite issue
        /// </summary>
        public static object DirectLinkLock = new object();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                Log.WriteDebug("Entering default.aspx Page_Load()");

                if (Cas.Singleton.IsDorverenSsoEnabled())
                {
                    Cas.Singleton.LoginToCas();
                }

                //Set ShowLogin Flag
                if (Request.QueryString.Get("ShowLogin") == null || Request.QueryString.Get("ShowLogin") == "1")
                {
                    TORVODEXSessionVariables.Instance.ShowLogin = true;
                }
                else
                {
                    TORVODEXSessionVariables.Instance.ShowLogin = false;
                }

                Log.WriteDebug("Leaving default.aspx Page_Load()");

                if (EvroLix.WebServices.Application.Classes.DirectLink.IsParameterOn(Request.QueryString.Get("DirectLink")))
                {

                    //Set ShowLogin Flag
                    TORVODEXSessionVariables.Instance.ShowLogin = Request.QueryString.Get("ShowLogin") == "1" ? true : false;
                    //Load or save DirectLink parameters
                    GetOrSaveDirectLinkParameters();

                    //If request has POST data, redirect to default.aspx as GET
                    if (IsDirectLinkAsPostRequest())
                    {
                        ExecuteFurtherProcessWhenDirectLinkIsPostRequest();
                    }
                }
                else if (!TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.isMISOVWEBAlive()
                    && TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.isUserLogedIn == true)
                {
                    TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.LogOut(null);
                }

            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
            }

        }//Page_Load

        // Getting instaceId for Direct link
        public string GetNewInstanceId()
        {
            TORVODEXSessionVariables sv = (TORVODEXSessionVariables)Session["mySessionVariables"];

            System.Collections.ArrayList al = sv.validInstances;
            int id = al.Count + 1;

            while (al.Contains(id.ToString(CultureInfo.InvariantCulture)))
            {
                id++;
            }

            return id.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Saves Direct link parameters sent in the query string or gets saved direct link parameters and use an inner redirect
        /// </summary>
        private void GetOrSaveDirectLinkParameters()
        {

            string instanceId = Request.QueryString.Get("InstanceId");

            if (string.IsNullOrEmpty(instanceId))
            {
                instanceId = Request.Form.Get("InstanceId");

                if (string.IsNullOrEmpty(instanceId))
                {
                    ShowErrorMessage(Resources.Strings.ErrorDirectLinkMissingInstanceIdException);

                }
            }

            bool hasPostData = Request.QueryString.Get("hasPostData") == null ? false : true;
            DirectLink dl = null;
            string oldSession = null;

            lock (DirectLinkLock)
            {
                if (!hasPostData)
                {

                    //Instantiate DirectLink and load parameters
                    dl = new DirectLink();
                    try
                    {
                        dl.LoadParameters(Request);
                    }
                    catch (Exception e)
                    {
                        Log.WriteDebug(e);

                        //show the error on empty.aspx page
                        ShowErrorMessage(e.Message);
                    }
                    //Put DirectLink instance into application for later use
                    Application.Set("DL_" + instanceId + "_" + Session.SessionID, dl);
                    

                }
                else
                {
                    //Get DirectLink instance to re-use the parameters
                    oldSession = Request.QueryString.Get("oldSession");

                    dl = Application["DL_" + instanceId + "_" + oldSession] as DirectLink;

                    if (dl == null)
                    {
                        Log.WriteDebug(Resources.Strings.ErrorEmptyDirectLinkException);
                        ShowErrorMessage(Resources.Strings.ErrorEmptyDirectLinkException);
                        return;
                    }

                    //Remove DirectLink instance from application
                    Application.Remove("DL_" + instanceId + "_" + oldSession);

                    //Put DirectLink instance into application for later use
                    Application.Set("DL_" + instanceId + "_" + Session.SessionID, dl);

                    string showLoginParameter = dl.GetParameterValue("ShowLogin");
                    TORVODEXSessionVariables.Instance.ShowLogin = DirectLink.IsParameterOn(showLoginParameter);

                }
            }
        }

        /// <summary>
        /// Checks to see whether the DirectLink is post request
        /// </summary>
        /// <returns>True if it is a post request</returns>
        private bool IsDirectLinkAsPostRequest()
        {
            if (Request.Form.AllKeys.Length > 0)
            {
                return true;

            }
            return false;
        }

        /// <summary>
        /// If the DirectLink is a post request execute further process to redirect it to as a GET
        /// </summary>
        private void ExecuteFurtherProcessWhenDirectLinkIsPostRequest()
        {
            string app = "/default.aspx?" + Util.GetQueryString(Request);

            //flag to repost if the direct link was done as a POST
            app = app + "&hasPostData=true&oldSession=" + Session.SessionID;

            if (string.IsNullOrEmpty(Request.QueryString.Get("InstanceId")))
            {
                app = app + "&InstanceId=" + HttpUtility.UrlEncode(Request.Form.Get("instanceId"));
            }

            string ap = Request.ApplicationPath;
            string path = ap + app;
            Response.Clear();
            Response.Write(path);
            Response.End();
        }

        /// <summary>
        /// Error Message
        /// </summary>
        /// <param name="message">error message</param>
        private void ShowErrorMessage(string message)
        {
            string app = "/empty.aspx?showErrorMessage=" + HttpUtility.UrlEncode(message);
            string ap = Request.ApplicationPath;
            string path = ap + app;
            Response.Clear();
            Response.Write(path);
            Response.End();
        }

        /// <summary> 
        ///		Required method for Designer support - do not modify 
        ///		the contents of this method with the code editor.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify 
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
    }




}
