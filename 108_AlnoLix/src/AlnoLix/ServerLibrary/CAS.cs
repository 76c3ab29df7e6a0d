/*
 * Runs a client-side CAS ticket exchange over HTTP. It scrapes the login form for the lt value and
 * session cookie, posts credentials to get a ticket from the redirect URL plus a CASTGC cookie,
 * then trades tickets through the proxy, proxyValidate and broker endpoints. The steps pass state
 * through the m_ fields, so the order matters: GetLogonTicket before GetTGT, m_PT before
 * GetPGTIOU, m_PGTIOU before GetPGT, and m_PGT before GetPT. The ServiceTicket property packs the
 * version and three ticket fields into one '~'-separated string, so a session can be rebuilt
 * later. Branches follow the settings' SecurityVersion and BrokerType.
 */
namespace AlnoLix.ServerLibrary
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Cache;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Web;

    /// <summary>
    /// Each instance carries one ticket chain in its fields. The public methods read and overwrite
    /// those fields in place rather than returning intermediate tickets.
    /// </summary>
    public class CAS
    {
        /// <summary>
        /// Supplies the CAS application address, the broker address, the security application name,
        /// SecurityVersion and BrokerType. Every request URL and every version branch is built from
        /// these settings.
        /// </summary>
        private AlnoLix.ServerAPI.Database.CASSettings m_Settings;
        /// <summary>
        /// Holds the lt value scraped by GetLogonTicket. Both GetTGT overloads post it back with
        /// the credentials.
        /// </summary>
        private string m_LT = string.Empty;
        /// <summary>
        /// The exact number of entries the two-argument Authenticate accepts: a type code first,
        /// then its value. Any other length makes that method return false without a request.
        /// </summary>
        public const int ADDITIONALPARAMETERSSIZE = 2;
        /// <summary>
        /// Sent as the service or targetService on login, proxy and proxyValidate calls.
        /// GetProxyTicket and Authenticate always leave m_PT holding a ticket for this value.
        /// </summary>
        public const string SERVICE = "SolviTix.Repository";
        /// <summary>
        /// Separates the four parts of ServiceTicket.
        /// </summary>
        private const char DELIMITER = '~';
        /// <summary>
        /// Name of the cookie GetTGT reads from the login response; its value becomes m_TGT.
        /// </summary>
        private const string CASTGC = "CASTGC";
        /// <summary>
        /// Name of the session cookie GetLogonTicket captures and TestConnection requires.
        /// </summary>
        private const string JSESSIONID = "JSESSIONID";
        public const string CASBROKER = "CasBroker";
        public const string TICKETRECEPTOR = "proxyTicketReceptor";
        public const string SECURITY22x = "Dorveren Security - 2.2.x";
        public const string SECURITY23x = "Dorveren Security 2.3.x -";
        /// <summary>
        /// Filled from the CASTGC cookie by GetTGT and used as the pgt argument by GetST.
        /// </summary>
        private string m_TGT = string.Empty;
        private string m_ST = string.Empty;
        private string m_PGTIOU = string.Empty;
        private string m_PGT = string.Empty;
        private string m_PT = string.Empty;
        /// <summary>
        /// A LogonType stored as an int. It is written first in ServiceTicket and decides what the
        /// Ticket branch of the two-argument Authenticate does after restoring the state.
        /// </summary>
        private int m_Version;
        /// <summary>
        /// Captured from the login page by GetLogonTicket. GetTGT adds it to its cookie container,
        /// which throws on null, so a login page without this cookie makes GetTGT fail.
        /// </summary>
        private System.Net.Cookie m_COCKIE_JSESSION;
        /// <summary>
        /// Stays null until a login response carries more than one cookie. After that it is resent
        /// on every later GetTGT call.
        /// </summary>
        private System.Net.Cookie m_COCKIE_CASTGC;

        /// <summary>
        /// Rebuilds a session from two strings. The settings string goes through
        /// CASSettings.Deserialize, and providerticket must be in the ServiceTicket form, because
        /// the setter splits it and parses its first part immediately.
        /// </summary>
        public CAS(string cassetting, string providerticket)
        {
            this.m_Settings = new AlnoLix.ServerAPI.Database.CASSettings();
            this.m_Settings.Deserialize(cassetting);
            this.ServiceTicket = providerticket;
        }

        /// <summary>
        /// Replaces the settings object wholesale and leaves all ticket fields untouched. Later
        /// requests use the new addresses with the old tickets.
        /// </summary>
        public void Initialize(AlnoLix.ServerAPI.Database.CASSettings settings)
        {
            this.m_Settings = settings;
        }

        /// <summary>
        /// Serializes and restores the session as "version~ST~PT~TGT". For example, version 1, m_ST
        /// "a", empty m_PT and m_TGT "b" give "1~a~~b". m_PGT, m_PGTIOU, m_LT and the cookies are
        /// not part of the string.
        /// </summary>
        public string ServiceTicket
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(Convert.ToString(this.m_Version));
                builder.Append('~');
                builder.Append(this.m_ST);
                builder.Append('~');
                builder.Append(this.m_PT);
                builder.Append('~');
                builder.Append(this.m_TGT);
                return builder.ToString();
            }
            set
            {
                // Needs at least four parts. Fewer raise IndexOutOfRangeException, a non-numeric
                // first part raises FormatException, and any parts after the fourth are ignored. A
                // ticket containing '~' would shift the fields.
                string[] strArray = value.Split(new char[] { '~' });
                int num = 0;
                this.m_Version = Convert.ToInt32(strArray[num++]);
                this.m_ST = strArray[num++];
                this.m_PT = strArray[num++];
                this.m_TGT = strArray[num++];
            }
        }

        /// <summary>
        /// Checks that the login page answers with a non-empty lt value and a JSESSIONID cookie.
        /// Otherwise it throws an exception whose message is the whole page body.
        /// </summary>
        internal void TestConnection()
        {
            try
            {
                string format = this.m_Settings.CasApplicationAddress + @"/login?service={0}";
                string requestUriString = string.Format(format, HttpUtility.UrlEncode(CAS.SERVICE));
                // ServicePointManager.CertificatePolicy is process-wide, so each request method
                // here resets it for every request the process makes afterwards.
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(requestUriString);
                CookieContainer container = new CookieContainer();
                request.CookieContainer = container;
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();
                            string str2 = "name=\"lt\" value=\"";
                            int startIndex = text.IndexOf(str2);
                            // Only a match past position 0 is moved past the marker. If the marker
                            // is missing, startIndex stays -1 and the IndexOf below throws
                            // ArgumentOutOfRangeException, which reaches the caller through the
                            // catch.
                            if (startIndex > 0)
                            {
                                startIndex += str2.Length;
                            }
                            int num2 = text.IndexOf("\"", startIndex);
                            string str3 = text.Substring(startIndex, num2 - startIndex);
                            if ((str3.Length <= 0) || (response.Cookies[CAS.JSESSIONID] == null))
                            {
                                throw new Exception(text);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Rethrows the same exception object without wrapping, unlike the ticket methods.
                throw exception;
            }
        }

        /// <summary>
        /// Only the TicketReceptor broker type is probed. For any other broker type this method
        /// returns without a request.
        /// </summary>
        internal void TestBrokerConnection()
        {
            if (this.m_Settings.BrokerType == AlnoLix.ServerAPI.Database.BrokerTypeEnum.TicketReceptor)
            {
                this.TestReceptorConnection();
            }
        }

        /// <summary>
        /// Calls the receptor's save endpoint without a pgtIou. A receptor that is reachable
        /// answers with a "missing pgtIou" error, so that error text counts as success. Any other
        /// body is thrown as the exception message.
        /// </summary>
        internal void TestReceptorConnection()
        {
            try
            {
                string format = this.m_Settings.CasBrokerAddress + @"/proxyTicketReceptor/save";
                // format is passed to string.Format with no arguments, so a brace in
                // CasBrokerAddress raises FormatException.
                string requestUriString = string.Format(format);
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(requestUriString);

                request.MaximumAutomaticRedirections = 10;

                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();

                            bool bReturn = false;
                            // IndexOf > 0 means a match starting at the very first character of
                            // the body does not count.
                            if (text.IndexOf("<pmcas:error>no pgtIou in query string</pmcas:error>") > 0)
                                bReturn = true;
                            // The second accepted form needs both the message text and the
                            // INVALID_REQUEST proxyFailure element in the same body.
                            if (text.IndexOf("No pgtiou in query string") > 0 && text.IndexOf("<cas:proxyFailure code='INVALID_REQUEST'>") > 0)
                                bReturn = true;

                            if (!bReturn)
                            {
                                throw new Exception(text);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Works like TestReceptorConnection, but probes the SaveProxyGrantingTicket command under
        /// CasSecurityApplicationName on the broker. This is the pgtUrl that GetPGTIOU uses for
        /// Security23x.
        /// </summary>
        internal void TestPMSecurityConnection()
        {
            try
            {
                string format = this.m_Settings.CasBrokerAddress + @"/" + m_Settings.CasSecurityApplicationName +@"/authentication?command=SaveProxyGrantingTicket";
                string requestUriString = string.Format(format);
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(requestUriString);

                request.MaximumAutomaticRedirections = 10;

                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();

                            bool bReturn = false;
                            if (text.IndexOf("<pmcas:error>no pgtIou in query string</pmcas:error>") > 0)
                                bReturn = true;
                            if (text.IndexOf("No pgtiou in query string") > 0 && text.IndexOf("<cas:proxyFailure code='INVALID_REQUEST'>") > 0)
                                bReturn = true;

                            if (!bReturn)
                            {
                                throw new Exception(text);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// First step of a password login. It fetches the login form, keeps its lt value in m_LT
        /// and the JSESSIONID cookie in m_COCKIE_JSESSION. It returns true whenever no exception
        /// occurs, and any failure is wrapped.
        /// </summary>
        private bool GetLogonTicket()
        {
            bool bResults = false;
            try
            {
                string format = this.m_Settings.CasApplicationAddress + @"/login?service={0}";
                string requestUriString = string.Format(format, HttpUtility.UrlEncode(CAS.SERVICE));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(requestUriString);
                CookieContainer container = new CookieContainer();
                request.CookieContainer = container;
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();
                            string str2 = "name=\"lt\" value=\"";
                            int startIndex = text.IndexOf(str2);
                            // Same scrape as TestConnection: a missing marker makes the IndexOf
                            // below throw, which ends up wrapped by the catch.
                            if (startIndex > 0)
                            {
                                startIndex += str2.Length;
                            }
                            int num2 = text.IndexOf("\"", startIndex);
                            string str3 = text.Substring(startIndex, num2 - startIndex);
                            m_LT = str3;
                            // May be null if the page set no such cookie; GetTGT then fails when
                            // adding it.
                            m_COCKIE_JSESSION = response.Cookies[JSESSIONID];
                            bResults = true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            return bResults;
        }

        /// <summary>
        /// Posts the credentials with m_LT and the session cookie, following up to 10 redirects. It
        /// returns true only if the final URL carries a ticket and the final response sets at most
        /// one cookie. When more than one cookie arrives, the CASTGC cookie is kept, its value goes
        /// to m_TGT, and the result is forced to false.
        /// </summary>
        private bool GetTGT(string username, string password)
        {
            bool bResults = false;
            try
            {

                string format = this.m_Settings.CasApplicationAddress + @"/login?service={0}";
                // The service parameter is an empty string here, unlike the GET in GetLogonTicket.
                string requestUriString = string.Format(format, HttpUtility.UrlEncode(string.Empty));
                byte[] content = Encoding.UTF8.GetBytes(string.Format("username={0}&password={1}&lt={2}&_eventId=submit", HttpUtility.UrlEncode(username), HttpUtility.UrlEncode(password), HttpUtility.UrlEncode(m_LT)));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(requestUriString);
                CookieContainer container = new CookieContainer();
                // CookieContainer.Add throws on a null cookie, so GetLogonTicket must have
                // captured JSESSIONID first.
                container.Add(m_COCKIE_JSESSION);
                if (m_COCKIE_CASTGC != null)
                    container.Add(m_COCKIE_CASTGC);
                request.CookieContainer = container;
                request.MaximumAutomaticRedirections = 10;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = content.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(content, 0, content.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();
                            // The ticket is taken from the URL the redirects ended on, not from
                            // the body. For example, "/app?ticket=abc" gives m_ST "abc". Only the
                            // text after the last "?ticket=" is kept, and any later query
                            // parameters stay attached.
                            string uri = response.ResponseUri.PathAndQuery;
                            string searchString = @"?ticket=";
                            int iStart = uri.LastIndexOf(searchString);
                            if (iStart > 0)
                            {
                                uri = uri.Substring(iStart + searchString.Length);
                                m_ST = uri;
                                bResults = true;
                            }
                            // If more than one cookie is present but none is named CASTGC,
                            // m_COCKIE_CASTGC is null and reading Value throws. The catch then
                            // wraps it.
                            if (response.Cookies.Count >1)
                            {
                                this.m_COCKIE_CASTGC = response.Cookies[CAS.CASTGC];
                                m_TGT = m_COCKIE_CASTGC.Value;
                                bResults = false;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            return bResults;
        }

        /// <summary>
        /// Same exchange as the two-argument GetTGT, except the login name is sent as tenant and
        /// username joined by ':'. Each part is URL-encoded separately: tenant "t1" and user "bob"
        /// post username=t1:bob.
        /// </summary>
        private bool GetTGT(string username, string password, string tenant)
        {
            bool bResults = false;
            try
            {

                string format = this.m_Settings.CasApplicationAddress + @"/login?service={0}";
                string requestUriString = string.Format(format, HttpUtility.UrlEncode(string.Empty));
                byte[] content = Encoding.UTF8.GetBytes(string.Format("username={0}:{1}&password={2}&lt={3}&_eventId=submit", HttpUtility.UrlEncode(tenant), HttpUtility.UrlEncode(username), HttpUtility.UrlEncode(password), HttpUtility.UrlEncode(m_LT)));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(requestUriString);
                CookieContainer container = new CookieContainer();
                container.Add(m_COCKIE_JSESSION);
                if (m_COCKIE_CASTGC != null)
                    container.Add(m_COCKIE_CASTGC);
                request.CookieContainer = container;
                request.MaximumAutomaticRedirections = 10;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = content.Length;
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(content, 0, content.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();
                            string uri = response.ResponseUri.PathAndQuery;
                            string searchString = @"?ticket=";
                            int iStart = uri.LastIndexOf(searchString);
                            if (iStart > 0)
                            {
                                uri = uri.Substring(iStart + searchString.Length);
                                m_ST = uri;
                                bResults = true;
                            }
                            if (response.Cookies.Count > 1)
                            {
                                this.m_COCKIE_CASTGC = response.Cookies[CAS.CASTGC];
                                m_TGT = m_COCKIE_CASTGC.Value;
                                bResults = false;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            return bResults;
        }

        /// <summary>
        /// Asks the proxy endpoint for a ticket for SERVICE, using m_TGT as the pgt. On success it
        /// overwrites m_ST. It returns false if the proxyTicket element is missing, starts at
        /// position 0, or closes before it opens.
        /// </summary>
        public bool GetST()
        {
            bool bResults = false;
            try
            {
                string format = this.m_Settings.CasApplicationAddress + @"/proxy?targetService={0}&pgt={1}";
                string requestUriString = string.Format(format, HttpUtility.UrlEncode(CAS.SERVICE), HttpUtility.UrlEncode(m_TGT));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(requestUriString);
                request.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();
                            string str2 = "<cas:proxyTicket>";
                            string str3 = "</cas:proxyTicket>";
                            int startIndex = text.IndexOf(str2);
                            int num3 = text.IndexOf(str3);
                            if (((startIndex > 0) && (num3 > 0)) && (startIndex < num3))
                            {
                                // The length excludes the opening tag. For example, with the tag
                                // at index 10, its 17 characters, and the closing tag at 31, this
                                // takes 4 characters starting at 27.
                                m_ST = text.Substring(startIndex + str2.Length, (num3 - startIndex) - str2.Length);
                                bResults = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            return bResults;
        }

        /// <summary>
        /// Same proxy call as GetST, but it uses m_PGT and the given service, and stores the result
        /// in m_PT instead of m_ST.
        /// </summary>
        private bool GetPT(string service)
        {
            bool bResults = false;
            try
            {
                string format = this.m_Settings.CasApplicationAddress + @"/proxy?targetService={0}&pgt={1}";
                string requestUriString = string.Format(format, HttpUtility.UrlEncode(service), HttpUtility.UrlEncode(m_PGT));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(requestUriString);
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();
                            string str2 = "<cas:proxyTicket>";
                            string str3 = "</cas:proxyTicket>";
                            int startIndex = text.IndexOf(str2);
                            int num3 = text.IndexOf(str3);
                            if (((startIndex > 0) && (num3 > 0)) && (startIndex < num3))
                            {
                                m_PT = text.Substring(startIndex + str2.Length, (num3 - startIndex) - str2.Length);
                                bResults = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            return bResults;
        }

        /// <summary>
        /// Returns a proxy ticket for service and leaves m_ST exactly as it was on entry, through
        /// the finally block. When m_PGT is still empty, it first builds one: it uses m_PT, or a
        /// ticket from GetST if m_PT is empty, as the ticket behind GetPGTIOU, then calls GetPGT.
        /// Any failure, including the method's own messages, reaches the caller wrapped in the CAS
        /// exception type.
        /// </summary>
        public string GetProxyTicket(string service)
        {
            string str = string.Empty;
            string m_ST_SAVED = m_ST;
            try
            {
                bool bGetPGT = true;
                if (m_PGT.Length <= 0)
                {
                    if (m_PT.Length <= 0)
                    {
                        if (GetST())
                        {
                            // GetPGTIOU validates m_PT, so a ticket obtained through GetST is
                            // copied there first.
                            m_PT = m_ST;
                        }
                        else
                        {
                            throw new Exception("Not able to receive a CAS Service Ticket");
                        }
                    }
                    bGetPGT = false;
                    if (GetPGTIOU(CAS.SERVICE))
                    {
                        bGetPGT = GetPGT();
                        if (!bGetPGT)
                        {
                            throw new Exception("Not able to receive a CAS Proxy Granting Ticket from CAS Broker");
                        }
                    }
                    else
                    {
                        throw new Exception("Not able to receive a CAS Proxy Granting Ticket IOU");
                    }
                }
                if (bGetPGT)
                {
                    if (GetPT(service))
                    {
                        str = m_PT;
                    }
                    else
                    {
                        throw new Exception("Not able to receive a CAS Proxy Ticket.");
                    }
                    // Fetches one more ticket for SERVICE so that m_PT, and therefore the
                    // ServiceTicket string, again holds a ticket for SERVICE rather than for the
                    // caller's service.
                    if (service != CAS.SERVICE)
                    {
                        GetPT(CAS.SERVICE);
                    }

                }

            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            finally
            {
                m_ST = m_ST_SAVED;
            }
            return str;
        }

        /// <summary>
        /// Password login. GetLogonTicket runs first, then the SecurityVersion branch. Because of
        /// the &amp;&amp; short-circuit, the version is checked before GetTGT is called, so exactly
        /// one version path contacts the server. m_Version becomes Password on every non-throwing
        /// return, even when the result is false.
        /// </summary>
        public bool Authenticate(string username, string password, string tenant)
        {
            bool bResults = false;
            try
            {
                if (GetLogonTicket())
                {
                    // Security23x path. The ticket from the login redirect is validated with a
                    // pgtUrl to get m_PGTIOU, and the PGT is fetched through the SOAP service. Two
                    // proxy tickets for SERVICE follow: the first ends in m_ST and the second in
                    // m_PT. Only the second GetPT decides the result.
                    if ((this.m_Settings.SecurityVersion == AlnoLix.ServerAPI.Database.SecurityVersionEnum.Security23x) && GetTGT(username, password, tenant))
                    {
                        m_PT = m_ST;
                        bResults = GetPGTIOU(CAS.SERVICE);
                        // Clearing both fields means a failed GetPGTIOU or GetPGT leaves no ticket
                        // from the login in the session.
                        m_ST = string.Empty;
                        m_PT = string.Empty;
                        if (bResults)
                        {
                            bResults = GetPGT();
                            if (bResults)
                            {
                                bResults = GetPT(CAS.SERVICE);
                                m_ST = m_PT;
                                bResults = GetPT(CAS.SERVICE);
                            }
                        }
                    }
                    // Security22x path. If GetTGT found a ticket in the redirect, that ticket is
                    // validated directly. If GetTGT returned false, for example because it stored
                    // a CASTGC cookie, the else branch uses m_TGT as the pgt to get a ticket
                    // through GetST. It validates that ticket and then fetches a fresh one into
                    // m_ST.
                    if ((this.m_Settings.SecurityVersion == AlnoLix.ServerAPI.Database.SecurityVersionEnum.Security22x) && GetTGT(username, password))
                    {
                        bResults = ValidateST();
                    }
                    else if ((this.m_Settings.SecurityVersion == AlnoLix.ServerAPI.Database.SecurityVersionEnum.Security22x) && GetST())
                    {
                        bResults = ValidateST();
                        if (bResults)
                        {
                            bResults = GetST();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            this.m_Version = (int) CAS.LogonType.Password;
            return bResults;
        }

        /// <summary>
        /// Login from an existing ticket. parameters[0] is an ADDITIONALPARAMETERTYPE code and
        /// parameters[1] is its value. Null arguments, a length other than 2, or an unknown code
        /// return false. A non-numeric code throws FormatException, which is wrapped.
        /// </summary>
        public bool Authenticate(string username, string[] parameters)
        {
            bool bResults = false;

            try
            {
                if ((username != null) && (parameters != null))
                {
                    if (parameters.Length == CAS.ADDITIONALPARAMETERSSIZE)
                    {
                        CAS.ADDITIONALPARAMETERTYPE ADDITIONALPARAMETERTYPE_ = (CAS.ADDITIONALPARAMETERTYPE) Convert.ToInt32(parameters[0]);
                        switch (ADDITIONALPARAMETERTYPE_)
                        {
                            // The given m_PT is exchanged for a PGT. A new ticket for SERVICE is
                            // then checked to belong to username, and after that it is replaced by
                            // another new one. m_Version becomes PT whether or not these steps
                            // succeed.
                            case CAS.ADDITIONALPARAMETERTYPE.PT:
                                m_PT = parameters[1];
                                bResults = GetPGTIOU(CAS.SERVICE);
                                if (bResults)
                                {
                                    bResults = GetPGT();
                                    if (bResults)
                                    {
                                        bResults = GetPT(CAS.SERVICE);

                                        if (bResults)
                                        {
                                            bResults = ValidatePT(username, CAS.SERVICE);
                                            bResults = bResults && GetPT(CAS.SERVICE);
                                        }
                                    }
                                }
                                m_Version = (int) CAS.LogonType.PT;
                                break;
                            case CAS.ADDITIONALPARAMETERTYPE.Ticket:
                                // Restores version and tickets from a string produced by the
                                // ServiceTicket getter. Only a Password session is revalidated
                                // against username and refreshed through GetST. A PT session is
                                // restored as-is, but the method returns false for it.
                                ServiceTicket = parameters[1];
                                switch ((CAS.LogonType) this.m_Version)
                                {
                                    case CAS.LogonType.Password:
                                        bResults = ValidateST(username);
                                        if (bResults)
                                        {
                                            bResults = GetST();
                                        }
                                        this.m_Version = (int) CAS.LogonType.Password;
                                        break;

                                    case CAS.LogonType.PT:
                                        break;
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }

            return bResults;
        }

        /// <summary>
        /// Validates m_ST for SERVICE. Success means "cas:authenticationSuccess" appears after the
        /// first character of the body; the user name is not checked.
        /// </summary>
        private bool ValidateST()
        {
            bool bResults = false;
            try
            {
                string format = this.m_Settings.CasApplicationAddress + @"/proxyValidate?ticket={0}&service={1}";
                string requestUriString = string.Format(format, HttpUtility.UrlEncode(m_ST), HttpUtility.UrlEncode(CAS.SERVICE));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(requestUriString);
                request.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();
                            bResults = text.IndexOf("cas:authenticationSuccess") > 0;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            return bResults;
        }

        /// <summary>
        /// Like ValidateST, but checks m_PT against the given service.
        /// </summary>
        private bool ValidatePT(string service)
        {
            bool bResults = false;
            try
            {
                string format = this.m_Settings.CasApplicationAddress + @"/proxyValidate?ticket={0}&service={1}";
                string requestUriString = string.Format(format, HttpUtility.UrlEncode(m_PT), HttpUtility.UrlEncode(service));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUriString);
                request.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();
                            bResults = text.IndexOf("cas:authenticationSuccess") > 0;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            return bResults;
        }

        /// <summary>
        /// Checks success as ValidateST does, and also requires the exact text
        /// "&lt;cas:user&gt;username&lt;/cas:user&gt;" in the body. The match is case-sensitive,
        /// and username is inserted without escaping.
        /// </summary>
        private bool ValidateST(string username)
        {
            bool bResults = false;
            try
            {
                string format = this.m_Settings.CasApplicationAddress + @"/proxyValidate?ticket={0}&service={1}";
                string requestUriString = string.Format(format, HttpUtility.UrlEncode(m_ST), HttpUtility.UrlEncode(CAS.SERVICE));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(requestUriString);
                CookieContainer container = new CookieContainer();
                request.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();
                            bResults = (text.IndexOf("cas:authenticationSuccess") > 0) && (text.IndexOf(string.Format("<cas:user>{0}</cas:user>",username)) > 0);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            return bResults;
        }

        /// <summary>
        /// The m_PT counterpart of ValidateST(username), checked against the given service.
        /// </summary>
        private bool ValidatePT(string username,string service)
        {
            bool bResults = false;
            try
            {
                string format = this.m_Settings.CasApplicationAddress + @"/proxyValidate?ticket={0}&service={1}";
                string requestUriString = string.Format(format, HttpUtility.UrlEncode(m_PT), HttpUtility.UrlEncode(service));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUriString);
                CookieContainer container = new CookieContainer();
                request.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string text = reader.ReadToEnd();
                            bResults = (text.IndexOf("cas:authenticationSuccess") > 0) && (text.IndexOf(string.Format("<cas:user>{0}</cas:user>", username)) > 0);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            return bResults;
        }

        /// <summary>
        /// Validates m_PT for service with a pgtUrl, and stores the proxyGrantingTicket value
        /// returned by the validation (the IOU) in m_PGTIOU. The pgtUrl is the broker's receptor
        /// for Security22x and the security application's SaveProxyGrantingTicket command for
        /// Security23x.
        /// </summary>
        private bool GetPGTIOU(string service)
        {
            bool bResults = false;
            try
            {
                string format = string.Empty;
                if (this.m_Settings.SecurityVersion == AlnoLix.ServerAPI.Database.SecurityVersionEnum.Security22x)
                {
                    format = this.m_Settings.CasApplicationAddress + @"/proxyValidate?ticket={0}&service={1}&pgtUrl={2}/" + "proxyTicketReceptor/save";
                }
                if (this.m_Settings.SecurityVersion == AlnoLix.ServerAPI.Database.SecurityVersionEnum.Security23x)
                {
                    format = this.m_Settings.CasApplicationAddress + @"/proxyValidate?ticket={0}&service={1}&pgtUrl={2}/"+ m_Settings.CasSecurityApplicationName + @"/authentication?command=SaveProxyGrantingTicket";
                }
                // Only CasBrokerAddress is URL-encoded into {2}; the path suffix after it is left
                // unencoded. For any other SecurityVersion, format stays empty, so
                // WebRequest.Create fails and the error surfaces wrapped.
                string requestUriString = string.Format(format, HttpUtility.UrlEncode(m_PT), HttpUtility.UrlEncode(service), HttpUtility.UrlEncode(m_Settings.CasBrokerAddress));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(requestUriString);
                request.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string str2 = "<cas:proxyGrantingTicket>";
                            string str3 = "</cas:proxyGrantingTicket>";
                            string text = reader.ReadToEnd();
                            int startIndex = text.IndexOf(str2);
                            int num3 = text.IndexOf(str3);
                            if (((startIndex > 0) && (num3 > 0)) && (startIndex < num3))
                            {
                                m_PGTIOU = text.Substring(startIndex + str2.Length, (num3 - startIndex) - str2.Length);
                                bResults = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            return bResults;
        }

        /// <summary>
        /// Turns m_PGTIOU into m_PGT. For Security23x this goes through the SOAP SecurityService
        /// built from the settings, and any non-empty reply counts as success. For Security22x the
        /// broker's retrieve endpoint is called and the ticket is cut out of the reply.
        /// </summary>
        private bool GetPGT()
        {
            bool bResults = false;
            try
            {
                if (m_Settings.SecurityVersion == AlnoLix.ServerAPI.Database.SecurityVersionEnum.Security23x)
                {
                    // Cleared first so a failed SOAP call does not leave the previous PGT in
                    // place.
                    m_PGT = string.Empty;

                    Torvodex.Dorveren.Security.SecurityService soapClient = new Torvodex.Dorveren.Security.SecurityService(m_Settings);

                    m_PGT = soapClient.GetProxyGrantingTicket(m_PGTIOU);

                    bResults = m_PGT.Length > 0;
                }
                if (this.m_Settings.SecurityVersion == AlnoLix.ServerAPI.Database.SecurityVersionEnum.Security22x)
                {
                    string format = string.Empty;
                    format = this.m_Settings.CasBrokerAddress + @"/proxyTicketReceptor/retrieve?pgtIou={0}";
                    string requestUriString = string.Format(format, HttpUtility.UrlEncode(m_PGTIOU));
                    ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUriString);
                    request.MaximumAutomaticRedirections = 10;
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                string str2 = string.Empty;
                                string str3 = string.Empty;
                                // The TicketReceptor broker wraps the ticket in its own PGT
                                // element. Any other broker type is expected to return the
                                // standard proxySuccess and proxyGrantingTicket pair.
                                if (this.m_Settings.BrokerType == AlnoLix.ServerAPI.Database.BrokerTypeEnum.TicketReceptor)
                                {
                                    str2 = "<SolviTixBsaCas><PGT>";
                                    str3 = "</PGT></SolviTixBsaCas>";
                                }
                                else
                                {
                                    str2 = "<cas:proxySuccess><cas:proxyGrantingTicket>";
                                    str3 = "</cas:proxyGrantingTicket></cas:proxySuccess>";
                                }
                                string text = reader.ReadToEnd();
                                // Both markers span two adjacent elements, so newlines and tabs
                                // are stripped to let a pretty-printed reply match. Spaces and
                                // carriage returns are left in place.
                                text = text.Replace("\n", string.Empty);
                                text = text.Replace("\t", string.Empty);
                                int startIndex = text.IndexOf(str2);
                                int num3 = text.IndexOf(str3);
                                // Unlike the other parsers, a marker at position 0 is accepted
                                // here, so a reply that starts with the opening marker still
                                // succeeds.
                                if (((startIndex >= 0) && (num3 > 0)) && (startIndex < num3))
                                {

                                    m_PGT = text.Substring(startIndex + str2.Length, (num3 - startIndex) - str2.Length);
                                    bResults = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw new global::ZalneZa.Repository.Sso.DWCoreDorverenCASException(exc);
            }
            return bResults;
        }

        /// <summary>
        /// Installed as the process-wide certificate policy before every request in this class.
        /// </summary>
        internal class AcceptAllCertificatePolicy : ICertificatePolicy
        {
            public bool CheckValidationResult(ServicePoint sPoint, X509Certificate cert, WebRequest wRequest, int certProb)
            {
                // Returns true only when certProb is zero, meaning no certificate problem was
                // reported. Any nonzero problem code rejects the certificate.
                return certProb == 0;
            }
        }

        /// <summary>
        /// Codes read from parameters[0] of the two-argument Authenticate: 1 passes a ticket for
        /// the PGT exchange, 2 passes a saved ServiceTicket string.
        /// </summary>
        public enum ADDITIONALPARAMETERTYPE
        {
            PT = 1,
            Ticket = 2
        }

        /// <summary>
        /// Stored as an int in m_Version and serialized first in ServiceTicket. For example, a
        /// string starting "1~" restores a Password session, and "2~" restores a PT session.
        /// </summary>
        private enum LogonType
        {
            Unknown,
            Password,
            PT
        }
    }
}
