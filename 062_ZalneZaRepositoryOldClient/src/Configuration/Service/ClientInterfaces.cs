using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ServiceModel;
using ZalneZa.Common;

namespace ZalneZa.Repository.OldClient.Configuration.Service {

	/// <summary>
	/// Repository registration information for a repository
	/// </summary>
	[System.Serializable]
	[DataContract(Name = "RepositoryRegistrationInfo", Namespace = "http://schemas.datacontract.org/2004/07/ZalneZa.Repository.RegistrationService")]
	[System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	internal class RepositoryRegistrationInfo : IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

		[System.NonSerializedAttribute()]
		private ExtensionDataObject extensionDataField;

		[OptionalField()]
		private string DefinitionField;

		[OptionalField()]
		private string DescriptionField;

		[OptionalField()]
		private string NameField;

		[OptionalField()]
		private List<System.Guid> AuthenticationSystemsField;

		
		[Browsable(false)]
		public ExtensionDataObject ExtensionData {
			get {
				return this.extensionDataField;
			}
			set {
				this.extensionDataField = value;
			}
		}
		
		[DataMember]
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
		
		[DataMember()]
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
		
		[DataMember()]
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
		
		[DataMember()]
		public List<System.Guid> AuthenticationSystems {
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

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName) {
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
	/// <summary>
	/// Repository registration
	/// </summary>
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[DataContract(Name = "RepositoryRegistration", Namespace = "http://schemas.datacontract.org/2004/07/ZalneZa.Repository.RegistrationService")]
	internal class RepositoryRegistration : IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
		
		[System.NonSerializedAttribute()]
		private ExtensionDataObject extensionDataField;

		[OptionalField()]
		private List<System.Guid> ApplicationsField;

		[OptionalField()]
		private List<System.Guid> AuthenticationSystemsField;

		[OptionalField()]
		private string DefinitionField;

		[OptionalField()]
		private string DescriptionField;

		[OptionalField()]
		private string NameField;

		[OptionalField()]
		private string TenantField;
		
		[Browsable(false)]
		public ExtensionDataObject ExtensionData {
			get {
				return this.extensionDataField;
			}
			set {
				this.extensionDataField = value;
			}
		}
		
		[DataMember()]
		public List<System.Guid> Applications {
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
		
		[DataMember()]
		public List<System.Guid> AuthenticationSystems {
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
		
		[DataMember()]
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
		
		[DataMember()]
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
		
		[DataMember()]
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
		
		[DataMember()]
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

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName) {
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThrough]
	internal class RepositoryRegistrationServiceClient : System.ServiceModel.ClientBase<IRepositoryRegistrationService>, IRepositoryRegistrationService {
		
		public RepositoryRegistrationServiceClient() {
		}
		
		public RepositoryRegistrationServiceClient(string endpointConfigurationName) : 
				base(endpointConfigurationName) {
		}
		
		public RepositoryRegistrationServiceClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
		}
		
		public RepositoryRegistrationServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress) {
		}
		
		public RepositoryRegistrationServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
				base(binding, remoteAddress) {
		}
		
		public string GetVersion() {
			return base.Channel.GetVersion();
		}
		
		public string GetImplementationVersion() {
			return base.Channel.GetImplementationVersion();
		}
		
		public List<RepositoryRegistrationInfo> GetRegistrations() {
			return base.Channel.GetRegistrations();
		}
		
		public List<RepositoryRegistrationInfo> GetRegistrationsByApplication(System.Guid application) {
			return base.Channel.GetRegistrationsByApplication(application);
		}
		
		public List<RepositoryRegistrationInfo> GetRegistrationsByAuthentication(System.Guid application, List<System.Guid> authentications) {
			return base.Channel.GetRegistrationsByAuthentication(application, authentications);
		}
	}
	
	[System.Diagnostics.DebuggerStepThrough]
	[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
	internal class RepositoryConfigurationServiceClient : System.ServiceModel.ClientBase<IRepositoryConfigurationService>, IRepositoryConfigurationService {
        
        public RepositoryConfigurationServiceClient() {
        }
        
        public RepositoryConfigurationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RepositoryConfigurationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RepositoryConfigurationServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RepositoryConfigurationServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void ChangePassword(string user, string oldPassword, string newPassword) {
            base.Channel.ChangePassword(user, oldPassword, newPassword);
        }
        
        public List<RepositoryRegistration> GetAllRegistrations() {
            return base.Channel.GetAllRegistrations();
        }
        
        public void AddRegistration(RepositoryRegistration registration) {
            base.Channel.AddRegistration(registration);
        }
        
        public void UpdateRegistration(string originalName, RepositoryRegistration registration, RegistrationUpdateMode mode) {
            base.Channel.UpdateRegistration(originalName, registration, mode);
        }
        
        public void RemoveRegistration(string name) {
            base.Channel.RemoveRegistration(name);
        }
    }
}
