/*
 * Logs a user on to a CAS server over HTTP and obtains the chain of tickets that follows. A login
 * ticket is scraped from the login form, and posting credentials yields a service ticket and a
 * ticket-granting cookie. A validation call with a callback URL yields a proxy-granting ticket
 * IOU, which is exchanged for the proxy-granting ticket, which in turn is traded for proxy tickets
 * for target services. Every step reads and writes the shared ticket fields and cookies, so order
 * matters: GetLogonTicket before GetTGT, GetPGTIOU before GetPGT, and GetPGT before GetPT.
 * Responses are parsed by substring search between fixed markers, not by an XML parser. The
 * ServiceTicket property packs version, ST, PT and TGT into one '~'-joined string, which the
 * constructor parses back.
 */
using System;
using System.Text;

using System.Net;
using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using Torvodex.Dorveren.Security;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Repository.Sso;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Each instance holds one chain of tickets in plain fields with no locking, so every request
    /// method overwrites state that the next one reads; one instance should drive one sequence of
    /// calls at a time.
    /// </summary>
    public class CAS
    {
        /// <summary>
        /// Authenticate(username, parameters) accepts only arrays of exactly this length: element 0
        /// is the numeric type code and element 1 the ticket value.
        /// </summary>
        public const int ADDITIONALPARAMETERSSIZE = 2;
        /// <summary>
        /// Sent as the service or targetService parameter in login, proxy and validate calls;
        /// GetProxyTicket compares the requested service against it to decide whether m_PT must be
        /// fetched again.
        /// </summary>
        public const string SERVICE = "SolviTix.Repository";
        /// <summary>
        /// Separates the four fields of ServiceTicket; a field that itself contains '~' would shift
        /// every later field on parsing.
        /// </summary>
        const char DELIMITER = '~';
        /// <summary>
        /// Cookie read from the response to a credentials post; its value becomes m_TGT, which
        /// GetST sends as the pgt parameter.
        /// </summary>
        const string CASTGC = "CASTGC";
        /// <summary>
        /// Session cookie from the login page; it is replayed on the credentials post so the server
        /// pairs the post with the lt value it issued.
        /// </summary>
        const string JSESSIONID = "JSESSIONID";
        public const string CASBROKER = "CasBroker";
        /// <summary>
        /// Path segment on the broker address for the save callback and the retrieve call used in
        /// 2.3.x mode.
        /// </summary>
        public const string TICKETRECEPTOR = "proxyTicketReceptor";
        public const string SECURITY22x = "Dorveren Security - 2.2.x";
        public const string SECURITY23x = "Dorveren Security 2.3.x -";
        
        /// <summary>
        /// parameters[0] is parsed as an int and cast to this enum: 1 is PT and 2 is Ticket,
        /// because Ticket follows PT implicitly; any other number matches no case and Authenticate
        /// returns false.
        /// </summary>
        public enum ADDITIONALPARAMETERTYPE
        {
            PT = 1,
            Ticket
        }

        /// <summary>
        /// Supplies server and broker addresses, security version, broker type and the security
        /// application name; Initialize replaces it wholesale.
        /// </summary>
        private CASSettings m_Settings;
        /// <summary>
        /// Holds a LogonType as an int (0 Unknown, 1 Password, 2 PT) and is the first field
        /// serialized by ServiceTicket, so a restored ticket string decides which branch
        /// Authenticate takes.
        /// </summary>
        private int m_Version;
        /// <summary>
        /// Login ticket scraped from the form by GetLogonTicket and posted back with the
        /// credentials.
        /// </summary>
        private string m_LT = string.Empty;
        /// <summary>
        /// Value of the CASTGC cookie; GetST passes it as the pgt query parameter.
        /// </summary>
        private string m_TGT = string.Empty;
        /// <summary>
        /// Current service ticket; GetProxyTicket saves it and restores it afterwards because GetST
        /// overwrites it.
        /// </summary>
        private string m_ST = string.Empty;
        /// <summary>
        /// IOU returned by proxyValidate; GetPGT exchanges it for m_PGT.
        /// </summary>
        private string m_PGTIOU = string.Empty;
        /// <summary>
        /// Proxy-granting ticket; while it is empty, GetProxyTicket runs the full bootstrap before
        /// asking for a proxy ticket.
        /// </summary>
        private string m_PGT = string.Empty;
        /// <summary>
        /// Ticket sent to proxyValidate by GetPGTIOU and ValidatePT, and overwritten with each
        /// result of GetPT.
        /// </summary>
        private string m_PT = string.Empty;
        /// <summary>
        /// Set by GetLogonTicket; both GetTGT overloads add it to their cookie container, so
        /// GetLogonTicket must run first.
        /// </summary>
        private Cookie m_COCKIE_JSESSION;
        /// <summary>
        /// Kept from an earlier credentials post and replayed on the next one when present.
        /// </summary>
        private Cookie m_COCKIE_CASTGC;

        /// <summary>
        /// Values 0, 1 and 2 are stored in m_Version and read back after ServiceTicket is parsed.
        /// </summary>
        private enum LogonType { Unknown, Password, PT };
        /// <summary>
        /// Installed process-wide on ServicePointManager before every request here; it accepts a
        /// certificate only when the reported problem code is zero.
        /// </summary>
        internal class AcceptAllCertificatePolicy : ICertificatePolicy
        {
            public AcceptAllCertificatePolicy()
            {
            }

            public bool CheckValidationResult(ServicePoint sPoint,
               X509Certificate cert,
               WebRequest wRequest, int certProb)
            {
                // certProb is the problem code handed in by the framework; any nonzero value
                // rejects the certificate.
                return certProb == 0;
            }
        }

        /// <summary>
        /// Example: providerticket "1~ST-a~PT-b~TGC-c" gives version 1 (Password), m_ST "ST-a",
        /// m_PT "PT-b" and m_TGT "TGC-c". A string with fewer than four fields, or a non-numeric
        /// first field, makes the setter throw before the object exists.
        /// </summary>
        public CAS(string cassetting, string providerticket)
        {
            m_Settings = new CASSettings();
            m_Settings.Deserialize(cassetting);
            this.ServiceTicket = providerticket;
        }

        /// <summary>
        /// Swaps only the settings; the ticket fields and cookies keep their current values.
        /// </summary>
        public void Initialize(CASSettings settings)
        {
            m_Settings = settings;
        }

        public string ServiceTicket
        {
            set
            {
                // Fewer than four parts throws IndexOutOfRangeException and extra parts are
                // ignored; a non-numeric first part throws FormatException from Convert.ToInt32.
                string[] values = value.Split(DELIMITER);
                int k = 0;
                m_Version = Convert.ToInt32(values[k++]);
                m_ST = values[k++];
                m_PT = values[k++];
                m_TGT = values[k++];
            }
            get
            {
                // Writes the same four fields in the order the setter reads them, so a get
                // followed by a set round-trips as long as no field contains '~'; a fresh instance
                // with empty fields yields "0~~~".
                StringBuilder builder = new StringBuilder();
                builder.Append(m_Version.ToString());
                builder.Append(DELIMITER);
                builder.Append(m_ST);
                builder.Append(DELIMITER);
                builder.Append(m_PT);
                builder.Append(DELIMITER);
                builder.Append(m_TGT);
                return builder.ToString();
            }
        }
        /// <summary>
        /// Fetches the login page and throws with the page body as message unless an lt value and a
        /// JSESSIONID cookie both come back; no fields are changed.
        /// </summary>
        internal void TestConnection()
        {
            // Logon to CAS

            try
            {
                string url = m_Settings.CasApplicationAddress + "/login?service={0}";

                string location = string.Format(url, HttpUtility.UrlEncode(SERVICE));
               
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                // HttpWebResponse.Cookies is populated only when the request has a
                // CookieContainer, so without this line the JSESSIONID check would always fail.
                CookieContainer container = new CookieContainer();
                request.CookieContainer = container;
                
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string data = reader.ReadToEnd();
                            string find = "name=\"lt\" value=\"";

                            // When the marker is absent, start stays -1 and the IndexOf call below
                            // throws ArgumentOutOfRangeException, which then reaches the caller
                            // through the catch.
                            int start = data.IndexOf(find);

                            if (start > 0)
                            {
                                start += find.Length;
                            }

                            int end = data.IndexOf("\"", start);
                            // Takes the text up to the next double quote; for a form containing
                            // name="lt" value="LT-7" this yields LT-7.
                            string lt = data.Substring(start, end - start);

                            if ((lt.Length <= 0) || (response.Cookies[JSESSIONID] == null))
                            {
                                throw new Exception(data);
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                // Rethrows the caught exception unwrapped, so callers see its original type.
                throw e;
            }
        }
  
		internal void TestBrokerConnection()
		{
			// Only the CasBroker broker type has a receptor to probe; for other types the method
			// returns without sending any request.
			if (m_Settings.BrokerType == BrokerTypeEnum.CasBroker)
			{
				TestReceptorConnection();
			}
		}

        /// <summary>
        /// Calls the receptor's save endpoint with no pgtIou. A working receptor answers with an
        /// error about the missing pgtIou, in either of the two accepted wordings, and that answer
        /// counts as success; any other body is thrown as the exception message.
        /// </summary>
        internal void TestReceptorConnection()
        {
            try
            {
                string url = m_Settings.CasBrokerAddress
                    + "/proxyTicketReceptor/save";

                string location = string.Format(url);

                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                request.MaximumAutomaticRedirections = 10;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string data = reader.ReadToEnd();
                            bool flag = false;
                            if (data.IndexOf("<pmcas:error>no pgtIou in query string</pmcas:error>") > 0)
                            {
                                flag = true;
                            }
                            if (data.IndexOf("No pgtiou in query string") > 0 && data.IndexOf("<cas:proxyFailure code='INVALID_REQUEST'>") > 0)
                            {
                                flag = true;
                            }

                            if (flag == false)
                            {
                                throw new Exception(data);
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same probe as TestReceptorConnection, aimed at the SaveProxyGrantingTicket command of
        /// the security application, which is the callback GetPGTIOU registers in 2.2.x mode.
        /// </summary>
        internal void TestPMSecurityConnection()
        {
            try
            {
                string url = m_Settings.CasBrokerAddress + @"/" + m_Settings.CasSecurityApplicationName + @"/authentication?command=SaveProxyGrantingTicket";

                string location = string.Format(url);

                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                request.MaximumAutomaticRedirections = 10;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string data = reader.ReadToEnd();
                            bool flag = false;
                            if (data.IndexOf("<pmcas:error>no pgtIou in query string</pmcas:error>") > 0)
                            {
                                flag = true;
                            }
                            if (data.IndexOf("No pgtiou in query string") > 0 && data.IndexOf("<cas:proxyFailure code='INVALID_REQUEST'>") > 0)
                            {
                                flag = true;
                            }

                            if (flag == false)
                            {
                                throw new Exception(data);
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Performs the same login page fetch as TestConnection but stores lt and the JSESSIONID
        /// cookie for GetTGT. It returns true whenever no exception occurs, even when the cookie is
        /// absent, in which case m_COCKIE_JSESSION becomes null.
        /// </summary>
        private bool GetLogonTicket()
        {
            // Logon to CAS
            bool f = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/login?service={0}";

                string location = string.Format(url, HttpUtility.UrlEncode(SERVICE));
               
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                CookieContainer container = new CookieContainer();
                request.CookieContainer = container;
                
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string data = reader.ReadToEnd();
                            string find = "name=\"lt\" value=\"";

                            int start = data.IndexOf(find);

                            if (start > 0)
                            {
                                start += find.Length;
                            }

                            int end = data.IndexOf("\"", start);
                            string lt = data.Substring(start, end - start);

                            m_LT = lt;
                            m_COCKIE_JSESSION = response.Cookies[JSESSIONID];
                            f = true;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                // Network and parsing errors reach callers wrapped in the CAS exception type.
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }

        /// <summary>
        /// Posts the credentials together with lt, following up to 10 redirects, and takes the
        /// service ticket from the final URL. The result is true only when a ticket is found and at
        /// most one cookie comes back; when more cookies arrive, the CASTGC cookie is stored and
        /// false is returned, which sends the 2.3.x path of Authenticate on to GetST with m_TGT.
        /// </summary>
        private bool GetTGT(string username, string password)
        {
            // Logon to CAS
            bool f = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/login?service={0}";
                string body = "username={0}&password={1}&lt={2}&_eventId=submit";

                // The service parameter is encoded from an empty string, so the URL ends in
                // "service=".
                string location = string.Format(url, HttpUtility.UrlEncode(string.Empty));
                // Each value is form-encoded: username "a b", password "p&q" and lt "LT-1" give
                // "username=a+b&password=p%26q&lt=LT-1&_eventId=submit".
                byte[] content = Encoding.UTF8.GetBytes(string.Format
                    (body
                    , HttpUtility.UrlEncode(username)
                    , HttpUtility.UrlEncode(password)
                    , HttpUtility.UrlEncode(m_LT)));
               
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                CookieContainer container = new CookieContainer();
                container.Add(m_COCKIE_JSESSION);

                if (m_COCKIE_CASTGC != null)
                {
                    container.Add(m_COCKIE_CASTGC);
                }

                request.CookieContainer = container;
                request.MaximumAutomaticRedirections = 10;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                // The length is the UTF-8 byte count, which differs from the character count when
                // the credentials contain non-ASCII characters.
                request.ContentLength = content.Length;

                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(content, 0, content.Length);
                }

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            reader.ReadToEnd();
                            // ResponseUri is the address after redirects, so "/app?ticket=ST-5"
                            // yields "ST-5"; LastIndexOf picks the final occurrence, and
                            // everything after the marker, including any later parameters, goes
                            // into m_ST.
                            string location2 = response.ResponseUri.PathAndQuery;
                            string find = "?ticket=";
                            int result = location2.LastIndexOf(find);

                            if (result > 0)
                            {
                                location2 = location2.Substring(result + find.Length);
                                m_ST = location2;
                                f = true;
                            }

                            if (response.Cookies.Count > 1)
                            {
                                // If the response has several cookies but none named CASTGC, the
                                // indexer gives null and reading Value throws, which is wrapped
                                // below.
                                m_COCKIE_CASTGC = response.Cookies[CASTGC];
                                m_TGT = m_COCKIE_CASTGC.Value;
                                f = false;
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }       
        
        /// <summary>
        /// Variant used by the 2.2.x path that prefixes the tenant to the username, so tenant "t1"
        /// and user "bob" post "username=t1:bob". Unlike the two-argument overload, receiving the
        /// CASTGC cookie does not change the result.
        /// </summary>
        private bool GetTGT(string username, string password, string tenant)
        {
            // Logon to CAS
            bool f = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/login?service={0}";
                string body = "username={0}:{1}&password={2}&lt={3}&_eventId=submit";

                string location = string.Format(url, HttpUtility.UrlEncode(string.Empty));
                byte[] content = Encoding.UTF8.GetBytes(string.Format
                    (body
                    , HttpUtility.UrlEncode(tenant)
                    , HttpUtility.UrlEncode(username)
                    , HttpUtility.UrlEncode(password)
                    , HttpUtility.UrlEncode(m_LT)));
               
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                CookieContainer container = new CookieContainer();
                container.Add(m_COCKIE_JSESSION);

                if (m_COCKIE_CASTGC != null)
                {
                    container.Add(m_COCKIE_CASTGC);
                }

                request.CookieContainer = container;
                request.MaximumAutomaticRedirections = 10;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = content.Length;

                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(content, 0, content.Length);
                }

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            reader.ReadToEnd();
                            string location2 = response.ResponseUri.PathAndQuery;
                            string find = "?ticket=";
                            int result = location2.LastIndexOf(find);

                            if (result > 0)
                            {
                                location2 = location2.Substring(result + find.Length);
                                m_ST = location2;
                                f = true;
                            }

                            if (response.Cookies.Count > 1)
                            {
                                m_COCKIE_CASTGC = response.Cookies[CASTGC];
                                m_TGT = m_COCKIE_CASTGC.Value;
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }

        /// <summary>
        /// Requests a ticket for SERVICE from /proxy using m_TGT as the pgt and stores it in m_ST.
        /// It returns false when the markers are missing, out of order, or the opening marker sits
        /// at index 0.
        /// </summary>
        public bool GetST()
        {
            bool f = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/proxy?targetService={0}&pgt={1}";

                string location = string.Format(url, HttpUtility.UrlEncode(SERVICE), HttpUtility.UrlEncode(m_TGT));
               
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                request.MaximumAutomaticRedirections = 10;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string data = reader.ReadToEnd();

                            string find1 = "<cas:proxyTicket>";
                            string find2 = "</cas:proxyTicket>";

                            int index1 = data.IndexOf(find1);
                            int index2 = data.IndexOf(find2);
                            // Example: for "<x><cas:proxyTicket>PT-9</cas:proxyTicket>", index1 is
                            // 3 and index2 is 24, so the substring starts at 3+17=20 with length
                            // 24-3-17=4 and gives "PT-9".
                            if (index1 > 0 && index2 > 0 && index1 < index2)
                            {
                                m_ST = data.Substring(index1 + find1.Length, index2 - index1 - find1.Length);
                                f = true;
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }

        /// <summary>
        /// Same exchange as GetST but uses m_PGT and the given service, and writes m_PT; m_PGT must
        /// already come from GetPGT.
        /// </summary>
        private bool GetPT(string service)
        {
            bool f = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/proxy?targetService={0}&pgt={1}";

                string location = string.Format(url, HttpUtility.UrlEncode(service), HttpUtility.UrlEncode(m_PGT));
               
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string data = reader.ReadToEnd();

                            string find1 = "<cas:proxyTicket>";
                            string find2 = "</cas:proxyTicket>";

                            int index1 = data.IndexOf(find1);
                            int index2 = data.IndexOf(find2);
                            if (index1 > 0 && index2 > 0 && index1 < index2)
                            {
                                m_PT = data.Substring(index1 + find1.Length, index2 - index1 - find1.Length);
                                f = true;
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }

        /// <summary>
        /// Returns a proxy ticket for the given service. On the first call it bootstraps: if m_PT
        /// is empty it is filled from GetST, then exchanged for an IOU and a PGT. Once m_PGT is
        /// set, later calls go straight to GetPT. m_ST is saved and restored because GetST
        /// overwrites it.
        /// </summary>
        public string GetProxyTicket(string service)
        {
            string result = string.Empty;
            string tmp = m_ST;

            try
            {
                // Get PT
                bool result2 = true;

                if (m_PGT.Length <= 0)
                {
                    if (m_PT.Length <= 0)
                    {
                        if (GetST() == true)
                        {
                            // GetPGTIOU validates m_PT, so the freshly obtained service ticket is
                            // copied there.
                            m_PT = m_ST;
                        }
                        else
                        {
                            throw new Exception("Not able to receive a CAS Service Ticket");
                        }
                    }

                    // Reset so that GetPT below runs only after GetPGT has succeeded.
                    result2 = false;

                    if (GetPGTIOU(CAS.SERVICE) == true)
                    {
                        result2 = GetPGT();

                        if (result2 == false)
                        {
                            throw new Exception("Not able to receive a CAS Proxy Granting Ticket from CAS Broker");
                        }
                    }
                    else
                    {
                        throw new Exception("Not able to receive a CAS Proxy Granting Ticket IOU");
                    }
                }

                // Still true here only when m_PGT was already set, or when the bootstrap above
                // succeeded.
                if (result2 == true)
                {
                    if (GetPT(service))
                    {
                        result = m_PT;
                    }
                    else
                    {
                        throw new Exception("Not able to receive a CAS Proxy Ticket.");
                    }
                    // The result already holds the other service's ticket; m_PT is fetched again
                    // for SERVICE so the stored m_PT, and with it ServiceTicket, refers to
                    // SERVICE. The return value of this second call is ignored.
                    if (service != CAS.SERVICE)
                    {
                        GetPT(CAS.SERVICE);
                    }
                }
            }
            catch (Exception e)
            {
                // The explicit exceptions above and those already wrapped by the helper methods
                // are both wrapped again here.
                throw new DWCoreDorverenCASException(e);
            }
            finally
            {
                // Restore back.
                m_ST = tmp;
            }

            return result;
        }
        
        /// <summary>
        /// Fetches the login ticket, then follows the flow chosen by the configured security
        /// version. If the version matches neither case, the result stays false. m_Version is set
        /// to Password afterwards even when the result is false, but not when an exception escapes.
        /// </summary>
        public bool Authenticate(string username, string password, string tenant)
        {
            bool f = false;

            try
            {
                if (GetLogonTicket() == true)
                {
                    if (m_Settings.SecurityVersion == SecurityVersionEnum.Security22x)
                    {
                        // 2.2.x: the service ticket from the tenant post stands in for a PT to get
                        // the IOU, then ST and PT are cleared. After GetPGT, two proxy tickets for
                        // SERVICE are fetched; the first ends in m_ST and the second in m_PT, and
                        // the result reflects only the second.
                        if (GetTGT(username, password, tenant) == true)
                        {
                            m_PT = m_ST;
                            f = GetPGTIOU(CAS.SERVICE);

                            m_ST = string.Empty;
                            m_PT = string.Empty;
                            if (f == true)
                            {
                                f = GetPGT();

                                if (f == true)
                                {
                                    f = GetPT(CAS.SERVICE);
                                    m_ST = m_PT;
                                    f = GetPT(CAS.SERVICE);
                                }
                            }
                        }
                    }
                    
                    if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                    {
                        // 2.3.x: a ticket taken straight from the redirect is validated. Otherwise
                        // GetST uses the CASTGC value to get one, validates it, and then fetches a
                        // fresh one, because CAS service tickets are single-use.
                        if (GetTGT(username, password) == true)
                        {
                            f = ValidateST();
                        }
                        else
                        {
                            if (GetST() == true)
                            {
                                f = ValidateST();

                                if (f == true)
                                {
                                    f = GetST();
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            m_Version = (int)LogonType.Password;

            return f;
        }

        /// <summary>
        /// Signs on with an existing ticket instead of a password. A PT is exchanged for an IOU and
        /// a PGT, after which a proxy ticket is fetched, validated against the username and
        /// replaced with a fresh one. A Ticket restores serialized state; only a Password-type
        /// state is validated again and refreshed. PT and Unknown states return false.
        /// </summary>
        public bool Authenticate(string username, string[] parameters)
        {
            bool f = false;
            try
            {
                if (username != null && parameters != null && parameters.Length == CAS.ADDITIONALPARAMETERSSIZE)
                {
                    // A non-numeric type code throws FormatException, which is wrapped below.
                    ADDITIONALPARAMETERTYPE type = (CAS.ADDITIONALPARAMETERTYPE)Convert.ToInt32(parameters[0]);

                    switch (type)
                    {
                        case ADDITIONALPARAMETERTYPE.PT:
                            m_PT = parameters[1];
                            f = GetPGTIOU(CAS.SERVICE);
                            if (f == true)
                            {
                                f = GetPGT();
                                if (f == true)
                                {
                                    f = GetPT(SERVICE);
                                    if (f == true)
                                    {
                                        f = ValidatePT(username, CAS.SERVICE);
                                        if (f == true)
                                        {
                                            f = GetPT(SERVICE);
                                        }
                                    }
                                }
                            }
                            // Recorded as PT whether or not the chain above succeeded.
                            m_Version = (int)LogonType.PT;
                            break;
                        case ADDITIONALPARAMETERTYPE.Ticket:
                            // Overwrites m_Version, m_ST, m_PT and m_TGT; for example
                            // "1~ST-3~~TGC-4" selects the Password branch and validates ST-3.
                            ServiceTicket = parameters[1];
                            if ((LogonType)m_Version != LogonType.Unknown)
                            {
                                if ((LogonType)m_Version == LogonType.Password)
                                {
                                    f = ValidateST(username);
                                    if (f == true)
                                    {
                                        f = GetST();
                                    }
                                    m_Version = (int)LogonType.Password;
                                }
                            }
                            break;
                    }
                }

            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }  

        /// <summary>
        /// Validates m_ST against SERVICE at /proxyValidate; success means the response contains
        /// authenticationSuccess at an index above 0, and the user name is not checked.
        /// </summary>
        private bool ValidateST()
        {
            bool f = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/proxyValidate?ticket={0}&service={1}";

                string location = string.Format(url, HttpUtility.UrlEncode(m_ST), HttpUtility.UrlEncode(SERVICE));
               
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                request.MaximumAutomaticRedirections = 10;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string data = reader.ReadToEnd();
                            f = data.IndexOf("cas:authenticationSuccess") > 0;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }

        private bool ValidatePT(string service)
        {
            bool f = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/proxyValidate?ticket={0}&service={1}";

                string location = string.Format(url, HttpUtility.UrlEncode(m_PT), HttpUtility.UrlEncode(service));
               
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                request.MaximumAutomaticRedirections = 10;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string data = reader.ReadToEnd();
                            f = data.IndexOf("cas:authenticationSuccess") > 0;
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }

        /// <summary>
        /// Like ValidateST but also requires the literal text
        /// &lt;cas:user&gt;username&lt;/cas:user&gt;, so the match is exact and case-sensitive, and
        /// the username is inserted without escaping.
        /// </summary>
        private bool ValidateST(string username)
        {
            bool f = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/proxyValidate?ticket={0}&service={1}";

                string location = string.Format(url, HttpUtility.UrlEncode(m_ST), HttpUtility.UrlEncode(SERVICE));
               
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                CookieContainer container = new CookieContainer();
                request.MaximumAutomaticRedirections = 10;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string data = reader.ReadToEnd();
                            f = (data.IndexOf("cas:authenticationSuccess") > 0
                                && data.IndexOf(string.Format("<cas:user>{0}</cas:user>", username)) > 0);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }

        /// <summary>
        /// Validates m_PT for the given service and requires both the success marker and an exact
        /// &lt;cas:user&gt; match for the username.
        /// </summary>
        private bool ValidatePT(string username, string service)
        {
            bool f = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/proxyValidate?ticket={0}&service={1}";

                string location = string.Format(url, HttpUtility.UrlEncode(m_PT), HttpUtility.UrlEncode(service));
               
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                CookieContainer container = new CookieContainer();
                request.MaximumAutomaticRedirections = 10;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string data = reader.ReadToEnd();
                            f = (data.IndexOf("cas:authenticationSuccess") > 0
                                && data.IndexOf(string.Format("<cas:user>{0}</cas:user>", username)) > 0);
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }

        /// <summary>
        /// Validates m_PT while registering a pgtUrl callback on the broker; the server delivers
        /// the PGT to that callback and returns only an IOU here. 2.3.x registers the receptor's
        /// save endpoint and 2.2.x the security application's SaveProxyGrantingTicket command.
        /// </summary>
        private bool GetPGTIOU(string service)
        {
            bool f = false;
            try
            {
                string url = string.Empty;

                if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                {
                    url = m_Settings.CasApplicationAddress + "/proxyValidate?ticket={0}&service={1}&pgtUrl={2}/" + TICKETRECEPTOR + "/save";
                }
                if (m_Settings.SecurityVersion == SecurityVersionEnum.Security22x)
                {
                    url = m_Settings.CasApplicationAddress + @"/proxyValidate?ticket={0}&service={1}&pgtUrl={2}/" + m_Settings.CasSecurityApplicationName + @"/authentication?command=SaveProxyGrantingTicket";
                }

                string location = string.Format(url, HttpUtility.UrlEncode(m_PT), HttpUtility.UrlEncode(service), HttpUtility.UrlEncode(m_Settings.CasBrokerAddress));

                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                request.MaximumAutomaticRedirections = 10;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            string find1 = "<cas:proxyGrantingTicket>";
                            string find2 = "</cas:proxyGrantingTicket>";

                            string data = reader.ReadToEnd();

                            int i1 = data.IndexOf(find1);
                            int i2 = data.IndexOf(find2);
                            if (i1 > 0 && i2 > 0 && i1 < i2)
                            {
                                m_PGTIOU = data.Substring(i1 + find1.Length, i2 - i1 - find1.Length);
                                f = true;
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }

        /// <summary>
        /// Exchanges m_PGTIOU for m_PGT. In 2.2.x it calls SecurityService.GetProxyGrantingTicket
        /// and succeeds on a non-empty result; in 2.3.x it retrieves the PGT from the broker's
        /// receptor, with markers chosen by broker type.
        /// </summary>
        private bool GetPGT()
        {
            bool f = false;
            try
            {
                if (m_Settings.SecurityVersion == SecurityVersionEnum.Security22x)
                {
                    m_PGT = string.Empty;
                    SecurityService securityApi = new SecurityService(m_Settings);
                    m_PGT = securityApi.GetProxyGrantingTicket(m_PGTIOU);
                    f = m_PGT.Length > 0;
                }
                if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                {
                    string url = string.Empty;
                    
                    url = m_Settings.CasBrokerAddress + "/" + TICKETRECEPTOR + "/retrieve?pgtIou={0}";

                    string location = string.Format(url, HttpUtility.UrlEncode(m_PGTIOU));

                    ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                    request.MaximumAutomaticRedirections = 10;

                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                string find1 = string.Empty;
                                string find2 = string.Empty;
					            if (m_Settings.BrokerType == BrokerTypeEnum.CasBroker)
					            {
                                     find1 = "<SolviTixBsaCas><PGT>";
                                     find2 = "</PGT></SolviTixBsaCas>";
					            }
					            else
					            {
                                     find1 = "<cas:proxySuccess><cas:proxyGrantingTicket>";
                                     find2 = "</cas:proxyGrantingTicket></cas:proxySuccess>";                        
					            }
					
                                string data = reader.ReadToEnd();
                                // Newlines and tabs are removed so that the two-tag markers match
                                // even when the tags are on separate indented lines; spaces and
                                // carriage returns are left in place.
                                data = data.Replace("\n", string.Empty);
                                data = data.Replace("\t", string.Empty);

                                int i1 = data.IndexOf(find1);
                                int i2 = data.IndexOf(find2);
                                // Unlike the other parsers here, an opening marker at index 0
                                // counts, so a body that begins with the marker is accepted.
                                if (i1 >= 0 && i2 > 0 && i1 < i2)
                                {
                                    m_PGT = data.Substring(i1 + find1.Length, i2 - i1 - find1.Length);
                                    f = true;
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception e)
            {
                throw new DWCoreDorverenCASException(e);
            }

            return f;
        }
    }
}
