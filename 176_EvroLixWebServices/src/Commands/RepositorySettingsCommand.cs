/*
 * Sends a RepositorySettings request carrying a session timeout, and returns the response either
 * as raw XML text or as a parsed XmlDocument.
 */
using System;
using System.Text;
using System.Xml;

namespace EvroLix.WebServices.Commands
{
	public class RepositorySettingsCommand : Command
	{		
		/// <summary>
		/// The constructor always overwrites this default, and the value is written as plain
		/// integer text into session_timeout.
		/// </summary>
		readonly int				m_intSessionTimeout = 20;
		
		public RepositorySettingsCommand(int sessionTimeout)
            :base()
		{			
			m_sCommandId			=	"RepositorySettings";
			m_intSessionTimeout		= sessionTimeout;
		}

		protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
		{
			base.OnWriteParametersNodeChildren (ref buffer);
			buffer.Append("<session_timeout>");
			buffer.Append(m_intSessionTimeout.ToString());
			buffer.Append("</session_timeout>");
		}

		/// <summary>
		/// Errors are added to Result rather than thrown; if the call itself fails, settings stays
		/// null, but if only LoadXml fails, settings is already a non-null XmlDocument.
		/// </summary>
		public CommandStatus Execute(out XmlDocument settings)
	
		{
			settings = null;
			string xml;

			try
			{
				base.Execute(out xml);
				settings = new XmlDocument();
				settings.LoadXml(xml);
			}
			catch (Exception ex)
			{
				this.Result.AddError(ex);
			}

			return this.Status;
		}

		public CommandStatus Execute(out string xml)
		{
			xml = string.Empty;

			try
			{
				base.Execute(out xml);
			}
			catch (Exception ex)
			{
				this.Result.AddError(ex);
			}

			return this.Status;
		}
	}
}
