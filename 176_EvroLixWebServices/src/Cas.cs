/*
 * Provides one lazily created instance that decides whether CAS single sign-on is active and runs
 * the login handshake. The constructor reads the CAS root URL and the ticket callback URL from the
 * registry, and the trigger file and login path from a config file under the system folder. The
 * enabled check needs both sources and the trigger file in the application folder. LoginToCas
 * either unwraps a base64 direct link into a redirect, or exchanges a ticket IOU from a cookie for
 * a proxy-granting ticket through the callback service and stores it in session, redirecting to
 * CAS login when that fails. GetProxyTicket later trades the stored ticket for a proxy ticket.
 */
using AlnoLix.LogAPI;
using EvroLix.WebServices.Application.Classes;

using System;
using Microsoft.Win32;
using System.Web;
using System.IO;
using System.Text.RegularExpressions;
using System.Net;

using System.Xml;
using System.Xml.XPath;

namespace EvroLix.WebServices
{
    /// <summary>
    /// Represents the CAS instance configured on localhost.
    /// CAS is a requirement for Dorveren SSO.
    /// </summary>
    public sealed class Cas
    {
        #region Constants

        /// <summary>
        /// Combined with the system folder path in the constructor, so the config file is expected
        /// in its inetsrv subfolder.
        /// </summary>
        private const string INETSRV_SUBPATH = "inetsrv\\CASIsapi.config";
        
        //in registry
        private const string REG_SOLVITIX_CAS = "SOFTWARE\\Dorveren\\PM\\CAS";
        /// <summary>
        /// Value names under the CAS registry key. The cookie name and secret are read only in
        /// GetConfigValues, which needs the key to exist.
        /// </summary>
        private const string REG_VALUE_APPLICATIONURL = "ApplicationURL";
        private const string REG_VALUE_PGTCallback = "PGTCallback";
        private const string REG_VALUE_PgtCookie = "PGTCookieName";
        private const string REG_VALUE_PgtSecret = "PGTSecret";

        /// <summary>
        /// Session key under which the proxy-granting ticket is cached between requests, read back
        /// by GetProxyTicket.
        /// </summary>
        private const string SESSION_PGT = "DorverenSsoProxyGrantingTicket";

        /// <summary>
        /// Query parameter carrying a base64 encoded query string. Its presence alone makes
        /// LoginToCas redirect instead of checking tickets.
        /// </summary>
        private const string DIRECTLINK_BASE64 = "directLinkBase64";
        /// <summary>
        /// Query parameter whose value "true" or "1", in any case, marks the request as a direct
        /// link whose query must survive the trip through login.
        /// </summary>
        private const string DIRECTLINK = "directLink";

        #endregion Constants

        #region Class attribute

        /// <summary>
        /// Shared lock object for Singleton. Only its identity matters; its content is never read.
        /// </summary>
        private static string s_lockObject = "EA471E0F-6FCD-4fe0-8323-2D87EAB75933";
        /// <summary>
        /// Created on the first Singleton access and returned to every later caller.
        /// </summary>
        private static Cas s_refCas = null;

        #endregion Class attribute

        #region Instance attribute

        /// <summary>
        /// True only when the config file exists and GetConfigValues ran without throwing.
        /// </summary>
        private bool m_blnFilterExists;
        /// <summary>
        /// True only when the registry key exists and its application URL is non-empty.
        /// </summary>
        private bool m_blnFilterRegistryExists;
        private string m_strFilterConfigFilePath = string.Empty;

        private string m_strPassword = string.Empty;
        private string m_strSecurityTriggerFile = string.Empty;
        private string m_strLoginURL = string.Empty;

        private string m_strCasRootURL = string.Empty;

        private string m_strCookieName = string.Empty;
        private string m_strProxyTicketReceptorURL = string.Empty;

        #endregion Instance attribute

        #region Inline defined properties

        //---singleton
        public static Cas Singleton
        {
            get
            {
                bool gotLock = false;
                string lockObject = null;

                try
                {
                    // Enter with ref gotLock, so the finally block releases the monitor only if it
                    // was actually taken.
                    System.Threading.Monitor.Enter(lockObject = s_lockObject, ref gotLock);
                    // The check and the creation both happen inside the lock, so callers racing on
                    // first access all get the same instance.
                    if (s_refCas == null)
                    {
                        s_refCas = new Cas();
                    }
                }
                finally
                {
                    if (gotLock)
                    {
                        System.Threading.Monitor.Exit(lockObject);
                    }
                }

                return s_refCas;
            }
        }
        #endregion Inline defined properties

        #region Attribute defined properties

        private bool isDirectLink
        {
            get
            {
                string directLink = HttpContext.Current.Request[DIRECTLINK];
                if (directLink == null)
                {
                    return false;
                }
                // Case-insensitive comparison; any other value, such as "yes", counts as false.
                if (string.Compare("true", directLink, true) == 0 || string.Compare("1", directLink, true) == 0)
                {
                    return true;
                }
                return false;
            }
        }
        private bool isEncodedDirectLink
        {
            get
            {
                // Only presence is tested, so even an empty directLinkBase64 value counts as an
                // encoded direct link.
                return !(HttpContext.Current.Request[DIRECTLINK_BASE64] == null);
            }
        }
        #endregion Attribute defined properties

        #region Methods

        #region ctr
        /// <summary>
        /// Each part catches its own errors and records the failure in a flag instead of throwing,
        /// so construction always finishes and the enabled check reports false.
        /// </summary>
        private Cas()
        {
            #region Check filter exists in registry
            try
            {
                RegistryKey lm_solvitix_cas_key = Registry.LocalMachine.OpenSubKey(REG_SOLVITIX_CAS);
                // A missing key gives an empty URL. A key without the value gives null, so the
                // Equals call below throws, the exception is caught, and the registry flag is left
                // false.
                m_strCasRootURL = lm_solvitix_cas_key != null ? (string)lm_solvitix_cas_key.GetValue(REG_VALUE_APPLICATIONURL) : string.Empty;

                if (m_strCasRootURL.Equals(string.Empty))
                {
                    Log.WriteDebug(LogIDs.DorverenSsoCas, "CAS class constructor error. LocalMachine\\Dorveren\\PM\\CAS\\ApplicationURL is empty!");
                    m_blnFilterRegistryExists = false;
                }
                else
                {
                    m_blnFilterRegistryExists = true;
                }
                
                // Stays empty if the key is missing. GetPGT later rewrites this URL to read
                // tickets.
                m_strProxyTicketReceptorURL = lm_solvitix_cas_key != null ? (string)lm_solvitix_cas_key.GetValue(REG_VALUE_PGTCallback) : string.Empty;
            }
            catch (Exception e)
            {
                Log.WriteDebug(LogIDs.DorverenSsoCas, "CAS class constructor error. Failed to get LocalMachine\\Dorveren\\PM\\CAS" + e.ToString());
                m_blnFilterRegistryExists = false;
            }
            #endregion Check filter exists in registry

            #region check filter exists on file system
            this.m_strFilterConfigFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), INETSRV_SUBPATH);

            if (File.Exists(this.m_strFilterConfigFilePath))
            {
                try
                {
                    // GetConfigValues opens the registry key again without a null check, so a
                    // missing key makes it throw here and leaves the filter flag false.
                    GetConfigValues();
                    m_blnFilterExists = true;
                }
                catch (Exception e)
                {
                    Log.WriteDebug(LogIDs.DorverenSsoCas, "CAS class constructor error. Failed to retrieve values from CASIsapi.config file! " + e.ToString());
                    m_blnFilterExists = false;
                }
            }
            else
            {
                Log.WriteDebug(LogIDs.DorverenSsoCas, "CAS class constructor. No CASIsapi.config file found in sytem32\\inetsrv");
                m_blnFilterExists = false;
            }
            #endregion check filter exists on file system
        }
        #endregion ctr

        //---handles the 2 single requests
        public bool IsDorverenSsoEnabled()
        {
            if (!m_blnFilterRegistryExists)  //filter not exists on our web-site
            {
                return false;
            }
            if (!m_blnFilterExists)  //no config file found in inetsrv dir
            {
                return false;
            }
            // The trigger file name comes from the config. If that tag was absent, the name is
            // empty, the path is the application folder itself, and File.Exists returns false for
            // a directory.
            return File.Exists(HttpContext.Current.Request.PhysicalApplicationPath + m_strSecurityTriggerFile);
        }

        /// <summary>
        /// Has three outcomes: redirect to the decoded direct link, store a proxy-granting ticket
        /// in session and return, or redirect to CAS login.
        /// </summary>
        public void LoginToCas()
        {
            if (this.isEncodedDirectLink)
            {
                string directLinkBase64 = HttpContext.Current.Request[DIRECTLINK_BASE64];
                // Example: a directLinkBase64 value holding the base64 of "report=5" redirects to
                // the root URL followed by "?report=5".
                string directLinkQueryString = Util.ConvertFromBase64ToUtf8String(directLinkBase64);
                string rootUrl = Util.GetRootUrl();
                string redirectURL = rootUrl + "?" + directLinkQueryString;

                Log.WriteDebug(LogIDs.DorverenSsoCas, "LoginToCas(). this.isEncodedDirectLink == true, Redirect to : " + redirectURL);
                HttpContext.Current.Response.Redirect(redirectURL);
                return;
            }

            //not encoded direct link
            string pgtIou = GetPgtIouFromCookie();

            // Logs only whether the IOU exists and masks its value.
            Log.WriteDebug(LogIDs.DorverenSsoCas, "LoginToCas(). pgtIou = " + (pgtIou == null ? "null" : "***"));

            if (pgtIou == null)
            {
                Log.WriteDebug(LogIDs.DorverenSsoCas, "LoginToCas(). pgtIou is null!");
                RedirectToCasForLogin();
                return;
            }

            string pgt = GetPGT(pgtIou);
            // Null and empty both mean the callback service holds no ticket for this IOU, so the
            // user is sent to log in again.
            if (pgt != "" && pgt != null)
            {
                HttpContext.Current.Session[SESSION_PGT] = pgt;
                Log.WriteDebug(LogIDs.DorverenSsoCas, "LoginToCas(). pgt is saved in Session variable");
                return;
            }

            Log.WriteDebug(LogIDs.DorverenSsoCas, "LoginToCas(). No pgt exists!");
            RedirectToCasForLogin();
        }
        /// <summary>
        /// For a direct link, the current query string is base64 encoded and placed in the service
        /// URL. After login CAS returns to the root URL with directLinkBase64, and LoginToCas
        /// restores the original query from it. Otherwise the service is the plain root URL,
        /// inserted without escaping.
        /// </summary>
        private void RedirectToCasForLogin()
        {
            string redirectURL = null;

            if (this.isDirectLink)
            {
                string encodedDirectLink = Util.ConvertUtf8StringToBase64(Util.GetQueryString(HttpContext.Current.Request));
                // Two levels of escaping: the encoded link is escaped as a value of the service
                // URL, and the whole service URL is escaped again because it is itself the service
                // parameter of the login URL.
                redirectURL = string.Format("{0}/login?service={1}", m_strCasRootURL, Uri.EscapeDataString(Util.GetRootUrl() + "?directLinkBase64=" + Uri.EscapeDataString(encodedDirectLink)));
            }
            else
            {
                redirectURL = string.Format("{0}/login?service={1}", m_strCasRootURL, Util.GetRootUrl());
            }
            Log.WriteDebug(LogIDs.DorverenSsoCas, "RedirectToCasForLogin(). redirect to: " + redirectURL);
            HttpContext.Current.Response.Redirect(redirectURL);
        }

        /// <summary>
        /// Calls the CAS proxy endpoint and returns the text of the first cas:proxyTicket element,
        /// or an empty string when the reply has none. Network and XML errors are not caught and
        /// reach the caller.
        /// </summary>
        private string GetProxyTicket(string proxyGrantingTicket)
        {
            if (proxyGrantingTicket == null)
            {
                throw new ArgumentNullException(" 'proxyGrantingTicket' ");
            }

            #region Send GetResponse to remote url

            string command = "{0}/proxy?targetService={1}&pgt={2}";
            // Derives the CAS base from the login URL; for example ROOT/cas/login becomes
            // ROOT/cas, and the request then goes to ROOT/cas/proxy?targetService=...&pgt=....
            string rootUrl = m_strLoginURL.Replace("/cas/login", "/cas");

            string serviceTicket = "SolviTix.Repository";

            string proxyURL = string.Format(command, rootUrl, serviceTicket, proxyGrantingTicket);

            // The URL is formatted a second time with "***" in place of the ticket, so the ticket
            // never reaches the log.
            Log.WriteDebug(LogIDs.DorverenSsoCas, "GetProxyTicket() proxyURL=" + string.Format(command, rootUrl, serviceTicket, "***"));

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(proxyURL);

            using (HttpWebResponse response=(HttpWebResponse)request.GetResponse())
            using (Stream stream=response.GetResponseStream())
            using(StreamReader reader=new StreamReader(stream))
            {
                string page = reader.ReadToEnd();

                Log.WriteDebug(LogIDs.DorverenSsoCas, "GetProxyTicket() page length=" + page.Length);
                #endregion Send request to remote url

                #region Parse xml return
                //<proxySuccess>
                //    <cas:proxyTicket 
                //    xmlns:cas="http://www.yale.edu/tp/cas">PT-126887-w7JgyPJhiW1255Sg2kC1-m6</cas:proxyTicket>
                //</proxySuccess>
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the parser from fetching external DTDs or entities while
                // loading the reply.
                doc.XmlResolver = null;
                doc.LoadXml(page);

                // Matches by qualified name including the "cas" prefix, so a reply that uses
                // another prefix yields an empty string.
                XmlNodeList nodes = doc.GetElementsByTagName("cas:proxyTicket");
                if (nodes.Count > 0)
                {
                    return nodes[0].InnerText;
                }
                else
                {
                    return string.Empty;
                }
                #endregion Parse xml return
            }
        }

        /// <summary>
        /// Uses the ticket cached in session when there is one. Otherwise it repeats the
        /// cookie-to-ticket lookup and caches only a non-empty result. An empty ticket is still
        /// passed on and sent in the proxy request.
        /// </summary>
        public string GetProxyTicket()
        {
            string pgt = (string)HttpContext.Current.Session[SESSION_PGT];

            if (pgt == null)
            {
                string pgtIou = GetPgtIouFromCookie();
                pgt = GetPGT(pgtIou);
                if (!string.IsNullOrEmpty(pgt))
                {
                    HttpContext.Current.Session[SESSION_PGT] = pgt;
                }
            }

            return GetProxyTicket(pgt);
        }

        /// <summary>
        /// Get logged on user name. Removes tenant name and ':'.
        /// </summary>
        /// <returns>Logged on user</returns>
        public string GetDorverenUserName()
        {
			// Server variables prefixed HTTP_ hold request headers, so this reads a header named
			// "User".
			string userNameFromHeader = HttpContext.Current.Request.ServerVariables["HTTP_USER"];
            string userName = GetCas3UserName(userNameFromHeader);

			// log output to test sso implementation
			Log.WriteDebug(LogIDs.DorverenSsoCas, "Cas.GetDorverenUserName() HttpContext.Current.Request.ServerVariables[\"HTTP_USER\"] = " + userName); 

            return userName;
        }

        /// <summary>
        /// Returns username from tenant:username.
        /// </summary>
        /// <param name="tenantAndUserName">Tenant and username</param>
        /// <returns>String containing only the username</returns>
        private string GetCas3UserName(string tenantAndUserName)
        {
            // Example: "tenantA:user1" gives "user1". A colon at index 0 is not stripped, so ":x"
            // is returned whole, and null is returned as null.
            int indexOfColon = tenantAndUserName == null ? -1 : tenantAndUserName.IndexOf(":");
            if (indexOfColon > 0)
            {
                return tenantAndUserName.Substring(indexOfColon + 1);
            }
            else
            {
                return tenantAndUserName;
            }
        }

		/// <summary>
		/// Returns the PGT (proxy-granting-ticket) the SSO-filter in IIS will return after having validated the PGTIOU.
		/// </summary>
		/// <param name="pgtIou"></param>
		/// <returns></returns>
		private string GetPGT(string pgtIou)
		{
			Log.WriteDebug(LogIDs.DorverenSsoCas, "GetPGT() pgtIou = ***");

			// Turns the callback URL that saves tickets into one that reads them by swapping the
			// command, then appends the IOU. A URL without that exact path is used unchanged.
			string proxyURL = m_strProxyTicketReceptorURL.Replace("/PMSecurity/authentication?command=SaveProxyGrantingTicket",

				"/PMSecurity/authentication?command=GetProxyGrantingTicket");
			proxyURL = proxyURL + "&pgtIou=" + pgtIou;

			// Cuts the IOU off the end of the URL before logging and puts "***" in its place.
			Log.WriteDebug(LogIDs.DorverenSsoCas, "GetPGT() proxyURL = " + proxyURL.Substring(0, proxyURL.Length - (pgtIou ?? string.Empty).Length) + "***");

			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(proxyURL);

			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (Stream stream = response.GetResponseStream())
			using (StreamReader reader = new StreamReader(stream))
			{
				string page = reader.ReadToEnd();

				Log.WriteDebug(LogIDs.DorverenSsoCas, "GetPGT() page length=" + page.Length);

				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(page);
				// Only the first ProxyGrantingTicketID element is used. Without one the result is
				// empty, which LoginToCas treats as having no ticket.
				XmlNodeList nodes = doc.GetElementsByTagName("ProxyGrantingTicketID");

				Log.WriteDebug(LogIDs.DorverenSsoCas, "GetPGT() page is xml loaded successfully!");

				if (nodes.Count > 0)
				{
					return nodes[0].InnerText;
				}
				else
				{
					return string.Empty;
				}
			}
		}

        /// <summary>
        /// Any error while reading cookies is swallowed and handled like a missing cookie,
        /// returning null so that LoginToCas sends the user to log in.
        /// </summary>
        private string GetPgtIouFromCookie()
        {
            HttpCookie cookie = null;
            try
            {
                cookie = HttpContext.Current.Request.Cookies.Get(m_strCookieName);
                if (cookie != null)
                {
                    return cookie.Value;
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Reads contents from CASIsapi.config and sets values on class attributes.
        /// </summary>
        private void GetConfigValues()
        {
            // Assumes the key exists: when it is missing, GetValue throws and the constructor
            // marks the filter as absent.
            RegistryKey lm_solvitix_cas_key = Registry.LocalMachine.OpenSubKey(REG_SOLVITIX_CAS);

            m_strPassword = (string)(lm_solvitix_cas_key.GetValue(REG_VALUE_PgtSecret));
            m_strCookieName = (string)lm_solvitix_cas_key.GetValue(REG_VALUE_PgtCookie);

            string filterConfig = File.ReadAllText(m_strFilterConfigFilePath);

            //<securityTriggerFile>web.trigger</securityTriggerFile>
            Match match = Regex.Match(filterConfig, "<securityTriggerFile>.+</securityTriggerFile>", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                // ".+" does not cross line breaks, so each tag must open and close on one line.
                // Stripping the tags leaves the inner text, e.g. "web.trigger".
                m_strSecurityTriggerFile = match.Value.Replace("<securityTriggerFile>", "").Replace("</securityTriggerFile>", "");
            }
            else
            {
                m_strSecurityTriggerFile = string.Empty;
            }

            //<loginURL>/cas/login</loginURL>
            match = Regex.Match(filterConfig, "<loginURL>.+</loginURL>", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                // The config holds a relative path such as "/cas/login". Prefixing the registry
                // root URL gives the absolute login URL that GetProxyTicket shortens.
                m_strLoginURL = m_strCasRootURL + match.Value.Replace("<loginURL>", "").Replace("</loginURL>", "");
            }
            else
            {
                m_strLoginURL = string.Empty;
            }
        }

        #endregion Methods
    }
}
