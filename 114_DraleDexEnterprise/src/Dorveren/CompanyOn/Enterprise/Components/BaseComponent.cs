using System.Web.UI;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn.Enterprise.Components
{
    /// <summary>
    /// Shared base for header components; each one supplies its own icon, title, sort order, id and
    /// rendering, and the page overload may simply forward to the writer-only one.
    /// </summary>
    abstract class BaseComponent : IEnterpriseComponent
    {
        #region IEnterpriseComponent Members
        /// <summary>
        /// Gets the icon URL.
        /// </summary>
        /// <value>The icon URL.</value>
        public abstract string IconUrl { get; }
        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public abstract string Title { get; }
        /// <summary>
        /// Gets the order.
        /// </summary>
        /// <value>The order.</value>
        public abstract int DisplayOrder { get; }
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public abstract string Id { get; }
        /// <summary>
        /// Renders the component.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public abstract void RenderComponent(HtmlTextWriter writer);

        /// <summary>
        /// Renders the component.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="page">The page.</param>
        public abstract void RenderComponent(HtmlTextWriter writer, Page page);
        #endregion
    }

    
}
