namespace EvroLix.WebServices.Commands
{
	using System.Text;

	/// <summary>
	/// Searches the elements of a pick list.
	/// </summary>
	public class PickListSearchCommand : PickListCommand
	{
		private readonly string m_strButtonName = "";
		private readonly string m_strPattern = "";
		private readonly string m_strSearchBy = "";

		/// <summary>
		/// Initializes a new instance of the PickListSearchCommand.
		/// </summary>
		/// <param name="buttonName">Name of the button.</param>
		/// <param name="pattern">Search pattern.</param>
		/// <param name="searchBy">What to search by: All, Name or Number.</param>
		public PickListSearchCommand(string buttonName, string pattern, string searchBy)
			: base()
		{
			m_strButtonName = buttonName;
			m_strPattern = pattern;
			m_strSearchBy = searchBy;
			m_sCommandId = "PickListSearch";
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

			buffer.Append("<pattern>");
			// Only the pattern is escaped because it is free user text; the button name and search
			// mode are inserted as they are.
			buffer.Append(System.Security.SecurityElement.Escape(m_strPattern));
			buffer.Append("</pattern>");

			buffer.Append("<search_by>");
			// Expected values are All, Name or Number per the constructor's documentation.
			buffer.Append(m_strSearchBy);
			buffer.Append("</search_by>");
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="elements">The filtered list of pick list items.</param>
		/// <returns>Status of the command's execution.</returns>
		public CommandStatus Execute(out string elements)
		{
			elements = string.Empty;

			try
			{
				string result = string.Empty;
				base.Execute(out result);
				// The reply string is passed through unparsed; on failure elements stays empty and
				// the error goes to Result.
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
