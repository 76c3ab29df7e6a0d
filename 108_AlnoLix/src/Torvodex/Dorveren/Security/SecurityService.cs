/*
 * Wraps an HTTPS security service as typed calls. The constructors build a base URL and store
 * admin credentials; each public command then picks a path (security, authentication or
 * securityAdmin) and a command name. ExecuteCommand issues the GET request and hands the body to
 * ReadResponse, which parses the XML and turns any non-Success result into
 * SecurityServiceException. The list methods walk the XmlLoader cursor, selecting each child
 * element, loading it into a Tenant, User, Role or AccountingEntity, and unselecting it again.
 * Parameter carries the name/value pairs that become query-string arguments.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;

using Torvodex.Dorveren.Security;
using AlnoLix.ServerAPI.Database;

namespace Torvodex.Dorveren.Security
{
	/// <summary>
	/// Acts as a proxy to the Security Service used by Dorveren Enterprise Server.
	/// </summary> 
	public sealed class SecurityService
	{
		#region Construction
		/// <summary>
		/// Creates a new instance of the SecurityService class.
		/// </summary>
		/// <param name="settings">The CAS settings directing communication with the Security Service.</param>
		public SecurityService(CASSettings settings)
		{
			// The broker port setting is converted to int here, and Initialize then rejects
			// non-positive values.
			Initialize(settings.CasBrokerServerName, settings.CasSecurityApplicationName, Convert.ToInt32(settings.CasBrokerPort), settings.SecurityUserName, settings.SecurityPassword, settings.SecurityTenantKey);
		}

		/// <summary>
		/// Creates a new instance of the SecurityService class.
		/// </summary>
		/// <param name="server">Name of the server running IES.</param>
		/// <param name="securityApplicationName">Name of the application hosting the security service (as seen in IIS).</param>
		/// <param name="sslPort">Port number to be used for communication with the Security Service over SSL (https).</param>
		public SecurityService(string server, string securityApplicationName, int sslPort, string _adminUser, string _adminPassword, string _adminTenant)
		{
			Initialize(server, securityApplicationName, sslPort, _adminUser, _adminPassword, _adminTenant);
		}

		internal void Initialize(string server, string securityApplicationName, int sslPort, string _adminUser, string _adminPassword, string _adminTenant)
		{
			if (sslPort <= 0)
			{
				throw new System.ArgumentException("SSL port must be a valid port.");
			}
			this.validationCallback = new RemoteCertificateValidationCallback(this.OnValidateCertificate);

			this.serviceURL = string.Format("https://{0}:{1}/{2}", server, sslPort, securityApplicationName);
			this.adminUser = _adminUser;
			this.adminPassword = _adminPassword;
			this.adminTenant = _adminTenant;
		}
		#endregion

		#region Commands
		/// <summary>
		/// A Success response yields true. Transport, parse and service errors arrive as
		/// SecurityServiceException from ExecuteCommand.
		/// </summary>
		public bool Ping()
		{
			XmlLoader xml = this.ExecuteSecurityCommand(SecurityService.SecurityCommand.Ping);
			return (xml != null);
		}

		public Version GetServiceVersion()
		{
			string ver;
			XmlLoader xml = this.ExecuteSecurityCommand(SecurityService.SecurityCommand.GetVersion);
			if (xml.ReadElement("Version", out ver))
			{
				return new Version(ver);
			}
			return new Version(0, 0, 0, 0);
		}

		public void SaveProxyGrantingTicket(string pgtIou, string pgtId)
		{
			// The response is only checked for a Success result; no elements are read from it.
			this.ExecuteAuthenticationCommand(SecurityService.AuthenticationCommand.SaveProxyGrantingTicket,
				Parameter.Double("pgtIou", pgtIou,
							   "pgtId", pgtId));
		}

		public string GetProxyGrantingTicket(string pgtIou)
		{
			XmlLoader xml = this.ExecuteAuthenticationCommand(SecurityService.AuthenticationCommand.GetProxyGrantingTicket,
				Parameter.Single("pgtIou", pgtIou));
			string iou;
			string id;
			// Both elements must be present. The IOU is read only to check the response shape, and
			// just the ticket ID is returned.
			if (xml.ReadElement("ProxyGrantingTicketIOU", out iou) && xml.ReadElement("ProxyGrantingTicketID", out id))
			{
				return id;
			}
			throw new SecurityServiceException("Invalid xml response.");
		}

		public string GetProxyTicket(string pgtIou, string serviceName)
		{
			XmlLoader xml = this.ExecuteAuthenticationCommand(SecurityService.AuthenticationCommand.GetProxyTicket, Parameter.Double("pgtIou", pgtIou, "service", serviceName));
			string iou;
			string ticket;
			// As in GetProxyGrantingTicket, the echoed IOU must be present, but only ProxyTicket
			// is returned.
			if (xml.ReadElement("ProxyGrantingTicketIOU", out iou) && xml.ReadElement("ProxyTicket", out ticket))
			{
				return ticket;
			}
			throw new SecurityServiceException("Invalid xml response.");
		}

		public List<Tenant> GetTenants()
		{
			// Null parameters are allowed because ExecuteSecurityAdminCommand replaces them with a
			// list that holds only the admin credentials.
			XmlLoader xml = this.ExecuteSecurityAdminCommand(SecurityService.SecurityAdminCommand.GetTenants, null);
		
			if (xml.SelectElement("Tenants"))
			{
				List<Tenant> tenants = new List<Tenant>();
				// Each SelectElement(i) is paired with UnSelectElement, so the next index is taken
				// from the Tenants element again. The final UnSelectElement after the loop then
				// leaves Tenants itself.
				for (int i = 0; i < xml.NodesCount; i++)
				{ 
					xml.SelectElement(i);
					Tenant tenant = new Tenant();
					tenant.Load(xml);
					tenants.Add(tenant);
					xml.UnSelectElement();
				}
				xml.UnSelectElement();
				return tenants;
			}
			throw new SecurityServiceException("Invalid xml response.");
		}

		public List<AccountingEntity> GetAccountingEntities(string tenant)
		{
			XmlLoader xml = this.ExecuteSecurityAdminCommand(SecurityService.SecurityAdminCommand.GetAEs, Parameter.Single("tenant", tenant));
			
			if (xml.SelectElement("AccountingEntities"))
			{
				List<AccountingEntity> aes = new List<AccountingEntity>();
				for (int i = 0; i < xml.NodesCount; i++)
				{
					xml.SelectElement(i);
					AccountingEntity aa = new AccountingEntity();
					aa.Load(xml);
					aes.Add(aa);
					xml.UnSelectElement();
				}
				xml.UnSelectElement();
				return aes;
			}
			throw new SecurityServiceException("Invalid xml response.");
		}

		public List<User> GetUser(string tenant, string username)
		{
			List<User> users = new List<User>();
			List<User> alluser = GetUsers(tenant);
			for (int i = 0; i < alluser.Count; i++)
			{
				// Matching runs client-side over every user of the tenant, using case-sensitive
				// equality on DisplayName or Identity. One name can therefore match several users,
				// and an unknown name gives an empty list.
				if (alluser[i].DisplayName== username || alluser[i].Identity == username)
					users.Add(alluser[i]);
			}

			return users;
		}

		public List<User> GetUsers(string tenant)
		{
			XmlLoader xml = this.ExecuteSecurityAdminCommand(SecurityService.SecurityAdminCommand.GetUsers, Parameter.Single("tenant", tenant));

			if (xml.SelectElement("Users"))
			{
				List<User> users = new List<User>();
				for (int i = 0; i < xml.NodesCount; i++)
				{
					xml.SelectElement(i);
					User user = new User();
					user.Load(xml);
					users.Add(user);
					xml.UnSelectElement();
				}
				xml.UnSelectElement();
				return users;
			}
			throw new SecurityServiceException("Invalid xml response.");
		}

		public List<Role> GetRole(string tenant, string rolename)
		{
			List<Role> roles = new List<Role>();
			// GetRoles returns one root Role whose children are the tenant's roles, so the filter
			// walks ChildCount and the indexer instead of a list.
			Role allrole = GetRoles(tenant);
			for (int i = 0; i < allrole.ChildCount; i++)
			{
				if (allrole[i].DisplayName == rolename || allrole[i].Identity == rolename)
					roles.Add(allrole[i]);
			}

			return roles;
		}

		public Role GetRoles(string tenant)
		{
			XmlLoader xml = this.ExecuteSecurityAdminCommand(SecurityService.SecurityAdminCommand.GetRoles, Parameter.Single("tenant", tenant));

			if (xml.SelectElement("Roles"))
			{		
				// The Roles element as a whole loads into one Role built with true, unlike
				// GetUserRoles, which builds a Role(false) for each child.
				Role role = new Role(true);
				role.Load(xml);
				xml.UnSelectElement();
				return role;				
			}
			throw new SecurityServiceException("Invalid xml response.");
		}

		public List<SecurityObject> GetUserAccountingEntities(string tenant, string user)
		{
			XmlLoader xml = this.ExecuteSecurityAdminCommand(SecurityService.SecurityAdminCommand.GetAEsForUser, Parameter.Double("tenant", tenant, "requestedUser", user));
		
			if (xml.SelectElement("AccountingEntities"))
			{
				List<SecurityObject> aes = new List<SecurityObject>();
				for (int i = 0; i < xml.NodesCount; i++)
				{
					xml.SelectElement(i);
					AccountingEntity aa = new AccountingEntity();
					aa.Load(xml);
					// Entities without a description get their display name as description;
					// GetAccountingEntities does not do this.
					if (aa.Description == null)
						aa.SetDescription(aa.DisplayName);
					aes.Add(aa);
					xml.UnSelectElement();
				}
				xml.UnSelectElement();
				return aes;
			}
			throw new SecurityServiceException("Invalid xml response.");
		}

		public List<SecurityObject> GetUserRoles(string tenant, string user)
		{
			XmlLoader xml = this.ExecuteSecurityAdminCommand(SecurityService.SecurityAdminCommand.GetRolesForUser, Parameter.Double("tenant", tenant, "requestedUser", user));
			
			if (xml.SelectElement("Roles"))
			{
				List<SecurityObject> roles = new List<SecurityObject>();
				for (int i = 0; i < xml.NodesCount; i++)
				{
					xml.SelectElement(i);
					Role role = new Role(false);
					role.Load(xml);
					roles.Add(role);
					xml.UnSelectElement();
				}
				xml.UnSelectElement();
				return roles;
			}
			throw new SecurityServiceException("Invalid xml response.");
		}

		public List<User> GetRoleUsers(string tenant, string role)
		{
			XmlLoader xml = this.ExecuteSecurityAdminCommand(SecurityService.SecurityAdminCommand.GetUsersForRole, Parameter.Double("tenant", tenant, "role", role));
		
			if (xml.SelectElement("Users"))
			{
				List<User> users = new List<User>();
				for (int i = 0; i < xml.NodesCount; i++)
				{
					xml.SelectElement(i);
					User user = new User();
					user.Load(xml);
					users.Add(user);
					xml.UnSelectElement();
				}
				xml.UnSelectElement();
				return users;
			}
			throw new SecurityServiceException("Invalid xml response.");
		}

		#endregion

		#region Private
		/// <summary>
		/// Execute the security manager security command.
		/// </summary>
		/// <param name="command">Can be one of: Ping or GetVersion.</param>
		/// <returns>Xml format response.</returns>
		private XmlLoader ExecuteSecurityCommand(SecurityCommand command)
		{
			// Enum ToString gives the member name, e.g. Ping yields ".../security?command=Ping".
			// This path sends no parameters.
			return this.ExecuteCommand(string.Format("{0}/security?command={1}", this.serviceURL, command.ToString()));
		}

		private XmlLoader ExecuteAuthenticationCommand(AuthenticationCommand command, List<Parameter> parameters)
		{
			return this.ExecuteCommand(string.Format("{0}/authentication?command={1}{2}", this.serviceURL, command, this.AppendParameters(parameters)));
		}

		private XmlLoader ExecuteSecurityAdminCommand(SecurityAdminCommand command, List<Parameter> parameters)
		{
			if (parameters == null)
			{
				parameters = new List<Parameter>();
			}
			// The admin credentials are inserted at the front of the caller's list, which changes
			// that list. For example, GetUsers for tenant "t1" gives
			// "...securityAdmin?command=GetUsers&adminUser=…&adminPassword=…&adminTenant=…&tenant=t1".
			parameters.Insert(0, new Parameter("adminUser", this.adminUser));
			parameters.Insert(1, new Parameter("adminPassword", this.adminPassword));
			parameters.Insert(2, new Parameter("adminTenant", this.adminTenant));

			return this.ExecuteCommand(string.Format("{0}/securityAdmin?command={1}{2}", this.serviceURL, command, this.AppendParameters(parameters)));
		}

		/// <summary>
		/// Execute a command request against the security service.
		/// </summary>
		/// <param name="url">Full request url of the command.</param>
		/// <returns>Xml format response.</returns>
		private XmlLoader ExecuteCommand(string url)
		{
			try
			{
				// The callback is set on ServicePointManager, which the whole process shares,
				// before every request. This instance's validation therefore applies to later
				// HTTPS connections until another caller sets a different callback.
				ServicePointManager.ServerCertificateValidationCallback = this.validationCallback;

				HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
				using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
				{
					using (StreamReader reader = new StreamReader(response.GetResponseStream()))
					{
						// The whole body is read as text and then parsed. The response and reader
						// are disposed even when parsing throws.
						return this.ReadResponse(reader.ReadToEnd());
					}
				}
			}
			catch (Exception ex)
			{
				// Every failure here, including a SecurityServiceException thrown by ReadResponse,
				// is wrapped in a new SecurityServiceException with the original as inner
				// exception.
				throw new SecurityServiceException(ex, "Command execution error.");
			}
		}

		private XmlLoader ReadResponse(string xml)
		{
			XmlLoader doc = null;
			try
			{
				doc = new XmlLoader(xml, true);
			} 
			catch (Exception ex)
			{
				throw new SecurityServiceException(ex, "Not a valid xml response.");
			}
			//read the response type attribute. If its not an expected type throw an exception - we don't understand that answer!
			string isSuccessResponse;
			// The root's Result attribute decides success; a response without it is rejected
			// outright.
			if (!doc.ReadAttribute("Result", out isSuccessResponse))
			{
				throw new SecurityServiceException("Unexpected response format.");
			}
			// The comparison ignores case, so "success" or "SUCCESS" also pass. Any other value
			// throws, using the Message element text when it is present and non-empty.
			if (string.Compare(isSuccessResponse, "Success", true) != 0)
			{
				string message;
				if (doc.ReadElement("Message", out message) && !string.IsNullOrEmpty(message))
				{
					throw new SecurityServiceException("Service error: {0}", message);
				}
				else
				{
					throw new SecurityServiceException("Service error: unexpected error occured.");
				}
			}			
			return doc;
		}

		private string AppendParameters(List<Parameter> parameters)
		{
			// An empty list yields an empty string, so the command URL ends right after the
			// command name.
			if (parameters != null && parameters.Count == 0)
			{
				return string.Empty;
			}
			StringBuilder builder = new StringBuilder();
			foreach (Parameter item in parameters)
			{
				// Values pass through Convert.ToString and are percent-escaped, e.g. "a b" becomes
				// "&tenant=a%20b". Names are appended as written.
				builder.AppendFormat("&{0}={1}", item.Name, Uri.EscapeDataString(Convert.ToString(item.Value)));
			}
			return builder.ToString();
		}

		private bool OnValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			// The certificate is accepted only when the platform found no policy errors, so a name
			// mismatch or an untrusted chain fails the request.
			return sslPolicyErrors == SslPolicyErrors.None;
		}
		#endregion

		#region Data
		private RemoteCertificateValidationCallback validationCallback;
		private string serviceURL;

		private string adminUser;
		private string adminPassword;
		private string adminTenant;
		
		/// <summary>
		/// Enum member names are sent verbatim as the command value in the URL, so renaming a
		/// member changes the request sent to the service.
		/// </summary>
		enum SecurityCommand
		{
			Ping,
			GetVersion
		}
		enum AuthenticationCommand
		{
			SaveProxyGrantingTicket,
			GetProxyGrantingTicket,
			GetProxyTicket
		}
		enum SecurityAdminCommand
		{
			GetTenants,
			GetAEs,
			GetUsers,
			GetRoles, 
			GetUsersForRole,
			GetRolesForUser,
			GetAEsForUser
		}
		#endregion
	}

	#region Helper classes
	/// <summary>
	/// A name/value pair that AppendParameters later formats into the query string. Single and
	/// Double build fresh lists, so ExecuteSecurityAdminCommand can insert into them without
	/// touching a shared list.
	/// </summary>
	internal sealed class Parameter
	{
		public string Name;
		public object Value;

		public Parameter(string name, object value)
		{
			this.Name = name;
			this.Value = value;
		}

		public override string ToString()
		{
			// AppendParameters does not use this; it formats and escapes each pair itself.
			return this.Name + "=" + this.Value.ToString();
		}

		public static List<Parameter> Single(string name, object value)
		{
			return new List<Parameter>() { new Parameter(name, value) };
		}

		public static List<Parameter> Double(string name1, object value1, string name2, object value2)
		{
			return new List<Parameter>() { new Parameter(name1, value1), new Parameter(name2, value2) };
		}

	}	
	#endregion
}
