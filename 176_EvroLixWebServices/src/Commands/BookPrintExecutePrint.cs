using System;
using System.Globalization;
using System.Text;

namespace EvroLix.WebServices.Commands
{
    /// <summary>Starts printing the book of the current wizard with the scheduled task that describes the output.</summary>
    public class BookPrintExecutePrint : BookPrintCommand
    {
        public BookPrintExecutePrint()
        {
            m_sCommandId = "BookPrintWizard_ExecutePrint";
            m_sDescription = "Starts the Book Print operation.";
        }

        public EvroLix.WSDataProvider.Schedules.ScheduledTaskDefinition CurrentScheduledTask { get; set; }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            if (CurrentScheduledTask != null)
            {
                buffer.Append("<ScheduledTask>");
                buffer.Append(CurrentScheduledTask.Save());
                buffer.Append("</ScheduledTask>");
            }
        }

        /// <summary>Starts the print; the number of steps it takes (for the progress display) comes back.</summary>
        public CommandStatus Execute(out int stepsNumber)
        {
            stepsNumber = 0;
            try
            {
                string steps = string.Empty;
                Execute(out steps);
                int.TryParse(steps, NumberStyles.Integer, CultureInfo.InvariantCulture, out stepsNumber);
            }
            catch (Exception e)
            {
                Result.AddError(e);
            }
            return Status;
        }
    }
}
