/*
 * Sends cell values back through a command whose parameters list one cell_value element per entry.
 * Execute returns the base command's text output and reads its object output as a flag telling the
 * caller whether to continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;

namespace EvroLix.WebServices.Commands
{
    public class WriteBackCommand : InstanceDependantCommand
    {
        private readonly List<WriteBackValue> m_refValues;

        public WriteBackCommand(List<WriteBackValue> values)
        {
            m_sCommandId = "WriteBack";
            m_refValues = values;
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);

            // Example: Row 3, Column 5, Value "a&b" gives
            // <cell_value><position>3:5</position><value>a&amp;b</value></cell_value>. Entries are
            // written in list order, and a null Value becomes an empty value element because
            // Convert.ToString returns an empty string for null.
            foreach (WriteBackValue value in m_refValues)
            {
                buffer.Append("<cell_value>");

                buffer.Append("<position>");
                buffer.Append(value.Row.ToString());
                buffer.Append(":");
                buffer.Append(value.Column.ToString());
                buffer.Append("</position><value>");

                buffer.Append(SecurityElement.Escape(Convert.ToString(value.Value)));
                buffer.Append("</value>");

                buffer.Append("</cell_value>");
            }
        }

        public CommandStatus Execute(out string sTextResult, out bool bContinue)
        {
            // bContinue defaults to true, so it stays true if the base call or the cast throws.
            bContinue = true;
            sTextResult = string.Empty;
            try
            {
                object objOut;
                base.Execute(out sTextResult, out objOut);
                bContinue = (bool)objOut;
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }

            return Status;
        }
    }
}
