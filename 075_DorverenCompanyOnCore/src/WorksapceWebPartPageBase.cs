using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Administration;
using System.Web.UI;
using Dorveren.CompanyOn.Core.Util;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Workspace pages will derive from this base class.
    /// All functions which is common to all Workspace pages
    /// will be implemented here
    /// </summary>
    public class WorksapceWebPartPageBase : WebPartPage
    {
        #region Private Member variables

        private Dictionary<string, string> customProperties = new Dictionary<string, string>();

        private const string PLACEHOLDER_MAIN = "PlaceHolderMain";
        private const string CUSTOM_PROPERTIES_FIELD = "_customProperties";

        #endregion

        #region Page Events

        /// <summary>
        /// Page pre-init event method.
        /// Set the new instance of master page in this method.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Page_PreInit(object sender, EventArgs e)
        {
            // Logs the master page the page was declared with, before it is replaced below.
            Logger.TraceToDeveloper("***********  master page = " + this.Page.MasterPageFile,
                   0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

            // The master page can only be set during PreInit; later ASP.NET throws. Every
            // workspace page therefore uses the root web's master page of the current site
            // collection.
            Page.MasterPageFile = SPContext.Current.Web.Site.RootWeb.MasterUrl;

            // Runs after the master page is assigned because the properties field is looked up
            // inside the master's PlaceHolderMain. The map is then filled before Page_Load and any
            // derived handler reads it.
            SetCustomProperties();

        }

        /// <summary>
        /// Page init event method.
        /// Overidden default behaviour attached explicitely
        /// in order to force overriden behaviour
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Page_Init(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Page init complete event method.
        /// Overidden default behaviour attached explicitely
        /// in order to force overriden behaviour
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Page_InitComplete(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Page pre load event method.
        /// Overidden default behaviour attached explicitely
        /// in order to force overriden behaviour
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Page_PreLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Page load event method.
        /// Overidden default behaviour attached explicitely
        /// in order to force overriden behaviour
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Page_Load(object sender, EventArgs e)
        {
            // Derived pages that override Page_Load must call the base method, or RenderPage and
            // DoCustomRender do not run.
            RenderPage();
        }

        /// <summary>
        /// Page load complete event method.
        /// Overidden default behaviour attached explicitely
        /// in order to force overriden behaviour
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Page_LoadComplete(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Page pre render event method.
        /// Overidden default behaviour attached explicitely 
        /// in order to force overriden behaviour
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Page_PreRender(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Page save state complete event method.
        /// Overidden default behaviour attached explicitely
        /// in order to force overridden behaviour.
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Page_SaveStateComplete(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Page render event method.
        /// Overidden default behaviour attached explicitely 
        /// in order to force overridden behaviour.
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Page_Render(object sender, EventArgs e)
        {
         
        }

        /// <summary>
        /// Page unload event method.
        /// Overidden default behaviour attached explicitely 
        /// in order to force overridden behaviour.
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Page_Unload(object sender, EventArgs e)
        {
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Gets all custom workspace page properties.
        /// </summary>
        /// <returns>Returns all custom workspace properties
        /// that are related to this pge.</returns>
        protected Dictionary<string, string> GetWorkspacePageProperties()
        {
            // Returns the live dictionary, so callers share and can change the page's property
            // map. It is empty until PreInit has run.
            return customProperties;
        }
        /// <summary>
        /// Gets a specific custom workspace page property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>Returns the value of the workspace page property value. 
        /// If property is not found at the time of pagge render as 
        /// part of the context then null is returned.</returns>
        protected string GetWorkspacePageProperty(string propertyName)
        {
            // A null name returns null because Dictionary.ContainsKey throws on a null key.
            if (propertyName == null)
            {
                return null;
            }

            string propertyValue = null;

            // A missing property also returns null, so callers cannot tell a missing name from a
            // name whose value is null.
            if (customProperties.ContainsKey(propertyName))
            {
                propertyValue = customProperties[propertyName];
            }

            return propertyValue;
        }

        #endregion

        #region Protected API methods

        /// <summary>
        /// Renders Workspace pages.
        /// </summary>
        protected virtual void RenderPage()
        {
            DoCustomRender();
        }

        /// <summary>
        /// Do the custom rendering part of page.
        /// </summary>
        protected virtual void DoCustomRender()
        {

        }

        #endregion

        #region Private methods

        /// <summary>
        /// Sets the custom workspace page properties in a dictionary.
        /// </summary>
        private void SetCustomProperties()
        {
            // Throws InvalidCastException if the found control is not a ContentPlaceHolder, and a
            // null reference error if the page has no master.
            ContentPlaceHolder placeHolder = (ContentPlaceHolder)Page.Master.FindControl(PLACEHOLDER_MAIN);

            string errorMessage = null;
            if (placeHolder == null)
            {
                errorMessage = string.Format("{0} place holder tag not found in page.", PLACEHOLDER_MAIN);
                throw new SPException(errorMessage);
            }
           
            // The hidden field must be a direct naming-container child of PlaceHolderMain with the
            // id _customProperties.
            HiddenField customWorkspacePageProperty = (HiddenField)placeHolder.FindControl(CUSTOM_PROPERTIES_FIELD);

            if (customWorkspacePageProperty == null)
            {
                errorMessage = string.Format("{0} place holder tag not found in page.", CUSTOM_PROPERTIES_FIELD);
                throw new SPException(errorMessage);
            }

            // The field value is HTML-encoded in markup and is decoded here before parsing.
            string encodedProperties = Server.HtmlDecode(customWorkspacePageProperty.Value);
            
            Logger.TraceToDeveloper("Custom workspace page properties " + encodedProperties,
                   0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

            // Parsing of the decoded string happens in WorkspacePageProperties, whose format rules
            // decide which entries reach the map.
            WorkspacePageProperties workspacePageProperties = new WorkspacePageProperties(encodedProperties);

            customProperties = workspacePageProperties.GetPropertiesMap();
        }

        #endregion
    }
}
