using EvroLix.WSDataProvider;

namespace EvroLix.WebServices.Commands
{
	using System.Text;
	using EvroLix.WSDataProvider.Books;

	/// <summary>
	/// Serializes the definition of a ReportBook.
	/// </summary>
	public class SerializeBookDefinition : BookPrintCommand
	{
		private readonly string m_sGUID = default(string);

		/// <summary>
		/// Initializes a new instance of the SerializeBookDefinition.
		/// </summary>
		/// <param name="guid">Object guid as string.</param>
		public SerializeBookDefinition(string guid)
			: base()
		{
			m_sCommandId = "BookPrintWizard_SerializeBookDefinition";
			m_sDescription = "Serializes the ReportBookDefinition.";
			m_sGUID = guid;
		}

		/// <summary>
		/// See <see cref="Command"/>.
		/// </summary>
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren(ref buffer);

			buffer.Append("<ObjGUID>");
			// The GUID is written without XML escaping, so it must hold no markup characters.
			buffer.Append(m_sGUID);
			buffer.Append("</ObjGUID>");
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="book">On return contains result if state
		/// is <see cref="CommandStatus.Executed"/>, null otherwise.</param>
		/// <returns>Status of the command's execution.</returns>
		public CommandStatus Execute(out ReportBook book)
		{
			book = null;

			try
			{
				string result = string.Empty;
				// Any failure in the call or in loading the XML is recorded in Result; book stays
				// null and the returned Status tells the caller.
				base.Execute(out result);
				book = XmlObject.Load<ReportBook>(result);
			}
			catch (System.Exception ex)
			{
				Result.AddError(ex);
			}
			return Status;
		}
	}
}
