#pragma warning disable 1591

namespace Ixritra.PM.Decision.UIControls.DWebService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Data;
    
    
    public partial class DWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/EvaluateExceptionByName", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EvaluateExceptionByName(string viewName, string userName, string password, string exceptionName) {
            // Invoke sends the four arguments as wrapped, literal child elements in exactly this
            // array order, so the order must match the service's parameter order. The operation
            // returns nothing, but a SOAP fault or transport failure still comes back from Invoke
            // as an exception, so callers see failures here.
            object[] results = this.Invoke("EvaluateExceptionByName", new object[] {
                        viewName,
                        userName,
                        password,
                        exceptionName});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginEvaluateExceptionByName(string viewName, string userName, string password, string exceptionName, System.AsyncCallback callback, object asyncState) {
            // Sends the same request without blocking the caller. The returned IAsyncResult is the
            // token EndEvaluateExceptionByName needs. The callback runs when the response arrives,
            // and asyncState can be read back from the token.
            return this.BeginInvoke("EvaluateExceptionByName", new object[] {
                        viewName,
                        userName,
                        password,
                        exceptionName}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndEvaluateExceptionByName(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the call begun by BeginEvaluateExceptionByName and rethrows any
            // fault it hit. This operation has no return value, so calling it is the only way to
            // observe failure in this pattern.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void EvaluateExceptionByNameAsync(string viewName, string userName, string password, string exceptionName) {
            // Forwards with a null userState. Overlapping calls started this way all report the
            // same UserState, so a handler cannot tell them apart.
            this.EvaluateExceptionByNameAsync(viewName, userName, password, exceptionName, null);
        }
        
        /// <remarks/>
        public void EvaluateExceptionByNameAsync(string viewName, string userName, string password, string exceptionName, object userState) {
            // The completion delegate is built on the first event-based call and reused after
            // that. Every later EvaluateExceptionByName async call reports through the same
            // OnEvaluateExceptionByNameOperationCompleted method.
            if ((this.EvaluateExceptionByNameOperationCompleted == null)) {
                this.EvaluateExceptionByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEvaluateExceptionByNameOperationCompleted);
            }
            // InvokeAsync captures the current synchronization context and later posts the
            // completion delegate to it. In a UI application, the Completed event is then raised
            // on the thread that started the call.
            this.InvokeAsync("EvaluateExceptionByName", new object[] {
                        viewName,
                        userName,
                        password,
                        exceptionName}, this.EvaluateExceptionByNameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the completion as a plain object, because SendOrPostCallback takes object. It
        /// adapts the completion to the AsyncCompletedEventArgs this void operation exposes.
        /// </summary>
        private void OnEvaluateExceptionByNameOperationCompleted(object arg) {
            // If nothing is subscribed, the outcome is not reported anywhere, including any Error.
            if ((this.EvaluateExceptionByNameCompleted != null)) {
                // The cast holds because InvokeAsync hands InvokeCompletedEventArgs to the
                // SendOrPostCallback it was given.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Only Error, Cancelled and UserState are forwarded. Results carries no return
                // value for this operation, so no custom event-args type is needed.
                this.EvaluateExceptionByNameCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("CompressionHeaderValue")]
        [ClientZipSoapExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetExceptions", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetExceptions(string viewName, string userName, string password, int exceptionType, int exceptionFilter, int dataFilter) {
            // Besides the language header, this method carries CompressionHeaderValue and the
            // ClientZipSoapExtension attribute. Both come into effect inside this Invoke for the
            // request and for the DataSet response. The three int filters are sent as plain
            // integers, with no client-side range check.
            object[] results = this.Invoke("GetExceptions", new object[] {
                        viewName,
                        userName,
                        password,
                        exceptionType,
                        exceptionFilter,
                        dataFilter});
            // results[0] is the deserialized return element. A null result passes through as null,
            // and any other type makes the cast throw InvalidCastException.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetExceptions(string viewName, string userName, string password, int exceptionType, int exceptionFilter, int dataFilter, System.AsyncCallback callback, object asyncState) {
            // Takes the same six arguments in the same order as GetExceptions. Pass the returned
            // token to EndGetExceptions to get the DataSet.
            return this.BeginInvoke("GetExceptions", new object[] {
                        viewName,
                        userName,
                        password,
                        exceptionType,
                        exceptionFilter,
                        dataFilter}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetExceptions(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the call has finished if it has not already, and rethrows any
            // fault before the result array is read.
            object[] results = this.EndInvoke(asyncResult);
            // Uses the same first-element cast as the blocking GetExceptions, so the same null and
            // type rules apply.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void GetExceptionsAsync(string viewName, string userName, string password, int exceptionType, int exceptionFilter, int dataFilter) {
            // Forwards with a null userState to the overload that registers the completion
            // delegate.
            this.GetExceptionsAsync(viewName, userName, password, exceptionType, exceptionFilter, dataFilter, null);
        }
        
        /// <remarks/>
        public void GetExceptionsAsync(string viewName, string userName, string password, int exceptionType, int exceptionFilter, int dataFilter, object userState) {
            // The callback field stays null until the first event-based GetExceptions call, then
            // keeps the delegate for the life of this proxy.
            if ((this.GetExceptionsOperationCompleted == null)) {
                this.GetExceptionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetExceptionsOperationCompleted);
            }
            // When the response arrives, OnGetExceptionsOperationCompleted runs on the context
            // captured here, and that is where GetExceptionsCompleted is raised.
            this.InvokeAsync("GetExceptions", new object[] {
                        viewName,
                        userName,
                        password,
                        exceptionType,
                        exceptionFilter,
                        dataFilter}, this.GetExceptionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per completed GetExceptionsAsync call, on the captured context.
        /// </summary>
        private void OnGetExceptionsOperationCompleted(object arg) {
            if ((this.GetExceptionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Unlike the void operations, this passes invokeArgs.Results on, so the handler's
                // event args carry the response array along with Error, Cancelled and UserState.
                this.GetExceptionsCompleted(this, new GetExceptionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [ClientZipSoapExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CompressionHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/AddException", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddException(string viewName, string userName, string password, System.Data.DataSet newException) {
            // The DataSet is serialized as a single request element. The compression header and
            // ClientZipSoapExtension attribute apply to this outgoing payload, which may be large.
            // The operation returns nothing, but a fault still throws here.
            object[] results = this.Invoke("AddException", new object[] {
                        viewName,
                        userName,
                        password,
                        newException});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddException(string viewName, string userName, string password, System.Data.DataSet newException, System.AsyncCallback callback, object asyncState) {
            // Begins the AddException request. The DataSet is captured in the argument array at
            // this point, so any change made to it before the request is serialized could still be
            // sent.
            return this.BeginInvoke("AddException", new object[] {
                        viewName,
                        userName,
                        password,
                        newException}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAddException(System.IAsyncResult asyncResult) {
            // Completes the call begun by BeginAddException and surfaces any fault. There is no
            // result to read.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void AddExceptionAsync(string viewName, string userName, string password, System.Data.DataSet newException) {
            // Forwards with a null userState.
            this.AddExceptionAsync(viewName, userName, password, newException, null);
        }
        
        /// <remarks/>
        public void AddExceptionAsync(string viewName, string userName, string password, System.Data.DataSet newException, object userState) {
            // The delegate is created on first use and shared by every later AddExceptionAsync
            // call.
            if ((this.AddExceptionOperationCompleted == null)) {
                this.AddExceptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddExceptionOperationCompleted);
            }
            // The outcome comes back only through AddExceptionCompleted, raised from
            // OnAddExceptionOperationCompleted.
            this.InvokeAsync("AddException", new object[] {
                        viewName,
                        userName,
                        password,
                        newException}, this.AddExceptionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Adapts the library's completion args for a void operation. The pattern matches
        /// OnEvaluateExceptionByNameOperationCompleted.
        /// </summary>
        private void OnAddExceptionOperationCompleted(object arg) {
            if ((this.AddExceptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Raises AddExceptionCompleted with error, cancellation and user state only,
                // because no value comes back.
                this.AddExceptionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetExceptionRanges", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetExceptionRanges(string connectString, string userName, int id, System.Data.DataSet ranges) {
            // Unlike most operations here, this one carries no SOAP header attributes. It takes
            // connectString and an int id instead of a view name and password, and the DataSet of
            // ranges goes last.
            object[] results = this.Invoke("SetExceptionRanges", new object[] {
                        connectString,
                        userName,
                        id,
                        ranges});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetExceptionRanges(string connectString, string userName, int id, System.Data.DataSet ranges, System.AsyncCallback callback, object asyncState) {
            // Begins SetExceptionRanges without blocking. The arguments go in the same order as in
            // the blocking method.
            return this.BeginInvoke("SetExceptionRanges", new object[] {
                        connectString,
                        userName,
                        id,
                        ranges}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetExceptionRanges(System.IAsyncResult asyncResult) {
            // Waits for and finishes the call begun by BeginSetExceptionRanges, rethrowing any
            // fault.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SetExceptionRangesAsync(string connectString, string userName, int id, System.Data.DataSet ranges) {
            // Forwards with a null userState.
            this.SetExceptionRangesAsync(connectString, userName, id, ranges, null);
        }
        
        /// <remarks/>
        public void SetExceptionRangesAsync(string connectString, string userName, int id, System.Data.DataSet ranges, object userState) {
            // Creates the completion delegate on first use only.
            if ((this.SetExceptionRangesOperationCompleted == null)) {
                this.SetExceptionRangesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetExceptionRangesOperationCompleted);
            }
            // SetExceptionRangesCompleted is raised later from
            // OnSetExceptionRangesOperationCompleted on the captured context.
            this.InvokeAsync("SetExceptionRanges", new object[] {
                        connectString,
                        userName,
                        id,
                        ranges}, this.SetExceptionRangesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Adapts the completion of this void operation to AsyncCompletedEventArgs.
        /// </summary>
        private void OnSetExceptionRangesOperationCompleted(object arg) {
            // With no subscriber, a failed range update goes unreported in the event-based
            // pattern.
            if ((this.SetExceptionRangesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetExceptionRangesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/FillInOffGridMemberUniqueNames", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] FillInOffGridMemberUniqueNames(string view, string userName, string password, string[] memberUniqueNames) {
            // The whole memberUniqueNames array is serialized as one request element, and the
            // language header is attached because of the method's header attribute.
            object[] results = this.Invoke("FillInOffGridMemberUniqueNames", new object[] {
                        view,
                        userName,
                        password,
                        memberUniqueNames});
            // The response is cast to string[]. Its length and order are whatever the service
            // returns, and nothing here checks them against memberUniqueNames.
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginFillInOffGridMemberUniqueNames(string view, string userName, string password, string[] memberUniqueNames, System.AsyncCallback callback, object asyncState) {
            // Begins the same request. Pass the token to EndFillInOffGridMemberUniqueNames to get
            // the array.
            return this.BeginInvoke("FillInOffGridMemberUniqueNames", new object[] {
                        view,
                        userName,
                        password,
                        memberUniqueNames}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndFillInOffGridMemberUniqueNames(System.IAsyncResult asyncResult) {
            // Rethrows any fault from the call before the array is read.
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void FillInOffGridMemberUniqueNamesAsync(string view, string userName, string password, string[] memberUniqueNames) {
            // Forwards with a null userState.
            this.FillInOffGridMemberUniqueNamesAsync(view, userName, password, memberUniqueNames, null);
        }
        
        /// <remarks/>
        public void FillInOffGridMemberUniqueNamesAsync(string view, string userName, string password, string[] memberUniqueNames, object userState) {
            // Creates the delegate once and reuses it.
            if ((this.FillInOffGridMemberUniqueNamesOperationCompleted == null)) {
                this.FillInOffGridMemberUniqueNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFillInOffGridMemberUniqueNamesOperationCompleted);
            }
            // Completion reaches FillInOffGridMemberUniqueNamesCompleted through
            // OnFillInOffGridMemberUniqueNamesOperationCompleted.
            this.InvokeAsync("FillInOffGridMemberUniqueNames", new object[] {
                        view,
                        userName,
                        password,
                        memberUniqueNames}, this.FillInOffGridMemberUniqueNamesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs on the captured context when the call finishes.
        /// </summary>
        private void OnFillInOffGridMemberUniqueNamesOperationCompleted(object arg) {
            if ((this.FillInOffGridMemberUniqueNamesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results on, so the handler's event args hold the returned string array.
                this.FillInOffGridMemberUniqueNamesCompleted(this, new FillInOffGridMemberUniqueNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/FillInOffGridMemberNames", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] FillInOffGridMemberNames(string view, string userName, string password, string[] memberUniqueNames) {
            // Takes the same four arguments as FillInOffGridMemberUniqueNames but names the
            // FillInOffGridMemberNames action, so swapping the two methods changes the request
            // only in its operation name.
            object[] results = this.Invoke("FillInOffGridMemberNames", new object[] {
                        view,
                        userName,
                        password,
                        memberUniqueNames});
            // Casts the first element to string[]. A null response stays null.
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginFillInOffGridMemberNames(string view, string userName, string password, string[] memberUniqueNames, System.AsyncCallback callback, object asyncState) {
            // Begins FillInOffGridMemberNames. Pass the token to EndFillInOffGridMemberNames.
            return this.BeginInvoke("FillInOffGridMemberNames", new object[] {
                        view,
                        userName,
                        password,
                        memberUniqueNames}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndFillInOffGridMemberNames(System.IAsyncResult asyncResult) {
            // Blocks until the call finishes and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void FillInOffGridMemberNamesAsync(string view, string userName, string password, string[] memberUniqueNames) {
            // Forwards with a null userState.
            this.FillInOffGridMemberNamesAsync(view, userName, password, memberUniqueNames, null);
        }
        
        /// <remarks/>
        public void FillInOffGridMemberNamesAsync(string view, string userName, string password, string[] memberUniqueNames, object userState) {
            // Creates the delegate on first use only.
            if ((this.FillInOffGridMemberNamesOperationCompleted == null)) {
                this.FillInOffGridMemberNamesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFillInOffGridMemberNamesOperationCompleted);
            }
            // The result arrives through FillInOffGridMemberNamesCompleted.
            this.InvokeAsync("FillInOffGridMemberNames", new object[] {
                        view,
                        userName,
                        password,
                        memberUniqueNames}, this.FillInOffGridMemberNamesOperationCompleted, userState);
        }
        
        private void OnFillInOffGridMemberNamesOperationCompleted(object arg) {
            if ((this.FillInOffGridMemberNamesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results on, so the handler's event args carry the returned names.
                this.FillInOffGridMemberNamesCompleted(this, new FillInOffGridMemberNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetHandleFromUniqueName", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetHandleFromUniqueName(string connect, string uniqueName) {
            // No header attributes: only connect and uniqueName travel in the request body, so the
            // language header is not sent.
            object[] results = this.Invoke("GetHandleFromUniqueName", new object[] {
                        connect,
                        uniqueName});
            // (int) unboxes the first element. A value that is missing or not an int makes this
            // line throw instead of returning a default.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetHandleFromUniqueName(string connect, string uniqueName, System.AsyncCallback callback, object asyncState) {
            // Begins GetHandleFromUniqueName. EndGetHandleFromUniqueName returns the int.
            return this.BeginInvoke("GetHandleFromUniqueName", new object[] {
                        connect,
                        uniqueName}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetHandleFromUniqueName(System.IAsyncResult asyncResult) {
            // Rethrows any fault before unboxing.
            object[] results = this.EndInvoke(asyncResult);
            // Uses the same unboxing as the blocking form, with the same failure when the value is
            // missing.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetHandleFromUniqueNameAsync(string connect, string uniqueName) {
            // Forwards with a null userState.
            this.GetHandleFromUniqueNameAsync(connect, uniqueName, null);
        }
        
        /// <remarks/>
        public void GetHandleFromUniqueNameAsync(string connect, string uniqueName, object userState) {
            // Creates the delegate on first use only.
            if ((this.GetHandleFromUniqueNameOperationCompleted == null)) {
                this.GetHandleFromUniqueNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetHandleFromUniqueNameOperationCompleted);
            }
            // The handle is delivered through GetHandleFromUniqueNameCompleted.
            this.InvokeAsync("GetHandleFromUniqueName", new object[] {
                        connect,
                        uniqueName}, this.GetHandleFromUniqueNameOperationCompleted, userState);
        }
        
        private void OnGetHandleFromUniqueNameOperationCompleted(object arg) {
            if ((this.GetHandleFromUniqueNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results on, so the handler's event args hold the returned int in the
                // response array.
                this.GetHandleFromUniqueNameCompleted(this, new GetHandleFromUniqueNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetUniqueNameFromHandle", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUniqueNameFromHandle(string connect, int handle) {
            // The int handle is sent as an integer element next to the connect string. No headers
            // are attached.
            object[] results = this.Invoke("GetUniqueNameFromHandle", new object[] {
                        connect,
                        handle});
            // The string cast lets a null response through as null.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUniqueNameFromHandle(string connect, int handle, System.AsyncCallback callback, object asyncState) {
            // Begins GetUniqueNameFromHandle without blocking.
            return this.BeginInvoke("GetUniqueNameFromHandle", new object[] {
                        connect,
                        handle}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetUniqueNameFromHandle(System.IAsyncResult asyncResult) {
            // Finishes the call and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetUniqueNameFromHandleAsync(string connect, int handle) {
            // Forwards with a null userState.
            this.GetUniqueNameFromHandleAsync(connect, handle, null);
        }
        
        /// <remarks/>
        public void GetUniqueNameFromHandleAsync(string connect, int handle, object userState) {
            // Creates the delegate on first use only.
            if ((this.GetUniqueNameFromHandleOperationCompleted == null)) {
                this.GetUniqueNameFromHandleOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUniqueNameFromHandleOperationCompleted);
            }
            // The name arrives through GetUniqueNameFromHandleCompleted.
            this.InvokeAsync("GetUniqueNameFromHandle", new object[] {
                        connect,
                        handle}, this.GetUniqueNameFromHandleOperationCompleted, userState);
        }
        
        private void OnGetUniqueNameFromHandleOperationCompleted(object arg) {
            if ((this.GetUniqueNameFromHandleCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards Results along with the error and state.
                this.GetUniqueNameFromHandleCompleted(this, new GetUniqueNameFromHandleCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetHandleFromName", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetHandleFromName(string connect, string name, int occurrence) {
            // occurrence is sent alongside name as a separate int element. The request is
            // unchanged whatever value it has, and no client-side check is made.
            object[] results = this.Invoke("GetHandleFromName", new object[] {
                        connect,
                        name,
                        occurrence});
            // Unboxes the first element. This throws if the response holds no int.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetHandleFromName(string connect, string name, int occurrence, System.AsyncCallback callback, object asyncState) {
            // Begins GetHandleFromName with the same three arguments in order.
            return this.BeginInvoke("GetHandleFromName", new object[] {
                        connect,
                        name,
                        occurrence}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetHandleFromName(System.IAsyncResult asyncResult) {
            // Waits for the call and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetHandleFromNameAsync(string connect, string name, int occurrence) {
            // Forwards with a null userState.
            this.GetHandleFromNameAsync(connect, name, occurrence, null);
        }
        
        /// <remarks/>
        public void GetHandleFromNameAsync(string connect, string name, int occurrence, object userState) {
            // Creates the delegate on first use only.
            if ((this.GetHandleFromNameOperationCompleted == null)) {
                this.GetHandleFromNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetHandleFromNameOperationCompleted);
            }
            // Completion is reported through GetHandleFromNameCompleted.
            this.InvokeAsync("GetHandleFromName", new object[] {
                        connect,
                        name,
                        occurrence}, this.GetHandleFromNameOperationCompleted, userState);
        }
        
        private void OnGetHandleFromNameOperationCompleted(object arg) {
            if ((this.GetHandleFromNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results on for the returned handle.
                this.GetHandleFromNameCompleted(this, new GetHandleFromNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetBaseMember", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetBaseMember(string connect, string dimensionUniqueName) {
            // Sends connect and dimensionUniqueName with no headers, like the other handle and
            // name lookups.
            object[] results = this.Invoke("GetBaseMember", new object[] {
                        connect,
                        dimensionUniqueName});
            // Returns the first element as a string. Null passes through.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetBaseMember(string connect, string dimensionUniqueName, System.AsyncCallback callback, object asyncState) {
            // Begins GetBaseMember without blocking.
            return this.BeginInvoke("GetBaseMember", new object[] {
                        connect,
                        dimensionUniqueName}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetBaseMember(System.IAsyncResult asyncResult) {
            // Finishes the call begun by BeginGetBaseMember and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetBaseMemberAsync(string connect, string dimensionUniqueName) {
            // Forwards with a null userState.
            this.GetBaseMemberAsync(connect, dimensionUniqueName, null);
        }
        
        /// <remarks/>
        public void GetBaseMemberAsync(string connect, string dimensionUniqueName, object userState) {
            // Creates the delegate on first use only.
            if ((this.GetBaseMemberOperationCompleted == null)) {
                this.GetBaseMemberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetBaseMemberOperationCompleted);
            }
            // The result is delivered through GetBaseMemberCompleted.
            this.InvokeAsync("GetBaseMember", new object[] {
                        connect,
                        dimensionUniqueName}, this.GetBaseMemberOperationCompleted, userState);
        }
        
        private void OnGetBaseMemberOperationCompleted(object arg) {
            if ((this.GetBaseMemberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Forwards Results so the handler can read the returned string.
                this.GetBaseMemberCompleted(this, new GetBaseMemberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/TestCredentials", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string TestCredentials() {
            // Sends an empty argument array, so the request body holds only the wrapper element.
            // Only proxy-level settings accompany this call.
            object[] results = this.Invoke("TestCredentials", new object[0]);
            // Returns the first element as a string. Null passes through.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginTestCredentials(System.AsyncCallback callback, object asyncState) {
            // Begins TestCredentials with no operation arguments.
            return this.BeginInvoke("TestCredentials", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndTestCredentials(System.IAsyncResult asyncResult) {
            // Rethrows any fault, such as an authentication failure reported by the transport,
            // before the string is read.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void TestCredentialsAsync() {
            // Forwards with a null userState.
            this.TestCredentialsAsync(null);
        }
        
        /// <remarks/>
        public void TestCredentialsAsync(object userState) {
            // Creates the delegate on first use only.
            if ((this.TestCredentialsOperationCompleted == null)) {
                this.TestCredentialsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnTestCredentialsOperationCompleted);
            }
            // The result is delivered through TestCredentialsCompleted.
            this.InvokeAsync("TestCredentials", new object[0], this.TestCredentialsOperationCompleted, userState);
        }
        
        private void OnTestCredentialsOperationCompleted(object arg) {
            if ((this.TestCredentialsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results on, so the handler's event args carry the returned string.
                this.TestCredentialsCompleted(this, new TestCredentialsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetMembersDataset", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [ClientZipSoapExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CompressionHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        public System.Data.DataSet GetMembersDataset(string[] uniqueNames, string columns, string view, string userName, string password) {
            // Here uniqueNames comes first and the credentials last, the reverse of the view-first
            // order used by the other operations. columns is a single string, not an array.
            object[] results = this.Invoke("GetMembersDataset", new object[] {
                        uniqueNames,
                        columns,
                        view,
                        userName,
                        password});
            // Casts the response to DataSet. The compression extension attribute on this method
            // takes part in reading that response.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetMembersDataset(string[] uniqueNames, string columns, string view, string userName, string password, System.AsyncCallback callback, object asyncState) {
            // Begins GetMembersDataset. The arguments go in the same uniqueNames-first order as
            // the blocking form.
            return this.BeginInvoke("GetMembersDataset", new object[] {
                        uniqueNames,
                        columns,
                        view,
                        userName,
                        password}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetMembersDataset(System.IAsyncResult asyncResult) {
            // Blocks until the call finishes and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void GetMembersDatasetAsync(string[] uniqueNames, string columns, string view, string userName, string password) {
            // Forwards with a null userState.
            this.GetMembersDatasetAsync(uniqueNames, columns, view, userName, password, null);
        }
        
        /// <remarks/>
        public void GetMembersDatasetAsync(string[] uniqueNames, string columns, string view, string userName, string password, object userState) {
            // Creates the delegate on first use only.
            if ((this.GetMembersDatasetOperationCompleted == null)) {
                this.GetMembersDatasetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMembersDatasetOperationCompleted);
            }
            // The DataSet is delivered through GetMembersDatasetCompleted.
            this.InvokeAsync("GetMembersDataset", new object[] {
                        uniqueNames,
                        columns,
                        view,
                        userName,
                        password}, this.GetMembersDatasetOperationCompleted, userState);
        }
        
        private void OnGetMembersDatasetOperationCompleted(object arg) {
            if ((this.GetMembersDatasetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results on, so the handler's event args carry the DataSet.
                this.GetMembersDatasetCompleted(this, new GetMembersDatasetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("CompressionHeaderValue")]
        [ClientZipSoapExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetMembersDatasetWithOrder", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetMembersDatasetWithOrder(string[] uniqueNames, string columns, string view, string userName, string password) {
            // Takes the same argument list, order and header attributes as GetMembersDataset. Only
            // the action name differs, and that name is what selects the service's handling.
            object[] results = this.Invoke("GetMembersDatasetWithOrder", new object[] {
                        uniqueNames,
                        columns,
                        view,
                        userName,
                        password});
            // Casts the response to DataSet. Null passes through.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetMembersDatasetWithOrder(string[] uniqueNames, string columns, string view, string userName, string password, System.AsyncCallback callback, object asyncState) {
            // Begins GetMembersDatasetWithOrder. Pass the token to EndGetMembersDatasetWithOrder.
            return this.BeginInvoke("GetMembersDatasetWithOrder", new object[] {
                        uniqueNames,
                        columns,
                        view,
                        userName,
                        password}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndGetMembersDatasetWithOrder(System.IAsyncResult asyncResult) {
            // Waits for the call and rethrows any fault.
            object[] results = this.EndInvoke(asyncResult);
            // Casts the response to DataSet, the same as the blocking form.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public void GetMembersDatasetWithOrderAsync(string[] uniqueNames, string columns, string view, string userName, string password) {
            // Forwards with a null userState to the overload that takes a userState.
            this.GetMembersDatasetWithOrderAsync(uniqueNames, columns, view, userName, password, null);
        }
    }
}

#pragma warning restore 1591
