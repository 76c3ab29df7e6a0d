/*
 * Builds the PickListMemberCollapse request from the base pick-list parameters followed by the
 * cell and the index, each escaped and written as its own element.
 */
using System.Security;
using System.Text;

namespace EvroLix.WebServices.Commands
{
    /// <summary>Collapses the pick list member at the given cell and index.</summary>
    public class PickListMemberCollapseCommand : PickListCommand
    {
        private readonly string m_strCell = "";
        private readonly string m_strIndex = "";

        /// <summary>
        /// Cell and index are kept as strings and written exactly as given. Nothing here parses
        /// them or checks their range.
        /// </summary>
        public PickListMemberCollapseCommand(string cell, string index)
        {
            m_strCell = cell;
            m_strIndex = index;
            m_sCommandId = "PickListMemberCollapse";
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<cell>").Append(SecurityElement.Escape(m_strCell)).Append("</cell>");
            buffer.Append("<index>").Append(SecurityElement.Escape(m_strIndex)).Append("</index>");
        }
    }
}
