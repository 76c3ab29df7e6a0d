namespace AlnoLix.Tools.Configuration.Service {
    using System.Runtime.Serialization;
    using System;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RepositoryRegistrationInfo", Namespace="http://schemas.datacontract.org/2004/07/ZalneZa.Repository.RegistrationServ" +
        "ice")]
    internal class RepositoryRegistrationInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid DefaultProjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultProjectNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid DefaultReportCatalogField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultReportCatalogNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefinitionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDefaultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<System.Guid> AuthenticationSystemsField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DefaultProject {
            get {
                return this.DefaultProjectField;
            }
            set {
                if ((this.DefaultProjectField.Equals(value) != true)) {
                    this.DefaultProjectField = value;
                    this.RaisePropertyChanged("DefaultProject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultProjectName {
            get {
                return this.DefaultProjectNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultProjectNameField, value) != true)) {
                    this.DefaultProjectNameField = value;
                    this.RaisePropertyChanged("DefaultProjectName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DefaultReportCatalog {
            get {
                return this.DefaultReportCatalogField;
            }
            set {
                if ((this.DefaultReportCatalogField.Equals(value) != true)) {
                    this.DefaultReportCatalogField = value;
                    this.RaisePropertyChanged("DefaultReportCatalog");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultReportCatalogName {
            get {
                return this.DefaultReportCatalogNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultReportCatalogNameField, value) != true)) {
                    this.DefaultReportCatalogNameField = value;
                    this.RaisePropertyChanged("DefaultReportCatalogName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Definition {
            get {
                return this.DefinitionField;
            }
            set {
                if ((object.ReferenceEquals(this.DefinitionField, value) != true)) {
                    this.DefinitionField = value;
                    this.RaisePropertyChanged("Definition");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDefault {
            get {
                return this.IsDefaultField;
            }
            set {
                if ((this.IsDefaultField.Equals(value) != true)) {
                    this.IsDefaultField = value;
                    this.RaisePropertyChanged("IsDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<System.Guid> AuthenticationSystems {
            get {
                return this.AuthenticationSystemsField;
            }
            set {
                if ((object.ReferenceEquals(this.AuthenticationSystemsField, value) != true)) {
                    this.AuthenticationSystemsField = value;
                    this.RaisePropertyChanged("AuthenticationSystems");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged1 = this.propertyChanged;
                do {
                    propertyChanged2 = propertyChanged1;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(propertyChanged2, value)));
                    propertyChanged1 = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, propertyChanged3, propertyChanged2);
                }
                    while ((object.ReferenceEquals(propertyChanged1, propertyChanged2) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged1 = this.propertyChanged;
                do {
                    propertyChanged2 = propertyChanged1;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(propertyChanged2, value)));
                    propertyChanged1 = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, propertyChanged3, propertyChanged2);
                }
                    while ((object.ReferenceEquals(propertyChanged1, propertyChanged2) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Class RepositoryRegistration
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RepositoryRegistration", Namespace="http://schemas.datacontract.org/2004/07/ZalneZa.Repository.RegistrationServ" +
        "ice")]
    internal class RepositoryRegistration : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<System.Guid> ApplicationsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<System.Guid> AuthenticationSystemsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid DefaultProjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultProjectNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid DefaultReportCatalogField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultReportCatalogNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefinitionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDefaultField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TenantField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<System.Guid> Applications {
            get {
                return this.ApplicationsField;
            }
            set {
                if ((object.ReferenceEquals(this.ApplicationsField, value) != true)) {
                    this.ApplicationsField = value;
                    this.RaisePropertyChanged("Applications");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<System.Guid> AuthenticationSystems {
            get {
                return this.AuthenticationSystemsField;
            }
            set {
                if ((object.ReferenceEquals(this.AuthenticationSystemsField, value) != true)) {
                    this.AuthenticationSystemsField = value;
                    this.RaisePropertyChanged("AuthenticationSystems");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DefaultProject {
            get {
                return this.DefaultProjectField;
            }
            set {
                if ((this.DefaultProjectField.Equals(value) != true)) {
                    this.DefaultProjectField = value;
                    this.RaisePropertyChanged("DefaultProject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultProjectName {
            get {
                return this.DefaultProjectNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultProjectNameField, value) != true)) {
                    this.DefaultProjectNameField = value;
                    this.RaisePropertyChanged("DefaultProjectName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DefaultReportCatalog {
            get {
                return this.DefaultReportCatalogField;
            }
            set {
                if ((this.DefaultReportCatalogField.Equals(value) != true)) {
                    this.DefaultReportCatalogField = value;
                    this.RaisePropertyChanged("DefaultReportCatalog");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultReportCatalogName {
            get {
                return this.DefaultReportCatalogNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultReportCatalogNameField, value) != true)) {
                    this.DefaultReportCatalogNameField = value;
                    this.RaisePropertyChanged("DefaultReportCatalogName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Definition {
            get {
                return this.DefinitionField;
            }
            set {
                if ((object.ReferenceEquals(this.DefinitionField, value) != true)) {
                    this.DefinitionField = value;
                    this.RaisePropertyChanged("Definition");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDefault {
            get {
                return this.IsDefaultField;
            }
            set {
                if ((this.IsDefaultField.Equals(value) != true)) {
                    this.IsDefaultField = value;
                    this.RaisePropertyChanged("IsDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tenant {
            get {
                return this.TenantField;
            }
            set {
                if ((object.ReferenceEquals(this.TenantField, value) != true)) {
                    this.TenantField = value;
                    this.RaisePropertyChanged("Tenant");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged1 = this.propertyChanged;
                do {
                    propertyChanged2 = propertyChanged1;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(propertyChanged2, value)));
                    propertyChanged1 = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, propertyChanged3, propertyChanged2);
                }
                    while ((object.ReferenceEquals(propertyChanged1, propertyChanged2) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged1 = this.propertyChanged;
                do {
                    propertyChanged2 = propertyChanged1;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(propertyChanged2, value)));
                    propertyChanged1 = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, propertyChanged3, propertyChanged2);
                }
                    while ((object.ReferenceEquals(propertyChanged1, propertyChanged2) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// Provides the functionality of the repository registration service
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class RepositoryRegistrationServiceClient : System.ServiceModel.ClientBase<IRepositoryRegistrationService>, IRepositoryRegistrationService {
        
        public RepositoryRegistrationServiceClient() {
        }
        
        public RepositoryRegistrationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RepositoryRegistrationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RepositoryRegistrationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RepositoryRegistrationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Returns the current version number of the repository registration service
        /// </summary>
        public string GetVersion() {
            return base.Channel.GetVersion();
        }
        
        /// <summary>
        /// Returns additional version info of the repository registration service
        /// </summary>
        public string GetImplementationVersion() {
            return base.Channel.GetImplementationVersion();
        }
        
        /// <summary>
        /// Gets a list of all repository registrations configured in the repository registration service
        /// </summary>
        public System.Collections.Generic.List<RepositoryRegistrationInfo> GetRegistrations() {
            return base.Channel.GetRegistrations();
        }
        
        /// <summary>
        /// Gets a list of repository registrations configured in the repository registration service that are assigned to an application
        /// </summary>
        public System.Collections.Generic.List<RepositoryRegistrationInfo> GetRegistrationsByApplication(System.Guid application) {
            return base.Channel.GetRegistrationsByApplication(application);
        }
        
        /// <summary>
        /// Gets a list of registry configurations filtered by the specified application and authentication systems
        /// </summary>
        public System.Collections.Generic.List<RepositoryRegistrationInfo> GetRegistrationsByAuthentication(System.Guid application, System.Collections.Generic.List<System.Guid> authentications) {
            return base.Channel.GetRegistrationsByAuthentication(application, authentications);
        }
    }
}
