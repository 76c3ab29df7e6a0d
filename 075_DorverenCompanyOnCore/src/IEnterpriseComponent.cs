/*
 * Defines a renderable component with an icon, a title and a display order, which renders to an
 * HTML writer with or without a page.
 */
namespace Dorveren.CompanyOn.Core
{
    public interface IEnterpriseComponent
    {
        string IconUrl { get;}

        string Title { get;}
        
        void RenderComponent(System.Web.UI.HtmlTextWriter writer, System.Web.UI.Page page);
        
        void RenderComponent(System.Web.UI.HtmlTextWriter writer);

        int DisplayOrder
        {
            get;
        }
    }
}
