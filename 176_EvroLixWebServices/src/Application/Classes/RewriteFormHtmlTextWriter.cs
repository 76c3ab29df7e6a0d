/*
 * Replaces the value of the first "action" attribute written during a request with that request's
 * raw URL and passes every other attribute through unchanged. A flag in the per-request Items
 * collection makes the replacement happen only once per request.
 */
using System.Web;
using System.Web.UI;
using System.IO;

namespace EvroLix.WebServices.Application.Classes
{
    /// <summary>
    /// An HtmlTextWriter which rewrites the action attribute of the form
    /// element so that it works after server transfers.
    /// 
    /// Besides writing the attribute to the output, it is also stored
    /// as a Context variable that the Web Server Control uses.
    /// </summary>
    public class RewriteFormHtmlTextWriter : HtmlTextWriter
    {
        public RewriteFormHtmlTextWriter(HtmlTextWriter writer)
            : base(writer)
        {
            // Points at the wrapped writer's underlying writer, so output reaches the same
            // destination as it would have without the wrapper.
            InnerWriter = writer.InnerWriter;
        }

        public RewriteFormHtmlTextWriter(TextWriter writer) : base(writer)
        {
            InnerWriter = writer;
        }

        public override void WriteAttribute(string name, string value, bool fEncode)
        {
            if (name == "action")
            {
                HttpContext context = HttpContext.Current;
                // HttpContext.Items lives only for one request, so the flag resets each time, and
                // later action attributes in the same request keep their given value.
                if (context.Items["ActionAlreadyWritten"] == null)
                {
                    value = context.Request.RawUrl;
                    context.Items["ActionAlreadyWritten"] = true;
                }
            }
            base.WriteAttribute(name, value, fEncode);
        }
    }
}
