namespace ZalneZa.Common.Ifs
{
    using System;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AttributeServiceClient : System.ServiceModel.ClientBase<IAttributeService>, IAttributeService {
        
        public AttributeServiceClient() {
        }
        
        public AttributeServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AttributeServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AttributeServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AttributeServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.List<ZalneZa.Common.Ifs.NodeType> GetMasterDataTypes(ZalneZa.Common.Ifs.SelectionType selection) {
            return base.Channel.GetMasterDataTypes(selection);
        }
        
        public System.Collections.Generic.List<ZalneZa.Common.Ifs.Node> GetRootNodes(string masterDataType) {
            return base.Channel.GetRootNodes(masterDataType);
        }

        public System.Collections.Generic.List<ZalneZa.Common.Ifs.Node> GetFilteredRootNodes(string masterDataType, string filter) {
            return base.Channel.GetFilteredRootNodes(masterDataType, filter);
        }
        
        public System.Collections.Generic.List<ZalneZa.Common.Ifs.Node> GetRootNodesWithUsers(string masterDataType) {
            return base.Channel.GetRootNodesWithUsers(masterDataType);
        }

        public System.Collections.Generic.List<ZalneZa.Common.Ifs.Node> GetFilteredRootNodesWithUsers(string masterDataType, string filter) {
            return base.Channel.GetFilteredRootNodesWithUsers(masterDataType, filter);
        }

        public System.Collections.Generic.List<ZalneZa.Common.Ifs.User> GetUsersInNode(string masterDataType, string nodeName, int depth) {
            return base.Channel.GetUsersInNode(masterDataType, nodeName, depth);
        }
        
        public System.Collections.Generic.List<ZalneZa.Common.Ifs.User> GetUsers() {
            return base.Channel.GetUsers();
        }

        public System.Collections.Generic.List<ZalneZa.Common.Ifs.User> GetFilteredUsers(string filter) {
            return base.Channel.GetFilteredUsers(filter);
        }
        
        public ZalneZa.Common.Ifs.User GetUserByPersonIdentifier(string personIdentifier) {
            return base.Channel.GetUserByPersonIdentifier(personIdentifier);
        }
        
        public ZalneZa.Common.Ifs.User GetUserByWindowsAccountName(string windowsAccountName) {
            return base.Channel.GetUserByWindowsAccountName(windowsAccountName);
        }
        
        public ZalneZa.Common.Ifs.User GetUserByRelationship(string personId, string masterDataType) {
            return base.Channel.GetUserByRelationship(personId, masterDataType);
        }

        public ZalneZa.Common.Ifs.User GetManagerOfUser(string personId) {
            return base.Channel.GetManagerOfUser(personId);
        }
        
        /// <summary>
        /// Returns person contacts. If filter is supplied then only the person contacts containing filter in commonName or
        ///  emailAddress are returned.
        /// </summary>
        /// <param name="filter">Search pattern (can contain * or %).</param>
        public System.Collections.Generic.List<ZalneZa.Common.Ifs.Contact> GetContacts(string filter) {
            return base.Channel.GetContacts(filter);
        }
        
        /// <summary>
        /// <para>
        /// Returns the contact with the given contactId.
        /// </para>
        /// <para>
        /// If contactId is not found return null.
        /// </para>
        /// </summary>
        /// <param name="contactId">ContactId to find contact by</param>
        public ZalneZa.Common.Ifs.Contact GetContactByContactId(string contactId) {
            return base.Channel.GetContactByContactId(contactId);
        }

        /// <summary>
        /// Returns contact groups. If filter is supplied then only the contact groups containing filter in commonName are returned.
        /// </summary>
        /// <param name="filter">Search pattern (can contain * or %).</param>
        public System.Collections.Generic.List<ZalneZa.Common.Ifs.ContactGroup> GetContactGroups(string filter) {
            return base.Channel.GetContactGroups(filter);
        }
        
        /// <summary>
        /// <para>
        /// Returns person contacts from the contact group with the given name.
        /// </para>
        /// <para>
        /// If contact group name is not found return null.
        /// </para>
        /// </summary>
        /// <param name="contactGroupName">The common name of the contact group to get contacts in</param>
        public System.Collections.Generic.List<ZalneZa.Common.Ifs.Contact> GetContactsInContactGroup(string contactGroupName) {
            return base.Channel.GetContactsInContactGroup(contactGroupName);
        }

        /// <summary>
        /// Returns the timestamp of when the tenant was last changed.
        /// </summary>
        public System.DateTime GetTenantLastChanged() {
            return base.Channel.GetTenantLastChanged();
        }
        
        public string GetVersion() {
            return base.Channel.GetVersion();
        }
        
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>>> GetClaims() {
            return base.Channel.GetClaims();
        }

        public ZalneZa.Common.Ifs.User GetUserByExample(ZalneZa.Common.Ifs.User example) {
            return base.Channel.GetUserByExample(example);
        }
        
        public System.Collections.Generic.List<ZalneZa.Common.Ifs.Node> GetNodesContainingUser(ZalneZa.Common.Ifs.User example) {
            return base.Channel.GetNodesContainingUser(example);
        }

        public System.Collections.Generic.List<ZalneZa.Common.Ifs.User> GetMatchingUsers(ZalneZa.Common.Ifs.User pattern) {
            return base.Channel.GetMatchingUsers(pattern);
        }
    }

    /// <summary>
    /// An AttributeServiceClient using by default the WSHttpBinding.
    /// Note: the Binding and EndpointAddress must be consistent with what the server is using.
    /// </summary>
    public class AttributeService : AttributeServiceClient, IDisposable
    {
        /// <summary>
        /// Note! Most commonly used AttributeService constructor. Do not remove!
        /// </summary>
        public AttributeService()
            : base(new System.ServiceModel.WSHttpBinding(), new System.ServiceModel.EndpointAddress("http://localhost"))
        {
        }
        public AttributeService(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress endpoint)
            : base(binding, endpoint)
        {
        }

        public Version Version
        {
            get
            {
                if (_version == null)
                {
                    _version = new Version(GetVersion());
                }
                return _version;
            }
        }
        private Version _version;

        public void Dispose()
        {
            if (State != System.ServiceModel.CommunicationState.Closing &&
                State != System.ServiceModel.CommunicationState.Closed &&
                State != System.ServiceModel.CommunicationState.Faulted)
            {
                Close();
            }
            else if (State == System.ServiceModel.CommunicationState.Faulted)
            {
                Abort();
            }
        }
    }
}
