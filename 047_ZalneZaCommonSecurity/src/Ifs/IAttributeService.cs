namespace ZalneZa.Common.Security.Ifs {
    using ZalneZa.Common.Security.Iss;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="IFSAttributeService.IAttributeService")]
    public interface IAttributeService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetMasterDataTypes", ReplyAction="http://tempuri.org/IAttributeService/GetMasterDataTypesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetMasterDataTypesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<NodeType> GetMasterDataTypes(SelectionType selection);
        
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetRootNodes", ReplyAction="http://tempuri.org/IAttributeService/GetRootNodesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetRootNodesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<Node> GetRootNodes(string masterDataType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetFilteredRootNodes", ReplyAction="http://tempuri.org/IAttributeService/GetFilteredRootNodesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetFilteredRootNodesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<Node> GetFilteredRootNodes(string masterDataType, string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetRootNodesWithUsers", ReplyAction="http://tempuri.org/IAttributeService/GetRootNodesWithUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetRootNodesWithUsersSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<Node> GetRootNodesWithUsers(string masterDataType);
        

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetFilteredRootNodesWithUsers", ReplyAction="http://tempuri.org/IAttributeService/GetFilteredRootNodesWithUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetFilteredRootNodesWithUsersSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<Node> GetFilteredRootNodesWithUsers(string masterDataType, string filter);
        

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetUsersInNode", ReplyAction="http://tempuri.org/IAttributeService/GetUsersInNodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetUsersInNodeSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<User> GetUsersInNode(string masterDataType, string nodeName, int depth);
        
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetUsers", ReplyAction="http://tempuri.org/IAttributeService/GetUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetUsersSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<User> GetUsers();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetFilteredUsers", ReplyAction="http://tempuri.org/IAttributeService/GetFilteredUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetFilteredUsersSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<User> GetFilteredUsers(string filter);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetUserByPersonIdentifier", ReplyAction="http://tempuri.org/IAttributeService/GetUserByPersonIdentifierResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetUserByPersonIdentifierSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        User GetUserByPersonIdentifier(string personIdentifier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetUserByWindowsAccountName", ReplyAction="http://tempuri.org/IAttributeService/GetUserByWindowsAccountNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetUserByWindowsAccountNameSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        User GetUserByWindowsAccountName(string windowsAccountName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetUserByRelationship", ReplyAction="http://tempuri.org/IAttributeService/GetUserByRelationshipResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetUserByRelationshipSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        User GetUserByRelationship(string personId, string masterDataType);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetManagerOfUser", ReplyAction="http://tempuri.org/IAttributeService/GetManagerOfUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetManagerOfUserSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        User GetManagerOfUser(string personId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetContacts", ReplyAction="http://tempuri.org/IAttributeService/GetContactsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetContactsSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<Contact> GetContacts(string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetContactByContactId", ReplyAction="http://tempuri.org/IAttributeService/GetContactByContactIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetContactByContactIdSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        Contact GetContactByContactId(string contactId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetContactGroups", ReplyAction="http://tempuri.org/IAttributeService/GetContactGroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetContactGroupsSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<ContactGroup> GetContactGroups(string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetContactsInContactGroup", ReplyAction="http://tempuri.org/IAttributeService/GetContactsInContactGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetContactsInContactGroupSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<Contact> GetContactsInContactGroup(string contactGroupName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetTenantLastChanged", ReplyAction="http://tempuri.org/IAttributeService/GetTenantLastChangedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetTenantLastChangedSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.DateTime GetTenantLastChanged();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetVersion", ReplyAction="http://tempuri.org/IAttributeService/GetVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetVersionSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        string GetVersion();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetClaims", ReplyAction="http://tempuri.org/IAttributeService/GetClaimsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetClaimsSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>>> GetClaims();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetUserByExample", ReplyAction="http://tempuri.org/IAttributeService/GetUserByExampleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetUserByExampleSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        User GetUserByExample(User example);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetNodesContainingUser", ReplyAction="http://tempuri.org/IAttributeService/GetNodesContainingUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetNodesContainingUserSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<Node> GetNodesContainingUser(User example);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeService/GetMatchingUsers", ReplyAction="http://tempuri.org/IAttributeService/GetMatchingUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeService/GetMatchingUsersSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/System.Web.Services.Protocols")]
        System.Collections.Generic.List<User> GetMatchingUsers(User pattern);
    }
}
