using EvroLix.WebServices.Application.Classes.Document;

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
    /// <summary>
    /// Defines what is to be rendered from a Handler to the client
    /// 
    /// The ActionResult can be to represent plain XML (or XSLT transformed XML, e.g. XHTML) so that
    /// the client can retrieve the content in any client scripting language,
    /// or render the XML/XSLT element into the HTML DOM.
    /// This result renders nothing.
    /// </summary>
    class ActionResultEmpty : ActionResult
    {
        /// <summary>
        /// None tells the renderer that this result produces no output.
        /// </summary>
        internal ActionResultEmpty()
            : base()
        {
            _renderRegion = RenderRegion.None;
        }   

        #region ActionResult Members

        /// <summary>
        /// There is nothing to read from the element for an empty result.
        /// </summary>
        internal override void LoadFrom(Element element)
        {
            // No action required
        }

        #endregion
    }
}
