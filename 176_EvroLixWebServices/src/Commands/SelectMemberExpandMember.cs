/*
 * Builds the command that asks the server to expand one member of a selection list. It adds the
 * member's name as a member element after the base class's parameters.
 */
using System.Text;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Command to return a list of contents for a still-expanded dimension in a possible selection list.
    /// </summary>
    /// <see cref="EvroLix.WSDataProvider.Commands.SelectMember_ExpandMember"/>
    public class SelectMemberExpandMember : InstanceDependantCommand
    {
        /// <summary>
        /// Starts empty and is replaced by the constructor argument. A null argument makes
        /// StringBuilder append nothing, leaving an empty member element.
        /// </summary>
        private string m_sMember = "";

        /// <summary>
        /// Command construct
        /// </summary>
        /// <param name="member">The member to expand</param>
        public SelectMemberExpandMember(string member)
        {
            m_sCommandId = "SelectMember_ExpandMember";
            m_sMember = member;
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<member>");
            buffer.Append(m_sMember);
            buffer.Append("</member>");
        }
    }
}
