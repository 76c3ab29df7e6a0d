/*
 * Builds a LoadReport request that identifies a report either by GUID or by unique name, writing
 * one of the two elements with a value and leaving the other empty.
 */
using System;
using System.Security;
using System.Text;


namespace EvroLix.WebServices.Commands
{
	public class LoadReportCommand : InstanceDependantCommand
	{
		private readonly string m_sReportGuid = string.Empty;
		private readonly string m_sReportUniqueName = string.Empty;

		public LoadReportCommand(string sReportGuid, string sReportUniqueName)
			: base()
		{
			m_sReportGuid = sReportGuid;
			m_sReportUniqueName = sReportUniqueName;
			m_sCommandId = "LoadReport";
		}

		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren(ref buffer);

			// The GUID text is tried first, then the unique name; parse failures are swallowed,
			// and whichever parses first is sent in canonical form in report_guid.
			var uGuid = Guid.Empty;
			var hasGuid = false;

			try
			{
				if (!string.IsNullOrEmpty(m_sReportGuid))
				{
					uGuid = new Guid(m_sReportGuid);
					hasGuid = true;
				}
			}
			catch (Exception)
			{}

			if (!hasGuid)
			{
				try
				{
					if (!string.IsNullOrEmpty(m_sReportUniqueName))
					{
						uGuid = new Guid(m_sReportUniqueName);
						hasGuid = true;
					}
				}
				catch (Exception)
				{}
			}

			buffer.Append("<report_guid>");
			if (hasGuid)
			{
				buffer.Append(uGuid.ToString());
			}
			buffer.Append("</report_guid>");

			buffer.Append("<report_uniquename>");
			if (!hasGuid)
			{
				// Neither value parsed as a Guid here, so the unique name is sent, or the raw GUID
				// text if the name is empty; for example, a GUID of "abc" and a name of "Sales"
				// give an empty report_guid and report_uniquename "Sales".
				if (string.IsNullOrEmpty(m_sReportUniqueName))
				{
					if (!string.IsNullOrEmpty(m_sReportGuid))
					{
						buffer.Append(SecurityElement.Escape(m_sReportGuid));
					}
				}
				else
				{
					buffer.Append(SecurityElement.Escape(m_sReportUniqueName));
				}
			}
			buffer.Append("</report_uniquename>");
		}
	}
}
