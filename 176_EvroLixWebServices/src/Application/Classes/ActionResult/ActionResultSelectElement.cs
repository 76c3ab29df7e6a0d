/*
 * Reads a select-element action from a document element and turns it into a response string for
 * the client. LoadFrom must run before GetResponse, because GetResponse only writes out the four
 * values that LoadFrom stores. The response is "SelectMember?" followed by the range, an XML
 * SelectMemberInfo block and a token held by the base class, with "&" between the parts.
 */
using System.Text;
using EvroLix.WebServices.Application.Classes.Document;

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
    internal class ActionResultSelectElement : ActionResultAction
    {
        #region Constants

        /// <summary>
        /// Names of the elements read in LoadFrom. The outer "SelectElement" must be a child of the
        /// element passed in, and the other four are looked up inside it.
        /// </summary>
        private static readonly string ELEM_SELECT_ELEMENT = "SelectElement";
        private static readonly string ELEM_GLOBAL_LIST_ID = "GlobalListId";
        private static readonly string ELEM_SELECTED_MEMBER_UNAME = "SelectedMember";
        private static readonly string ELEM_COLUMN_CAPTION_NAME = "ColumnCaptionName";
        private static readonly string ELEM_INPUT_VARIABLE_ON_REPORT = "InputVarIsUsedOnSheet";

        #endregion Constants

        #region Attributes

        private string _gobalListId;
        public string GobalListId
        {
            get { return _gobalListId; }
        }

        private string _columnCaptionName;
        public string ColumnCaptionName
        {
            get { return _columnCaptionName; }
        }

        private bool _inputVariableUsedOnReport;
        public bool InputVariableUsedOnReport
        {
            get { return _inputVariableUsedOnReport; }
        }

        private string _selectedMemberUniqueName;
        public string SelectedMemberUniqueName
        {
            get { return _selectedMemberUniqueName; }
        }

        #endregion Attributes

        #region Methods

        /// <summary>
        /// Finds the SelectElement child first and passes that child to the base loader instead of
        /// the parent, so the base fields and these four values come from the same node.
        /// </summary>
        internal override void LoadFrom(Element parentElement)
        {
            Element selectElementElement = GetChildElement(parentElement, ELEM_SELECT_ELEMENT);

            base.LoadFrom(selectElementElement);

            _gobalListId = selectElementElement.GetValue(ELEM_GLOBAL_LIST_ID).GetString();
            _selectedMemberUniqueName = selectElementElement.GetValue(ELEM_SELECTED_MEMBER_UNAME).GetString();
            _columnCaptionName = selectElementElement.GetValue(ELEM_COLUMN_CAPTION_NAME).GetString();
            _inputVariableUsedOnReport = selectElementElement.GetValue(ELEM_INPUT_VARIABLE_ON_REPORT).GetBoolean();
        }

        /// <summary>
        /// Only the range and the four stored values are used; the connector, page and button name
        /// are ignored. Example: range "A1", list "L1", member "M", caption "C" and false give
        /// "SelectMember?A1&amp;&lt;SelectMemberInfo&gt;&lt;GlobalListId&gt;L1&lt;/GlobalListId&gt;&lt;SelectedMember&gt;M&lt;/SelectedMember&gt;&lt;ColumnCaptionName&gt;C&lt;/ColumnCaptionName&gt;&lt;InputVarIsUsedOnSheet&gt;False&lt;/InputVarIsUsedOnSheet&gt;&lt;/SelectMemberInfo&gt;&amp;"
        /// followed by the token.
        /// </summary>
        internal override string GetResponse(TORVODEXConnector connector, System.Web.UI.Page webPage, string ButtonName, string range)
        {
            StringBuilder bu = new StringBuilder();
            bu.Append("SelectMember?");
            bu.Append(range);
            bu.Append("&");
            bu.Append("<SelectMemberInfo>");
            bu.Append("<GlobalListId>");
            bu.Append(_gobalListId);
            bu.Append("</GlobalListId>");
            bu.Append("<SelectedMember>");
            bu.Append(_selectedMemberUniqueName);
            bu.Append("</SelectedMember>");
            bu.Append("<ColumnCaptionName>");
            bu.Append(_columnCaptionName);
            bu.Append("</ColumnCaptionName>");
            bu.Append("<InputVarIsUsedOnSheet>");
            // Boolean.ToString yields "True" or "False", capitalised, so that is what the element
            // holds.
            bu.Append(_inputVariableUsedOnReport.ToString());
            bu.Append("</InputVarIsUsedOnSheet>");
            bu.Append("</SelectMemberInfo>");
            bu.Append("&");
            bu.Append(_token.ToString());
            return bu.ToString();
        }

        #endregion Methods
    }
}
