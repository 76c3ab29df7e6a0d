namespace AlnoLix.Tools.Configuration.Service {
    
    
    /// <summary>
    /// Configuration Service for Repository
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class RepositoryConfigurationServiceClient : System.ServiceModel.ClientBase<IRepositoryConfigurationService>, IRepositoryConfigurationService {
        
        public RepositoryConfigurationServiceClient() {
        }
        
        public RepositoryConfigurationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RepositoryConfigurationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RepositoryConfigurationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RepositoryConfigurationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Changes the password of a user.
        /// </summary>
        public void ChangePassword(string user, string oldPassword, string newPassword) {
            base.Channel.ChangePassword(user, oldPassword, newPassword);
        }
        
        /// <summary>
        /// Gets a list of all repository registrations configured in the repository registration service
        /// </summary>
        public System.Collections.Generic.List<RepositoryRegistration> GetAllRegistrations() {
            return base.Channel.GetAllRegistrations();
        }
        
        /// <summary>
        /// Add a repository registration with it's configuration. This involves
        /// creating the database schemas, importing formats, creating a project
        /// and creating a user in the authentication system. The password of the
        /// user must adhere to the security policy (from GetPasswordPolicy).
        /// </summary>
        public void AddRegistration(RepositoryRegistration registration) {
            base.Channel.AddRegistration(registration);
        }
        
        /// <summary>
        /// Update the repository registration and it's configuration.
        /// </summary>
        public void UpdateRegistration(string originalName, RepositoryRegistration registration, RegistrationUpdateMode mode) {
            base.Channel.UpdateRegistration(originalName, registration, mode);
        }
        
        /// <summary>
        /// Remove the listed repository registration and delete all content from the database, remove project from the file system.
        /// </summary>
        public void RemoveRegistration(string name) {
            base.Channel.RemoveRegistration(name);
        }
    }
}
