/*
 * Base search control whose defaults do nothing: Localize is empty, ValidateFilter reports false,
 * and ExecuteSearch returns null unless a subclass overrides them.
 */
namespace ZalneZa.Repository.SsoProvider
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal class SsoSearchControl : UserControl
    {
        public virtual void Localize()
        {
        }

        public virtual bool ValidateFilter(ErrorProvider error)
        {
            return false;
        }

        public virtual IEnumerable<MemberNode> ExecuteSearch()
        {
            return null;
        }
    }
}
