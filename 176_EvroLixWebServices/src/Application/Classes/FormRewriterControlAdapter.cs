using System.Web;
using System.Web.UI;
using System.Web.UI.Adapters;

namespace EvroLix.WebServices.Application.Classes
{
  /// <summary>
  /// FormRewriterControlAdapter defines a custom render method for the
  /// server-side \<form runat="server"\> control.  This custom render method calls
  /// the RewriteFormHtmlTextWriter class, which then propagates Query strings
  /// to client side links.
  /// </summary>
  public class FormRewriterControlAdapter : ControlAdapter
  {
    /// <summary>
    /// Overrides the render routine to call RewriteFormHtmlTextWriter.
    /// This allows form action to render correctly, when empty.
    /// </summary>
    /// <param name="writer">The writer that will be replaced.</param>
    protected override void Render(HtmlTextWriter writer)
    {
      // The wrapper only changes how the form tag is written; everything else is passed through to
      // the original writer, so the rendered output otherwise stays the same.
      base.Render(new RewriteFormHtmlTextWriter(writer));
    }
  }

}
