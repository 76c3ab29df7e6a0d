/*
 * Forwards each call over SOAP to the remote operation of the same name and hands back the reply
 * as a typed value. Nearly every operation takes a connect string as its first argument and sends
 * it unchanged as the first element of the request. The caller's thread waits until the reply
 * arrives or the base class Timeout elapses. All calls share the base class state, such as Url,
 * Credentials and Timeout, so these must be set before the first call. The asynchronous half
 * creates its completion callback once per operation, keeps it in a field, and turns each finished
 * call into an event. A private helper tests whether the service URL is on the local machine.
 */
namespace Ixritra.PM.Decision.UIControls.DWebService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    // The operations the DWServerWrapper calls, written from its calls as wsdl.exe writes the synchronous methods.
    public partial class DWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The attribute fixes the wire contract: the SOAPAction header, the request and response
        /// element namespaces, literal encoding, and a wrapped body whose child elements take the
        /// C# parameter names. Renaming connect would therefore change the XML element the server
        /// receives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetDatasourceProp", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDatasourceProp(string connect) {
            // Invoke finds this method's SOAP metadata by the name string, so the string must
            // equal the method name exactly. The array must list the arguments in signature order,
            // because they are matched to the parameters by position. A SOAP fault from the server
            // comes back as an exception, not as a return value.
            object[] results = this.Invoke("GetDatasourceProp", new object[] {
                        connect});
            // results[0] holds the deserialized return element. A missing or nil element arrives
            // as null, which passes this string cast and reaches the caller as null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Setters send two child elements, connect then value. The order of the object array below
        /// must match the order of the signature, or the values land in the wrong elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetDatasourceProp", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetDatasourceProp(string connect, string value) {
            // A void operation's result array is never read. This call returns only once the reply
            // envelope has been received, so a following Get on the same connect is sent after the
            // server has answered this Set.
            this.Invoke("SetDatasourceProp", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// Same request shape as GetDatasourceProp, but the reply is read as a 32-bit integer.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetLastErrorCode", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetLastErrorCode(string connect) {
            object[] results = this.Invoke("GetLastErrorCode", new object[] {
                        connect});
            // Unboxing to int needs a boxed int. A null result throws NullReferenceException here
            // instead of yielding zero.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Each call is its own round trip, so reading an error code and its text costs two
        /// requests on the same connect key.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetLastErrorString", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLastErrorString(string connect) {
            object[] results = this.Invoke("GetLastErrorString", new object[] {
                        connect});
            // As with the other string getters, an absent return element gives null rather than an
            // empty string.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The mode is carried as a bare int, and the proxy gives no meaning to any value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetLinkMode", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetLinkMode(string connect) {
            object[] results = this.Invoke("GetLinkMode", new object[] {
                        connect});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Any int, negative or out of the server's expected range, goes out as is; the proxy does
        /// no range check before sending.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetLinkMode", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetLinkMode(string connect, int value) {
            this.Invoke("SetLinkMode", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// One getter and setter pair keyed by connect; the name string is passed through without
        /// trimming or validation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetName", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetName(string connect) {
            object[] results = this.Invoke("GetName", new object[] {
                        connect});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// An empty or null value is sent unchanged; how the server treats it is decided on the far
        /// side of the call.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetName", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetName(string connect, string value) {
            this.Invoke("SetName", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// The flag travels as an int, not a bool, so callers must send and compare the numeric
        /// values the server uses.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetOmitMissing", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetOmitMissing(string connect) {
            object[] results = this.Invoke("GetOmitMissing", new object[] {
                        connect});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Setter partner of GetOmitMissing; its value element is xs:int.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetOmitMissing", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetOmitMissing(string connect, int value) {
            this.Invoke("SetOmitMissing", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// Refresh state is read as an int in the same way as the other mode getters.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetRefreshState", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetRefreshState(string connect) {
            object[] results = this.Invoke("GetRefreshState", new object[] {
                        connect});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The value element keeps the parameter name value, shared by every setter in this class.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetRefreshState", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetRefreshState(string connect, int value) {
            this.Invoke("SetRefreshState", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// Sort direction and sort mode are separate remote operations, so changing both costs two
        /// requests.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetSortDirection", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetSortDirection(string connect) {
            object[] results = this.Invoke("GetSortDirection", new object[] {
                        connect});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Sent as xs:int; the proxy does not check the value against GetSortDirection's results.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetSortDirection", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetSortDirection(string connect, int value) {
            this.Invoke("SetSortDirection", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// Read-only query of the current sort mode for the connect key.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetSortMode", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetSortMode(string connect) {
            object[] results = this.Invoke("GetSortMode", new object[] {
                        connect});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Same two-element body as the other int setters.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetSortMode", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetSortMode(string connect, int value) {
            this.Invoke("SetSortMode", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// Unboxing to bool needs a boxed bool in results[0]; a null result throws instead of
        /// giving false.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetSupportsAlternateHierarchies", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetSupportsAlternateHierarchies(string connect) {
            object[] results = this.Invoke("GetSupportsAlternateHierarchies", new object[] {
                        connect});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// This is an overload of object.GetType, not a replacement. A call with no arguments still
        /// returns the runtime System.Type, and only the one-string form goes to the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetType", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetType(string connect) {
            object[] results = this.Invoke("GetType", new object[] {
                        connect});
            // The integer type code comes back unconverted; the proxy maps it to no enum.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Unlike the setters, no user name can be sent; the value is only read back for the
        /// connect key.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetUserName", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUserName(string connect) {
            object[] results = this.Invoke("GetUserName", new object[] {
                        connect});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Writeback is a true bool on the wire, unlike OmitMissing, which is an int.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetWritebackEnabled", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetWritebackEnabled(string connect) {
            object[] results = this.Invoke("GetWritebackEnabled", new object[] {
                        connect});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Sends xs:boolean true or false alongside connect.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetWritebackEnabled", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetWritebackEnabled(string connect, bool value) {
            this.Invoke("SetWritebackEnabled", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// Element names come from the parameters LogOp, FilterOn, RelOp and Val with their exact
        /// capitals. XML names are case-sensitive, so changing the casing changes the request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/AddLinkFilter", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddLinkFilter(string connect, int LogOp, int FilterOn, int RelOp, string Val) {
            // The five values are listed in signature order, and Invoke matches them to the
            // parameter metadata by position.
            object[] results = this.Invoke("AddLinkFilter", new object[] {
                        connect,
                        LogOp,
                        FilterOn,
                        RelOp,
                        Val});
            // The int result is handed back raw; the caller decides what a given code means.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Clearing the filter needs only the connect key and returns an int code, like
        /// AddLinkFilter.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/ClearLinkFilter", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ClearLinkFilter(string connect) {
            object[] results = this.Invoke("ClearLinkFilter", new object[] {
                        connect});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Takes only the connect key and returns an int status.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/DoneWithEQLView", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DoneWithEQLView(string connect) {
            object[] results = this.Invoke("DoneWithEQLView", new object[] {
                        connect});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Member is a string and action an int; both go out under those exact element names after
        /// connect.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/Drill", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int Drill(string connect, string Member, int action) {
            object[] results = this.Invoke("Drill", new object[] {
                        connect,
                        Member,
                        action});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Returns the current link filter as a single string; the proxy does not parse it into
        /// separate conditions.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetLinkFilter", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLinkFilter(string connect) {
            object[] results = this.Invoke("GetLinkFilter", new object[] {
                        connect});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Ten parameters in one wrapped element. The start and end rows and columns mark the
        /// window of the grid to fetch, and bRefresh is sent as xs:boolean.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetVirtualGridXML", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetVirtualGridXML(string connect, int nType, int nID, int nAttrMode, int nNameMode, int nStartRow, int nStartCol, int nEndRow, int nEndCol, bool bRefresh) {
            // The array follows the signature exactly. Swapping nStartCol and nEndRow here would
            // not fail at compile time, but the server would receive the values under the wrong
            // elements.
            object[] results = this.Invoke("GetVirtualGridXML", new object[] {
                        connect,
                        nType,
                        nID,
                        nAttrMode,
                        nNameMode,
                        nStartRow,
                        nStartCol,
                        nEndRow,
                        nEndCol,
                        bRefresh});
            // The grid arrives as one XML string; nothing here parses it, so a malformed reply
            // fails only where a caller loads it.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Index and NestLevel are sent as xs:int with no client-side bounds check.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/ResetSpecificList", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ResetSpecificList(string connect, int Index, int NestLevel) {
            this.Invoke("ResetSpecificList", new object[] {
                        connect,
                        Index,
                        NestLevel});
        }
        
        /// <summary>
        /// Same arguments as ResetSpecificList, but the server's int reply is returned.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/RemoveFromSpecificList", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int RemoveFromSpecificList(string connect, int Index, int NestLevel) {
            object[] results = this.Invoke("RemoveFromSpecificList", new object[] {
                        connect,
                        Index,
                        NestLevel});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// position is a short, so a caller holding an int must cast. In an unchecked context
        /// (short)40000 wraps to -25536, and that wrapped value is what gets sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/RemoveHeader", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RemoveHeader(string connect, short position, int headerIndex) {
            this.Invoke("RemoveHeader", new object[] {
                        connect,
                        position,
                        headerIndex});
        }
        
        /// <summary>
        /// The reply is a jagged string array, an array of arrays, and the outer array or any inner
        /// one may come back null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetRemovedHeaderDimensions", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[][] GetRemovedHeaderDimensions(string connect) {
            object[] results = this.Invoke("GetRemovedHeaderDimensions", new object[] {
                        connect});
            return ((string[][])(results[0]));
        }
        
        /// <summary>
        /// The index is a short, not an int, so the request element is xs:short and values past
        /// 32767 cannot be expressed.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetRemovedHeaders", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[][] GetRemovedHeaders(string connect, short dimensionCombinationIndex) {
            object[] results = this.Invoke("GetRemovedHeaders", new object[] {
                        connect,
                        dimensionCombinationIndex});
            return ((string[][])(results[0]));
        }
        
        /// <summary>
        /// Two short indexes go in and a 64-bit result comes back. Unboxing to long needs the boxed
        /// value to be exactly long, which the serializer gives for an xs:long element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/RestoreHeaders", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long RestoreHeaders(string connect, short dimensionCombinationIndex, short memberTupleIndex) {
            object[] results = this.Invoke("RestoreHeaders", new object[] {
                        connect,
                        dimensionCombinationIndex,
                        memberTupleIndex});
            return ((long)(results[0]));
        }
        
        /// <summary>
        /// The Dimension parameter keeps its capital D as the element name; an absent reply element
        /// gives null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetSortMember", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSortMember(string connect, string Dimension) {
            object[] results = this.Invoke("GetSortMember", new object[] {
                        connect,
                        Dimension});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The operation name really is GetGetDataEnabled, with the doubled Get, and it must match
        /// the server's operation exactly.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetGetDataEnabled", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetGetDataEnabled(string connect) {
            object[] results = this.Invoke("GetGetDataEnabled", new object[] {
                        connect});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Setter partner of GetGetDataEnabled, sending a bool value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetGetDataEnabled", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetGetDataEnabled(string connect, bool value) {
            this.Invoke("SetGetDataEnabled", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// Style getters and setters carry the style as one opaque string that is never parsed or
        /// checked here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetGridStyle", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetGridStyle(string connect) {
            object[] results = this.Invoke("GetGridStyle", new object[] {
                        connect});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Whatever string is passed is sent verbatim, including null or empty values.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetGridStyle", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetGridStyle(string connect, string value) {
            this.Invoke("SetGridStyle", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// Unlike the Set style calls, the second element is named styleName rather than value, so
        /// the two bodies differ even though both send two strings.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/RefreshGridStyle", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RefreshGridStyle(string connect, string styleName) {
            this.Invoke("RefreshGridStyle", new object[] {
                        connect,
                        styleName});
        }
        
        /// <summary>
        /// Same pattern as GetGridStyle, for the overview style.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetOverViewStyle", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetOverViewStyle(string connect) {
            object[] results = this.Invoke("GetOverViewStyle", new object[] {
                        connect});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Sends the style string unchanged under the element name value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetOverViewStyle", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetOverViewStyle(string connect, string value) {
            this.Invoke("SetOverViewStyle", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// Reads the dimension controller style string for the connect key.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetDimControllerStyle", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDimControllerStyle(string connect) {
            object[] results = this.Invoke("GetDimControllerStyle", new object[] {
                        connect});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Setter partner of GetDimControllerStyle.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetDimControllerStyle", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetDimControllerStyle(string connect, string value) {
            this.Invoke("SetDimControllerStyle", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// Reads the chart style string for the connect key.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetChartStyle", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetChartStyle(string connect) {
            object[] results = this.Invoke("GetChartStyle", new object[] {
                        connect});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Setter partner of GetChartStyle; the last of the style pairs.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetChartStyle", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetChartStyle(string connect, string value) {
            this.Invoke("SetChartStyle", new object[] {
                        connect,
                        value});
        }
        
        /// <summary>
        /// Read-only; there is no matching SetDescription operation.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetDescription", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDescription(string connect) {
            object[] results = this.Invoke("GetDescription", new object[] {
                        connect});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Position is an int here, while RemoveHeader takes a short position; each goes out with
        /// its own XML type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/IsSpecificListEnabled", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsSpecificListEnabled(string connect, int Position) {
            object[] results = this.Invoke("IsSpecificListEnabled", new object[] {
                        connect,
                        Position});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Takes only the connect key and returns the server's bool reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/ResetMemberOrder", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ResetMemberOrder(string connect) {
            object[] results = this.Invoke("ResetMemberOrder", new object[] {
                        connect});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Four arguments: connect, then Position, HeaderIdx and NestLevel, in that order, each
        /// under its exact-cased element name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/IsHeaderInSpecificList", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsHeaderInSpecificList(string connect, int Position, int HeaderIdx, int NestLevel) {
            object[] results = this.Invoke("IsHeaderInSpecificList", new object[] {
                        connect,
                        Position,
                        HeaderIdx,
                        NestLevel});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Both names go out as strings after connect; the proxy does no local checking of
        /// CalcName.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/IsCalcNameValid", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsCalcNameValid(string connect, string CalcName, string DimensionName) {
            object[] results = this.Invoke("IsCalcNameValid", new object[] {
                        connect,
                        CalcName,
                        DimensionName});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The lock request carries connect and ComputerName and returns an int code. The proxy
        /// keeps no record of which locks it has taken.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/LockForEditing", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int LockForEditing(string connect, string ComputerName) {
            object[] results = this.Invoke("LockForEditing", new object[] {
                        connect,
                        ComputerName});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Takes the same two values as LockForEditing and returns its own int code. Nothing in
        /// this class ties a lock call to its unlock.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/UnlockForEditing", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UnlockForEditing(string connect, string ComputerName) {
            object[] results = this.Invoke("UnlockForEditing", new object[] {
                        connect,
                        ComputerName});
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The private and shared view setters return bool, while SetCurrentTRView and
        /// SetCurrentLocalView return nothing, so only the first two report an outcome.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetCurrentPrivateView", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetCurrentPrivateView(string connect, string ViewName) {
            object[] results = this.Invoke("SetCurrentPrivateView", new object[] {
                        connect,
                        ViewName});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Adds UserName as a third element after ViewName.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetCurrentSharedPrivateView", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SetCurrentSharedPrivateView(string connect, string ViewName, string UserName) {
            object[] results = this.Invoke("SetCurrentSharedPrivateView", new object[] {
                        connect,
                        ViewName,
                        UserName});
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Void operation; a failure shows up only as a thrown exception.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetCurrentTRView", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetCurrentTRView(string connect, string ViewName) {
            this.Invoke("SetCurrentTRView", new object[] {
                        connect,
                        ViewName});
        }
        
        /// <summary>
        /// Same two-string body as SetCurrentTRView, sent to a different operation name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetCurrentLocalView", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetCurrentLocalView(string connect, string ViewName) {
            this.Invoke("SetCurrentLocalView", new object[] {
                        connect,
                        ViewName});
        }
        
        /// <summary>
        /// No connect key here: the request is identified by view, userName and password, which
        /// travel as plain elements in the SOAP body.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetPrivateMemberStylesDataset", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetPrivateMemberStylesDataset(string[] uniqueNames, string view, string userName, string password) {
            object[] results = this.Invoke("GetPrivateMemberStylesDataset", new object[] {
                        uniqueNames,
                        view,
                        userName,
                        password});
            // The DataSet is rebuilt from its XML in the reply before the cast; a reply that
            // cannot be deserialized fails inside Invoke.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Fetches one member's style per round trip; GetPrivateMemberStyles below fetches many in
        /// a single request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetPrivateMemberStyle", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPrivateMemberStyle(string connect, string memberUniqueName) {
            object[] results = this.Invoke("GetPrivateMemberStyle", new object[] {
                        connect,
                        memberUniqueName});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The names go out as one array element. A null array is sent as an absent or nil element,
        /// and the reply is a string array for the caller to match against the names.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetPrivateMemberStyles", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetPrivateMemberStyles(string connect, string[] memberUniqueNames) {
            object[] results = this.Invoke("GetPrivateMemberStyles", new object[] {
                        connect,
                        memberUniqueNames});
            return ((string[])(results[0]));
        }
        
        /// <summary>
        /// Only authUser is sent; dwUser and dwPassword are out parameters that the reply fills.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetDWCredentials", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetDWCredentials(string authUser, out string dwUser, out string dwPassword) {
            object[] results = this.Invoke("GetDWCredentials", new object[] {
                        authUser});
            // For out parameters the result array holds the return value first and the out values
            // after it in declaration order, so index 1 is dwUser.
            dwUser = ((string)(results[1]));
            // Index 2 is dwPassword, the second out parameter.
            dwPassword = ((string)(results[2]));
            // Both out parameters are assigned before the bool is returned, as C# requires.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The result is unboxed as a double, so the reply element must be xs:double.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetShapeTime", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public double GetShapeTime(string connect) {
            object[] results = this.Invoke("GetShapeTime", new object[] {
                        connect});
            return ((double)(results[0]));
        }
        
        /// <summary>
        /// No connect key: the target is named by subsystem, server, port and engine. Port is a
        /// string, not a number, and loglevel is the only int argument.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/ExecuteEQLRequest", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ExecuteEQLRequest(string subsystem, string server, string port, string engine, int loglevel, string request) {
            object[] results = this.Invoke("ExecuteEQLRequest", new object[] {
                        subsystem,
                        server,
                        port,
                        engine,
                        loglevel,
                        request});
            // The reply to request comes back as one string, not parsed here.
            return ((string)(results[0]));
        }
        
        // The full overloads of the asynchronous calls whose short forms stand in DWebService.Events.cs, DWebService.ViewOperations.cs and DWebService.ExceptionsAndMembers.cs.
        public void GetAccessCountAsync(string connect, object userState) {
            // The callback delegate is built on the first call and kept in the field, so later
            // calls reuse the same delegate instead of creating a new one.
            if ((this.GetAccessCountOperationCompleted == null)) {
                this.GetAccessCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAccessCountOperationCompleted);
            }
            // InvokeAsync returns at once. When the call ends, the callback is posted through the
            // synchronization context captured at the start, so in a UI application the handler
            // runs on the thread that began the call.
            this.InvokeAsync("GetAccessCount", new object[] {
                        connect}, this.GetAccessCountOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per finished call, whether it succeeded, failed or was cancelled.
        /// </summary>
        private void OnGetAccessCountOperationCompleted(object arg) {
            // With no handler subscribed, the outcome, including any error, is dropped without a
            // trace.
            if ((this.GetAccessCountCompleted != null)) {
                // The base class always passes an InvokeCompletedEventArgs through the object
                // argument, so this cast holds for every callback it posts.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The whole Results array is handed to the typed event args along with Error,
                // Cancelled and the caller's userState, which tells apart overlapping calls.
                this.GetAccessCountCompleted(this, new GetAccessCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The Position argument travels after connect, matching the order of the synchronous form.
        /// </summary>
        public void EnableSpecificListAsync(string connect, int Position, object userState) {
            if ((this.EnableSpecificListOperationCompleted == null)) {
                // Lazily creates the cached callback in the same way as GetAccessCountAsync.
                this.EnableSpecificListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEnableSpecificListOperationCompleted);
            }
            // userState comes back unchanged in the completion event, so a caller can tell which
            // of several pending calls has finished.
            this.InvokeAsync("EnableSpecificList", new object[] {
                        connect,
                        Position}, this.EnableSpecificListOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for EnableSpecificList.
        /// </summary>
        private void OnEnableSpecificListOperationCompleted(object arg) {
            if ((this.EnableSpecificListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Plain AsyncCompletedEventArgs is used because no return value is carried, so a
                // handler learns only the error, the cancellation flag and the userState.
                this.EnableSpecificListCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// No connect key; five values identify the request, with the columns string between
        /// uniqueNames and view.
        /// </summary>
        public void GetMembersDatasetWithOrderAsync(string[] uniqueNames, string columns, string view, string userName, string password, object userState) {
            if ((this.GetMembersDatasetWithOrderOperationCompleted == null)) {
                // The callback field is shared by every call to this operation on this instance.
                this.GetMembersDatasetWithOrderOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMembersDatasetWithOrderOperationCompleted);
            }
            // The argument array must keep the parameter order, or the elements are bound to the
            // wrong names.
            this.InvokeAsync("GetMembersDatasetWithOrder", new object[] {
                        uniqueNames,
                        columns,
                        view,
                        userName,
                        password}, this.GetMembersDatasetWithOrderOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetMembersDatasetWithOrderCompleted once the call has ended.
        /// </summary>
        private void OnGetMembersDatasetWithOrderOperationCompleted(object arg) {
            if ((this.GetMembersDatasetWithOrderCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed through untouched; the DataSet sits unread in the array until
                // a handler reaches into the event args.
                this.GetMembersDatasetWithOrderCompleted(this, new GetMembersDatasetWithOrderCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Returns true only for a URL whose host is localhost and whose port is 1024 or higher.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            // Null and empty strings return false here, before the Uri constructor can reject
            // them.
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // The Uri constructor throws UriFormatException for a relative or malformed string
            // instead of returning false.
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                // Both conditions held: the host name is localhost and the port is at least 1024.
                return true;
            }
            // Any other host, or a port below 1024, lands here.
            return false;
        }
    }
}
