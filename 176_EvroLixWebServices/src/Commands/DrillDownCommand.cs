using System.Text;

namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// Drill downs a report.
	/// </summary>
	public class DrillDownCommand : InstanceDependantCommand
	{
		private readonly string m_sPosition = "";

		/// <summary>
		/// Initializes a new instance of the DrillDown.
		/// </summary>
		/// <param name="position">Position to drill from.</param>
		public DrillDownCommand(string position)
			: base()
		{
			m_sCommandId = "DrillDown";
			m_sPosition = position;
		}

		/// <summary>
		/// See <see cref="Command"/>.
		/// </summary>
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren(ref buffer);

			buffer.Append("<position>");
			// The position is escaped so that XML markup characters are written as text.
			buffer.Append(System.Security.SecurityElement.Escape(m_sPosition));
			buffer.Append("</position>");
		}
	}
}
