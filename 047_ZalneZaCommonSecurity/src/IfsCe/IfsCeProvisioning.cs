namespace ZalneZa.Common.Security.IfsCe {
    using ZalneZa.Common.Security.Iss;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectionType", Namespace="http://schemas.datacontract.org/2004/07/TordeTix.Web.Services")]
    public enum SelectionType {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        User = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotUser = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.IAttributeServiceNew")]
    public interface IAttributeServiceNew {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetMasterDataTypes", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetMasterDataTypesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetMasterDataTypesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<NodeType> GetMasterDataTypes(SelectionType selection);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetRootNodes", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetRootNodesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetRootNodesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<Node> GetRootNodes(string masterDataType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetFilteredRootNodes", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetFilteredRootNodesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetFilteredRootNodesSoapExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<Node> GetFilteredRootNodes(string masterDataType, string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetTopFilteredRootNodes", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetTopFilteredRootNodesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetTopFilteredRootNodesSoapExceptionFault" +
            "", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<Node> GetTopFilteredRootNodes(string masterDataType, string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetRootNodesWithUsers", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetRootNodesWithUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetRootNodesWithUsersSoapExceptionFaul" +
            "t", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<Node> GetRootNodesWithUsers(string masterDataType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetFilteredRootNodesWithUsers", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetFilteredRootNodesWithUsersRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetFilteredRootNodesWithUsersSoapException" +
            "Fault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<Node> GetFilteredRootNodesWithUsers(string masterDataType, string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetUsersInNode", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetUsersInNodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetUsersInNodeSoapExceptionFault" +
            "", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<User> GetUsersInNode(string masterDataType, string nodeName, int depth);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetFilteredUsers", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetFilteredUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetFilteredUsersSoapExceptionFault" +
            "", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<User> GetFilteredUsers(string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetUserByPersonIdentifier", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetUserByPersonIdentifierResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetUserByPersonIdentifierSoapExceptionFaul" +
            "t", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        User GetUserByPersonIdentifier(string personIdentifier);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetUserByWindowsAccountName", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetUserByWindowsAccountNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetUserByWindowsAccountNameSoapExc" +
            "eptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        User GetUserByWindowsAccountName(string windowsAccountName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetUserByClientPrincipalName", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetUserByClientPrincipalNameRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetUserByClientPrincipalNameSoapE" +
            "xceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        User GetUserByClientPrincipalName(string clientPrincipalName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetUserByIdentity2", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetUserByIdentity2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetUserByIdentity2SoapExceptionFaul" +
            "t", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        User GetUserByIdentity2(string identity2);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetUserByRelationship", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetUserByRelationshipResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetUserByRelationshipSoapExceptio" +
            "nFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        User GetUserByRelationship(string identity2, string masterDataType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetUserDocumentTypePermissions", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetUserDocumentTypePermissionsRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetUserDocumentTypePermissionsSoapE" +
            "xceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<DocumentTypePermission> GetUserDocumentTypePermissions(string identity2);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetUserAuthorizationInfo", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetUserAuthorizationInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetUserAuthorizationInfoSoapExcepti" +
            "onFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        UserAuthorizationInfo GetUserAuthorizationInfo(string identity2);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetUserByBodPersonId", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetUserByBodPersonIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetUserByBodPersonIdSoapException" +
            "Fault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        User GetUserByBodPersonId(string bodPersonId, string accountingEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetManagerOfUser", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetManagerOfUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetManagerOfUserSoapExceptio" +
            "nFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        User GetManagerOfUser(string identity2);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetContacts", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetContactsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetContactsSoapExceptionF" +
            "ault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<Contact> GetContacts(string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetContactByContactId", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetContactByContactIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetContactByContactIdSoapEx" +
            "ceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        Contact GetContactByContactId(string contactId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetContactGroups", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetContactGroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetContactGroupsSoapExcep" +
            "tionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<ContactGroup> GetContactGroups(string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetContactsInContactGroup", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetContactsInContactGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetContactsInContactGroupSoap" +
            "ExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<Contact> GetContactsInContactGroup(string contactGroupName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetTenantLastChanged", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetTenantLastChangedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetTenantLastChangedSoapExc" +
            "eptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.DateTime GetTenantLastChanged();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetVersion", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetVersionSoapExceptionFaul" +
            "t", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        string GetVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetClaims", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetClaimsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetClaimsSoapExceptionFault" +
            "", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>>> GetClaims();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetUserByExample", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetUserByExampleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetUserByExampleSoapExceptionFault" +
            "", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        User GetUserByExample(User example);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetNodesContainingUser", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetNodesContainingUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetNodesContainingUserSoapExcep" +
            "tionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<Node> GetNodesContainingUser(User example, string masterDataType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetMatchingUsers", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetMatchingUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetMatchingUsersSoapExcepti" +
            "onFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<User> GetMatchingUsers(User pattern);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAttributeServiceNew/GetErpPersonIdByIdentity2", ReplyAction="http://tempuri.org/IAttributeServiceNew/GetErpPersonIdByIdentity2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.Web.Services.Protocols.SoapException), Action="http://tempuri.org/IAttributeServiceNew/GetErpPersonIdByIdentity2So" +
            "apExceptionFault", Name="SoapException", Namespace="http://schemas.datacontract.org/2004/07/Web.Services.Protocols")]
        System.Collections.Generic.List<ErpPerson> GetErpPersonIdByIdentity2(string identity2);
    }
}
