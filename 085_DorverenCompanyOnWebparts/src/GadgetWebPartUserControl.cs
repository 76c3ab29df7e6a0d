/*
 * Loaded by GadgetWebPart, this user control takes the parent's per-user GadgetScript on load. It
 * HTML-decodes it, strips every title= parameter, removes double quotes and puts the result into
 * the GadgetToAdd element's inner HTML.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using System.Web.UI.HtmlControls;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Webparts.Classes;
using Dorveren.CompanyOn.Core.Impl.Common;

namespace Dorveren.CompanyOn.Webparts
{
    /// <summary>
    /// /_CONTROLTEMPLATES/DorverenGadgetContainer/Dorveren.GadgetWebPart/DorverenGadgetContainerWebPartUserControl.ascx WebPart Class
    /// </summary>
    public class GadgetWebPartUserControl : UserControl
    {
        /// <summary>
        /// Declared in the ascx markup and wired by ID; the GadgetScript setter writes into it.
        /// </summary>
        protected HtmlGenericControl GadgetToAdd;

        /// <summary>
        /// This property will be used to set the gadget script into the div tag
        /// <para>This variable will be set from the parent webpart</para>
        /// </summary>
        public string GadgetScript
        {
            set
            {
                // A null script leaves the element's content unchanged.
                if (value != null)
                {
                    string script = RemoveTitleFromScript(value);
                    // Runs after title stripping, so quotes are removed from the decoded text.
                    script = script.Replace("\"", "");
                    GadgetToAdd.InnerHtml = script;
                }
            }
        }


        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Throws InvalidCastException if this control is not a direct child of a
            // GadgetWebPart.
            GadgetWebPart parentWebPart = (GadgetWebPart)this.Parent;
            GadgetScript = parentWebPart.GadgetScript;
        }

        /// <summary>
        /// Removes every title parameter from the decoded gadget script.
        /// </summary>
        /// <param name="script">The gadget script.</param>
        /// <returns>The decoded script without title parameters.</returns>
        private string RemoveTitleFromScript(string script)
        {
            string decoded = HttpUtility.HtmlDecode(script);
            // Example: "g.js?title=Foo&w=5" finds "title=" and the next "&", removes "title=Foo&"
            // and leaves "g.js?w=5"; with no following "&", "g.js?w=5&title=Foo" becomes
            // "g.js?w=5&".
            int titleIndex = decoded.IndexOf("title=");
            while (titleIndex > -1)
            {
                int endIndex = decoded.IndexOf("&", titleIndex);
                string titlePart = endIndex > -1 ? decoded.Substring(titleIndex, endIndex - titleIndex + 1) : decoded.Substring(titleIndex);
                // Replace removes every occurrence of that exact text, then the search restarts
                // from the beginning; each pass removes at least "title=", so the loop ends.
                decoded = decoded.Replace(titlePart, string.Empty);
                titleIndex = decoded.IndexOf("title=");
            }
            return decoded;
        }
    }
}
