/*
 * Sends the ScheduledTask_AddForReport command for a single report id and loads the XML result
 * into a ScheduledTaskDefinition. Failures are recorded in the command's Result and reported
 * through Status, not thrown.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using EvroLix.WebServices.Application.Classes;
using EvroLix.WebServices.Services;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Schedules;


namespace EvroLix.WebServices.Commands.Schedules
{
    /// <summary>
    /// This command is used to get quick settings for adding a scheduled task from onVision WSDataProvider.
    /// </summary>
    public class ScheduledTaskAddForReportCommand : InstanceDependantCommand
    {
        #region Private variables

        private String m_sReportID;
        #endregion


        #region Constructor

        public ScheduledTaskAddForReportCommand(String reportId)
        {
            m_sCommandId = "ScheduledTask_AddForReport";

            m_sReportID = reportId;
        }

        #endregion

        #region CommandXml writing interface

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<ReportID>");
            // The report id is escaped, so characters that are special in XML cannot break the
            // parameters node.
            buffer.Append(System.Security.SecurityElement.Escape(m_sReportID));
            buffer.Append("</ReportID>");

        }

        #endregion


        #region Executing interface

        /// <summary>
        /// executes the command and delivers the scheduled task definition
        /// </summary>
        /// <returns>command status</returns>
        public CommandStatus Execute(out ScheduledTaskDefinition taskDef)
        {
            // On any exception, whether during execution or during deserialisation, taskDef stays
            // null, so callers should check Status before using it.
            taskDef = null;
            try
            {
                String sResult;
                Object oResult;
                // The two-out overload is used, but only the string result is read; oResult is
                // ignored.
                base.Execute(out sResult, out oResult);

                taskDef = XmlObject.Load<ScheduledTaskDefinition>(sResult);

            }
            catch (Exception ex)
            {
                Result.AddError(ex);
            }

            return Status;
        }

        #endregion

    }
}
