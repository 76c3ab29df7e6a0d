namespace ZalneZa.Common.Security.Ifs
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.ServiceModel;
    using ZalneZa.Common.Security.Iss;
    
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AttributeServiceClient : ClientBase<IAttributeService>, IAttributeService {
        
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
        
        public System.Collections.Generic.List<NodeType> GetMasterDataTypes(SelectionType selection) {
            return base.Channel.GetMasterDataTypes(selection);
        }
        
        public System.Collections.Generic.List<Node> GetRootNodes(string masterDataType) {
            return base.Channel.GetRootNodes(masterDataType);
        }
        
        public System.Collections.Generic.List<Node> GetFilteredRootNodes(string masterDataType, string filter) {
            return base.Channel.GetFilteredRootNodes(masterDataType, filter);
        }
        
        public System.Collections.Generic.List<Node> GetRootNodesWithUsers(string masterDataType) {
            return base.Channel.GetRootNodesWithUsers(masterDataType);
        }
        
        public System.Collections.Generic.List<Node> GetFilteredRootNodesWithUsers(string masterDataType, string filter) {
            return base.Channel.GetFilteredRootNodesWithUsers(masterDataType, filter);
        }
        
        public System.Collections.Generic.List<User> GetUsersInNode(string masterDataType, string nodeName, int depth) {
            return base.Channel.GetUsersInNode(masterDataType, nodeName, depth);
        }
        
        public System.Collections.Generic.List<User> GetUsers() {
            return base.Channel.GetUsers();
        }
        
        public System.Collections.Generic.List<User> GetFilteredUsers(string filter) {
            return base.Channel.GetFilteredUsers(filter);
        }
        
        public User GetUserByPersonIdentifier(string personIdentifier) {
            return base.Channel.GetUserByPersonIdentifier(personIdentifier);
        }
        
        public User GetUserByWindowsAccountName(string windowsAccountName) {
            return base.Channel.GetUserByWindowsAccountName(windowsAccountName);
        }
        
        public User GetUserByRelationship(string personId, string masterDataType) {
            return base.Channel.GetUserByRelationship(personId, masterDataType);
        }
        
        public User GetManagerOfUser(string personId) {
            return base.Channel.GetManagerOfUser(personId);
        }
        
        public System.Collections.Generic.List<Contact> GetContacts(string filter) {
            return base.Channel.GetContacts(filter);
        }
        
        public Contact GetContactByContactId(string contactId) {
            return base.Channel.GetContactByContactId(contactId);
        }
        
        public System.Collections.Generic.List<ContactGroup> GetContactGroups(string filter) {
            return base.Channel.GetContactGroups(filter);
        }
        
        public System.Collections.Generic.List<Contact> GetContactsInContactGroup(string contactGroupName) {
            return base.Channel.GetContactsInContactGroup(contactGroupName);
        }
        
        public System.DateTime GetTenantLastChanged() {
            return base.Channel.GetTenantLastChanged();
        }
        
        public string GetVersion() {
            return base.Channel.GetVersion();
        }
        
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>>> GetClaims() {
            return base.Channel.GetClaims();
        }
        
        public User GetUserByExample(User example) {
            return base.Channel.GetUserByExample(example);
        }
        
        public System.Collections.Generic.List<Node> GetNodesContainingUser(User example) {
            return base.Channel.GetNodesContainingUser(example);
        }
        
        public System.Collections.Generic.List<User> GetMatchingUsers(User pattern) {
            return base.Channel.GetMatchingUsers(pattern);
        }
    }
}
