/*
 * Saves a scheduled task definition and returns the identifier that the base command execution
 * yields, parsed as a Guid.
 */
using System;
using EvroLix.WSDataProvider;

namespace EvroLix.WebServices.Commands.Schedules
{
	/// <summary>
	/// A ScheduledTaskSaveCommand command.
	/// </summary>
	public class ScheduledTaskSaveCommand : InstanceDependantCommand
	{
		private readonly EvroLix.WSDataProvider.Schedules.ScheduledTaskDefinition m_oTaskDef;

		/// <summary>
		/// Initializes a new instance of the ScheduledTaskSaveCommand.
		/// </summary>
		/// <param name="taskDef">definition.</param>
		public ScheduledTaskSaveCommand(
			EvroLix.WSDataProvider.Schedules.ScheduledTaskDefinition taskDef)
		{
			m_sCommandId = "ScheduledTask_Save";
			m_oTaskDef = taskDef;
		}

		protected override void OnWriteParametersNodeChildren(
			ref System.Text.StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren(ref buffer);

			// The definition text is appended unescaped, so it must already be well-formed XML.
			string definition = m_oTaskDef.Save();

			buffer.Append("<Definition>");
			buffer.Append(definition);
			buffer.Append("</Definition>");
		}

		public CommandStatus Execute(out Guid? guid)
		{
			guid = null;

			try
			{
				string szGuid = null;
				base.Execute(out szGuid);
				// If the returned text is blank or cannot be parsed as a Guid, guid stays null
				// while Status is still returned.
				try
				{
					if (!string.IsNullOrWhiteSpace(szGuid))
						guid = new Guid(szGuid);
				}
				catch
				{
					guid = null;
				}
			}
			catch (System.Exception ex)
			{
				// Exceptions from execution are recorded in Result, not rethrown.
				Result.AddError(ex);
			}
			return Status;
		}
	}
}
