/*
 * Builds and runs the command that cancels a pick list, adding the pressed button's name to the
 * parameters the base command writes. The constructor sets the command id, the parameter hook
 * writes the button name, and Execute passes the base command's text output back to the caller.
 */
using System;
using System.Linq;
using System.Security;
using System.Text;

namespace EvroLix.WebServices.Commands
{
    public class PickListCancelCommand : PickListCommand
    {
        private readonly string m_strButtonName = string.Empty;

        public PickListCancelCommand(string buttonName)
        {
            m_strButtonName = buttonName;
            m_sCommandId = "PickListCancel";
        }

        /// <summary>
        /// Runs after the base parameters so the button name comes last; SecurityElement.Escape
        /// turns XML special characters such as &lt; or &amp; into entities.
        /// </summary>
        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);

            buffer.Append("<button_name>");
            buffer.Append(SecurityElement.Escape(m_strButtonName));
            buffer.Append("</button_name>");
        }

        /// <summary>
        /// Leaves result empty if the base call throws; the exception goes into Result and the
        /// returned Status still reflects it.
        /// </summary>
        public CommandStatus Execute(out string result)
        {
            result = string.Empty;
            try
            {
                string strOut = string.Empty;
                base.Execute(out strOut);
                result = strOut;
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }
            return Status;
        }
    }
}
