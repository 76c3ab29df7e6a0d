/*
 * Builds and runs the command that deletes one scheduled task by its id. The id is written as an
 * escaped TaskID element after the base parameters. Execute calls the two-output form of the base
 * Execute and turns its object output into a success flag.
 */
using System;
using System.Linq;
using System.Security;
using System.Text;

namespace EvroLix.WebServices.Commands.Schedules
{
    public class ScheduledTaskDeleteCommand : InstanceDependantCommand
    {
        private string m_sTaskID;

        public ScheduledTaskDeleteCommand(string sTaskID)
        {
            m_sCommandId = "ScheduledTask_Delete";
            m_sTaskID = sTaskID;
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);

            buffer.Append("<TaskID>");
            buffer.Append(SecurityElement.Escape(m_sTaskID));
            buffer.Append("</TaskID>");
        }

        /// <summary>
        /// success stays false when the object output is null or an exception is caught;
        /// Convert.ToBoolean accepts a boxed bool or a string such as "true".
        /// </summary>
        public CommandStatus Execute(out bool success)
        {
            success = false;
            try
            {
                string strOut = string.Empty;
                object obj = null;
                base.Execute(out strOut, out obj);
                if (obj != null)
                    success = Convert.ToBoolean(obj);
            }
            catch (Exception ex)
            {
                // Errors are collected in Result rather than rethrown, so callers must inspect the
                // returned Status.
                Result.AddError(ex);
            }

            return Status;
        }
    }
}
