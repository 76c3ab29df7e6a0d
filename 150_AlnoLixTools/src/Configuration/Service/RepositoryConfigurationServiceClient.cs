namespace AlnoLix.Tools.Configuration.Service {
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Client class implementing WCF communication with the
    /// <see cref="RepositoryConfigurationService"/> service.
    /// </summary>
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class RepositoryConfigurationServiceClient : ClientBase<IRepositoryConfigurationService>, IRepositoryConfigurationService {
        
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
        
        /// <summary>
        /// WCF PROXY METHOD for <see cref="RepositoryConfigurationService.GetAllRegistrations"/>.
        /// </summary>
        public System.Collections.Generic.List<RepositoryRegistration> GetAllRegistrations() {
            return base.Channel.GetAllRegistrations();
        }
        
        /// <summary>
        /// WCF PROXY METHOD for <see cref="RepositoryConfigurationService.AddRegistration"/>.
        /// </summary>
        public void AddRegistration(RepositoryRegistration registration) {
            base.Channel.AddRegistration(registration);
        }
        
        /// <summary>
        /// WCF PROXY METHOD for <see cref="RepositoryConfigurationService.UpdateRegistration"/>.
        /// </summary>
        public void UpdateRegistration(string originalName, RepositoryRegistration registration, RegistrationUpdateMode mode) {
            base.Channel.UpdateRegistration(originalName, registration, mode);
        }
        
        /// <summary>
        /// WCF PROXY METHOD for <see cref="RepositoryConfigurationService.RemoveRegistration"/>.
        /// </summary>
        public void RemoveRegistration(string name) {
            base.Channel.RemoveRegistration(name);
        }
    }
}
