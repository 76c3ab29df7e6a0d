/*
 * Command with id ScheduledTask_AddForBook that sends one escaped BookID parameter and turns the
 * text answer into a ScheduledTaskDefinition.
 */
using System;
using System.Security;
using System.Text;
using EvroLix.WSDataProvider.Schedules;

namespace EvroLix.WebServices.Commands.Schedules
{
	public class ScheduledTaskAddForBookCommand : InstanceDependantCommand
	{
		#region Constructors
		
		public ScheduledTaskAddForBookCommand(string bookId):base()
		{
			m_sCommandId = "ScheduledTask_AddForBook";
            m_sBookID = bookId;
		}
		#endregion

		#region Document Creation

		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren (ref buffer);

			// BookID
			// ----------
			buffer.Append("<BookID>");
            buffer.Append(SecurityElement.Escape(m_sBookID));
			buffer.Append("</BookID>");
		}
		#endregion

        #region Accessors
        #region BookID

        private string m_sBookID;

		#endregion	
		#endregion
        #region Results Accessors

        /// <summary>
        /// Any exception, whether from sending or from reading the reply with XmlObject.Load, is
        /// added to Result as an error instead of being thrown; taskDef then stays null. The error
        /// is added after the base Execute has loaded its status, and the returned Status reads
        /// that result.
        /// </summary>
        public CommandStatus Execute(out ScheduledTaskDefinition taskDef)
        {
            taskDef = null;
            try
            {
                string sTextResult;
                object dataResult;

                Execute(out sTextResult, out dataResult);
                taskDef = WSDataProvider.XmlObject.Load<ScheduledTaskDefinition>(sTextResult);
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
