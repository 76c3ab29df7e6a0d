/*
 * Builds the FinishAction request by adding a token and a parameter string to the parameters node,
 * after whatever the base class writes there.
 */
using System.Security;
using System.Text;

namespace EvroLix.WebServices.Commands
{
    public class FinishActionCommand : InstanceDependantCommand
    {
        private readonly string m_sParameter = "";
        private readonly string m_sToken = "";

        public FinishActionCommand(string token, string parameter) : base()
        {
            this.m_sCommandId = "FinishAction";
            m_sToken = token;
            m_sParameter = parameter;
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            // Base children are written first so that token and params follow them; escaping keeps
            // characters such as < or & in either value from breaking the request XML.
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<token>");
            buffer.Append(SecurityElement.Escape(this.m_sToken));
            buffer.Append("</token>");

            buffer.Append("<params>");
            buffer.Append(SecurityElement.Escape(this.m_sParameter));
            buffer.Append("</params>");
        }

    }
}
