/*
 * Forwards the request on the server to default.aspx, placing a directLink parameter set to true
 * ahead of the incoming query string.
 */
using System;
using System.Web;

namespace EvroLix.WebServices
{
	public partial class directlink1 : System.Web.UI.Page
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			Server.Transfer( "default.aspx?"+BuildDirectLinkQuery() );
		}

		private String BuildDirectLinkQuery()
		{
			// The directLink pair comes first, joined by an ampersand to the request's own query.
			String directLinkQuery = EvroLix.WebServices.Application.Classes.Util.BuildParameterValueQuery("directLink", "true") + "&" + EvroLix.WebServices.Application.Classes.Util.GetQueryString( Request );

			return directLinkQuery;
		}

	}
}
