using System.Text;

namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// Retrieves a pick list's attribute names.
	/// </summary>
	public class GetPickListAttributesCommand : PickListCommand
	{
		/// <summary>
		/// Initializes a new instance of the GetPickListAttributesCommand.
		/// </summary>
		public GetPickListAttributesCommand()
			: base()
		{
			m_sCommandId = "GetPickListAttributes";
			m_sDescription = "Gets the pick list's attributes names.";
		}

		/// <summary>
		/// See <see cref="Command"/>.
		/// </summary>
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			// No parameters beyond those the base class writes are sent.
			base.OnWriteParametersNodeChildren(ref buffer);
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="list">On return the pick list as XML.</param>
		/// <returns>Status of the command's execution.</returns>
		public CommandStatus Execute(out string list)
		{
			list = string.Empty;

			try
			{
				string result = string.Empty;
				base.Execute(out result);
				// On failure list stays empty and the error is recorded in Result.
				list = result;
			}
			catch (System.Exception ex)
			{
				Result.AddError(ex);
			}
			return Status;
		}
	}
}
