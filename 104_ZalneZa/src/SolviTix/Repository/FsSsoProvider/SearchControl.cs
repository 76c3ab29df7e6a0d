/*
 * A search panel with one name field. The filter is valid only when the field has non-whitespace
 * text. A search asks the register form's service for roles and then for users matching that text,
 * and returns the groups ahead of the users in one sequence.
 */
namespace SolviTix.Repository.FsSsoProvider
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using ZalneZa.Repository.SsoProvider;

    /// <summary>
    /// Searches the roles and users of the register form's attribute service by name.
    /// </summary>
    internal class SearchControl : SsoSearchControl
    {
        private readonly RegisterForm _form;
        private readonly Label labelName = new Label();
        private readonly TextBox textName = new TextBox();

        public SearchControl(RegisterForm form)
        {
            _form = form;
            labelName.SetBounds(5, 8, 80, 20);
            textName.SetBounds(90, 5, 180, 20);
            textName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(labelName);
            Controls.Add(textName);
            Height = 35;
        }

        public override void Localize()
        {
            labelName.Text = Strings.Search_Label_Name;
        }

        public override bool ValidateFilter(ErrorProvider error)
        {
            // Whitespace-only text counts as empty.
            return !string.IsNullOrWhiteSpace(textName.Text);
        }

        public override IEnumerable<MemberNode> ExecuteSearch()
        {
            // The cast to MemberNode gives the first sequence the base element type, so the user
            // nodes can be concatenated after the group nodes.
            return _form.Service.FindRoles(textName.Text).Select(g => (MemberNode)new FsGroupNode(g))
                .Concat(_form.Service.FindUsers(textName.Text).Select(u => new FsUserNode(u)));
        }
    }
}
