/*
 * Implements a SOAP client for the XML for Analysis Discover and Execute operations, plus a
 * subclass that adds a WS-Security username header, credential setup and its own response
 * decoding. Session state travels in three public header fields, bound by name through SoapHeader
 * attributes. The subclass fills these fields through SetHeaders before each call: BeginSession
 * opens a session, Session reuses it and EndSession closes it. SetCredentials must run after Url
 * holds an absolute address, because the Basic branch builds URIs from it. Responses whose content
 * type names no charset are read as UTF-8, with DTDs and external resolution turned off.
 */
namespace Torvodex.Olap.XmlaDriver
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MsXmlAnalysisSoap", Namespace="urn:schemas-microsoft-com:xml-analysis")]
    public class MsXmlAnalysis : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// This header goes both ways (InOut), so after each call the Session header the server
        /// returns is written back into this field.
        /// </summary>
        public Session SessionValue;

        /// <summary>
        /// Sent only, on requests that open a session.
        /// </summary>
        public BeginSession BeginSessionValue;

        /// <summary>
        /// Sent only, on requests that close a session.
        /// </summary>
        public EndSession EndSessionValue;

        /// <remarks/>
        public MsXmlAnalysis() {
            // Default endpoint, used only until Url is assigned another address.
            this.Url = "http://localhost/xmla/msxisapi.dll";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EndSessionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:schemas-microsoft-com:xml-analysis:Discover", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("BeginSessionValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("DiscoverResponse", Namespace="urn:schemas-microsoft-com:xml-analysis")]
        public virtual DiscoverResponse Discover([System.Xml.Serialization.XmlElementAttribute("Discover", Namespace="urn:schemas-microsoft-com:xml-analysis")] Discover Discover1, [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")] ref Session Session, [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")] BeginSession BeginSession, [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")] EndSession EndSession) {
            object[] results = this.Invoke("Discover", new object[] {
                        Discover1,
                        Session,
                        BeginSession,
                        EndSession});
            // With bare parameters the reference argument comes back as the second result, and it
            // is copied back to the caller here.
            Session = ((Session)(results[1]));
            return ((DiscoverResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDiscover(Discover Discover1, Session Session, BeginSession BeginSession, EndSession EndSession, System.AsyncCallback callback, object asyncState) {
            // Starts the same call asynchronously; EndDiscover later unpacks the same two results.
            return this.BeginInvoke("Discover", new object[] {
                        Discover1,
                        Session,
                        BeginSession,
                        EndSession}, callback, asyncState);
        }
        
        /// <remarks/>
        public DiscoverResponse EndDiscover(System.IAsyncResult asyncResult, out Session Session) {
            // Blocks until the request started by BeginDiscover completes, then returns the
            // response and the updated Session.
            object[] results = this.EndInvoke(asyncResult);
            Session = ((Session)(results[1]));
            return ((DiscoverResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:schemas-microsoft-com:xml-analysis:Execute", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionValue", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("BeginSessionValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("EndSessionValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("ExecuteResponse", Namespace="urn:schemas-microsoft-com:xml-analysis")]
        public virtual ExecuteResponse Execute([System.Xml.Serialization.XmlElementAttribute("Execute", Namespace="urn:schemas-microsoft-com:xml-analysis")] Execute Execute1, [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")] ref Session Session, [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")] BeginSession BeginSession, [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:schemas-microsoft-com:xml-analysis")] EndSession EndSession) {
            object[] results = this.Invoke("Execute", new object[] {
                        Execute1,
                        Session,
                        BeginSession,
                        EndSession});
            Session = ((Session)(results[1]));
            return ((ExecuteResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginExecute(Execute Execute1, Session Session, BeginSession BeginSession, EndSession EndSession, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Execute", new object[] {
                        Execute1,
                        Session,
                        BeginSession,
                        EndSession}, callback, asyncState);
        }
        
        /// <remarks/>
        public ExecuteResponse EndExecute(System.IAsyncResult asyncResult, out Session Session) {
            object[] results = this.EndInvoke(asyncResult);
            Session = ((Session)(results[1]));
            return ((ExecuteResponse)(results[0]));
        }
    }

    /// <summary>
    /// An overridden xmla Proxy that lets you modify the soap header.
    /// </summary>
    public class XmlaProxy : MsXmlAnalysis
    {
        /// <summary>
        /// Serialized as a header on Discover, Execute and ExecuteBeginSession through the
        /// SecurityToken property; while it is null, no security header is written.
        /// </summary>
        private Security m_security;

        /// <summary>
        /// A security token to pass in the soap header.
        /// </summary>
        public Security SecurityToken
        {
            get
            {
                return m_security;
            }
            set
            {
                m_security = value;
            }
        }

        public XmlaProxy()
            : base()
        {
            // -1 removes the request timeout, so long-running queries are not cut off.
            // EnableDecompression lets the server send gzip- or deflate-compressed replies.
            Timeout = -1;
            EnableDecompression = true;
        }

        /// <summary>
        /// overridden from base class.
        /// Used to make the content type passed stricter
        /// making the charset section is necessary. Otherwise we set it to UTF-8
        /// </summary>
        /// <param name="message"></param>
        /// <param name="bufferSize"></param>
        /// <returns></returns>

        protected override System.Xml.XmlReader GetReaderForMessage(System.Web.Services.Protocols.SoapClientMessage message, int bufferSize)
        {
            // A content type that names a charset, in any letter case, goes to the default reader.
            // One without a charset, such as "text/xml", is decoded here as UTF-8.
            System.Xml.XmlTextReader recostructedMessage;
            System.Text.Encoding encoding;

            // Perform default processing if the content type string is recognized.            
            if (message.ContentType.ToLower().Contains("charset"))
                return (base.GetReaderForMessage(message, bufferSize));

            // Otherwise force UTF-8.

            encoding = new System.Text.UTF8Encoding();

            // Buffer sizes below 512, including zero, are raised to 512 before the StreamReader is
            // built.
            if (bufferSize < 512)
                bufferSize = 512;

            // The StreamReader honours byte order marks, so a BOM for another encoding still takes
            // precedence over UTF-8.
            if (encoding != null)
                recostructedMessage = new System.Xml.XmlTextReader(new System.IO.StreamReader(message.Stream, encoding, true, bufferSize));
            else
                recostructedMessage = new System.Xml.XmlTextReader(message.Stream);

            // A DOCTYPE in the response makes the reader throw instead of processing it.
            recostructedMessage.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
            // Normalization makes the reader normalize attribute values and line breaks and check
            // characters against the legal XML ranges.
            recostructedMessage.Normalization = true;
            // With no resolver, external entities and schemas are never fetched while the response
            // is read.
            recostructedMessage.XmlResolver = null;

            // The caller owns this reader, which wraps the message stream.
            return recostructedMessage;
        }

        /// <summary>
        /// This override lists the same headers as the base method plus SecurityToken, so the token
        /// is sent whenever it has been set.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("EndSessionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:schemas-microsoft-com:xml-analysis:Discover", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionValue", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityToken")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("BeginSessionValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("DiscoverResponse", Namespace = "urn:schemas-microsoft-com:xml-analysis")]
        public override DiscoverResponse Discover([System.Xml.Serialization.XmlElementAttribute("Discover", Namespace = "urn:schemas-microsoft-com:xml-analysis")] Discover Discover1, [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:schemas-microsoft-com:xml-analysis")] ref Session Session, [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:schemas-microsoft-com:xml-analysis")] BeginSession BeginSession, [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:schemas-microsoft-com:xml-analysis")] EndSession EndSession)
        {
            // The session objects go out as headers, not in the body, so only Discover1 is placed
            // in the request. The Session argument itself is never updated; the session header the
            // server returns ends up in SessionValue instead.
            SetHeaders(Session, BeginSession, EndSession);

            object[] results = this.Invoke("Discover", new object[] {
                        Discover1});
            return ((DiscoverResponse)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionValue", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:schemas-microsoft-com:xml-analysis:Execute", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("BeginSessionValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityToken")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("EndSessionValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("ExecuteResponse", Namespace = "urn:schemas-microsoft-com:xml-analysis")]
        public override ExecuteResponse Execute([System.Xml.Serialization.XmlElementAttribute("Execute", Namespace = "urn:schemas-microsoft-com:xml-analysis")] Execute Execute1, [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:schemas-microsoft-com:xml-analysis")] ref Session Session, [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:schemas-microsoft-com:xml-analysis")] BeginSession BeginSession, [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:schemas-microsoft-com:xml-analysis")] EndSession EndSession)
        {
            // Header handling is the same as in Discover: the session objects become headers and
            // only Execute1 forms the body.
            SetHeaders(Session, BeginSession, EndSession);

            object[] results = this.Invoke("Execute", new object[] {
                        Execute1});
            return ((ExecuteResponse)(results[0]));
        }

        /// <summary>
        /// Sends a BeginSessionX object as the body of the operation named Execute, with the same
        /// header handling as Execute, and returns its ExecuteResponse.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("BeginSessionValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityToken")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SessionValue", Direction = System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:schemas-microsoft-com:xml-analysis:Discover", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("EndSessionValue")]
        [return: System.Xml.Serialization.XmlElementAttribute("ExecuteResponse", Namespace = "urn:schemas-microsoft-com:xml-analysis")]
        public ExecuteResponse ExecuteBeginSession([System.Xml.Serialization.XmlElementAttribute("BeginSessionX", Namespace = "urn:schemas-microsoft-com:xml-analysis")] BeginSessionX BeginSession1, [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:schemas-microsoft-com:xml-analysis")] ref Session Session, [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:schemas-microsoft-com:xml-analysis")] BeginSession BeginSession, [System.Xml.Serialization.XmlElementAttribute(Namespace = "urn:schemas-microsoft-com:xml-analysis")] EndSession EndSession)
        {
            SetHeaders(Session, BeginSession, EndSession);

            object[] results = this.Invoke("Execute", new object[] {
                        BeginSession1});
            return ((ExecuteResponse)(results[0]));
        }

        /// <summary>
        /// Modifies the credentials based on the connections
        /// credential settings.
        /// </summary>
        /// <param name="connection">The connection object.</param>

        internal void SetCredentials(Connection connection)
        {
            // When UseWSSE is true, a fresh token is built on every call from UserName and
            // Password. For MSOLAP with SSPI these are the marker and the ticket. For pass-through
            // both are null, and the token's nullable Password element then serializes as nil.
            // When UseWSSE is false, m_security keeps its earlier value, which is null on a new
            // proxy.
            if (connection.UseWSSE)
            {
                m_security = new Security();

                m_security.m_usernameToken = new WsseUsernameToken();
                m_security.m_usernameToken.Username = connection.UserName;
                m_security.m_usernameToken.Password = connection.Password;
            }
            if (connection.AuthenticationType == EltaNor.DatabaseInterfaces.ConnectionString.Authentication.Pass_Through)
            {
                // Pass-through authenticates as the current security context rather than with
                // explicit credentials.
                System.Net.ICredentials defaultCredentials = System.Net.CredentialCache.DefaultCredentials;
                Credentials = defaultCredentials;
            }
            else if (connection.AuthenticationType == EltaNor.DatabaseInterfaces.ConnectionString.Authentication.Basic)
            {
                // The same user name and password are registered for Basic, Digest and Negotiate
                // against this.Url, so whichever of these schemes the server challenges with
                // receives them. new Uri throws if Url is not an absolute URI. Any other
                // authentication mode leaves Credentials as it was.
                System.Net.NetworkCredential netCred = new System.Net.NetworkCredential(connection.UserName, connection.Password);
                System.Net.CredentialCache newCache = new System.Net.CredentialCache();
                newCache.Add(new System.Uri(this.Url), "Basic", netCred);
                newCache.Add(new System.Uri(this.Url), "Digest", netCred);
                // Negotiate uses the supplied user name and password as well.
                newCache.Add(new System.Uri(this.Url), "Negotiate", netCred);
                Credentials = newCache;
            }
        }

        /// <summary>
        /// Wrapper around the admittedly confusing soap header and session
        /// logic.
        /// </summary>
        /// <param name="Session"></param>
        /// <param name="BeginSession"></param>
        /// <param name="EndSession"></param>

        private void SetHeaders(Session Session, BeginSession BeginSession, EndSession EndSession)
        {

            // All three headers are cleared first, so none left over from a previous call on this
            // proxy is sent again.
            BeginSessionValue = null;
            SessionValue = null;
            EndSessionValue = null;

            // Only one header is set per call, in this order of precedence: BeginSession, then
            // EndSession, then Session. Example: with a non-null BeginSession and a Session whose
            // id is "abc", only BeginSessionValue is sent.
            if (BeginSession != null)
            {
                BeginSessionValue = BeginSession;

                return;
            }

            if (EndSession != null)
            {
                EndSessionValue = EndSession;

                return;
            }

            // This line is reached only when BeginSession and EndSession are both null, so Session
            // must then be non-null. A null SessionId sends the request with no session header at
            // all.
            if (Session.SessionId != null)
            {
                SessionValue = Session;
            }
        }
    }
}
