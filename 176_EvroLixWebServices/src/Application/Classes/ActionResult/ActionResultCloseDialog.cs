/*
 * Reads a close-dialog action result from a document element and turns it into the short reply
 * string the client expects. LoadFrom must run before GetResponse, because the reply is built from
 * the dialogOk flag and the token that LoadFrom and the base loader fill in.
 */
using EvroLix.WebServices.Application.Classes.Document;


namespace EvroLix.WebServices.Application.Classes.ActionResult
{
    internal class ActionResultCloseDialog : ActionResultAction
    {
        private static readonly string ELEM_CLOSE_DIALOG = "CloseDialog";
        private static readonly string ELEM_DIALOG_OK = "dialogOk";
        private bool _dialogOk;


        public bool DialogOk
        {
            get { return _dialogOk; }
        }

        internal override void LoadFrom(Element parentElement)
        {
            Element elemCloseDialog = GetChildElement(parentElement, ELEM_CLOSE_DIALOG);
            // The base loader gets the CloseDialog child, not the parent, so the inherited fields
            // such as the token come from inside that child.
            base.LoadFrom(elemCloseDialog);
            _dialogOk = elemCloseDialog.GetValue(ELEM_DIALOG_OK).GetBoolean();
        }

        internal override string GetResponse(TORVODEXConnector connector,
            System.Web.UI.Page webPage,
            string ButtonName,
            string range)
        {
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            // For a confirmed dialog this yields "CloseDialog?True&" followed by the token, since
            // bool.ToString gives True or False.
            buffer.Append("CloseDialog?");
            buffer.Append(_dialogOk.ToString());
            buffer.Append("&");
            buffer.Append(_token.ToString());
            return buffer.ToString();
        }
    }
}
