/*
 * Wraps a set of remote SOAP operations (moving and swapping dimensions, refreshing link groups,
 * saving a view, writing back data, choosing a datasource, sorting and projection settings) as
 * client methods on the proxy. Each operation comes in three calling styles that all route through
 * the SoapHttpClientProtocol base. The blocking method packs its arguments into an object array in
 * parameter order, calls Invoke and reads element zero of the reply. The Begin/End pair splits the
 * same work across BeginInvoke and EndInvoke. The Async pair calls InvokeAsync and later raises a
 * Completed event from a private handler. Apart from the base proxy, the only state these methods
 * share is one lazily created SendOrPostCallback field per operation.
 */
namespace Ixritra.PM.Decision.UIControls.DWebService {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    public partial class DWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The action URI and the request and response namespaces must equal what the service
        /// declares. With Wrapped literal style, each parameter name below becomes an XML element
        /// name inside the MoveDimension wrapper, so renaming a parameter changes the message the
        /// server receives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/MoveDimension", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int MoveDimension(string connect, string Dimension, int NewPos, int NestLevel, int DimGroup, bool NewDimGroup) {
            // Invoke binds array entries to this method's parameters by position. The order
            // connect, Dimension, NewPos, NestLevel, DimGroup, NewDimGroup must therefore stay
            // aligned with the signature. A SOAP fault from the server surfaces here as a thrown
            // SoapException rather than as a return value.
            object[] results = this.Invoke("MoveDimension", new object[] {
                        connect,
                        Dimension,
                        NewPos,
                        NestLevel,
                        DimGroup,
                        NewDimGroup});
            // The reply array holds the int return value at index 0. It is unboxed directly, so a
            // reply without a value would throw here instead of yielding zero.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking the caller. callback runs once the reply
        /// arrives, and asyncState comes back through the returned IAsyncResult. Each call should
        /// be matched by exactly one EndMoveDimension with that IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginMoveDimension(string connect, string Dimension, int NewPos, int NestLevel, int DimGroup, bool NewDimGroup, System.AsyncCallback callback, object asyncState) {
            // The base class looks up the method named MoveDimension to serialize this array, so
            // the argument order must match the blocking overload exactly.
            return this.BeginInvoke("MoveDimension", new object[] {
                        connect,
                        Dimension,
                        NewPos,
                        NestLevel,
                        DimGroup,
                        NewDimGroup}, callback, asyncState);
        }
        
        public int EndMoveDimension(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the reply has not arrived yet and rethrows any transport or SOAP
            // error, so failures of the Begin call appear here rather than in the callback.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState. Listeners then receive null as UserState and cannot tell
        /// overlapping MoveDimension calls apart by it.
        /// </summary>
        public void MoveDimensionAsync(string connect, string Dimension, int NewPos, int NestLevel, int DimGroup, bool NewDimGroup) {
            this.MoveDimensionAsync(connect, Dimension, NewPos, NestLevel, DimGroup, NewDimGroup, null);
        }
        
        public void MoveDimensionAsync(string connect, string Dimension, int NewPos, int NestLevel, int DimGroup, bool NewDimGroup, object userState) {
            // The callback delegate is created on the first event-based call and stored in the
            // field, so every later call reuses the same instance.
            if ((this.MoveDimensionOperationCompleted == null)) {
                this.MoveDimensionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnMoveDimensionOperationCompleted);
            }
            // InvokeAsync captures the caller's synchronization context, so the completion
            // callback runs on that context (for example a UI thread) rather than on the thread
            // that read the network reply.
            this.InvokeAsync("MoveDimension", new object[] {
                        connect,
                        Dimension,
                        NewPos,
                        NestLevel,
                        DimGroup,
                        NewDimGroup}, this.MoveDimensionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Called through the stored SendOrPostCallback when InvokeAsync finishes. If nobody
        /// subscribes to MoveDimensionCompleted, the result and any error are silently dropped.
        /// </summary>
        private void OnMoveDimensionOperationCompleted(object arg) {
            if ((this.MoveDimensionCompleted != null)) {
                // The base class passes an InvokeCompletedEventArgs that bundles the reply array,
                // the error, the cancelled flag and the caller's userState.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // All four values are handed on unchanged. For a failed call, Error is set and the
                // reply array is not a usable result, so listeners should check Error before
                // reading a result.
                this.MoveDimensionCompleted(this, new MoveDimensionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same wrapped literal binding as the other operations. Only the action URI and the
        /// wrapper element name differ, and both come from the RefreshLinkGroups name.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/RefreshLinkGroups", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int RefreshLinkGroups(string connect, bool RefreshLinkData) {
            // connect leads the argument list of every operation in this class and is passed
            // through untouched. RefreshLinkData is serialized as an XML boolean.
            object[] results = this.Invoke("RefreshLinkGroups", new object[] {
                        connect,
                        RefreshLinkData});
            // Unboxed from index 0 like every int-returning operation here, so a non-int reply
            // element fails at this cast.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Non-blocking form: the work happens inside BeginInvoke, and the matching
        /// EndRefreshLinkGroups collects the int result or rethrows the error.
        /// </summary>
        public System.IAsyncResult BeginRefreshLinkGroups(string connect, bool RefreshLinkData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RefreshLinkGroups", new object[] {
                        connect,
                        RefreshLinkData}, callback, asyncState);
        }
        
        public int EndRefreshLinkGroups(System.IAsyncResult asyncResult) {
            // EndInvoke must receive the IAsyncResult returned by BeginRefreshLinkGroups. Passing
            // the result of another Begin call would read the wrong reply.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Overload without userState; it passes null through to the event-based call below.
        /// </summary>
        public void RefreshLinkGroupsAsync(string connect, bool RefreshLinkData) {
            this.RefreshLinkGroupsAsync(connect, RefreshLinkData, null);
        }
        
        public void RefreshLinkGroupsAsync(string connect, bool RefreshLinkData, object userState) {
            // Lazy creation keeps one delegate per proxy for this operation, so repeated calls do
            // not allocate a new callback each time.
            if ((this.RefreshLinkGroupsOperationCompleted == null)) {
                this.RefreshLinkGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRefreshLinkGroupsOperationCompleted);
            }
            // Completion is reported through RefreshLinkGroupsOperationCompleted rather than
            // through a return value, and errors arrive in the event's Error property instead of
            // being thrown.
            this.InvokeAsync("RefreshLinkGroups", new object[] {
                        connect,
                        RefreshLinkData}, this.RefreshLinkGroupsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base class's completion data into RefreshLinkGroupsCompletedEventArgs and
        /// raises the public event, but only when the event has at least one subscriber.
        /// </summary>
        private void OnRefreshLinkGroupsOperationCompleted(object arg) {
            if ((this.RefreshLinkGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RefreshLinkGroupsCompleted(this, new RefreshLinkGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// SaveView takes the whole view description as a single string element, ViewInfo. This
        /// proxy does no parsing or validation of that string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SaveView", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SaveView(string connect, string ViewInfo) {
            // Two-element argument array in the order connect, ViewInfo, matching the signature
            // positionally.
            object[] results = this.Invoke("SaveView", new object[] {
                        connect,
                        ViewInfo});
            // Example: a reply whose single element deserializes to 3 makes results equal to { 3
            // }, and the method returns 3.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin form of SaveView. The request is sent in the background, and callback receives the
        /// IAsyncResult to pass to EndSaveView.
        /// </summary>
        public System.IAsyncResult BeginSaveView(string connect, string ViewInfo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveView", new object[] {
                        connect,
                        ViewInfo}, callback, asyncState);
        }
        
        public int EndSaveView(System.IAsyncResult asyncResult) {
            // Any error raised while the asynchronous SaveView was running is rethrown from this
            // call.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        public void SaveViewAsync(string connect, string ViewInfo) {
            this.SaveViewAsync(connect, ViewInfo, null);
        }
        
        public void SaveViewAsync(string connect, string ViewInfo, object userState) {
            // Same lazy one-time delegate setup as the other operations, keyed to
            // OnSaveViewOperationCompleted.
            if ((this.SaveViewOperationCompleted == null)) {
                this.SaveViewOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveViewOperationCompleted);
            }
            // userState is stored with the pending call and returned in
            // SaveViewCompletedEventArgs, which lets a listener match replies to requests.
            this.InvokeAsync("SaveView", new object[] {
                        connect,
                        ViewInfo}, this.SaveViewOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises SaveViewCompleted with the reply array, error, cancellation flag and userState
        /// from the finished call.
        /// </summary>
        private void OnSaveViewOperationCompleted(object arg) {
            if ((this.SaveViewCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SaveViewCompleted(this, new SaveViewCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for SwapDimensions. The two dimension names become the Dim1 and Dim2 elements of
        /// the wrapped request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SwapDimensions", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SwapDimensions(string connect, string Dim1, string Dim2) {
            // Example: SwapDimensions("c", "A", "B") sends the array { "c", "A", "B" }. Swapping
            // Dim1 and Dim2 in the array would send the names under the other element names.
            object[] results = this.Invoke("SwapDimensions", new object[] {
                        connect,
                        Dim1,
                        Dim2});
            // Reads the single int out of the reply, as in the other int-returning methods.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous start of SwapDimensions; it must be finished with EndSwapDimensions.
        /// </summary>
        public System.IAsyncResult BeginSwapDimensions(string connect, string Dim1, string Dim2, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SwapDimensions", new object[] {
                        connect,
                        Dim1,
                        Dim2}, callback, asyncState);
        }
        
        public int EndSwapDimensions(System.IAsyncResult asyncResult) {
            // Blocks until the SwapDimensions reply is available if it has not come back yet.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Null-userState overload of the event-based SwapDimensions call.
        /// </summary>
        public void SwapDimensionsAsync(string connect, string Dim1, string Dim2) {
            this.SwapDimensionsAsync(connect, Dim1, Dim2, null);
        }
        
        public void SwapDimensionsAsync(string connect, string Dim1, string Dim2, object userState) {
            // The field is only null before the first SwapDimensionsAsync call on this proxy.
            if ((this.SwapDimensionsOperationCompleted == null)) {
                this.SwapDimensionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSwapDimensionsOperationCompleted);
            }
            // Argument order is connect, Dim1, Dim2, the same as the blocking and Begin forms,
            // because all three resolve to the SwapDimensions method's parameters.
            this.InvokeAsync("SwapDimensions", new object[] {
                        connect,
                        Dim1,
                        Dim2}, this.SwapDimensionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards completion to SwapDimensionsCompleted listeners, and does nothing when no
        /// listener is attached.
        /// </summary>
        private void OnSwapDimensionsOperationCompleted(object arg) {
            if ((this.SwapDimensionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SwapDimensionsCompleted(this, new SwapDimensionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for UpdateExceptions. hint travels as an int element named hint.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/UpdateExceptions", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateExceptions(string connect, int hint) {
            // connect and hint are packed in signature order for Invoke.
            object[] results = this.Invoke("UpdateExceptions", new object[] {
                        connect,
                        hint});
            // The int result comes from index 0 of the reply array.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin form of UpdateExceptions. callback and asyncState are supplied by the caller and
        /// passed straight to BeginInvoke.
        /// </summary>
        public System.IAsyncResult BeginUpdateExceptions(string connect, int hint, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateExceptions", new object[] {
                        connect,
                        hint}, callback, asyncState);
        }
        
        public int EndUpdateExceptions(System.IAsyncResult asyncResult) {
            // Completes the UpdateExceptions call started by BeginUpdateExceptions and rethrows
            // any error.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Overload that omits userState and forwards null.
        /// </summary>
        public void UpdateExceptionsAsync(string connect, int hint) {
            this.UpdateExceptionsAsync(connect, hint, null);
        }
        
        public void UpdateExceptionsAsync(string connect, int hint, object userState) {
            // The delegate is created once and then reused for every UpdateExceptionsAsync call on
            // this proxy.
            if ((this.UpdateExceptionsOperationCompleted == null)) {
                this.UpdateExceptionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateExceptionsOperationCompleted);
            }
            // Result and error are delivered later through UpdateExceptionsCompleted, on the
            // context captured here.
            this.InvokeAsync("UpdateExceptions", new object[] {
                        connect,
                        hint}, this.UpdateExceptionsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Packs the base-class completion data into UpdateExceptionsCompletedEventArgs for
        /// subscribers.
        /// </summary>
        private void OnUpdateExceptionsOperationCompleted(object arg) {
            if ((this.UpdateExceptionsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateExceptionsCompleted(this, new UpdateExceptionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// ClientZipSoapExtensionAttribute attaches a SOAP extension to this method's request and
        /// response processing. SoapHeaderAttribute makes the proxy send the object held in its
        /// CompressionHeaderValue member as a SOAP header with each call. The base class reads both
        /// attributes from this method's metadata, so they also apply when the call goes through
        /// BeginWritebackData or WritebackDataAsync, which look the method up by the name
        /// WritebackData.
        /// </summary>
        [ClientZipSoapExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CompressionHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/WritebackData", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int WritebackData(string connect, string[] Members, double[] Data, int nDataPts, bool Commit, bool Clear, int Flags) {
            // Members and Data go over the wire as arrays. nDataPts is sent as a separate number,
            // and nothing in this proxy compares it with the array lengths. Commit, Clear and
            // Flags are passed exactly as given.
            object[] results = this.Invoke("WritebackData", new object[] {
                        connect,
                        Members,
                        Data,
                        nDataPts,
                        Commit,
                        Clear,
                        Flags});
            // Unboxes the int result from the reply, after the attached extension has processed
            // the response.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous WritebackData. Its seven data arguments keep the same order as the blocking
        /// method so that the extension and header setup bound to that method still apply.
        /// </summary>
        public System.IAsyncResult BeginWritebackData(string connect, string[] Members, double[] Data, int nDataPts, bool Commit, bool Clear, int Flags, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("WritebackData", new object[] {
                        connect,
                        Members,
                        Data,
                        nDataPts,
                        Commit,
                        Clear,
                        Flags}, callback, asyncState);
        }
        
        public int EndWritebackData(System.IAsyncResult asyncResult) {
            // Finishes the writeback started by BeginWritebackData and rethrows any error from it.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Forwards to the userState overload with null.
        /// </summary>
        public void WritebackDataAsync(string connect, string[] Members, double[] Data, int nDataPts, bool Commit, bool Clear, int Flags) {
            this.WritebackDataAsync(connect, Members, Data, nDataPts, Commit, Clear, Flags, null);
        }
        
        public void WritebackDataAsync(string connect, string[] Members, double[] Data, int nDataPts, bool Commit, bool Clear, int Flags, object userState) {
            // Lazy one-time creation of the WritebackData completion delegate.
            if ((this.WritebackDataOperationCompleted == null)) {
                this.WritebackDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnWritebackDataOperationCompleted);
            }
            // The argument array is built in the same order as the blocking call. InvokeAsync
            // resolves it against the attributed WritebackData method, so the compression header
            // is sent here as well.
            this.InvokeAsync("WritebackData", new object[] {
                        connect,
                        Members,
                        Data,
                        nDataPts,
                        Commit,
                        Clear,
                        Flags}, this.WritebackDataOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises WritebackDataCompleted with the reply array, error, cancellation flag and
        /// userState, and only if a handler is attached.
        /// </summary>
        private void OnWritebackDataOperationCompleted(object arg) {
            if ((this.WritebackDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.WritebackDataCompleted(this, new WritebackDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for SetDatasource. DatasourceName, Username and Password each become an element
        /// of the wrapped request.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetDatasource", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetDatasource(string connect, string DatasourceName, string Username, string Password) {
            // Four arguments in signature order: connect, DatasourceName, Username, Password.
            object[] results = this.Invoke("SetDatasource", new object[] {
                        connect,
                        DatasourceName,
                        Username,
                        Password});
            // The int result sits at index 0 of the reply.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin form of SetDatasource, which must be paired with EndSetDatasource.
        /// </summary>
        public System.IAsyncResult BeginSetDatasource(string connect, string DatasourceName, string Username, string Password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetDatasource", new object[] {
                        connect,
                        DatasourceName,
                        Username,
                        Password}, callback, asyncState);
        }
        
        public int EndSetDatasource(System.IAsyncResult asyncResult) {
            // Waits for and returns the SetDatasource result, or rethrows its error.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Overload with an implicit null userState.
        /// </summary>
        public void SetDatasourceAsync(string connect, string DatasourceName, string Username, string Password) {
            this.SetDatasourceAsync(connect, DatasourceName, Username, Password, null);
        }
        
        public void SetDatasourceAsync(string connect, string DatasourceName, string Username, string Password, object userState) {
            // Creates the SetDatasource completion delegate on first use and keeps it for later
            // calls.
            if ((this.SetDatasourceOperationCompleted == null)) {
                this.SetDatasourceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetDatasourceOperationCompleted);
            }
            // The reply is delivered through SetDatasourceCompleted, not returned to this caller.
            this.InvokeAsync("SetDatasource", new object[] {
                        connect,
                        DatasourceName,
                        Username,
                        Password}, this.SetDatasourceOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the completion data to SetDatasourceCompleted subscribers wrapped in
        /// SetDatasourceCompletedEventArgs.
        /// </summary>
        private void OnSetDatasourceOperationCompleted(object arg) {
            if ((this.SetDatasourceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetDatasourceCompleted(this, new SetDatasourceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for DWConnect, which takes only the connect string.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/DWConnect", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DWConnect(string connect) {
            // With a single parameter, the array has exactly one element.
            object[] results = this.Invoke("DWConnect", new object[] {
                        connect});
            // Reads the single int returned by DWConnect.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin form of DWConnect. callback fires when the reply has arrived or the call has
        /// failed.
        /// </summary>
        public System.IAsyncResult BeginDWConnect(string connect, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DWConnect", new object[] {
                        connect}, callback, asyncState);
        }
        
        public int EndDWConnect(System.IAsyncResult asyncResult) {
            // EndInvoke completes the DWConnect call and surfaces any failure as an exception.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Overload without userState, which forwards null.
        /// </summary>
        public void DWConnectAsync(string connect) {
            this.DWConnectAsync(connect, null);
        }
        
        public void DWConnectAsync(string connect, object userState) {
            // One delegate per proxy, created on the first DWConnectAsync call.
            if ((this.DWConnectOperationCompleted == null)) {
                this.DWConnectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDWConnectOperationCompleted);
            }
            // Only connect is sent. The result arrives later through DWConnectCompleted.
            this.InvokeAsync("DWConnect", new object[] {
                        connect}, this.DWConnectOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises DWConnectCompleted with the base class's completion data when a listener exists.
        /// </summary>
        private void OnDWConnectOperationCompleted(object arg) {
            if ((this.DWConnectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DWConnectCompleted(this, new DWConnectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for SetSortMember. Member becomes the only element after connect.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetSortMember", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetSortMember(string connect, string Member) {
            // Arguments in the order connect, Member.
            object[] results = this.Invoke("SetSortMember", new object[] {
                        connect,
                        Member});
            // The int at index 0 of the reply is returned unchanged.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin form of SetSortMember, to be finished with EndSetSortMember.
        /// </summary>
        public System.IAsyncResult BeginSetSortMember(string connect, string Member, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetSortMember", new object[] {
                        connect,
                        Member}, callback, asyncState);
        }
        
        public int EndSetSortMember(System.IAsyncResult asyncResult) {
            // Completes SetSortMember and returns its int, or rethrows its error.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Overload that passes a null userState.
        /// </summary>
        public void SetSortMemberAsync(string connect, string Member) {
            this.SetSortMemberAsync(connect, Member, null);
        }
        
        public void SetSortMemberAsync(string connect, string Member, object userState) {
            // Lazy creation of the SetSortMember completion delegate.
            if ((this.SetSortMemberOperationCompleted == null)) {
                this.SetSortMemberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetSortMemberOperationCompleted);
            }
            // Hands the pending SetSortMember call to the base class together with the completion
            // delegate and userState.
            this.InvokeAsync("SetSortMember", new object[] {
                        connect,
                        Member}, this.SetSortMemberOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises SetSortMemberCompleted with the reply array, error, cancellation flag and
        /// userState.
        /// </summary>
        private void OnSetSortMemberOperationCompleted(object arg) {
            if ((this.SetSortMemberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetSortMemberCompleted(this, new SetSortMemberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for ClearSortMembers, which needs only connect.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/ClearSortMembers", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ClearSortMembers(string connect) {
            // Single-element argument array.
            object[] results = this.Invoke("ClearSortMembers", new object[] {
                        connect});
            // Returns the int result from the reply.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin form of ClearSortMembers.
        /// </summary>
        public System.IAsyncResult BeginClearSortMembers(string connect, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ClearSortMembers", new object[] {
                        connect}, callback, asyncState);
        }
        
        public int EndClearSortMembers(System.IAsyncResult asyncResult) {
            // Finishes ClearSortMembers and rethrows any error raised during it.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Overload that forwards null as userState.
        /// </summary>
        public void ClearSortMembersAsync(string connect) {
            this.ClearSortMembersAsync(connect, null);
        }
        
        public void ClearSortMembersAsync(string connect, object userState) {
            // Creates the ClearSortMembers delegate only on the first event-based call.
            if ((this.ClearSortMembersOperationCompleted == null)) {
                this.ClearSortMembersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearSortMembersOperationCompleted);
            }
            // The outcome is reported later through ClearSortMembersCompleted.
            this.InvokeAsync("ClearSortMembers", new object[] {
                        connect}, this.ClearSortMembersOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes completion data to ClearSortMembersCompleted subscribers, if any.
        /// </summary>
        private void OnClearSortMembersOperationCompleted(object arg) {
            if ((this.ClearSortMembersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearSortMembersCompleted(this, new ClearSortMembersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for GetProjectedDirection, a read that returns an int.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetProjectedDirection", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetProjectedDirection(string connect) {
            // Only connect is sent for this read.
            object[] results = this.Invoke("GetProjectedDirection", new object[] {
                        connect});
            // The direction comes back as an int at index 0. The values it can take are defined by
            // the service, not checked here.
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Begin form of GetProjectedDirection.
        /// </summary>
        public System.IAsyncResult BeginGetProjectedDirection(string connect, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProjectedDirection", new object[] {
                        connect}, callback, asyncState);
        }
        
        public int EndGetProjectedDirection(System.IAsyncResult asyncResult) {
            // Returns the int read by the matching BeginGetProjectedDirection call.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetProjectedDirectionAsync(string connect) {
            this.GetProjectedDirectionAsync(connect, null);
        }
        
        public void GetProjectedDirectionAsync(string connect, object userState) {
            // Lazy setup of the GetProjectedDirection completion delegate.
            if ((this.GetProjectedDirectionOperationCompleted == null)) {
                this.GetProjectedDirectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProjectedDirectionOperationCompleted);
            }
            // The value read arrives later through GetProjectedDirectionCompleted.
            this.InvokeAsync("GetProjectedDirection", new object[] {
                        connect}, this.GetProjectedDirectionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetProjectedDirectionCompleted with the reply array and status values.
        /// </summary>
        private void OnGetProjectedDirectionOperationCompleted(object arg) {
            if ((this.GetProjectedDirectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetProjectedDirectionCompleted(this, new GetProjectedDirectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for SetProjectedDirection. The void return means the response wrapper carries no
        /// result element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/SetProjectedDirection", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetProjectedDirection(string connect, int pd) {
            // The array returned by Invoke is ignored because there is no result to read. A SOAP
            // fault is still thrown from here.
            this.Invoke("SetProjectedDirection", new object[] {
                        connect,
                        pd});
        }
        
        /// <summary>
        /// Begin form of SetProjectedDirection. It still needs EndSetProjectedDirection even though
        /// nothing is returned.
        /// </summary>
        public System.IAsyncResult BeginSetProjectedDirection(string connect, int pd, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetProjectedDirection", new object[] {
                        connect,
                        pd}, callback, asyncState);
        }
        
        public void EndSetProjectedDirection(System.IAsyncResult asyncResult) {
            // EndInvoke is called only to finish the call and to surface any error, since there is
            // no value to unpack.
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Overload that forwards null as userState.
        /// </summary>
        public void SetProjectedDirectionAsync(string connect, int pd) {
            this.SetProjectedDirectionAsync(connect, pd, null);
        }
        
        public void SetProjectedDirectionAsync(string connect, int pd, object userState) {
            // Lazy setup of the SetProjectedDirection completion delegate.
            if ((this.SetProjectedDirectionOperationCompleted == null)) {
                this.SetProjectedDirectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetProjectedDirectionOperationCompleted);
            }
            // Arguments in the order connect, pd. Completion is signalled through
            // SetProjectedDirectionCompleted.
            this.InvokeAsync("SetProjectedDirection", new object[] {
                        connect,
                        pd}, this.SetProjectedDirectionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Because the operation returns nothing, listeners get a plain AsyncCompletedEventArgs
        /// built only from Error, Cancelled and UserState. invokeArgs.Results is not passed on.
        /// </summary>
        private void OnSetProjectedDirectionOperationCompleted(object arg) {
            if ((this.SetProjectedDirectionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetProjectedDirectionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for GetProjectedDimension, which returns a string rather than an int.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetProjectedDimension", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProjectedDimension(string connect) {
            // Only connect is sent.
            object[] results = this.Invoke("GetProjectedDimension", new object[] {
                        connect});
            // A reference cast, not an unbox: a null result element comes back as a null string
            // instead of throwing.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin form of GetProjectedDimension.
        /// </summary>
        public System.IAsyncResult BeginGetProjectedDimension(string connect, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProjectedDimension", new object[] {
                        connect}, callback, asyncState);
        }
        
        public string EndGetProjectedDimension(System.IAsyncResult asyncResult) {
            // Returns the string from the matching Begin call, or null if the reply held none.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void GetProjectedDimensionAsync(string connect) {
            this.GetProjectedDimensionAsync(connect, null);
        }
        
        public void GetProjectedDimensionAsync(string connect, object userState) {
            // Lazy setup of the GetProjectedDimension completion delegate.
            if ((this.GetProjectedDimensionOperationCompleted == null)) {
                this.GetProjectedDimensionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProjectedDimensionOperationCompleted);
            }
            // The string result is delivered through GetProjectedDimensionCompleted.
            this.InvokeAsync("GetProjectedDimension", new object[] {
                        connect}, this.GetProjectedDimensionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetProjectedDimensionCompleted with the reply array and status values.
        /// </summary>
        private void OnGetProjectedDimensionOperationCompleted(object arg) {
            if ((this.GetProjectedDimensionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetProjectedDimensionCompleted(this, new GetProjectedDimensionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for GetFocusDimension, which is string-returning like GetProjectedDimension.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/GetFocusDimension", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetFocusDimension(string connect) {
            // Only connect is sent.
            object[] results = this.Invoke("GetFocusDimension", new object[] {
                        connect});
            // A null element yields null here, because casting a null reference to string
            // succeeds.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Begin form of GetFocusDimension.
        /// </summary>
        public System.IAsyncResult BeginGetFocusDimension(string connect, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFocusDimension", new object[] {
                        connect}, callback, asyncState);
        }
        
        public string EndGetFocusDimension(System.IAsyncResult asyncResult) {
            // Finishes GetFocusDimension and returns its string, or rethrows its error.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Overload that forwards null as userState.
        /// </summary>
        public void GetFocusDimensionAsync(string connect) {
            this.GetFocusDimensionAsync(connect, null);
        }
        
        public void GetFocusDimensionAsync(string connect, object userState) {
            // Lazy setup of the GetFocusDimension completion delegate.
            if ((this.GetFocusDimensionOperationCompleted == null)) {
                this.GetFocusDimensionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetFocusDimensionOperationCompleted);
            }
            // The result arrives through GetFocusDimensionCompleted on the captured context.
            this.InvokeAsync("GetFocusDimension", new object[] {
                        connect}, this.GetFocusDimensionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetFocusDimensionCompleted when subscribers exist.
        /// </summary>
        private void OnGetFocusDimensionOperationCompleted(object arg) {
            if ((this.GetFocusDimensionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetFocusDimensionCompleted(this, new GetFocusDimensionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for EnableSpecificList, a void operation that takes an int Position.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://ixritra.com/webservices/EnableSpecificList", RequestNamespace="http://ixritra.com/webservices/", ResponseNamespace="http://ixritra.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void EnableSpecificList(string connect, int Position) {
            // As with SetProjectedDirection, no reply element is read, but a SOAP fault is still
            // thrown from here.
            this.Invoke("EnableSpecificList", new object[] {
                        connect,
                        Position});
        }
        
        /// <summary>
        /// Begin form of EnableSpecificList. It must be finished with EndEnableSpecificList so that
        /// errors are observed.
        /// </summary>
        public System.IAsyncResult BeginEnableSpecificList(string connect, int Position, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("EnableSpecificList", new object[] {
                        connect,
                        Position}, callback, asyncState);
        }
        
        public void EndEnableSpecificList(System.IAsyncResult asyncResult) {
            // Completes the call. There is nothing to return, but EndInvoke rethrows any error.
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Forwards to the overload that takes a userState, passing null.
        /// </summary>
        public void EnableSpecificListAsync(string connect, int Position) {
            this.EnableSpecificListAsync(connect, Position, null);
        }
    }
}
