using System.Text;

namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// Gets all the elements of a pick list.
	/// </summary>
	public class PickListGetAllElementsCommand : PickListCommand
	{
		private readonly string m_strButtonName = string.Empty;
		private readonly string m_strListDefinistion = string.Empty;

		/// <summary>
		/// Initializes a new instance of the PickListGetAllElementsCommand.
		/// </summary>
		/// <param name="buttonName">Name of the button.</param>
		/// <param name="listDefinition">List definition.</param>
		public PickListGetAllElementsCommand(string buttonName, string listDefinition)
			: base()
		{
			m_strButtonName = buttonName;
			m_strListDefinistion = listDefinition;
			m_sCommandId = "PickListGetAllElements";
		}

		/// <summary>
		/// See <see cref="Command"/>.
		/// </summary>
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren(ref buffer);

			buffer.Append("<button_name>");
			buffer.Append(m_strButtonName);
			buffer.Append("</button_name>");

			buffer.Append("<list_definition>");
			// The list definition is inserted raw, so it must already be well-formed XML or plain
			// text without markup characters.
			buffer.Append(m_strListDefinistion);
			buffer.Append("</list_definition>");
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="elements">All elements of the pick list.</param>
		/// <returns>Status of the command's execution.</returns>
		public CommandStatus Execute(out string elements)
		{
			elements = string.Empty;

			try
			{
				string result = string.Empty;
				base.Execute(out result);
				// The raw reply is returned as is; callers parse it.
				elements = result;
			}
			catch (System.Exception ex)
			{
				Result.AddError(ex);
			}
			return Status;
		}
	}
}
