/*
 * A pick-list command that writes the button's name as a button_name element after the parameter
 * children that the base PickListCommand writes.
 */
using System.Text;

namespace EvroLix.WebServices.Commands
{
    /// <summary>Deselects all the pick list elements.</summary>
    public class PickListDeSelectAllCommand : PickListCommand
    {
        readonly string m_strButtonName = string.Empty;

        public PickListDeSelectAllCommand(string buttonName)
        {
            m_strButtonName = buttonName;
            m_sCommandId = "PickListDeSelectAll";
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            // The name passes through SecurityElement.Escape, so characters such as < or & reach
            // the XML as entities and do not break the parameters node.
            buffer.Append("<button_name>" + System.Security.SecurityElement.Escape(m_strButtonName) + "</button_name>");
        }
    }
}
