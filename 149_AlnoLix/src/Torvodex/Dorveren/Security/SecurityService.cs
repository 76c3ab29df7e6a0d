/*
 * Client for a remote security web service reached over HTTPS. Each public method builds a query
 * string for one of three endpoints (security, authentication, securityAdmin), sends a GET through
 * ExecuteCommand, and reads the XML reply through an XmlLoader. Every reply passes through
 * ReadResponse, which requires a Result attribute equal to Success, and any failure reaches the
 * caller as SecurityServiceException. Admin calls prepend the stored admin credentials to their
 * parameters. Both constructors run Initialize, which sets serviceURL and the certificate callback
 * used by every request.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI.Database;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Torvodex.Dorveren.Security
{
    #region Interface

    /// <summary>
    /// Dorveren Security Service Api
    /// </summary>
    public sealed class SecurityService
    {
        #region Private Enum
        /// <summary>
        /// Member names are sent verbatim as the command query value through ToString, so renaming
        /// a member changes the command the service receives.
        /// </summary>
        private enum AuthenticationCommand
        {
            SaveProxyGrantingTicket,
            GetProxyGrantingTicket,
            GetProxyTicket
        }

        /// <summary>
        /// Sent to the security endpoint; these commands carry no parameters.
        /// </summary>
        private enum SecurityCommand
        {
            Ping,
            GetVersion
        }

        /// <summary>
        /// Sent to the securityAdmin endpoint, which always receives the three admin credential
        /// pairs ahead of the call's own parameters.
        /// </summary>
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

        #endregion

        #region Private Members

        private RemoteCertificateValidationCallback validationCallback;
        private string serviceURL = null;
        private string adminUser;
        private string adminPassword;
        private string adminTenant;

        #endregion

        #region Constructors

        /// <summary>
        /// The port setting goes through Convert.ToInt32 before Initialize checks it, so a value
        /// that cannot be converted fails here rather than with the port message.
        /// </summary>
        public SecurityService(CASSettings settings)
        {
            Initialize(settings.CasBrokerServerName, settings.CasSecurityApplicationName, Convert.ToInt32(settings.CasBrokerPort), settings.SecurityUserName, settings.SecurityPassword, settings.SecurityTenantKey);
        }//public SecurityService(CASSettings settings)

        public SecurityService(string server, string securityApplicationName, int sslPort, string _adminUser, string _adminPassword, string _adminTenant)
        {
            Initialize(server, securityApplicationName, sslPort, _adminUser, _adminPassword, _adminTenant);
        }

        internal void Initialize(string server, string securityApplicationName, int sslPort, string _adminUser, string _adminPassword, string _adminTenant)
        {
            if (sslPort <= 0) throw new ArgumentException("SSL port must be a valid port.");
            // The delegate is stored here and installed on ServicePointManager before each
            // request.
            validationCallback = new RemoteCertificateValidationCallback(OnValidateCertificate);
            this.serviceURL = string.Format("https://{0}:{1}/{2}", server, sslPort, securityApplicationName);
            this.adminUser = _adminUser;
            this.adminPassword = _adminPassword;
            this.adminTenant = _adminTenant;
        }//internal void Initialize(...)
        #endregion

        #region Public Methods
        public bool Ping()
        {
            // ReadResponse either returns a loader or throws, so a failed ping surfaces as
            // SecurityServiceException rather than as false.
            return ((ExecuteSecurityCommand(SecurityCommand.Ping) == null) ? false : true);
        }//public bool Ping()

        public Version GetServiceVersion()
        {
            XmlLoader xml = ExecuteSecurityCommand(SecurityCommand.GetVersion);
            string sVersion;
            if (xml.ReadElement("Version", out sVersion))
            {
                return new Version(sVersion);
            }//if(...)
            //Unexpected error --> invalid version
            return new Version(0, 0, 0, 0);
        }//public Version GetServiceVersion()

        public void SaveProxyGrantingTicket(string pgtIou, string pgtId)
        {
            List<Parameter> parameters = Parameter.Double("pgtIou", pgtIou, "pgtId", pgtId);
            ExecuteAuthenticationCommand(AuthenticationCommand.SaveProxyGrantingTicket, parameters);
        }//public void SaveProxyGrantingTicket(string pgtIou, string pgtId)

        public string GetProxyGrantingTicket(string pgtIou)
        {
            List<Parameter> parameters = Parameter.Single("pgtIou", pgtIou);
            XmlLoader xml = ExecuteAuthenticationCommand(AuthenticationCommand.GetProxyGrantingTicket, parameters);
            string tmpPgtIou, tmpPgtId;
            // Both elements must be present, with the IOU checked first; only the ticket id is
            // returned.
            if (xml.ReadElement("ProxyGrantingTicketIOU", out tmpPgtIou))
            {
                if (xml.ReadElement("ProxyGrantingTicketID", out tmpPgtId))
                {
                    return tmpPgtId;
                }//if(...)
            }//if(...)
            throw new SecurityServiceException("Invalid xml response.");
        }//public string GetProxyGrantingTicket(string pgtIou)

        public string GetProxyTicket(string pgtIou, string serviceName)
        {
            List<Parameter> parameters = Parameter.Double("pgtIou", pgtIou, "service", serviceName);
            XmlLoader xml = ExecuteAuthenticationCommand(AuthenticationCommand.GetProxyTicket, parameters);
            string tmpPgtIou, tmpProxyTicket;
            // Same shape as GetProxyGrantingTicket, returning the ProxyTicket element instead.
            if (xml.ReadElement("ProxyGrantingTicketIOU", out tmpPgtIou))
            {
                if (xml.ReadElement("ProxyTicket", out tmpProxyTicket))
                {
                    return tmpProxyTicket;
                }//if(...)
            }//if(...)
            throw new SecurityServiceException("Invalid xml response.");
        }//public string GetProxyTicket(string pgtIou, string serviceName)

        public List<Tenant> GetTenants()
        {
            XmlLoader xml = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetTenants, null);
            // Selects the Tenants container, then visits its NodesCount children by index. Each
            // SelectElement(i) is matched by an UnSelectElement so that the next index is read
            // from the same parent, and the final UnSelectElement leaves the container. A reply
            // without the container throws.
            if (xml.SelectElement("Tenants"))
            {
                List<Tenant> tenants = new List<Tenant>();
                for (int i = 0; i < xml.NodesCount; ++i)
                {
                    xml.SelectElement(i);
                    Tenant tenant = new Tenant();
                    tenant.Load(xml);
                    tenants.Add(tenant);
                    xml.UnSelectElement();
                }//for(...)
                xml.UnSelectElement();
                return tenants;
            }//if(...)
            throw new SecurityServiceException("Invalid xml response.");
        }
        public List<AccountingEntity> GetAccountingEntities(string tenant)
        {
            List<Parameter> parameters = Parameter.Single("tenant", tenant);
            XmlLoader xml = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetAEs, parameters);
            // Same container walk as GetTenants, over AccountingEntities for the given tenant.
            if (xml.SelectElement("AccountingEntities"))
            {
                List<AccountingEntity> entries = new List<AccountingEntity>();
                for (int i = 0; i < xml.NodesCount; ++i)
                {
                    xml.SelectElement(i);
                    AccountingEntity entry = new AccountingEntity();
                    entry.Load(xml);
                    entries.Add(entry);
                    xml.UnSelectElement();
                }//for(...)
                xml.UnSelectElement();
                return entries;
            }//if(...)
            throw new SecurityServiceException("Invalid xml response.");
        }
        /// <summary>
        /// Fetches the tenant's full user list and filters it locally by exact, case-sensitive
        /// match on DisplayName or Identity; the result may be empty or hold several users.
        /// </summary>
        public List<User> GetUser(string tenant, string username)
        {
            List<User> user = new List<User>();

            List<User> users = GetUsers(tenant);

            for (int index = 0; index < users.Count; index++)
            {
                if (users[index].DisplayName == username || users[index].Identity == username)
                    user.Add(users[index]);
            }

            return user;
        }//public List<User> GetUser(string tenant, string username)
        public List<User> GetUsers(string tenant)
        {
            List<Parameter> parameters = Parameter.Single("tenant", tenant);
            XmlLoader xml = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetUsers, parameters);
            // Same container walk as GetTenants; GetUser builds on this method and filters its
            // result.
            if (xml.SelectElement("Users"))
            {
                List<User> retval = new List<User>();
                for (int i = 0; i < xml.NodesCount; ++i)
                {
                    xml.SelectElement(i);
                    User user = new User();
                    user.Load(xml);
                    retval.Add(user);
                    xml.UnSelectElement();
                }//for(...)
                xml.UnSelectElement();
                return retval;
            }//if(...)
            throw new SecurityServiceException("Invalid xml response.");
        }//public List<User> GetUsers(string tenant)

        public List<Role> GetRole(string tenant, string rolename)
        {
            List<Role> roles = new List<Role>();

            // Only the root role's indexed children, 0 to ChildCount-1, are compared, by exact
            // match on DisplayName or Identity.
            Role roleParent = GetRoles(tenant);
            for (int index = 0; index < roleParent.ChildCount; index++)
            {
                if (roleParent[index].DisplayName == rolename || roleParent[index].Identity == rolename)
                    roles.Add(roleParent[index]);
            }

            return roles;
        }//public List<Role> GetRole(string tenant, string rolename)
        public Role GetRoles(string tenant)
        {
            List<Parameter> parameters = Parameter.Single("tenant", tenant);
            XmlLoader xml = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetRoles, parameters);
            if (xml.SelectElement("Roles"))
            {
                // The whole Roles element is loaded into one root Role built with true, unlike
                // GetUserRoles, which builds one Role(false) per child.
                Role rootNode = new Role(true);
                rootNode.Load(xml);
                xml.UnSelectElement();
                return rootNode;
            }//if(...)
            throw new SecurityServiceException("Invalid xml response.");
        }//public Role GetRoles(string tenant)
        public List<SecurityObject> GetUserAccountingEntities(string tenant, string user)
        {
            List<Parameter> parameters = Parameter.Double("tenant", tenant, "requestedUser", user);
            XmlLoader xml = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetAEsForUser, parameters);
            // Returns AccountingEntity objects typed as SecurityObject, walking the container as
            // in GetTenants.
            if (xml.SelectElement("AccountingEntities"))
            {
                List<SecurityObject> entries = new List<SecurityObject>();
                for (int i = 0; i < xml.NodesCount; ++i)
                {
                    xml.SelectElement(i);
                    AccountingEntity entry = new AccountingEntity();
                    entry.Load(xml);
                    if (null == entry.Description)
                        entry.SetDescription(entry.DisplayName); //If no description is returned by the api then use the display name as Description
                    entries.Add(entry);
                    xml.UnSelectElement();
                }//for(...)
                xml.UnSelectElement();
                return entries;
            }//if(...)
            throw new SecurityServiceException("Invalid xml response.");
        }//public List<SecurityObject> GetUserAccountingEntities(string tenant, string user)
        public List<SecurityObject> GetUserRoles(string tenant, string user)
        {
            List<Parameter> parameters = Parameter.Double("tenant", tenant, "requestedUser", user);
            XmlLoader xml = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetRolesForUser, parameters);
            // Each child becomes a Role built with false, as opposed to the single root built by
            // GetRoles.
            if (xml.SelectElement("Roles"))
            {
                List<SecurityObject> entries = new List<SecurityObject>();
                for (int i = 0; i < xml.NodesCount; ++i)
                {
                    xml.SelectElement(i);
                    Role entry = new Role(false);
                    entry.Load(xml);
                    entries.Add(entry);
                    xml.UnSelectElement();
                }//for(...)
                xml.UnSelectElement();
                return entries;
            }//if(...)
            throw new SecurityServiceException("Invalid xml response.");
        }//public List<SecurityObject> GetUserRoles(string tenant, string user)
        public List<User> GetRoleUsers(string tenant, string role)
        {
            List<Parameter> parameters = Parameter.Double("tenant", tenant, "role", role);
            XmlLoader xml = ExecuteSecurityAdminCommand(SecurityAdminCommand.GetUsersForRole, parameters);
            // Users holding the given role, read with the same container walk as GetUsers.
            if (xml.SelectElement("Users"))
            {
                List<User> entries = new List<User>();
                for (int i = 0; i < xml.NodesCount; ++i)
                {
                    xml.SelectElement(i);
                    User entry = new User();
                    entry.Load(xml);
                    entries.Add(entry);
                    xml.UnSelectElement();
                }//for(...)
                xml.UnSelectElement();
                return entries;
            }//if(...)
            throw new SecurityServiceException("Invalid xml response.");
        }

        #endregion

        #region Private Methods
        private XmlLoader ExecuteSecurityCommand(SecurityCommand command)
        {
            // Security commands take no parameters, so the URL ends at the command name, for
            // example serviceURL + "/security?command=Ping".
            string url = String.Format("{0}/security?command={1}", this.serviceURL, command.ToString());
            return ExecuteCommand(url);
        }//private XmlLoader ExecuteSecurityCommand(SecurityCommand command)

        private XmlLoader ExecuteAuthenticationCommand(AuthenticationCommand command, List<Parameter> parameters)
        {
            // AppendParameters returns text starting with "&", so it follows the command name
            // directly.
            string url = String.Format("{0}/authentication?command={1}{2}", this.serviceURL, command.ToString(), AppendParameters(parameters));
            return ExecuteCommand(url);
        }//private XmlLoader ExecuteAuthenticationCommand( AuthenticationCommand command, List<Parameter> parameters )

        private XmlLoader ExecuteSecurityAdminCommand(SecurityAdminCommand command, List<Parameter> parameters)
        {
            // A null list is replaced so the credentials can always be inserted; a list passed in
            // by the caller is modified in place and keeps the three extra pairs afterwards.
            if (parameters == null)
            {
                parameters = new List<Parameter>();
            }
            // add the admin rights parameters in the first position of the list. This way it'll be very easy to remove them if needed
            parameters.Insert(0, new Parameter("adminUser", adminUser));
            parameters.Insert(1, new Parameter("adminPassword", adminPassword));
            parameters.Insert(2, new Parameter("adminTenant", adminTenant));
            // Example: GetUsers for tenant "t" yields
            // .../securityAdmin?command=GetUsers&adminUser=...&adminPassword=...&adminTenant=...&tenant=t,
            // with every name and value escaped.
            string url = String.Format("{0}/securityAdmin?command={1}{2}", this.serviceURL, command.ToString(), AppendParameters(parameters));
            return ExecuteCommand(url);
        }

        private XmlLoader ExecuteCommand(string url)
        {
            try
            {
                // ServerCertificateValidationCallback is a static, process-wide setting, so it is
                // reassigned before every request and also applies to other HTTPS requests in the
                // same process.
                ServicePointManager.ServerCertificateValidationCallback = validationCallback;
                // GetResponse throws WebException for error HTTP statuses, which the catch below
                // turns into SecurityServiceException.
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                    {
                        return ReadResponse(streamReader.ReadToEnd());
                    }//using
                }//using
            }
            catch (Exception exp)
            {
                // Every exception is wrapped here, including a SecurityServiceException thrown by
                // ReadResponse, so the service's own error message reaches the caller as the inner
                // exception of "Command execution error.".
                throw new SecurityServiceException(exp, "Command execution error.");
            }
        }//private XmlLoader ExecuteCommand(string url)

        private XmlLoader ReadResponse(string xml)
        {
            XmlLoader ret = null;
            try
            {
                // A parse failure is rethrown with the parse exception kept as the inner
                // exception.
                ret = new XmlLoader(xml, true);
            }
            catch (Exception exp)
            {
                throw new SecurityServiceException(exp, "Not a valid xml response.");
            }//try..catch
            string strResult;
            // The root must carry a Result attribute; without it the reply is treated as
            // malformed.
            if (!ret.ReadAttribute("Result", out strResult))
            {
                throw new SecurityServiceException("Unexpected response format.");
            }//if(..)

            // The compare ignores case, so "success" or "SUCCESS" also pass; any other value is a
            // service error.
            if (string.Compare(strResult, "Success", true) != 0)
            {
                string strMsg;
                // The service's Message text is used when present and non-empty, otherwise a
                // generic message is thrown.
                if (ret.ReadElement("Message", out strMsg) && !string.IsNullOrEmpty(strMsg))
                {
                    throw new SecurityServiceException("Service error: {0}", strMsg);
                }//if(...)
                else
                {
                    throw new SecurityServiceException("Service error: unexpected error occured.");
                }//else
            }//if(...)
            return ret;
        }//private XmlLoader ReadResponse(string xml)

        private string AppendParameters(List<Parameter> parameters)
        {
            // An empty list returns an empty string. Otherwise each pair is emitted as
            // "&name=value", with both sides escaped by Uri.EscapeDataString and null names or
            // values sent as empty; for example ("tenant", "a b") gives "&tenant=a%20b".
            if (parameters != null && parameters.Count == 0) return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (Parameter p in parameters)
            {
                sb.AppendFormat("&{0}={1}", Uri.EscapeDataString(p.Name ?? string.Empty), Uri.EscapeDataString(Convert.ToString(p.Value) ?? string.Empty));
            }//foreach(...)

            return sb.ToString();
        }//private string AppendParameters(List<Parameter> parameters)

        private bool OnValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accepts the server certificate only when the platform reports no SSL policy errors,
            // so name or chain errors fail the request.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        #endregion
    }//public sealed class SecurityService
    #endregion
}
