namespace EvroLix.ScheduledTasks.ScheduledTasksService {
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using EvroLix.Data;
    using System.Reflection;
    using System.Net;
    using System.Windows;
    using System.Windows.Browser;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Collections.ObjectModel;
    using System.ServiceModel;
    using EvroLix.ScheduledTasks;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ScheduledTasksServiceClient : System.ServiceModel.ClientBase<ScheduledTasksService>, ScheduledTasksService {
        
        private BeginOperationDelegate onBeginGetScheduledTasksContextDelegate;
        
        private EndOperationDelegate onEndGetScheduledTasksContextDelegate;
        
        private System.Threading.SendOrPostCallback onGetScheduledTasksContextCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetScheduledTasksDelegate;
        
        private EndOperationDelegate onEndGetScheduledTasksDelegate;
        
        private System.Threading.SendOrPostCallback onGetScheduledTasksCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetReportBookForSettingsDelegate;
        
        private EndOperationDelegate onEndSetReportBookForSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onSetReportBookForSettingsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetReportBookForSettingsDelegate;
        
        private EndOperationDelegate onEndGetReportBookForSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportBookForSettingsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetReportBookDefinitionDelegate;
        
        private EndOperationDelegate onEndGetReportBookDefinitionDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportBookDefinitionCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetScheduledTaskDefinitionDelegate;
        
        private EndOperationDelegate onEndGetScheduledTaskDefinitionDelegate;
        
        private System.Threading.SendOrPostCallback onGetScheduledTaskDefinitionCompletedDelegate;
        
        private BeginOperationDelegate onBeginSaveScheduledTaskDelegate;
        
        private EndOperationDelegate onEndSaveScheduledTaskDelegate;
        
        private System.Threading.SendOrPostCallback onSaveScheduledTaskCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteScheduledTaskDelegate;
        
        private EndOperationDelegate onEndDeleteScheduledTaskDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteScheduledTaskCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddScheduledTaskForBookDelegate;
        
        private EndOperationDelegate onEndAddScheduledTaskForBookDelegate;
        
        private System.Threading.SendOrPostCallback onAddScheduledTaskForBookCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddScheduledTaskForReportDelegate;
        
        private EndOperationDelegate onEndAddScheduledTaskForReportDelegate;
        
        private System.Threading.SendOrPostCallback onAddScheduledTaskForReportCompletedDelegate;

        private BeginOperationDelegate onBeginCreateReportBookForSingleReportDelegate;
        
        private EndOperationDelegate onEndCreateReportBookForSingleReportDelegate;
        
        private System.Threading.SendOrPostCallback onCreateReportBookForSingleReportCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetBookTreeDelegate;
        
        private EndOperationDelegate onEndGetBookTreeDelegate;
        
        private System.Threading.SendOrPostCallback onGetBookTreeCompletedDelegate;
        
        private BeginOperationDelegate onBeginExpandBookTreeDelegate;
        
        private EndOperationDelegate onEndExpandBookTreeDelegate;
        
        private System.Threading.SendOrPostCallback onExpandBookTreeCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetReportTreeDelegate;
        
        private EndOperationDelegate onEndGetReportTreeDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportTreeCompletedDelegate;
        
        private BeginOperationDelegate onBeginExpandReportTreeDelegate;
        
        private EndOperationDelegate onEndExpandReportTreeDelegate;
        
        private System.Threading.SendOrPostCallback onExpandReportTreeCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public ScheduledTasksServiceClient() {
        }
        
        public ScheduledTasksServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ScheduledTasksServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ScheduledTasksServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ScheduledTasksServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Gets or sets the cookie container.
        /// </summary>
        /// <returns>
        /// The <see cref="T:System.Net.CookieContainer"/> object that will be used to read and write cookies for HTTP requests or responses.
        /// </returns>
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieC" +
                            "ontainerBindingElement.");
                }
            }
        }

        public event System.EventHandler<GetScheduledTasksContextCompletedEventArgs> GetScheduledTasksContextCompleted;
        
        public event System.EventHandler<GetScheduledTasksCompletedEventArgs> GetScheduledTasksCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetReportBookForSettingsCompleted;
        
        public event System.EventHandler<GetReportBookForSettingsCompletedEventArgs> GetReportBookForSettingsCompleted;
        
        public event System.EventHandler<GetReportBookDefinitionCompletedEventArgs> GetReportBookDefinitionCompleted;
        
        public event System.EventHandler<GetScheduledTaskDefinitionCompletedEventArgs> GetScheduledTaskDefinitionCompleted;
        
        public event System.EventHandler<SaveScheduledTaskCompletedEventArgs> SaveScheduledTaskCompleted;
        
        public event System.EventHandler<DeleteScheduledTaskCompletedEventArgs> DeleteScheduledTaskCompleted;
        
        public event System.EventHandler<AddScheduledTaskForBookCompletedEventArgs> AddScheduledTaskForBookCompleted;
        
        public event System.EventHandler<AddScheduledTaskForReportCompletedEventArgs> AddScheduledTaskForReportCompleted;
        
        public event System.EventHandler<CreateReportBookForSingleReportCompletedEventArgs> CreateReportBookForSingleReportCompleted;
        
        public event System.EventHandler<GetBookTreeCompletedEventArgs> GetBookTreeCompleted;
        
        public event System.EventHandler<ExpandBookTreeCompletedEventArgs> ExpandBookTreeCompleted;
        
        public event System.EventHandler<GetReportTreeCompletedEventArgs> GetReportTreeCompleted;
        
        public event System.EventHandler<ExpandReportTreeCompletedEventArgs> ExpandReportTreeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginGetScheduledTasksContext(int instanceId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetScheduledTasksContext(instanceId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        ScheduledTasksContext ScheduledTasksService.EndGetScheduledTasksContext(System.IAsyncResult result) {
            return base.Channel.EndGetScheduledTasksContext(result);
        }
        
        private System.IAsyncResult OnBeginGetScheduledTasksContext(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            return ((ScheduledTasksService)(this)).BeginGetScheduledTasksContext(instanceId, callback, asyncState);
        }
        
        private object[] OnEndGetScheduledTasksContext(System.IAsyncResult result) {
            ScheduledTasksContext retVal = ((ScheduledTasksService)(this)).EndGetScheduledTasksContext(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetScheduledTasksContextCompleted(object state) {
            if ((this.GetScheduledTasksContextCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetScheduledTasksContextCompleted(this, new GetScheduledTasksContextCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetScheduledTasksContextAsync(int instanceId) {
            this.GetScheduledTasksContextAsync(instanceId, null);
        }
        
        public void GetScheduledTasksContextAsync(int instanceId, object userState) {
            if ((this.onBeginGetScheduledTasksContextDelegate == null)) {
                this.onBeginGetScheduledTasksContextDelegate = new BeginOperationDelegate(this.OnBeginGetScheduledTasksContext);
            }
            if ((this.onEndGetScheduledTasksContextDelegate == null)) {
                this.onEndGetScheduledTasksContextDelegate = new EndOperationDelegate(this.OnEndGetScheduledTasksContext);
            }
            if ((this.onGetScheduledTasksContextCompletedDelegate == null)) {
                this.onGetScheduledTasksContextCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetScheduledTasksContextCompleted);
            }
            base.InvokeAsync(this.onBeginGetScheduledTasksContextDelegate, new object[] {
                        instanceId}, this.onEndGetScheduledTasksContextDelegate, this.onGetScheduledTasksContextCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginGetScheduledTasks(int instanceId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetScheduledTasks(instanceId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<ScheduledTask> ScheduledTasksService.EndGetScheduledTasks(System.IAsyncResult result) {
            return base.Channel.EndGetScheduledTasks(result);
        }
        
        private System.IAsyncResult OnBeginGetScheduledTasks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            return ((ScheduledTasksService)(this)).BeginGetScheduledTasks(instanceId, callback, asyncState);
        }
        
        private object[] OnEndGetScheduledTasks(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ScheduledTask> retVal = ((ScheduledTasksService)(this)).EndGetScheduledTasks(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetScheduledTasksCompleted(object state) {
            if ((this.GetScheduledTasksCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetScheduledTasksCompleted(this, new GetScheduledTasksCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetScheduledTasksAsync(int instanceId) {
            this.GetScheduledTasksAsync(instanceId, null);
        }
        
        public void GetScheduledTasksAsync(int instanceId, object userState) {
            if ((this.onBeginGetScheduledTasksDelegate == null)) {
                this.onBeginGetScheduledTasksDelegate = new BeginOperationDelegate(this.OnBeginGetScheduledTasks);
            }
            if ((this.onEndGetScheduledTasksDelegate == null)) {
                this.onEndGetScheduledTasksDelegate = new EndOperationDelegate(this.OnEndGetScheduledTasks);
            }
            if ((this.onGetScheduledTasksCompletedDelegate == null)) {
                this.onGetScheduledTasksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetScheduledTasksCompleted);
            }
            base.InvokeAsync(this.onBeginGetScheduledTasksDelegate, new object[] {
                        instanceId}, this.onEndGetScheduledTasksDelegate, this.onGetScheduledTasksCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginSetReportBookForSettings(int instanceId, ReportBook book, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetReportBookForSettings(instanceId, book, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        void ScheduledTasksService.EndSetReportBookForSettings(System.IAsyncResult result) {
            base.Channel.EndSetReportBookForSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetReportBookForSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            ReportBook book = ((ReportBook)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginSetReportBookForSettings(instanceId, book, callback, asyncState);
        }
        
        private object[] OnEndSetReportBookForSettings(System.IAsyncResult result) {
            ((ScheduledTasksService)(this)).EndSetReportBookForSettings(result);
            return null;
        }
        
        private void OnSetReportBookForSettingsCompleted(object state) {
            if ((this.SetReportBookForSettingsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetReportBookForSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetReportBookForSettingsAsync(int instanceId, ReportBook book) {
            this.SetReportBookForSettingsAsync(instanceId, book, null);
        }
        
        public void SetReportBookForSettingsAsync(int instanceId, ReportBook book, object userState) {
            if ((this.onBeginSetReportBookForSettingsDelegate == null)) {
                this.onBeginSetReportBookForSettingsDelegate = new BeginOperationDelegate(this.OnBeginSetReportBookForSettings);
            }
            if ((this.onEndSetReportBookForSettingsDelegate == null)) {
                this.onEndSetReportBookForSettingsDelegate = new EndOperationDelegate(this.OnEndSetReportBookForSettings);
            }
            if ((this.onSetReportBookForSettingsCompletedDelegate == null)) {
                this.onSetReportBookForSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetReportBookForSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginSetReportBookForSettingsDelegate, new object[] {
                        instanceId,
                        book}, this.onEndSetReportBookForSettingsDelegate, this.onSetReportBookForSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginGetReportBookForSettings(int instanceId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportBookForSettings(instanceId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        ReportBook ScheduledTasksService.EndGetReportBookForSettings(System.IAsyncResult result) {
            return base.Channel.EndGetReportBookForSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetReportBookForSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            return ((ScheduledTasksService)(this)).BeginGetReportBookForSettings(instanceId, callback, asyncState);
        }
        
        private object[] OnEndGetReportBookForSettings(System.IAsyncResult result) {
            ReportBook retVal = ((ScheduledTasksService)(this)).EndGetReportBookForSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportBookForSettingsCompleted(object state) {
            if ((this.GetReportBookForSettingsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetReportBookForSettingsCompleted(this, new GetReportBookForSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportBookForSettingsAsync(int instanceId) {
            this.GetReportBookForSettingsAsync(instanceId, null);
        }
        
        public void GetReportBookForSettingsAsync(int instanceId, object userState) {
            if ((this.onBeginGetReportBookForSettingsDelegate == null)) {
                this.onBeginGetReportBookForSettingsDelegate = new BeginOperationDelegate(this.OnBeginGetReportBookForSettings);
            }
            if ((this.onEndGetReportBookForSettingsDelegate == null)) {
                this.onEndGetReportBookForSettingsDelegate = new EndOperationDelegate(this.OnEndGetReportBookForSettings);
            }
            if ((this.onGetReportBookForSettingsCompletedDelegate == null)) {
                this.onGetReportBookForSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportBookForSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportBookForSettingsDelegate, new object[] {
                        instanceId}, this.onEndGetReportBookForSettingsDelegate, this.onGetReportBookForSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginGetReportBookDefinition(int instanceId, string bookId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportBookDefinition(instanceId, bookId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        ReportBook ScheduledTasksService.EndGetReportBookDefinition(System.IAsyncResult result) {
            return base.Channel.EndGetReportBookDefinition(result);
        }
        
        private System.IAsyncResult OnBeginGetReportBookDefinition(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            string bookId = ((string)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginGetReportBookDefinition(instanceId, bookId, callback, asyncState);
        }

        private object[] OnEndGetReportBookDefinition(System.IAsyncResult result) {
            ReportBook retVal = ((ScheduledTasksService)(this)).EndGetReportBookDefinition(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportBookDefinitionCompleted(object state) {
            if ((this.GetReportBookDefinitionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetReportBookDefinitionCompleted(this, new GetReportBookDefinitionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportBookDefinitionAsync(int instanceId, string bookId) {
            this.GetReportBookDefinitionAsync(instanceId, bookId, null);
        }
        
        public void GetReportBookDefinitionAsync(int instanceId, string bookId, object userState) {
            if ((this.onBeginGetReportBookDefinitionDelegate == null)) {
                this.onBeginGetReportBookDefinitionDelegate = new BeginOperationDelegate(this.OnBeginGetReportBookDefinition);
            }
            if ((this.onEndGetReportBookDefinitionDelegate == null)) {
                this.onEndGetReportBookDefinitionDelegate = new EndOperationDelegate(this.OnEndGetReportBookDefinition);
            }
            if ((this.onGetReportBookDefinitionCompletedDelegate == null)) {
                this.onGetReportBookDefinitionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportBookDefinitionCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportBookDefinitionDelegate, new object[] {
                        instanceId,
                        bookId}, this.onEndGetReportBookDefinitionDelegate, this.onGetReportBookDefinitionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginGetScheduledTaskDefinition(int instanceId, string taskId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetScheduledTaskDefinition(instanceId, taskId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        ScheduledTaskDefinition ScheduledTasksService.EndGetScheduledTaskDefinition(System.IAsyncResult result) {
            return base.Channel.EndGetScheduledTaskDefinition(result);
        }
        
        private System.IAsyncResult OnBeginGetScheduledTaskDefinition(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            string taskId = ((string)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginGetScheduledTaskDefinition(instanceId, taskId, callback, asyncState);
        }
        
        private object[] OnEndGetScheduledTaskDefinition(System.IAsyncResult result) {
            ScheduledTaskDefinition retVal = ((ScheduledTasksService)(this)).EndGetScheduledTaskDefinition(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetScheduledTaskDefinitionCompleted(object state) {
            if ((this.GetScheduledTaskDefinitionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetScheduledTaskDefinitionCompleted(this, new GetScheduledTaskDefinitionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetScheduledTaskDefinitionAsync(int instanceId, string taskId) {
            this.GetScheduledTaskDefinitionAsync(instanceId, taskId, null);
        }
        
        public void GetScheduledTaskDefinitionAsync(int instanceId, string taskId, object userState) {
            if ((this.onBeginGetScheduledTaskDefinitionDelegate == null)) {
                this.onBeginGetScheduledTaskDefinitionDelegate = new BeginOperationDelegate(this.OnBeginGetScheduledTaskDefinition);
            }
            if ((this.onEndGetScheduledTaskDefinitionDelegate == null)) {
                this.onEndGetScheduledTaskDefinitionDelegate = new EndOperationDelegate(this.OnEndGetScheduledTaskDefinition);
            }
            if ((this.onGetScheduledTaskDefinitionCompletedDelegate == null)) {
                this.onGetScheduledTaskDefinitionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetScheduledTaskDefinitionCompleted);
            }
            base.InvokeAsync(this.onBeginGetScheduledTaskDefinitionDelegate, new object[] {
                        instanceId,
                        taskId}, this.onEndGetScheduledTaskDefinitionDelegate, this.onGetScheduledTaskDefinitionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginSaveScheduledTask(int instanceId, ScheduledTaskDefinition task, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveScheduledTask(instanceId, task, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Nullable<System.Guid> ScheduledTasksService.EndSaveScheduledTask(System.IAsyncResult result) {
            return base.Channel.EndSaveScheduledTask(result);
        }
        
        private System.IAsyncResult OnBeginSaveScheduledTask(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            ScheduledTaskDefinition task = ((ScheduledTaskDefinition)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginSaveScheduledTask(instanceId, task, callback, asyncState);
        }
        
        private object[] OnEndSaveScheduledTask(System.IAsyncResult result) {
            System.Nullable<System.Guid> retVal = ((ScheduledTasksService)(this)).EndSaveScheduledTask(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSaveScheduledTaskCompleted(object state) {
            if ((this.SaveScheduledTaskCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SaveScheduledTaskCompleted(this, new SaveScheduledTaskCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveScheduledTaskAsync(int instanceId, ScheduledTaskDefinition task) {
            this.SaveScheduledTaskAsync(instanceId, task, null);
        }
        
        public void SaveScheduledTaskAsync(int instanceId, ScheduledTaskDefinition task, object userState) {
            if ((this.onBeginSaveScheduledTaskDelegate == null)) {
                this.onBeginSaveScheduledTaskDelegate = new BeginOperationDelegate(this.OnBeginSaveScheduledTask);
            }
            if ((this.onEndSaveScheduledTaskDelegate == null)) {
                this.onEndSaveScheduledTaskDelegate = new EndOperationDelegate(this.OnEndSaveScheduledTask);
            }
            if ((this.onSaveScheduledTaskCompletedDelegate == null)) {
                this.onSaveScheduledTaskCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveScheduledTaskCompleted);
            }
            base.InvokeAsync(this.onBeginSaveScheduledTaskDelegate, new object[] {
                        instanceId,
                        task}, this.onEndSaveScheduledTaskDelegate, this.onSaveScheduledTaskCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginDeleteScheduledTask(int instanceId, string taskId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteScheduledTask(instanceId, taskId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        bool ScheduledTasksService.EndDeleteScheduledTask(System.IAsyncResult result) {
            return base.Channel.EndDeleteScheduledTask(result);
        }
        
        private System.IAsyncResult OnBeginDeleteScheduledTask(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            string taskId = ((string)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginDeleteScheduledTask(instanceId, taskId, callback, asyncState);
        }
        
        private object[] OnEndDeleteScheduledTask(System.IAsyncResult result) {
            bool retVal = ((ScheduledTasksService)(this)).EndDeleteScheduledTask(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDeleteScheduledTaskCompleted(object state) {
            if ((this.DeleteScheduledTaskCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteScheduledTaskCompleted(this, new DeleteScheduledTaskCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteScheduledTaskAsync(int instanceId, string taskId) {
            this.DeleteScheduledTaskAsync(instanceId, taskId, null);
        }
        
        public void DeleteScheduledTaskAsync(int instanceId, string taskId, object userState) {
            if ((this.onBeginDeleteScheduledTaskDelegate == null)) {
                this.onBeginDeleteScheduledTaskDelegate = new BeginOperationDelegate(this.OnBeginDeleteScheduledTask);
            }
            if ((this.onEndDeleteScheduledTaskDelegate == null)) {
                this.onEndDeleteScheduledTaskDelegate = new EndOperationDelegate(this.OnEndDeleteScheduledTask);
            }
            if ((this.onDeleteScheduledTaskCompletedDelegate == null)) {
                this.onDeleteScheduledTaskCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteScheduledTaskCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteScheduledTaskDelegate, new object[] {
                        instanceId,
                        taskId}, this.onEndDeleteScheduledTaskDelegate, this.onDeleteScheduledTaskCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginAddScheduledTaskForBook(int instanceId, string bookId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddScheduledTaskForBook(instanceId, bookId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        ScheduledTaskDefinition ScheduledTasksService.EndAddScheduledTaskForBook(System.IAsyncResult result) {
            return base.Channel.EndAddScheduledTaskForBook(result);
        }
        
        private System.IAsyncResult OnBeginAddScheduledTaskForBook(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            string bookId = ((string)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginAddScheduledTaskForBook(instanceId, bookId, callback, asyncState);
        }
        
        private object[] OnEndAddScheduledTaskForBook(System.IAsyncResult result) {
            ScheduledTaskDefinition retVal = ((ScheduledTasksService)(this)).EndAddScheduledTaskForBook(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddScheduledTaskForBookCompleted(object state) {
            if ((this.AddScheduledTaskForBookCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddScheduledTaskForBookCompleted(this, new AddScheduledTaskForBookCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddScheduledTaskForBookAsync(int instanceId, string bookId) {
            this.AddScheduledTaskForBookAsync(instanceId, bookId, null);
        }
        
        public void AddScheduledTaskForBookAsync(int instanceId, string bookId, object userState) {
            if ((this.onBeginAddScheduledTaskForBookDelegate == null)) {
                this.onBeginAddScheduledTaskForBookDelegate = new BeginOperationDelegate(this.OnBeginAddScheduledTaskForBook);
            }
            if ((this.onEndAddScheduledTaskForBookDelegate == null)) {
                this.onEndAddScheduledTaskForBookDelegate = new EndOperationDelegate(this.OnEndAddScheduledTaskForBook);
            }
            if ((this.onAddScheduledTaskForBookCompletedDelegate == null)) {
                this.onAddScheduledTaskForBookCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddScheduledTaskForBookCompleted);
            }
            base.InvokeAsync(this.onBeginAddScheduledTaskForBookDelegate, new object[] {
                        instanceId,
                        bookId}, this.onEndAddScheduledTaskForBookDelegate, this.onAddScheduledTaskForBookCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginAddScheduledTaskForReport(int instanceId, string reportId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddScheduledTaskForReport(instanceId, reportId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        ScheduledTaskDefinition ScheduledTasksService.EndAddScheduledTaskForReport(System.IAsyncResult result) {
            return base.Channel.EndAddScheduledTaskForReport(result);
        }
        
        private System.IAsyncResult OnBeginAddScheduledTaskForReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            string reportId = ((string)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginAddScheduledTaskForReport(instanceId, reportId, callback, asyncState);
        }
        
        private object[] OnEndAddScheduledTaskForReport(System.IAsyncResult result) {
            ScheduledTaskDefinition retVal = ((ScheduledTasksService)(this)).EndAddScheduledTaskForReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddScheduledTaskForReportCompleted(object state) {
            if ((this.AddScheduledTaskForReportCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddScheduledTaskForReportCompleted(this, new AddScheduledTaskForReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddScheduledTaskForReportAsync(int instanceId, string reportId) {
            this.AddScheduledTaskForReportAsync(instanceId, reportId, null);
        }
        
        public void AddScheduledTaskForReportAsync(int instanceId, string reportId, object userState) {
            if ((this.onBeginAddScheduledTaskForReportDelegate == null)) {
                this.onBeginAddScheduledTaskForReportDelegate = new BeginOperationDelegate(this.OnBeginAddScheduledTaskForReport);
            }
            if ((this.onEndAddScheduledTaskForReportDelegate == null)) {
                this.onEndAddScheduledTaskForReportDelegate = new EndOperationDelegate(this.OnEndAddScheduledTaskForReport);
            }
            if ((this.onAddScheduledTaskForReportCompletedDelegate == null)) {
                this.onAddScheduledTaskForReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddScheduledTaskForReportCompleted);
            }
            base.InvokeAsync(this.onBeginAddScheduledTaskForReportDelegate, new object[] {
                        instanceId,
                        reportId}, this.onEndAddScheduledTaskForReportDelegate, this.onAddScheduledTaskForReportCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginCreateReportBookForSingleReport(int instanceId, string guid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateReportBookForSingleReport(instanceId, guid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        ReportBook ScheduledTasksService.EndCreateReportBookForSingleReport(System.IAsyncResult result) {
            return base.Channel.EndCreateReportBookForSingleReport(result);
        }
        
        private System.IAsyncResult OnBeginCreateReportBookForSingleReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            string guid = ((string)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginCreateReportBookForSingleReport(instanceId, guid, callback, asyncState);
        }
        
        private object[] OnEndCreateReportBookForSingleReport(System.IAsyncResult result) {
            ReportBook retVal = ((ScheduledTasksService)(this)).EndCreateReportBookForSingleReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateReportBookForSingleReportCompleted(object state) {
            if ((this.CreateReportBookForSingleReportCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CreateReportBookForSingleReportCompleted(this, new CreateReportBookForSingleReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateReportBookForSingleReportAsync(int instanceId, string guid) {
            this.CreateReportBookForSingleReportAsync(instanceId, guid, null);
        }
        
        public void CreateReportBookForSingleReportAsync(int instanceId, string guid, object userState) {
            if ((this.onBeginCreateReportBookForSingleReportDelegate == null)) {
                this.onBeginCreateReportBookForSingleReportDelegate = new BeginOperationDelegate(this.OnBeginCreateReportBookForSingleReport);
            }
            if ((this.onEndCreateReportBookForSingleReportDelegate == null)) {
                this.onEndCreateReportBookForSingleReportDelegate = new EndOperationDelegate(this.OnEndCreateReportBookForSingleReport);
            }
            if ((this.onCreateReportBookForSingleReportCompletedDelegate == null)) {
                this.onCreateReportBookForSingleReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateReportBookForSingleReportCompleted);
            }
            base.InvokeAsync(this.onBeginCreateReportBookForSingleReportDelegate, new object[] {
                        instanceId,
                        guid}, this.onEndCreateReportBookForSingleReportDelegate, this.onCreateReportBookForSingleReportCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginGetBookTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetBookTree(instanceId, guid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BookTree ScheduledTasksService.EndGetBookTree(System.IAsyncResult result) {
            return base.Channel.EndGetBookTree(result);
        }
        
        private System.IAsyncResult OnBeginGetBookTree(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            string guid = ((string)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginGetBookTree(instanceId, guid, callback, asyncState);
        }
        
        private object[] OnEndGetBookTree(System.IAsyncResult result) {
            BookTree retVal = ((ScheduledTasksService)(this)).EndGetBookTree(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetBookTreeCompleted(object state) {
            if ((this.GetBookTreeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetBookTreeCompleted(this, new GetBookTreeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetBookTreeAsync(int instanceId, string guid) {
            this.GetBookTreeAsync(instanceId, guid, null);
        }
        
        public void GetBookTreeAsync(int instanceId, string guid, object userState) {
            if ((this.onBeginGetBookTreeDelegate == null)) {
                this.onBeginGetBookTreeDelegate = new BeginOperationDelegate(this.OnBeginGetBookTree);
            }
            if ((this.onEndGetBookTreeDelegate == null)) {
                this.onEndGetBookTreeDelegate = new EndOperationDelegate(this.OnEndGetBookTree);
            }
            if ((this.onGetBookTreeCompletedDelegate == null)) {
                this.onGetBookTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetBookTreeCompleted);
            }
            base.InvokeAsync(this.onBeginGetBookTreeDelegate, new object[] {
                        instanceId,
                        guid}, this.onEndGetBookTreeDelegate, this.onGetBookTreeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginExpandBookTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExpandBookTree(instanceId, guid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        BookFolder ScheduledTasksService.EndExpandBookTree(System.IAsyncResult result) {
            return base.Channel.EndExpandBookTree(result);
        }
        
        private System.IAsyncResult OnBeginExpandBookTree(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            string guid = ((string)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginExpandBookTree(instanceId, guid, callback, asyncState);
        }
        
        private object[] OnEndExpandBookTree(System.IAsyncResult result) {
            BookFolder retVal = ((ScheduledTasksService)(this)).EndExpandBookTree(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExpandBookTreeCompleted(object state) {
            if ((this.ExpandBookTreeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExpandBookTreeCompleted(this, new ExpandBookTreeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExpandBookTreeAsync(int instanceId, string guid) {
            this.ExpandBookTreeAsync(instanceId, guid, null);
        }
        
        public void ExpandBookTreeAsync(int instanceId, string guid, object userState) {
            if ((this.onBeginExpandBookTreeDelegate == null)) {
                this.onBeginExpandBookTreeDelegate = new BeginOperationDelegate(this.OnBeginExpandBookTree);
            }
            if ((this.onEndExpandBookTreeDelegate == null)) {
                this.onEndExpandBookTreeDelegate = new EndOperationDelegate(this.OnEndExpandBookTree);
            }
            if ((this.onExpandBookTreeCompletedDelegate == null)) {
                this.onExpandBookTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExpandBookTreeCompleted);
            }
            base.InvokeAsync(this.onBeginExpandBookTreeDelegate, new object[] {
                        instanceId,
                        guid}, this.onEndExpandBookTreeDelegate, this.onExpandBookTreeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginGetReportTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportTree(instanceId, guid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        LodReportTreeNode ScheduledTasksService.EndGetReportTree(System.IAsyncResult result) {
            return base.Channel.EndGetReportTree(result);
        }
        
        private System.IAsyncResult OnBeginGetReportTree(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            string guid = ((string)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginGetReportTree(instanceId, guid, callback, asyncState);
        }
        
        private object[] OnEndGetReportTree(System.IAsyncResult result) {
            LodReportTreeNode retVal = ((ScheduledTasksService)(this)).EndGetReportTree(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportTreeCompleted(object state) {
            if ((this.GetReportTreeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetReportTreeCompleted(this, new GetReportTreeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportTreeAsync(int instanceId, string guid) {
            this.GetReportTreeAsync(instanceId, guid, null);
        }
        
        public void GetReportTreeAsync(int instanceId, string guid, object userState) {
            if ((this.onBeginGetReportTreeDelegate == null)) {
                this.onBeginGetReportTreeDelegate = new BeginOperationDelegate(this.OnBeginGetReportTree);
            }
            if ((this.onEndGetReportTreeDelegate == null)) {
                this.onEndGetReportTreeDelegate = new EndOperationDelegate(this.OnEndGetReportTree);
            }
            if ((this.onGetReportTreeCompletedDelegate == null)) {
                this.onGetReportTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportTreeCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportTreeDelegate, new object[] {
                        instanceId,
                        guid}, this.onEndGetReportTreeDelegate, this.onGetReportTreeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ScheduledTasksService.BeginExpandReportTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExpandReportTree(instanceId, guid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        LodReportTreeNode ScheduledTasksService.EndExpandReportTree(System.IAsyncResult result) {
            return base.Channel.EndExpandReportTree(result);
        }
        
        private System.IAsyncResult OnBeginExpandReportTree(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int instanceId = ((int)(inValues[0]));
            string guid = ((string)(inValues[1]));
            return ((ScheduledTasksService)(this)).BeginExpandReportTree(instanceId, guid, callback, asyncState);
        }
        
        private object[] OnEndExpandReportTree(System.IAsyncResult result) {
            LodReportTreeNode retVal = ((ScheduledTasksService)(this)).EndExpandReportTree(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExpandReportTreeCompleted(object state) {
            if ((this.ExpandReportTreeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExpandReportTreeCompleted(this, new ExpandReportTreeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExpandReportTreeAsync(int instanceId, string guid) {
            this.ExpandReportTreeAsync(instanceId, guid, null);
        }
        
        public void ExpandReportTreeAsync(int instanceId, string guid, object userState) {
            if ((this.onBeginExpandReportTreeDelegate == null)) {
                this.onBeginExpandReportTreeDelegate = new BeginOperationDelegate(this.OnBeginExpandReportTree);
            }
            if ((this.onEndExpandReportTreeDelegate == null)) {
                this.onEndExpandReportTreeDelegate = new EndOperationDelegate(this.OnEndExpandReportTree);
            }
            if ((this.onExpandReportTreeCompletedDelegate == null)) {
                this.onExpandReportTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExpandReportTreeCompleted);
            }
            base.InvokeAsync(this.onBeginExpandReportTreeDelegate, new object[] {
                        instanceId,
                        guid}, this.onEndExpandReportTreeDelegate, this.onExpandReportTreeCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override ScheduledTasksService CreateChannel() {
            return new ScheduledTasksServiceClientChannel(this);
        }
        
        private class ScheduledTasksServiceClientChannel : ChannelBase<ScheduledTasksService>, ScheduledTasksService {
            
            public ScheduledTasksServiceClientChannel(System.ServiceModel.ClientBase<ScheduledTasksService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetScheduledTasksContext(int instanceId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = instanceId;
                System.IAsyncResult _result = base.BeginInvoke("GetScheduledTasksContext", _args, callback, asyncState);
                return _result;
            }
            
            public ScheduledTasksContext EndGetScheduledTasksContext(System.IAsyncResult result) {
                object[] _args = new object[0];
                ScheduledTasksContext _result = ((ScheduledTasksContext)(base.EndInvoke("GetScheduledTasksContext", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetScheduledTasks(int instanceId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = instanceId;
                System.IAsyncResult _result = base.BeginInvoke("GetScheduledTasks", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<ScheduledTask> EndGetScheduledTasks(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<ScheduledTask> _result = ((System.Collections.ObjectModel.ObservableCollection<ScheduledTask>)(base.EndInvoke("GetScheduledTasks", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetReportBookForSettings(int instanceId, ReportBook book, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = book;
                System.IAsyncResult _result = base.BeginInvoke("SetReportBookForSettings", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetReportBookForSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetReportBookForSettings", _args, result);
            }
            
            public System.IAsyncResult BeginGetReportBookForSettings(int instanceId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = instanceId;
                System.IAsyncResult _result = base.BeginInvoke("GetReportBookForSettings", _args, callback, asyncState);
                return _result;
            }
            
            public ReportBook EndGetReportBookForSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                ReportBook _result = ((ReportBook)(base.EndInvoke("GetReportBookForSettings", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetReportBookDefinition(int instanceId, string bookId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = bookId;
                System.IAsyncResult _result = base.BeginInvoke("GetReportBookDefinition", _args, callback, asyncState);
                return _result;
            }
            
            public ReportBook EndGetReportBookDefinition(System.IAsyncResult result) {
                object[] _args = new object[0];
                ReportBook _result = ((ReportBook)(base.EndInvoke("GetReportBookDefinition", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetScheduledTaskDefinition(int instanceId, string taskId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = taskId;
                System.IAsyncResult _result = base.BeginInvoke("GetScheduledTaskDefinition", _args, callback, asyncState);
                return _result;
            }
            
            public ScheduledTaskDefinition EndGetScheduledTaskDefinition(System.IAsyncResult result) {
                object[] _args = new object[0];
                ScheduledTaskDefinition _result = ((ScheduledTaskDefinition)(base.EndInvoke("GetScheduledTaskDefinition", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSaveScheduledTask(int instanceId, ScheduledTaskDefinition task, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = task;
                System.IAsyncResult _result = base.BeginInvoke("SaveScheduledTask", _args, callback, asyncState);
                return _result;
            }
            
            public System.Nullable<System.Guid> EndSaveScheduledTask(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Nullable<System.Guid> _result = ((System.Nullable<System.Guid>)(base.EndInvoke("SaveScheduledTask", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginDeleteScheduledTask(int instanceId, string taskId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = taskId;
                System.IAsyncResult _result = base.BeginInvoke("DeleteScheduledTask", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndDeleteScheduledTask(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("DeleteScheduledTask", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddScheduledTaskForBook(int instanceId, string bookId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = bookId;
                System.IAsyncResult _result = base.BeginInvoke("AddScheduledTaskForBook", _args, callback, asyncState);
                return _result;
            }
            
            public ScheduledTaskDefinition EndAddScheduledTaskForBook(System.IAsyncResult result) {
                object[] _args = new object[0];
                ScheduledTaskDefinition _result = ((ScheduledTaskDefinition)(base.EndInvoke("AddScheduledTaskForBook", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAddScheduledTaskForReport(int instanceId, string reportId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = reportId;
                System.IAsyncResult _result = base.BeginInvoke("AddScheduledTaskForReport", _args, callback, asyncState);
                return _result;
            }
            
            public ScheduledTaskDefinition EndAddScheduledTaskForReport(System.IAsyncResult result) {
                object[] _args = new object[0];
                ScheduledTaskDefinition _result = ((ScheduledTaskDefinition)(base.EndInvoke("AddScheduledTaskForReport", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginCreateReportBookForSingleReport(int instanceId, string guid, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = guid;
                System.IAsyncResult _result = base.BeginInvoke("CreateReportBookForSingleReport", _args, callback, asyncState);
                return _result;
            }
            
            public ReportBook EndCreateReportBookForSingleReport(System.IAsyncResult result) {
                object[] _args = new object[0];
                ReportBook _result = ((ReportBook)(base.EndInvoke("CreateReportBookForSingleReport", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetBookTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = guid;
                System.IAsyncResult _result = base.BeginInvoke("GetBookTree", _args, callback, asyncState);
                return _result;
            }
            
            public BookTree EndGetBookTree(System.IAsyncResult result) {
                object[] _args = new object[0];
                BookTree _result = ((BookTree)(base.EndInvoke("GetBookTree", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginExpandBookTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = guid;
                System.IAsyncResult _result = base.BeginInvoke("ExpandBookTree", _args, callback, asyncState);
                return _result;
            }
            
            public BookFolder EndExpandBookTree(System.IAsyncResult result) {
                object[] _args = new object[0];
                BookFolder _result = ((BookFolder)(base.EndInvoke("ExpandBookTree", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetReportTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = guid;
                System.IAsyncResult _result = base.BeginInvoke("GetReportTree", _args, callback, asyncState);
                return _result;
            }
            
            public LodReportTreeNode EndGetReportTree(System.IAsyncResult result) {
                object[] _args = new object[0];
                LodReportTreeNode _result = ((LodReportTreeNode)(base.EndInvoke("GetReportTree", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginExpandReportTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = instanceId;
                _args[1] = guid;
                System.IAsyncResult _result = base.BeginInvoke("ExpandReportTree", _args, callback, asyncState);
                return _result;
            }
            
            public LodReportTreeNode EndExpandReportTree(System.IAsyncResult result) {
                object[] _args = new object[0];
                LodReportTreeNode _result = ((LodReportTreeNode)(base.EndInvoke("ExpandReportTree", _args, result)));
                return _result;
            }
        }
    }
}
