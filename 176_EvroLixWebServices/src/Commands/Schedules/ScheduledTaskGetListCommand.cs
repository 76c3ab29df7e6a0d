using ZalneZa.Repository.Sso;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Schedules;

namespace EvroLix.WebServices.Commands.Schedules
{
    /// <summary>
    /// Get a list of scheduled task definitions.
    /// </summary>
    public class ScheduledTaskGetListCommand : InstanceDependantCommand
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ScheduledTaskGetListCommand()
        {
            m_sCommandId = "ScheduledTask_GetList";
        }

        /// <summary>
        /// Process the parameters, if any. Subclasses can override this method to handle their parameter node child elements.
        /// </summary>
        /// <param name="buffer"></param>
        protected override void OnWriteParametersNodeChildren(ref System.Text.StringBuilder buffer)
        {
            // There are no extra parameters, so only the base parameters are written.
            base.OnWriteParametersNodeChildren(ref buffer);
        }

        /// <summary>
        /// Executes the command and waits for the result.
        /// </summary>
        /// <returns>The command status; the scheduled tasks are returned in the out parameter</returns>
        public CommandStatus Execute(out ScheduledTasks tasks)
        {
            tasks = null;
            try
            {
                string sRawXml = string.Empty;
                base.Execute(out sRawXml);
                // A blank reply leaves tasks null instead of making the XML parse throw.
                if(!string.IsNullOrWhiteSpace(sRawXml))
                    tasks = XmlObject.Load<ScheduledTasks>(sRawXml);
            }
            catch (System.Exception exc)
            {
                // Exceptions are recorded in Result instead of being thrown, so Status carries the
                // failure.
                Result.AddError(exc);
            }

            return Status;
        }
    }
}
