using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Collections.Generic;
using System.Text;

using Torvodex.Dorveren.Security;

namespace Torvodex.Dorveren.SsoProvider2
{
	/// <summary>
	/// Callback that takes a name and returns a boolean.
	/// </summary>
	public delegate bool MoveAsChildDelegate(string name);

	/// <summary>
	/// Contains methods that call services and interact with the Security Service.
	/// </summary>
	/// <remarks>
	/// In order to use this class you have to pass the configuration object to the construtor. 
	/// The configuration object can be a CASSettings instance.
	/// </remarks>
	public sealed class SecurityService
	{
		private RemoteCertificateValidationCallback validationCallback;
		private string serviceURL;
		private string adminUser;
		private string adminPassword;
		private string adminTenant;

		/// <summary>
		/// Initializes a new instance of the SecurityService class.
		/// </summary>
		/// <param name="settings">Server parameters for the security service.</param>
		public SecurityService(SsoProvider.CASSettings settings)
		{
			// Convert.ToInt32 throws on a port string that is not numeric, before Initialize
			// checks the range.
			Initialize(settings.CasBrokerServerName, settings.CasSecurityApplicationName,
				Convert.ToInt32(settings.CasBrokerPort), settings.SecurityUserName,
				settings.SecurityPassword, settings.SecurityTenantKey);
		}

		/// <summary>
		/// Initializes a new instance of the SecurityService class.
		/// </summary>
		/// <param name="server">The cas broker server.</param>
		/// <param name="securityApplicationName">Cas security endpoint application name.</param>
		/// <param name="sslPort">SSL port.</param>
		/// <param name="_adminUser">Service admin user.</param>
		/// <param name="_adminPassword">Service admin password.</param>
		/// <param name="_adminTenant">Service admin security tenant.</param>
		public SecurityService(string server, string securityApplicationName, 
			int sslPort, string _adminUser, string _adminPassword, string _adminTenant)
		{
			Initialize(server, securityApplicationName, sslPort, _adminUser, _adminPassword, _adminTenant);
		}

		/// <summary>
		/// Initializes all instance fields.
		/// </summary>
		/// <param name="server">The cas broker server.</param>
		/// <param name="securityApplicationName">Cas security endpoint application name.</param>
		/// <param name="sslPort">SSL port.</param>
		/// <param name="_adminUser">Service admin user.</param>
		/// <param name="_adminPassword">Service admin password.</param>
		/// <param name="_adminTenant">Service admin security tenant.</param>
		internal void Initialize(string server, string securityApplicationName, 
			int sslPort, string _adminUser, string _adminPassword, string _adminTenant)
		{
			// Zero and negative ports are rejected; the upper bound is not checked.
			if (sslPort <= 0)
			{
				throw new ArgumentException("SSL port must be a valid port.");
			}

			// The callback is installed process-wide on every request, so whichever instance ran
			// last decides validation for all connections.
			this.validationCallback = new RemoteCertificateValidationCallback(OnValidateCertificate);
			this.serviceURL = string.Format("https://{0}:{1}/{2}", server, sslPort, securityApplicationName);

			this.adminUser = _adminUser;
			this.adminPassword = _adminPassword;
			this.adminTenant = _adminTenant;
		}

		/// <summary>
		/// Tests if the service is available.
		/// </summary>
		/// <returns>True if the service is availabe.</returns>
		public bool Ping()
		{
			// ExecuteCommand either throws or returns a loader, so an unreachable service surfaces
			// as a SecurityServiceException rather than false.
			return ExecuteSecurityCommand(SecurityCommand.Ping) != null;
		}

		/// <summary>
		/// Gets the service version.
		/// </summary>
		/// <returns>The version object.</returns>
		public Version GetServiceVersion()
		{
			XmlLoader loader = ExecuteSecurityCommand(SecurityCommand.GetVersion);
			string version;
			if (loader.ReadElement("Version", out version))
			{
				return new Version(version);
			}

			// Fallback used when the response holds no Version element.
			return new Version(0, 0, 0, 0); // 0.0.0.0
		}

		/// <summary>
		/// Saves a proxy granting ticket in the security tenant.
		/// </summary>
		/// <param name="pgtIou">Proxy granting ticket IOU.</param>
		/// <param name="pgtId">Proxy granting ticket ID.</param>
		public void SaveProxyGrantingTicket(string pgtIou, string pgtId)
		{
			ExecuteAuthenticationCommand(AuthenticationCommand.SaveProxyGrantingTicket,
				Parameter.Double("pgtIou", pgtIou, "pgtId", pgtId));
		}

		/// <summary>
		/// Returns the Proxy granting ticket ID of the specified proxy granting ticket.
		/// </summary>
		/// <param name="pgtIou">Proxy granting ticket IOU.</param>
		/// <returns>Proxy granting ticket ID.</returns>
		public string GetProxyGrantingTicket(string pgtIou)
		{
			XmlLoader loader = ExecuteAuthenticationCommand(AuthenticationCommand.GetProxyGrantingTicket, Parameter.Single("pgtIou", pgtIou));
			string returnedPGTIOU, pgtId;
			// The returned IOU is read only to check that it is present; it is not compared with
			// the requested one.
			if (loader.ReadElement("ProxyGrantingTicketIOU", out returnedPGTIOU) && 
				loader.ReadElement("ProxyGrantingTicketID", out pgtId))
			{
				return pgtId; 
			}

			throw new SecurityServiceException("Invalid xml response.");
		}

		/// <summary>
		/// Returns a service proxy ticket for the specified proxy granting ticket.
		/// </summary>
		/// <param name="pgtIou">Proxy granting ticket ID.</param>
		/// <param name="serviceName">The name of the target service.</param>
		/// <returns>Proxy ticket.</returns>
		public string GetProxyTicket(string pgtIou, string serviceName)
		{
			XmlLoader loader = ExecuteAuthenticationCommand(AuthenticationCommand.GetProxyTicket, Parameter.Double("pgtIou", pgtIou, "service", serviceName));
			string returnedPGTIOU, proxyTicket;
			if (loader.ReadElement("ProxyGrantingTicketIOU", out returnedPGTIOU) &&
				loader.ReadElement("ProxyTicket", out proxyTicket))
			{
				return proxyTicket;
			}

			throw new SecurityServiceException("Invalid xml response.");
		}

		/// <summary>
		/// Returns all tenants.
		/// </summary>
		/// <returns>The tenants list (synchronous).</returns>
		public List<Tenant> GetTenants()
		{
			XmlLoader loader = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetTenants, null);
			// Each child node of Tenants becomes one tenant; an empty element gives an empty list,
			// while a missing element throws.
			if (loader.SelectElement("Tenants"))
			{
				List<Tenant> tenants = new List<Tenant>();
				Tenant tenant;
				for (int i = 0; i < loader.NodesCount; i++)
				{
					// Every SelectElement must be matched by an UnSelectElement so the loader
					// returns to the parent before the next index is read.
					loader.SelectElement(i);
					tenant = new Tenant();
					tenant.Load(loader);
					tenants.Add(tenant);
					loader.UnSelectElement();
				}
				loader.UnSelectElement();
				return tenants;
			}

			throw new SecurityServiceException("Invalid xml response.");
		}

		/// <summary>
		/// Returns all accounting entities for the specified tenant.
		/// </summary>
		/// <param name="tenant">The security tenant. If the tenant is null the administrator security tenant is used.</param>
		/// <returns>The list of accounting entities.</returns>
		public List<AccountingEntity> GetAccountingEntities(string tenant)
		{
			XmlLoader loader = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetAEs, 
				Parameter.Single("tenant", tenant));
			if (loader.SelectElement("AccountingEntities"))
			{
				List<AccountingEntity> aes = new List<AccountingEntity>();
				AccountingEntity ae;
				for (int i = 0; i < loader.NodesCount; i++)
				{
					loader.SelectElement(i);
					ae = new AccountingEntity();
					ae.Load(loader);
					aes.Add(ae);
					loader.UnSelectElement();
				}
				loader.UnSelectElement();
				return aes;
			}

			throw new SecurityServiceException("Invalid xml response.");
		}

		/// <summary>
		/// Returns the requested user.
		/// </summary>
		/// <param name="tenant">The security tenant. If the tenant is null the administrator security tenant is used.</param>
		/// <param name="username">User username.</param>
		/// <returns>The list of users.</returns>
		public List<User> GetUser(string tenant, string username)
		{
			// Filters the full user list on the client; a name can match either the display name
			// or the identity, so several users may be returned.
			List<User> users = new List<User>();
			List<User> allUsers = GetUsers(tenant);
			for(int i = 0 ; i < allUsers.Count; i++)
			{
				if (allUsers[i].DisplayName == username || allUsers[i].Identity == username)
				{
					users.Add(allUsers[i]);
				}
			}
			return users;
		}

		/// <summary>
		/// Returns the list of users for the specified tenant.
		/// </summary>
		/// <param name="tenant">The security tenant. If the tenant is null the administrator security tenant is used.</param>
		/// <returns>The list of users.</returns>
		public List<User> GetUsers(string tenant)
		{
			XmlLoader loader = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetUsers,
				Parameter.Single("tenant", tenant));

			if (loader.SelectElement("Users"))
			{
				List<User> users = new List<User>();
				User user;
				for (int i = 0; i < loader.NodesCount; i++)
				{
					loader.SelectElement(i);
					user = new User();
					user.Load(loader);
					users.Add(user);
					loader.UnSelectElement();
				}
				loader.UnSelectElement();
				return users;
			}
			
			throw new SecurityServiceException("Invalid xml response.");
		}

		/// <summary>
		/// Returns the requested role in the specified tenant.
		/// </summary>
		/// <param name="tenant">The security tenant. If the tenant is null the administrator security tenant is used.</param>
		/// <param name="rolename">Role name.</param>
		/// <returns>The role object.</returns>
		public List<Role> GetRole(string tenant, string rolename)
		{
			List<Role> roles = new List<Role>();
			Role head = GetRoles(tenant);
			// Only the top-level children of the role tree are searched, not deeper levels.
			for (int i = 0; i < head.ChildCount; i++)
			{
				if (head[i].DisplayName == rolename || head[i].Identity == rolename)
				{
					roles.Add(head[i]);
				}
			}
			return roles;
		}

		/// <summary>
		/// Returns the list of roles for the specified tenant as a notional role Anonymous, 
		/// where children is the role tree.
		/// </summary>
		/// <param name="tenant">The security tenant. If the tenant is null the administrator security tenant is used.</param>
		/// <returns>The role list.</returns>
		public Role GetRoles(string tenant)
		{
			XmlLoader loader = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetRoles,
				Parameter.Single("tenant", tenant));

			if (loader.SelectElement("Roles"))
			{
				// The root is a notional role; the roles from the response become its children.
				Role role = new Role(true);
				role.Load(loader);
				loader.UnSelectElement();
				return role;
			}

			throw new SecurityServiceException("Invalid xml response.");
		}

		/// <summary>
		/// Returns the accounting entities for the specified user.
		/// </summary>
		/// <param name="tenant">The security tenant. If the tenant is null the administrator security tenant is used.</param>
		/// <param name="user">Username.</param>
		/// <returns>The list of attached accounting entities.</returns>
		public List<SecurityObject> GetUserAccountingEntities(string tenant, string user)
		{
			XmlLoader loader = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetAEsForUser,
				Parameter.Double("tenant", tenant, "requestedUser", user));
			if (loader.SelectElement("AccountingEntities"))
			{
				List<SecurityObject> aes = new List<SecurityObject>();
				AccountingEntity ae;
				for (int i = 0; i < loader.NodesCount; i++)
				{
					loader.SelectElement(i);
					ae = new AccountingEntity();
					ae.Load(loader);
					// Falls back to the display name so that every returned entity has a
					// description.
					if (ae.Description == null)
						ae.SetDescription(ae.DisplayName);
					aes.Add(ae);
					loader.UnSelectElement();
				}
				loader.UnSelectElement();
				return aes;
			}

			throw new SecurityServiceException("Invalid xml response.");
		}

		/// <summary>
		/// Returns the list of roles containing the specified user.
		/// </summary>
		/// <param name="tenant">The security tenant. If the tenant is null the administrator security tenant is used.</param>
		/// <param name="user">Username.</param>
		/// <returns>The list of roles.</returns>
		public List<SecurityObject> GetUserRoles(string tenant, string user)
		{
			XmlLoader loader = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetRolesForUser,
				Parameter.Double("tenant", tenant, "requestedUser", user));
			if (loader.SelectElement("Roles"))
			{
				List<SecurityObject> roles = new List<SecurityObject>();
				Role role;
				for (int i = 0; i < loader.NodesCount; i++)
				{
					loader.SelectElement(i);
					// The flag distinguishes this role from the notional root built in GetRoles.
					role = new Role(false);
					role.Load(loader);
					roles.Add(role);
					loader.UnSelectElement();
				}
				loader.UnSelectElement();
				return roles;
			}

			throw new SecurityServiceException("Invalid xml response.");
		}

		/// <summary>
		/// Returns the list of users attached to the specified role.
		/// </summary>
		/// <param name="tenant">The security tenant. If the tenant is null the administrator security tenant is used.</param>
		/// <param name="role">Role identity.</param>
		/// <returns>The list of users.</returns>
		public List<User> GetRoleUsers(string tenant, string role)
		{
			XmlLoader loader = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetUsersForRole,
				Parameter.Double("tenant", tenant, "role", role));
			if (loader.SelectElement("Users"))
			{
				List<User> users = new List<User>();
				User user;
				for (int i = 0; i < loader.NodesCount; i++)
				{
					loader.SelectElement(i);
					user = new User();
					user.Load(loader);
					users.Add(user);
					loader.UnSelectElement();
				}
				loader.UnSelectElement();
				return users;
			}

			throw new SecurityServiceException("Invalid xml response.");
		}

		#region private
		private enum SecurityCommand
		{
			Ping,
			GetVersion
		}

		private enum AuthenticationCommand
		{
			SaveProxyGrantingTicket,
			GetProxyGrantingTicket,
			GetProxyTicket
		}

		private enum SecurityAdminCommand
		{
			GetTenants,
			GetAEs,
			GetUsers,
			GetRoles,
			GetUsersForRole,
			GetRolesForUser,
			GetAEsForUser
		}

		/// <summary>
		/// Executes a non authetication and not administration command passed as argument.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <returns>The response object.</returns>
		private XmlLoader ExecuteSecurityCommand(SecurityCommand command)
		{
			// The enum name is sent as is, for example "command=Ping".
			return ExecuteCommand(string.Format("{0}/security?command={1}", serviceURL, command.ToString()));
		}

		private XmlLoader ExecuteAuthenticationCommand(AuthenticationCommand command, List<Parameter> parameters)
		{
			return ExecuteCommand(string.Format("{0}/authentication?command={1}{2}",
				serviceURL, command, AppendParameters(parameters)));
		}

		/// <summary>
		/// Executes an administration command passed as argument. Appends the security tenant credentials 
		/// of the security service configuration.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <returns>The response object.</returns>
		private XmlLoader ExecuteSecurityAdminCommand(SecurityAdminCommand command, List<Parameter> parameters)
		{
			// The admin credentials are inserted at the front of the caller's list, so a list
			// passed in is modified and reusing it would repeat them.
			if (parameters == null)
			{
				parameters = new List<Parameter>();
			}
			parameters.Insert(0, new Parameter("adminUser", this.adminUser));
			parameters.Insert(1, new Parameter("adminPassword", this.adminPassword));
			parameters.Insert(2, new Parameter("adminTenant", this.adminTenant));
			return ExecuteCommand(string.Format("{0}/securityAdmin?command={1}{2}", serviceURL,
				command, AppendParameters(parameters)));
		}

		/// <summary>
		/// Executes a webrequest to the service and parses the xml response.
		/// </summary>
		/// <param name="url">The url of the command followed by command ? query string parameters</param>
		/// <returns>The response object.</returns>
		private XmlLoader ExecuteCommand(string url)
		{
			try
			{
				// Assigned before the request is created so that this request uses the callback.
				ServicePointManager.ServerCertificateValidationCallback = validationCallback;

				HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
				using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
				{
					using (StreamReader reader = new StreamReader(response.GetResponseStream()))
					{
						return ReadResponse(reader.ReadToEnd());
					}
				}
			}
			catch (Exception e)
			{
				// Every failure, including service errors raised while reading the response, is
				// rethrown wrapped in this exception.
				throw new SecurityServiceException(e, "Command execution error.");
			}
		}

		/// <summary>
		/// Checks if response is successful
		/// </summary>
		/// <param name="xml">The response xml</param>
		private XmlLoader ReadResponse(string xml)
		{
			XmlLoader loader = null;
			try
			{
				loader = new XmlLoader(xml, true);
			}
			catch (Exception e)
			{
				throw new SecurityServiceException(e, "Not a valid xml response.");
			}

			string response;
			// The Result attribute is required; any value other than "Success", compared without
			// regard to case, counts as failure.
			if (!loader.ReadAttribute("Result", out response))
			{
				throw new SecurityServiceException("Unexpected response format.");
			}

			if (string.Compare(response, "Success", true) != 0)
			{
				string message;
				if (loader.ReadElement("Message", out message) && !string.IsNullOrEmpty(message))
				{
					throw new SecurityServiceException("Service error: {0}", message);
				}
				else
				{
					throw new SecurityServiceException("Service error: unexpected error occured.");
				}
			}

			return loader;
		}

		private string AppendParameters(List<Parameter> parameters)
		{
			// An empty list gives no query text; a null list reaches the loop below.
			if (parameters != null && parameters.Count == 0)
			{
				return string.Empty;
			}

			StringBuilder sb = new StringBuilder();
			
			foreach (Parameter p in parameters)
			{
				// Values are URI-escaped and null values are sent empty, for example "&tenant=" ;
				// names are not escaped.
				sb.AppendFormat("&{0}={1}", p.Name,
					p.Value == null ? string.Empty : Uri.EscapeDataString(p.Value.ToString()));
			}

			return sb.ToString();
		}

		private bool OnValidateCertificate(object sender, X509Certificate certificate,
			X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			// Only certificates with no policy errors are accepted.
			return sslPolicyErrors == SslPolicyErrors.None;
		} 
		#endregion
	}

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
			// Throws when Value is null.
			return this.Name + "=" + this.Value.ToString();
		}

		public static List<Parameter> Single(string name, object value)
		{
			List<Parameter> list = new List<Parameter>();
			list.Add(new Parameter(name, value));
			return list;
		}

		public static List<Parameter> Double(string name1, object value1, string name2, object value2)
		{
			List<Parameter> list = new List<Parameter>();
			list.Add(new Parameter(name1, value1));
			list.Add(new Parameter(name2, value2));
			return list;
		}
	}
}
