using System;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    /// <summary>
    /// Dialog page whose load step does no work.
    /// </summary>
    public class OverwriteDialogAction : LayoutsPageBase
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
