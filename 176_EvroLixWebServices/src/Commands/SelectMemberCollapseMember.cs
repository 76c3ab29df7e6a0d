/*
 * Describes a command that selects a given member and collapses it. The constructor sets the
 * command id and stores the member. When parameters are written, the base class's children come
 * first and a member element holding the stored string follows.
 */
using System.Text;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Select the given member and collapse it.
    /// </summary>
    /// <revision>2008-02-21: Added the member as parameter</revision>
    public class SelectMemberCollapseMember : InstanceDependantCommand
    {
        #region Member variables
        private readonly string m_sMember = "";
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public SelectMemberCollapseMember(string member)
        {
            m_sCommandId = "SelectMember_CollapseMember";
            m_sMember = member;
        }
        #endregion

        #region Protected method(s)
        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            // Appended after the base output, so the member element is the last child this
            // override writes.
            buffer.Append("<member>");
            buffer.Append(m_sMember);
            buffer.Append("</member>");
        }
        #endregion
    }
}
