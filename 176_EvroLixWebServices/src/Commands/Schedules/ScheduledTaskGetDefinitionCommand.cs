/*
 * Asks the server for one scheduled task's definition by its id and parses the returned XML into a
 * ScheduledTaskDefinition.
 */
using System;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Schedules;

namespace EvroLix.WebServices.Commands.Schedules
{
    /// <summary>Reads the definition of the scheduled task with the given id.</summary>
    public class ScheduledTaskGetDefinitionCommand : InstanceDependantCommand
    {
        private readonly string m_sTaskId;

        public ScheduledTaskGetDefinitionCommand(string taskId)
        {
            m_sCommandId = "ScheduledTask_GetDefinition";
            m_sTaskId = taskId;
        }

        protected override void OnWriteParametersNodeChildren(ref System.Text.StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            // The id is escaped, so markup characters in it cannot change the parameters node.
            buffer.Append("<TaskId>").Append(System.Security.SecurityElement.Escape(m_sTaskId)).Append("</TaskId>");
        }

        /// <summary>
        /// Any exception from the call or the parse is added to Result rather than thrown. taskDef
        /// then stays null, and the caller learns the outcome from the returned Status.
        /// </summary>
        public CommandStatus Execute(out ScheduledTaskDefinition taskDef)
        {
            taskDef = null;
            try
            {
                string xml = null;
                base.Execute(out xml);
                taskDef = XmlObject.Load<ScheduledTaskDefinition>(xml);
            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }
            return Status;
        }
    }
}
