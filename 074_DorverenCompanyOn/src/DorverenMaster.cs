/*
 * Code-behind for a SharePoint master page that changes the page's markup on every request. OnLoad
 * hides the ribbon for users who are neither site admins nor site owners when a recursively read
 * boolean setting is on. Page_Load then calls InjectJavascriptIntoMasterPageTag to write
 * attributes onto the body and form controls, and it hides the form unless
 * IsPageEditEnabledFromSharePointDesigner finds the user's flag set.
 */
namespace Dorveren.CompanyOn
{
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;
    using Microsoft.SharePoint.Security;
    using Microsoft.SharePoint.WebControls;
    using System;
    using System.Security.Permissions;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using Dorveren.CompanyOn.Core;
    using System.Web;

    public class DorverenMaster : MasterPage
    {
        /// <summary>
        /// Control ID of the master page's body element, which receives the scroll, onload and
        /// class attributes.
        /// </summary>
        private const string WORKSPACE_BODY_TAG = "workspaceBody";

        [SharePointPermission(SecurityAction.Demand, ObjectModel = true)]
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Manipulate the grading of the top navigation to set the visibility.
            // !!! Visual Designers - Leave this section alone unless you know
            // what you are doing!
            if (SPContext.Current.Web.CurrentUser == null || !SPContext.Current.Web.CurrentUser.IsSiteAdmin)
            {
                // Read only for users who are anonymous or not site admins, so admins always keep
                // the ribbon.
                bool enable_Top_SP_Nav = Utilities.GetPropertyRecursiveForBooleanPropertyName(Constants.Dorveren_Workspace_Enable_Conditional_SPNav_Toggle);
                if (!Utilities.IsCurrentUserSiteOwner())
                {
                    // The ribbon is hidden only when all three hold: not admin, not owner, and the
                    // setting is on.
                    if (enable_Top_SP_Nav)
                    {
                        SPRibbon ribbon = SPRibbon.GetCurrent(this.Page);
                        ribbon.Visible = false;
                    }
                }
            }

        }

        /// <summary>
        /// Sets an attribute's value for the given master page (aspx file) tag name.
        /// </summary>
        public static void InjectJavascriptIntoMasterPageTag(string tagName, string attributeName, string attributeValue, bool isEvent, Page page)
        {
            SPWeb web = SPContext.Current.Web;

            // FindControl returns null when no control has this ID, which is turned into an
            // SPException; a control of another type fails the cast instead.
            HtmlContainerControl control = (HtmlContainerControl)page.Master.FindControl(tagName);
            if (control == null)
            {
                throw new SPException(string.Format("Unable to find the '{0}' tag in the master page.", tagName));
            }
            // Outcomes: absent attribute is added; a blank one is overwritten; one that already
            // contains the value is left as is, so repeated calls add nothing; otherwise a
            // non-event value replaces it and an event value is put in front.
            string onLoadScript = control.Attributes[attributeName];
            if (onLoadScript == null)
            {
                control.Attributes.Add(attributeName, attributeValue);
            }
            else
            {
                if (string.IsNullOrEmpty(onLoadScript.Trim()))
                {
                    control.Attributes[attributeName] = attributeValue;
                }
                else
                {
                    if (onLoadScript.IndexOf(attributeValue) != -1)
                    {
                        return;
                    }
                    if (!isEvent)
                    {
                        control.Attributes[attributeName] = attributeValue;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(onLoadScript))
                        {
                            onLoadScript = onLoadScript.Trim();
                            if (!Utilities.StringEndsWith(attributeValue, ";"))
                            {
                                attributeValue = attributeValue + "; ";
                            }
                        }
                        // Example: existing "init()" with value "a()" gives "a(); init()"; a value
                        // already ending in ";" is joined without the extra space.
                        onLoadScript = attributeValue + onLoadScript;
                        control.Attributes[attributeName] = onLoadScript;
                    }
                }
            }
        }

        public void Page_Load(object sender, EventArgs e)
        {
            // Because these are non-event calls, any existing scroll and class values are replaced
            // outright rather than merged.
            InjectJavascriptIntoMasterPageTag(WORKSPACE_BODY_TAG, "scroll", "no", false, this.Page);
            // Prepended to whatever onload script the body already carries, so this call runs
            // first.
            InjectJavascriptIntoMasterPageTag(WORKSPACE_BODY_TAG, "onload", "if (typeof(_spBodyOnLoadWrapper) != 'undefined') _spBodyOnLoadWrapper()", true, this.Page);
            InjectJavascriptIntoMasterPageTag(WORKSPACE_BODY_TAG, "class", "v4master dorveren-page-loading", false, this.Page);

            // The form stays visible only for users whose edit flag is set.
            if (!IsPageEditEnabledFromSharePointDesigner())
            {
                InjectJavascriptIntoMasterPageTag("workspaceMasterForm", "style", "visibility:hidden", false, this.Page);
            }
        }

        private bool IsPageEditEnabledFromSharePointDesigner()
        {
            // Stays false for anonymous users, a missing or empty field, or any exception.
            bool status = false;
            try
            {
                if (SPContext.Current.Web.CurrentUser != null)
                {
                    SPList userInfoList = SPContext.Current.Site.RootWeb.SiteUserInfoList;
                    SPContext.Current.Site.RootWeb.AllowUnsafeUpdates = true;
                    SPListItem user = userInfoList.GetItemById(SPContext.Current.Web.CurrentUser.ID);
                    string propertyValue = null;
                    // The field is read only if the user info list has it, so lists without the
                    // field give an empty value.
                    if (user.Fields.ContainsField("EnableEditFromSharePointDesigner")) { propertyValue = (string)user["EnableEditFromSharePointDesigner"]; }
                    if (string.IsNullOrEmpty(propertyValue))
                    {
                        propertyValue = "";
                    }
                    status = Utilities.StringCompare(propertyValue, "true");
                }
            }
            catch(Exception ex)
            {
                // Errors are logged and swallowed, so the caller treats them as edit mode off.
                Logger.LogToOperations(ex, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return status;
        }
    }
}
