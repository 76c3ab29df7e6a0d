/*
 * Drives a CAS single sign-on exchange over HTTP. It reads the login form to get a login ticket
 * and a session cookie, then posts credentials to obtain a service ticket or a ticket-granting
 * cookie. It turns a validated ticket into a proxy-granting ticket through a broker callback, then
 * requests proxy tickets for target services. All steps share the ticket fields of one instance,
 * so order matters: GetLogonTicket before GetTGT, GetPGTIOU before GetPGT, and GetPGT before
 * GetPT. The ServiceTicket property packs the version and tickets into one string so a later
 * instance can resume; the request helpers log and return false on failure, while the Test methods
 * and GetProxyTicket throw.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Resources;
using System.ComponentModel.Design;
using System.Security.Cryptography.X509Certificates;
using System.Web;

namespace Torvodex.Dorveren.SsoProvider
{
    public class CAS
    {
        /// <summary>
        /// Certificate policy installed before every request; CheckValidationResult returns true
        /// only when the reported problem code is 0, so any nonzero problem fails the request.
        /// </summary>
        internal class AcceptAllCertificatePolicy : ICertificatePolicy
        {
            public AcceptAllCertificatePolicy()
            {
            }

            public bool CheckValidationResult(ServicePoint sPoint, X509Certificate cert,
             WebRequest wRequest, int certProb)
            {
                return certProb == 0;
            }
        }


        /// <summary>
        /// Kind of logon stored in m_Version, which is the first field of ServiceTicket and decides
        /// how a restored ticket is revalidated.
        /// </summary>
        private enum LogonType
        {
            Unknown = 0,
            Password = 1,
            PT = 2
        }

        /// <summary>
        /// Value of parameters[0] in Authenticate(string, string[]); it tells whether parameters[1]
        /// is a proxy ticket or a packed ServiceTicket string.
        /// </summary>
        public enum ADDITIONALPARAMETERTYPE
        {
            PT = 1,
            Ticket = 2
        }

        /// <summary>
        /// Number of additional parameters.
        /// </summary>
        public const int ADDITIONALPARAMETERSSIZE = 2;

        /// <summary>
        /// Used to identify this service.
        /// Our ST and PT will be based on this service.        
        /// </summary>
        public const string SERVICE = "SolviTix.Repository";

        /// <summary>
        /// Separator of the ServiceTicket string; no ticket value may contain it, or the fields
        /// shift when the string is read back.
        /// </summary>
        private const char DELIMITER = '~';

        private CASSettings m_Settings;
        private DorverenSsoProviderBase m_Base;

        /// <summary>
        /// Login ticket taken from the login form by GetLogonTicket and posted back with the
        /// credentials in GetTGT.
        /// </summary>
        private string m_LT = string.Empty;
        /// <summary>
        /// Value of the CASTGC cookie; GetST also passes it as the pgt parameter of its proxy
        /// request.
        /// </summary>
        private string m_TGT = string.Empty;
        private string m_ST = string.Empty;
        /// <summary>
        /// IOU returned by GetPGTIOU; GetPGT exchanges it for m_PGT.
        /// </summary>
        private string m_PGTIOU = string.Empty;
        /// <summary>
        /// Proxy-granting ticket; once it is set, GetProxyTicket skips the IOU steps and goes
        /// straight to GetPT.
        /// </summary>
        private string m_PGT = string.Empty;
        /// <summary>
        /// Proxy ticket; GetPGTIOU also sends it as the ticket to validate, so callers copy the
        /// service ticket here before calling it.
        /// </summary>
        private string m_PT = string.Empty;        
        private int m_Version;

        /// <summary>
        /// Session cookie from the login page; GetTGT adds it to the POST so the server can match
        /// the lt value to its session.
        /// </summary>
        private Cookie m_COCKIE_JSESSION;
        /// <summary>
        /// Ticket-granting cookie kept from a GetTGT response and replayed on later GetTGT calls.
        /// </summary>
        private Cookie m_COCKIE_CASTGC;

        private const string CASTGC = "CASTGC";
        private const string JSESSIONID = "JSESSIONID";

        public const string CASBROKER = "CasBroker";
        public const string TICKETRECEPTOR = "proxyTicketReceptor";

        public const string SECURITY22x = "Dorveren Security - 2.2.x";
        public const string SECURITY23x = "Dorveren Security 2.3.x -";        

        /// <summary>
        /// Leaves m_Settings unset, so Initialize must run before any method that makes a request;
        /// errors go to the base provider's log.
        /// </summary>
        public CAS(DorverenSsoProviderBase baseclass)
        {
            m_Base = baseclass;
        }

        /// <summary>
        /// Rebuilds an instance from serialized settings and a ServiceTicket string; with no base
        /// provider, failures inside the request helpers are not logged anywhere.
        /// </summary>
        public CAS(string cassetting, string providerticket)
        {
            m_Base = null;

            m_Settings = new CASSettings();
            m_Settings.Deserialize(cassetting);

            ServiceTicket = providerticket;
        }

        public void Initialize(CASSettings settings)
        {
            m_Settings = settings;
        }
        
        /// <summary>
        /// Packs state as version~ST~PT~TGT; for example, version 1, ST "ST-1", an empty PT and TGT
        /// "TGT-9" give "1~ST-1~~TGT-9". The setter splits on the same delimiter and throws if
        /// fewer than four parts arrive or if the first is not an integer; parts past the fourth
        /// are ignored.
        /// </summary>
        public string ServiceTicket
        {
            get
            {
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
            set
            {
               string[] containerContents = value.Split(DELIMITER);
               int arrayIndex = 0;
               m_Version = Convert.ToInt32(containerContents[arrayIndex++]);
               m_ST = containerContents[arrayIndex++];
               m_PT = containerContents[arrayIndex++];
               m_TGT = containerContents[arrayIndex++];
            }
        }

        /// <summary>
        /// Checks that the CAS login page answers with a login ticket and a JSESSIONID cookie, and
        /// otherwise throws with the page text as the message.
        /// </summary>
        internal void TestConnection()
        {
            try
            {
                string url = m_Settings.CasApplicationAddress + "/login?service={0}";
                string service = string.Format(url, HttpUtility.UrlEncode(SERVICE));
                // The policy is a process-wide ServicePointManager setting, so each request method
                // sets it again before creating its request.
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(service);
                // The container must be attached, or the response Cookies collection stays empty
                // and the JSESSIONID check always fails.
                CookieContainer cookies = new CookieContainer();  //for persistantance of cookies
                wr.CookieContainer = cookies;
                using (HttpWebResponse res = (HttpWebResponse)wr.GetResponse())
                using (Stream strm = res.GetResponseStream())
                using (StreamReader strmrdr = new StreamReader(strm))
                {
                    string html = strmrdr.ReadToEnd();
                    string key = "name=\"lt\" value=\"";
                    int start = html.IndexOf(key);
                    // When the key is missing, start stays -1 and the next IndexOf throws, which
                    // reaches the caller as a failure.
                    if (start > 0) start += key.Length;
                    int end = html.IndexOf("\"", start);
                    // For html containing name="lt" value="LT-7", the slice between the quotes
                    // gives "LT-7".
                    string lt = html.Substring(start, end - start);
                    if (lt.Length <= 0 || res.Cookies[JSESSIONID] == null)
                    {                        
                        throw new Exception(html);
                    }
                }
            }
            catch (Exception except)
            {                                
                throw except;
            }
        }

        /// <summary>
        /// Only a ticket-receptor broker is probed; other broker types pass without any request.
        /// </summary>
        internal void TestBrokerConnection()
        {
            if (m_Settings.BrokerType == BrokerTypeEnum.TicketReceptor) TestReceptorConnection();
        }

        /// <summary>
        /// Calls the receptor's save endpoint without a pgtIou on purpose: the expected "no pgtIou"
        /// error page shows the receptor is reachable, and any other reply is thrown as an
        /// exception.
        /// </summary>
        internal void TestReceptorConnection()
        {
            try
            { 
                // string.Format with no arguments returns the URL as it is, provided the address
                // contains no braces.
                string url = m_Settings.CasBrokerAddress + "/proxyTicketReceptor/save";
                string service = string.Format(url);
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(service);
                wr.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse res = (HttpWebResponse)wr.GetResponse())
                using (Stream strm = res.GetResponseStream())
                using (StreamReader strmrdr = new StreamReader(strm))
                {
                    string html = strmrdr.ReadToEnd();
                    bool LogonValidation = false;

                    // Two error formats are accepted; the second counts only when it also carries
                    // the INVALID_REQUEST proxy failure code.
                    if (html.IndexOf("<pmcas:error>no pgtIou in query string</pmcas:error>") > 0) LogonValidation = true;
                    if (html.IndexOf("No pgtiou in query string") > 0 && html.IndexOf("<cas:proxyFailure code='INVALID_REQUEST'>") > 0) LogonValidation = true;

                    if (!LogonValidation)
                    {
                        throw new Exception(html);
                    }
                }
            }
            catch (Exception except)
            {               
                throw except;
            }
        }

        /// <summary>
        /// Same probe as TestReceptorConnection, aimed at the security application's
        /// SaveProxyGrantingTicket command, which GetPGTIOU uses as its callback for version 2.3.x.
        /// </summary>
        internal void TestPMSecurityConnection()
        {
            try
            {
                string url = m_Settings.CasBrokerAddress + "/" + m_Settings.CasSecurityApplicationName + "/authentication?command=SaveProxyGrantingTicket";
                string service = string.Format(url);
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(service);
                wr.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse res = (HttpWebResponse)wr.GetResponse())
                using (Stream strm = res.GetResponseStream())
                using (StreamReader strmrdr = new StreamReader(strm))
                {
                    string html = strmrdr.ReadToEnd();
                    bool LogonValidation = false;

                    if (html.IndexOf("<pmcas:error>no pgtIou in query string</pmcas:error>") > 0) LogonValidation = true;
                    if (html.IndexOf("No pgtiou in query string") > 0 && html.IndexOf("<cas:proxyFailure code='INVALID_REQUEST'>") > 0) LogonValidation = true;

                    if (!LogonValidation)
                    {
                        throw new Exception(html);
                    }
                }
            }
            catch (Exception except)
            {
                throw except;
            }
        }

        /// <summary>
        /// First step of a password logon: fetches the login form and keeps its lt value and
        /// JSESSIONID cookie for GetTGT.
        /// </summary>
        private bool GetLogonTicket()
        { 
            bool loggedOn = false;
            try
            { 
                string url = m_Settings.CasApplicationAddress + "/login?service={0}";
                string casserver = string.Format(url, HttpUtility.UrlEncode(SERVICE));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wrLogon = (HttpWebRequest)WebRequest.Create(casserver);
                CookieContainer cookies = new CookieContainer();  //for persistantance of cookies
                wrLogon.CookieContainer = cookies;
                using (HttpWebResponse resLogon = (HttpWebResponse)wrLogon.GetResponse())
                using (Stream strmLogon = resLogon.GetResponseStream())
                using (StreamReader strmrdrLogon = new StreamReader(strmLogon))
                {
                    string html = strmrdrLogon.ReadToEnd();
                    string key = "name=\"lt\" value=\"";
                    int start = html.IndexOf(key);
                    if (start > 0) start += key.Length;
                    int end = html.IndexOf("\"", start);
                    string lt = html.Substring(start, end - start);
                    m_LT = lt;
                    m_COCKIE_JSESSION = resLogon.Cookies[JSESSIONID];
                    // True means only that the form was read and parsed; the cookie may still be
                    // null here.
                    loggedOn = true;
                }
            }
            catch (Exception cassEx)
            {
                if (m_Base != null) m_Base.LOG(cassEx);
            }
            return loggedOn;
        }

        /// <summary>
        /// Posts the credentials with the saved lt value and session cookie; redirects are
        /// followed, so a service ticket shows up in the final URL. Returns true only when that
        /// ticket is found and the response set at most one cookie. When more than one cookie comes
        /// back, it stores the CASTGC value in m_TGT and returns false, and Authenticate then goes
        /// on through GetST.
        /// </summary>
        private bool GetTGT(string username, string password)
        { 
            bool loggedOn = false;
            try
            {                
                string url = m_Settings.CasApplicationAddress + "/login?service={0}";
                // The service parameter is sent empty here, so the ticket ends up in whatever URL
                // the server redirects to.
                string logon = string.Format(url, HttpUtility.UrlEncode(string.Empty));
                byte[] body = Encoding.UTF8.GetBytes(string.Format("username={0}&password={1}&lt={2}&_eventId=submit", HttpUtility.UrlEncode(username), HttpUtility.UrlEncode(password), HttpUtility.UrlEncode(m_LT)));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wrLogon = (HttpWebRequest)WebRequest.Create(logon);
                CookieContainer cookies = new CookieContainer();  //for persistantance of cookies
                // m_COCKIE_JSESSION comes from GetLogonTicket, which therefore must run first.
                cookies.Add(m_COCKIE_JSESSION);
                if (m_COCKIE_CASTGC != null) cookies.Add(m_COCKIE_CASTGC);
                wrLogon.CookieContainer = cookies;
                wrLogon.MaximumAutomaticRedirections = 10;
                wrLogon.Method = "POST";
                wrLogon.ContentType = "application/x-www-form-urlencoded";
                wrLogon.ContentLength = body.Length;
                using (Stream strmBody = wrLogon.GetRequestStream()) strmBody.Write(body, 0, body.Length);
                using (HttpWebResponse resLogon = (HttpWebResponse)wrLogon.GetResponse())
                    using (Stream strmLogon = resLogon.GetResponseStream())
                    using (StreamReader strmrdrLogon = new StreamReader(strmLogon))
                    {
                        string html = strmrdrLogon.ReadToEnd();

                        string key = resLogon.ResponseUri.PathAndQuery;
                        string parameter = "?ticket=";
                        // For a final path "/app?ticket=ST-5", the text after the last "?ticket="
                        // gives "ST-5"; a ticket passed as a later parameter after "&" is not
                        // found.
                        int start = key.LastIndexOf(parameter);
                        if(start > 0){
                            key = key.Substring(start + parameter.Length);
                            m_ST = key;
                            loggedOn = true;
                        }

                        if (resLogon.Cookies.Count > 1)
                        {
                            m_COCKIE_CASTGC = resLogon.Cookies[CASTGC];
                            m_TGT = m_COCKIE_CASTGC.Value;
                            loggedOn = false;
                        }                        
                    }
            }
            catch (Exception cassEx)
            {
                if (m_Base != null) m_Base.LOG(cassEx);
            }
            return loggedOn;
        }

        /// <summary>
        /// Tenant form of GetTGT used for 2.3.x: the username goes out as "tenant:username", and
        /// the result depends only on finding a ticket in the final URL. When more than one cookie
        /// arrives, the CASTGC value is stored without changing that result.
        /// </summary>
        private bool GetTGT(string username, string password, string tenant)
        {
            bool loggedOn = false;
            try
            {                
                string url = m_Settings.CasApplicationAddress + "/login?service={0}";
                string logon = string.Format(url, HttpUtility.UrlEncode(string.Empty));
                byte[] body = Encoding.UTF8.GetBytes(string.Format("username={0}:{1}&password={2}&lt={3}&_eventId=submit", HttpUtility.UrlEncode(tenant), HttpUtility.UrlEncode(username), HttpUtility.UrlEncode(password), HttpUtility.UrlEncode(m_LT)));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wrLogon = (HttpWebRequest)WebRequest.Create(logon);
                CookieContainer cookies = new CookieContainer();  //for persistantance of cookies
                cookies.Add(m_COCKIE_JSESSION);
                if (m_COCKIE_CASTGC != null) cookies.Add(m_COCKIE_CASTGC);
                wrLogon.CookieContainer = cookies;
                wrLogon.MaximumAutomaticRedirections = 10;                
                wrLogon.Method = "POST";
                wrLogon.ContentType = "application/x-www-form-urlencoded";
                wrLogon.ContentLength = body.Length;
                using (Stream strmBody = wrLogon.GetRequestStream()) strmBody.Write(body, 0, body.Length);
                using (HttpWebResponse resLogon = (HttpWebResponse)wrLogon.GetResponse())
                    using (Stream strmLogon = resLogon.GetResponseStream())
                    using (StreamReader strmrdrLogon = new StreamReader(strmLogon))
                    {
                        string html = strmrdrLogon.ReadToEnd();

                        string key = resLogon.ResponseUri.PathAndQuery;
                        string parameter = "?ticket=";
                        int start = key.LastIndexOf(parameter);
                        if (start > 0)
                        {
                            key = key.Substring(start + parameter.Length);
                            m_ST = key;
                            loggedOn = true;
                        }

                        if (resLogon.Cookies.Count > 1)
                        {
                            m_COCKIE_CASTGC = resLogon.Cookies[CASTGC];
                            m_TGT = m_COCKIE_CASTGC.Value;
                        }
                    }
            }
            catch (Exception cassEx)
            {
                if (m_Base != null) m_Base.LOG(cassEx);
            }
            return loggedOn;
        }

        /// <summary>
        /// Requests a proxy ticket for SERVICE, using m_TGT as the pgt, and stores it in m_ST,
        /// overwriting it, which GetProxyTicket undoes afterwards. The opening tag must start after
        /// index 0 and come before its closing tag.
        /// </summary>
        public bool GetST()
        {            
            bool gotProxyTicket = false;
            try
            {                
                string url = m_Settings.CasApplicationAddress + "/proxy?targetService={0}&pgt={1}";
                string service = string.Format(url, HttpUtility.UrlEncode(SERVICE), HttpUtility.UrlEncode(m_TGT));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(service);
                wr.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse res = (HttpWebResponse)wr.GetResponse())
                using (Stream strm = res.GetResponseStream())
                using (StreamReader strmrdr = new StreamReader(strm))
                {
                    string html = strmrdr.ReadToEnd();
                    string BEGIN = "<cas:proxyTicket>";
                    string END = "</cas:proxyTicket>";                    
                    int xmlstart = html.IndexOf(BEGIN);
                    int xmlend = html.IndexOf(END);
                    if (xmlstart > 0 && xmlend > 0 && xmlstart < xmlend)
                    {
                        string commText = html.Substring(xmlstart + BEGIN.Length, xmlend - xmlstart - BEGIN.Length);
                        m_ST = commText;
                        gotProxyTicket = true;
                    }
                }
            }
            catch (Exception getstex)
            {                
                if (m_Base!=null) m_Base.LOG(getstex);                
            }                        
            return gotProxyTicket;
        }

        /// <summary>
        /// Requests a proxy ticket for the given service from m_PGT and stores it in m_PT,
        /// replacing the previous one; GetPGT must have succeeded first.
        /// </summary>
        private bool GetPT(string service)
        {
            bool gotProxyTicket = false;
            try
            {   
                string url = m_Settings.CasApplicationAddress + "/proxy?targetService={0}&pgt={1}";
                string service2 = string.Format(url, HttpUtility.UrlEncode(service), HttpUtility.UrlEncode(m_PGT));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(service2);
                using (HttpWebResponse res = (HttpWebResponse)wr.GetResponse())
                using (Stream strm = res.GetResponseStream())
                using (StreamReader strmrdr = new StreamReader(strm))
                {
                    string html = strmrdr.ReadToEnd();
                    string BEGIN = "<cas:proxyTicket>";
                    string END = "</cas:proxyTicket>";
                    int xmlstart = html.IndexOf(BEGIN);
                    int xmlend = html.IndexOf(END);
                    if (xmlstart > 0 && xmlend > 0 && xmlstart < xmlend)
                    {
                        string commText = html.Substring(xmlstart + BEGIN.Length, xmlend - xmlstart - BEGIN.Length);
                        m_PT = commText;
                        gotProxyTicket = true;
                    }
                }
            }
            catch (Exception getstex)
            {
                if (m_Base != null) m_Base.LOG(getstex);                
            }
            return gotProxyTicket;
        }

        public string GetProxyTicket(string service)
        {           
            //INFO: The Code use is intended to get a PT (Proxy Ticket) for the requested service
            //However we are checking first of all if we have a PGT, and if not generate a Steping Stone to get the PT!!!

            //- Verify if we need to get a PGT 
            //-- In case we need a PGT perform the PGTIOU (Proxy Granting Ticket Identification Over URL) to get it            
            //-- Once we have a PGT we will get a Proxy Ticket for the service we want to communicate with

            //- No need to get a PGT, this means we have one already
            //-- We can go straigth to get a PT (Proxy Ticket) for the service we want to communicate with

            string proxyTkt = string.Empty;
            // GetST below overwrites m_ST, so the value on entry is restored in the finally block
            // whatever happens.
            string cas_info = m_ST;            
            try
            {
                bool proceed = true;                                
                if (m_PGT.Length <= 0)
                {
                    if (m_PT.Length <= 0)
                    {
                        // With neither a PGT nor a PT, a fresh service ticket is obtained and used
                        // as the PT that GetPGTIOU validates.
                        if (GetST()) { m_PT = m_ST; }
                        else
                        {
                            throw new Exception("Not able to receive a CAS Service Ticket");                                                        
                        }
                    }                    
                    proceed = false;
                    if (GetPGTIOU(CAS.SERVICE))
                    {
                        proceed = GetPGT();
                        if (!proceed)
                        {
                            throw new Exception("Not able to receive a CAS Proxy Granting Ticket from CAS Broker");                            
                        }
                    }
                    else
                    {
                        throw new Exception("Not able to receive a CAS Proxy Granting Ticket IOU");                        
                    }
                }                                
                if (proceed)
                {                    
                    //Great now we have a PGT, we can get the PT to the service we have to communicate with!
                    if (GetPT(service))
                    {
                        proxyTkt = m_PT;
                    }
                    else
                    {
                        throw new Exception("Not able to receive a CAS Proxy Ticket.");                        
                    }
                    // Requesting another service leaves m_PT holding that service's ticket, so a
                    // new one for SERVICE is fetched to keep the stored PT tied to this service;
                    // the result of that call is ignored.
                    if (service != SERVICE) GetPT(SERVICE);
                }
            }
            catch (Exception except)
            {
                if (m_Base != null) m_Base.LOG(except);
                // The error is logged and then rethrown, so callers get an exception rather than
                // an empty string.
                throw except;
            }
            finally
            {
                m_ST = cas_info;
            }
            return proxyTkt;
        }

        /// <summary>
        /// Authenticate is performed to validate if the username/password are valid for CAS
        /// This also performs a CAS ST to be communicated across for Non-Reloggin CAS provider
        /// </summary>
        public bool Authenticate(string username, string password, string tenant)
        {
            bool authenticated = false;            

            try
            {                
               // GetLogonTicket supplies the lt value and session cookie that both GetTGT forms
               // need; if it fails, the result stays false.
               if (GetLogonTicket())
               {
                   // 2.3.x path: the ticket from the tenant logon is treated as a PT, so GetPGTIOU
                   // validates it and registers the PGT callback.
                   if(m_Settings.SecurityVersion == SecurityVersionEnum.Security23x && GetTGT(username, password, tenant))
                   { 
                       m_PT = m_ST; //Say It Was a Proxy, we already have the last one so are not really validating anything!
                       authenticated = GetPGTIOU(CAS.SERVICE);
                       // Both tickets are cleared, so if the IOU or PGT step fails, the instance
                       // holds no ticket from this logon.
                       m_ST = string.Empty;
                       m_PT = string.Empty;
                       if (authenticated)
                       { 
                          authenticated = GetPGT();
                          if (authenticated){
                              // The first proxy ticket becomes m_ST, and the second call leaves a
                              // different one in m_PT; only the second call decides the result.
                              authenticated = GetPT(CAS.SERVICE);
                              m_ST = m_PT;//Necessary for the dlliadapter do not mess!                              
                              //this needs to be called for the dlliadapter which uses the PT from Stepping Stone on the Provider                              
                              authenticated = GetPT(CAS.SERVICE);
                          }
                       }
                   }

                   // 2.2.x path: a ticket from the POST is validated directly; otherwise GetTGT
                   // has returned false, and GetST tries to get a ticket using the stored m_TGT.
                   if (m_Settings.SecurityVersion == SecurityVersionEnum.Security22x)
                   {
                       if (GetTGT(username, password))
                       {
                           //- Said userid and password is valid, re-validate the service ticket against the service
                           authenticated = ValidateST();
                       }
                       else if (GetST())
                       {
                           //- means most probably the user already is logged, hence the exception.
                           //-- So we validate the last service ticket    
                           authenticated = ValidateST();
                           if (authenticated)
                           {
                               //-- Ah so it was a valid ticket and we already were authenticated!
                               //-- So go over and get the ticket from the last ticket again
                               authenticated = GetST();
                           }
                       }
                   }
               }
            }
            catch (Exception cassEx)
            {
                if (m_Base != null) m_Base.LOG(cassEx);
            }
            // The version is set to Password whatever the outcome, so a later ServiceTicket string
            // records a password logon even after a failure.
            m_Version = (int)CAS.LogonType.Password;
            return authenticated;
        }

        /// <summary>
        /// Revalidates a caller from a prior logon. parameters must hold exactly two entries, a
        /// numeric type and its value; anything else, or a type number matching no case such as 3,
        /// returns false. A non-numeric type throws inside the try and is logged.
        /// </summary>
        public bool Authenticate(string username, string[] parameters)
        {
            bool validated = false;
            try
            {
                //We expect two aditional parameters the Typer and the Parameter
                if (
                   username != null &&
                   parameters != null &&
                   parameters.Length == CAS.ADDITIONALPARAMETERSSIZE
                   )
                {
                    CAS.ADDITIONALPARAMETERTYPE type = (CAS.ADDITIONALPARAMETERTYPE)Convert.ToInt32(parameters[0]);
                    switch (type)
                    {
                        // A supplied PT goes through the same chain as a password logon: IOU, then
                        // PGT, then a proxy ticket validated against the username, then one more
                        // proxy ticket left in m_PT.
                        case CAS.ADDITIONALPARAMETERTYPE.PT:
                            m_PT = parameters[1];
                            validated = GetPGTIOU(CAS.SERVICE);                            
                            if (validated)
                            {
                                validated = GetPGT();
                                if (validated)
                                {                                    
                                    validated = GetPT(CAS.SERVICE);                                    
                                    if (validated)
                                    {
                                        validated = ValidatePT(username, CAS.SERVICE);

                                        //this needs to be called for the dlliadapter which uses the PT from Stepping Stone on the Provider
                                        if (validated) validated = GetPT(CAS.SERVICE);
                                    }
                                }
                            }                            
                            // Recorded as a PT logon even when a step failed.
                            m_Version = (int)CAS.LogonType.PT;
                            break;
                        case CAS.ADDITIONALPARAMETERTYPE.Ticket:
                            // The setter restores the version and tickets, and the switch below
                            // picks the check from the restored version; only a password logon is
                            // revalidated, while Unknown and PT return false.
                            ServiceTicket = parameters[1];
                            switch ((CAS.LogonType)m_Version)
                            {
                                case CAS.LogonType.Unknown: break;
                                case CAS.LogonType.Password:
                                    // This check also requires the user returned by CAS to equal
                                    // username exactly.
                                    validated = ValidateST(username);
                                    if (validated)
                                    {
                                        //- Because we validate the ticket our store goes to the front of the line.  Get another ticket.
                                        validated = GetST();
                                    }
                                    m_Version = (int)CAS.LogonType.Password;
                                    break;
                                case CAS.LogonType.PT: break;
                            }
                            break;
                    }                    
                }
            }
            catch (Exception cassEx)
            {
                if (m_Base != null) m_Base.LOG(cassEx);
            }
            return validated;
        }

        /// <summary>
        /// Validates m_ST for SERVICE and returns true when the reply contains
        /// authenticationSuccess after index 0; the username is not checked.
        /// </summary>
        private bool ValidateST()
        {
            bool validated = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/proxyValidate?ticket={0}&service={1}";
                string service = string.Format(url, HttpUtility.UrlEncode(m_ST), HttpUtility.UrlEncode(CAS.SERVICE));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(service);
                wr.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse res = (HttpWebResponse)wr.GetResponse())
                using (Stream strm = res.GetResponseStream())
                using (StreamReader strmrdr = new StreamReader(strm))
                {
                    string html = strmrdr.ReadToEnd();
                    validated = html.IndexOf("cas:authenticationSuccess") > 0;
                }
            }
            catch (Exception cassEx)
            {
                if (m_Base != null) m_Base.LOG(cassEx);
                
            }
            return validated;
        }

        /// <summary>
        /// Same as ValidateST, but validates m_PT for the given service.
        /// </summary>
        private bool ValidatePT(string service)
        {
            bool validated = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/proxyValidate?ticket={0}&service={1}";
                string serv = string.Format(url, HttpUtility.UrlEncode(m_PT), HttpUtility.UrlEncode(service));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(serv);
                wr.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse res = (HttpWebResponse)wr.GetResponse())
                using (Stream strm = res.GetResponseStream())
                using (StreamReader strmrdr = new StreamReader(strm))
                {
                    string html = strmrdr.ReadToEnd();
                    validated = html.IndexOf("cas:authenticationSuccess") > 0;
                }
            }
            catch (Exception cassEx)
            {
                if (m_Base != null) m_Base.LOG(cassEx);
            }
            return validated;
        }

        /// <summary>
        /// Stricter ValidateST: the reply must also contain a cas:user element holding exactly this
        /// username, compared as case-sensitive plain text.
        /// </summary>
        private bool ValidateST(string username)
        {
            bool validated = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/proxyValidate?ticket={0}&service={1}";
                string service = string.Format(url, HttpUtility.UrlEncode(m_ST), HttpUtility.UrlEncode(CAS.SERVICE));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(service);
                CookieContainer cookies = new CookieContainer();  //for persistantance of cookies 
                wr.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse res = (HttpWebResponse)wr.GetResponse())
                using (Stream strm = res.GetResponseStream())
                using (StreamReader strmrdr = new StreamReader(strm))
                {
                    string html = strmrdr.ReadToEnd();
                    validated = html.IndexOf("cas:authenticationSuccess") > 0 && html.IndexOf(string.Format("<cas:user>{0}</cas:user>", username)) > 0;
                }
            }
            catch (Exception cassEx)
            {                
                if (m_Base != null) m_Base.LOG(cassEx);
            }
            return validated;
        }

        /// <summary>
        /// Username-checked validation of m_PT for the given service, used for PTs supplied through
        /// Authenticate.
        /// </summary>
        private bool ValidatePT(string username, string service)
        {
            bool validated = false;
            try
            {
                string url = m_Settings.CasApplicationAddress + "/proxyValidate?ticket={0}&service={1}";
                string serv = string.Format(url, HttpUtility.UrlEncode(m_PT), HttpUtility.UrlEncode(service));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(serv);
                CookieContainer cookies = new CookieContainer();  //for persistantance of cookies
                wr.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse res = (HttpWebResponse)wr.GetResponse())
                using (Stream strm = res.GetResponseStream())
                using (StreamReader strmrdr = new StreamReader(strm))
                {
                    string html = strmrdr.ReadToEnd();
                    validated = html.IndexOf("cas:authenticationSuccess") > 0 && html.IndexOf(string.Format("<cas:user>{0}</cas:user>", username)) > 0;
                }
            }
            catch (Exception cassEx)
            {
                if (m_Base != null) m_Base.LOG(cassEx);
            }
            return validated;
        }

        /// <summary>
        /// Validates m_PT for the service and names a pgtUrl on the broker, so CAS delivers the
        /// proxy-granting ticket there and returns only its IOU, which is stored in m_PGTIOU for
        /// GetPGT.
        /// </summary>
        private bool GetPGTIOU(string service)
        {
            bool proxyTicketIssued = false;
            try
            {
                string url = string.Empty;
                // The callback path depends on the security version; for any other version url
                // stays empty and creating the request throws, which is logged and gives false.
                if(m_Settings.SecurityVersion == SecurityVersionEnum.Security22x)
                { 
                    url = m_Settings.CasApplicationAddress + "/proxyValidate?ticket={0}&service={1}&pgtUrl={2}/proxyTicketReceptor/save";                    
                }
                if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                {
                    url = m_Settings.CasApplicationAddress + "/proxyValidate?ticket={0}&service={1}&pgtUrl={2}/" + m_Settings.CasSecurityApplicationName + "/authentication?command=SaveProxyGrantingTicket";
                }
                // Only the broker address is encoded into {2}; the callback path after it is part
                // of the format string.
                string service2 = string.Format(url, HttpUtility.UrlEncode(m_PT), HttpUtility.UrlEncode(service), HttpUtility.UrlEncode(m_Settings.CasBrokerAddress));
                ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();                 
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(service2);                
                wr.MaximumAutomaticRedirections = 10;
                using (HttpWebResponse res = (HttpWebResponse)wr.GetResponse())
                using (Stream strm = res.GetResponseStream())
                using (StreamReader strmrdr = new StreamReader(strm))
                {
                    string BEGIN = "<cas:proxyGrantingTicket>";
                    string END = "</cas:proxyGrantingTicket>";
                    string html = strmrdr.ReadToEnd(); //thats how crafty a PGTIOU
                    int xmlstart = html.IndexOf(BEGIN);
                    int xmlend = html.IndexOf(END);                                        
                    if (xmlstart > 0 && xmlend > 0 && xmlstart < xmlend)
                    {
                        string commText = html.Substring(xmlstart + BEGIN.Length, xmlend - xmlstart - BEGIN.Length);
                        m_PGTIOU = commText;
                        proxyTicketIssued = true;
                    }
                }
            }
            catch (Exception cassEx)
            {                
               if (m_Base != null) m_Base.LOG(cassEx);
            }                        
            return proxyTicketIssued;
        }


        /// <summary>
        /// Exchanges m_PGTIOU for the proxy-granting ticket that CAS sent to the broker callback,
        /// so GetPGTIOU must run first.
        /// </summary>
        private bool GetPGT()
        {
            bool proxyGrantingTicket = false;
            try
            {                
                if (m_Settings.SecurityVersion == SecurityVersionEnum.Security23x)
                {
                    // Cleared first, so a failing SecurityService call leaves no earlier PGT
                    // behind.
                    m_PGT = string.Empty;
                    var securityService = new SsoProvider2.SecurityService(m_Settings);
                    m_PGT = securityService.GetProxyGrantingTicket(m_PGTIOU);
                    proxyGrantingTicket = m_PGT.Length > 0;
                }

                if (m_Settings.SecurityVersion == SecurityVersionEnum.Security22x)
                {
                    string url = string.Empty;
                    // 2.2.x reads the PGT back from the ticket receptor using the IOU.
                    url = m_Settings.CasBrokerAddress + "/proxyTicketReceptor/retrieve?pgtIou={0}";
                    string service = string.Format(url, HttpUtility.UrlEncode(m_PGTIOU));
                    ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();
                    HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(service);
                    wr.MaximumAutomaticRedirections = 10;
                    using (HttpWebResponse res = (HttpWebResponse)wr.GetResponse())
                    using (Stream strm = res.GetResponseStream())
                    using (StreamReader strmrdr = new StreamReader(strm))
                    {
                        string BEGIN = string.Empty;
                        string END = string.Empty;                    
                        // The markers depend on the broker type: a CasBroker wraps the PGT in its
                        // own element, while the receptor returns a CAS proxySuccess response.
                        if (m_Settings.BrokerType == BrokerTypeEnum.CasBroker)
                        { 
                            BEGIN = "<SolviTixBsaCas><PGT>";
                            END = "</PGT></SolviTixBsaCas>";
                        }
                        else
                        {
                            BEGIN = "<cas:proxySuccess><cas:proxyGrantingTicket>";
                            END = "</cas:proxyGrantingTicket></cas:proxySuccess>";
                        }
                    
                        // Newlines and tabs are stripped so the paired opening tags match even
                        // when the response is indented across lines.
                        string html = strmrdr.ReadToEnd().Replace("\n",string.Empty).Replace("\t",string.Empty);
                        int xmlstart = html.IndexOf(BEGIN);
                        int xmlend = html.IndexOf(END);                    
                        // Unlike the other parsers, this accepts a marker at index 0, where a
                        // compact broker reply can start.
                        if (xmlstart >= 0 && xmlend > 0 && xmlstart < xmlend)
                        {
                            string commText = html.Substring(xmlstart + BEGIN.Length, xmlend - xmlstart - BEGIN.Length);
                            m_PGT = commText;
                            proxyGrantingTicket = true;
                        }
                    }
                }
            }
            catch (Exception cassEx)
            {                
                if (m_Base != null) m_Base.LOG(cassEx);
            }           
            return proxyGrantingTicket;
        }

    }
}
