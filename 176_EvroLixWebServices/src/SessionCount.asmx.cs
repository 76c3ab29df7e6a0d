/*
 * Exposes TORVODEXConnector's session count as an ASMX web method.
 */
using System.ComponentModel;
using System.Web;
using System.Web.Services;

namespace EvroLix.WebServices
{
	using EvroLix.WebServices.Application;

	/// <summary>
	/// Web service that reports the number of active sessions.
	/// </summary>
	public class SessionCount : System.Web.Services.WebService
	{
		private IContainer components;

		public SessionCount()
			: base()
		{
		}

		/// <summary>
		/// Disposes the component container, if one exists, before the base service is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[WebMethod]
		public int getSessionCount()
		{
			return TORVODEXConnector.SessionCount;
		}
	}
}
