namespace ZalneZa.Common.Ifs {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("ServiceModel", "4.0.0.0")]
    public class ProvisioningServiceClient : System.ServiceModel.ClientBase<IProvisioningService>, IProvisioningService {
        
        /// <summary>
        /// Initializes a new instance of the ProvisioningServiceClient class.
        /// </summary>
        public ProvisioningServiceClient() {
        }
        
        /// <summary>
        /// Initializes a new instance of the ProvisioningServiceClient class.
        /// </summary>
        public ProvisioningServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Initializes a new instance of the ProvisioningServiceClient class.
        /// </summary>
        public ProvisioningServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the ProvisioningServiceClient class.
        /// </summary>
        public ProvisioningServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Initializes a new instance of the ProvisioningServiceClient class.
        /// </summary>
        public ProvisioningServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.List<Customer> GetCustomers(string filter) {
            return base.Channel.GetCustomers(filter);
        }
        
        public void InsertCustomer(Customer customer) {
            base.Channel.InsertCustomer(customer);
        }
        
        public void UpdateCustomer(Customer customer) {
            base.Channel.UpdateCustomer(customer);
        }
        
        public void DeleteCustomer(Customer customer) {
            base.Channel.DeleteCustomer(customer);
        }
        
        public void CopyTenant(string customerName, Tenant fromTenant, Tenant toTenant) {
            base.Channel.CopyTenant(customerName, fromTenant, toTenant);
        }
        
        public void DeleteTenant(string customerName, Tenant tenant) {
            base.Channel.DeleteTenant(customerName, tenant);
        }
        
        public System.Collections.Generic.List<Application> GetApplications() {
            return base.Channel.GetApplications();
        }
        
        public string GetComputerName() {
            return base.Channel.GetComputerName();
        }
        
        public void ActivateApplication(string applicationName, string domain, string userId, string password) {
            base.Channel.ActivateApplication(applicationName, domain, userId, password);
        }
        
        public System.Collections.Generic.List<string> GetEnvironmentTypes() {
            return base.Channel.GetEnvironmentTypes();
        }
        
        public System.Collections.Generic.List<string> GetApplicationTypes() {
            return base.Channel.GetApplicationTypes();
        }
        
        public bool IsUserKnownInIFSAndAttributeServiceCaller(string userId) {
            return base.Channel.IsUserKnownInIFSAndAttributeServiceCaller(userId);
        }
        
        public void AddUserFromActiveDirectoryAsAttributeServiceCaller(string userId) {
            base.Channel.AddUserFromActiveDirectoryAsAttributeServiceCaller(userId);
        }
        
        public string GetVersion() {
            return base.Channel.GetVersion();
        }
        
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>>> GetClaims() {
            return base.Channel.GetClaims();
        }
    }

    public class ProvisioningService : ProvisioningServiceClient, System.IDisposable {
        public ProvisioningService(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress endpoint) : base(binding, endpoint) {
        }

        public void Dispose() {
            if (this.State != System.ServiceModel.CommunicationState.Closing && this.State != System.ServiceModel.CommunicationState.Closed && this.State != System.ServiceModel.CommunicationState.Faulted) {
                this.Close();
            } else if (this.State == System.ServiceModel.CommunicationState.Faulted) {
                this.Abort();
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Customer", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
    public class Customer : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private User AdminUserField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AdminUserPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CompanyURLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Entitlement> EntitlementsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasIdentitiesOnPremiseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IP_STSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CustomerStatusEnum StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Tenant> TenantsField;
        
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
        public User AdminUser {
            get {
                return this.AdminUserField;
            }
            set {
                if ((object.ReferenceEquals(this.AdminUserField, value) != true)) {
                    this.AdminUserField = value;
                    this.RaisePropertyChanged("AdminUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdminUserPassword {
            get {
                return this.AdminUserPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.AdminUserPasswordField, value) != true)) {
                    this.AdminUserPasswordField = value;
                    this.RaisePropertyChanged("AdminUserPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CompanyURL {
            get {
                return this.CompanyURLField;
            }
            set {
                if ((object.ReferenceEquals(this.CompanyURLField, value) != true)) {
                    this.CompanyURLField = value;
                    this.RaisePropertyChanged("CompanyURL");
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
        public System.Collections.Generic.List<Entitlement> Entitlements {
            get {
                return this.EntitlementsField;
            }
            set {
                if ((object.ReferenceEquals(this.EntitlementsField, value) != true)) {
                    this.EntitlementsField = value;
                    this.RaisePropertyChanged("Entitlements");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasIdentitiesOnPremise {
            get {
                return this.HasIdentitiesOnPremiseField;
            }
            set {
                if ((this.HasIdentitiesOnPremiseField.Equals(value) != true)) {
                    this.HasIdentitiesOnPremiseField = value;
                    this.RaisePropertyChanged("HasIdentitiesOnPremise");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IP_STS {
            get {
                return this.IP_STSField;
            }
            set {
                if ((object.ReferenceEquals(this.IP_STSField, value) != true)) {
                    this.IP_STSField = value;
                    this.RaisePropertyChanged("IP_STS");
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
        public CustomerStatusEnum Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Tenant> Tenants {
            get {
                return this.TenantsField;
            }
            set {
                if ((object.ReferenceEquals(this.TenantsField, value) != true)) {
                    this.TenantsField = value;
                    this.RaisePropertyChanged("Tenants");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Entitlement", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
    public class Entitlement : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ApplicationTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsEnabledField;
        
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
        public string ApplicationType {
            get {
                return this.ApplicationTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ApplicationTypeField, value) != true)) {
                    this.ApplicationTypeField = value;
                    this.RaisePropertyChanged("ApplicationType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsEnabled {
            get {
                return this.IsEnabledField;
            }
            set {
                if ((this.IsEnabledField.Equals(value) != true)) {
                    this.IsEnabledField = value;
                    this.RaisePropertyChanged("IsEnabled");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Tenant", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
    public class Tenant : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<string> ApplicationsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EnvironmentTypeField;
        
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
        public System.Collections.Generic.List<string> Applications {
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
        public string EnvironmentType {
            get {
                return this.EnvironmentTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.EnvironmentTypeField, value) != true)) {
                    this.EnvironmentTypeField = value;
                    this.RaisePropertyChanged("EnvironmentType");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
