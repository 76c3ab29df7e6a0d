using System;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    /// <summary>
    /// Page whose load step does no work; it serves only its own markup.
    /// </summary>
    public class VersionInfo : LayoutsPageBase
    {
        #region Protected Methods

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
