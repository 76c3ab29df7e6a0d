/*
 * Reads a book-print action from its element and turns it into a response string. LoadFrom first
 * narrows to the BookPrint child and lets the base load its shared fields from that child. It then
 * reads the report book id and the wizard flag. GetResponse later joins the range, an XML fragment
 * holding those two values, and the inherited token with "&". LoadFrom must run first, or the
 * response carries a null id and False.
 */
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EvroLix.WebServices;
using System.Text;

using EvroLix.WebServices.Application.Classes.Document;
namespace EvroLix.WebServices.Application.Classes.ActionResult
{
    class ActionResultBookPrint : ActionResultAction
    {

        private static readonly string ELEM_BOOK_PRINT = "BookPrint";
        private static readonly string ELEM_BOOK_ID = "ReportBookId";
        private static readonly string ELEM_SHOW_WIZARD = "ShowWizard";
        
        
        private string _reportBookId;

        public string ReportBookId
        {
            get { return _reportBookId; }
        }

        private bool _showWizard;

        public bool ShowWizard
        {
            get { return _showWizard; }
        }

        internal override void LoadFrom(Element parentElement)
        {
            // The base and both reads work on the BookPrint child, not on parentElement itself.
            Element childElem = GetChildElement(parentElement, ELEM_BOOK_PRINT);
            base.LoadFrom(childElem);
            _reportBookId = childElem.GetValue(ELEM_BOOK_ID).GetString();
            _showWizard = childElem.GetValue(ELEM_SHOW_WIZARD).GetBoolean();
        }

        



        /// <summary>
        /// For example, range "1-3", id "B7" and a wizard flag of true give
        /// "BookPrint?1-3&amp;&lt;BookPrintInfo&gt;&lt;ReportBookId&gt;B7&lt;/ReportBookId&gt;&lt;ShowWizard&gt;True&lt;/ShowWizard&gt;&lt;/BookPrintInfo&gt;&amp;"
        /// followed by the token text.
        /// </summary>
        internal override string GetResponse(TORVODEXConnector connector, System.Web.UI.Page webPage, string ButtonName, string range)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("BookPrint?");
            sb.Append(range);
            sb.Append("&");
            sb.Append("<BookPrintInfo>");
            sb.Append("<ReportBookId>");
            sb.Append(_reportBookId);
            sb.Append("</ReportBookId>");
            sb.Append("<ShowWizard>");
            // bool.ToString writes "True" or "False", with a capital first letter.
            sb.Append(_showWizard.ToString());
            sb.Append("</ShowWizard>");
            sb.Append("</BookPrintInfo>");
            sb.Append("&");
            sb.Append(_token.ToString());

            return sb.ToString();
        }
    }
}
