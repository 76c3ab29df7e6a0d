/*
 * Builds the RenderReport request. The one-argument constructor sends empty LastCell and Direction
 * elements, while the three-argument form also passes the last known cell and a paging direction.
 */
using System.Text;

namespace EvroLix.WebServices.Commands
{
	public class RenderReportCommand : InstanceDependantCommand
	{
		private readonly string m_sRenderInfo   = string.Empty;
		private readonly string m_sLastCell     = string.Empty;
		private readonly string m_sDirection    = string.Empty;

		public RenderReportCommand(string sRenderInfo) 
		{
			m_sCommandId  = "RenderReport";

			m_sRenderInfo = sRenderInfo;
			m_sLastCell   = string.Empty;
			m_sDirection  = string.Empty;
		}

		public RenderReportCommand(string sRenderInfo, string sLastCell, string sDirection) 
		{
			m_sCommandId  = "RenderReport";

			m_sRenderInfo = sRenderInfo;
			m_sLastCell   = sLastCell;
			m_sDirection  = sDirection;
		}
	
		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren (ref buffer);
			// RenderInfo is inserted without escaping, so it must already be valid XML content.
			// LastCell and Direction are escaped.
			buffer.Append("<RenderInfo>"+ m_sRenderInfo + "</RenderInfo>");
			// Only used for RenderReportPage - If Last Cell is not known we pas an empty string
			buffer.Append("<LastCell>"+ System.Security.SecurityElement.Escape(m_sLastCell) + "</LastCell>");
			// Only used for RenderReportPage
			buffer.Append("<Direction>"+System.Security.SecurityElement.Escape(m_sDirection)+"</Direction>");
		}
	}
} // namespace
