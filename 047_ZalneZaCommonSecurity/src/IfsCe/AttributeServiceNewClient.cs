namespace ZalneZa.Common.Security.IfsCe
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.ServiceModel;
    using ZalneZa.Common.Security.Iss;

    [DebuggerStepThrough]
    [GeneratedCode("ServiceModel", "4.0.0.0")]
    public class AttributeServiceNewClient : ClientBase<IAttributeServiceNew>, IAttributeServiceNew
    {
        public AttributeServiceNewClient()
        {
        }

        public AttributeServiceNewClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public AttributeServiceNewClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public AttributeServiceNewClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public AttributeServiceNewClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public List<NodeType> GetMasterDataTypes(SelectionType selection)
        {
            return base.Channel.GetMasterDataTypes(selection);
        }

        public List<Node> GetRootNodes(string masterDataType)
        {
            return base.Channel.GetRootNodes(masterDataType);
        }

        public List<Node> GetFilteredRootNodes(string masterDataType, string filter)
        {
            return base.Channel.GetFilteredRootNodes(masterDataType, filter);
        }

        public List<Node> GetTopFilteredRootNodes(string masterDataType, string filter)
        {
            return base.Channel.GetTopFilteredRootNodes(masterDataType, filter);
        }

        public List<Node> GetRootNodesWithUsers(string masterDataType)
        {
            return base.Channel.GetRootNodesWithUsers(masterDataType);
        }

        public List<Node> GetFilteredRootNodesWithUsers(string masterDataType, string filter)
        {
            return base.Channel.GetFilteredRootNodesWithUsers(masterDataType, filter);
        }

        public List<User> GetUsersInNode(string masterDataType, string nodeName, int depth)
        {
            return base.Channel.GetUsersInNode(masterDataType, nodeName, depth);
        }

        public List<User> GetFilteredUsers(string filter)
        {
            return base.Channel.GetFilteredUsers(filter);
        }

        public User GetUserByPersonIdentifier(string personIdentifier)
        {
            return base.Channel.GetUserByPersonIdentifier(personIdentifier);
        }

        public User GetUserByWindowsAccountName(string windowsAccountName)
        {
            return base.Channel.GetUserByWindowsAccountName(windowsAccountName);
        }

        public User GetUserByClientPrincipalName(string clientPrincipalName)
        {
            return base.Channel.GetUserByClientPrincipalName(clientPrincipalName);
        }

        public User GetUserByIdentity2(string identity2)
        {
            return base.Channel.GetUserByIdentity2(identity2);
        }

        public User GetUserByRelationship(string identity2, string masterDataType)
        {
            return base.Channel.GetUserByRelationship(identity2, masterDataType);
        }

        public List<DocumentTypePermission> GetUserDocumentTypePermissions(string identity2)
        {
            return base.Channel.GetUserDocumentTypePermissions(identity2);
        }

        public UserAuthorizationInfo GetUserAuthorizationInfo(string identity2)
        {
            return base.Channel.GetUserAuthorizationInfo(identity2);
        }

        public User GetUserByBodPersonId(string bodPersonId, string accountingEntity)
        {
            return base.Channel.GetUserByBodPersonId(bodPersonId, accountingEntity);
        }

        public User GetManagerOfUser(string identity2)
        {
            return base.Channel.GetManagerOfUser(identity2);
        }

        public List<Contact> GetContacts(string filter)
        {
            return base.Channel.GetContacts(filter);
        }

        public Contact GetContactByContactId(string contactId)
        {
            return base.Channel.GetContactByContactId(contactId);
        }

        public List<ContactGroup> GetContactGroups(string filter)
        {
            return base.Channel.GetContactGroups(filter);
        }

        public List<Contact> GetContactsInContactGroup(string contactGroupName)
        {
            return base.Channel.GetContactsInContactGroup(contactGroupName);
        }

        public DateTime GetTenantLastChanged()
        {
            return base.Channel.GetTenantLastChanged();
        }

        public string GetVersion()
        {
            return base.Channel.GetVersion();
        }

        public List<KeyValuePair<string, List<string>>> GetClaims()
        {
            return base.Channel.GetClaims();
        }

        public User GetUserByExample(User example)
        {
            return base.Channel.GetUserByExample(example);
        }

        public List<Node> GetNodesContainingUser(User example, string masterDataType)
        {
            return base.Channel.GetNodesContainingUser(example, masterDataType);
        }

        public List<User> GetMatchingUsers(User pattern)
        {
            return base.Channel.GetMatchingUsers(pattern);
        }

        public List<ErpPerson> GetErpPersonIdByIdentity2(string identity2)
        {
            return base.Channel.GetErpPersonIdByIdentity2(identity2);
        }
    }
}
