/*
 * Code-behind for the Customize Workspace popup page. It only declares a literal for the markup
 * and does no work on load.
 */
using System;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls;

namespace Dorveren.CompanyOn.Layouts.Dorveren.CompanyOn.ASP
{
    public partial class CustomizeWorkspaceIframe : LayoutsPageBase
    {
        #region Control Variables

        /// <summary>
        /// ASP.NET binds this field by name to the page control with the same ID. Nothing in this
        /// class writes to it.
        /// </summary>
        protected Literal GraphicNameLabel;

        #endregion

        #region Methods

        /// <summary>
        /// The load method of our Dorveren Customize Workspace popup.
        /// </summary>
        /// <param name="sender">The sender object of this event.</param>
        /// <param name="e">Event arguments of this event.</param>
        protected void Page_Load(Object sender, EventArgs e)
        {
        }

        #endregion
    }
}
