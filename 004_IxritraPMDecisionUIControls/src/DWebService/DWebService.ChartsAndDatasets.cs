/*
 * Calls a remote SOAP service for data-source lookup, chart and overview creation, dataset reads
 * and updates, view cleanup and exception handling, offering each operation three ways: a blocking
 * call, a Begin/End pair and an event-based Async method. Each blocking or Begin call packs its
 * arguments, in declared order, into an object array and passes it with the operation name to the
 * SoapHttpClientProtocol base class. The base class serializes a wrapped literal request and
 * returns the response parts as an array, with the return value first where there is one. The
 * Async methods keep one SendOrPostCallback field per operation, created on first use, whose
 * handler turns the base class's InvokeCompletedEventArgs into a typed completed event. The
 * dataset operations also carry SOAP header attributes and ClientZipSoapExtensionAttribute, which
 * take effect when the base class makes the call.
 */
namespace Ixritra.PM.Decision.UIControls.DWebService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class DWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The attribute supplies the SOAPAction and the namespaces of the request and response
        /// elements. With Wrapped style the operation name becomes the request element and each
        /// argument becomes a child element named after its C# parameter, so renaming Connect
        /// changes the message the service receives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetDatasourceType", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetDatasourceType(string Connect) {
            // Invoke blocks the calling thread until the response arrives, and a SOAP fault
            // returned by the service is thrown here as a SoapException. The array holds a single
            // element because the operation takes one argument.
            object[] results = this.Invoke("GetDatasourceType", new object[] {
                        Connect});
            // Index 0 of the response array holds the return value; the cast expects a string
            // there and passes a null result through unchanged.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking and returns at once. The callback runs when the
        /// request ends, and asyncState comes back as the AsyncState of the returned IAsyncResult.
        /// That IAsyncResult must later be passed to EndGetDatasourceType to obtain the string.
        /// </summary>
        public System.IAsyncResult BeginGetDatasourceType(string Connect, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDatasourceType", new object[] {
                        Connect}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes only an IAsyncResult returned by BeginGetDatasourceType on this proxy; passing one
        /// from another operation breaks the string cast.
        /// </summary>
        public string EndGetDatasourceType(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running, and it rethrows here any error
            // raised during the request, so a fault reaches the caller at this point rather than
            // in Begin.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, so the completion event cannot tell this call apart from
        /// another GetDatasourceTypeAsync call made without a state.
        /// </summary>
        public void GetDatasourceTypeAsync(string Connect) {
            this.GetDatasourceTypeAsync(Connect, null);
        }
        
        /// <summary>
        /// Event-based form: the result arrives through GetDatasourceTypeCompleted, and userState
        /// is returned on the event args so the handler can match a completion to its request.
        /// </summary>
        public void GetDatasourceTypeAsync(string Connect, object userState) {
            // The delegate is built only once and kept in the field, so repeated calls reuse it
            // rather than allocating a new callback each time.
            if ((this.GetDatasourceTypeOperationCompleted == null)) {
                this.GetDatasourceTypeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDatasourceTypeOperationCompleted);
            }
            // InvokeAsync returns at once. When the request ends, the base class posts the
            // callback through the synchronization context that was current when the call began,
            // so a handler attached from a UI thread runs on that thread.
            this.InvokeAsync("GetDatasourceType", new object[] {
                        Connect}, this.GetDatasourceTypeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs once per completed GetDatasourceTypeAsync request, with arg carrying the response
        /// or the error.
        /// </summary>
        private void OnGetDatasourceTypeOperationCompleted(object arg) {
            // If no handler is attached, the result and any error are dropped without notice.
            if ((this.GetDatasourceTypeCompleted != null)) {
                // InvokeAsync always supplies an InvokeCompletedEventArgs here, so the cast holds
                // for calls started through GetDatasourceTypeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the raw Results array, Error, Cancelled flag and UserState into the typed
                // args, which give the handler the string result.
                this.GetDatasourceTypeCompleted(this, new GetDatasourceTypeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same wrapped literal binding as GetDatasourceType, but this operation returns an int.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/AddChart", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddChart(string Connect) {
            // For example, AddChart("c") sends one child element named Connect and receives one
            // response part.
            object[] results = this.Invoke("AddChart", new object[] {
                        Connect});
            // Unboxes the response part to int; the element at index 0 must be a boxed int for the
            // cast to succeed.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The caller keeps the returned IAsyncResult and hands it to EndAddChart when the callback
        /// fires or when it chooses to wait.
        /// </summary>
        public System.IAsyncResult BeginAddChart(string Connect, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddChart", new object[] {
                        Connect}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the matching BeginAddChart request has finished, then unboxes its int
        /// result.
        /// </summary>
        public int EndAddChart(System.IAsyncResult asyncResult) {
            // Any exception from the request surfaces from EndInvoke rather than from
            // BeginAddChart.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Uses a null userState for the AddChartCompleted event.
        /// </summary>
        public void AddChartAsync(string Connect) {
            this.AddChartAsync(Connect, null);
        }
        
        /// <summary>
        /// The int result is delivered through AddChartCompleted instead of a return value.
        /// </summary>
        public void AddChartAsync(string Connect, object userState) {
            // Lazily creates the shared callback so that every AddChartAsync call routes through
            // OnAddChartOperationCompleted.
            if ((this.AddChartOperationCompleted == null)) {
                this.AddChartOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddChartOperationCompleted);
            }
            // Returns before the request completes, so the caller must attach the
            // AddChartCompleted handler before the response can arrive.
            this.InvokeAsync("AddChart", new object[] {
                        Connect}, this.AddChartOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the generic completion data into AddChartCompletedEventArgs for subscribers.
        /// </summary>
        private void OnAddChartOperationCompleted(object arg) {
            // When nothing is subscribed, the completion is dropped, including any error.
            if ((this.AddChartCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are passed through as received from the
                // base class.
                this.AddChartCompleted(this, new AddChartCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Operation with two parameters, so the request element contains a Connect child followed
        /// by a ViewID child.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/DeleteChart", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteChart(string Connect, int ViewID) {
            // Arguments go into the array in parameter order. For example, DeleteChart("c", 7)
            // sends {"c", 7}, and swapping them would pair each value with the wrong parameter.
            object[] results = this.Invoke("DeleteChart", new object[] {
                        Connect,
                        ViewID});
            // The service's answer is unboxed from index 0 as a bool.
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Starts DeleteChart without blocking; Connect and ViewID are packed in the same order as
        /// in the blocking call.
        /// </summary>
        public System.IAsyncResult BeginDeleteChart(string Connect, int ViewID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteChart", new object[] {
                        Connect,
                        ViewID}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginDeleteChart call and returns its bool, throwing any error the request
        /// raised.
        /// </summary>
        public bool EndDeleteChart(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult returned by BeginDeleteChart; each Begin should be
            // matched by exactly one End.
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the userState overload with null.
        /// </summary>
        public void DeleteChartAsync(string Connect, int ViewID) {
            this.DeleteChartAsync(Connect, ViewID, null);
        }
        
        /// <summary>
        /// Result and errors arrive through DeleteChartCompleted.
        /// </summary>
        public void DeleteChartAsync(string Connect, int ViewID, object userState) {
            // Only the first call creates the callback; later calls reuse it.
            if ((this.DeleteChartOperationCompleted == null)) {
                this.DeleteChartOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteChartOperationCompleted);
            }
            // Packs the arguments exactly as the synchronous call does, so the service sees the
            // same message.
            this.InvokeAsync("DeleteChart", new object[] {
                        Connect,
                        ViewID}, this.DeleteChartOperationCompleted, userState);
        }
        
        /// <summary>
        /// Invoked by the base class after a DeleteChartAsync request finishes.
        /// </summary>
        private void OnDeleteChartOperationCompleted(object arg) {
            // Skips the work when no handler is registered.
            if ((this.DeleteChartCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion data in DeleteChartCompletedEventArgs, which gives the
                // handler the bool outcome.
                this.DeleteChartCompleted(this, new DeleteChartCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The parameter here is named connectString, not Connect as in AddChart, so its request
        /// child element carries that name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/AddOverview", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddOverview(string connectString) {
            // Sends a single argument and waits for the int reply.
            object[] results = this.Invoke("AddOverview", new object[] {
                        connectString});
            // Unboxes the int found at index 0 of the response.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts AddOverview without blocking; pair it with EndAddOverview.
        /// </summary>
        public System.IAsyncResult BeginAddOverview(string connectString, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddOverview", new object[] {
                        connectString}, callback, asyncState);
        }
        
        /// <summary>
        /// Waits for the call started by BeginAddOverview to finish and returns its int.
        /// </summary>
        public int EndAddOverview(System.IAsyncResult asyncResult) {
            // Rethrows any failure from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Passes null as userState.
        /// </summary>
        public void AddOverviewAsync(string connectString) {
            this.AddOverviewAsync(connectString, null);
        }
        
        /// <summary>
        /// The outcome is reported through AddOverviewCompleted.
        /// </summary>
        public void AddOverviewAsync(string connectString, object userState) {
            // Creates the completion delegate once per proxy instance.
            if ((this.AddOverviewOperationCompleted == null)) {
                this.AddOverviewOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddOverviewOperationCompleted);
            }
            // Returns at once; completion is posted back through the captured synchronization
            // context.
            this.InvokeAsync("AddOverview", new object[] {
                        connectString}, this.AddOverviewOperationCompleted, userState);
        }
        
        /// <summary>
        /// Handles AddOverviewAsync completion by raising the typed event.
        /// </summary>
        private void OnAddOverviewOperationCompleted(object arg) {
            // Silently discards results when nothing is listening.
            if ((this.AddOverviewCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds AddOverviewCompletedEventArgs from the base-class completion data.
                this.AddOverviewCompleted(this, new AddOverviewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The two SoapHeaderAttribute entries name members of this proxy, LangHeaderValue and
        /// CompressionHeaderValue, that take part in the call as SOAP headers.
        /// ClientZipSoapExtensionAttribute attaches that class to this operation, and its effect is
        /// defined there. The order of the attributes on the method has no effect.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetDataset", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [Ixritra.PM.Decision.UIControls.ClientZipSoapExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CompressionHeaderValue")]
        public System.Data.DataSet GetDataset(string query, string view, string userName, string password) {
            // The query, view name and credentials are sent together as four body elements, in
            // this order.
            object[] results = this.Invoke("GetDataset", new object[] {
                        query,
                        view,
                        userName,
                        password});
            // The response part at index 0 is cast to DataSet, which has been deserialized from
            // the DataSet XML in the response.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking GetDataset. The headers and extension declared on GetDataset apply to this
        /// call too, because they are looked up by operation name.
        /// </summary>
        public System.IAsyncResult BeginGetDataset(string query, string view, string userName, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDataset", new object[] {
                        query,
                        view,
                        userName,
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// Retrieves the DataSet from a finished BeginGetDataset call.
        /// </summary>
        public System.Data.DataSet EndGetDataset(System.IAsyncResult asyncResult) {
            // Blocks if the request is still pending and propagates any error it raised.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetDatasetAsync(string query, string view, string userName, string password) {
            this.GetDatasetAsync(query, view, userName, password, null);
        }
        
        /// <summary>
        /// Event-based GetDataset; the DataSet reaches the handler through GetDatasetCompleted.
        /// </summary>
        public void GetDatasetAsync(string query, string view, string userName, string password, object userState) {
            // The shared callback is created on first use only.
            if ((this.GetDatasetOperationCompleted == null)) {
                this.GetDatasetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDatasetOperationCompleted);
            }
            // Sends the same four ordered arguments as the blocking call.
            this.InvokeAsync("GetDataset", new object[] {
                        query,
                        view,
                        userName,
                        password}, this.GetDatasetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for GetDatasetAsync requests.
        /// </summary>
        private void OnGetDatasetOperationCompleted(object arg) {
            // A completed request with no subscriber produces no notification.
            if ((this.GetDatasetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the raw Results array to GetDatasetCompletedEventArgs, which gives the
                // handler the DataSet.
                this.GetDatasetCompleted(this, new GetDatasetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Declares only the LangHeaderValue header, without the compression header or
        /// ClientZipSoapExtensionAttribute carried by GetDataset and UpdateDataset.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/UpdateRecordset", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateRecordset(string commandString, string view, string userName, string password) {
            // commandString takes the first position in the request, where GetDataset has its
            // query.
            object[] results = this.Invoke("UpdateRecordset", new object[] {
                        commandString,
                        view,
                        userName,
                        password});
            // Unboxes the service's int reply.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking UpdateRecordset, using the same four-argument order.
        /// </summary>
        public System.IAsyncResult BeginUpdateRecordset(string commandString, string view, string userName, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateRecordset", new object[] {
                        commandString,
                        view,
                        userName,
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes a BeginUpdateRecordset call and returns its int.
        /// </summary>
        public int EndUpdateRecordset(System.IAsyncResult asyncResult) {
            // Any error from the request is thrown here.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Uses null as userState.
        /// </summary>
        public void UpdateRecordsetAsync(string commandString, string view, string userName, string password) {
            this.UpdateRecordsetAsync(commandString, view, userName, password, null);
        }
        
        /// <summary>
        /// The int result and any error come back through UpdateRecordsetCompleted.
        /// </summary>
        public void UpdateRecordsetAsync(string commandString, string view, string userName, string password, object userState) {
            // The callback is allocated once and then reused.
            if ((this.UpdateRecordsetOperationCompleted == null)) {
                this.UpdateRecordsetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateRecordsetOperationCompleted);
            }
            // Returns at once; the callback fires when the request completes.
            this.InvokeAsync("UpdateRecordset", new object[] {
                        commandString,
                        view,
                        userName,
                        password}, this.UpdateRecordsetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for UpdateRecordsetAsync requests.
        /// </summary>
        private void OnUpdateRecordsetOperationCompleted(object arg) {
            // Returns without notification when no handler is attached.
            if ((this.UpdateRecordsetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Repackages the completion data as UpdateRecordsetCompletedEventArgs.
                this.UpdateRecordsetCompleted(this, new UpdateRecordsetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Carries the same two headers and extension as GetDataset, so the request sending the
        /// DataSet goes through the same header and extension handling as the response returning
        /// one.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("CompressionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/UpdateDataset", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [Ixritra.PM.Decision.UIControls.ClientZipSoapExtensionAttribute()]
        public int UpdateDataset(System.Data.DataSet dsChanges, string view, string userName, string password) {
            // dsChanges is serialized into the request body as a DataSet, followed by the view
            // name and credentials.
            object[] results = this.Invoke("UpdateDataset", new object[] {
                        dsChanges,
                        view,
                        userName,
                        password});
            // Unboxes the int reply from index 0.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking UpdateDataset; the DataSet is serialized when the request is sent, not when
        /// this method is called.
        /// </summary>
        public System.IAsyncResult BeginUpdateDataset(System.Data.DataSet dsChanges, string view, string userName, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateDataset", new object[] {
                        dsChanges,
                        view,
                        userName,
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginUpdateDataset call and returns its int.
        /// </summary>
        public int EndUpdateDataset(System.IAsyncResult asyncResult) {
            // Waits for completion and rethrows any error from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void UpdateDatasetAsync(System.Data.DataSet dsChanges, string view, string userName, string password) {
            this.UpdateDatasetAsync(dsChanges, view, userName, password, null);
        }
        
        /// <summary>
        /// Reports its result through UpdateDatasetCompleted.
        /// </summary>
        public void UpdateDatasetAsync(System.Data.DataSet dsChanges, string view, string userName, string password, object userState) {
            // The delegate is created on the first call and cached.
            if ((this.UpdateDatasetOperationCompleted == null)) {
                this.UpdateDatasetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateDatasetOperationCompleted);
            }
            // The argument order matches the blocking UpdateDataset call.
            this.InvokeAsync("UpdateDataset", new object[] {
                        dsChanges,
                        view,
                        userName,
                        password}, this.UpdateDatasetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Handles UpdateDatasetAsync completion.
        /// </summary>
        private void OnUpdateDatasetOperationCompleted(object arg) {
            // No subscriber means no notification.
            if ((this.UpdateDatasetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds UpdateDatasetCompletedEventArgs from the completion data.
                this.UpdateDatasetCompleted(this, new UpdateDatasetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same headers and extension as UpdateDataset; the only difference is the extra
        /// whereClause argument.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CompressionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/UpdateDatasetWithWhere", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [Ixritra.PM.Decision.UIControls.ClientZipSoapExtensionAttribute()]
        public int UpdateDatasetWithWhere(System.Data.DataSet dsChanges, string view, string userName, string password, string whereClause) {
            // whereClause is added as the fifth element, after the credentials. For example, the
            // array is {ds, view, user, pass, where}.
            object[] results = this.Invoke("UpdateDatasetWithWhere", new object[] {
                        dsChanges,
                        view,
                        userName,
                        password,
                        whereClause});
            // Unboxes the int reply.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form; whereClause sits before callback and asyncState.
        /// </summary>
        public System.IAsyncResult BeginUpdateDatasetWithWhere(System.Data.DataSet dsChanges, string view, string userName, string password, string whereClause, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateDatasetWithWhere", new object[] {
                        dsChanges,
                        view,
                        userName,
                        password,
                        whereClause}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int from a completed BeginUpdateDatasetWithWhere call.
        /// </summary>
        public int EndUpdateDatasetWithWhere(System.IAsyncResult asyncResult) {
            // Propagates any error raised by the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void UpdateDatasetWithWhereAsync(System.Data.DataSet dsChanges, string view, string userName, string password, string whereClause) {
            this.UpdateDatasetWithWhereAsync(dsChanges, view, userName, password, whereClause, null);
        }
        
        /// <summary>
        /// The result arrives through UpdateDatasetWithWhereCompleted.
        /// </summary>
        public void UpdateDatasetWithWhereAsync(System.Data.DataSet dsChanges, string view, string userName, string password, string whereClause, object userState) {
            // Cached once per proxy, like the other completion callbacks.
            if ((this.UpdateDatasetWithWhereOperationCompleted == null)) {
                this.UpdateDatasetWithWhereOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateDatasetWithWhereOperationCompleted);
            }
            // Sends the five arguments in the same order as the blocking call.
            this.InvokeAsync("UpdateDatasetWithWhere", new object[] {
                        dsChanges,
                        view,
                        userName,
                        password,
                        whereClause}, this.UpdateDatasetWithWhereOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for UpdateDatasetWithWhereAsync requests.
        /// </summary>
        private void OnUpdateDatasetWithWhereOperationCompleted(object arg) {
            // Completions are dropped when nothing is subscribed.
            if ((this.UpdateDatasetWithWhereCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion data as UpdateDatasetWithWhereCompletedEventArgs.
                this.UpdateDatasetWithWhereCompleted(this, new UpdateDatasetWithWhereCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Operation without arguments and with no extra headers or extension.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/FreeOldViews", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int FreeOldViews() {
            // An empty array rather than null is passed, giving a request element with no
            // children.
            object[] results = this.Invoke("FreeOldViews", new object[0]);
            // Unboxes the int returned by the service.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking FreeOldViews; only callback and state are needed.
        /// </summary>
        public System.IAsyncResult BeginFreeOldViews(System.AsyncCallback callback, object asyncState) {
            // Uses the same empty argument array as the blocking call.
            return this.BeginInvoke("FreeOldViews", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginFreeOldViews call and returns its int.
        /// </summary>
        public int EndFreeOldViews(System.IAsyncResult asyncResult) {
            // Rethrows any error from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Passes null as the only argument, which is the userState.
        /// </summary>
        public void FreeOldViewsAsync() {
            this.FreeOldViewsAsync(null);
        }
        
        /// <summary>
        /// Reports its result through FreeOldViewsCompleted.
        /// </summary>
        public void FreeOldViewsAsync(object userState) {
            // Creates the callback only on the first call.
            if ((this.FreeOldViewsOperationCompleted == null)) {
                this.FreeOldViewsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFreeOldViewsOperationCompleted);
            }
            // Sends an empty argument list and returns at once.
            this.InvokeAsync("FreeOldViews", new object[0], this.FreeOldViewsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises FreeOldViewsCompleted when the request ends.
        /// </summary>
        private void OnFreeOldViewsOperationCompleted(object arg) {
            // Without a subscriber nothing is raised.
            if ((this.FreeOldViewsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds FreeOldViewsCompletedEventArgs from the completion data.
                this.FreeOldViewsCompleted(this, new FreeOldViewsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Two string arguments, view then userName, with no password and no header attributes.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/FreeMatchingViews", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int FreeMatchingViews(string view, string userName) {
            // For example, FreeMatchingViews("v", "u") sends {"v", "u"}.
            object[] results = this.Invoke("FreeMatchingViews", new object[] {
                        view,
                        userName});
            // Unboxes the int reply.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form of FreeMatchingViews.
        /// </summary>
        public System.IAsyncResult BeginFreeMatchingViews(string view, string userName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FreeMatchingViews", new object[] {
                        view,
                        userName}, callback, asyncState);
        }
        
        /// <summary>
        /// Retrieves the int once the BeginFreeMatchingViews call is done.
        /// </summary>
        public int EndFreeMatchingViews(System.IAsyncResult asyncResult) {
            // Waits if necessary and rethrows any error from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void FreeMatchingViewsAsync(string view, string userName) {
            this.FreeMatchingViewsAsync(view, userName, null);
        }
        
        /// <summary>
        /// Reports its result through FreeMatchingViewsCompleted.
        /// </summary>
        public void FreeMatchingViewsAsync(string view, string userName, object userState) {
            // The callback is created once and reused.
            if ((this.FreeMatchingViewsOperationCompleted == null)) {
                this.FreeMatchingViewsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFreeMatchingViewsOperationCompleted);
            }
            // Same argument order as the blocking call.
            this.InvokeAsync("FreeMatchingViews", new object[] {
                        view,
                        userName}, this.FreeMatchingViewsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for FreeMatchingViewsAsync requests.
        /// </summary>
        private void OnFreeMatchingViewsOperationCompleted(object arg) {
            // Skipped when no handler is attached.
            if ((this.FreeMatchingViewsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Repackages the completion data as FreeMatchingViewsCompletedEventArgs.
                this.FreeMatchingViewsCompleted(this, new FreeMatchingViewsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Uses the same header and extension set as GetDataset, but takes no query argument.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetDimensionControllerDataset", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [Ixritra.PM.Decision.UIControls.ClientZipSoapExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CompressionHeaderValue")]
        public System.Data.DataSet GetDimensionControllerDataset(string view, string userName, string password) {
            // Sends view, userName and password, in that order.
            object[] results = this.Invoke("GetDimensionControllerDataset", new object[] {
                        view,
                        userName,
                        password});
            // Casts the reply at index 0 to DataSet.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form; the attributes on the blocking method still apply.
        /// </summary>
        public System.IAsyncResult BeginGetDimensionControllerDataset(string view, string userName, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDimensionControllerDataset", new object[] {
                        view,
                        userName,
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the DataSet from a finished BeginGetDimensionControllerDataset call.
        /// </summary>
        public System.Data.DataSet EndGetDimensionControllerDataset(System.IAsyncResult asyncResult) {
            // Rethrows any failure from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Passes null as userState.
        /// </summary>
        public void GetDimensionControllerDatasetAsync(string view, string userName, string password) {
            this.GetDimensionControllerDatasetAsync(view, userName, password, null);
        }
        
        /// <summary>
        /// The DataSet arrives through GetDimensionControllerDatasetCompleted.
        /// </summary>
        public void GetDimensionControllerDatasetAsync(string view, string userName, string password, object userState) {
            // Creates the shared callback on first use.
            if ((this.GetDimensionControllerDatasetOperationCompleted == null)) {
                this.GetDimensionControllerDatasetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDimensionControllerDatasetOperationCompleted);
            }
            // Returns at once with the request running.
            this.InvokeAsync("GetDimensionControllerDataset", new object[] {
                        view,
                        userName,
                        password}, this.GetDimensionControllerDatasetOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for GetDimensionControllerDatasetAsync requests.
        /// </summary>
        private void OnGetDimensionControllerDatasetOperationCompleted(object arg) {
            // Returns silently when nothing is subscribed.
            if ((this.GetDimensionControllerDatasetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds GetDimensionControllerDatasetCompletedEventArgs, which gives the handler
                // the DataSet.
                this.GetDimensionControllerDatasetCompleted(this, new GetDimensionControllerDatasetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Identifies the exception by an int id, with a connection string and user name before it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/RemoveExceptionByID", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int RemoveExceptionByID(string connectString, string userName, int id) {
            // The id is boxed into the array as the third element.
            object[] results = this.Invoke("RemoveExceptionByID", new object[] {
                        connectString,
                        userName,
                        id});
            // Unboxes the int reply.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form of RemoveExceptionByID.
        /// </summary>
        public System.IAsyncResult BeginRemoveExceptionByID(string connectString, string userName, int id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveExceptionByID", new object[] {
                        connectString,
                        userName,
                        id}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int once the BeginRemoveExceptionByID call is complete.
        /// </summary>
        public int EndRemoveExceptionByID(System.IAsyncResult asyncResult) {
            // Propagates any error from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void RemoveExceptionByIDAsync(string connectString, string userName, int id) {
            this.RemoveExceptionByIDAsync(connectString, userName, id, null);
        }
        
        /// <summary>
        /// Reports its result through RemoveExceptionByIDCompleted.
        /// </summary>
        public void RemoveExceptionByIDAsync(string connectString, string userName, int id, object userState) {
            // Cached callback, built on the first call.
            if ((this.RemoveExceptionByIDOperationCompleted == null)) {
                this.RemoveExceptionByIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveExceptionByIDOperationCompleted);
            }
            // Same three ordered arguments as the blocking call.
            this.InvokeAsync("RemoveExceptionByID", new object[] {
                        connectString,
                        userName,
                        id}, this.RemoveExceptionByIDOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for RemoveExceptionByIDAsync requests.
        /// </summary>
        private void OnRemoveExceptionByIDOperationCompleted(object arg) {
            // No subscriber means the result is dropped.
            if ((this.RemoveExceptionByIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps the completion data as RemoveExceptionByIDCompletedEventArgs.
                this.RemoveExceptionByIDCompleted(this, new RemoveExceptionByIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same shape as RemoveExceptionByID, but the exception is named by a string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/RemoveExceptionByName", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int RemoveExceptionByName(string connectString, string userName, string exceptionName) {
            // exceptionName is the third element of the request.
            object[] results = this.Invoke("RemoveExceptionByName", new object[] {
                        connectString,
                        userName,
                        exceptionName});
            // Unboxes the int reply.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form of RemoveExceptionByName.
        /// </summary>
        public System.IAsyncResult BeginRemoveExceptionByName(string connectString, string userName, string exceptionName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RemoveExceptionByName", new object[] {
                        connectString,
                        userName,
                        exceptionName}, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int from a finished BeginRemoveExceptionByName call.
        /// </summary>
        public int EndRemoveExceptionByName(System.IAsyncResult asyncResult) {
            // Rethrows any error from the request.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Uses null as userState.
        /// </summary>
        public void RemoveExceptionByNameAsync(string connectString, string userName, string exceptionName) {
            this.RemoveExceptionByNameAsync(connectString, userName, exceptionName, null);
        }
        
        /// <summary>
        /// Reports its result through RemoveExceptionByNameCompleted.
        /// </summary>
        public void RemoveExceptionByNameAsync(string connectString, string userName, string exceptionName, object userState) {
            // The callback is created once.
            if ((this.RemoveExceptionByNameOperationCompleted == null)) {
                this.RemoveExceptionByNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRemoveExceptionByNameOperationCompleted);
            }
            // Returns at once; completion is posted back later.
            this.InvokeAsync("RemoveExceptionByName", new object[] {
                        connectString,
                        userName,
                        exceptionName}, this.RemoveExceptionByNameOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for RemoveExceptionByNameAsync requests.
        /// </summary>
        private void OnRemoveExceptionByNameOperationCompleted(object arg) {
            // Silently ends when nothing is subscribed.
            if ((this.RemoveExceptionByNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds RemoveExceptionByNameCompletedEventArgs from the completion data.
                this.RemoveExceptionByNameCompleted(this, new RemoveExceptionByNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends only the LangHeaderValue header and has no return value.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("LangHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/EvaluateExceptionByID", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EvaluateExceptionByID(string viewName, string userName, string password, int id) {
            // The response array is not read because there is no result, but a SOAP fault still
            // throws here.
            this.Invoke("EvaluateExceptionByID", new object[] {
                        viewName,
                        userName,
                        password,
                        id});
        }
        
        /// <summary>
        /// Non-blocking form with the four arguments in the same order.
        /// </summary>
        public System.IAsyncResult BeginEvaluateExceptionByID(string viewName, string userName, string password, int id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EvaluateExceptionByID", new object[] {
                        viewName,
                        userName,
                        password,
                        id}, callback, asyncState);
        }
        
        /// <summary>
        /// Still needed after BeginEvaluateExceptionByID, because it is where a failed request
        /// throws.
        /// </summary>
        public void EndEvaluateExceptionByID(System.IAsyncResult asyncResult) {
            // The returned array is ignored, since the operation produces no value.
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void EvaluateExceptionByIDAsync(string viewName, string userName, string password, int id) {
            this.EvaluateExceptionByIDAsync(viewName, userName, password, id, null);
        }
        
        /// <summary>
        /// Completion, including any error, is reported through EvaluateExceptionByIDCompleted.
        /// </summary>
        public void EvaluateExceptionByIDAsync(string viewName, string userName, string password, int id, object userState) {
            // The callback is created on first use and reused afterwards.
            if ((this.EvaluateExceptionByIDOperationCompleted == null)) {
                this.EvaluateExceptionByIDOperationCompleted = new System.Threading.SendOrPostCallback(this.OnEvaluateExceptionByIDOperationCompleted);
            }
            // Sends viewName, userName, password and id in that order.
            this.InvokeAsync("EvaluateExceptionByID", new object[] {
                        viewName,
                        userName,
                        password,
                        id}, this.EvaluateExceptionByIDOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for EvaluateExceptionByIDAsync requests.
        /// </summary>
        private void OnEvaluateExceptionByIDOperationCompleted(object arg) {
            // No notification is raised when no handler is attached.
            if ((this.EvaluateExceptionByIDCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Because there is no result to carry, the plain AsyncCompletedEventArgs is used,
                // and the Results array is not passed on.
                this.EvaluateExceptionByIDCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
